/*
 * Lays text out into lines and draws them inside a rectangle, with alignment, clipping, an
 * ellipsis on the last visible line and a highlighted selection. WrapText measures the text and
 * splits it into DrawLineData slices. It splits first at newlines, then at word boundaries where a
 * paragraph is wider than the limit. It keeps results in WrapTextCache, keyed by the text.
 * DrawAlignedString scales the font, calls WrapText, decides how many lines fit, positions them
 * and passes each piece to a drawing delegate (DrawTextLineDefault unless one is supplied).
 * Measuring and default drawing look up the StringFormat overloads of Graphics by reflection once,
 * cache the result in static fields, and fall back to the plain overloads when the lookup fails or
 * the platform is WinCE.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;

using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;

namespace Renvaren.Drawing.Imaging
{
	/// <exclude/>
	/// <summary>
	/// Summary description for DrawTextHelper.
	/// </summary>
	internal static class DrawTextHelper
	{
		#region measurement methods

		/// <summary>
		/// One slice of the text: Index and Length are character positions in the full string,
		/// Width is pixels. While a paragraph is being wrapped, the same instance is changed in
		/// place to describe the part not yet placed on a line.
		/// </summary>
		public class DrawLineData
		{
			/// <summary>
			/// CutLength starts equal to the character length; only lines produced by word wrapping
			/// get a different value (the fitted count before backing up to a space).
			/// </summary>
			public DrawLineData(int index, int length, int width)
			{
				Index = index;
				Length = length;
				Width = width;
				CutLength = length;
			}

			/// <summary>
			/// Index in original text.
			/// </summary>
			public int Index;
			/// <summary>
			/// Number of text characters in this line.
			/// </summary>
			public int Length;
			/// <summary>
			/// Length of the line in pixels.
			/// </summary>
			public int Width;
			/// <summary>
			/// Length of the line in pixels before cutting, used for calculation of text alignment.
			/// </summary>
			public int CutLength;
		}

		internal enum VerticalAlignment { Top, Bottom, Middle };

		/// <summary>
		/// Result of WrapText and also the value stored in the cache: Width is the widest line,
		/// Height the total block height and LineHeight the step between lines.
		/// </summary>
		public class WrapTextData
		{
			public int TextLength;
			public System.Drawing.Font Font;
			public int MaxWidth;
			public int Width;
			public int Height;
			public int LineHeight;
			public DrawLineData[] Lines;
			public bool RightToLeft;

			/// <summary>
			/// The measured fields stay zero and Lines stays null until WrapText fills them in.
			/// </summary>
			public WrapTextData(int textLength, System.Drawing.Font font, int maxWidth, bool rtl)
			{
				TextLength = textLength;
				Font = font;
				RightToLeft = rtl;
				this.Width = 0;
				MaxWidth = maxWidth;
				this.Height = 0;
				LineHeight = 0;
				this.Lines = null;
			}
		}

		/// <summary>
		/// Set after the first lookup, so a lookup that found nothing is not repeated on every
		/// access.
		/// </summary>
		private static bool m_genericTypographicQueried = false;
		private static System.Drawing.StringFormat m_genericTypographic = null;
		private static StringFormat GenericTypographic
		{
			get
			{
				if (m_genericTypographic == null && !DrawTextHelper.m_genericTypographicQueried)
				{
					PropertyInfo pi = typeof(StringFormat).GetProperty("GenericTypographic", BindingFlags.Public | BindingFlags.Static);
					// Without the static property, a default StringFormat is used instead, so
					// callers always get a non-null format.
					if (pi != null)
						m_genericTypographic = (StringFormat)pi.GetValue(null, null);
					else
						m_genericTypographic = new StringFormat();

					DrawTextHelper.m_genericTypographicQueried = true;
				}
				return m_genericTypographic;
			}
		}

		private static bool m_measureStringQueried = false;
		private static System.Reflection.MethodInfo m_measureString = null;

		/// <summary>
		/// Measures the specified string when drawn with the specified System.Drawing.Font object.
		/// </summary>
		/// <param name="graphics">This System.Drawing.Graphics object.</param>
		/// <param name="text">String to measure.</param>
		/// <param name="font">System.Drawing.Font object that defines the text format of the string.</param>
		public static System.Drawing.Size MeasureString(System.Drawing.Graphics graphics, string text,
				System.Drawing.Font font)
		{
			SizeF sz = System.Drawing.SizeF.Empty;

			// On WinCE the reflection lookup is skipped and only the two-argument overload is
			// used.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				sz = graphics.MeasureString(text, font);
			}
			else
			{
				// The overload taking a width and a StringFormat is looked up once; the flag keeps
				// a failed lookup from being retried.
				if (m_measureString == null && !DrawTextHelper.m_measureStringQueried)
				{
					m_measureString = typeof(System.Drawing.Graphics).GetMethod("MeasureString", new Type[]{typeof(string), typeof(System.Drawing.Font), typeof(int), typeof(System.Drawing.StringFormat)});
					DrawTextHelper.m_measureStringQueried = true;
				}

				// Passing width 0 means no layout width is imposed, and the typographic format
				// leaves out the extra padding that the plain overload adds.
				if (m_measureString != null)
					sz = (SizeF)m_measureString.Invoke(graphics, new object[]{text, font, 0, DrawTextHelper.GenericTypographic});
				else
					sz = graphics.MeasureString(text, font);
			}
			// Rounds up so the text never gets less room than it needs, e.g. 12.3 x 15.01 becomes
			// 13 x 16.
			return new Size((int)Math.Ceiling(sz.Width), (int)Math.Ceiling(sz.Height));
		}

		/// <summary>
		/// Splits the text into lines that fit into maxWidth. Results are cached.
		/// </summary>
		/// <param name="gr">Graphics context used for measuring.</param>
		/// <param name="text">The text to wrap.</param>
		/// <param name="font">The font to be used.</param>
		/// <param name="maxWidth">Maximal width of a line in pixels.</param>
		/// <param name="rtl">True for right to left text.</param>
		/// <param name="scaleFactor">Scale factor used to compute text size</param>
		/// <returns>WrapTextData descriptor, or null if no graphics context was given.</returns>
		public static WrapTextData WrapText(Graphics gr, string text, Font font, int maxWidth, bool rtl, SizeF? scaleFactor)
		{
			// With no graphics context nothing can be measured, and callers treat null as "nothing
			// to draw".
			if (gr == null)
				return null;

			// The cache stores an array of layouts per key, so one text can have several layouts
			// for different widths, fonts or directions.
			object key = WrapTextCache.GetHashKey(text);
			WrapTextData[] cached = (WrapTextData[])WrapTextCache.Cache[key];
			bool customFont = false;
			Font wrapFont = font;
			try
			{
				// The size is scaled by the height factor over 96, e.g. a 9 pt font with factor
				// 192 becomes 18 pt; the temporary font is disposed in the finally block.
				if (scaleFactor.HasValue && scaleFactor.Value.Height != 1f)
				{
					wrapFont = new System.Drawing.Font(font.Name, font.Size * scaleFactor.Value.Height / 96f, font.Style);
					customFont = true;
				}

				if (cached != null)
				{
					// Searches from the end of the array back to its start.
					for (int i = cached.Length - 1; i >= 0; i--)
					{
						WrapTextData data = cached[i];
						if (data.TextLength == text.Length && data.MaxWidth == maxWidth && data.Font.Equals(wrapFont) && data.RightToLeft == rtl)
							return data;
					}
				}

				WrapTextData wrap = new WrapTextData(text.Length, wrapFont, maxWidth, rtl);
				Size size = MeasureString(gr, text, wrapFont);
				// Whole text is narrower than the limit, so it only needs splitting at explicit
				// newlines.
				if (size.Width <= maxWidth)
				{
					if (text.IndexOf('\n') == -1)
					{	// single line
						wrap.Width = size.Width;
						wrap.Height = size.Height;
						wrap.LineHeight = wrap.Height;
						wrap.Lines = new DrawLineData[] { new DrawLineData(0, text.Length, size.Width) };
					}
					else
					{	// several lines, each of them fits
						int textLength = text.Length;
						int lineEnd;
						int lineStart = 0;
						// The height of the whole measured block is shared equally, e.g. 48 px
						// over 3 lines gives a line height of 16.
						int totalHeight = size.Height;
						ArrayList lines = new ArrayList();
						do
						{
							lineEnd = text.IndexOf('\n', lineStart);
							int lineLength = lineEnd == -1 ? textLength - lineStart : lineEnd - lineStart;
							// A '\r' just before the '\n' is left out of the line, so CRLF endings
							// are not measured or drawn.
							if (lineLength > 0 && text[lineStart + lineLength - 1] == '\r')
								lineLength--;
							int lineWidth = MeasureString(gr, text.Substring(lineStart, lineLength), wrapFont).Width;
							lines.Add(new DrawLineData(lineStart, lineLength, lineWidth));
							if (lineWidth > wrap.Width)
								wrap.Width = lineWidth;
							lineStart = lineEnd + 1;
							if (lineStart >= textLength)
								break;
							// A '\r' right after the '\n' is skipped too, so LFCR endings also
							// give one break.
							if (text[lineStart] == '\r')
							{
								lineStart++;
								if (lineStart >= textLength)
									break;
							}
						} while (lineEnd > -1);
						wrap.Lines = (DrawLineData[])lines.ToArray(typeof(DrawLineData));
						wrap.Height = totalHeight;
						wrap.LineHeight = totalHeight / wrap.Lines.Length;
					}
				}
				else
				{
					// split into paragraphs first
					int textLength = text.Length;
					int lineStart = 0;
					int lineHeight = 0;
					ArrayList paragraphs = new ArrayList();
					// Slow path: first split into paragraphs at newlines, then wrap each paragraph
					// that is too wide.
					int lineEnd = text.IndexOf('\n', lineStart);
					if (lineEnd == -1)
					{
						lineHeight = size.Height;
						paragraphs.Add(new DrawLineData(0, textLength, size.Width));
					}
					else
					{
						while (lineEnd > -1)
						{
							int lineLength = lineEnd - lineStart;
							if (lineLength > 0 && text[lineStart + lineLength - 1] == '\r')
								lineLength--;
							size = MeasureString(gr, text.Substring(lineStart, lineLength), wrapFont);
							// The line height is the tallest paragraph measurement, so every line
							// gets the same vertical step.
							lineHeight = Math.Max(lineHeight, size.Height);
							paragraphs.Add(new DrawLineData(lineStart, lineLength, size.Width));
							lineStart = lineEnd + 1;
							if (lineStart >= textLength)
								break;
							if (text[lineStart] == '\r')
							{
								lineStart++;
								if (lineStart >= textLength)
									break;
							}
							lineEnd = text.IndexOf('\n', lineStart);
						}
						// Text after the last newline forms the final paragraph; a trailing
						// newline adds no empty paragraph.
						if (lineStart < textLength)
						{
							int lineLength = textLength - lineStart;
							size = MeasureString(gr, text.Substring(lineStart, lineLength), wrapFont);
							lineHeight = Math.Max(lineHeight, size.Height);
							paragraphs.Add(new DrawLineData(lineStart, lineLength, size.Width));
						}
					}

					// then wrap each paragraph
					ArrayList lines = new ArrayList(2 * paragraphs.Count);
					int count = paragraphs.Count;
					for (int i = 0; i < count; i++)
					{
						DrawLineData ld = (DrawLineData)paragraphs[i];
						int width = ld.Width;
						if (width <= maxWidth)
						{
							lines.Add(ld);
							if (width > wrap.Width)
								wrap.Width = width;
						}
						else
						{
							int length = ld.Length;
							// First guess, assuming characters of equal width: 40 chars measuring
							// 400 px with a 150 px limit gives 15 chars.
							int fitLength = length * maxWidth / width;
							// The guess is zero when a single character is wider than the limit;
							// one character is then placed alone so the loop always makes
							// progress.
							if (fitLength < 1)
							{	// not even a single character fits
								int charWidth = MeasureString(gr, text.Substring(ld.Index, 1), wrapFont).Width;
								lines.Add(new DrawLineData(ld.Index, 1, charWidth));
								if (charWidth > wrap.Width)
									wrap.Width = charWidth;
								if (length > 1)
								{
									ld.Index++;
									ld.Length--;
									ld.Width = MeasureString(gr, text.Substring(ld.Index, ld.Length), wrapFont).Width;
									// Stepping i back makes the loop handle the shortened
									// paragraph again on the next pass.
									i--;
								}
							}
							else
							{
								// Right-to-left text takes its first line from the end of the
								// paragraph, so the fitted run is counted back from the paragraph
								// end.
								int start = rtl ? ld.Index + length - fitLength : ld.Index;
								int fitWidth = MeasureString(gr, text.Substring(start, fitLength), wrapFont).Width;
								// The guess was too wide: drop one character at a time (for RTL
								// the start moves right) until it fits or only one character
								// remains.
								if (fitWidth > maxWidth)
								{
									while (fitLength > 1 && fitWidth > maxWidth)
									{
										fitLength--;
										if (rtl)
											start++;
										fitWidth = MeasureString(gr, text.Substring(start, fitLength), wrapFont).Width;
									}
								}
								else
								{
									// The guess fits: add one character at a time (for RTL the
									// start moves left) while the longer run still fits, stopping
									// one short of the full paragraph.
									while (fitLength < length - 1)
									{
										Size nextSize = MeasureString(gr, text.Substring(start - (rtl ? 1 : 0), fitLength + 1), wrapFont);
										if (nextSize.Width > maxWidth)
											break;
										fitLength++;
										if (rtl)
											start--;
									}
								}

								// look for a word boundary
								int breakPos = start + (rtl ? 0 : fitLength);
								// If the break falls on whitespace, a left-to-right line takes
								// that space with it, so the next line does not begin with it.
								if (char.IsWhiteSpace(text[breakPos]))
								{
									if (!rtl)
										breakPos++;
								}
								else
								{
									int spacePos;
									// Otherwise the nearest space or tab inside the fitted run is
									// searched, scanning backwards for LTR and forwards for RTL.
									if (!rtl)
										spacePos = text.LastIndexOfAny(new char[] { ' ', '\t' }, breakPos - 1, fitLength - 1);
									else
										spacePos = text.IndexOfAny(new char[] { ' ', '\t' }, breakPos, fitLength);
									// A space at position 0 is not accepted, so the break stays at
									// the fitted length.
									if (spacePos > 0)
										breakPos = spacePos + (rtl ? 0 : 1);
								}

								// Only break when the break position lies inside the paragraph;
								// otherwise the whole paragraph is kept as one line.
								if (breakPos < ld.Index + length)
								{
									// The character count of the line is capped at the fitted
									// length, so backing up to a space never makes the line longer
									// than what was measured to fit.
									int cutLength = rtl ? ld.Index + length - breakPos : breakPos - start;
									if (cutLength > fitLength)
										cutLength = fitLength;
									int lineIndex = rtl ? breakPos : start;
									int lineWidth = MeasureString(gr, text.Substring(lineIndex, cutLength), wrapFont).Width;
									DrawLineData line = new DrawLineData(lineIndex, cutLength, lineWidth);
									// CutLength keeps the fitted count, which DrawAlignedString
									// uses if this becomes the last visible line cut off with an
									// ellipsis.
									line.CutLength = fitLength;
									lines.Add(line);
									if (line.Width > wrap.Width)
										wrap.Width = line.Width;

									// the rest of the paragraph is processed again
									if (rtl)
										length = breakPos - ld.Index;
									else
									{
										length -= breakPos - start;
										ld.Index = breakPos;
									}
									ld.Length = length;
									ld.Width = MeasureString(gr, text.Substring(ld.Index, length), wrapFont).Width;
									i--;
								}
								else
								{
									// No usable break was found, so the paragraph is added whole,
									// even if wider than the limit.
									lines.Add(ld);
									if (ld.Width > wrap.Width)
										wrap.Width = ld.Width;
								}
							}
						}
					}
					wrap.Lines = (DrawLineData[])lines.ToArray(typeof(DrawLineData));
					// Every line uses the same height, e.g. 4 lines at 16 px give 64.
					wrap.Height = lineHeight * wrap.Lines.Length;
					wrap.LineHeight = lineHeight;
				}

				// The new layout is put at the front of the array for this key.
				if (cached == null)
					cached = new WrapTextData[] { wrap };
				else
				{
					WrapTextData[] newCached = new WrapTextData[cached.Length + 1];
					newCached[0] = wrap;
					cached.CopyTo(newCached, 1);
					cached = newCached;
				}
				// When the cache reaches its capacity, all entries are dropped rather than
				// evicting single ones.
				if (WrapTextCache.Cache.Count >= WrapTextCache.CacheCapacity)
					WrapTextCache.Cache.Clear();
				WrapTextCache.Cache[key] = cached;
				return wrap;
			}
			finally
			{
				// Only a font created here for scaling is disposed; the caller's font is left
				// alone.
				if (customFont)
					wrapFont.Dispose();
				wrapFont = null;
			}
		}

		#endregion

		/// <summary>
		/// Draws a string wrapped by WrapText() into the layout rectangle.
		/// </summary>
		/// <param name="gr">Graphics context to which it should be rendered.</param>
		/// <param name="text">The text itself.</param>
		/// <param name="textFont">The font to be used.</param>
		/// <param name="brush">Brush to use.</param>
		/// <param name="selectedText">Text selection</param>
		/// <param name="selectedBrush">Selected text brush</param>
		/// <param name="selectedBackBrush">Selected text back brush</param>
		/// <param name="layoutRectangle">Area to fill.</param>
		/// <param name="textAlignment">Text alignment flags (TextAlignment values).</param>
		/// <param name="ellipsisArea">Ellipsis area out parameter</param>
		/// <param name="scaleFactor">Scale factor used to compute text size</param>
		/// <param name="options">Text Drawing properties</param>
		/// <param name="compareOptions">CompareOptions same as CompareOptions in CompareInfo.IndexOf</param>
		/// <param name="drawTextLineDelegate">A custom method for text lines drawing.</param>
		public static bool DrawAlignedString(Graphics gr, string text, string selectedText, 
			CompareOptions compareOptions,
			Font textFont, Brush brush, Brush selectedBrush, Brush selectedBackBrush, 
			Rectangle layoutRectangle, Alignment textAlignment, DrawStringOptions options, 
			SizeF? scaleFactor, out Rectangle ellipsisArea, GraphicsEx.DrawTextLine drawTextLineDelegate)
		{
			// The ellipsis rectangle stays empty unless the last line is shortened and ends with
			// "...".
			ellipsisArea = Rectangle.Empty;
			// Empty text or a zero-sized rectangle counts as fully drawn.
			if (string.IsNullOrEmpty(text) || layoutRectangle.Width < 1 || layoutRectangle.Height < 1)
				return true;
			bool rtl = (options & DrawStringOptions.RightToLeft) == DrawStringOptions.RightToLeft;

			bool drawEllipsis = (options & DrawStringOptions.DrawEllipsis) == DrawStringOptions.DrawEllipsis;
			// Wrapping and clipping are on unless their "No" flags are set.
			bool wrapText = (options & DrawStringOptions.NoWrap) != DrawStringOptions.NoWrap;
			bool clipText = ((options & DrawStringOptions.NoClip) != DrawStringOptions.NoClip);
			bool restrictToStart = (options & DrawStringOptions.RestrictSelectedTextToStart) == DrawStringOptions.RestrictSelectedTextToStart;

			System.Windows.Forms.HorizontalAlignment align;
			VerticalAlignment valign;
			switch (textAlignment)
			{
				case Alignment.TopCenter:
					align = System.Windows.Forms.HorizontalAlignment.Center; valign = VerticalAlignment.Top; break;
				case Alignment.MiddleCenter:
					align = System.Windows.Forms.HorizontalAlignment.Center; valign = VerticalAlignment.Middle; break;
				case Alignment.BottomCenter:
					align = System.Windows.Forms.HorizontalAlignment.Center; valign = VerticalAlignment.Bottom; break;
				// Any value not listed is treated as top-left.
				default:
				case Alignment.TopLeft:
					align = System.Windows.Forms.HorizontalAlignment.Left; valign = VerticalAlignment.Top; break;
				case Alignment.MiddleLeft:
					align = System.Windows.Forms.HorizontalAlignment.Left; valign = VerticalAlignment.Middle; break;
				case Alignment.BottomLeft:
					align = System.Windows.Forms.HorizontalAlignment.Left; valign = VerticalAlignment.Bottom; break;
				case Alignment.TopRight:
					align = System.Windows.Forms.HorizontalAlignment.Right; valign = VerticalAlignment.Top; break;
				case Alignment.MiddleRight:
					align = System.Windows.Forms.HorizontalAlignment.Right; valign = VerticalAlignment.Middle; break;
				case Alignment.BottomRight:
					align = System.Windows.Forms.HorizontalAlignment.Right; valign = VerticalAlignment.Bottom; break;
			}

			int startIndex = -1;
			// Selection is located with the invariant culture, so compareOptions such as
			// IgnoreCase apply to the match; -1 means no highlight.
			if (selectedText != null && selectedText != "")
				startIndex = CultureInfo.InvariantCulture.CompareInfo.IndexOf(text, selectedText, compareOptions);

			Brush selectedBack = selectedBackBrush;
			Brush selectedBrush2 = selectedBrush;

			bool doneDrawing = true;
			bool customFont = false;
			Font font = textFont;
			SizeF scaleFactorFont = new SizeF(1f, 1f);
			// The clip in effect on entry is restored in the finally block.
			Region oldRegion = gr.Clip;
			Region inter = null;
			try
			{
				if (clipText)
				{
					// Drawing is limited to the part of the layout rectangle that is inside the
					// existing clip.
					inter = new Region(layoutRectangle);
					inter.Intersect(oldRegion);
					gr.Clip = inter;
				}

				// Same scaling as in WrapText: size times height factor over 96.
				if (scaleFactor.HasValue && scaleFactor.HasValue && scaleFactor.Value.Height != 1f)
				{
					font = new System.Drawing.Font(font.Name, (float)(font.Size * scaleFactor.Value.Height / 96), font.Style);
					customFont = true;
				}

				// An identity scale is passed so WrapText does not scale the already scaled font
				// again; without wrapping the width limit is int.MaxValue, so only newlines break
				// lines.
				WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, wrapText ? layoutRectangle.Width : int.MaxValue, rtl, scaleFactorFont);
				if (wrap == null)
				{
					doneDrawing = true;
					return doneDrawing;
				}

				GraphicsEx.DrawTextLine dt = drawTextLineDelegate != null ? drawTextLineDelegate : new GraphicsEx.DrawTextLine(DrawTextLineDefault);

				int lineCount = wrap.Lines.Length;
				int lineHeight = wrap.LineHeight;
				int height = wrap.Height;
				int lineStartId = 0;
				// When the block is taller than the rectangle only whole lines are kept, e.g. 50
				// px at 16 px per line keeps 3; with 5 wrapped lines doneDrawing becomes false and
				// height becomes 48.
				if (height > layoutRectangle.Height)
				{
					lineCount = layoutRectangle.Height / lineHeight;
					if (lineCount < 1)
					{
						lineCount = 1;
						doneDrawing = false;
					}
					doneDrawing = doneDrawing && wrap.Lines.Length <= lineCount;
					height = lineCount * lineHeight;
				}
                // Without wrapping, a line wider than the rectangle also counts as not fully
                // drawn.
                if (!wrapText && wrap.Width > layoutRectangle.Width)
                    doneDrawing = false;

				int y = layoutRectangle.Y;
				// Bottom moves the block by the spare height and Middle by half of it, e.g. (50 -
				// 48) / 2 = 1 px.
				if (valign != VerticalAlignment.Top)
				{
					int diff = layoutRectangle.Height - height;
					if (valign == VerticalAlignment.Middle) diff /= 2;
					y += diff;
				}
				int x = layoutRectangle.X;
				int diffx = 0;
				// Whole lines above the top edge are skipped, e.g. y = -40 with 16 px lines skips
				// 2 and starts at y = -8.
				if (y < 0)
				{
					int lines = -y / lineHeight;
					y += lines * lineHeight;
					lineStartId += lines;
				}

				int bottomBoundary = layoutRectangle.Bottom;

				int iCutLength = -1, iSelectStart = 0;
				int selectLen = selectedText != null ? selectedText.Length : 0;
				for (int i = lineStartId; i < lineCount; i++)
				{
					DrawLineData ld = wrap.Lines[i];
					int ellipsisWidth = 0;

					string line;
					int lineWidth;
					// The last visible line of text that did not fit is drawn cut, with an
					// ellipsis if requested.
					if (!doneDrawing && i == lineCount - 1)
					{	// end with ...
						int cutLength = ld.CutLength;
						// If the fitted count would run past the end of the text, the line's own
						// length is used.
						if (ld.Index + cutLength > text.Length)
							cutLength = ld.Length;
						line = text.Substring(ld.Index, cutLength);
						lineWidth = (cutLength == ld.Length) ? ld.Width : layoutRectangle.Width;

						if (drawEllipsis && (wrapText || ld.Width > layoutRectangle.Width))
						{
							Size ellipsisSize = MeasureString(gr, "...", font);
							ellipsisWidth = ellipsisSize.Width;
							int fullWidth = layoutRectangle.Width - ellipsisWidth;
							Size lineSize = MeasureString(gr, line, font);
							lineWidth = lineSize.Width;
							// Characters are dropped from the end until the line plus "..." is
							// narrower than the rectangle.
							while (line.Length > 0 && lineWidth >= fullWidth)
							{
								line = line.Remove(line.Length - 1, 1);
								lineWidth = MeasureString(gr, line, font).Width;
							}

							// ellipsisStart becomes the width of ellipsisArea: for LTR the area
							// runs from the ellipsis to the right edge, for RTL from the left edge
							// to the end of the ellipsis.
							int diffDistance = 0, ellipsisStart = rtl ? ellipsisWidth : (layoutRectangle.Width - lineWidth);
							if (align != HorizontalAlignment.Left)
							{
								diffDistance = layoutRectangle.Width - (lineWidth + ellipsisWidth);
								if (align == HorizontalAlignment.Center) diffDistance /= 2;
								ellipsisStart += rtl ? diffDistance : -diffDistance;
							}

							int ellipsisX = x + diffDistance + (rtl ? 0 : lineWidth);
							dt(gr, "...", font, brush, ellipsisX, y, ellipsisWidth, lineHeight, 0);

							ellipsisArea = new Rectangle(rtl ? x : ellipsisX, y, ellipsisStart, lineHeight);
							lineWidth += ellipsisWidth;
						}
					}
					else
					{	// full line
						line = text.Substring(ld.Index, ld.Length);
						lineWidth = ld.Width;
					}
					if (align != HorizontalAlignment.Left)
					{
						diffx = layoutRectangle.Width - lineWidth;
						if (align == HorizontalAlignment.Center) diffx /= 2;
					}
					// For RTL the ellipsis sits on the left, so the text is moved right by its
					// width.
					if (rtl) diffx += ellipsisWidth;

					// A match at position 0 is always highlighted; a later match only when
					// RestrictSelectedTextToStart is not set.
					if ((startIndex > 0 && !restrictToStart) || startIndex == 0)
					{
						int endIndex = startIndex + (iCutLength = selectLen);
						int ldIndex = iSelectStart = ld.Index;
						// Highlighting is needed only when the match range overlaps this line's
						// characters.
						if (endIndex > ldIndex && startIndex < (iSelectStart + line.Length))
						{
							int lstart = startIndex - iSelectStart;
							// Match starts inside the line: the text before it is drawn normally
							// and then measured, to place the highlight after it.
							if (lstart > 0)
							{
								string beforeSelStr = line.Substring(0, lstart);
								dt(gr, beforeSelStr, font, brush, x + diffx, y, lineWidth, lineHeight, ld.Index);
								Size sizeOfNormalStr = MeasureString(gr, beforeSelStr, font);
								int normalStrWidth = sizeOfNormalStr.Width;

								// Match also ends inside the line, so the line is drawn as normal,
								// highlighted and normal pieces.
								if (lstart + iCutLength < line.Length)
								{
									string selectedStr = line.Substring(lstart, iCutLength);
									sizeOfNormalStr = MeasureString(gr, selectedStr, font);
									int selectedStrWidth = sizeOfNormalStr.Width;
									gr.FillRectangle(selectedBack, x + diffx + normalStrWidth, y, selectedStrWidth, lineHeight);
									dt(gr, selectedStr, font, selectedBrush2, x + diffx + normalStrWidth, y, lineWidth - normalStrWidth, lineHeight, ld.Index);
									normalStrWidth += selectedStrWidth;

									string afterSelStr = line.Substring(lstart + iCutLength,
										line.Length - (lstart + iCutLength));
									dt(gr, afterSelStr, font, brush, x + diffx + normalStrWidth, y, lineWidth - normalStrWidth, lineHeight, ld.Index);
								}
								else
								{
									// Match runs past the end of the line, so everything from its
									// start is highlighted.
									string afterSelStr = line.Substring(lstart,
										(iSelectStart + line.Length) - startIndex);
									gr.FillRectangle(selectedBack, x + diffx + normalStrWidth, y, lineWidth - normalStrWidth, lineHeight);
									dt(gr, afterSelStr, font, selectedBrush2, x + diffx + normalStrWidth, y, lineWidth - normalStrWidth, lineHeight, ld.Index);
								}
							}
							else
							{
								// Match began on an earlier line or at the line start, so lstart
								// is zero or negative; e.g. a 5-char match starting 3 chars before
								// the line highlights the first 2 chars.
								string selectedStr;
								if (lstart + iCutLength < line.Length)
									selectedStr = line.Substring(0, lstart + iCutLength);
								else
									selectedStr = line;

								Size sizeOfNormalStr = MeasureString(gr, selectedStr, font);
								int normalStrWidth = sizeOfNormalStr.Width;
								gr.FillRectangle(selectedBack, x + diffx, y, normalStrWidth, lineHeight);
								dt(gr, selectedStr, font, selectedBrush2, x + diffx, y, lineWidth, lineHeight, (int)ld.Index);

								if (lstart + iCutLength < line.Length)
								{
									string afterSelStr = line.Substring((iCutLength + lstart),
										line.Length - (iCutLength + lstart));
									dt(gr, afterSelStr, font, brush, x + diffx + normalStrWidth,
										y, lineWidth - normalStrWidth, lineHeight, ld.Index);
								}
							}
						}
						else
							dt(gr, line, font, brush, x + diffx, y, lineWidth, lineHeight, ld.Index);
					}
					else
						dt(gr, line, font, brush, x + diffx, y, lineWidth, lineHeight, ld.Index);
					// Lines are drawn until y passes the bottom of the rectangle.
					y += lineHeight;
					ld = null;
					if (y > bottomBoundary)
						break;
				}
				wrap = null;
			}
			finally
			{
				if (customFont) 
					font.Dispose();
				font = null;
				if (inter != null)
				{
					gr.Clip = oldRegion;
					inter.Dispose();
				}
				inter = null;
				// The Region returned by gr.Clip on entry is a separate object, so it is disposed
				// here after being restored.
				oldRegion.Dispose();
			}
			return doneDrawing;
		}

		private static bool m_drawStringQueried = false;
		private static System.Reflection.MethodInfo m_drawString = null;

		/// <summary>
		/// The default text line drawing method.
		/// </summary>
		public static void DrawTextLineDefault(Graphics gr, string line, Font font, Brush brush, int x, int y,
			int width, int height, int textIndex)
		{
			// Outside WinCE the StringFormat overload is looked up once and used with the
			// typographic format, matching how MeasureString measured the line.
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				if (m_drawString == null && !DrawTextHelper.m_drawStringQueried)
				{
					m_drawString = typeof(System.Drawing.Graphics).GetMethod("DrawString", new Type[]{typeof(string), typeof(System.Drawing.Font), typeof(System.Drawing.Brush), typeof(float), typeof(float), typeof(System.Drawing.StringFormat)});
					DrawTextHelper.m_drawStringQueried = true;
				}

				if (m_drawString != null)
				{
					m_drawString.Invoke(gr, new object[]{line, font, brush, (float)x, (float)y, DrawTextHelper.GenericTypographic});
					return;
				}
			}
			// Reached on WinCE or when the reflection lookup found nothing.
			gr.DrawString(line, font, brush, (float)x, (float)y);
		}
	}
}
