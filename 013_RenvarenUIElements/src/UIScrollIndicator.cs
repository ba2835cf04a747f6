/*
 * Draws a scroll tracker for a UIScrollView: MeasureTracker maps the scroll range, position and
 * MinValue onto a rectangle within the padded bounds, and OnPaint draws the Tracker brush at a
 * rectangle offset by the element's location. The tracker shrinks when the position goes past
 * either end of the range.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	public class UIScrollIndicator : UIBaseScroller
	{
		public UIScrollIndicator(UIScrollView parent, System.Windows.Forms.Orientation bOrientation)
			:base(parent, bOrientation)
		{
		}

		#region public properties

		/// <summary>
		/// Created on first access with a 2 pixel radius scaled by DPI and a black fill at alpha
		/// 0x40, so it is translucent.
		/// </summary>
		public UIBrush Tracker
		{
			get{ 
				if( m_trackerBkgnd == null )
				{
					m_trackerBkgnd = new UIBrush
						{
							RoundedCornerRadius = Constants.DPIScaleX( 2 ),
							RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All,
							BackColor = Color.FromArgb( 0x40000000 ),
							BorderColor = Color.FromArgb( 0, 0, 0 ),
							BorderThickness = 1
						};
				}
				return m_trackerBkgnd; 
			}
		}

		/// <summary>
		/// OnScrollPropertyChanged fires only on an actual change.
		/// </summary>
		public int MinValue 
		{
			set
			{
				if (m_minValue != value)
				{
					m_minValue = value;
					OnScrollPropertyChanged();
				}
			}
			get
			{
				return m_minValue;
			}
		}
		#endregion

		#region Measure Helper
		/// <summary>
		/// Example at 96 DPI: Range 1000, MinValue 0, Position 200, client length 100, window 200
		/// gives trackLength 100*200/1000 = 20 and trackStart 200*80/800 = 20. At Position -50 the
		/// start clamps to 0 and length becomes 20*150/200 = 15; at Position 900 the end overflows,
		/// so length becomes 20*100/200 = 10 and start 90.
		/// </summary>
		protected override Rectangle MeasureTracker(Rectangle bounds)
		{
			Thickness padding = this.Padding;
			int range = Range - m_minValue;
			int position = Position;
			int clientWidth  = bounds.Width - padding.Horizontal; 
			int clientHeight = bounds.Height - padding.Vertical;
			int clientLength, windowLength;
			if( this.Orientation == System.Windows.Forms.Orientation.Horizontal )
			{
				clientLength = clientWidth;
				windowLength = ( Parent != null ) ? Parent.ContentRectangle.Width : clientWidth;
			}
			else
			{
				clientLength = clientHeight;
				windowLength = ( Parent != null ) ? Parent.ContentRectangle.Height : clientHeight;
			}
			// No tracker when there is nothing to scroll or the client area is shorter than the
			// minimum tracker length.
			if( ( range <= 0 ) || ( range <= windowLength ) || ( clientLength < _MinTrackSize) )
				return Rectangle.Empty;
			int trackLength, trackStart;
			trackLength = clientLength * windowLength / range;
			if (trackLength < _MinTrackSize)
				trackLength = _MinTrackSize;
			trackStart = ((position - m_minValue) * (clientLength - trackLength)) / (range - windowLength);
			if( trackStart < 0 )
			{
				trackStart = 0;
				trackLength = trackLength * (windowLength - (m_minValue - position)) / windowLength;
			}
			else if( trackStart + trackLength > clientLength )
			{
				trackLength = (trackLength * (Range - position)) / windowLength;
				trackStart = clientLength - trackLength;
			}
			if( trackLength < 0 || trackStart > clientLength )
				trackLength = 1;
			if( this.Orientation != System.Windows.Forms.Orientation.Horizontal )
				return new Rectangle(padding.Left, padding.Top + trackStart, clientWidth, trackLength);
			else
				return new Rectangle(padding.Left + trackStart, padding.Top, trackLength, clientHeight);
		}
		#endregion

		#region Draw helper
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			base.OnPaint(e, rect);
			// Reading Tracker here creates the brush, so m_trackerBkgnd is not null when used
			// directly below.
			if( !UIBrush.IsNull( Tracker ))
			{
				Rectangle mTracker = m_trackerRect; 
				Point cLoc = Location;
				mTracker.Offset( cLoc.X, this.Location.Y );
				m_trackerBkgnd.Draw( e.Graphics, mTracker, e.ClipRectangle, Point.Empty );
			}
		}
		#endregion

		internal override void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
		}
		int m_minValue;
        /// <summary>
        /// Computed from the DPI at construction: 20 at 96 DPI, 40 at 192 DPI.
        /// </summary>
        int _MinTrackSize = Constants.DPIScaleX(20); // For normal size 20
		private UIBrush m_trackerBkgnd;
	}
}
