/*
 * The program's icon set "MyIcons" (embedded as SELDAVIK.EASYMonitor.MyIcons.resources, built from
 * MyIcons.resx), served by Renvaren's ImageManager. The designers call ImageManager1.GetImage
 * with names such as "MyIcons.Exit_pressed".
 */
using System;
using System.Drawing;

namespace SELDAVIK.EASYMonitor
{
    public static class ImageManager1
    {
        private static Renvaren.ImageManager.ImageManager mImageManager;

        public static Bitmap GetImage(string name)
        {
            if (mImageManager == null)
                mImageManager = new Renvaren.ImageManager.ImageManager("SELDAVIK.EASYMonitor.MyIcons", typeof(ImageManager1).Assembly);
            return mImageManager.GetImage(name);
        }
    }
}

namespace SELDAVIK.EASYMonitor.SetUp
{
    /// <summary>
    /// The same icon set under the name FormHelp uses.
    /// </summary>
    public static class ImageManager1
    {
        public static Bitmap GetImage(string name)
        {
            return SELDAVIK.EASYMonitor.ImageManager1.GetImage(name);
        }
    }
}
