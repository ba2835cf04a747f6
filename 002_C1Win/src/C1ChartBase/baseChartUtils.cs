/* baseChartUtils.cs
 * Number helpers of the axis engine: nice numbers and precisions for axis limits and units,
 * tick value lists (linear, logarithmic, time), integer halves, and the symbol drawer used
 * for series markers and legend images.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace C1.Win.C1ChartBase
{
	public enum AnnotationFormatEnum
	{
		NumericGeneral, NumericManual, NumericCurrency, NumericExponential, NumericPercentage,
		NumericRoundtrip, NumericHexadecimal, DateManual, DateShort, DateLong, DateFullShortTime,
		DateFull, DateGeneralShortTime, DateGeneral, DateMonth, DateRFC1123, DateSortable,
		DateShortTime, DateLongTime, DateUniversalSortable, DateUniversal, DateYear
	}

	public enum SymbolShapeEnum { None, Box, Blank }

	public class baseChartUtils
	{
		private static readonly double[] nice = { 1, 2, 5, 10 };

		public static int AsInt(double d)
		{
			return d < 0 ? (int)(d - 0.5) : (int)(d + 0.5);
		}

		public static int Half(int n)
		{
			return n >> 1;
		}

		public static int IntDiv(int num, int dvr)
		{
			return dvr == 0 ? 0 : num / dvr;
		}

		// digits after the point of the number's first digit: 250 -> -2, 0.03 -> 2
		public static int NicePrecision(double d)
		{
			d = Math.Abs(d);
			if (d == 0 || double.IsNaN(d) || double.IsInfinity(d))
				return 0;
			return -(int)Math.Floor(Math.Log10(d));
		}

		// rounds up to a multiple of 10^prec
		public static double PrecCeil(int prec, double d)
		{
			double f = Math.Pow(10, -prec);
			return Math.Ceiling(Math.Round(d * f, 9)) / f;
		}

		public static double PrecFloor(int prec, double d)
		{
			double f = Math.Pow(10, -prec);
			return Math.Floor(Math.Round(d * f, 9)) / f;
		}

		// a number of the series 1, 2, 5 x 10^n, n not under prec - 1: the largest one not above d
		// when below is true, else the smallest one not under d
		public static double NiceNumber(double d, int prec, bool below)
		{
			if (d <= 0 || double.IsNaN(d) || double.IsInfinity(d))
				return d;
			double p = Math.Pow(10, Math.Max(-NicePrecision(d), prec - 1));
			double m = Math.Round(d / p, 9);
			double r = below ? 1 : 10;
			foreach (double n in nice)
			{
				if (below && n <= m)
					r = n;
				if (!below && n >= m)
				{
					r = n;
					break;
				}
			}
			return r * p;
		}

		public static double NiceTickNumber(double d)
		{
			return NiceNumber(d, 1 - NicePrecision(d), false);
		}

		public static double[] getTickValues(double max, double min, double step, int prec)
		{
			return getTickValues(max, min, step, prec, true, min);
		}

		// values from min (or the first multiple of step from min when aligned) up to max
		public static double[] getTickValues(double max, double min, double step, int prec, bool aligned, double lowest)
		{
			if (!(step > 0) || double.IsInfinity(max - min) || (max - min) / step > 10000)
				return new double[0];
			double start = aligned ? Math.Ceiling(Math.Round(min / step, 9)) * step : min;
			int digits = Math.Max(0, Math.Min(15, 2 + prec));
			System.Collections.Generic.List<double> l = new System.Collections.Generic.List<double>();
			for (int i = 0; ; i++)
			{
				double v = Math.Round(start + i * step, digits);
				if (v > max + step * 1e-9)
					break;
				if (v >= lowest - step * 1e-9)
					l.Add(v);
			}
			return l.ToArray();
		}

		// decades (step 10) or 1..9 of each decade (step 1)
		public static double[] getTickValuesLog(double max, double min, double step)
		{
			System.Collections.Generic.List<double> l = new System.Collections.Generic.List<double>();
			if (!(min > 0) || !(max > min))
				return l.ToArray();
			for (double dec = Math.Pow(10, Math.Floor(Math.Log10(min))); dec <= max; dec *= 10)
			{
				if (step >= 10)
				{
					if (dec >= min)
						l.Add(dec);
					continue;
				}
				for (int k = 1; k < 10; k++)
				{
					double v = dec * k;
					if (v >= min && v <= max)
						l.Add(v);
				}
			}
			return l.ToArray();
		}

		public static void MaximizeExtentsF(ref RectangleF r1, ref RectangleF r2)
		{
			r1 = RectangleF.Union(r1, r2);
		}

		public static string DoubleArrayToString(double[] da, char sep)
		{
			if (da == null)
				return string.Empty;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < da.Length; i++)
			{
				if (i > 0)
					sb.Append(sep);
				sb.Append(da[i].ToString("R", CultureInfo.InvariantCulture));
			}
			return sb.ToString();
		}

		public static double[] StringToDoubleArray(string s, char sep)
		{
			if (s == null || s.Length == 0)
				return new double[0];
			string[] parts = s.Split(sep);
			double[] da = new double[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				da[i] = double.Parse(parts[i], CultureInfo.InvariantCulture);
			return da;
		}
	}

	// units of time axes, in days (OLE automation dates)
	public class TimeAxis
	{
		private static readonly double[] units = {
			1.0 / 86400, 5.0 / 86400, 15.0 / 86400, 30.0 / 86400, 1.0 / 1440, 5.0 / 1440, 15.0 / 1440,
			30.0 / 1440, 1.0 / 24, 3.0 / 24, 6.0 / 24, 12.0 / 24, 1, 7, 30, 91, 365 };

		public static double NiceTimeUnit(double range, AnnotationFormatEnum format, string formatString)
		{
			foreach (double u in units)
			{
				if (u >= range)
					return u;
			}
			return Math.Ceiling(range / 365) * 365;
		}

		public static double RoundTime(double value, double unit, bool up)
		{
			if (!(unit > 0))
				return value;
			double n = value / unit;
			return (up ? Math.Ceiling(n) : Math.Floor(n)) * unit;
		}

		public static string GetTimeDefaultFormat(double max, double min)
		{
			double range = Math.Abs(max - min);
			if (range < 1.0 / 1440)
				return "HH:mm:ss";
			if (range < 1)
				return "HH:mm";
			if (range < 365)
				return "dd MMM";
			return "yyyy";
		}
	}

	// draws one series marker centred on a point
	public class baseSymbolDraw : IDisposable
	{
		private SymbolShapeEnum m_shape;
		private SolidBrush m_brush;
		private int m_size;

		public baseSymbolDraw(SymbolShapeEnum shape, Color color, int size, object image)
		{
			m_shape = shape;
			m_brush = new SolidBrush(color);
			m_size = size;
		}

		public baseSymbolDraw(C1.Win.C1Chart.SymbolShapeEnum shape, Color color, int size)
			: this((SymbolShapeEnum)shape, color, size, null)
		{
		}

		public int Size { get { return m_size; } set { m_size = value; } }

		public int actualSize { get { return m_shape == SymbolShapeEnum.Box ? m_size : 0; } }

		public void Draw(Graphics g, C1.Win.C1Chart.PointF p)
		{
			if (m_shape != SymbolShapeEnum.Box || m_size <= 0)
				return;
			g.FillRectangle(m_brush, p.X - m_size / 2f, p.Y - m_size / 2f, m_size, m_size);
		}

		public void Dispose()
		{
			m_brush.Dispose();
		}
	}
}
