/*
 * The border of the ImageButton stand-in (see ImageButton.cs): BorderSize pixels wide in the
 * colour of the button's state, its corners rounded by BorderCornerSize.
 */
using System.Drawing;

namespace Renvaren.Controls.OutlookControls
{
    public partial class ImageButton
    {
        private void DrawBorder(Graphics g, Rectangle r, Color color)
        {
            Painting.DrawFrame(g, color, mBorderSize, r, mBorderCornerSize);
        }
    }
}
