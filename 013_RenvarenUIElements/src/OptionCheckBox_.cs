using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls;

using Renvaren.UIElements.Templates;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// OptionCheckBox item.
	/// </summary>
	public class OptionCheckBox : OptionLabel
	{
		internal Bitmap[] m_bitmap;

        /// <summary>
        /// Initializes a new instance of OptionCheckBox -button.
        /// </summary>
        public OptionCheckBox() : base((string)null)
        {
            m_bitmap = UIThemeManager.CurrentTheme.CheckBoxBitmaps;
        }

		/// <summary>
        /// Initializes a new instance of OptionCheckBox -button.
        /// </summary>
        /// <param name="title">Title string</param>
		public OptionCheckBox(string title) : base(title)
		{
            m_bitmap = UIThemeManager.CurrentTheme.CheckBoxBitmaps;
		}

        /// <summary>
        /// Initializes a new instance of OptionCheckBox -button.
        /// </summary>
        /// <param name="title">Title string</param>
        /// <param name="subtitle">Subtitle string</param>
        /// <param name="type">Option label type</param>
        public OptionCheckBox(string title, string subtitle, OptionLabelType type)
            : base(title, subtitle, type)
        {
            m_bitmap = UIThemeManager.CurrentTheme.CheckBoxBitmaps;
        }

		/// <summary>
		/// Check state
		/// </summary>
		public virtual bool	Checked{
			get{
				return (m_flags & InternalOptionItemFlags.Checked) == InternalOptionItemFlags.Checked;
			}
			set{
				if(Checked != value){
					if(value){
						m_flags |= InternalOptionItemFlags.Checked;
					}else{
						m_flags &= ~InternalOptionItemFlags.Checked;
					}
					Invalidate();
				}
			}
		}	

		/// <summary>
		/// Get image for checkbox.
		/// </summary>
		protected internal override Bitmap ActionImage{
			get{
				if(Enabled){
					return (!Checked) ? UncheckedBitmap : CheckedBitmap;
				}else{
					return (!Checked) ? UncheckedBitmap : DisabledCheckedBitmap;
				}
			}
		}

		/// <summary>
		/// Gets or sets bitmap for checked state
		/// </summary>
		public Bitmap CheckedBitmap{
			get{
				return m_bitmap[0];
			} 
			set{
				SetBtnBitmap(CheckBoxType.Checked, value);
			}
		}
		/// <summary>
		/// Gets or sets bitmap for unchecked state
		/// </summary>
		public Bitmap UncheckedBitmap{
			get{
				return m_bitmap[1];			
			} 
			set{
				SetBtnBitmap(CheckBoxType.Unchecked, value);
			}
		}

		/// <summary>
		/// Gets or sets bitmap for disabled checked state
		/// </summary>
		public Bitmap DisabledCheckedBitmap{
			get{
				return m_bitmap[2];
			} 
			set{
				SetBtnBitmap(CheckBoxType.Disabled,value);
			}
		}
		
		internal virtual void SetBtnBitmap(CheckBoxType type, Bitmap bmp){
			if(m_bitmap[(int)type] != bmp){
				Bitmap[] standars = UIThemeManager.CurrentTheme.CheckBoxBitmaps;

				if(m_bitmap == standars){ 
					//modifying the bitmaps, clone theme shared collection 
					m_bitmap = new Bitmap[4];
					for(int i=0; i < 4; i++){
						m_bitmap[i] = standars[i];
					}
				}
				m_bitmap[(int)type] = bmp;
				this.Invalidate();
			}
		}
	}

	/// <summary>
	/// OptionSwitchButton item.
	/// </summary>
	public class OptionSwitchButton : OptionCheckBox
    {
        /// <summary>
        /// Initializes a new instance of OptionSwitchButton -button.
        /// </summary>
        public OptionSwitchButton() : base((string)null)
        {
            m_bitmap = UIThemeManager.CurrentTheme.SwitchButtonBitmaps;
        }

		/// <summary>
        /// Initializes a new instance of OptionSwitchButton -button.
        /// </summary>
        /// <param name="title">Title string</param>
		public OptionSwitchButton(string title) : base(title)
		{
            m_bitmap = UIThemeManager.CurrentTheme.SwitchButtonBitmaps;
		}

        /// <summary>
        /// Initializes a new instance of OptionSwitchButton -button.
        /// </summary>
        /// <param name="title">Title string</param>
        /// <param name="subtitle">Subtitle string</param>
        /// <param name="type">Option label type</param>
        public OptionSwitchButton(string title, string subtitle, OptionLabelType type)
            : base(title, subtitle, type)
        {
            m_bitmap = UIThemeManager.CurrentTheme.SwitchButtonBitmaps;
        }

		/// <summary>
		/// Set bitmap for state.
		/// </summary>
		/// <param name="type">Style type.</param>
		/// <param name="bmp">Bitmap to set.</param>
		internal override void SetBtnBitmap(CheckBoxType type, Bitmap bmp){
			if(m_bitmap[(int)type] != bmp){
				Bitmap[] standars = UIThemeManager.CurrentTheme.SwitchButtonBitmaps;
				if(m_bitmap == standars){ 
					//modifying the bitmaps, clone theme shared collection 
					m_bitmap = new Bitmap[4];
					for(int i=0; i < 4; i++){
						m_bitmap[i] = standars[i];
					}
				}
				m_bitmap[(int)type] = bmp;
				this.Invalidate();
			}
		}
	}
}
