// Stand-in for a browser engine (the mono-webkit assembly that Mono.WebBrowser loads when
// MONO_BROWSER_ENGINE=webkit): navigation to about:blank completes with an empty in-memory document, other
// URLs are announced (LoadStarted, which WinForms raises as Navigating) and leave the page as it is, and
// the control shows the page's text in a read-only text box.
using System;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private const string Blank = "about:blank";
        private Control host;
        private TextBox view;
        private Document document;
        private Window window;
        private bool showPending;

        public bool Load(IntPtr handle, int width, int height)
        {
            host = Control.FromHandle(handle);
            if (host == null)
                return false;
            window = new Window(this);
            document = new Document(this, Blank);
            // Instead of rendering the page into the handle as a browser engine does, this stub
            // docks a read-only multiline TextBox in the host control and shows only the
            // document's text.
            view = new TextBox();
            view.Multiline = true;
            view.ReadOnly = true;
            view.ScrollBars = ScrollBars.Vertical;
            view.BackColor = System.Drawing.SystemColors.Window;
            view.Dock = DockStyle.Fill;
            host.Controls.Add(view);
            Go(Blank);
            return true;
        }

        internal void ShowPage()
        {
            if (showPending || host == null || !host.IsHandleCreated)
                return;
            showPending = true;
            host.BeginInvoke((MethodInvoker)delegate
            {
                showPending = false;
                view.Text = document.GetText().Replace("\n", Environment.NewLine);
            });
        }

        public void Go(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                return;
            host.BeginInvoke((MethodInvoker)delegate
            {
                LoadStartedEventArgs started = new LoadStartedEventArgs(url, null);
                if (LoadStarted != null)
                    LoadStarted(this, started);
                if (started.Cancel)
                    return;
                // Only about:blank replaces the document and raises LoadCommited. Any other
                // absolute URL still raises LoadFinished but loads nothing, whereas an engine
                // would fetch and show that page.
                if (url == Blank)
                {
                    document = new Document(this, url);
                    if (LoadCommited != null)
                        LoadCommited(this, new LoadCommitedEventArgs(url));
                    ShowPage();
                }
                if (LoadFinished != null)
                    LoadFinished(this, new LoadFinishedEventArgs(url));
            });
        }

        public IDocument Document { get { return document; } }
        public IWindow Window { get { return window; } }
        public INavigation Navigation { get { return this; } }
        public bool Initialized { get { return host != null; } }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }

        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public void Stop() { }

        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }
        public bool Offline { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public bool Back() { throw new NotSupportedException(); }
        public bool Forward() { throw new NotSupportedException(); }
        public void Go(int index) { throw new NotSupportedException(); }
        public void Go(int index, bool relative) { throw new NotSupportedException(); }
        public void Go(string url, LoadFlags flags) { throw new NotSupportedException(); }
        public void Home() { throw new NotSupportedException(); }
        /// <summary>
        /// Reload without an option does nothing, and Reload with one only raises LoadFinished
        /// again and redraws the text. Back, Forward and ExecuteScript throw instead of acting.
        /// </summary>
        public void Reload() { }
        public void Reload(ReloadOption option)
        {
            if (LoadFinished != null)
                LoadFinished(this, new LoadFinishedEventArgs(document.Url));
            ShowPage();
        }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown,
            MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
    }

    // The page's window; its scroll position is the body's.
    internal class Window : IWindow, WindowScript
    {
        private readonly WebBrowser browser;

        internal Window(WebBrowser browser)
        {
            this.browser = browser;
        }

        public IDocument Document { get { return browser.Document; } }

        /// <summary>
        /// ScrollTo ignores x and only stores y as the body's ScrollTop.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
            browser.Document.Body.ScrollTop = y;
        }

        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void Focus() { throw new NotSupportedException(); }
        public void Open(string url) { throw new NotSupportedException(); }
        public IWindowCollection Frames { get { throw new NotSupportedException(); } }
        public IHistory History { get { throw new NotSupportedException(); } }
        public string Name { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IWindow Parent { get { throw new NotSupportedException(); } }
        public string StatusText { get { throw new NotSupportedException(); } }
        public IWindow Top { get { throw new NotSupportedException(); } }

        public event EventHandler Error, Load, OnBlur, OnFocus, Scroll, Unload;
    }
}
