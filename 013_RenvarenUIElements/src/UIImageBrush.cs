/*
 * Holds the image part of a brush: the image, its layout and properties, and an optional reference
 * into the rounded-corner cache for a triangle bitmap. Callers pass the brush flags by reference,
 * and the SharedImage bit marks the image as not owned, so a reset disposes it only when that bit
 * is clear. Triangle images belong to the cache and are counted through AddRef and DelRef instead
 * of being disposed.
 */
namespace Renvaren.UIElements
{
    using System;
    using System.Drawing;
    using Renvaren.Drawing;

    internal class UIImageBrush
    {
        public Image m_image;
        public short m_triangleBmpIndex;
        public ImageBrushProperties m_imageBrushProperties = ImageBrushProperties.Empty;

        public ImageLayout m_imageLyout = ImageLayout.Tile;

        public bool ResetAll(ref InternalBrushFlags flags)
        {
            m_imageBrushProperties = ImageBrushProperties.Empty;
            m_imageLyout = ImageLayout.Tile;
            return ResetImage(ref flags);
        }

        /// <summary>
        /// A held triangle reference is released first and its image dropped, so true comes back
        /// only for a non-triangle image. Dropping such an image sets SharedImage and clears the
        /// alpha flag.
        /// </summary>
        public bool ResetImage(ref InternalBrushFlags flags)
        {
            if (m_triangleBmpIndex > 0)
            {
                Internals.RoundCornerCache.DelRef(ref m_triangleBmpIndex);
                m_image = null;
            }
            if (m_image != null)
            {
                if (m_image != null && (flags & InternalBrushFlags.SharedImage) == 0)
                {
                    m_image.Dispose();
                }
                m_image = null;
                flags |= InternalBrushFlags.SharedImage;
                m_imageBrushProperties.HasAlphaChannel = false;
                return true;
            }
            return false;
        }

        public bool SetImage(Image value, ref InternalBrushFlags flags)
        {
            if (m_image != value)
            {
                // The reset first disposes an owned previous image. The alpha flag is worked out
                // only for bitmaps.
                ResetImage(ref flags);
                m_image = value;
                m_imageBrushProperties.HasAlphaChannel = m_image != null && m_image is Bitmap && BitmapEx.HasAlphaChannel(m_image as Bitmap);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes a triangle reference when none is held, or swaps the held one when it no longer
        /// matches the width, color and type.
        /// </summary>
        public bool SetTriangelImage(Color triangelColor, int width, ref InternalBrushFlags flags, Internals.CacheItemType type)
        {
            short oldTriangelIndex = m_triangleBmpIndex;
            if (m_triangleBmpIndex == 0)
            {
                m_triangleBmpIndex = Internals.RoundCornerCache.TriangleAddRef(width, triangelColor, type);
            }
            else if(!Internals.RoundCornerCache.IsValidTriangle(m_triangleBmpIndex, width, triangelColor, type))
            {
                Internals.RoundCornerCache.DelRef(ref m_triangleBmpIndex);
                m_triangleBmpIndex = Internals.RoundCornerCache.TriangleAddRef(width, triangelColor, type);
            }
            if(oldTriangelIndex != m_triangleBmpIndex)
            {
                Bitmap image = ((Internals.BitmapItem) (Internals.RoundCornerCache.Get(m_triangleBmpIndex))).TriangleBmp;
                oldTriangelIndex = m_triangleBmpIndex;
                // The index is zeroed during SetImage so that its reset does not release the
                // reference just taken, then put back. The image is centred and marked shared
                // because the cache owns it.
                m_triangleBmpIndex = 0;
                SetImage(image, ref flags);
                m_imageLyout = ImageLayout.Center;
                flags |= InternalBrushFlags.SharedImage;
                m_triangleBmpIndex = oldTriangelIndex;
            }
            return true;
        }

        public bool HasSolidFill
        {
            get
            {
                // The fill counts as solid only for an image without alpha that is tiled across
                // the area.
                return m_image != null && (!m_imageBrushProperties.HasAlphaChannel && m_imageLyout == ImageLayout.Tile);
            }
        }

        /// <summary>
        /// Triangle indexes are not compared, and two null images count as equal. src must not be
        /// null.
        /// </summary>
        public bool Equals(UIImageBrush src)
        {
            if (!m_imageBrushProperties.Equals(src.m_imageBrushProperties))
                return false;

            if (m_imageLyout != src.m_imageLyout)
                return false;

            if (m_image != null && src.m_image != null)
            {
                if (!m_image.Equals(src.m_image))
                    return false;
            }
            else if (m_image != null || src.m_image != null)
            {
                return false;
            }
            return true;
        }

        public void Copy(UIImageBrush src, ref InternalBrushFlags flags)
        {
            m_imageBrushProperties = src.m_imageBrushProperties;
            m_imageLyout = src.m_imageLyout;
            m_image = src.m_image;
            // The image reference is now shared by both brushes, so this one marks it as not
            // owned; a triangle source also adds a cache reference for this copy.
            flags |= InternalBrushFlags.SharedImage;
            if(src.m_triangleBmpIndex > 0)
            {
                m_triangleBmpIndex = Internals.RoundCornerCache.AddRef(src.m_triangleBmpIndex);
            }
        }
    }
}
