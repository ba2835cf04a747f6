/*
 * Holds a list of named color entries, each built as a ColorObject from one color or from a group
 * of colors. Two static properties hand out shared default lists, built on first access: nine
 * five-color sets, and 141 single system colors. The matching CreateDefault methods build a new,
 * separate list on every call. Callers that want to edit a palette without affecting the shared
 * default should use those methods.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
    /// Represents a list of colors and collections of colors.
	/// </summary>
    public class ColorList : List<ColorObject>
	{
		/// <summary>
		/// Adds a new ColorObject to the list.
		/// </summary>
		/// <param name="col">Color</param>
		/// <param name="name">Color name</param>
		public void AddColor(Color col, string name)
		{
			// The color comes before the name here, which is the reverse of the params overload. A
			// call like AddColor(Color.Red, "Red") lands here and makes an entry with one color.
			Add(new ColorObject(name, col));
		}
        /// <summary>
        /// Adds a new ColorObject to the list.
        /// </summary>
        /// <param name="cols">Color array</param>
        /// <param name="name">Name of the ColorObject instance being added</param>
        public void AddColor(string name, params Color[] cols)
        {
            // The name comes first so that any number of colors can follow. AddColor("Pair",
            // Color.Red, Color.Blue) passes a two-element array. AddColor("Empty") still compiles
            // and passes a zero-length array on to ColorObject. Each call appends, so indexes
            // follow the order of the calls.
            Add(new ColorObject(name, cols));
        }

        /// <summary>
        /// Backing field for DefaultColorSets. It stays null until the first read, then keeps that
        /// one list for the life of the process.
        /// </summary>
        private static ColorList m_colorSets;
        /// <summary>
        /// Backing field for DefaultColors, filled lazily in the same way as m_colorSets.
        /// </summary>
        private static ColorList m_colorList;

        /// <summary>
        /// Starts an empty list. The CreateDefault methods rely on this before appending their
        /// entries.
        /// </summary>
        public ColorList()
        {

        }

        /// <summary>
        /// Gets collection of default color sets
        /// </summary>
        public static ColorList DefaultColorSets
        {
            get
            {
                // The sets are built only on the first read. Every later read returns that same
                // object.
                if (m_colorSets == null)
                {
                    m_colorSets = CreateDefaultColorSets();
                }
                // The returned list is the shared instance. Adding, removing or reordering entries
                // through it changes what every later caller of DefaultColorSets sees.
                return m_colorSets;
            }
        }
        /// <summary>
        /// Creates collection of default color sets
        /// </summary>
        public static ColorList CreateDefaultColorSets()
        {
            // A fresh list is built on each call, independent of the cached DefaultColorSets
            // instance.
            ColorList dcs = new ColorList();
            // The gray sets run from darkest to lightest. Each value has equal red, green and blue
            // parts, starting at black (0,0,0).
            dcs.AddColor("Dark Gray Set", 
                Color.FromArgb(0, 0, 0), Color.FromArgb(38, 38, 38), Color.FromArgb(63, 63, 63),
                Color.FromArgb(89, 89, 89), Color.FromArgb(127, 127, 127));
            // Continues the gray scale where the dark set ends, rising from 165 up to white
            // (255,255,255).
            dcs.AddColor("Light Gray Set", 
                Color.FromArgb(165, 165, 165), Color.FromArgb(191, 191, 191), Color.FromArgb(216, 216, 216),
                Color.FromArgb(242, 242, 242), Color.FromArgb(255, 255, 255));
            // Each colored set, this one and the six after it, runs the opposite way to the grays.
            // It has three pale tints first, then two deep shades, going from lightest to darkest.
            dcs.AddColor("Light Blue Set", 
                Color.FromArgb(219, 238, 243), Color.FromArgb(183, 221, 232), Color.FromArgb(146, 205, 220),
                Color.FromArgb(49, 133, 155), Color.FromArgb(32, 88, 103));
            dcs.AddColor("Dark Blue Set",
                Color.FromArgb(219, 229, 241), Color.FromArgb(184, 204, 228), Color.FromArgb(149, 179, 215),
                Color.FromArgb(54, 96, 146), Color.FromArgb(36, 64, 97));
            dcs.AddColor("Red Set",
                Color.FromArgb(242, 220, 219), Color.FromArgb(229, 185, 183), Color.FromArgb(217, 150, 148),
                Color.FromArgb(149, 55, 52), Color.FromArgb(99, 36, 35));
            dcs.AddColor("Green Set",
                Color.FromArgb(235, 241, 221), Color.FromArgb(215, 227, 188), Color.FromArgb(195, 214, 155),
                Color.FromArgb(118, 146, 60), Color.FromArgb(79, 97, 40));
            dcs.AddColor("Purple Set",
                Color.FromArgb(229, 224, 236), Color.FromArgb(204, 193, 217), Color.FromArgb(178, 162, 199),
                Color.FromArgb(95, 73, 122), Color.FromArgb(63, 49, 81));
            dcs.AddColor("Orange Set",
                Color.FromArgb(253, 234, 218), Color.FromArgb(251, 213, 181), Color.FromArgb(250, 192, 143),
                Color.FromArgb(227, 108, 9), Color.FromArgb(151, 72, 6));
            dcs.AddColor("Brown Set",
                Color.FromArgb(221, 217, 195), Color.FromArgb(196, 189, 151), Color.FromArgb(147, 137, 83),
                Color.FromArgb(73, 68, 41), Color.FromArgb(29, 27, 16));

            // Nine sets of five colors each, in the order they were added.
            return dcs;
        }

        /// <summary>
        /// Gets the collection of default colors
        /// </summary>
        public static ColorList DefaultColors
        {
            get
            {
                // Built only on the first read, like DefaultColorSets, and shared by every caller
                // from then on.
                if (m_colorList == null)
                {
                    m_colorList = CreateDefaultColors();
                }
                // Callers receive the shared list, so any change made through it is visible to
                // every later reader.
                return m_colorList;
            }
        }
        /// <summary>
        /// Creates a collection of default colors
        /// </summary>
        public static ColorList CreateDefaultColors()
        {
            // Each call appends one single-color entry per line below, 141 in all. Entry index
            // equals call order.
            ColorList DefaultColorObject = new ColorList();
            // Each entry pairs a System.Drawing.Color with a display name that splits the color's
            // words with spaces.
            DefaultColorObject.AddColor(Color.AliceBlue, "Alice Blue");
            DefaultColorObject.AddColor(Color.AntiqueWhite, "Antique White");
            DefaultColorObject.AddColor(Color.Aqua, "Aqua");
            DefaultColorObject.AddColor(Color.Aquamarine, "Aquamarine");
            DefaultColorObject.AddColor(Color.Azure, "Azure");
            DefaultColorObject.AddColor(Color.Beige, "Beige");
            DefaultColorObject.AddColor(Color.Bisque, "Bisque");
            DefaultColorObject.AddColor(Color.Black, "Black");
            DefaultColorObject.AddColor(Color.BlanchedAlmond, "Blanched Almond");
            DefaultColorObject.AddColor(Color.Blue, "Blue");
            DefaultColorObject.AddColor(Color.BlueViolet, "Blue Violet");
            DefaultColorObject.AddColor(Color.Brown, "Brown");
            DefaultColorObject.AddColor(Color.BurlyWood, "Burly Wood");
            DefaultColorObject.AddColor(Color.CadetBlue, "Cadet Blue");
            DefaultColorObject.AddColor(Color.Coral, "Coral");
            DefaultColorObject.AddColor(Color.CornflowerBlue, "Cornflower Blue");
            DefaultColorObject.AddColor(Color.Cornsilk, "Cornsilk");
            DefaultColorObject.AddColor(Color.Crimson, "Crimson");
            DefaultColorObject.AddColor(Color.Cyan, "Cyan");
            DefaultColorObject.AddColor(Color.DarkBlue, "Dark Blue");
            DefaultColorObject.AddColor(Color.DarkCyan, "Dark Cyan");
            DefaultColorObject.AddColor(Color.DarkGoldenrod, "Dark Goldenrod");
            DefaultColorObject.AddColor(Color.DarkGray, "Dark Gray");
            DefaultColorObject.AddColor(Color.DarkGreen, "Dark Green");
            DefaultColorObject.AddColor(Color.DarkKhaki, "Dark Khaki");
            DefaultColorObject.AddColor(Color.DarkMagenta, "Dark Magenta");
            DefaultColorObject.AddColor(Color.DarkOliveGreen, "Dark Olive Green");
            DefaultColorObject.AddColor(Color.DarkOrange, "Dark Orange");
            DefaultColorObject.AddColor(Color.DarkOrchid, "Dark Orchid");
            DefaultColorObject.AddColor(Color.DarkRed, "Dark Red");
            DefaultColorObject.AddColor(Color.DarkSalmon, "Dark Salmon");
            DefaultColorObject.AddColor(Color.DarkSeaGreen, "Dark Sea Green");
            DefaultColorObject.AddColor(Color.DarkSlateBlue, "Dark Slate Blue");
            DefaultColorObject.AddColor(Color.DarkSlateGray, "Dark Slate Gray");
            DefaultColorObject.AddColor(Color.DarkTurquoise, "Dark Turquoise");
            DefaultColorObject.AddColor(Color.DarkViolet, "Dark Violet");
            DefaultColorObject.AddColor(Color.DeepPink, "Deep Pink");
            DefaultColorObject.AddColor(Color.DeepSkyBlue, "Deep Sky Blue");
            DefaultColorObject.AddColor(Color.DimGray, "Dim Gray");
            DefaultColorObject.AddColor(Color.DodgerBlue, "Dodger Blue");
            DefaultColorObject.AddColor(Color.Firebrick, "Firebrick");
            DefaultColorObject.AddColor(Color.FloralWhite, "Floral White");
            DefaultColorObject.AddColor(Color.ForestGreen, "Forest Green");
            DefaultColorObject.AddColor(Color.Fuchsia, "Fuchsia");
            DefaultColorObject.AddColor(Color.Gainsboro, "Gainsboro");
            DefaultColorObject.AddColor(Color.GhostWhite, "Ghost White");
            DefaultColorObject.AddColor(Color.Gold, "Gold");
            DefaultColorObject.AddColor(Color.Goldenrod, "Goldenrod");
            DefaultColorObject.AddColor(Color.Gray, "Gray");
            DefaultColorObject.AddColor(Color.Green, "Green");
            DefaultColorObject.AddColor(Color.GreenYellow, "Green Yellow");
            DefaultColorObject.AddColor(Color.Honeydew, "Honeydew");
            DefaultColorObject.AddColor(Color.HotPink, "Hot Pink");
            // Chartreuse and Chocolate sit after Hot Pink rather than in alphabetical place. Code
            // that finds a color by position must not assume the list is sorted.
            DefaultColorObject.AddColor(Color.Chartreuse, "Chartreuse");
            DefaultColorObject.AddColor(Color.Chocolate, "Chocolate");
            DefaultColorObject.AddColor(Color.IndianRed, "IndianRed");
            DefaultColorObject.AddColor(Color.Indigo, "Indigo");
            DefaultColorObject.AddColor(Color.Ivory, "Ivory");
            DefaultColorObject.AddColor(Color.Khaki, "Khaki");
            DefaultColorObject.AddColor(Color.Lavender, "Lavender");
            DefaultColorObject.AddColor(Color.LavenderBlush, "Lavender Blush");
            DefaultColorObject.AddColor(Color.LawnGreen, "Lawn Green");
            DefaultColorObject.AddColor(Color.LemonChiffon, "Lemon Chiffon");
            DefaultColorObject.AddColor(Color.LightBlue, "Light Blue");
            DefaultColorObject.AddColor(Color.LightCoral, "Light Coral");
            DefaultColorObject.AddColor(Color.LightCyan, "Light Cyan");
            DefaultColorObject.AddColor(Color.LightGoldenrodYellow, "Light Goldenrod Yellow");
            DefaultColorObject.AddColor(Color.LightGray, "Light Gray");
            DefaultColorObject.AddColor(Color.LightGreen, "Light Green");
            DefaultColorObject.AddColor(Color.LightPink, "Light Pink");
            DefaultColorObject.AddColor(Color.LightSalmon, "Light Salmon");
            DefaultColorObject.AddColor(Color.LightSeaGreen, "Light Sea Green");
            DefaultColorObject.AddColor(Color.LightSkyBlue, "Light Sky Blue");
            DefaultColorObject.AddColor(Color.LightSlateGray, "Light Slate Gray");
            DefaultColorObject.AddColor(Color.LightSteelBlue, "Light Steel Blue");
            DefaultColorObject.AddColor(Color.LightYellow, "Light Yellow");
            DefaultColorObject.AddColor(Color.Lime, "Lime");
            DefaultColorObject.AddColor(Color.LimeGreen, "LimeGreen");
            DefaultColorObject.AddColor(Color.Linen, "Linen");
            DefaultColorObject.AddColor(Color.Magenta, "Magenta");
            DefaultColorObject.AddColor(Color.Maroon, "Maroon");
            DefaultColorObject.AddColor(Color.MediumAquamarine, "Medium Aquamarine");
            DefaultColorObject.AddColor(Color.MediumBlue, "Medium Blue");
            DefaultColorObject.AddColor(Color.MediumOrchid, "Medium Orchid");
            DefaultColorObject.AddColor(Color.MediumPurple, "Medium Purple");
            DefaultColorObject.AddColor(Color.MediumSeaGreen, "Medium Sea Green");
            DefaultColorObject.AddColor(Color.MediumSlateBlue, "Medium Slate Blue");
            DefaultColorObject.AddColor(Color.MediumSpringGreen, "Medium Spring Green");
            DefaultColorObject.AddColor(Color.MediumTurquoise, "Medium Turquoise");
            DefaultColorObject.AddColor(Color.MediumVioletRed, "Medium Violet Red");
            DefaultColorObject.AddColor(Color.MidnightBlue, "Midnight Blue");
            DefaultColorObject.AddColor(Color.MintCream, "Mint Cream");
            DefaultColorObject.AddColor(Color.MistyRose, "Misty Rose");
            DefaultColorObject.AddColor(Color.Moccasin, "Moccasin");
            DefaultColorObject.AddColor(Color.NavajoWhite, "Navajo White");
            DefaultColorObject.AddColor(Color.Navy, "Navy");
            DefaultColorObject.AddColor(Color.OldLace, "Old Lace");
            DefaultColorObject.AddColor(Color.Olive, "Olive");
            DefaultColorObject.AddColor(Color.OliveDrab, "Olive Drab");
            DefaultColorObject.AddColor(Color.Orange, "Orange");
            DefaultColorObject.AddColor(Color.OrangeRed, "Orange Red");
            DefaultColorObject.AddColor(Color.Orchid, "Orchid");
            DefaultColorObject.AddColor(Color.PaleGoldenrod, "Pale Goldenrod");
            DefaultColorObject.AddColor(Color.PaleGreen, "Pale Green");
            DefaultColorObject.AddColor(Color.PaleTurquoise, "Pale Turquoise");
            DefaultColorObject.AddColor(Color.PaleVioletRed, "Pale Violet Red");
            DefaultColorObject.AddColor(Color.PapayaWhip, "Papaya Whip");
            DefaultColorObject.AddColor(Color.PeachPuff, "Peach Puff");
            DefaultColorObject.AddColor(Color.Peru, "Peru");
            DefaultColorObject.AddColor(Color.Pink, "Pink");
            DefaultColorObject.AddColor(Color.Plum, "Plum");
            DefaultColorObject.AddColor(Color.PowderBlue, "Powder Blue");
            DefaultColorObject.AddColor(Color.Purple, "Purple");
            DefaultColorObject.AddColor(Color.Red, "Red");
            DefaultColorObject.AddColor(Color.RosyBrown, "Rosy Brown");
            DefaultColorObject.AddColor(Color.RoyalBlue, "Royal Blue");
            DefaultColorObject.AddColor(Color.SaddleBrown, "Saddle Brown");
            DefaultColorObject.AddColor(Color.Salmon, "Salmon");
            DefaultColorObject.AddColor(Color.SandyBrown, "Sandy Brown");
            DefaultColorObject.AddColor(Color.SeaGreen, "Sea Green");
            DefaultColorObject.AddColor(Color.SeaShell, "Sea Shell");
            DefaultColorObject.AddColor(Color.Sienna, "Sienna");
            DefaultColorObject.AddColor(Color.Silver, "Silver");
            DefaultColorObject.AddColor(Color.SkyBlue, "Sky Blue");
            DefaultColorObject.AddColor(Color.SlateBlue, "Slate Blue");
            DefaultColorObject.AddColor(Color.SlateGray, "Slate Gray");
            DefaultColorObject.AddColor(Color.Snow, "Snow");
            DefaultColorObject.AddColor(Color.SpringGreen, "Spring Green");
            DefaultColorObject.AddColor(Color.SteelBlue, "Steel Blue");
            DefaultColorObject.AddColor(Color.Tan, "Tan");
            DefaultColorObject.AddColor(Color.Teal, "Teal");
            DefaultColorObject.AddColor(Color.Thistle, "Thistle");
            DefaultColorObject.AddColor(Color.Tomato, "Tomato");
            // Color.Transparent has an alpha of zero, so this entry is in the list but paints
            // nothing when used.
            DefaultColorObject.AddColor(Color.Transparent, "Transparent");
            DefaultColorObject.AddColor(Color.Turquoise, "Turquoise");
            DefaultColorObject.AddColor(Color.Violet, "Violet");
            DefaultColorObject.AddColor(Color.Wheat, "Wheat");
            DefaultColorObject.AddColor(Color.White, "White");
            DefaultColorObject.AddColor(Color.WhiteSmoke, "White Smoke");
            DefaultColorObject.AddColor(Color.Yellow, "Yellow");
            DefaultColorObject.AddColor(Color.YellowGreen, "Yellow Green");
            // The caller owns this new list and can change it without touching the cached default.
            return DefaultColorObject;
        }
    }
}
