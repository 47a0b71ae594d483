/*
 * Drives the glyph export form through its private controls, which it reaches by reflection, and
 * runs real exports into a temporary folder that belongs to one test instance. It then checks the
 * files written, the preview image, the colour buttons and the dialogs that errors raise. The
 * constructor links a MainForm into the form's base field before showing it, then sets the output
 * folder and a 48 by 40 size, which AssertImage and the preview checks depend on. Export clicks
 * the action button and pumps the message loop until the background worker is idle and the inputs
 * are enabled again. AnswerDialogs starts a timer that answers modal dialogs and counts them in a
 * field shared with the assertions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

public class GlyphExportTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test writes into its own fresh folder,
    /// and Dispose deletes that folder with all its contents.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "glyphs-" + Guid.NewGuid().ToString("N"));
    private readonly GlyphExportForm form = new GlyphExportForm();
    /// <summary>
    /// This is a Windows Forms timer, so it ticks on the UI thread. It also ticks inside the
    /// message loop of a modal dialog, which is what lets it close dialogs shown during a
    /// synchronous click.
    /// </summary>
    private readonly Timer dialogCloser = new Timer { Interval = 20 };
    /// <summary>
    /// Counts every modal dialog the timer has answered, so a test can assert how many dialogs
    /// appeared.
    /// </summary>
    private int dialogs;

    public GlyphExportTests()
    {
        Directory.CreateDirectory(folder);
        // The private linkedForm field of the HideOnCloseForm base class gets a new MainForm
        // before Show is called.
        typeof(HideOnCloseForm).GetField("linkedForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new MainForm());
        form.Show();
        Get<TextBox>("txtOutputDir").Text = folder;
        // The 48 by 40 size set here is the size that AssertImage and the preview pixel scan
        // expect.
        Get<NumericUpDown>("nuWidth").Value = 48;
        Get<NumericUpDown>("nuHeight").Value = 40;
    }

    public void Dispose()
    {
        dialogCloser.Dispose();
        form.Dispose();
        Directory.Delete(folder, true);
    }

    private T Get<T>(string name)
    {
        // If no private instance field has this name, GetField returns null and the call throws
        // NullReferenceException rather than failing an assertion.
        return (T)typeof(GlyphExportForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Closes every dialog that opens from now on with the given answer.
    private void AnswerDialogs(DialogResult answer)
    {
        // Each call adds another handler to the same timer, so these tests call it at most once.
        dialogCloser.Tick += delegate
        {
            // The dialogs are copied to an array first. Setting DialogResult closes a modal form,
            // which changes Application.OpenForms while it would otherwise be enumerated.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
            {
                dialogs++;
                dialog.DialogResult = answer;
            }
        };
        dialogCloser.Start();
    }

    // Clicks the start button and waits until ConvertCompleted has enabled the inputs again.
    private void Export(Action whileRunning = null)
    {
        Get<Button>("btnAction").PerformClick();
        // This runs straight after the click, before any waiting, so it acts while the export may
        // still be in progress.
        whileRunning?.Invoke();
        BackgroundWorker worker = Get<BackgroundWorker>("codePointBackWorker");
        // The loop runs at most 500 times with a 10 ms sleep, about five seconds. DoEvents lets
        // the worker's completion handler run on this thread, and the loop waits until both the
        // worker is idle and the group box is enabled.
        for (int i = 0; i < 500 && (worker.IsBusy || !Get<GroupBox>("grpCodePoints").Enabled); i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        // If the wait timed out with the inputs still disabled, the test fails here.
        Assert.True(Get<GroupBox>("grpCodePoints").Enabled);
    }

    private void AssertImage(int codePoint, string format, ImageFormat imageFormat)
    {
        // The file name is the code point in decimal, then a fixed string, then the character set
        // text; for example 0x4E00 gives a name beginning "19968".
        using (Image image = Image.FromFile(Path.Combine(folder, codePoint + "S1755066003" + format)))
        {
            Assert.Equal(new Size(48, 40), image.Size);
            // The encoding is checked through the decoded image's raw format, not through the file
            // name.
            Assert.Equal(imageFormat.Guid, image.RawFormat.Guid);
        }
    }

    [Fact]
    public void RangeExportWritesEveryCodePointIncludingTheLast()
    {
        Get<RadioButton>("rdbCodePointRange").Checked = true;
        Get<NumericUpDown>("nuCodePointEnd").Value = 0x4E02;
        Get<NumericUpDown>("nuCodePointStart").Value = 0x4E00;
        // The range from 0x4E00 to 0x4E02 includes both ends, so it holds three code points, and
        // the preview index can reach 3.
        Assert.Equal(3, Get<NumericUpDown>("nuPreviewCodePointIndex").Maximum);
        Assert.Equal(new Size(48, 40), Get<PictureBox>("picSimulation").Image.Size);

        Export();

        // There is one file per code point, and the progress bar ends at the count of three.
        Assert.Equal(3, Directory.GetFiles(folder).Length);
        Assert.Equal(3, Get<ProgressBar>("forwardProgress").Value);
        for (int cp = 0x4E00; cp <= 0x4E02; cp++)
            AssertImage(cp, "ANSI", ImageFormat.Png);

        // A start of 0x4E04 lies past the end of 0x4E02. The click must leave the inputs enabled,
        // with no wait needed.
        Get<NumericUpDown>("nuCodePointStart").Value = 0x4E04;
        Get<Button>("btnAction").PerformClick();
        Assert.True(Get<GroupBox>("grpCodePoints").Enabled);
    }

    [Fact]
    public void PreviewDuringAnExportLeavesItsSettingsAlone()
    {
        Get<RadioButton>("rdbCodePointRange").Checked = true;
        // The selected item's text is also the suffix of each file name, which is what the count
        // below matches.
        Get<ComboBox>("cmbCharSet").SelectedItem = "UTF16（LE）";
        // 0x4E00 to 0x4E63 inclusive is 0x64, or 100, code points.
        Get<NumericUpDown>("nuCodePointEnd").Value = 0x4E63;
        Get<NumericUpDown>("nuCodePointStart").Value = 0x4E00;

        // The preview index is changed while the worker runs, and the export must still write
        // every file with the settings it started with.
        Export(() => Get<NumericUpDown>("nuPreviewCodePointIndex").Value = 2);

        Assert.Equal(100, Directory.GetFiles(folder, "*UTF16（LE）").Length);
    }

    [Fact]
    public void ListExportSkipsWhitespaceAndUsesTheChosenFormat()
    {
        Get<RadioButton>("rdbCodePointList").Checked = true;
        Get<ComboBox>("cmbCharSet").SelectedItem = "UTF16（BE）";
        // The text is 永 (U+6C38), a space, and U+20000, which is a surrogate pair. The preview
        // counts three code points, including the space.
        Get<TextBox>("txtCodePoints").Text = "永 𠀀";
        Assert.Equal(3, Get<NumericUpDown>("nuPreviewCodePointIndex").Maximum);

        Export();

        // The space is counted by progress, which reaches 3, but no file is written for it, so
        // only two files exist.
        Assert.Equal(2, Directory.GetFiles(folder).Length);
        Assert.Equal(3, Get<ProgressBar>("forwardProgress").Value);
        // Here the images are expected as JPEG, where the default settings of the range test give
        // PNG. JPEG has no alpha channel.
        AssertImage(0x6C38, "UTF16（BE）", ImageFormat.Jpeg);
        AssertImage(0x20000, "UTF16（BE）", ImageFormat.Jpeg);
        Assert.False(Get<CheckBox>("chkTransparent").Enabled);
    }

    [Fact]
    public void EmptyListIsRefused()
    {
        Get<RadioButton>("rdbCodePointList").Checked = true;
        Get<TextBox>("txtCodePoints").Text = "";
        // An empty list is refused inside the click itself: the worker never starts, so the test
        // asserts at once without waiting.
        Get<Button>("btnAction").PerformClick();
        Assert.False(Get<BackgroundWorker>("codePointBackWorker").IsBusy);
        Assert.True(Get<GroupBox>("grpCodePoints").Enabled);
        Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void FolderAndSaveErrorsAreShownAndEndTheExport()
    {
        AnswerDialogs(DialogResult.Yes);
        File.WriteAllText(Path.Combine(folder, "file"), "");
        // The output path lies beneath an ordinary file, so the folder cannot be created there.
        Get<TextBox>("txtOutputDir").Text = Path.Combine(folder, "file", "sub");
        Get<TextBox>("txtCodePoints").Text = "永";
        Get<Button>("btnAction").PerformClick();
        // Both dialogs for the folder failure opened and were answered with Yes while PerformClick
        // was still running.
        Assert.Equal(2, dialogs);
        Assert.True(Get<GroupBox>("grpCodePoints").Enabled);

        Get<TextBox>("txtOutputDir").Text = folder;
        // A directory takes the exact path of the image for 永 (27704 in decimal), so saving that
        // image fails and adds a third dialog.
        Directory.CreateDirectory(Path.Combine(folder, 0x6C38 + "S1755066003ANSI"));
        Export();
        Assert.Equal(3, dialogs);
    }

    [Fact]
    public void ColourButtonsSetTheirOwnColour()
    {
        // Answering OK makes the colour dialog return the colour preset on it just before each
        // button click.
        AnswerDialogs(DialogResult.OK);
        Get<TextBox>("txtCodePoints").Text = "永";
        Get<ColorDialog>("colorDialog").Color = Color.Red;
        Get<Button>("btnForeColor").PerformClick();
        var preview = (Bitmap) Get<PictureBox>("picSimulation").Image;
        // The corner pixel stays white, so the foreground button must not have changed the
        // background.
        Assert.Equal(Color.White.ToArgb(), preview.GetPixel(0, 0).ToArgb());
        // The scan covers all 1920 pixels, with x as i % 48 and y as i / 48, and looks for at
        // least one strongly red pixel from the glyph.
        Assert.Contains(Enumerable.Range(0, 48 * 40).Select(i => preview.GetPixel(i % 48, i / 48)), c => c.R > 200 && c.G < 50);

        Get<ColorDialog>("colorDialog").Color = Color.Blue;
        Get<Button>("btnBackColor").PerformClick();
        Assert.Equal(Color.Blue.ToArgb(), ((Bitmap) Get<PictureBox>("picSimulation").Image).GetPixel(0, 0).ToArgb());
        // Turning transparency on disables only the background colour button.
        Get<CheckBox>("chkTransparent").Checked = true;
        Assert.False(Get<Button>("btnBackColor").Enabled);
        Assert.True(Get<Button>("btnForeColor").Enabled);
    }

    [Fact]
    public void DroppedFontHandleDeletesItsFont()
    {
        var font = new FontHandle("DejaVu Sans", 20, true);
        IntPtr handle = font.GetHandle();
        // Calling Finalize through reflection runs the finalizer body at once, without waiting for
        // garbage collection.
        typeof(FontHandle).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(font, null);
        // DeleteObject fails because the finalizer has already deleted this handle.
        Assert.False(NativeGdi.DeleteObject(new HandleRef(null, handle)));
    }

    [Fact]
    public void FontListShowsTheInstalledFaces()
    {
        ComboBox fonts = Get<ComboBox>("cmbFontFamily");
        // The first installed face is selected after the form is shown.
        Assert.Equal(0, fonts.SelectedIndex);
        Assert.Contains("WenQuanYi Micro Hei", fonts.Items.Cast<object>());
        Assert.Contains("DejaVu Sans Mono", fonts.Items.Cast<object>());
    }
}
