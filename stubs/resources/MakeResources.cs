// Writes the blank placeholder images that stand in for the program's missing art:
// mono MakeResources.exe OUT.resources TOKEN...  (one blank 16x16 bitmap per token; icon:TOKEN gives a
// blank 16x16 icon under TOKEN; a token NAME=N gets a designer image list stream of N blank images).
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

static class MakeResources
{
    static void Main(string[] args)
    {
        using (ResourceWriter writer = new ResourceWriter(args[0]))
        {
            for (int i = 1; i < args.Length; i++)
            {
                string[] parts = args[i].Split('=');
                if (parts.Length == 2)
                    writer.AddResource(parts[0], BlankImageStream(int.Parse(parts[1])));
                else if (args[i].StartsWith("icon:"))
                    writer.AddResource(args[i].Substring(5), Icon.FromHandle(new Bitmap(16, 16).GetHicon()));
                else
                    writer.AddResource(args[i], new Bitmap(16, 16));
            }
        }
    }

    // Mono serializes an ImageListStreamer only with its private size and image array set.
    static ImageListStreamer BlankImageStream(int count)
    {
        ImageList list = new ImageList();
        Image[] images = new Image[count];
        for (int i = 0; i < count; i++)
        {
            list.Images.Add(images[i] = new Bitmap(16, 16));
        }
        ImageListStreamer stream = list.ImageStream;
        typeof(ImageListStreamer).GetField("image_size", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stream, list.ImageSize);
        typeof(ImageListStreamer).GetField("images", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stream, images);
        return stream;
    }
}
