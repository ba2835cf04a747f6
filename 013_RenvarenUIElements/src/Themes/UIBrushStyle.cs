/*
 * Turns a list of style name/value entries into settings on one owned UIBrush, decoding lazily.
 * Reading Brush decodes only the entries added since the last read, tracked by m_lastDecodedIndex,
 * and any unmatched name sets m_bHasUnknownStyles. Dispose releases the brush and drops the
 * reference.
 */
using System;
using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Specifies brush style.
	/// </summary>
	public class UIBrushStyle : UIBaseStyle
	{
		private UIBrush m_brush = new UIBrush();

		/// <exclude/>
		public override void Dispose()
		{
			if(this.m_brush != null){
				this.m_brush.Dispose();
				this.m_brush = null;
			}
		}
		/// <summary>
		/// Brush object.
		/// </summary>
		public UIBrush Brush{ 
			get{ 
				// Decoding runs only when new entries have been appended; otherwise the already
				// decoded brush is returned unchanged.
				if(this.m_lastDecodedIndex < this.m_styleValues.Count){
					DecodeBrushStyle();
				}
				return this.m_brush;
			}
		}

		private void DecodeBrushStyle(){
			// Starts at the last decoded index so earlier entries are not applied twice; with 3
			// decoded and 5 present, only indexes 3 and 4 are read.
			for(int i = this.m_lastDecodedIndex; i < this.m_styleValues.Count; i++){
				StyleValue cssStyle = (StyleValue) this.m_styleValues[i];
				switch(cssStyle.Name){
					case "BackColor":
						this.m_brush.BackColor = (Color) cssStyle.Value;
						cssStyle.KnownProperty = true;
						break;
					case "BorderThickness":
						this.m_brush.BorderThickness = UIBaseStyle.DPIScaleX((int) cssStyle.Value);
						cssStyle.KnownProperty = true;
						break;
					case "BorderColor":
						this.m_brush.BorderColor = (Color) cssStyle.Value;
						cssStyle.KnownProperty = true;
						break;
					case "Gradient":
						this.m_brush.Gradient = cssStyle.Value as GradientColor;
						cssStyle.KnownProperty = true;
						break;
					case "Image":
						// A value that is not an Image leaves the brush image unchanged, yet the
						// entry still counts as known.
						if(cssStyle.Value is Image){
							this.m_brush.Image = cssStyle.Value as Image;
						}
						cssStyle.KnownProperty = true;
						break;
					case "ImageProperties":
						this.m_brush.ImageBrushProperties = (ImageBrushProperties) cssStyle.Value;
						cssStyle.KnownProperty = true;
						break;
					case "ImageLayout":
						this.m_brush.ImageLayout = (ImageLayout) cssStyle.Value;
						cssStyle.KnownProperty = true;
						break;
					case "RoundedCornerRadius":
						this.m_brush.RoundedCornerRadius = UIBaseStyle.DPIScaleX((int) cssStyle.Value);
						cssStyle.KnownProperty = true;
						break;
					case "RoundedCornerStyles":
						this.m_brush.RoundedCornerStyles = (RoundedCornerStyles) cssStyle.Value;
						cssStyle.KnownProperty = true;
						break;
				}

				// An entry that matched no case above and is not already flagged known marks this
				// style as having unknown entries.
				if(!cssStyle.KnownProperty){
					this.m_bHasUnknownStyles = true;
				}
			}
			// Records progress so the next read of Brush resumes after these entries.
			this.m_lastDecodedIndex = this.m_styleValues.Count;
		}
	}
}
