/*
 * Stand-in for the device library's shared types (SELDAVIK.Common.Types), not the original.
 * MP85Point is the device's value-type point (window corners, result points) and converts to the
 * program-side Point. Common gives the default local data folder, DescriptiveEnum maps a stored
 * code back to an enum value, ProgressMessageCallback reports a file name.
 */
using System;
using System.IO;

namespace SELDAVIK.Common.Types
{
    /// <summary>A point as the device reports it (physical X/Y).</summary>
    public struct MP85Point
    {
        public double X;
        public double Y;

        public MP85Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static implicit operator Point(MP85Point p)
        {
            return new Point(p.X, p.Y);
        }

        public override string ToString()
        {
            return "(" + X + ";" + Y + ")";
        }
    }

    /// <summary>Reports progress with a message (a file name).</summary>
    public delegate void ProgressMessageCallback(string message);

    /// <summary>Maps the numeric code stored in files back to an enum value.</summary>
    public static class DescriptiveEnum<TEnum, TCode> where TEnum : struct
    {
        public static TEnum GetEnumFromCode(TCode code)
        {
            return (TEnum)Enum.ToObject(typeof(TEnum), Convert.ToInt64(code));
        }
    }

    public static class Common
    {
        /// <summary>
        /// Default folder of the local data files (not created here): the home folder's MP85Data,
        /// written as the terminal writes paths, with backslashes (MONO_IOMAP maps them).
        /// </summary>
        public static string GetDefaultDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MP85Data").Replace('/', '\\');
        }
    }
}
