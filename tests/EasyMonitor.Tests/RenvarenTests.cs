/* Tests of 012_Renvaren: DPI-scaled image lists, gradients, rounded borders, the DIB back buffer
   and its blits (native stand-ins), bitmap loading and the image manager. */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Renvaren.Controls;
using Renvaren.Drawing;
using Xunit;

namespace EasyMonitor.Tests
{
    public class RenvarenTests
    {
        [Fact]
        public void ImageListExScalesItsImagesForTheScreenDpi()
        {
            ImageListEx list = new ImageListEx();
            ((ISupportInitialize)list).BeginInit();
            list.AutoScaleDimensions = new SizeF(GraphicsEx.CurrentDpi.Width * 2, GraphicsEx.CurrentDpi.Height * 2);
            list.Images.Add(new Bitmap(64, 64));
            list.ImageSize = new Size(64, 64);
            ((ISupportInitialize)list).EndInit();
            ImageList native = list;
            Assert.Equal(new Size(32, 32), native.ImageSize);
            Assert.Single(native.Images);
        }

        [Fact]
        public void GradientColorFillsFromStartToEndColour()
        {
            using (Bitmap bmp = new Bitmap(100, 10))
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                new GradientColor(Color.Red, Color.Blue, FillDirection.Horizontal).Draw(gr, new Rectangle(0, 0, 100, 10));
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 5).ToArgb());
                Color end = bmp.GetPixel(99, 5);
                Assert.True(end.B > 240 && end.R < 15, end.ToString());
                new GradientColor(Color.Red, Color.Lime, Color.Lime, Color.Blue, FillDirection.Vertical).Draw(gr, new Rectangle(0, 0, 100, 10));
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(50, 5).ToArgb());
            }
        }

        [Fact]
        public void CircleDrawDrawsARoundedBorder()
        {
            using (Bitmap bmp = new Bitmap(40, 40))
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                gr.Clear(Color.White);
                CircleDraw.DrawBorder(gr, new Rectangle(0, 0, 40, 40), 2, 10, Color.Black, Color.White, Color.Yellow,
                    RoundedCornerStyles.All, new Rectangle(0, 0, 40, 40));
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(0, 0).ToArgb());      // outside the rounded corner
                Assert.True(bmp.GetPixel(3, 3).R < 128, bmp.GetPixel(3, 3).ToString()); // on its arc
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(20, 0).ToArgb());     // the straight borders
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(39, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(20, 20).ToArgb());    // inside, untouched
            }
        }

        [Fact]
        public void RoundedCornerTemplateIsBlendedOntoTheBackBufferLeavingItsOutsideUntouched()
        {
            // as 013's brushes draw a rounded border: a corner template blended into the DIB back buffer
            using (Bitmap corner = CircleDraw.CreateCornerTemplateBmp(8, Color.Red, Color.Blue, 2))
            using (VirtualBitmap buffer = new VirtualBitmap(9, 9, PixelFormat.Format32bppRgb))
            {
                for (int i = 0; i < 9 * buffer.Stride; i += 4)
                    Marshal.WriteInt32(buffer.Scan0, i, 0xFFFFFF);
                buffer.BlendRect(new Rectangle(0, 0, 9, 9), corner, 0, 0, VirtualBitmap.BlendMirroring.None);
                Assert.Equal(0xFFFFFF, Marshal.ReadInt32(buffer.Scan0, 0) & 0xFFFFFF);                   // outside the arc
                Assert.Equal(0x0000FF, Marshal.ReadInt32(buffer.Scan0, 8 * buffer.Stride) & 0xFFFFFF);      // the border
                Assert.Equal(0x9595FF, Marshal.ReadInt32(buffer.Scan0, 5 * 4) & 0xFFFFFF);                // its smoothed edge
                Assert.Equal(0xFF0000, Marshal.ReadInt32(buffer.Scan0, 8 * buffer.Stride + 32) & 0xFFFFFF); // the fill
            }
        }

        [Fact]
        public void VirtualBackBufferIsDrawnAndCopiedOntoABitmap()
        {
            using (Control control = new Control())
            using (VirtualBackBuffer buffer = new VirtualBackBuffer(new Size(30, 20)))
            using (Bitmap target = new Bitmap(30, 20))
            using (Graphics gt = Graphics.FromImage(target))
            {
                control.Size = new Size(30, 20);
                Graphics gr = buffer.GetGraphics(control);
                gr.Clear(Color.Blue);
                gr.FillRectangle(Brushes.Red, 0, 0, 10, 20);
                VirtualBitmap image = buffer.GetImage(control);
                GraphicsEx.DrawImageEx(gt, image, 0, 0, new Rectangle(0, 0, 30, 20));
                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(25, 5).ToArgb());

                // a saved background, as elements keep it: a blit from the buffer's Graphics into a 16 bpp DIB
                using (VirtualBitmap saved = new VirtualBitmap(10, 10, PixelFormat.Format16bppRgb565))
                {
                    saved.BlitFrom(gr, new Rectangle(5, 0, 10, 10), 0, 0);
                    gt.Clear(Color.Black);
                    GraphicsEx.DrawImageEx(gt, saved, 0, 0);
                    Assert.Equal(Color.Red.ToArgb(), target.GetPixel(2, 2).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(7, 2).ToArgb());
                }
            }
        }

        [Fact]
        public void BitmapExLoadsAPictureScaled()
        {
            byte[] png;
            using (Bitmap bmp = new Bitmap(8, 4))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics gr = Graphics.FromImage(bmp))
                    gr.Clear(Color.Green);
                bmp.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            using (Bitmap loaded = BitmapEx.FromArray(png, new SizeF(2f, 2f)))
            {
                Assert.Equal(new Size(16, 8), loaded.Size);
                Assert.Equal(Color.Green.ToArgb(), loaded.GetPixel(8, 4).ToArgb());
            }
        }

        [Fact]
        public void AnAlphaBitmapIsKnownAsSuchAndFreedOnceDropped()
        {
            WeakReference dropped = null;
            Thread user = new Thread(() =>
            {
                Bitmap bmp = BitmapEx.Create(4, 4, PixelFormatEx.Format32bppArgb);
                Assert.True(BitmapEx.HasAlphaChannel(bmp));
                dropped = new WeakReference(bmp);
            });
            user.Start();
            user.Join();
            GC.Collect();
            Assert.False(dropped.IsAlive);
        }

        [Fact]
        public void ImageManagerServesAnImageByNameAndReloadsADisposedOne()
        {
            // 013's element images, embedded as Renvaren.UIElements.Resources.ElementImageManager.resources
            Renvaren.ImageManager.ImageManager images = new Renvaren.ImageManager.ImageManager(
                "Renvaren.UIElements.Resources.ElementImageManager", typeof(Renvaren.UIElements.UIElement).Assembly);
            Bitmap roller = images.GetImage("Controls.RollerBkgnd");
            Assert.Equal(new Size(40, 133), roller.Size);
            Assert.Same(roller, images.GetImage("Controls.RollerBkgnd"));
            roller.Dispose();
            Bitmap again = images.GetImage("Controls.RollerBkgnd");
            Assert.NotSame(roller, again);
            Assert.Equal(40, again.Width);
        }
    }
}
