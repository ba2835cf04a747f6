/*
 * Turns the text form of style settings into typed objects and assigns them to component
 * properties by name. SetProperty finds the property through TypeDescriptor, picks a parser by the
 * property's type, and falls back to Convert.ChangeType for any other type. Fonts and image lists
 * are read by instance methods because they use per-instance state. That state is the design-time
 * callback told about each new font, and a name-keyed cache of image lists that can be resolved or
 * registered through the component's site.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Renvaren.Controls.Keyboard
{
    using System.Globalization;

    internal class CustKeybConversion
    {
        /// <summary>
        /// Tries three readings in order: a static Color property such as "Red", then a
        /// SystemColors property such as "Control", then hex ARGB. For example, "FF0000FF" parses
        /// to an int whose bytes are alpha FF, red 00, green 00, blue FF, giving opaque blue. Names
        /// are matched case-sensitively, and text that is neither a name nor hex throws
        /// FormatException.
        /// </summary>
        public static Color ColorFromString(String sColor)
        {
            // colors property
            PropertyInfo prop = typeof(Color).GetProperty(sColor);
            if (prop != null)
            {
                return (Color)prop.GetValue(null, null);
            }

            // System colors property
            prop = typeof(SystemColors).GetProperty(sColor);
            if (prop != null)
            {
                return (Color)prop.GetValue(null, null);
            }

            return Color.FromArgb(int.Parse(sColor, System.Globalization.NumberStyles.HexNumber));
        }

        /// <summary>
        /// Expects "start,end,direction", such as "White,Navy,Vertical". Fewer than three parts
        /// throws IndexOutOfRangeException, and extra parts are ignored.
        /// </summary>
        public static GradientColor GradientColorFromString(String sGradientColor)
        {
            string[] strAux = sGradientColor.Split(',');
            return new GradientColor(ColorFromString(strAux[0]),
                ColorFromString(strAux[1]),
                (FillDirection)EnumFromString(typeof(FillDirection), strAux[2]));
        }

        /// <summary>
        /// Reads "face,size[unit],style=A,B". For "Tahoma, 9pt, style=Bold, Italic", the face is
        /// "Tahoma", the size text "9pt" is cut at its first letter to give 9, and the styles are
        /// combined to Bold | Italic. Everything after the second comma stays in the style part, so
        /// the style list may itself contain commas. A string with no comma gives the whole text as
        /// the face and size 8.
        /// </summary>
        public Font FontFromString(String sFont)
        {
            sFont = sFont.Trim();
            int iFontLen = sFont.Length;
            int iCommaPos = sFont.IndexOf(',');
            // A missing comma is recorded as the string length, which the later checks read as
            // "part absent".
            if (iCommaPos < 0) iCommaPos = iFontLen;
            int iCommaPos2;
            // The second comma is searched for only when something follows the first, which keeps
            // the start index in range.
            if (iCommaPos < iFontLen - 1)
                iCommaPos2 = sFont.IndexOf(',', iCommaPos + 1);
            else
                iCommaPos2 = -1;
            if (iCommaPos2 < 0) iCommaPos2 = iFontLen;
            String face = sFont.Substring(0, iCommaPos);
            String sSize = iCommaPos < iFontLen ? sFont.Substring(iCommaPos + 1, iCommaPos2 - (iCommaPos + 1)).Trim() : "8";
            String sStyle = iCommaPos2 < iFontLen ? sFont.Substring(iCommaPos2 + 1, iFontLen - (iCommaPos2 + 1)).Trim() : "";
            int ilen = sSize.Length;
            int i = 0;
            for (; i < ilen; i++)
            {
                if (char.IsLetter(sSize[i]))
                {
                    break;
                }
            }
            // The number is read in the current culture. Empty size text, such as "Tahoma," or
            // "Tahoma,pt", throws FormatException.
            float fSize = Convert.ToSingle(sSize.Substring(0, i).Trim());

            FontStyle fStyle = FontStyle.Regular;
            if (sStyle.Length > 0 && sStyle.StartsWith("style"))
            {
                // The search starts at index 5, just past "style", so text such as "style = Bold"
                // is also accepted.
                i = sStyle.IndexOf('=', 5);
                if (i > 0)
                {
                    sStyle = sStyle.Substring(i + 1);
                    String[] Styles = sStyle.Split(',');
                    String sStylestr;
                    for (i = 0, ilen = Styles.Length; i < ilen; i++)
                    {
                        sStylestr = Styles[i];
                        fStyle |= (FontStyle)EnumFromString(typeof(FontStyle), sStylestr);
                    }
                }
            }
            Font __Font = new Font(face, fSize, fStyle);
            // Every font created here is passed to the callback, with null as the second argument.
            if (m_DesignTimeCallback != null)
                m_DesignTimeCallback(__Font, null);
            return __Font;
        }

        /// <summary>
        /// Looks up the public static field of the enum by its trimmed name, case-sensitively. An
        /// unknown name makes GetField return null, so the next line throws NullReferenceException.
        /// </summary>
        public static Enum EnumFromString(Type enumType, String sValue)
        {
            FieldInfo attribute = enumType.GetField(sValue.Trim());
            return (Enum)attribute.GetValue(null);
        }

        public static String[] StringDataFromString(String sData)
        {
            return sData.Split(',');
        }

        /// <summary>
        /// Uses the invariant culture, so the stored date text reads the same on every device
        /// locale.
        /// </summary>
        public static DateTime DateTimeFromString(String sData)
        {
            return Convert.ToDateTime(sData,CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Expects "x,y,width,height". int.Parse uses the current culture and allows spaces around
        /// each number, so "0, 0, 40, 20" works.
        /// </summary>
        public static Rectangle RectangleFromString(String sRect)
        {
            String[] ret = sRect.Split(',');
            return new Rectangle(int.Parse(ret[0]),
                                int.Parse(ret[1]),
                                int.Parse(ret[2]),
                                int.Parse(ret[3]));
        }

        public static Size SizeFromString(String sRect)
        {
            String[] ret = sRect.Split(',');
            return new Size(int.Parse(ret[0]),
                int.Parse(ret[1]));
        }

        public static Point PointFromString(String sRect)
        {
            String[] ret = sRect.Split(',');
            return new Point(int.Parse(ret[0]),
                int.Parse(ret[1]));
        }


        /// <summary>
        /// The text is Base64-encoded image file bytes. Any failure, whether bad Base64 or
        /// unreadable image data, returns null instead of throwing.
        /// </summary>
        public static Bitmap ImageFromString(String sImage)
        {
            Bitmap bmpImage = null;
            try
            {
                MemoryStream msImage = new MemoryStream(Convert.FromBase64String(sImage));
                bmpImage = new Bitmap(msImage);
            }
            catch
            {
            }
            return bmpImage;
        }

        /// <summary>
        /// DBNull values and unknown property names are silently skipped. Every typed branch casts
        /// the value to String, so a non-string value for such a property throws
        /// InvalidCastException.
        /// </summary>
        public void SetProperty(object obj, String name, object value)
        {
            if (value == DBNull.Value) return;
            PropertyDescriptorCollection col = TypeDescriptor.GetProperties(obj);
            PropertyDescriptor pd = col[name];
            if (pd != null)
            {
                if (pd.PropertyType == typeof(Color))
                {
                    pd.SetValue(obj, ColorFromString((String)value));
                }
                else if (pd.PropertyType == typeof(GradientColor))
                {
                    pd.SetValue(obj, GradientColorFromString((String)value));
                }
                else if (pd.PropertyType.IsSubclassOf(typeof(System.Enum)))
                {
                    pd.SetValue(obj, EnumFromString(pd.PropertyType, (String)value));
                }
                else if (pd.PropertyType == typeof(Font))
                {
                    pd.SetValue(obj, FontFromString((String)value));
                }
                else if (pd.PropertyType == typeof(DateTime))
                {
                    pd.SetValue(obj, DateTimeFromString((String)value));
                }
                else if (pd.PropertyType == typeof(String[]))
                {
                    pd.SetValue(obj, StringDataFromString((String)value));
                }
                else if (pd.PropertyType == typeof(Rectangle))
                {
                    pd.SetValue(obj, RectangleFromString((String)value));
                }
                else if (pd.PropertyType == typeof(Size))
                {
                    pd.SetValue(obj, SizeFromString((String)value));
                }
                else if (pd.PropertyType == typeof(Point))
                {
                    pd.SetValue(obj, PointFromString((String)value));
                }
                else if (pd.PropertyType == typeof(Image))
                {
                    pd.SetValue(obj, ImageFromString((String)value));
                }
                else if (pd.PropertyType == typeof(ImageList))
                {
                    pd.SetValue(obj, GetImageList((String)value));
                }
                else
                {
                    // Any other type is converted in the current culture. For example, "12"
                    // becomes 12 for an int property, and "1.5" depends on the locale's decimal
                    // separator.
                    pd.SetValue(obj, Convert.ChangeType(value, pd.PropertyType, System.Globalization.CultureInfo.CurrentCulture));
                }
            }
        }

        /// <summary>
        /// Design-time site. It is null when the callback-only constructor is used, and then
        /// GetImageList neither looks up existing lists nor registers new ones.
        /// </summary>
        ISite m_site;

        public CustKeybConversion(ISite site, CustomKeyboard.DesignTimeCallback _designTimeCallback)
        {
            m_site = site;
            m_DesignTimeCallback = _designTimeCallback;
        }
        public CustKeybConversion(CustomKeyboard.DesignTimeCallback _designTimeCallback)
        {
            m_DesignTimeCallback = _designTimeCallback;
        }

        /// <summary>
        /// Caches image lists by name, so every property naming the same list gets the same
        /// instance. Entries are never removed.
        /// </summary>
        Hashtable m_htImageLists = new Hashtable();
        public CustomKeyboard.DesignTimeCallback m_DesignTimeCallback;

        /// <summary>
        /// Null or empty names give null, and cached names return the cached list. With a site, the
        /// name is first resolved through the reference service. A found ImageList is cached, while
        /// a found object of another type gives null and is not cached. When nothing is found, a
        /// new empty ImageList is cached and added to the site's container under that name.
        /// </summary>
        public ImageList GetImageList(String sName)
        {
            if (sName == null || sName == "")
                return null;
            if (m_htImageLists.Contains(sName))
            {
                ImageList imgl = (ImageList)m_htImageLists[sName];
                return imgl;
            }
            if (m_site != null)
            {
                // The reference service type is resolved by its full name at run time, and
                // GetReference is invoked through reflection.
                Type tReference = Type.GetType("System.ComponentModel.Design.IReferenceService, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
                object refService = m_site.GetService(tReference);
                if (refService != null)
                {
                    MethodInfo miReference = tReference.GetMethod("GetReference", new Type[] { typeof(String) });
                    object o = miReference.Invoke(refService, new object[] { sName });
                    if (o != null)
                    {
                        if (o is ImageList)
                        {
                            m_htImageLists.Add(sName, (ImageList)o);
                            return o as ImageList;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            ImageList imgl2 = new ImageList();
            m_htImageLists.Add(sName, imgl2);

            if (m_site != null)
            {
                IContainer iContainer = (IContainer)m_site.GetService(typeof(IContainer));
                if (iContainer != null)
                {
                    iContainer.Add(imgl2, sName);
                }
            }
            return imgl2;
        }
    }
}
