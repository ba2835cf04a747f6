/*
 * A button that paints an arrow triangle or a plus or minus sign, or falls back to the base
 * button's text painting, and raises SpinChanged repeatedly while pressed. Mouse down calls Start,
 * which raises one SpinChanged with step 1 at once and arms a timer; the first tick comes after
 * RepeatDelay milliseconds and later ticks every RepeatRate milliseconds, with the step growing by
 * one every RepeatIncreaseRate ticks. Mouse up calls Stop. Triangle bitmaps are shared through
 * RoundCornerCache, held by one index that is released when size or type changes and on dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	public class UISpinButton : UIButton
	{
		/// <summary>
		/// Compared in ShouldSerializeAdornmentType; the constructor does not set it, so it keeps
		/// the enum's default value.
		/// </summary>
		public AdornmentType DefaultAdornmentType;
		private AdornmentType m_adornmentType;
		private int m_adornmentSize;
		/// <summary>
		/// Cache index of the current triangle bitmap; 0 means none is held.
		/// </summary>
		private short m_triangelIndex;

		public UISpinButton()
		{
			m_adornmentType = AdornmentType.RightArrow;
			m_adornmentSize = 4;

			m_timer = new System.Windows.Forms.Timer();
			m_timer.Enabled = false;
			m_timer.Tick += new System.EventHandler(OnTimer_Tick);

			// Timer intervals are in milliseconds: first repeat after 500, then every 100, with
			// the step raised every 20 ticks.
			m_repeatDelay = 500;
			m_repeatRate = 100;
			m_repeatIncreaseRate = 20;
			m_repeatCount = 0;
			m_increaseRate = 1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_timer.Enabled = false;
				m_timer.Dispose();
			}
			// The cache reference is released whether or not disposing is true.
			if (m_triangelIndex > 0)
				RoundCornerCache.DelRef(ref m_triangelIndex);
			base.Dispose (disposing);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				// Scales by the width factor and truncates; the cached triangle is released so it
				// is rebuilt at the new size.
				m_adornmentSize = (int)(m_adornmentSize * factor.Width);
				if (m_triangelIndex > 0)
					RoundCornerCache.DelRef(ref m_triangelIndex);
			}
			base.ScaleElement (factor, specified);
		}

		public AdornmentType AdornmentType 
		{
			get{return m_adornmentType;}
			set
			{
				if(m_adornmentType!=value)
				{
					m_adornmentType=value;

					if(m_triangelIndex>0)
						RoundCornerCache.DelRef(ref m_triangelIndex);

					// The Text type takes its size from the base button while the others use
					// DefaultSize, so the auto size is recomputed.
					if(this.AutoSize)
						ResetAutoSizeValue();

					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeAdornmentType()
		{
			return m_adornmentType != DefaultAdornmentType;
		}

		public int AdornmentSize 
		{
			get{return m_adornmentSize;}
			set
			{
				if(m_adornmentSize!=value)
				{
					if(m_triangelIndex>0)
						RoundCornerCache.DelRef(ref m_triangelIndex);

					m_adornmentSize=value;

					Invalidate();
				}
			}
		}

		#region SpinRespond

		private System.Windows.Forms.Timer m_timer;
		private int m_repeatDelay;
		private int m_repeatRate;
		private int m_repeatIncreaseRate;
		private int m_repeatCount;
		private int m_increaseRate;

		public int RepeatDelay 
		{
			get{return m_repeatDelay;}
			set
			{
				if(m_repeatDelay!=value)
				{
					m_repeatDelay=value;
				}
			}
		}

		public int RepeatRate 
		{
			get{return m_repeatRate;}
			set
			{
				if(m_repeatRate!=value)
				{
					m_repeatRate=value;
				}
			}
		}

		public int RepeatIncreaseRate 
		{
			get{return m_repeatIncreaseRate;}
			set
			{
				if(m_repeatIncreaseRate!=value)
				{
					m_repeatIncreaseRate=value;
				}
			}
		}

		protected internal override Size DefaultSize 
		{
			get
			{
				return new Size(23,23);
			}
		}

		public override Size DesiredSize 
		{
			get
			{
				if (this.AdornmentType == AdornmentType.Text)
					return base.DesiredSize;
				return DefaultSize;
			}
		}

		/// <summary>
		/// Resets the counters so each press starts again from step 1 and waits the full delay
		/// before the first repeat.
		/// </summary>
		public void Start()
		{
			m_repeatCount = 0;
			m_increaseRate = 1;
			m_timer.Interval = m_repeatDelay;
			m_timer.Enabled = true;
			OnSpinChanged(new UISpinChangedEventArgs(m_increaseRate));
		}

		public void Stop()
		{
			m_timer.Enabled = false;
		}

		public event UISpinChangedEventHandler SpinChanged;

		protected virtual void OnSpinChanged(UISpinChangedEventArgs e)
		{
			if (SpinChanged != null)
				SpinChanged(this, e);
		}

		/// <summary>
		/// With the defaults, ticks 1 to 19 raise step 1 and tick 20 raises step 2 and resets the
		/// count, so the step grows every 20 ticks. Later ticks use the shorter repeat rate.
		/// </summary>
		private void OnTimer_Tick(object sender, System.EventArgs e)
		{
			m_repeatCount++;
			if (m_repeatCount >= m_repeatIncreaseRate)
			{
				m_increaseRate++;
				m_repeatCount = 0;
			}
			OnSpinChanged(new UISpinChangedEventArgs(m_increaseRate));
			m_timer.Interval = m_repeatRate;
		}

		#endregion SpinRespond

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			CacheItemType triType = CacheItemType.Undefined;
			switch (this.AdornmentType)
			{
				case AdornmentType.Text:
					base.OnPaint (e, rect);
					return;
				case AdornmentType.RightArrow: triType = CacheItemType.TriangleRight; break;
				case AdornmentType.UpArrow: triType = CacheItemType.TriangleUp; break;
				case AdornmentType.LeftArrow: triType = CacheItemType.TriangleLeft; break;
				case AdornmentType.DownArrow: triType = CacheItemType.TriangleDown; break;
				case AdornmentType.Plus:
				case AdornmentType.Minus:
					int offs;
					// A pressed button shifts the sign by one pixel, scaled for DPI.
					if (IsPressed)
					{
						offs = Constants.DPIScaleX(1);
						rect.X += offs;
						rect.Y += offs;
					}
					OnDrawImageAndText(e, rect, (this.AdornmentType==AdornmentType.Plus)?"+":"-", this.ImageToDraw);
					return;
			}
			if (triType != CacheItemType.Undefined)
			{
				Bitmap triangle = TriangleImage(triType, Color.Black, m_adornmentSize);
				if (triangle != null)
				{
					Size size = rect.Size;
					// The triangle is drawn only when it fits, centered. Example: a 7x4 triangle
					// in a 23x23 rect is placed 8 pixels from the left and 9 from the top.
					if (triangle.Width > 0 && triangle.Width <= size.Width && triangle.Height <= size.Height)
					{
						int lef = rect.Left + (size.Width - triangle.Width) / 2;
						int top = rect.Top + (size.Height - triangle.Height) / 2;
						Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, triangle, lef, top);
					}
				}
			}
		}
		/// <summary>
		/// Reuses the held cache entry if it still matches width, color and type, otherwise
		/// replaces it; returns null when the cache gives no entry.
		/// </summary>
		private Bitmap TriangleImage(CacheItemType type, Color triangelColor, int width)
		{
			if (m_triangelIndex == 0)
				m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
			else if (!RoundCornerCache.IsValidTriangle(m_triangelIndex, width, triangelColor, type))
			{
				RoundCornerCache.DelRef(ref m_triangelIndex);
				m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
			}
			if (m_triangelIndex > 0)
				return ((BitmapItem)RoundCornerCache.Get(m_triangelIndex)).TriangleBmp;
			else
				return null;
		}

		protected internal override void OnMouseDown(UIMouseEventArgs e)
		{
			// Start runs before the base handler, so the first SpinChanged is raised before the
			// base mouse-down handling.
			Start();
			base.OnMouseDown (e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			Stop();
			base.OnMouseUp (e);
		}

	}
}
