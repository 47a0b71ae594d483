/*
 * Holds an image, its frame count and per-frame delays; IsAnimated leaves the decision to
 * ImageAnimator.CanAnimate.
 */
using System.Collections.Generic;
using System.Drawing;

internal partial class AnimatedGifView
{
	internal sealed partial class FrameDelayReader
	{
		private Image _image;
		private int _frameCount;
		private List<int> _delays = new List<int>();

		public FrameDelayReader()
		{
		}

		public static bool IsAnimated(Image image)
		{
			return ImageAnimator.CanAnimate(image);
		}
	}
}
