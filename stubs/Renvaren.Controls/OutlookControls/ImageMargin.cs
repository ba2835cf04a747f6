/*
 * Stand-in for Renvaren.Controls.OutlookControls.ImageMargin: the space an ImageButton leaves
 * between its edges and its image, per side in pixels.
 */
namespace Renvaren.Controls.OutlookControls
{
    public class ImageMargin
    {
        public ImageMargin(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
    }
}
