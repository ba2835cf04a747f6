using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvaren.Drawing;


namespace Renvaren.UIElements.Internals
{
    /// <summary>
    /// Item stored in the Cache
    /// </summary>
    /// 
    internal class BaseCaheItem
    {
        /// <summary>
        /// Type of the item
        /// </summary>
        internal CacheItemType m_type;
        /// <summary>
        /// Item reference counter
        /// </summary>
        internal int m_refCount;

        /// <summary>
        /// Releases memory occupied by this instance
        /// </summary>
        public virtual void Free()
        {
            m_refCount = 0; //free item!
        }

        /// <summary>
        /// Determines whether the 2 items are equal by type, size and color
        /// </summary>
        public virtual bool Equal(BaseCaheItem item)
        {
            return false;
        }
    }

    /// <summary>
    /// Region item in the Cache
    /// </summary>
    internal class RoundRegion : BaseCaheItem
    {
        #region Private Fields (2)

        /// <summary>
        /// Clip regions for corners
        /// </summary>
        private Region[] m_regions = null;

        /// <summary>
        /// Corner's radius
        /// </summary>
        protected int m_roundRadius;

        #endregion Private Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="RoundRegion"/> class.
        /// </summary>
        /// <param name="roundRadius">The radius of the corner</param>
        public RoundRegion(int roundRadius)
        {
            m_type = CacheItemType.CornerRegion;
            m_roundRadius = roundRadius;
        }

        #endregion Constructors

        #region Public Methods (4)

        /// <summary>
        /// Gets the radius of the corner
        /// </summary>
        public int RoundRadius
        {
            get { return m_roundRadius; }
        }

        /// <summary>
        /// Releases memory occupied by this instance
        /// </summary>
        public override void Free()
        {
            if (m_regions != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (m_regions[i] != null)
                        m_regions[i].Dispose();
                }
                m_regions = null;
            }
        }

        /// <summary>
        /// Determines whether the 2 items are equal
        /// </summary>
        public override bool Equal(BaseCaheItem item)
        {
            return (m_roundRadius == ((RoundRegion)item).m_roundRadius);
        }

        /// <summary>
        /// Calculates a the clip region for specific rectangle and selected corners
        /// </summary>
        public Region Calculate(Rectangle r, RoundedCornerStyles corners)
        {
            if (corners != RoundedCornerStyles.None)
            {
                Region finalRegion = new Region(r);
                if (m_regions == null)
                    m_regions = Renvaren.Drawing.CircleDraw.CalculateClipRegions(m_roundRadius);

                if ((corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft)
                    Calculate(finalRegion, r.Left, r.Top, RegionQuadrant.TopLeft);

                if ((corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight)
                    Calculate(finalRegion, r.Right - m_roundRadius, r.Top, RegionQuadrant.TopRight);

                if ((corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight)
                    Calculate(finalRegion, r.Right - m_roundRadius, r.Bottom - m_roundRadius, RegionQuadrant.BottomRight);

                if ((corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft)
                    Calculate(finalRegion, r.Left, r.Bottom - m_roundRadius, RegionQuadrant.BottomLeft);

                return finalRegion;
            }
            return null;
        }

        #endregion Public Methods

        #region Private Methods (1)

        private void Calculate(Region finalRegion, int posX, int posY, RegionQuadrant quadrant)
        {
            Region r = m_regions[(int)quadrant];
            r.Translate(posX, posY);
            finalRegion.Exclude(r);
            r.Translate(-posX, -posY);
        }

        #endregion Private Methods
    }

    /// <summary>
    /// Bitmap item in the Cache
    /// </summary>
    internal class BitmapItem : BaseCaheItem
    {
        #region Private Fields (3)

        /// <summary>
        /// Color for transparent parts
        /// </summary>
        protected Color m_backColor;
        /// <summary>
        /// Image representing given cache item
        /// </summary>
        protected Bitmap m_bmp;
        /// <summary>
        /// Size of the image, also the size of cache item
        /// </summary>
        protected int m_size;

        #endregion Private Fields

        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="BitmapItem"/> class.
        /// </summary>
        public BitmapItem()
        {
            this.m_type = CacheItemType.Bitmap;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BitmapItem"/> class.
        /// </summary>
        /// <param name="width">Size of the bitmap to create</param>
        /// <param name="backC">Color for transparent pixels</param>
        public BitmapItem(int width, Color backC)
        {
            this.m_size = width;
            this.m_backColor = backC;
            this.m_type = CacheItemType.Bitmap;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BitmapItem"/> class.
        /// </summary>
        /// <param name="width">Size of the bitmap to create</param>
        /// <param name="backC">Background color</param>
        /// <param name="type">Type of the bitmap</param>
        public BitmapItem(int width, Color backC, CacheItemType type)
        {
            this.m_size = width;
            this.m_backColor = backC;
            this.m_type = type;
        }

        #endregion Constructors

    	#region Public Methods (5)

        /// <summary>
        /// Releases memory occupied by this instance
        /// </summary>
        public override void Free()
        {
            if (m_bmp != null)
            {
                m_bmp.Dispose();
                m_bmp = null;
            }
        }

        /// <summary>
        /// Determines whether the 2 items are equal by type, size and color
        /// </summary>
        public override bool Equal(BaseCaheItem item)
        {
            return (m_size > 0 && m_size == ((BitmapItem)item).m_size &&
                    m_backColor == ((BitmapItem)item).m_backColor);
        }

        /// <summary>
        /// Determines whether specific parameters are equal to current values
        /// </summary>
        public bool Equal(int size, Color backC)
        {
            return (m_size > 0 && m_size == size && backC == m_backColor);
        }

        /// <summary>
        /// Creates and returns the bitmap representing given cache item, if the image has not created yet, it will be created first.
        /// </summary>
        public Bitmap TriangleBmp
        {
            get
            {
                if (m_bmp == null)
                {
                    uint backC = (uint)m_backColor.ToArgb();
                    if ((m_type == CacheItemType.TriangleLeft) ||
                         (m_type == CacheItemType.TriangleRight))
                    {
                        // triangle is pointing to left or right
                        int side = m_size;
                        int width = side / 2;

                        m_bmp = BitmapEx.Create(width, side, PixelFormatEx.Format32bppArgb);
                        if (m_bmp == null)
                            return null;

                        BitmapData bmpData = m_bmp.LockBits(new Rectangle(0, 0, width, side), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                        unsafe
                        {
                            uint* ptr = (uint*)(void*)bmpData.Scan0;
                            int stride = bmpData.Stride / 4;
                            double hor = side / (2 * width);

                            int sign = 1;
                            if (m_type == CacheItemType.TriangleLeft)
                            {
                                ptr += (width - 1);
                                sign = -1;
                            }

                            for (int j = 0; j < width; j++)
                            {
                                double middle = (j + 0.5) * hor;
                                int imiddle = (int)middle;
                                uint opacity = (255 - (uint)(middle % 1 * 255));
                                uint* p = ptr + (j * sign);
                                int i = 0;
                                for (; i < imiddle; i++)
                                    p[i * stride] = 0;
                                uint ac = (((opacity << 24) & 0xff000000) | (backC & 0x00ffffff));
                                p[i++ * stride] = ac;
                                for (; i < side - imiddle - 1; i++)
                                    p[i * stride] = backC;
                                p[i++ * stride] = ac;
                                for (; i < side; i++)
                                    p[i * stride] = 0;
                            }
                        }
                        m_bmp.UnlockBits(bmpData);
                    }
                    else
                    {
                        // triangle is pointing up or down
                        int side = m_size;
                        int height = side / 2;

                        m_bmp = BitmapEx.Create(side, height, PixelFormatEx.Format32bppArgb);
                        if (m_bmp == null)
                            return null;
                        BitmapData bmpData = m_bmp.LockBits(new Rectangle(0, 0, side, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                        unsafe
                        {
                            uint* ptr = (uint*)(void*)bmpData.Scan0;
                            int stride = bmpData.Stride / 4;
                            double ver = side / (2 * height);
                            if (m_type == CacheItemType.TriangleUp)
                            {
                                ptr += stride * (height - 1);
                                stride *= -1;
                            }

                            for (int i = 0; i < height; i++)
                            {
                                double middle = (i + 0.5) * ver;
                                int imiddle = (int)middle;
                                uint opacity = (255 - (uint)(middle % 1 * 255));
                                uint* p = ptr;
                                int j = 0;
                                for (; j < imiddle; j++)
                                    p[j] = 0;
                                uint ac = (((opacity << 24) & 0xff000000) | (backC & 0x00ffffff));
                                p[j++] = ac;
                                for (; j < side - imiddle - 1; j++)
                                    p[j] = backC;
                                p[j++] = ac;
                                for (; j < side; j++)
                                    p[j] = 0;

                                ptr += stride;
                            }
                        }
                        m_bmp.UnlockBits(bmpData);
                    }
                }
                return m_bmp;
            }
        }

    	#endregion Public Methods
    }

    /// <summary>
    /// Template item in the Cache
    /// </summary>
    internal class CornerBitmapItem : BitmapItem
    {
        #region Private Fields (3)

        /// <summary>
        /// The border color
        /// </summary>
        private Color m_borderColor;
        /// <summary>
        /// The border width
        /// </summary>
        private int m_borderWidth;
        /// <summary>
        /// Corner's radius
        /// </summary>
        protected int m_roundRadius;

        #endregion Private Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="CornerBitmapItem"/> class.
        /// </summary>
        /// <param name="roundRadius">The radius of the background corners</param>
        /// <param name="borderW">Width of the border</param>
        /// <param name="borderC">Color of the border</param>
        /// <param name="backC">Color for transparent pixels</param>
        public CornerBitmapItem(int roundRadius, int borderW, Color borderC, Color backC)
        {
            m_type = CacheItemType.CornerBitmap;
            m_borderColor = borderC;
            m_backColor = (backC == Color.Transparent) ? Color.Empty : backC;
            m_borderWidth = (borderW > roundRadius) ? roundRadius : borderW;
            m_roundRadius = roundRadius;
        }

        #endregion Constructors

        #region Public Methods (4)

        /// <summary>
        /// Gets the radius of the background corners
        /// </summary>
        public int RoundRadius
        {
            get { return m_roundRadius; }
        }

        /// <summary>
        /// Determines whether the 2 items are equal by type, size and color
        /// </summary>
        public override bool Equal(BaseCaheItem item)
        {
            if (m_size > 0 || !(item is CornerBitmapItem))
                return false;

            if (this.m_roundRadius != ((CornerBitmapItem)item).m_roundRadius)
                return false;

            if (this.m_borderWidth != ((CornerBitmapItem)item).m_borderWidth &&
                this.m_roundRadius > ((CornerBitmapItem)item).m_borderWidth)
                return false;

            if (this.m_borderColor != ((CornerBitmapItem)item).m_borderColor)
                return false;

            return (this.m_backColor == ((CornerBitmapItem)item).m_backColor);
        }

        /// <summary>
        /// Determines whether specific parameters are equal to current values
        /// </summary>
        public bool Equal(int roundRadius, int borderW, Color borderC, Color backC)
        {
            if (m_roundRadius != roundRadius)
                return false;

            if (borderW != m_borderWidth && borderW < m_roundRadius)
                return false;

            if (borderC != m_borderColor)
                return false;

            return (backC == m_backColor);
        }

        /// <summary>
        /// Creates and returns the bitmap representing given cache item, if the image has not created yet, it will be created first.
        /// </summary>
        public Bitmap CornerBmp
        {
            get
            {
                if (m_bmp == null)
                {
                    m_bmp = Renvaren.Drawing.CircleDraw.CreateCornerTemplateBmp(m_roundRadius, m_backColor, m_borderColor, m_borderWidth);
                }
                return m_bmp;
            }
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Cache of images and corner regions
    /// </summary>
    internal class RoundCornerCache : List<BaseCaheItem>, IDisposable
    {
        internal static RoundCornerCache m_cache = new RoundCornerCache();

        #region Constructors (1)

        /// <summary>
        /// Creates new instance of the <see cref="RoundCornerCache"/> class.
        /// </summary>
        public RoundCornerCache()
            : base()
        {
            //because '0' index is considered invalid, add a dummy item at position
            //'0' so that later on it can be checked if a valid item is stored at given
            //position or if it is empty
            base.Add(new BaseCaheItem());
        }

        #endregion Constructors

        #region Public Methods (11)

        /// <summary>
        /// Releases the memory used by the cache
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < base.Count; i++)
            {
                BaseCaheItem item = (BaseCaheItem)base[i];
                if (item != null)
                {
                    item.Free();
                    base[i] = null;
                }
            }
        }

        /// <summary>
        /// Tries to find clip region in the cache and adds a reference if found, otherwise a new item is created.
        /// </summary>
        public static short RegionAddRef(int round)
        {
            return m_cache.AddRef(new RoundRegion(round));
        }

        /// <summary>
        /// Adds a reference to an item stored at given position in the cache
        /// </summary>
        public static short AddRef(short iIndex)
        {
            if (iIndex >= 0 && iIndex < m_cache.Count)
            {
                m_cache[iIndex].m_refCount++;
                return iIndex;
            }
            return 0;
        }

        /// <summary>
        /// Tries to find a triangle bitmap in the cache and adds a reference if found, otherwise a new item is created
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="backColor">Color of the triangle.</param>
        /// <param name="type">The type.</param>
        /// <returns>Returns a cache index.</returns>
        public static short TriangleAddRef(int width, Color backColor, CacheItemType type)
        {
            if (backColor == Color.Transparent)
                backColor = Color.Empty;
            return m_cache.AddRef(new BitmapItem(width, backColor, type));
        }

        /// <summary>
        /// Tries to find a item in the cache and adds a reference if found, otherwise a new item is created
        /// </summary>
        /// <param name="round">The radius of the background corners</param>
        /// <param name="thickness">Width of the border</param>
        /// <param name="border">Color of the border</param>
        /// <param name="backColor">Color for transparent pixels</param>
        /// <returns>Returns a cache index.</returns>
        public static short BitmapAddRef(int round, int thickness, Color border, Color backColor)
        {
            if (backColor == Color.Transparent)
                backColor = Color.Empty;
            return m_cache.AddRef(new CornerBitmapItem(round, thickness, border, backColor));
        }

        /// <summary>
        /// Returns cache item stored at given position
        /// </summary>
        public static BaseCaheItem Get(short index)
        {
            return m_cache[index];
        }

        /// <summary>
        /// Removes a reference for item stored at given cache
        /// </summary>
        public static void DelRef(ref short index)
        {
            if (index > 0 && index < m_cache.Count)
            {
                BaseCaheItem item = m_cache[index];
                if (item != null)
                {
                    item.m_refCount--;
                    if (item.m_refCount <= 0)
                    {
                        item.Free();
                        m_cache[index] = null;
                        for (int i = m_cache.Count - 1; i > 0 && m_cache[i] == null; i--)
                            m_cache.RemoveAt(i);
                    }
                }
            }
            index = 0;
        }

        #endregion Public Methods

        #region Private Methods (6)

        /// <summary>
        /// Tries to find a item in the cache and adds a reference if found, otherwise a new item is created
        /// </summary>
        private short AddRef(BaseCaheItem item)
        {
            int iEmpty = -1;
            for (int i = 1; i < base.Count; i++)
            {
                BaseCaheItem cItem = base[i];
                if (cItem != null)
                {
                    if (cItem.m_type == item.m_type &&
                        cItem.Equal(item))
                    {
                        //add reference
                        cItem.m_refCount++;
                        return (short)i;
                    }
                }
                else
                {
                    if (iEmpty < 0)
                    {
                        iEmpty = i;
                    }
                }
            }

            item.m_refCount++;

            if (iEmpty < 0)
            {
                Add(item);
                return (short)(base.Count - 1);
            }

            base[iEmpty] = item;
            return (short)iEmpty;
        }

        /// <summary>
        /// Determines whether a clip region stored at given position has specific parameters
        /// </summary>
        public static bool IsValidRegion(short iIndex, int round)
        {
            if (iIndex > 0 && iIndex < m_cache.Count)
            {
                BaseCaheItem item = m_cache[iIndex];
                return (item != null && item.m_type == CacheItemType.CornerRegion &&
                        ((RoundRegion)item).RoundRadius == round);
            }
            return false;
        }

        /// <summary>
        /// Determines whether a item stored at given position has specific parameters
        /// </summary>
        public static bool IsValidBitmap(short iIndex, int round, int thickness, Color border, Color bkgColor)
        {
            if (iIndex >= 0 && iIndex < m_cache.Count)
            {
                if (bkgColor == Color.Transparent)
                    bkgColor = Color.Empty;
                BaseCaheItem item = m_cache[iIndex];
                return (item != null && item.m_type == CacheItemType.CornerBitmap &&
                        ((CornerBitmapItem)item).Equal(round, thickness, border, bkgColor));
            }
            return false;
        }

        /// <summary>
        /// Determines whether a item stored at given position has specific parameters
        /// </summary>
        public static bool IsValidTriangle(short iIndex, int width, Color bkgColor, CacheItemType type)
        {
            if (iIndex >= 0 && iIndex < m_cache.Count)
            {
                if (bkgColor == Color.Transparent)
                    bkgColor = Color.Empty;
                BaseCaheItem item = m_cache[iIndex];
                return (item != null && item.m_type == type &&
                        ((BitmapItem)item).Equal(width, bkgColor));
            }
            return false;
        }

        #endregion Private Methods
    }
}
