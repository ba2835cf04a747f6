/*
 * The border of the ImageButton stand-in (see ImageButton.cs), in the colour of the button's
 * state: none for BorderStyle None; BorderSize pixels wide with corners rounded by
 * BorderCornerSize for FixedSingle (the default) and Rounded (at least slightly rounded); any
 * other style is drawn sunken.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.OutlookControls
{
    public partial class ImageButton
    {
        private RenvarenBorderStyle mBorderStyle = RenvarenBorderStyle.FixedSingle;

        public RenvarenBorderStyle BorderStyle
        {
            get { return mBorderStyle; }
            set { mBorderStyle = value; Redraw(); }
        }

        private void DrawBorder(Graphics g, Rectangle r, Color color)
        {
            switch (mBorderStyle)
            {
                case RenvarenBorderStyle.None:
                    break;
                case RenvarenBorderStyle.FixedSingle:
                    Painting.DrawFrame(g, color, mBorderSize, r, mBorderCornerSize);
                    break;
                case RenvarenBorderStyle.Rounded:
                    Painting.DrawFrame(g, color, mBorderSize, r, System.Math.Max(mBorderCornerSize, 4));
                    break;
                default:
                    for (int i = 0; i < System.Math.Max(1, mBorderSize / 2); i++)
                        ControlPaint.DrawBorder3D(g, new Rectangle(r.X + 2 * i, r.Y + 2 * i, r.Width - 4 * i, r.Height - 4 * i), Border3DStyle.Sunken);
                    break;
            }
        }
    }
}
