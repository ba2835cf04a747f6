/*
 * Scrolls a label's text inside a scroll view when it does not fit. OnLayoutUpdated measures the
 * formatted text and sizes the scroll document to it plus a margin. It then chooses a horizontal,
 * vertical or no scroll direction. OnPaint draws the text at the scroll offset and, with loop
 * scrolling, draws a second copy to close the gap. StartAnimation launches a background thread
 * that, while unpaused, posts MoveToNextPos to the container's UI thread once per interval, and
 * MoveToNextPos takes the next offset from GetNextPosition. The two threads share m_stopThread,
 * m_threadPaused, m_animationThread and m_currentTimerInterval, and Pause brackets changes to
 * type, speed and layout.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	/// <summary>
	///  Represents a simple label. Can be configured to handle long text by shifting automatically.
	/// </summary>
	public class UIAnimatedLabel : UIScrollView
	{
		/// <summary>
		/// Worker created by StartAnimation; null means no animation. On each pass the worker
		/// compares its own thread id with this field and exits once the field is cleared or
		/// replaced.
		/// </summary>
		private Thread					m_animationThread;
		/// <summary>
		/// True while the worker idles; the worker then polls every 200 ms instead of posting
		/// scroll steps.
		/// </summary>
		private bool					m_threadPaused;
		/// <summary>
		/// Content width at the time m_textSize was measured; OnResize compares against it to
		/// decide whether vertical text must be measured again.
		/// </summary>
		private int						m_contentWidth;
		/// <summary>
		/// DPI-scaled gap added to the document along the scroll axis, so looped copies of the text
		/// stay apart.
		/// </summary>
		private static int             m_textMargin = Constants.DPIScaleX(20);
		private string					m_formatString = "{0}";

		private AnimationType           m_animationType = AnimationType.FromRightToLeft;
		/// <summary>
		/// Must stay at least 1, which the setter enforces; CalculateTimerInterval turns it into a
		/// step size and a tick interval.
		/// </summary>
		private int						m_animationSpeed = 3000; //pixel per minute
		/// <summary>
		/// Set by StopAnimation, or by MoveToNextPos when the container is gone; the worker loop
		/// ends when it sees true.
		/// </summary>
		private bool					m_stopThread = true;
		private int						m_timerInterval = 30;
		/// <summary>
		/// Delay the worker actually sleeps; MoveToNextPos sets it to 5 or 200 ms for a while and
		/// restores m_timerInterval on a normal step.
		/// </summary>
		private int						m_currentTimerInterval = 30;
		/// <summary>
		/// Signed: negative for animations without the Left bit, and flipped by GetNextPosition
		/// when a bouncing animation hits an end.
		/// </summary>
		private int						m_moveOffset = 1; //pixel per timer tick
        /// <summary>
        /// Cached measured text size; Size.Empty means measure again on the next layout, so Text,
        /// TextFormat, font and width changes reset it.
        /// </summary>
        private Size m_textSize = Size.Empty;

		/// <summary>
		/// Creates a new <see cref="UIAnimatedLabel"/>.
		/// </summary>
		public UIAnimatedLabel()
		{
			SetFlags(ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode, false);
			// Loop scrolling is on by default so the text wraps around; scroll bars are hidden.
			SetFlags(ScrollViewFlags.LoopScrollEnabled, true);
			ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
		}

		protected override void Dispose(bool disposing)
		{
			// On explicit disposal the worker is signalled to stop; on the finalizer path only the
			// reference is dropped.
			if (disposing)
			{
				StopAnimation();
			}
			else if (m_animationThread != null)
			{
				m_animationThread = null;
			}
			base.Dispose(disposing);
		}
        /// <summary>
        /// Gets the text displayed by the label.
        /// </summary>
		public virtual string DisplayText
		{
			get
			{
				// Example: Text "42" with TextFormat "{0} km" gives "42 km".
				return string.Format(m_formatString,Text);
			}
		}

        /// <summary>
        /// A composite format string ({0} used to define original value position in the given string) used to format the value of the Text property.
        /// </summary>
		public string TextFormat
		{
			get
			{
				return m_formatString;
			}
			set
			{
				if (m_formatString != value)
				{
                    // Clearing the cached size makes OnLayoutUpdated measure the newly formatted
                    // text.
                    m_textSize = Size.Empty;
					m_formatString = value;
					UpdateLayout();
				}
			}	
		}

        /// <summary>
        /// Gets or sets the text displayed in the label (reacts on TextFormat).
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                m_textSize = Size.Empty;
                base.Text = value;
                UpdateLayout();
            }
        }

		/// <summary>
		/// Gets or sets a type of animation.
		/// </summary>
		[System.ComponentModel.Category("Behavior")]
		public AnimationType AnimationType
		{
			get
			{
				return m_animationType;
			}
			set
			{
				if (m_animationType != value)
				{
					// Pause returns true only if it actually paused a running worker, so the
					// worker is resumed only in that case.
					bool pause = Pause(true);
					m_animationType = value;
					// Loop scrolling stays enabled whenever any bit of AnimationType.All is set in
					// the new type.
					EnableScrollInLoop((m_animationType &  AnimationType.All) !=0);
					UpdateLayout();
					if (pause) Pause(false);
				}
			}
		}

		/// <summary>
		/// Gets or sets a number of pixels per minute for animations.
		/// </summary>
		[System.ComponentModel.Category("Behavior")]
		public int AnimationSpeed
		{
			get
			{
				return m_animationSpeed;
			}
			set
			{
				if (m_animationSpeed != value)
				{
					// Zero or negative speeds are rejected before anything changes.
					if (value < 1)
					{
						throw new ArgumentOutOfRangeException("AnimationSpeed", String.Format("Value of '{0}' is not valid for 'AnimationSpeed'. 'AnimationSpeed' must be greater than 0.", value));
					}
					bool bPaused = Pause(true);
					m_animationSpeed = value;
					// Only a running, unpaused animation is re-timed here; StartAnimation
					// recomputes the interval itself.
					if (bPaused)
					{
						CalculateTimerInterval();
						Pause(false);
					}
				}
			}
		}


        /// <summary>
        /// Converts m_animationSpeed (pixels per minute) into a step of m_moveOffset pixels every
        /// m_timerInterval ms, aiming at about one step per 30 ms. Example: 3000 gives 0.05 px/ms,
        /// which is 1.5 px per 30 ms, so the step is 2 and the interval about 2 / 0.05 = 40 ms. At
        /// 100, the amount per 30 ms is under 1, so the step is 1 and the interval about 600 ms.
        /// Intervals under 20 ms are raised to 20 and the step rescaled by the pixel rate.
        /// </summary>
        private int CalculateTimerInterval()
        {
            // Despite the name, this value is pixels per millisecond.
            double timerInMinutes = (double)m_animationSpeed / 60000;
            double landUpdates = 30 * timerInMinutes;

            //pixels per 30 ms (average landing step)
            if (landUpdates < 1)
            {
                m_moveOffset = 1;
            }
            else
            {
                m_moveOffset = (int)(landUpdates + 0.5);
            }

            m_timerInterval = (int)((double)m_moveOffset / timerInMinutes);
            if (m_timerInterval < 20)
            {
                m_timerInterval = 20;
                m_moveOffset = (int) ((double) m_moveOffset * timerInMinutes);
            }


            // Animations without the Left bit move in the negative direction.
            if ((m_animationType & AnimationType.Left) == 0)
            {
                //if right to left animation
                m_moveOffset *= -1;
            }
            m_currentTimerInterval = m_timerInterval;
            return m_timerInterval;
        }

        /// <summary>
        /// Resets animation.
        /// </summary>
        public void ResetTextPosition()
        {
            StopAnimation();
            ResetScrollPosition();
            InvalidateContent();
        }

        /// <summary>
        /// Gets if <see cref="UIAnimatedLabel"/> has been started.
        /// </summary>
		public bool AnimationStarted
		{
			get
			{
				// True from StartAnimation until StopAnimation, or until the worker clears the
				// field when it exits.
				return (m_animationThread != null);
			}
		}

        /// <summary>
        /// Starts animation.
        /// </summary>
        public bool StartAnimation()
		{
			// A new worker starts paused with freshly computed timing, and the Pause(false) below
			// marks the element animating and opens the scroll helper. If a worker already exists,
			// only the unpause is tried, so the result is true only when the animation was
			// actually resumed.
			if (m_animationThread == null)
			{
                CalculateTimerInterval();
                m_stopThread = false;
			    m_threadPaused = true;
                m_animationThread = new Thread(new ThreadStart(ScrollLoopThreadWorker));
                // A background thread does not keep the process alive.
                m_animationThread.IsBackground = true;
				m_animationThread.Start();
			}
			return Pause(false);
		}

        /// <summary>
        /// Stops animation.
        /// </summary>
        public bool StopAnimation()
        {
            // Does not wait for the worker: it sets the stop flag and clears the reference, and
            // the worker exits on its next pass because its id no longer matches. Returns false
            // when nothing was running.
            if (m_animationThread != null)
            {
				SetFlags(ElementInternalFlags.IsAnimating, false);
                m_stopThread = true;
                System.GC.SuppressFinalize(this);
                m_animationThread = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switches a running worker between idle and active and returns true only when the state
        /// changed; with no worker it does nothing. Pausing clears IsAnimating and closes the
        /// scroll helper. Resuming sets IsAnimating and re-creates the helper before clearing
        /// m_threadPaused lets the worker post steps again.
        /// </summary>
        private bool Pause(bool bPause)
        {
            if (m_animationThread != null)
            {
                if (bPause && !m_threadPaused)
                {
                    m_threadPaused = true;
					SetFlags(ElementInternalFlags.IsAnimating, false);
					CloseScrollHelper();
                    return true;
                }
                if (!bPause && m_threadPaused)
                {
					SetFlags(ElementInternalFlags.IsAnimating, true);
					GetScrollHelper(true);
					m_threadPaused = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws the text once at the scroll offset. When loop scrolling is on and the text is
        /// longer than the view along the scroll axis, it draws a second copy that fills the gap
        /// left at one end.
        /// </summary>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            string activeText = DisplayText;
            if (string.IsNullOrEmpty(activeText))
                return;

            ScrollDirection sd = TouchScrollDirection;
            Renvaren.Drawing.DrawStringOptions options = Renvaren.Drawing.DrawStringOptions.None;

            Rectangle textRect;
			Rectangle oldRect = rect;
            Rectangle paintRect = e.ClipRectangle;
            Size docSize = DocumentSize;

            // Without a scroll direction the text simply fills the content rectangle.
            if (sd == ScrollDirection.None)
			{
				textRect = rect;
			}
			else
			{
				if (sd == ScrollDirection.Horizontal)
				{
					// In horizontal mode the strip one document high is placed vertically by the
					// text alignment: centred for Middle alignments, at the bottom for Bottom
					// ones, at the top otherwise.
					Alignment ta = TextAlignment;
					options = Renvaren.Drawing.DrawStringOptions.NoClip;
					switch (ta)
					{
						case Alignment.MiddleLeft:
						case Alignment.MiddleRight:
						case Alignment.MiddleCenter:
							rect.Y += (rect.Height - docSize.Height) / 2;
							break;
					}
					if (ta == Alignment.BottomLeft || ta == Alignment.BottomCenter || ta == Alignment.BottomRight)
						rect.Y = rect.Bottom - docSize.Height;
				}
				textRect = new Rectangle(rect.X, rect.Y, docSize.Width, docSize.Height);
			}
			AddScrollOffset(ref textRect);
			DrawString(e.Graphics, activeText, textRect, options);

			if (LoopScrollIsEnabled)
			{
				// Only the visible part of the first copy is kept, so its edges show where the gap
				// starts.
				textRect.Intersect(rect);
                if (sd == ScrollDirection.Horizontal)
				{
					if (oldRect.Width < docSize.Width)
					{
						// Example: with a view of 0..100 and a visible first copy of 0..50, the
						// second copy starts at 50. If the first copy instead starts inside the
						// view, the second one is drawn one document width to its left.
						if (textRect.Right < rect.Right)
                        {
                            textRect.X = textRect.Right;
                            textRect.Width = rect.Width;
						}
						else if (textRect.Left > rect.Left)
                        {
                            textRect.X = textRect.Left - docSize.Width;
                            textRect.Width = docSize.Width;
						}
						else
						{
							return;
						}
					}
					else
					{
						return;
					}
				}
                else if (oldRect.Height < docSize.Height)
                {
                    if (textRect.Bottom < rect.Bottom)
                    {
						textRect.Y = textRect.Bottom;
						textRect.Height = rect.Height;
					}
					else if (textRect.Top > rect.Top)
                    {
                        textRect.Y = textRect.Top - docSize.Height;
                        textRect.Height = docSize.Height;
					}
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
				DrawString(e.Graphics, activeText, textRect, options);
			}
        }

        /// <summary>
        /// Called when control font changed, forces layout update.
        /// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, System.Drawing.Font font)
		{
            m_textSize = Size.Empty;
			base.OnFontChanged(fontOwner, font);
            UpdateLayout();
		}

		protected override void OnResize(Size newCtrlSize)
		{
			// Only vertical text is measured against the content width, so only its size depends
			// on width changes.
			bool vertical = (m_animationType &  AnimationType.Up) != 0;
			base.OnResize(newCtrlSize);
			if (vertical)
            {
                if (m_contentWidth != ContentSize.Width)
				{
                    m_textSize = Size.Empty;
                    UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Measures again only when m_textSize was cleared, then sizes the document to the text
		/// plus m_textMargin along the scroll axis. It scrolls only if the text is bigger than the
		/// content area. Example: horizontal text 250 wide in a 100-wide view gives a document 250
		/// plus margin wide and a Horizontal direction, while text 80 wide gives None. The worker
		/// is paused throughout, so it does not step while the document is resized.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			string activeText = DisplayText;
			ScrollDirection sd = ScrollDirection.None;
			Pause(true);
			if (string.IsNullOrEmpty(activeText))
			{
                // Empty text collapses the document and stops the animation, so the later
                // Pause(false) has no worker to resume.
                SetDocument( 0, 0, 1, 1);
				StopAnimation();
			}
			else
			{
				Size sz = ContentSize;
				bool vertical = (m_animationType & AnimationType.Up) != 0;

				if (m_textSize.IsEmpty)
				{
					// Vertical text wraps at the content width; horizontal text gets a very large
					// limit so the control width does not constrain it.
					int maxWidth = vertical ? ContentSize.Width : 9999999;
					// Measuring needs a Graphics: the container's one if there is a container,
					// otherwise a screen one.
					if (ElementContainer != null)
					{
						using (Graphics gx = ElementContainer.CreateGraphics())
							m_textSize = MeasureString(gx, activeText, maxWidth);
					}
					else
					{
						using (Renvaren.Drawing.ScreenGraphics gx = new Renvaren.Drawing.ScreenGraphics())
							m_textSize = MeasureString(gx.Graphics, activeText, maxWidth);
					}
                    m_contentWidth = sz.Width;
				}
                Size size = m_textSize;
				if (vertical)
				{
                    size.Height += m_textMargin;
					sd = (sz.Height < m_textSize.Height ? ScrollDirection.Vertical : ScrollDirection.None);
				}
				else
				{
					size.Width += m_textMargin;
					sd = (sz.Width < m_textSize.Width ? ScrollDirection.Horizontal : ScrollDirection.None);
				}
				SetDocument( size.Height, size.Width, 1, 1);
				TouchScrollDirection = sd;
			}
			Pause(false);
		}

        /// <summary>
        /// Advances the scroll position by m_moveOffset along the scroll axis and wraps it into 0
        /// to document size minus 1. With the Horizontal or Vertical bit set, the position instead
        /// bounces between 0 and document size minus view size, and m_moveOffset is reversed at
        /// each end.
        /// </summary>
        private Point GetNextPosition()
        {
            Point pos = ScrollPosition;
            Size docSize = DocumentSize;
            int ctrlSize;
            if (TouchScrollDirection == ScrollDirection.Horizontal)
            {
                pos.X += m_moveOffset;
                if ((m_animationType & AnimationType.Horizontal) != 0)
                {
                    Size ctlSize = ContentSize;
                    ctrlSize = ctlSize.Width;
                    if (pos.X > (docSize.Width - ctrlSize))
                    {
                        pos.X = docSize.Width - ctrlSize;
                        m_moveOffset *= -1;
                    }
                    else
                    {
                        if (pos.X < 0)
                        {
                            pos.X = 0;
                            m_moveOffset *= -1;
                        }
                    }
                }

                // C# % keeps the sign, so a negative position is first shifted up by three
                // document lengths. Example: with width 200, X = -2 becomes 598, and 598 % 200 =
                // 198.
                if (pos.X < 0)
                {
                    pos.X += 3 * docSize.Width;
                }

                pos.X = pos.X % docSize.Width;
            }
            else
            {
                pos.Y += m_moveOffset;
                if ((m_animationType & AnimationType.Vertical) != 0)
                {
                    ctrlSize = ContentSize.Height;
                    if (pos.Y > (docSize.Height - ctrlSize))
                    {
                        pos.Y = docSize.Height - ctrlSize;
                        m_moveOffset *= -1;
                    }
                    else
                    {
                        if (pos.Y < 0)
                        {
                            pos.Y = 0;
                            m_moveOffset *= -1;
                        }
                    }
                }

                if (pos.Y < 0)
                {
                    pos.Y += 3 * docSize.Height;
                }

                pos.Y = pos.Y % docSize.Height;
            }

            return pos;
        }

        /// <summary>
        /// Runs on the background thread. Each active pass posts one step to the UI thread and
        /// sleeps for what is left of the interval, at least 10 ms. It then waits for the posted
        /// step to finish, so steps do not pile up.
        /// </summary>
        private void ScrollLoopThreadWorker()
        {
            int tid = Thread.CurrentThread.ManagedThreadId;
            try
            {
                while (!m_stopThread)
                {
                    // A worker whose thread is no longer the current m_animationThread exits here.
                    if (m_animationThread == null || tid != m_animationThread.ManagedThreadId)
                        return;

                    UIElementControl parent = ElementContainer;
                    if (parent == null)
                        return;

                    // While paused, or while Autoscrolling reports another active scroller, it
                    // only polls every 200 ms.
                    if (!m_threadPaused && Autoscrolling.NoActiveScrollers)
                    {
                        int dt = Environment.TickCount;
                        IAsyncResult ar = parent.BeginInvoke(new Action(MoveToNextPos));
                        // Time spent posting is subtracted from the interval.
                        dt = m_currentTimerInterval - (Environment.TickCount - dt);
                        if (dt < 10)
                            dt = 10;

                        Thread.Sleep(dt);

                        if (!ar.IsCompleted)
                            ar.AsyncWaitHandle.WaitOne();
                    }
                    else
                    {
                        Thread.Sleep(200);
                    }
                }
            }
            catch{}
            finally
            {
                // Any exception ends the loop without propagating; the field is cleared only if
                // this worker still owns it or a stop was requested.
                if (m_animationThread != null && (m_stopThread || tid == m_animationThread.ManagedThreadId))
                    m_animationThread = null;
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. A missing or disposed container stops the
        /// worker, and a label with no scroll direction stops its animation. A hidden label waits
        /// 200 ms, and while IsScrolling is true nothing moves.
        /// </summary>
        private void MoveToNextPos()
        {
            UIElementControl parent = ElementContainer;
            if (parent == null || parent.IsDisposed)
            {
                this.m_stopThread = true;
                return;
            }

            if (!IsScrolling)
            {
                ScrollDirection sd = TouchScrollDirection;
                if (sd == ScrollDirection.None)
                {
                    StopAnimation();
                }
                else if (Visible)
                {
                    // returning back to original scrolling speed
                    m_currentTimerInterval = m_timerInterval;

                    Point oldPos = ScrollPosition;
                    Point newPos = GetNextPosition();
                    if (newPos.X != oldPos.X || newPos.Y != oldPos.Y)
                    {
                        SetScrollPosition(newPos, ScrollType.Scroll);
                    }
                    else
                    {
                        // No movement happened, so the next try comes after 5 ms instead of a full
                        // interval.
                        m_currentTimerInterval = 5;
                    }
                    
                }
                else
                {
                    m_currentTimerInterval = 200;
                }
            }
        }

        private struct BlockInfo
        {
            public ushort textIndex;
            public ushort textSize;
            public Size size;

            public BlockInfo(int index)
            {
                textIndex = (ushort)index;
                textSize = 0;
                size = Size.Empty;
            }
        }

        private class TextBlocks : List<BlockInfo>
        {
            public void AnalyzeText(string txt)
            {
                Clear();
            }
        }
	}
}
