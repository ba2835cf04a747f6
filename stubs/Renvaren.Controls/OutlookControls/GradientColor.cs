/*
 * Stand-in for Renvaren.Controls.OutlookControls.GradientColor and FillDirection: the background
 * gradient of an ImageButton, from a start colour over two middle colours (at their offsets, in
 * percent) to an end colour. Horizontal and ToRight run left to right, ToLeft right to left,
 * Vertical top to bottom. A gradient whose start or end colour is transparent is not drawn.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Renvaren.Controls.OutlookControls
{
    public enum FillDirection
    {
        Horizontal,
        Vertical,
        ToLeft,
        ToRight
    }

    public class GradientColor
    {
        private readonly Color mStart, mMiddle1, mMiddle2, mEnd;
        private readonly int mOffset1, mOffset2;
        private readonly FillDirection mDirection;

        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, int middleColor1Offset, int middleColor2Offset, FillDirection fillDirection)
        {
            mStart = startColor;
            mMiddle1 = middleColor1;
            mMiddle2 = middleColor2;
            mEnd = endColor;
            mOffset1 = middleColor1Offset;
            mOffset2 = middleColor2Offset;
            mDirection = fillDirection;
        }

        internal void Draw(Graphics g, Rectangle r)
        {
            if (!Painting.Visible(mStart) || !Painting.Visible(mEnd) || r.Width <= 0 || r.Height <= 0)
                return;
            LinearGradientMode mode = mDirection == FillDirection.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            bool reverse = mDirection == FillDirection.ToLeft;
            using (LinearGradientBrush b = new LinearGradientBrush(r, mStart, mEnd, mode))
            {
                ColorBlend blend = new ColorBlend(4);
                blend.Colors = new[] { mStart, Painting.Visible(mMiddle1) ? mMiddle1 : mStart, Painting.Visible(mMiddle2) ? mMiddle2 : mEnd, mEnd };
                blend.Positions = new[] { 0f, mOffset1 / 100f, mOffset2 / 100f, 1f };
                if (reverse)
                {
                    System.Array.Reverse(blend.Colors);
                    blend.Positions = new[] { 0f, 1f - mOffset2 / 100f, 1f - mOffset1 / 100f, 1f };
                }
                b.InterpolationColors = blend;
                g.FillRectangle(b, r);
            }
        }
    }
}
