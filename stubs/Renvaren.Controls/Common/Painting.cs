/*
 * Drawing helpers shared by the stand-in controls of this folder: an image drawn stretched or
 * centred, optionally with its corner pixel's colour left out (AutoTransparent), rectangles with
 * rounded corners, and colour tests that treat Empty and Transparent as "draw nothing".
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Renvaren.Controls
{
    internal static class Painting
    {
        public static bool Visible(Color c)
        {
            return !c.IsEmpty && c.A != 0;
        }

        public static void Fill(Graphics g, Color c, Rectangle r)
        {
            if (!Visible(c) || r.Width <= 0 || r.Height <= 0)
                return;
            using (SolidBrush b = new SolidBrush(c))
                g.FillRectangle(b, r);
        }

        /// <summary>
        /// Draws img into r: stretched to fill it, or at its own size placed by align (a
        /// ContentAlignment). With autoTransparent, pixels of the image's top-left colour are left
        /// out.
        /// </summary>
        public static void DrawImage(Graphics g, Image img, Rectangle r, bool stretch, bool autoTransparent, ContentAlignment align)
        {
            if (img == null || r.Width <= 0 || r.Height <= 0)
                return;
            Rectangle dest = stretch ? r : Place(img.Size, r, align);
            if (autoTransparent && img is Bitmap)
            {
                Color key = ((Bitmap)img).GetPixel(0, 0);
                using (ImageAttributes ia = new ImageAttributes())
                {
                    ia.SetColorKey(key, key);
                    g.DrawImage(img, dest, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
                }
            }
            else
            {
                g.DrawImage(img, dest, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
            }
        }

        public static Rectangle Place(Size size, Rectangle r, ContentAlignment align)
        {
            int x = r.X + (r.Width - size.Width) / 2;
            int y = r.Y + (r.Height - size.Height) / 2;
            if ((align & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
                x = r.X;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                x = r.Right - size.Width;
            return new Rectangle(x, y, size.Width, size.Height);
        }

        public static StringFormat Format(ContentAlignment align, bool wrap)
        {
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            if ((align & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
                sf.Alignment = StringAlignment.Near;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                sf.Alignment = StringAlignment.Far;
            if (!wrap)
                sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            return sf;
        }

        public static void DrawText(Graphics g, string text, Font font, Color color, Rectangle r, ContentAlignment align)
        {
            if (string.IsNullOrEmpty(text) || !Visible(color) || r.Width <= 0 || r.Height <= 0)
                return;
            using (SolidBrush b = new SolidBrush(color))
            using (StringFormat sf = Format(align, false))
                g.DrawString(text, font, b, r, sf);
        }

        /// <summary>
        /// Outline of r with corners rounded by radius (0: square corners).
        /// </summary>
        public static GraphicsPath RoundedPath(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            if (radius <= 0)
            {
                path.AddRectangle(r);
                return path;
            }
            int d = System.Math.Min(radius * 2, System.Math.Min(r.Width, r.Height));
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        public static void DrawFrame(Graphics g, Color c, int width, Rectangle r, int radius)
        {
            if (!Visible(c) || width <= 0 || r.Width <= 1 || r.Height <= 1)
                return;
            Rectangle inner = new Rectangle(r.X + width / 2, r.Y + width / 2, r.Width - width, r.Height - width);
            using (Pen p = new Pen(c, width))
            using (GraphicsPath path = RoundedPath(inner, radius))
            {
                SmoothingMode old = g.SmoothingMode;
                if (radius > 0)
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawPath(p, path);
                g.SmoothingMode = old;
            }
        }
    }
}
