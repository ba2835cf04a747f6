/*
 * Stand-in for OpenNETCF.Windows.Forms.ListBox2, the Compact Framework list box that colours
 * every other row, draws lines between rows, wraps long text and shows images. It is the WinForms
 * ListBox drawing its own rows: even rows (0, 2, ...) on EvenItemColor, a line in LineColor under
 * each row while ShowLines is set, the text cut at the row's end or wrapped (WrapText), the
 * selected row in the system highlight colours. With an ImageList, row i shows image i first.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
    public enum DrawMode
    {
        Normal
    }

    public class ListBox2 : System.Windows.Forms.ListBox
    {
        private Color mEvenItemColor = SystemColors.Control;
        private Color mLineColor = SystemColors.ControlText;
        private bool mShowLines;
        private bool mWrapText;
        private ImageList mImageList;

        public ListBox2()
        {
            base.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Normal: the list draws its rows itself, as described above.
        /// </summary>
        public new DrawMode DrawMode { get; set; }

        public Color EvenItemColor
        {
            get { return mEvenItemColor; }
            set { mEvenItemColor = value; Invalidate(); }
        }

        public Color LineColor
        {
            get { return mLineColor; }
            set { mLineColor = value; Invalidate(); }
        }

        public bool ShowLines
        {
            get { return mShowLines; }
            set { mShowLines = value; Invalidate(); }
        }

        public bool WrapText
        {
            get { return mWrapText; }
            set { mWrapText = value; Invalidate(); }
        }

        public ImageList ImageList
        {
            get { return mImageList; }
            set { mImageList = value; Invalidate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            Rectangle r = e.Bounds;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            Color back = selected ? SystemColors.Highlight : (e.Index % 2 == 0 ? mEvenItemColor : BackColor);
            Color fore = selected ? SystemColors.HighlightText : ForeColor;
            using (SolidBrush b = new SolidBrush(back))
                e.Graphics.FillRectangle(b, r);
            int x = r.X + 2;
            if (mImageList != null && e.Index < mImageList.Images.Count)
            {
                Image img = mImageList.Images[e.Index];
                e.Graphics.DrawImage(img, x, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
                x += img.Width + 2;
            }
            RectangleF textRect = new RectangleF(x, r.Y, r.Right - x, r.Height);
            using (StringFormat sf = new StringFormat())
            using (SolidBrush fb = new SolidBrush(fore))
            {
                sf.LineAlignment = StringAlignment.Center;
                if (!mWrapText)
                {
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    sf.Trimming = StringTrimming.Character;
                }
                e.Graphics.DrawString(GetItemText(Items[e.Index]), Font, fb, textRect, sf);
            }
            if (mShowLines)
            {
                using (Pen p = new Pen(mLineColor))
                    e.Graphics.DrawLine(p, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
            }
        }
    }
}
