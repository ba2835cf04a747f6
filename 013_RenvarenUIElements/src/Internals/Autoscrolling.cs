/*
 * Turns pointer down, move and up events into either a click report or a touch scroll of a
 * UIScrollView, and carries a released drag on as a glide that slows with friction. The mouse
 * handlers record points in a gesture history and lock the scroll axes once the finger passes the
 * touch margin. While dragging, each move shifts the view directly. On release, the history gives
 * a speed that is clamped and, when snapping, adjusted so the glide lands on a snap point. A
 * background thread then posts MoveToNextPos to the UI thread every FrameDelay milliseconds while
 * the axis bits in bTouchScrolling (1 horizontal, 2 vertical) are nonzero, and StopAutoScrolling
 * clears them and raises ScrollFinished.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// Carries the end position in content coordinates and the click classification. When no mouse
	/// event is given, as when a glide ends by itself, both click flags are forced false, so only a
	/// real pointer release can report a click.
	/// </summary>
	internal class AutoScrollEventArgs
	{
		public int X, Y;
		
		public bool IsClick;
		public bool IsDoubleClicked;
		public UIMouseEventArgs MouseEvent;

		public AutoScrollEventArgs(UIMouseEventArgs e, Point p, bool bIsClick, bool bIsDoubleClick)
		{
			this.X = p.X;
			this.Y = p.Y;
			this.MouseEvent = e;
			if(e == null)
			{
				this.IsClick = false;
				this.IsDoubleClicked = false;
			}
			else
			{
				this.IsClick = bIsClick;
				this.IsDoubleClicked = bIsDoubleClick;
			}
		}
	}

	internal class Autoscrolling : IDisposable
	{
		/// <summary>
		/// MIN_TOUCH_DIFF is the smallest per-frame step RecalculateOrigin uses, so easing back
		/// never stalls at zero. FrameDelay is both the worker's sleep and the time step of the
		/// glide clock. MOTION_MAX is the speed cap in pixels per second.
		/// </summary>
		private const int MIN_TOUCH_DIFF = 2;
        private const int FrameDelay = 25;
        private const int MOTION_MAX = 4000;
 
		private Thread m_ScrollLoopThread = null;

		private AutoScrollValidator m_validate;
		private UIScrollView m_ScrollView;
		private TouchScrollGesture m_hist;

		/// <summary>
		/// Chooses what the next MoveToNextPos frame does; each frame resets it to NONE and sets it
		/// again only if another frame is needed.
		/// </summary>
		AutoScrollMode	dwScrollState = AutoScrollMode.NONE;
		uint	m_startTime;
		/// <summary>
		/// Advanced by FrameDelay per frame rather than read from the clock, so the glide follows
		/// simulated frame times even when frames arrive late.
		/// </summary>
		uint	m_nextTime;
		uint	m_endTime;
		uint	m_uMouseDown = 0;
		uint	m_uMouseUp = 0;

		Point	pLastPosition;
        Point   pClickPos = Point.Empty;
		Point	m_startPos;
		Point	m_off;

		double m_speedX = 0; // in pixels per second
		double m_speedY = 0; // in pixels per second
		uint   bTouchScrolling = 0;

		uint	uStartTime;
		uint	uClickTime;
		UInt32	dwLastScrollTm;

		int iFinishPosX;
		int iFinishPosY;

		/// <summary>
		/// Drag offsets handed to the validator by ref; RecalculateOrigin later uses them as the
		/// shrinking step size when easing back.
		/// </summary>
		int pTouchDiffX;
		int pTouchDiffY;
		int iSpeed;
        int m_touchMargin;
		/// <summary>
		/// Base of the exponential decay: speed is scaled by friction^-t, so 10 means the remaining
		/// speed drops tenfold each second.
		/// </summary>
		int m_friction = 10;
		
		bool bTouchMove = false;

		bool m_bScrollStopped = false;
		bool m_bInitialized = false;

		/// <summary>
		/// Shared by all instances: each constructor increments it, and Dispose(true) decrements
		/// it.
		/// </summary>
		static int m_scrollerCounter;

		public Autoscrolling(UIScrollView view, ScrollDirection mode, Size contentView)
        {
            m_scrollerCounter++;
            // This constructor uses a 10-pixel (DPI-scaled) margin and leaves Initialized false
            // until SetDocument is called; the view-based constructor uses 5 and calls SetDocument
            // itself.
            m_touchMargin = Constants.DPIScaleX(10);
			m_ScrollView = view;
			m_hist	= new TouchScrollGesture();
			m_validate	= new AutoScrollValidator(  view, mode, contentView);
		}

        public Autoscrolling(UIScrollView view, ScrollDirection mode)
        {
            m_scrollerCounter++;
            m_touchMargin = Constants.DPIScaleX(5);
			m_ScrollView = view;
			m_hist	= new TouchScrollGesture();
            m_validate = new AutoScrollValidator(view, mode, view.ContentRectangle.Size);

			SetSnap(view.SnapMode, view.GridSize);
			SetDocument(view.ViewOrigin, view.DocumentSize, view.GridSize, view.BounceMode, view.LoopScrollIsEnabled);
		}

		~Autoscrolling()
		{
			Dispose(false);
		}

		#region Members

		bool _Disposed;

		public virtual void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The disposing path sets _Disposed so the worker loop exits at its next check, drops the
		/// thread reference and reports the end through StopAutoScrolling. The finalizer path only
		/// drops the reference.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Disposed = true;
				m_scrollerCounter--;
				if (m_ScrollLoopThread != null)
				{
					GC.SuppressFinalize(this);
					m_ScrollLoopThread = null;
				}
				StopAutoScrolling(null);
			}
			else
			{
				if(m_ScrollLoopThread != null)
				{
					// cannot join thread here, it could lead to a deadlock
					m_ScrollLoopThread = null;
				}
			}
		}

		public static bool NoActiveScrollers
		{
			get
			{
				return m_scrollerCounter == 0;
			}
		}

		public int Friction
		{
			get
			{
				return m_friction;
			}
			set
			{
				// The value is used as an exponential base and through its logarithm when the
				// glide starts.
				if (value <= 0)
				{
					throw new System.ArgumentException("The Friction must be a positive value.");
				}

				m_friction = value;
			}
		}

        public int TouchMargin
        {
            get
            {
                return m_touchMargin;
            }
            set
            {
                m_touchMargin = value;
            }
        }
		#endregion

		#region Methods

		public bool Initialized
		{
			get
			{
				return m_bInitialized;
			}
		}

		public void SetDocument(Point contentOrigin, Size documentSize, Size cellSize, BounceMode bounceModeEnabled, bool bLoopEnabled)
		{
			m_bInitialized = true;
			m_validate.SetDocument(contentOrigin, documentSize, cellSize, bounceModeEnabled, bLoopEnabled);
		}

		/// <summary>
		/// Page mode rounds the display area down to whole cells: display height 320 with 48-pixel
		/// cells gives 320/48 = 6, times 48 = 288. Grid mode takes the cell size only when its
		/// height exceeds 1; any other case sets no snap size.
		/// </summary>
		public void SetSnap(ScrollSnapMode snapMode, Size cellSize)
		{
			m_validate.SnapMode = snapMode;
			
			if (m_validate.SnapMode == ScrollSnapMode.SnapToPage)
			{
				m_validate.m_snapSize.Width = m_validate.m_rDisplayArea.Width / cellSize.Width;
				m_validate.m_snapSize.Height = m_validate.m_rDisplayArea.Height / cellSize.Height;
				m_validate.m_snapSize.Width *= cellSize.Width;
				m_validate.m_snapSize.Height *= cellSize.Height;
			}
			else if (m_validate.SnapMode == ScrollSnapMode.SnapToGrid && cellSize.Height > 1)
			{
				m_validate.m_snapSize = cellSize;
			}
			else
			{
				m_validate.m_snapSize = Size.Empty;
			}
		}

		/// <summary>
		/// Rounds half away from zero: 2.5 gives 3, and -2.5 gives -3.
		/// </summary>
		double RoundOff(double fVal)
		{
			if (fVal < 0)
				return (int)(fVal - 0.5);
			else
				return (int)(fVal + 0.5);
		}
		#endregion

		public bool IsScrolling
		{
			get
			{
				return bTouchScrolling != 0;
			}
		}

		public bool HasHorizontalScroll 
		{
			get
			{
				return (bTouchScrolling & 1) != 0;
			}
		}

		public bool HasVerticalScroll 
		{
			get
			{
				return (bTouchScrolling & 2) != 0;
			}
		}
		
		/// <summary>
		/// Set by TestClick on release, cleared by StopAutoScrolling when it must jump to a finish
		/// position, and handed to ScrollFinished handlers.
		/// </summary>
		bool IsClick;
		bool IsDoubleClicked;

		#region Mouse driver methods

		/// <summary>
		/// Starts a fresh gesture: the history holds only the touch point, and the axis lock is
		/// cleared so the next moves decide scrolling again.
		/// </summary>
		public void OnMouseDown(UIMouseEventArgs e)
		{
			Point p = e.ScreenLocation;
			pClickPos = pLastPosition = p;

			m_hist.Clear();
			m_hist.Add(p);

			m_uMouseDown = (uint)Environment.TickCount;
			bTouchMove = false;
			bTouchScrolling = 0;
		}

		public void OnMouseMove(UIMouseEventArgs e)
		{
			Point p = e.ScreenLocation;
			// The point is stored before it is processed, so the release speed takes every move
			// into account.
			m_hist.Add(p);

			OnMouseMove(p, false);
			SetMouseFlag(e);
		}

		public void OnMouseUp(UIMouseEventArgs e)
		{
			Point p = e.ScreenLocation;
			m_uMouseUp = (uint)Environment.TickCount;

			m_hist.Add(p);
			// A release that counts as a click skips the drag path. Otherwise the release is fed
			// in as a final move, and if that leaves scrolling active (a glide or bounce),
			// stopping is left to the loop.
			if(TestClick(p) == false)
			{
				OnMouseMove(p, true);
				SetMouseFlag(e);
				if(IsScrolling)
					return;
			}
			pLastPosition = p;
			StopAutoScrolling(e);
		}

        /// <summary>
        /// Until an axis is locked, each move measures the total displacement from the press point,
        /// and an axis locks once its displacement exceeds m_touchMargin. A release never creates a
        /// lock.
        /// </summary>
        void OnMouseMove(Point p, bool mouseUp)
        {
            if (bTouchScrolling == 0 && !mouseUp)
            {
                int width = 0, height = 0;
                if (m_validate.CanScrollHorizontal() && pClickPos.X != p.X)
                {
                    width = Math.Abs(pClickPos.X - p.X);
                    if (width > m_touchMargin)
                    {
                        bTouchScrolling |= 1;
                    }
                }
                if (m_validate.CanScrollVertical() && pClickPos.Y != p.Y)
                {
                    height = Math.Abs(pClickPos.Y - p.Y);
                    if (height > m_touchMargin)
                    {
                        bTouchScrolling |= 2;
                    }
                }

                if (bTouchScrolling != 0)
                {
                    // A locked axis is dropped when the other axis dominates by more than three to
                    // one, using integer division. With width 12 and height 40, 40/12 = 3, so
                    // horizontal stays; with height 48, 48/12 = 4, so horizontal is dropped.
                    if (((bTouchScrolling & 1) != 0) && (height / width > 3))
                        bTouchScrolling &= ~((uint)1);
                    if (((bTouchScrolling & 2) != 0) && (width / height > 3))
                        bTouchScrolling &= ~((uint)2);
                    // If both axes remain but the validator does not allow scrolling both ways,
                    // the larger displacement wins, and a tie keeps vertical.
                    if (bTouchScrolling == 3 && !m_validate.bBothSidesScroll)
                    {
                        if (height < width)
                            bTouchScrolling &= ~((uint)2);
                        else
                            bTouchScrolling &= ~((uint)1);
                    }
                }

                if (bTouchScrolling == 0)
                {
                    return;
                }

                // bLastTouchScrolling is assigned only in ContinueScroll, so the view is told when
                // a continued touch locks different axes than before.
                if (bLastTouchScrolling != bTouchScrolling)
                    m_ScrollView.OnTouchScrollDirectionChanged();

                bTouchMove = true;
                // Resets the press point to the current point, so the first drag delta is measured
                // from where the lock happened and the content does not jump by the margin.
                OnDragStarted(p);
            }

            if (bTouchScrolling != 0)
            {
                OnDragMove(p, mouseUp);
            }
        }

        /// <summary>
        /// Lets a new touch catch a running glide. Clearing the thread field makes the worker's
        /// loop condition fail, and the 30 ms sleep is longer than one frame. The state goes to
        /// NONE so a frame already posted does nothing. If axes are still locked, the touch
        /// continues the drag as a move; otherwise it starts as a fresh press.
        /// </summary>
        public void ContinueScroll(UIMouseEventArgs e)
		{
            if (m_ScrollLoopThread != null)
            {
                m_ScrollLoopThread = null;
                System.Threading.Thread.Sleep(30);
            }

            Point p = e.ScreenLocation;
            dwScrollState = AutoScrollMode.NONE;
            
            pClickPos = pLastPosition = p;
			bTouchMove = false;
            m_uMouseDown = (uint)Environment.TickCount;
            bLastTouchScrolling = bTouchScrolling;
            if (bTouchScrolling == 0)
            {
                OnMouseDown(e);
            }
            else
            {
                OnMouseMove(e);
            }
            SetMouseFlag(e);
        }

        UInt32  bLastTouchScrolling;

		/// <summary>
		/// Marks the event with the locked axes so code that receives it can see which directions
		/// the move scrolled.
		/// </summary>
		private void SetMouseFlag(UIMouseEventArgs e)
		{
			if(bTouchScrolling != 0)
			{
				if ((bTouchScrolling & 1) != 0)
				{
					e.m_flags |= MouseFlags.HorizontalTouchMove;
				}
				if ((bTouchScrolling & 2) != 0)
				{
					e.m_flags |= MouseFlags.VerticalTouchMove;
				}
			}
		}

		private void OnDragStarted(Point curPos)
		{
			pClickPos = curPos;
			pLastPosition = pClickPos;
			uClickTime = (uint)Environment.TickCount;
			uStartTime = uClickTime;
			dwLastScrollTm = uClickTime;
			m_off = new Point(0, 0);
            m_ScrollView.OnTouchScroll(new UIScrollEventArgs(ScrollType.Start, m_ScrollView.ScrollPosition, m_ScrollView.ScrollPosition));
        }

        /// <summary>
        /// Shifts the content by the pointer delta since the last accepted point. pLastPosition
        /// only advances when the validator accepts the new position, so refused movement carries
        /// into the next delta.
        /// </summary>
        void OnDragMove(Point curPos, bool mouseUp)
		{
            Point pNextPos = m_ScrollView.ScrollPosition;
			
			int offsetX = curPos.X - pLastPosition.X;
			int offsetY = curPos.Y - pLastPosition.Y;

			if (m_validate.OnChangePos(ref pNextPos, offsetX, offsetY, bTouchScrolling) == true)
			{
                iSpeed = offsetY;
				pTouchDiffX += offsetX;
				pTouchDiffY += offsetY;

				pLastPosition = curPos;
                m_ScrollView.SetScrollPosition(pNextPos, ScrollType.Scroll);
            }
            if (mouseUp)
            {

                // When the low 16 bits hold no axis, the upper half is folded down into them.
                if ((bTouchScrolling & 65535) == 0)
                {
                    bTouchScrolling |= bTouchScrolling >> 16;
                }
				
				pTouchDiffX = pTouchDiffY = 0;
				m_speedX = m_speedY = 0;

				// If the content sits outside its bounds, IsScrollingOutside starts the
				// bounce-back and no glide is computed.
				if (IsScrollingOutside() == false)
				{
					uint uCurTime = (uint)Environment.TickCount;
					uint uLastTime = (uint)m_hist.GetRecent().time;

					bool isHorizontal = (bTouchScrolling & 1) != 0;
					bool isVertical = (bTouchScrolling & 2) != 0;

					if (isHorizontal && isVertical)
					{
						// Calculate the approximate speed of the drag
						m_speedX = m_hist.CalcSpeed(true);
						m_speedY = m_hist.CalcSpeed(false);
					}
					else if (isHorizontal)
					{
						m_speedX = m_hist.CalcSpeed(true);
					}
					else if (isVertical)
					{
						m_speedY = m_hist.CalcSpeed(false);
					}

					ClampSpeed(ref m_speedX, ref m_speedY);

					// Only if we're doing auto-GRID snapping, we'll keep the auto scroll speed
					if (m_ScrollView.SnapMode == ScrollSnapMode.SnapToPage)
					{
						// Page snapping never glides; FinishScroll moves straight toward the page
						// position.
						FinishScroll();
						return;
					}

					double speed = Math.Sqrt(m_speedX * m_speedX + m_speedY * m_speedY);

					// A glide starts only if the last recorded point is at most 300 ms old and the
					// speed is at least 15 pixels per second; otherwise FinishScroll settles the
					// position.
					if (uCurTime - uLastTime > 300 || speed < 15)
					{
						FinishScroll();
						return;
					}

					// Adjust the last position and speed
					m_startTime = uCurTime;
					m_startPos = m_ScrollView.ScrollPosition;

					// Holds ln(friction). Dividing by it makes the total glide distance v0*(1 -
					// f^-t), as t grows, about 1.6 times the release speed divided by ln f: with
					// friction 10 and 1000 px/s, v0 is about 695 px.
					double oneMinusFrictionLog = Math.Log(m_friction);

					m_speedX = m_speedX * 1.6 / oneMinusFrictionLog; // in pixel per s
					m_speedY = m_speedY * 1.6 / oneMinusFrictionLog; // in pixel per s


					// (1 - friction ^ (end - start ) = finalSpeed / initialSpeed
					// friction ^ (end -start) = 1 - finalSpeed / initialSpeed
					// (end - start) = log (1 - finalSpeed/initialSpeed) / log (friction)

					double endSecond = Math.Log(speed / 30) / oneMinusFrictionLog;

					// endSecond is the time at which speed*f^-t falls to 30. For speed 1000 and
					// friction 10, ln(33.3)/ln(10) ≈ 1.523 s, so the glide ends 1523 ms after the
					// start.
					m_endTime = m_startTime + (uint)Math.Abs(RoundOff(endSecond * 1000));
					m_nextTime = m_startTime;
					if(m_validate.SnapMode != ScrollSnapMode.None)
					{
						// With snapping, the speeds are recomputed so the glide comes to rest on a
						// snap point.
						CalcBestSnapSpeed();
					}
					if (dwScrollState == AutoScrollMode.NONE)
					{
						dwScrollState = AutoScrollMode.SCROLL_MOVE;
					}
					DoScrollLoop();
				}
			}
		}

		/// <summary>
		/// Finds where the glide would be at the last whole frame time at or before m_endTime, asks
		/// the validator for the nearest snap point, and inverts CalcDistance to get a speed that
		/// lands exactly there. If the glide would reach 130 and the validator returns 144, the
		/// speed grows by 144/130.
		/// </summary>
		private void CalcBestSnapSpeed()
		{
			// Integer frame count: a 1523 ms glide gives 60 frames, so uLastTime is the start plus
			// 1500 ms.
			uint nlast = (m_endTime - m_startTime) / FrameDelay;
			uint uLastTime = (uint)(m_startTime + nlast * FrameDelay);
			Point p0 = m_startPos;
			int dx = 0;
			int dy = 0;

			dy = CalcDistance(m_speedY, uLastTime);

			if (Math.Abs(m_speedX) > 0.001)
			{
				dx = CalcDistance(m_speedX, uLastTime);
			}

			p0.X += dx;
			p0.Y += dy;

			Point nearest = m_validate.GetNearestSnapPoint(p0, m_startPos);
			if (nearest.Y != p0.Y)
			{
				m_speedY = CalcSpeed(nearest.Y - m_startPos.Y, uLastTime);
			}

            if (nearest.X != p0.X)
            {
                m_speedX = CalcSpeed(nearest.X - m_startPos.X, uLastTime);
            }
		}


		/// <summary>
		/// A press released within 300 ms with no drag lock is IsClick. One released after 300 but
		/// before 600 ms sets IsDoubleClicked, so that flag depends on how long this single press
		/// lasted; exactly 300 sets neither. Both are cancelled if the release is more than 15
		/// DPI-scaled pixels from the press point.
		/// </summary>
		bool TestClick(Point upPos)
		{
			int clickTime = System.Environment.TickCount - (int)m_uMouseDown;
			IsClick = !bTouchMove;

			IsClick &= clickTime < 300;

			IsDoubleClicked = !bTouchMove;
			IsDoubleClicked &= clickTime > 300 && clickTime < 600;

			if (IsClick || IsDoubleClicked)
			{
                if (Math.Max(Math.Abs(pClickPos.X - upPos.X), Math.Abs(pClickPos.Y - upPos.Y)) > Constants.DPIScaleX(15))
				{
					IsClick = IsDoubleClicked = false;
				}

				if (IsDoubleClicked == true)
				{
					IsClick = false;
				}
			}

			return IsClick || IsDoubleClicked;
		}

		/// <summary>
		/// Returns true whenever the validator reports content beyond its bounds. It then either
		/// stops at once, if already at the finish position, or switches the loop to FINISH_SCROLL
		/// to ease back. Callers skip their own movement when it returns true.
		/// </summary>
		bool IsScrollingOutside()
		{
			if (m_validate.IsScrolledOutside() == false)
				return false;

			if (m_validate.IsScrollingFinished(ref iFinishPosX, ref pTouchDiffX, ref iFinishPosY, ref pTouchDiffY, 
				m_speedX, m_speedY) == true)
				StopAutoScrolling(null);
			else
			{
				dwScrollState = AutoScrollMode.FINISH_SCROLL;
				DoScrollLoop();
			}
			return true;
		}

		/// <summary>
		/// The validator works out the resting position into iFinishPosX and iFinishPosY from the
		/// offsets and speeds. If the content is not there yet, the loop keeps running; otherwise
		/// scrolling stops.
		/// </summary>
		bool FinishScroll()
		{
			if (IsScrolling == false)
			{
				return false;
			}

			if (m_validate.IsScrollingFinished(ref iFinishPosX, ref pTouchDiffX, ref iFinishPosY, ref pTouchDiffY,
				m_speedX, m_speedY) == false)
			{
				// We need additional finish scrolling steps
				dwScrollState = m_validate.SnapMode == ScrollSnapMode.None ? AutoScrollMode.SCROLL_MOVE : AutoScrollMode.FINISH_SCROLL;
				DoScrollLoop();
				return true;
			}

			// That's it, we're done
			StopAutoScrolling(null);
			return false;
		}


		/// <summary>
		/// A worker starts only when none is recorded; a running worker picks up the new
		/// dwScrollState on its next frame.
		/// </summary>
		private void DoScrollLoop()
		{
			if (m_ScrollLoopThread == null)
			{			
				m_ScrollLoopThread = new Thread(new ThreadStart(ScrollLoopThreadWorker));                
                m_ScrollLoopThread.IsBackground = true;
				m_ScrollLoopThread.Start();
			}         
		}

		/// <summary>
		/// The worker runs only while it is still the recorded thread, so clearing or replacing
		/// m_ScrollLoopThread retires it. Each frame posts MoveToNextPos to the UI thread, sleeps
		/// one frame, then waits for the posted call to finish, so frames never pile up.
		/// </summary>
		void ScrollLoopThreadWorker()
		{
			int managedId = Thread.CurrentThread.ManagedThreadId;
			try
			{
				while (!_Disposed && IsScrolling && m_ScrollLoopThread != null && managedId == m_ScrollLoopThread.ManagedThreadId)
				{
					IAsyncResult iar = m_ScrollView.ElementContainer.BeginInvoke(new Action(MoveToNextPos));
					Thread.Sleep(FrameDelay);
					if (iar.IsCompleted == false)
					{
						iar.AsyncWaitHandle.WaitOne();
					}
				}
			}
			catch
			{
				//probably not initialized anymore
			}
			finally
			{
				// Clears the field only if it still refers to this worker or the object is
				// disposed, so a newer worker is not lost.
				if (m_ScrollLoopThread != null && (_Disposed || managedId == m_ScrollLoopThread.ManagedThreadId))
				{
					m_ScrollLoopThread = null;
				}
			}
		}

		/// <summary>
		/// Backing delegate; the synchronized accessors lock on the instance, so handlers added or
		/// removed from different threads are not lost.
		/// </summary>
		AutoScrollEventHandler ap = null;

		public event AutoScrollEventHandler ScrollFinished
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ap += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ap -= value;
			}
		}

		/// <summary>
		/// If the validator reports the position is not final, the view jumps to the finish
		/// position with ScrollType.End and click reporting is suppressed; otherwise only an End
		/// notification is sent at the current position. The lock, state and offsets are then
		/// cleared, and handlers get the release point, or the pre-jump scroll position when e is
		/// null, in content coordinates.
		/// </summary>
		public void StopAutoScrolling(UIMouseEventArgs e)
		{
			if (m_bScrollStopped == false)
			{
				Point pPosition = m_ScrollView.ScrollPosition;

				m_bScrollStopped = true;
				if (IsScrolling == true)
				{
					if (m_validate.IsScrollingFinished(ref iFinishPosX, ref pTouchDiffX, ref iFinishPosY, ref pTouchDiffY, m_speedX, m_speedY) == false)
					{
						// ignore clicks 
						IsClick = IsDoubleClicked = false;
                        m_ScrollView.SetScrollPosition(new Point(iFinishPosX, iFinishPosY), ScrollType.End);
                    }
					else
					{
                        m_ScrollView.OnTouchScroll(new UIScrollEventArgs(ScrollType.End, pPosition, pPosition));
					}
				}

				bTouchScrolling = 0;

				dwScrollState = AutoScrollMode.NONE;
				pTouchDiffX = pTouchDiffY = 0;

				// Getting the absolute coordinates
				if (ap != null)
				{
					Point p = e == null ? pPosition : e.ContainerLocation;
					p = m_ScrollView.ContentFromContainer(p);
					ap(this, new AutoScrollEventArgs(e, p, IsClick, IsDoubleClicked));
				}
			}
		}

		/// <summary>
		/// Runs one frame on the UI thread. FINISH_SCROLL eases both axes toward the finish
		/// position until both reach it. SCROLL_MOVE advances the glide clock one frame, places the
		/// view at the start position plus CalcDistance, and when time runs out lets the validator
		/// settle it.
		/// </summary>
		private void MoveToNextPos()
		{
			if (dwScrollState == AutoScrollMode.FINISH_SCROLL)
			{
				dwScrollState = AutoScrollMode.NONE;
				if (bTouchScrolling != 0)
				{
					bool XCanGoMore;
					bool YCanGoMore;
					Point p = m_ScrollView.ScrollPosition;
					int iNewPosX = p.X;
					int iNewPosY = p.Y;
					int xSpeed;
					int ySpeed;

					YCanGoMore = RecalculateOrigin(ref pTouchDiffY, ref iNewPosY, out ySpeed, m_validate.maxScrollY, iFinishPosY);
					XCanGoMore = RecalculateOrigin(ref pTouchDiffX, ref iNewPosX, out xSpeed, m_validate.maxScrollX, iFinishPosX);
					// Keeps the larger per-axis step of this frame.
					iSpeed = xSpeed > ySpeed ? xSpeed: ySpeed;
					m_ScrollView.SetScrollPosition(new Point(iNewPosX, iNewPosY), ScrollType.Scroll);

					if (XCanGoMore == true || YCanGoMore == true)
					{
						dwScrollState = AutoScrollMode.FINISH_SCROLL;
						return;
					}
					StopAutoScrolling(null);
				}
			}
			else if (dwScrollState == AutoScrollMode.SCROLL_MOVE)
			{
				uint now = m_nextTime + FrameDelay;
				m_nextTime = now;

				dwScrollState = AutoScrollMode.NONE;
				if (now >= m_endTime)
				{
					// cancel auto scrolling flag if smooth scroll is finished and there is no snapping
					if (m_validate.IsScrollingFinished(ref iFinishPosX, ref pTouchDiffX, ref iFinishPosY, ref pTouchDiffY, 
						m_speedX, m_speedY) == true)
						StopAutoScrolling(null);
					else
						dwScrollState = AutoScrollMode.FINISH_SCROLL;
				}
				else if (IsScrollingOutside() == false)
				{
					if (now >= m_endTime)
						now = m_endTime;
					else
						dwScrollState = AutoScrollMode.SCROLL_MOVE;

					Point pNextPos = m_startPos;
                    int dx = 0;
					int dy = 0;
					dy = CalcDistance(m_speedY, now);
					if (Math.Abs(m_speedX) > 0.001)
					{
						dx = CalcDistance(m_speedX, now);
					}

					pNextPos.X += dx;
					pNextPos.Y += dy;
					m_ScrollView.SetScrollPosition(pNextPos, ScrollType.Scroll);
				}

				// State still NONE means the glide ended without a bounce being started, so
				// FinishScroll decides whether a settling step is needed.
				if (dwScrollState == AutoScrollMode.NONE)
				{
					FinishScroll();
				}
			}
		}

		/// <summary>
		/// Distance is v0*(1 - f^-t). With friction 10 and v0 695, at 0.5 s that is 695*0.684 ≈ 475
		/// px, and at 1 s it is 625 px; the cast truncates toward zero.
		/// </summary>
		private int CalcDistance(double v0, uint now)
		{
			double time = (now - m_startTime) / 1000.0; // in s
			double distance = v0 * (1 - Math.Pow(m_friction, -time));

			return (int)distance;
		}

		/// <summary>
		/// Inverse of CalcDistance: the start speed that covers pos pixels by the given time.
		/// </summary>
		private double CalcSpeed(int pos, uint time)
		{
			double deltaTime = (time - m_startTime) / 1000.0; // in s
			double speed = pos / (1 - Math.Pow(m_friction, -deltaTime));

			return speed;
		}

		/// <summary>
		/// The step is |diff|/20 + 1, the diff shrinks by that step but not below MIN_TOUCH_DIFF,
		/// and the position moves by the new diff toward the finish without passing it. A diff of
		/// 100 gives a step of 6 and a move of 94, then a step of 5 and a move of 89, easing out.
		/// It returns true until the finish is reached.
		/// </summary>
		bool RecalculateOrigin(
			ref int touchDiff,
			ref int iPos,
			out int iSpeed,
			int mBottom,
			int iFinishPos
		)
		{
			iSpeed = (Math.Abs(touchDiff)) / 20 + 1;

			touchDiff = Math.Abs(touchDiff) - iSpeed;
			if (touchDiff < MIN_TOUCH_DIFF)
				touchDiff = MIN_TOUCH_DIFF;

			if(iPos < iFinishPos)
				iPos = iPos + ( iFinishPos - iPos < touchDiff ? iFinishPos - iPos : touchDiff);
			else if (iPos > iFinishPos)
				iPos = iPos - (iPos - iFinishPos < touchDiff ?  iPos - iFinishPos : touchDiff);

			return iPos != iFinishPos;
		}

		/// <summary>
		/// Scales both components by the same factor when the larger one reaches MOTION_MAX,
		/// keeping the direction: (6000, 3000) becomes (4000, 2000).
		/// </summary>
		private void ClampSpeed(ref double rawMotionX, ref double rawMotion2Y)
		{
			double maxSpeed = MOTION_MAX;
			double rawMotionX_abs = Math.Abs(rawMotionX);
			double rawMotion2Y_abs = Math.Abs(rawMotion2Y);

			if (rawMotionX_abs >= maxSpeed && rawMotionX_abs >= rawMotion2Y_abs)
			{
				double factor = maxSpeed / rawMotionX_abs;
				rawMotionX *= factor;
				rawMotion2Y *= factor;
			}
			else if (rawMotion2Y_abs >= maxSpeed)
			{
				double factor = maxSpeed / rawMotion2Y_abs;
				rawMotionX *= factor;
				rawMotion2Y *= factor;
			}
		}

		/// <summary>
		/// Caps the magnitude at MOTION_MAX and keeps the sign.
		/// </summary>
		private void ClampSpeed(ref double rawMotion)
		{
			double maxSpeed = MOTION_MAX;
			double rawMotion2 = Math.Abs(rawMotion);

			if (rawMotion2 >= maxSpeed)
			{
				double factor = maxSpeed / rawMotion2;
				rawMotion *= factor;
			}
		}
		#endregion
	}
}
