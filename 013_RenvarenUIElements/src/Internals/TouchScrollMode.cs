#if !FF_NO_TOUCHSCROLL

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Internals
{
	struct TimeCounter
	{
		public uint X;
		public uint Y;
		public TimeCounter(uint x, uint y){ X = x; Y = y;}
		public static TimeCounter Empty = new TimeCounter();
	}

	class TouchScrollGesture
	{
		private const int DEFAULT_CAPACITY = 20;
		private const int FLICK_TIME_BACK = 70;

		public struct TouchInfo
		{
			public double x;
			public double y;
			public uint time;
		}
		int historyCount = 0;
		int historyHead = 0;
		TouchInfo[] history = new TouchInfo[DEFAULT_CAPACITY];

		public TouchScrollGesture()
		{
			Clear();
		}
		/// <summary>
		/// Clears the history.
		/// </summary>
		public void Clear()
		{
			historyCount = 0;
			historyHead = 0;
			for (int n = 0; n < DEFAULT_CAPACITY; n++)
				history[n] = new TouchInfo();
		}
		/// <summary>
		/// Adds the specified point to the gesture history.
		/// </summary>
		/// <param name="p">The point.</param>
		public void Add(Point p)
		{
			int newIndex;

			if (historyCount < DEFAULT_CAPACITY)
			{
				newIndex = historyCount++;
			}
			else
			{
				newIndex = historyHead++;
				if (historyHead == DEFAULT_CAPACITY)
				{
					historyHead = 0;
				}
			}
			history[newIndex].x = p.X;
			history[newIndex].y = p.Y;
			history[newIndex].time = (uint)Environment.TickCount;
		}
		/// <summary>
		/// Gets the recent gesture position.
		/// </summary>
		/// <returns></returns>
		public TouchInfo GetRecent()
		{
			return GetAtIndex(historyCount - 1);
		}

		private TouchInfo GetAtIndex(int index) 
		{
			int realIndex = historyHead + index;
			if (realIndex >= DEFAULT_CAPACITY) realIndex -= DEFAULT_CAPACITY;
			return history[realIndex];
		}

		/// <summary>
		/// Calculates the speed.
		/// </summary>
		/// <param name="xDirection">if set to <c>true</c>, calculates xDirection speed, otherwise yDirection</param>
		/// <returns></returns>
		public double CalcSpeed(bool xDirection)
		{
			TouchInfo recent = GetRecent();
			double s = 0;
			int n = 0;

			for (int i = historyCount - 1; i > 0; i--)
			{
				TouchInfo old = GetAtIndex(i-1); 
				TouchInfo curr = GetAtIndex(i);


				if (recent.time - old.time > 300) break;

				double rawMotion;
				if(xDirection)
				{
					rawMotion = curr.x - old.x;
				}
				else
				{
					rawMotion = curr.y - old.y;
				}

				uint diffTime = curr.time - old.time;
				if(diffTime == 0) diffTime = 1;
				rawMotion = rawMotion*1000/(diffTime);
					

				if (n > 0)
				{
					// changing directions
					if (rawMotion * s < 0) break;
					s += rawMotion;
				}
				else s = rawMotion;

				if (n++ > 4) break;
			}
			if (n > 0) s /= -n;
			return s;
		}

		void GetSpeed(ref double rawMotionX, ref double rawMotionY)
		{
			rawMotionX = CalcSpeed(true);
			rawMotionY = CalcSpeed(false);
		}
	}
}

#endif
