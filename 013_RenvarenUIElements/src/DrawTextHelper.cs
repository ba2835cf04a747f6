/*
 * Splits text into measured lines and draws them with alignment, selection highlighting, vertical
 * scrolling and an optional ellipsis. WrapText first cuts the text at newlines, then breaks any
 * line wider than the limit into pieces, preferring whitespace as the break point. It stores each
 * result in a small static cache keyed by the text. DrawAlignedString clips to the layout
 * rectangle, asks WrapText for the lines, and draws the lines that fit through DrawString. Both
 * DrawString and MeasureString use TextRenderer through reflection on non-CE platforms and fall
 * back to Graphics otherwise.
 */
using System.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Reflection; // .Net 2.0

using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	internal static class DrawTextHelper
	{
		#region Sub Types

		/// <summary>
		/// One drawable line: a span of the source text (Index, Length) and its measured pixel
		/// Width.
		/// </summary>
		public class DrawLineData
		{
			public int Index;
			public int Length;
			public int Width;
			/// <summary>
			/// For pieces produced by wrapping, this holds the fitted range length before the cut
			/// moved to a word boundary; otherwise it equals Length.
			/// </summary>
			public int CutLength;
			public bool Wrap;

			public DrawLineData(int index, int length, int width)
			{
				this.Index = index;
				this.Length = length;
				this.Width = width;
				this.CutLength = length;
				this.Wrap = false;
			}

			public DrawLineData(int index, int length, int width, bool wrap)
			{
				this.Index = index;
				this.Length = length;
				this.Width = width;
				this.CutLength = length;
				this.Wrap = wrap;
			}
		}

		/// <summary>
		/// Result of WrapText and also the cache entry; TextLength, MaxWidth, Font and RightToLeft
		/// are the fields compared on a cache lookup.
		/// </summary>
		public class WrapTextData
		{
			public int TextLength;
			public bool RightToLeft;
			public Font Font;
			public int MaxWidth;
			public int Width, Height;
			public int LineHeight;
			public DrawLineData[] Lines;

			public WrapTextData(int textLength, Font font, int maxWidth, bool rtl)
			{
				this.TextLength = textLength;
				this.Font = font;
				this.RightToLeft = rtl;
				this.Width = 0;
				this.MaxWidth = maxWidth;
				this.Height = 0;
				this.LineHeight = 0;
				this.Lines = null;
			}
		}

		/// <summary>
		/// Read with bit tests: Top is 0, Bottom is 1, Middle is 2, and Bottom | Middle (3) marks
		/// centered text in DrawAlignedString.
		/// </summary>
		internal enum VerticalAlignment
		{
			Top,
			Bottom,
			Middle
		}
		#endregion

		#region Fields

		/// <summary>
		/// When the cache holds this many keys, the whole cache is cleared before the next entry is
		/// added.
		/// </summary>
		public static int CacheCapacity = 16; // maximal count of keys in the cache
		/// <summary>
		/// Maps a text string to an array of WrapTextData for different widths, fonts and
		/// directions, with the newest entry at index 0; created lazily by WrapTextCache.
		/// </summary>
		private static System.Collections.Hashtable m_WrapTextCache = null;

		#endregion

		#region Properties
		private static System.Collections.Hashtable WrapTextCache
		{
			get
			{
				if (m_WrapTextCache == null)
				{
					m_WrapTextCache = new Hashtable();
				}
				return m_WrapTextCache;
			}
		}
		#endregion

		#region Methods

		public static void ClearCache()
		{
			if (m_WrapTextCache != null)
			{
				m_WrapTextCache.Clear();
			}
			// Set to null so the WrapTextCache property builds a new table on next use.
			m_WrapTextCache = null;
		}

		private static object GetHashKey(string text)
		{
			// Maps null to the empty string so the Hashtable gets a non-null key.
			text = text ?? string.Empty;
			return text;
			
		}

		/// <summary>
		/// Returns null only for a null Graphics. The font passed in is rescaled when
		/// scaleFactor.Height is not 1. The result is kept in the cache and returned as is on later
		/// calls with the same text, width, font and direction, so callers must not change it.
		/// </summary>
		public static WrapTextData WrapText(Graphics gr, string text, Font font, int maxWidth, bool rtl, SizeF? scaleFactor)
		{
			if (gr == null)
				return null;

			#region Search Cache

			object hashKey = GetHashKey(text);
			WrapTextData[] cachedTexts = WrapTextCache[hashKey] as WrapTextData[];
			bool fontCreated = false;
			Font sFont = font;

			try
			{

				if (scaleFactor != null && scaleFactor != null)
				{
					if (scaleFactor.Value.Height != 1)
					{
						// The new size is the font size × Height / 96; for example, 9 pt with
						// Height 192 becomes 18 pt. The font is disposed in the finally block
						// unless it ends up in the cache.
						sFont = new Font(font.Name, (font.Size * scaleFactor.Value.Height / 96), font.Style);
						fontCreated = true;
					}
				}


				// The key is the text itself, so matching the length, width, font and direction
				// identifies an equal earlier result.
				if (cachedTexts != null)
					for (int i = cachedTexts.Length - 1; i >= 0; i--)
						if (cachedTexts[i].TextLength == text.Length && cachedTexts[i].MaxWidth == maxWidth && cachedTexts[i].Font.Equals(sFont) && cachedTexts[i].RightToLeft == rtl)
							return cachedTexts[i];	// found in cache, so do not have to count it again

				#endregion Search Cache


				// count text rendering
				WrapTextData wtext = new WrapTextData(text.Length, sFont, maxWidth, rtl);
				Size size = MeasureString(gr, text, sFont);
				float textWidth = size.Width;

				// The whole text fits within maxWidth, so the only splits are at explicit
				// newlines.
				if (textWidth <= maxWidth)
				{ // one line text
					if (text.IndexOf('\n') == -1)
					{
						wtext.Width = (int)System.Math.Ceiling(textWidth);
						// An empty string can measure 0 high; "X" gives the line a real height.
						if (size.Height == 0)
							size = MeasureString(gr, "X", sFont);
						wtext.Height = size.Height;
						wtext.LineHeight = wtext.Height;
						wtext.Lines = new DrawLineData[] { new DrawLineData(0, text.Length, (int)System.Math.Ceiling(textWidth)) };
					}
					else
					{
						int textLength = text.Length;
						int endIndex = 0, startIndex = 0, length = 0;
						int lineHeight = MeasureString(gr, "X", sFont).Height;
						List<DrawLineData> lines = new List<DrawLineData>();
						do
						{
							endIndex = text.IndexOf('\n', startIndex);
							length = endIndex == -1 ? textLength - startIndex : endIndex - startIndex;
							// For "ab\r\ncd" the first '\n' is at 3, so the length is 3, and the
							// trailing '\r' trims it to "ab".
							if (length > 0 && text[startIndex + length - 1] == '\r')
								length--;
							string line = text.Substring(startIndex, length);
							size = MeasureString(gr, line, sFont);
							int width = size.Width;
							lines.Add(new DrawLineData(startIndex, length, width));
							wtext.Width = width > wtext.Width ? width : wtext.Width;

							startIndex = endIndex + 1;
							if (startIndex >= textLength)
							{
								// Text ending in a newline gets an empty final line at textLength,
								// so the caret row after the break is counted in Height.
								lines.Add(new DrawLineData(textLength, 0, 0));
								break;
							}
							// A '\r' directly after '\n' is skipped as part of a "\n\r" pair. It
							// is kept when the character two back is also '\r', as in "\r\n\r\n",
							// where it starts the next "\r\n" line.
							if (text[startIndex] == '\r')
							{
								if (startIndex - 2 < 0 || text[startIndex - 2] != '\r')
								{
									startIndex++;
									if (startIndex >= textLength)
									{
										lines.Add(new DrawLineData(textLength, 0, 0));
										break;
									}
								}
							}
						} while (endIndex > -1);

						wtext.Lines = lines.ToArray();
						// All lines share one height, taken from measuring "X".
						wtext.Height = lineHeight * wtext.Lines.Length;
						wtext.LineHeight = lineHeight;
					}
				}
				else
				{
					// The text is wider than maxWidth. It is first split into hard lines at
					// newlines, using the same '\r' handling as above, and each line wider than
					// maxWidth is then wrapped.
					int textLength = text.Length;
					int endIndex = 0, startIndex = 0, length = textLength;
					int lineHeight = 0;
					List<DrawLineData> lines = new List<DrawLineData>();
					if ((endIndex = text.IndexOf('\n', startIndex)) == -1)
					{ // only one line
						lineHeight = size.Height;
						lines.Add(new DrawLineData(0, textLength, size.Width));
					}
					else
					{
						while (endIndex > -1)
						{
							length = endIndex - startIndex;
							if (length > 0 && text[startIndex + length - 1] == '\r')
								length--;
							string line = text.Substring(startIndex, length);
							size = MeasureString(gr, line, sFont);
							// The line height is the tallest measured hard line.
							lineHeight = System.Math.Max(lineHeight, size.Height);
							lines.Add(new DrawLineData(startIndex, length, size.Width));

							startIndex = endIndex + 1;
							if (startIndex >= textLength)
							{
								lines.Add(new DrawLineData(textLength, 0, 0));
								break;
							}
							if (text[startIndex] == '\r')
							{
								if (startIndex - 2 < 0 || text[startIndex - 2] != '\r')
								{
									startIndex++;
									if (startIndex >= textLength)
									{
										lines.Add(new DrawLineData(textLength, 0, 0));
										break;
									}
								}
							}
							endIndex = text.IndexOf('\n', startIndex);
						}
						// Picks up the text after the last newline, which the loop does not add.
						if (startIndex < textLength)
						{
							length = textLength - startIndex;
							string line = text.Substring(startIndex, length);
							size = MeasureString(gr, line, sFont);
							lineHeight = System.Math.Max(lineHeight, size.Height);
							lines.Add(new DrawLineData(startIndex, length, size.Width));
						}
					}

					// Wrapping pass: an overlong line has a fitting piece cut off and added to
					// newLines, the remainder is written back into the same DrawLineData, and i--
					// processes that remainder again.
					List<DrawLineData> newLines = new List<DrawLineData>(2 * lines.Count);
					int linesCount = lines.Count;
					for (int i = 0; i < linesCount; i++)
					{
						DrawLineData line = lines[i];
						int lineWidth = line.Width;
						if (lineWidth <= maxWidth)
						{ // whole line fits in maxWidth
							newLines.Add(line);
							wtext.Width = (lineWidth > wtext.Width ? lineWidth : wtext.Width);
						}
						else 
						{ // line has to be wrapped
							int lineLength = line.Length;
							// A proportional guess at how many characters fit. The integer
							// division runs before Ceiling, so for example 40 chars × 100 px / 250
							// px gives 16. Any result that would be below 1 gives 0.
							int rangeLength = (int)System.Math.Ceiling((double)((lineLength * maxWidth) / lineWidth));
							// Even one character is too wide for the guess, so the first character
							// gets a line of its own and the rest is re-measured and processed
							// again.
							if (rangeLength < 1)
							{ // if one character width is greater than maxWidth => save this character to one line anyway
								size = MeasureString(gr, text.Substring(line.Index, 1), sFont);
								int charWidth = size.Width;
								newLines.Add(new DrawLineData(line.Index, 1, charWidth));
								wtext.Width = (charWidth > wtext.Width ? charWidth : wtext.Width);
								if (lineLength > 1)
								{
									line.Index++;
									line.Length--;
									size = MeasureString(gr, text.Substring(line.Index, line.Length), sFont);
									line.Width = size.Width;
									i--; // count new line computing again
								}
							}
							else
							{ // find best range for one line
								// LTR takes the range from the start of the line, RTL from its
								// end; for example, Index 10, Length 40 and range 16 start RTL at
								// 34.
								int startRange = (!rtl ? line.Index : lineLength + line.Index - rangeLength);
								size = MeasureString(gr, text.Substring(startRange, rangeLength), sFont);
								float rangeWidth = size.Width;
								// The guess is too wide, so the range shrinks one character at a
								// time (RTL by moving its start right) until it fits or is one
								// character long.
								if (rangeWidth > maxWidth)
								{
									while (rangeLength > 1)
									{
										rangeLength--;
										if (rtl)
										{
											startRange++;
										}
										size = MeasureString(gr, text.Substring(startRange, rangeLength), sFont);
										rangeWidth = size.Width;
										if (rangeWidth <= maxWidth) 
											break;
									}
								}
								else
								{
									// The guess fits, so the range grows while one more character
									// still fits, stopping one short of the whole line; RTL grows
									// leftward.
									while (rangeLength < lineLength - 1)
									{
										size = MeasureString(gr, text.Substring(startRange - (rtl ? 1 : 0), rangeLength + 1), sFont);
										if (size.Width > maxWidth)
										{
											break;
										}
										else
										{
											rangeLength++;
											if (rtl)
											{
												startRange--;
											}
											rangeWidth = size.Width;
										}
									}
								}

								// be smart a do not break a word if it is possible...
								int separatorIndex = startRange + (!rtl ? rangeLength : 0); // char index after wrapping - move cut
								// In LTR a whitespace right at the cut is stepped over, so the
								// next line does not begin with it.
								if (char.IsWhiteSpace(text[separatorIndex]))
								{
									if (!rtl)
										separatorIndex++; // remove the whitespace otherwise dont cut it
								}
								else
								{
									int lastSpaceInRange = 0;
									// Searches the range for the last space or tab (LTR, scanning
									// backward) or the first one (RTL, scanning forward), to break
									// between words.
									if (!rtl)
										lastSpaceInRange = text.LastIndexOfAny(new char[] { ' ', '\t' }, separatorIndex - 1, rangeLength - 1);
									else
										lastSpaceInRange = text.IndexOfAny(new char[] { ' ', '\t' }, separatorIndex, rangeLength);
									// A hit at index 0 is treated the same as no hit, so the cut
									// stays mid-word.
									if (lastSpaceInRange > 0)
									{
										separatorIndex = lastSpaceInRange + (rtl ? 0 : 1);
									}
								}

								// A separator at or past the line end means nothing is left over,
								// so the whole line is kept as one piece.
								if (separatorIndex < line.Index + lineLength)
								{
									int newLineLength = (!rtl ? separatorIndex - startRange : line.Index + lineLength - separatorIndex);
									// Capped because stepping over whitespace can make the
									// separator one past the range.
									if (newLineLength > rangeLength)
										newLineLength = rangeLength;
									size = MeasureString(gr, text.Substring(!rtl ? startRange : separatorIndex, newLineLength), sFont);
									float newLineWidth = size.Width;
									DrawLineData newLine = new DrawLineData(!rtl ? startRange : separatorIndex, newLineLength, (int)System.Math.Ceiling(newLineWidth), true);
									newLine.CutLength = rangeLength;
									newLines.Add(newLine);
									wtext.Width = (newLine.Width > wtext.Width ? newLine.Width : wtext.Width);
									// Remainder: LTR keeps the text from the separator to the end;
									// RTL keeps Index and shrinks the length to separatorIndex −
									// Index.
									line.Index = !rtl ? separatorIndex : line.Index;
									lineLength += (!rtl ? startRange - separatorIndex : -line.Index - lineLength + separatorIndex);
									line.Length = lineLength;
									size = MeasureString(gr, text.Substring(line.Index, lineLength), sFont);
									line.Width = size.Width;
									// Processes the shortened remainder again in the next
									// iteration.
									i--;
								}
								else
								{
									newLines.Add(line);
									wtext.Width = (line.Width > wtext.Width ? line.Width : wtext.Width);
								}
							}
						}
					}
					wtext.Lines = newLines.ToArray();
					// Every line, including wrapped pieces, uses the tallest hard-line height.
					wtext.Height = lineHeight * wtext.Lines.Length;
					wtext.LineHeight = lineHeight;
				}

				// add result to cache
				if (cachedTexts == null)
				{
					// New results go in front of the older ones for the same text.
					cachedTexts = new WrapTextData[] { wtext }; // first item
				}
				else
				{
					WrapTextData[] newCachedTexts = new WrapTextData[cachedTexts.Length + 1];
					newCachedTexts[0] = wtext;
					cachedTexts.CopyTo(newCachedTexts, 1);
					cachedTexts = newCachedTexts;
				}
				// No per-entry eviction: reaching the capacity drops every cached text.
				if (WrapTextCache.Count >= CacheCapacity)
				{
					WrapTextCache.Clear();
				}
				WrapTextCache[hashKey] = cachedTexts;
				// The cached WrapTextData references sFont, so the finally block must not dispose
				// it.
				fontCreated = false; // the cached data keeps using the font
				return wtext;
			}
			finally
			{
				if (fontCreated)
				{
					sFont.Dispose();
				}
				sFont = null;
			}
		}

		/// <summary>
		/// Measures the string size in whole pixels.
		/// </summary>
		public static Size MeasureString(Graphics gr, string text, Font font)
		{
			SizeF size = SizeF.Empty;
			if (Environment.OSVersion.Platform==PlatformID.WinCE)
			{//.NET CF 1.0
				size = gr.MeasureString(text,font);
			}
			else
			{
				Type textRendererType = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextRenderer");
				Type textFormatFlagsType = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextFormatFlags");
				Type deviceContextInterface = typeof(Color).Assembly.GetType("System.Drawing.IDeviceContext");
				if (textRendererType != null && textFormatFlagsType != null && deviceContextInterface != null)
				{//.NET CF 2.0
					object NoPadding = Enum.Parse(textFormatFlagsType, "NoPadding", true);
					if (NoPadding == null) NoPadding = 0x10000000; //NoPadding

					MethodInfo measureMethod = textRendererType.GetMethod("MeasureText",
						new Type[] { deviceContextInterface, typeof(String), typeof(Font),
						typeof(Size), textFormatFlagsType });
					if (measureMethod != null)
					{
						Size resultSize = (Size)measureMethod.Invoke(null, new object[]{gr, text, font,
						Size.Empty, NoPadding});
						return resultSize;
					}
				}
				size = gr.MeasureString(text, font); 

			}
			return new Size((int)System.Math.Ceiling(size.Width), (int)System.Math.Ceiling(size.Height));
		}

		/// <summary>
		/// Draws the text into layoutRectangle and returns false when it does not fully fit: lines
		/// were cut off vertically, or a NoWrap line is wider than the rectangle. ellipsisArea
		/// receives the area around a drawn "..." and stays empty otherwise.
		/// </summary>
		public static bool DrawAlignedString(
			Graphics gr,
			string text,
			int selectionStart,
			int selectionLength,
			Font textFont,
			SolidBrush brush,
			SolidBrush selectedBrush,
			SolidBrush selectedBackBrush,
			Rectangle layoutRectangle,
			Alignment alignment,
			DrawStringOptions options,
			SizeF? scaleFactor,
			Point scrollOffset,
			out Rectangle ellipsisArea)
		{
			ellipsisArea = Rectangle.Empty;
			int maxWidth, maxHeight;

			// Nothing to draw counts as success; this also sets maxWidth and maxHeight.
			if (string.IsNullOrEmpty(text) || (maxWidth = layoutRectangle.Width) < 1 || (maxHeight = layoutRectangle.Height) < 1)
				return true;

			bool rtl = ((options & DrawStringOptions.RightToLeft) == DrawStringOptions.RightToLeft);
			bool useEllipsis = ((options & DrawStringOptions.DrawEllipsis) == DrawStringOptions.DrawEllipsis);
			bool wordWrap = !((options & DrawStringOptions.NoWrap) == DrawStringOptions.NoWrap);
			bool useClipping = !((options & DrawStringOptions.NoClip) == DrawStringOptions.NoClip);

			int selStart = selectionStart;
			int selLength = selectionLength;
			SolidBrush selBrush = selectedBrush;
			SolidBrush selBackBrush = selectedBackBrush;

			bool success = true;
			bool fontCreated = false;

			Font sFont = textFont;
			SizeF size = new SizeF(1f, 1f);

			Region oldClip = gr.Clip;
			Region clip = null;
			StringFormat sf = null;

			try
			{
				if (useClipping)
				{
					// The clip is the layout rectangle intersected with the existing clip, and it
					// is restored in the finally block.
					clip = new Region(layoutRectangle);
					clip.Intersect(oldClip);
					gr.Clip = clip;
				}

				if (scaleFactor != null && scaleFactor != null)
				{
					if (scaleFactor.Value.Height != 1)
					{
						sFont = new Font(sFont.Name, (sFont.Size * scaleFactor.Value.Height / 96), sFont.Style);
						fontCreated = true;
					}
				}

				// The font is already scaled here, so a (1, 1) scale factor is passed to keep
				// WrapText from scaling it again. NoWrap passes int.MaxValue so only newlines
				// split lines.
				WrapTextData textData = WrapText(gr, text, sFont, wordWrap ? layoutRectangle.Width : int.MaxValue, rtl, size);
				if (textData == null)
					return true;
				// If the returned data holds this very font object, ownership passes to the cache;
				// a cache hit holding an equal but different font leaves sFont to be disposed
				// here.
				if (textData.Font == sFont)
					fontCreated = false; // the cached data keeps using the font

				int linesCount = textData.Lines.Length;
				int lineHeight = textData.LineHeight;

				int linesEnd = 0;
				if (maxHeight < textData.Height)
				{
					// Counts the whole lines that fit and adds one for a partly visible line; for
					// example, a height of 50 with 16-px lines gives 3, and since 48 < 50 it
					// becomes 4.
					linesCount = maxHeight / lineHeight;
					if (linesCount < 1)
					{
						linesCount = 1;
						success = false;
					}
					success &= !(textData.Lines.Length > linesCount);
					if (linesCount * lineHeight < maxHeight)
						linesCount++;
				}

				if (!wordWrap)
				{ // no word wrapping
					if (textData.Width > layoutRectangle.Width)
						success = false;
				}

				// calculate start position
				int currentX = layoutRectangle.X + scrollOffset.X;
				int currentY = layoutRectangle.Y + scrollOffset.Y;
				int alignOffset = 0;

				if (scrollOffset.Y < 0)
				{
					// A negative scroll skips whole lines. For example, -40 with 16-px lines skips
					// 2, moves currentY down by 32 (net -8) and raises linesCount by 3 for the
					// partial line.
					int skippedLines = (-scrollOffset.Y) / lineHeight;
					currentY += skippedLines * lineHeight;
					linesEnd += skippedLines;
					linesCount += skippedLines + (((-scrollOffset.Y) % lineHeight == 0) ? 0 : 1);
				}

				if (linesCount > textData.Lines.Length)
					linesCount = textData.Lines.Length;

				int maxY = layoutRectangle.Bottom;
				int selEnd = -1;

				VerticalAlignment vAlign = VerticalAlignment.Top;
				// Right alignments set Bottom, and center alignments set Bottom | Middle. Each
				// line is then offset by the full free width or half of it. All other alignments
				// draw from the left edge.
				switch (alignment)
				{
					case Renvaren.Drawing.Alignment.BottomRight:
					case Renvaren.Drawing.Alignment.TopRight:
					case Renvaren.Drawing.Alignment.MiddleRight:
						vAlign = VerticalAlignment.Bottom;
						break;
					case Renvaren.Drawing.Alignment.BottomCenter:
					case Renvaren.Drawing.Alignment.TopCenter:
					case Renvaren.Drawing.Alignment.MiddleCenter:
						vAlign = VerticalAlignment.Bottom | VerticalAlignment.Middle;
						break;
					default:
						vAlign = VerticalAlignment.Top;
						break;
				}
				sf = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
				for (; linesEnd < linesCount; linesEnd++)
				{
					DrawLineData line = textData.Lines[linesEnd];
					int ellipsisWidth = 0;
					string curLine;
					int curLen;
					int curWidth;

					// When the text does not fit, the last drawn line gets the ellipsis treatment.
					if (!success && linesEnd == linesCount - 1)
					{
						curLen = line.Length;
						curLine = text.Substring(line.Index, curLen);
						curWidth = (curLen == line.Length) ? line.Width : maxWidth;
					
						if (useEllipsis && (wordWrap || line.Width > layoutRectangle.Width))
						{
							Size ellpsiSize = MeasureString(gr, "...", sFont);
							ellipsisWidth = ellpsiSize.Width;
							int availibleWidth = maxWidth - ellipsisWidth;
							Size sz = MeasureString(gr, curLine, sFont);
							curWidth = sz.Width;

							// Drops characters from the end until the text is narrower than the
							// width left after "...".
							while (curLine.Length > 0 && curWidth >= availibleWidth)
							{
								curLine = curLine.Remove(curLine.Length - 1, 1);
								curWidth = MeasureString(gr, curLine, sFont).Width;
							}

							int offset = 0;
							// ellipsisArea width: LTR, the span from the trimmed text to the right
							// edge; RTL, the ellipsis width. Alignment shifts it by the offset.
							int availibleRectWidth = rtl ? ellipsisWidth : maxWidth - curWidth;

							if ((vAlign & VerticalAlignment.Bottom) == VerticalAlignment.Bottom)
							{
								offset = maxWidth - (curWidth + ellipsisWidth);
								if (vAlign == (VerticalAlignment.Bottom | VerticalAlignment.Middle))
									offset /= 2;

								availibleRectWidth += rtl ? offset : -offset;
							}

							// LTR places "..." after the text; RTL places it at the line start,
							// and the text is pushed right by ellipsisWidth below.
							int ellipsisX = currentX + offset + (rtl ? 0 : curWidth);

							DrawString(gr, "...", sFont, brush, new Rectangle(ellipsisX, currentY, ellipsisWidth, lineHeight), sf);
							ellipsisArea = new Rectangle(rtl ? ellipsisX : currentX, currentY, availibleRectWidth, lineHeight);
							curWidth += ellipsisWidth;
						}

					}
					else
					{
						curLine = text.Substring(line.Index, line.Length);
						curWidth = line.Width;
					}

					if ((vAlign & VerticalAlignment.Bottom) == VerticalAlignment.Bottom)
					{
						// The free width for right alignment; centered text halves it.
						alignOffset = maxWidth - curWidth;
						if (vAlign == (VerticalAlignment.Bottom | VerticalAlignment.Middle))
							alignOffset /= 2;
					}

					if (rtl)
						alignOffset += ellipsisWidth;

					if (selStart >= 0)
					{
						// Example: selection 5 + 3 on a line with Index 2 and 10 characters gives
						// curLen 3, so characters 0–2 are drawn normally, 3–5 on the selection
						// background, and 6–9 normally.
						int selRightEnd = selStart + selLength;
						int selLeftEnd = line.Index;
						selEnd = selLeftEnd;

						if (selRightEnd > selLeftEnd && selStart < selEnd + curLine.Length)
						{
							curLen = selStart - selEnd;
							string part;
							Size sz;
							int selPixelEnd;

							if (curLen > 0)
							{//start is on the line
								part = curLine.Substring(0, curLen);
								DrawString(gr, part, sFont, brush, new Rectangle(currentX + alignOffset, currentY, curWidth, lineHeight), sf);
								sz = MeasureString(gr, part, sFont);
								selPixelEnd = sz.Width;

								if (curLen + selLength < curLine.Length)
								{//whole selection is on the line
									part = curLine.Substring(curLen, selLength);
									sz = MeasureString(gr, part, sFont);
									int selPixelWidth = sz.Width;
									gr.FillRectangle(selBackBrush, currentX + alignOffset + selPixelEnd, currentY, selPixelWidth, lineHeight);
									DrawString(gr, part, sFont, selBrush, new Rectangle(currentX + alignOffset + selPixelEnd, currentY, curWidth - selPixelEnd, lineHeight), sf);
									selPixelEnd += selPixelWidth;

									part = curLine.Substring(curLen + selLength, curLine.Length - (curLen + selLength));
									DrawString(gr, part, sFont, brush, new Rectangle(currentX + alignOffset + selPixelEnd, currentY, curWidth - selPixelEnd, lineHeight), sf);
								}
								else
								{//selection continues to the end of the line
									// The selection runs past this line, so everything from its
									// start to the line end is highlighted.
									part = curLine.Substring(curLen, selEnd + curLine.Length - selStart);
									gr.FillRectangle(selBackBrush, currentX + alignOffset + selPixelEnd, currentY, curWidth - selPixelEnd, lineHeight);
									DrawString(gr, part, sFont, selBrush, new Rectangle(currentX + alignOffset + selPixelEnd, currentY, curWidth - selPixelEnd, lineHeight), sf);
								}
							}
							else
							{//start is before the line
								if (curLen + selLength < curLine.Length)
								{
									part = curLine.Substring(0, curLen + selLength);
								}
								else
								{
									part = curLine;
								}
								sz = MeasureString(gr, part, sFont);
								selPixelEnd = sz.Width;
								gr.FillRectangle(selBackBrush, currentX + alignOffset, currentY, selPixelEnd, lineHeight);
								DrawString(gr, part, sFont, selBrush,
									new Rectangle(currentX + alignOffset, currentY, curWidth, lineHeight), sf);
								if (curLen + selLength < curLine.Length)
								{
									part = curLine.Substring(selLength + curLen, curLine.Length - (selLength + curLen));
									DrawString(gr, part, sFont, brush, new Rectangle(currentX + alignOffset + selPixelEnd, currentY, curWidth - selPixelEnd, lineHeight), sf);
								}
							}
						}
						else
						{
							DrawString(gr, curLine, sFont, brush,
								new Rectangle(currentX + alignOffset, currentY, curWidth, lineHeight), sf);
						}
					}
					else
					{
						DrawString(gr, curLine, sFont, brush, new Rectangle(currentX + alignOffset, currentY, curWidth, lineHeight), sf);
					}
					// Stops once the next line would start below the layout rectangle.
					currentY += lineHeight;
					line = null;
					if (currentY > maxY)
						break;
				}
				textData = null;
				return success;
			}
			finally
			{
				if (fontCreated)
				{
					sFont.Dispose();
				}
				sFont = null;
				if (clip != null)
				{
					// The clip is restored before the temporary region is disposed.
					gr.Clip = oldClip;
					clip.Dispose();
					clip = null;
				}
				oldClip.Dispose();
				if (sf != null)
					sf.Dispose();
			}
		}

		//Graphics.DrawString is not transparent.
		public static void DrawString(Graphics gr, string text, Font font, SolidBrush brush, Rectangle rect, StringFormat sf)
		{
			if (Environment.OSVersion.Platform != PlatformID.WinCE) 
			{//.NET CF 2.0 has no transparent flag
				Type textRendererType = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextRenderer");
				Type textFormatFlagsType = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextFormatFlags");
				Type deviceContextInterface = typeof(Color).Assembly.GetType("System.Drawing.IDeviceContext");
				if (textRendererType != null && textFormatFlagsType != null && deviceContextInterface != null)
				{
					//Apply transaparency and no wrapping.
					object NoPadding = Enum.Parse(textFormatFlagsType, "NoPadding", true);
					if (NoPadding == null) NoPadding = 0x10000000; //NoPadding
					object PreserveGraphicsClipping = Enum.Parse(textFormatFlagsType, "PreserveGraphicsClipping", true);
					if (PreserveGraphicsClipping == null) PreserveGraphicsClipping = 0x01000000; //PreserveGraphicsClipping

					MethodInfo drawMethod = textRendererType.GetMethod("DrawText",
						new Type[] { deviceContextInterface, typeof(String), typeof(Font),
						typeof(Point), typeof(Color), textFormatFlagsType });
					if (drawMethod != null)
					{
						drawMethod.Invoke(null,
							new object[] { gr, text, font, new Point(rect.X, rect.Y),
									brush.Color, (int)NoPadding | (int)PreserveGraphicsClipping });
						return;
					}
				}
			}
			if (sf == null) 
				sf = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
			gr.DrawString(text, font, brush, rect, sf);
		}

		#endregion
	}
}
