/*
 * Stand-in for Renvaren.Controls.ImageBox, the toolkit's picture box. A CompactImage loads a
 * picture file (a failure is a RILException); the ImageBox shows its CompactImage as large as fits,
 * keeping its proportions, centred, and redraws when the image is set or loads another picture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Renvaren.Controls.ImageBox
{
    public class RILException : Exception
    {
        public RILException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class CompactImage
    {
        public Image Image { get; private set; }

        internal event EventHandler Changed;

        /// <summary>
        /// Reads the picture at path; the file is not kept open.
        /// </summary>
        public void Load(string path)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
                using (Image read = Image.FromStream(ms))
                {
                    Image = new Bitmap(read);
                }
            }
            catch (Exception ex)
            {
                throw new RILException("Cannot load image " + path + ": " + ex.Message, ex);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageBox : Control
    {
        private CompactImage mImage;

        public ImageBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public CompactImage CompactImage
        {
            get { return mImage; }
            set
            {
                if (mImage != null)
                    mImage.Changed -= ImageChanged;
                mImage = value;
                if (mImage != null)
                    mImage.Changed += ImageChanged;
                Invalidate();
            }
        }

        private void ImageChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Painting.Fill(e.Graphics, BackColor, ClientRectangle);
            Image img = mImage != null ? mImage.Image : null;
            if (img == null || img.Width == 0 || img.Height == 0)
                return;
            float scale = Math.Min((float)ClientSize.Width / img.Width, (float)ClientSize.Height / img.Height);
            Size s = new Size((int)(img.Width * scale), (int)(img.Height * scale));
            e.Graphics.DrawImage(img, Painting.Place(s, ClientRectangle, ContentAlignment.MiddleCenter));
        }
    }
}
