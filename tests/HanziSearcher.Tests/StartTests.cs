/*
 * Runs the program's real entry point and checks that its main window opens with the expected
 * title and both named controls. The assembly attribute makes xUnit run tests one at a time, which
 * matters because this test changes a process-wide environment variable.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void MainShowsTheMainWindow()
    {
        MainForm shown = null;
        bool hasBrowser = false, hasResults = false;
        EventHandler idle = null;
        // Runs on the first idle of the program's message loop. It unhooks itself so it runs once,
        // records what the window holds, and closes it so that Main can return.
        idle = delegate
        {
            Application.Idle -= idle;
            shown = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            if (shown == null) return;
            hasBrowser = shown.Controls.Find("webBrowser1", true).Length == 1;
            hasResults = shown.Controls.Find("resultListView", true).Length == 1;
            shown.Close();
        };
        Application.Idle += idle;
        string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        MethodInfo main = typeof(MainForm).Assembly.EntryPoint;
        // Main may be declared with or without a string array parameter, so arguments are passed
        // only when it has one.
        main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new string[0] });
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        Assert.NotNull(shown);
        Assert.Equal("S1755085891", shown.Text);
        Assert.True(hasBrowser);
        Assert.True(hasResults);
    }
}
