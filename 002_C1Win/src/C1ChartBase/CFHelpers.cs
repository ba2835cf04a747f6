/* CFHelpers.cs
 * The Compact Framework helpers the chart code is written against (pen, line drawing,
 * rounding, conversions, a 2D matrix over the chart's own float point) and the attributes
 * and interfaces that the XML Serializer reads, here on the desktop framework.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1ChartBase
{
	public enum DesignerSerializationVisibility { Hidden, Visible, Content }

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class DesignerSerializationVisibilityAttribute : Attribute
	{
		private DesignerSerializationVisibility m_visibility;

		public DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility visibility)
		{
			m_visibility = visibility;
		}

		public DesignerSerializationVisibility Visibility { get { return m_visibility; } }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class CollectionElementTypeAttribute : Attribute
	{
		private Type m_type;

		public CollectionElementTypeAttribute(Type type)
		{
			m_type = type;
		}

		public Type CollectionElementType { get { return m_type; } }
	}

	public enum TypeSerialization { None, FullName, AssemblyQualifiedName, Custom }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TypeSerializationAttribute : Attribute
	{
		private TypeSerialization m_ts;

		public TypeSerializationAttribute(TypeSerialization ts)
		{
			m_ts = ts;
		}

		public TypeSerialization TypeSerialization { get { return m_ts; } }
	}

	public interface IMemberTypeEncoder
	{
		string TypeToString(object o);
		Type StringToType(string s);
	}

	public interface IOnLongOpInProgressProvider
	{
		void OnLongOpInProgress();
	}

	public enum MatrixOrder { Prepend, Append }

	// 2D matrix over the chart's own PointF
	public class Matrix : IDisposable
	{
		private System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

		public float[] Elements { get { return m.Elements; } }

		public void RotateAt(float angle, C1.Win.C1Chart.PointF point, MatrixOrder order)
		{
			m.RotateAt(angle, point, order == MatrixOrder.Append ? System.Drawing.Drawing2D.MatrixOrder.Append : System.Drawing.Drawing2D.MatrixOrder.Prepend);
		}

		public void TransformPoints(C1.Win.C1Chart.PointF[] pts)
		{
			System.Drawing.PointF[] p = new System.Drawing.PointF[pts.Length];
			for (int i = 0; i < p.Length; i++)
				p[i] = pts[i];
			m.TransformPoints(p);
			for (int i = 0; i < p.Length; i++)
				pts[i] = p[i];
		}

		public void TransformPoints(Point[] pts)
		{
			m.TransformPoints(pts);
		}

		public void Dispose()
		{
			m.Dispose();
		}
	}

	public class CFPen : IDisposable
	{
		private Pen m_pen;
		private Rectangle m_clip;

		public CFPen(Color color, float width)
		{
			m_pen = new Pen(color, width);
		}

		public Color Color { get { return m_pen.Color; } set { m_pen.Color = value; } }
		public float Width { get { return m_pen.Width; } set { m_pen.Width = value; } }
		public Rectangle ClipRect { get { return m_clip; } set { m_clip = value; } }

		public static explicit operator Pen(CFPen p)
		{
			return p.m_pen;
		}

		public void Dispose()
		{
			m_pen.Dispose();
		}
	}

	public class CFGraphics
	{
		public static void DrawLine(Graphics g, CFPen pen, Point p1, Point p2)
		{
			g.DrawLine((Pen)pen, p1, p2);
		}

		public static void DrawLine(Graphics g, CFPen pen, int x1, int y1, int x2, int y2)
		{
			g.DrawLine((Pen)pen, x1, y1, x2, y2);
		}

		public static void DrawLine(Graphics g, Pen pen, C1.Win.C1Chart.PointF p1, C1.Win.C1Chart.PointF p2)
		{
			g.DrawLine(pen, p1, p2);
		}

		public static void DrawLine(Graphics g, Pen pen, Point p1, Point p2)
		{
			g.DrawLine(pen, p1, p2);
		}

		public static void DrawLines(Graphics g, CFPen pen, C1.Win.C1Chart.PointF[] pts)
		{
			System.Drawing.PointF[] p = new System.Drawing.PointF[pts.Length];
			for (int i = 0; i < p.Length; i++)
				p[i] = pts[i];
			g.DrawLines((Pen)pen, p);
		}

		public static void DrawRectangle(Graphics g, CFPen pen, int x, int y, int w, int h)
		{
			g.DrawRectangle((Pen)pen, x, y, w, h);
		}

		public static void FillRectangle(Graphics g, Brush brush, int x, int y, int w, int h)
		{
			g.FillRectangle(brush, x, y, w, h);
		}
	}

	public class CFTools
	{
		public static int Round(double d)
		{
			return (int)Math.Round(d);
		}

		public static Type GetInterface(Type t, string name)
		{
			return t.GetInterface(name);
		}

		public static bool IsSimpleType(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
				|| t == typeof(Color) || t == typeof(Point) || t == typeof(Size) || t == typeof(Font);
		}

		public static bool IsSimpleType(object o)
		{
			return o != null && IsSimpleType(o.GetType());
		}

		public static string ConvertToInvariantString(object o)
		{
			return TypeDescriptor.GetConverter(o).ConvertToInvariantString(o);
		}

		public static object ConvertFromInvariantString(Type t, string s)
		{
			return TypeDescriptor.GetConverter(t).ConvertFromInvariantString(s);
		}
	}

	public class CFDateTime
	{
		public static DateTime FromOADate(double d)
		{
			return DateTime.FromOADate(d);
		}
	}
}
