// Writes the blank placeholder images that stand in for the program's missing art:
// mono MakeResources.exe OUT.resources TOKEN...  (one blank 16x16 bitmap per token; icon:TOKEN gives a
// blank 16x16 icon under TOKEN).
using System.Drawing;
using System.Resources;

static class MakeResources
{
    static void Main(string[] args)
    {
        using (ResourceWriter writer = new ResourceWriter(args[0]))
        {
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i].StartsWith("icon:"))
                    writer.AddResource(args[i].Substring(5), Icon.FromHandle(new Bitmap(16, 16).GetHicon()));
                else
                    writer.AddResource(args[i], new Bitmap(16, 16));
            }
        }
    }
}
