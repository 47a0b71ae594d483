/*
 * Implements a user-drawn single-line text control that keeps its own Win32 caret and input method
 * context. The window handle's lifetime brackets the native resources: OnHandleCreated creates the
 * caret and takes the IME context, and OnHandleDestroyed releases that context before the base
 * handler runs. Characters arrive through ProcessMnemonic, which passes them to Input only while
 * the control is focused. Input edits Text and invalidates, and OnPaint then draws the text and
 * rebuilds the caret at the last mouse-down point. Focus changes show or hide the caret.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

// Custom text box drawing its own caret, with IME input
public sealed class CaretTextBox : UserControl {
	IntPtr _context;
	/// <summary>
	/// Caret location in client pixels, set by OnMouseDown and reapplied by OnPaint, so a repaint
	/// keeps the caret where the mouse last pressed.
	/// </summary>
	System.Drawing.Point caretPos = new System.Drawing.Point(2, 2);
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Zero or negative means Input appends characters without any limit.
	/// </summary>
	int maxLength;
	HorizontalAlignment textAlignment;
	public CaretTextBox() {
		InitializeComponent();
		// UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer sends all drawing through
		// OnPaint into a buffer; Selectable lets the control take focus, which the caret and input
		// paths require.
		SetStyle(
			ControlStyles.UserPaint |
			ControlStyles.StandardClick |
			ControlStyles.Selectable |
			ControlStyles.StandardDoubleClick |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.OptimizedDoubleBuffer |
			ControlStyles.UseTextForAccessibility, true);
		ImeMode = ImeMode.On;
	}
	public int GetTextLength() {
		return Text.Length;
	}
	public int GetMaxLength() {
		return maxLength;
	}
	public void SetMaxLength(int value) {
		maxLength = value;
	}
	public override string Text {
		get { return base.Text; }
		set { base.Text = value; }
	}
	public HorizontalAlignment GetTextAlignment() {
		return textAlignment;
	}
	public void SetTextAlignment(HorizontalAlignment value) {
		textAlignment = value;
	}

	// Cut the selection
	public void CutSelection() {
		NativeMethods.SendMessage(new System.Runtime.InteropServices.HandleRef(this, Handle), 769, 0, 0);
	}

	// Select all
	public void SelectAll() {
		NativeMethods.SendMessage(new System.Runtime.InteropServices.HandleRef(this, Handle), 177, 0, Text.Length);
	}

	protected override void OnHandleCreated(EventArgs e) {
		base.OnHandleCreated(e);
		// The caret is 2 pixels wide and as tall as the height minus vertical padding; for
		// example, Height 20 with top and bottom padding of 2 gives 16.
		NativeMethods.CreateCaret(Handle, 0, 2, Height - Padding.Top - Padding.Bottom);
		_context = NativeMethods.ImmGetContext(Handle); // IME context
	}
	protected override void OnHandleDestroyed(EventArgs e) {
		// Released before base handling, while Handle is still the window the context was taken
		// from.
		NativeMethods.ImmReleaseContext(Handle, _context);
		base.OnHandleDestroyed(e);
	}
	protected override void OnGotFocus(EventArgs e) {
		base.OnGotFocus(e);                  // show caret
		NativeMethods.ShowCaret(Handle);
	}
	protected override void OnLostFocus(EventArgs e) {
		base.OnLostFocus(e);                 // hide caret
		NativeMethods.HideCaret(Handle);
	}
	protected override void OnMouseDown(MouseEventArgs e) {
		base.OnMouseDown(e);
		caretPos = e.Location;
		NativeMethods.SetCaretPos(e.X, e.Y);
	}
	protected override void WndProc(ref Message m) { // override window procedure
		if (m.Msg == 641 /* WM_IME_COMPOSITION */) {
			if (m.WParam.ToInt32() == 1) {
				// Reassociates the context stored at handle creation with this window before the
				// base procedure sees the message.
				NativeMethods.ImmAssociateContext(Handle, _context); // associate IME context
			}
		}
		base.WndProc(ref m);
	}
	protected override bool ProcessMnemonic(char m) {   // process characters from keyboard
		// When unfocused, nothing is consumed and false is returned; when focused, Input always
		// returns true, so base.ProcessMnemonic is not reached.
		return Focused && (Input(m) || base.ProcessMnemonic(m));
	}

	private bool Input(char m) {
		switch (m) {
			case '\b': // backspace
				if (Text.Length > 0) {
					// Removes only the last character, for example "abc" becomes "ab"; empty Text
					// is left unchanged.
					Text = Text.Substring(0, Text.Length - 1);
				}
				break;
			default:                // normal character
				// With maxLength 5 and Text "abcde", the character is dropped, but the Invalidate
				// below still runs.
				if (maxLength <= 0 || Text.Length < maxLength)
					Text += m;
				break;
		}
		Invalidate();
		return true;
	}
	protected override void OnPaint(PaintEventArgs e) { // window rendering
		base.OnPaint(e);
		// Text is drawn in black starting at the client origin.
		e.Graphics.DrawString(Text, Font, System.Drawing.Brushes.Black, System.Drawing.PointF.Empty);
		// Only the focused control takes the caret, at the spot last set by the mouse (2,2 at first).
		if (!Focused) return;
		// Rebuilt on each focused paint, one pixel taller than the caret made in OnHandleCreated.
		NativeMethods.CreateCaret(Handle, // recreate caret
			0, 2, Height - Padding.Top - Padding.Bottom + 1);
		NativeMethods.SetCaretPos(caretPos.X, caretPos.Y);
		NativeMethods.ShowCaret(Handle); // caret on
	}
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) components.Dispose();
		base.Dispose(disposing);
	}
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
	}

	/// <summary>
	/// P/Invoke declarations for the user32 caret and messaging functions and the Imm32 input
	/// context functions used above.
	/// </summary>
	sealed class NativeMethods {
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);
		[DllImport("user32.dll")]
		public static extern bool CreateCaret(IntPtr hWnd, int hBitmap, int nWidth, int nHeight);
		[DllImport("user32.dll")]
		public static extern bool SetCaretPos(int x, int y);
		[DllImport("user32.dll")]
		public static extern bool ShowCaret(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern bool HideCaret(IntPtr hWnd);
		[DllImport("Imm32.dll")]
		public static extern IntPtr ImmGetContext(IntPtr hWnd);
		[DllImport("Imm32.dll")]
		public static extern IntPtr ImmAssociateContext(IntPtr hWnd, IntPtr context);
		[DllImport("Imm32.dll")]
		public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr context);
	}
}
