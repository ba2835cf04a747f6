/*
 * Precomputes one entry for a circle of radius r at each offset from 0 up to the rounded radius.
 * Each entry holds a rounded edge position, a truncated edge position and a 0–255 weight taken
 * from the fractional part of the exact edge. GetHelper caches the four most recently created
 * calculators and reuses one whose radius matches exactly.
 */
using System;
namespace Renvaren.Drawing
{
	internal struct c_line
	{
		public int x, size, xa, alpha;
	
		public void Set(int _x, int _xa, int _size, int _alpha)
		{
			x = _x; xa = _xa; size = _size; alpha = _alpha;
		}
	}

	internal class CircleDrawCalculator
	{
		private const int count = 4;

		public c_line[] P;

		public double dR;
		public int R;
		public int R_Sqrt2;

		private static CircleDrawCalculator[] clipHelper = new CircleDrawCalculator[count];
		private static int index = 0;
		
		public CircleDrawCalculator(double r)
		{
			dR = r;
			R = (int)r;
			if (r <= 1)
			{
				R_Sqrt2 = 0;
				P = new c_line[2];
				// When r is at most 1, both entries get a weight of π·r²·255/4; r = 1 gives 200.
				P[0].Set(0, 0, 1, (int)(Math.PI * r * r * 255/4.0));
				P[1].Set(0, 0, 1, (int)(Math.PI * r * r * 255 / 4.0));

				return;
			}
			R_Sqrt2 = (int)(Math.Round(r/Math.Sqrt(2.0)));
			// Entries run from 0 to the rounded radius, so r = 3.4 gives 4 entries, enough for y1,
			// which never exceeds round(r).
			P = new c_line[(int)(r+0.5) + 1];
			round_square(r);
		}

		public static CircleDrawCalculator GetHelper(double R) 
		{
			for (int i = 0; i < count; i++)
			{
				if (clipHelper[i] != null && clipHelper[i].dR == R)
					return clipHelper[i];
			}
			// After four misses the slot index wraps, so the fifth new radius overwrites slot 0.
			if (index == count) index = 0;
				clipHelper[index++] = new CircleDrawCalculator(R);
			
			return clipHelper[index-1];
		}

		private void round_square(double r)
		{
			int x = 0;
			double y_power2 = r * r;

			double y = r;
			int y1 = (int)(y + 0.5);
			int y2 = (int)(y);
			int a = (int)((y % 1.0) * 256);

			// An edge at an exact integer has no fraction, so the truncated edge moves in one
			// pixel with the full weight of 255.
			if (a == 0)
			{
				y2--;
				a = 255;
			}

			while (x < y1)
			{
				// Each step writes row x and its mirror entry y1 with the coordinates swapped;
				// size counts the writes to each entry.
				P[x].Set(y1, y2,(P[x].size + 1), a);         //horiz. edge
				P[y1].Set(x, x, (P[y1].size + 1), a);           //vertical edge
				x++;
				y = Math.Sqrt(y_power2 - x * x);
				y1 = (int)(y + 0.5);
				y2 = (int)(y);
				a = (int)((y % 1.0) * 256);
			}

			if (x <= R)
			{
				if (P[x].x == 0)
				{
					P[x].x = y1;
					P[x].size++;
				}
				if (P[x].xa == 0) 
				{
					P[x].xa = x;
					P[x].alpha = a;
				}
			}
		}
	}
}
