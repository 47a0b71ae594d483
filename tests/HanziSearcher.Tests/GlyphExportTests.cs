using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class GlyphExportTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "glyphs-" + Guid.NewGuid().ToString("N"));
    private readonly GlyphExportForm form = new GlyphExportForm();

    public GlyphExportTests()
    {
        Directory.CreateDirectory(folder);
        typeof(HideOnCloseForm).GetField("linkedForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new MainForm());
        form.Show();
        Get<TextBox>("txtOutputDir").Text = folder;
        Get<NumericUpDown>("nuWidth").Value = 48;
        Get<NumericUpDown>("nuHeight").Value = 40;
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(folder, true);
    }

    private T Get<T>(string name)
    {
        return (T)typeof(GlyphExportForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Clicks the start button and waits until ConvertCompleted has enabled the inputs again.
    private void Export()
    {
        Get<Button>("btnAction").PerformClick();
        BackgroundWorker worker = Get<BackgroundWorker>("codePointBackWorker");
        for (int i = 0; i < 500 && (worker.IsBusy || !Get<GroupBox>("grpCodePoints").Enabled); i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(Get<GroupBox>("grpCodePoints").Enabled);
    }

    private void AssertImage(int codePoint, string format, ImageFormat imageFormat)
    {
        using (Image image = Image.FromFile(Path.Combine(folder, codePoint + "S1755066003" + format)))
        {
            Assert.Equal(new Size(48, 40), image.Size);
            Assert.Equal(imageFormat.Guid, image.RawFormat.Guid);
        }
    }

    [Fact]
    public void RangeExportWritesEveryCodePointIncludingTheLast()
    {
        Get<RadioButton>("rdbAllCodePoints").Checked = true;
        Get<NumericUpDown>("nuCodePointEnd").Value = 0x4E02;
        Get<NumericUpDown>("nuCodePointStart").Value = 0x4E00;
        Assert.Equal(3, Get<NumericUpDown>("nuPreviewCodePointIndex").Maximum);
        Assert.Equal(new Size(48, 40), Get<PictureBox>("picSimulation").Image.Size);

        Export();

        Assert.Equal(3, Directory.GetFiles(folder).Length);
        Assert.Equal(3, Get<ProgressBar>("forwardProgress").Value);
        for (int cp = 0x4E00; cp <= 0x4E02; cp++)
            AssertImage(cp, "ANSI", ImageFormat.Png);
    }

    [Fact]
    public void ListExportSkipsWhitespaceAndUsesTheChosenFormat()
    {
        Get<RadioButton>("rdbCodePointRange").Checked = true;
        Get<ComboBox>("cmbCharSet").SelectedIndex = 2;
        Get<TextBox>("txtCodePoints").Text = "永 𠀀";
        Assert.Equal(3, Get<NumericUpDown>("nuPreviewCodePointIndex").Maximum);

        Export();

        Assert.Equal(2, Directory.GetFiles(folder).Length);
        Assert.Equal(3, Get<ProgressBar>("forwardProgress").Value);
        AssertImage(0x6C38, "UTF16（BE）", ImageFormat.Jpeg);
        AssertImage(0x20000, "UTF16（BE）", ImageFormat.Jpeg);
        Assert.False(Get<CheckBox>("chkTransparent").Enabled);
    }

    [Fact]
    public void EmptyListIsRefused()
    {
        Get<RadioButton>("rdbCodePointRange").Checked = true;
        Get<TextBox>("txtCodePoints").Text = "";
        Get<Button>("btnAction").PerformClick();
        Assert.False(Get<BackgroundWorker>("codePointBackWorker").IsBusy);
        Assert.True(Get<GroupBox>("grpCodePoints").Enabled);
        Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void FontListShowsTheInstalledFaces()
    {
        ComboBox fonts = Get<ComboBox>("cmbFontFamily");
        Assert.Equal(0, fonts.SelectedIndex);
        Assert.Contains("WenQuanYi Micro Hei", fonts.Items.Cast<object>());
        Assert.Contains("DejaVu Sans Mono", fonts.Items.Cast<object>());
    }
}
