// Rectangle with 64-bit edges
public struct RectangleLong {
	public long left, top, right, bottom;
	/// <summary>
	/// Widens each edge of the int Rectangle to long; Right and Bottom are position plus size.
	/// </summary>
	public RectangleLong(System.Drawing.Rectangle rect) {
		left = rect.Left;
		top = rect.Top;
		right = rect.Right;
		bottom = rect.Bottom;
	}
}
