/*
 * Places an element inside a parent area from its alignments, margins and size, and changes those
 * values as the element is moved, resized or scaled. The GetBounds overloads start a rectangle at
 * a chosen origin with the stored size. They pass it to ModifyRect, which sets X and width, then Y
 * and height, according to each alignment. ModifyRect also writes the margins it derives back into
 * this instance, and under Stretch the size it derives too, so later Move or Resize calls work
 * from the last parent measured. Equality and hashing use margins and alignments only, never the
 * size.
 */
using System;
using System.Drawing;
namespace Renvaren.UIElements
{
	[Serializable]
	public struct ElementLayout
	{
		#region variables
		private HAlignment _HorizontalAlign;
		private VAlignment _VerticalAlign;
		private Thickness _Margin;
		private Size _Size;

		/// <summary>
		/// Empty has Stretch on both axes, a zero margin and Size.Empty; since == ignores size,
		/// IsEmpty is true for any layout with these margins and alignments.
		/// </summary>
		public static readonly ElementLayout Empty = new ElementLayout(0);
		#endregion
		#region constructor
		public ElementLayout(int margin)
		{
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
			_Margin = new Thickness(margin);
			_Size = Size.Empty;
		}
		public ElementLayout(int marginX, int marginY)
		{
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
			_Margin = new Thickness(marginX, marginY);
			_Size = Size.Empty;
		}
		public ElementLayout(Thickness margin)
		{
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
			_Margin = margin;
			_Size = Size.Empty;
		}
		public ElementLayout(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
		{
			_Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			_Size = Size.Empty;
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
		}
		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, int leftMargin, int topMargin, int rightMargin, int bottomMargin, int width, int height)
		{
			_Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			_Size = new Size(width, height);
			_HorizontalAlign = hAlignment;
			_VerticalAlign = vAlignment;
		}
		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, Thickness margin, Size size)
		{
			_Margin = margin;
			_Size = size;
			_HorizontalAlign = hAlignment;
			_VerticalAlign = vAlignment;
		}
		public ElementLayout(System.Drawing.Rectangle bounds)
		{
			_Margin = new Thickness(bounds.Left, bounds.Top);
			_Size = bounds.Size;
			_HorizontalAlign = HAlignment.Left;
			_VerticalAlign = VAlignment.Top;
		}

		public ElementLayout(ElementLayout layout)
		{
			_HorizontalAlign = layout._HorizontalAlign;
			_VerticalAlign = layout._VerticalAlign;
			_Margin = layout._Margin;
			_Size = layout._Size;
		}

		/// <summary>
		/// The integers are cast to the enums unchecked; a value that matches no case leaves that
		/// axis at the origin with the stored size.
		/// </summary>
		internal ElementLayout(int hAlignment, int vAlignment, int leftMargin, int topMargin, int rightMargin, int bottomMargin, int width, int height)
		{
			_Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			_Size = new Size(width, height);
			_HorizontalAlign = (HAlignment)hAlignment;
			_VerticalAlign = (VAlignment)vAlignment;
		}
		#endregion
		#region methods
		/// <summary>
		/// Offsets by the parent's own position, unlike the Size overload, which places relative to
		/// 0,0.
		/// </summary>
		public System.Drawing.Rectangle GetBounds(System.Drawing.Rectangle parent)
		{
			Rectangle rect = new Rectangle(parent.Left, parent.Top, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent.Size);
			return rect;
		}
		public System.Drawing.Rectangle GetBounds(System.Drawing.Size parent)
		{
			Rectangle rect = new Rectangle(0, 0, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent);
			return rect;
		}
		public System.Drawing.Rectangle GetBounds(Point p, Size parent)
		{
			Rectangle rect = new Rectangle(p.X, p.Y, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent);
			return rect;
		}

		/// <summary>
		/// As a struct method, the margins and size it assigns stay in the instance GetBounds was
		/// called on.
		/// </summary>
		private void ModifyRect(ref Rectangle rect, Size parent)
		{
			switch (_HorizontalAlign)
			{
				case HAlignment.Left:
					{
						rect.X += _Margin.Left;
						// Keeps the right margin in step with the placement, so a later switch to
						// Right alignment lands in the same spot.
						_Margin.Right = parent.Width - _Margin.Left - _Size.Width;
						break;
					}
				case HAlignment.Right:
					{
						// Parent width 100, right margin 10 and width 30 give a left margin and X
						// offset of 60.
						rect.X += (_Margin.Left = parent.Width - _Margin.Right - _Size.Width);
						break;
					}
				case HAlignment.Center:
					{
						// Existing margins are ignored; parent width 101 and width 30 give left 35
						// and right 36, the odd pixel going right.
						rect.X += (_Margin.Left = (parent.Width - _Size.Width) / 2);
						_Margin.Right = parent.Width - (_Margin.Left + _Size.Width);
						break;
					}
				case HAlignment.Stretch:
					{
						rect.X += _Margin.Left;
						// The stored width is overwritten: parent width 100 with margins 5 and 10
						// gives 85.
						rect.Width = _Size.Width = parent.Width - _Margin.Left - _Margin.Right;
						break;
					}
			}
			switch (_VerticalAlign)
			{
				case VAlignment.Top:
					{
						rect.Y += _Margin.Top;
						_Margin.Bottom = parent.Height - _Margin.Top - _Size.Height;
						break;
					}
				case VAlignment.Bottom:
					{
						rect.Y += (_Margin.Top = parent.Height - _Margin.Bottom - _Size.Height);
						break;
					}
				case VAlignment.Center:
					{
						rect.Y += (_Margin.Top = (parent.Height - _Size.Height) / 2);
						_Margin.Bottom = parent.Height - (_Margin.Top + _Size.Height);
						break;
					}
				case VAlignment.Stretch:
					{
						rect.Y += _Margin.Top;
						rect.Height = _Size.Height = parent.Height - _Margin.Top - _Margin.Bottom;
						break;
					}
			}
		}
		#endregion
		#region public members
		#region public properties
		public HAlignment HorizontalAlignment
		{
			get
			{
				return _HorizontalAlign;
			}
			set
			{
				_HorizontalAlign = value;
			}
		}
		public VAlignment VerticalAlignment
		{
			get
			{
				return _VerticalAlign;
			}
			set
			{
				_VerticalAlign = value;
			}
		}
		public Thickness Margin
		{
			get
			{
				return _Margin;
			}
			set
			{
				_Margin = value;
			}
		}
		/// <summary>
		/// Switching to Left and Top makes the new margins the position, since Right, Bottom and
		/// Center derive them from the parent.
		/// </summary>
		public Point Location
		{
			set
			{
				_Margin.Left = value.X;
				_Margin.Top = value.Y;
				_HorizontalAlign = HAlignment.Left;
				_VerticalAlign = VAlignment.Top;
			}
		}
		public Size Size
		{
			get
			{
				return _Size;
			}
			set
			{
				// Goes through the Width and Height setters so Stretch becomes Center and the
				// given size is kept.
				Width = value.Width;
				Height = value.Height;
			}
		}

		public static implicit operator Size(ElementLayout layout)
		{
			return layout.Size;
		}
		public int LeftMargin
		{
			get
			{
				return _Margin.Left;
			}
			set
			{
				_Margin.Left = value;
			}
		}
		public int RightMargin
		{
			get
			{
				return _Margin.Right;
			}
			set
			{
				_Margin.Right = value;
			}
		}
		public int TopMargin
		{
			get
			{
				return _Margin.Top;
			}
			set
			{
				_Margin.Top = value;
			}
		}
		public int BottomMargin
		{
			get
			{
				return _Margin.Bottom;
			}
			set
			{
				_Margin.Bottom = value;
			}
		}
		/// <summary>
		/// Both margins shift together, so Left, Right and Stretch all move by dx with width
		/// unchanged; Center becomes Left because it recomputes margins from the parent and would
		/// ignore the shift.
		/// </summary>
		public void Move(int dx, int dy)
		{
			if (dx != 0)
			{
				if (_HorizontalAlign == HAlignment.Center)
				{
					_HorizontalAlign = HAlignment.Left;
				}
				_Margin.Left += dx;
				_Margin.Right -= dx;

			}
			if (dy != 0)
			{
				if (_VerticalAlign == VAlignment.Center)
				{
					_VerticalAlign = VAlignment.Top;
				}
				_Margin.Top += dy;
				_Margin.Bottom -= dy;
			}
		}
		/// <summary>
		/// The left margin stays, so the left edge holds even under Right alignment: parent 100,
		/// right 10, width 30 gives left 60, and Resize(5, 0) gives right 5, width 35, left still
		/// 60.
		/// </summary>
		public void Resize(int dx, int dy)
		{
			if (dx != 0)
			{
				if (_HorizontalAlign == HAlignment.Center)
				{
					_HorizontalAlign = HAlignment.Left;
				}
				// When the size is Size.Empty, only the right margin changes, which still widens a
				// Stretch element.
				if (_Size != Size.Empty) _Size.Width += dx;
                  _Margin.Right -= dx;
			}
			if (dy != 0)
			{
				if (_VerticalAlign == VAlignment.Center)
				{
					_VerticalAlign = VAlignment.Top;
				}
				if (_Size != Size.Empty) _Size.Height += dy;
				_Margin.Bottom -= dy;
			}
		}

		public int Width
		{
			get
			{
				return _Size.Width;
			}
			set
			{
				// Stretch would overwrite the width from the parent, so it becomes Center to keep
				// the given value.
				if (_HorizontalAlign == HAlignment.Stretch) _HorizontalAlign = HAlignment.Center;
				_Size.Width = value;
			}
		}
		public int Height
		{
			get
			{
				return _Size.Height;
			}
			set
			{
			    if (_VerticalAlign == VAlignment.Stretch) _VerticalAlign = VAlignment.Center;
			    _Size.Height = value;
			}
		}
		public bool IsEmpty
		{
			get
			{
				return this == Empty;
			}
		}
		#endregion
		#region operators
		public override bool Equals(object other)
		{
			return other is ElementLayout && (ElementLayout)other == this;
		}
		public override int GetHashCode()
		{
			// Uses exactly the fields == compares, so equal layouts hash alike.
			return unchecked(((_Margin.GetHashCode() * 23 + (int)_HorizontalAlign) * 23 + (int)_VerticalAlign));
		}
		public static bool operator ==(ElementLayout p1, ElementLayout p2)
		{
			return
				p1._Margin == p2._Margin &&
				p1._HorizontalAlign == p2._HorizontalAlign &&
				p1._VerticalAlign == p2._VerticalAlign;
		}
		public static bool operator !=(ElementLayout p1, ElementLayout p2)
		{
			return !(p1 == p2);
		}
		public override string ToString()
		{
			return string.Format("{{Thickness={0},HAlignment={1},VAlignment={2}}}", _Margin.ToString(), _HorizontalAlign.ToString(), _VerticalAlign.ToString());
		}

		/// <summary>
		/// The size is truncated toward zero: width 25 scaled by 1.5 gives 37.
		/// </summary>
		public void Scale(float dx, float dy)
		{
			_Margin.Scale(dx, dy);
			_Size = new Size(
				(int)(_Size.Width * dx),
				(int)(_Size.Height * dy));
		}
		#endregion
		#endregion
	}
}
