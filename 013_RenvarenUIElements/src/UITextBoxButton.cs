using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using DateTime = System.DateTime;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents button elements which should be used in <see cref="ButtonEditUIControl"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class UITextBoxButton : UIButton
	{
		private HAlignment m_prevHorizontalAlignment = HAlignment.Center;
		private UITextBoxButtonVisibleMode m_visibleMode = UITextBoxButtonVisibleMode.Always;

	    /// <summary>
	/// Initializes a new instance of <see cref="UITextBoxButton"/> class with default settings.
	/// </summary>
		public UITextBoxButton() :
			base()
		{
			this.IsFocusable = false;
			this.HorizontalAlignment = HAlignment.Left;
			this.m_prevHorizontalAlignment = base.HorizontalAlignment;
		}
		
		/// <summary>
		/// Minimum size in pixels at 96DPI.
		/// </summary>
		protected internal override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(16, 16);
			}
		}

		/// <summary>
		/// Changes alignment to oposite after rearrange.
		/// </summary>
		protected override void OnLayoutChanged(EventArgs arg)
		{
			if(this.m_prevHorizontalAlignment != base.HorizontalAlignment)
			{
				HAlignment halign = base.HorizontalAlignment;

				// zmena Left na buttona
				if(this.m_prevHorizontalAlignment == HAlignment.Left)
				{
					if(base.HorizontalAlignment == HAlignment.Stretch || base.HorizontalAlignment == HAlignment.Center)
						halign = HAlignment.Right;
				}

				// zmena Right na buttona
				if(this.m_prevHorizontalAlignment == HAlignment.Right)
				{
					if(base.HorizontalAlignment == HAlignment.Stretch || base.HorizontalAlignment == HAlignment.Center)
						halign = HAlignment.Left;
				}

				this.m_prevHorizontalAlignment = halign;
				base.HorizontalAlignment = halign;
			}

			base.OnLayoutChanged(arg);
		}
		
		/// <summary>
		/// Gets or sets when to set button visible.
		/// </summary>
		public UITextBoxButtonVisibleMode VisibleMode
		{
			get
			{
				return this.m_visibleMode;
			}
			set
			{
				if(this.m_visibleMode != value)
				{
					this.m_visibleMode = value;
					this.OnVisibleChanged(EventArgs.Empty);
				}
			}
		}
		
		/// <summary>Indicates whether the <see cref='VisibleMode'/>property should be persisted.</summary>
		protected virtual bool ShouldSerializeVisibleMode()
		{
			return this.VisibleMode != UITextBoxButtonVisibleMode.Always;
		}


		/// <summary>Resets <see cref='VisibleMode'/> to its default value.</summary>
		public virtual void ResetVisibleMode()
		{
			this.VisibleMode = UITextBoxButtonVisibleMode.Always;
		}
	}

	/// <summary>
	/// Contains individual item of option label group
	/// </summary>
	[DesignTimeVisible(false)]
	public class OptionItem : Component
	{
		private OptionItemCollection m_parentCollection = null;
		internal InternalOptionItemFlags m_flags;
		private string m_title;
		private Rectangle m_bounds = Rectangle.Empty;

		/// <summary>
		/// Initializes a new instance of <see cref="OptionItem"></see> initialized with an empty title
		/// </summary>
		public OptionItem() : this(null)
		{
		}

		protected override void Dispose(bool disposing)
		{
			this.m_parentCollection = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="OptionItem"></see> with the title.
		/// </summary>
		/// <param name="title">Item title.</param>
		public OptionItem(string title)
		{
			this.m_title = title;
		}

		/// <summary>
		/// Gets or sets a value indicating whether an item is displayed in enabled state
		/// or not.
		/// </summary>
		/// <value>
		/// true if the item is enabled; otherwise, false. The default value is true.
		/// </value>
		public virtual bool Enabled
		{
			get
			{
				return ((this.m_flags & InternalOptionItemFlags.Disabled) != InternalOptionItemFlags.Disabled);
			}
			set
			{
				if (this.Enabled != value)
				{
					if (value)
					{
						this.m_flags &= ~InternalOptionItemFlags.Disabled;
					}
					else
					{
						this.m_flags |= InternalOptionItemFlags.Disabled;
					}
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets title string.
		/// </summary>
		public string Title
		{
			get
			{
				return this.m_title ?? string.Empty;
			}
			set
			{
				if (this.m_title != value)
				{
					this.m_title = value;
					this.Invalidate();
				}
			}
		}

		internal Rectangle Bounds
		{
			get
			{
				return this.m_bounds;
			}
			set
			{
				this.m_bounds = value;
			}
		}

		/// <summary>
		/// Invalidates item to schedul repainting.
		/// </summary>
		public void Invalidate()
		{
			if (this.m_parentCollection != null && this.m_parentCollection.Owner != null)
			{
				this.m_parentCollection.Owner.Invalidate(this.m_bounds);
			}
		}

		/// <summary>
		/// Gets the owner parent of the label item.
		/// </summary>
		public OptionItemCollection ParentCollection
		{
			get
			{
				return this.m_parentCollection;
			}
		}

		/// <summary>
		/// Raises the <see cref="M:ParentCollectionChanged"/> event.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void OnParentCollectionChanged(EventArgs e)
		{
		}

		internal virtual void SetParentCollection(OptionItemCollection parentCollection)
		{
			this.m_parentCollection = parentCollection;
			this.OnParentCollectionChanged(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Contains individual item of option label group
	/// used to work with the OptionList
	/// </summary>
	public class OptionLabel: OptionItem
	{
		internal OptionLabelType m_optionRowType;     
		internal Bitmap m_icon = null;

		private string m_subTitle;

		
		static public readonly OptionLabel Empty = new OptionLabel(null);

		/// <summary>
		/// Initializes a new instance of <see cref="OptionLabel"></see> initialized with an empty title
		/// </summary>
		public OptionLabel() : base(null)
		{

		}

		/// <summary>
		/// Initializes a new instance of <see cref="OptionLabel"></see> with the title and <see cref="M:OptionLabelType.Title"></see> type.
		/// </summary>
		/// <param name="title">Item title.</param>
		public OptionLabel(string title) : base(title)
		{
			this.m_optionRowType = OptionLabelType.Title;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="OptionLabel"></see> with the title, subtitle and type.
		/// </summary>
		/// <param name="title">Item title</param>
		/// <param name="subtitle">Item sub title</param>
		/// <param name="type">Item type</param>

		public OptionLabel(string title, string subtitle, OptionLabelType type) : base(title)
		{
			this.m_optionRowType = type;
			this.m_subTitle = subtitle;
		}

		/// <summary>Gets or sets option type - <see cref="M:OptionLabelType"></see>.</summary>
		public OptionLabelType OptionLabelType
		{
			get { return m_optionRowType; }
			set
			{
				if (m_optionRowType != value)
				{
					m_optionRowType = value;
					Invalidate();
				}
			}
		}

		/// <summary>Indicates whether the <see cref="M:OptionLabelType"></see>property should be persisted.</summary>
		virtual protected bool ShouldSerializeOptionLabelType()
		{
			return this.OptionLabelType != OptionLabelType.Title;			
		}

		/// <summary>Resets <see cref="M:OptionLabelType"></see> to its default value.</summary>
		virtual public void ResetOptionLabelType()
		{
			this.OptionLabelType = Renvaren.UIElements.OptionLabelType.Title;
		}

		/// <summary>
		/// Indicates whether an OptionLabel has an icon.
		/// </summary>
		public bool HasIcon
		{
			get
			{
				return ((this.m_icon != null) && (this.m_icon.Width > 0));
			}
		}

		/// <summary>Gets or sets item icon.</summary>
		public Bitmap Icon
		{
			get
			{
				return m_icon;
			}
			set 
			{ 
				if(this.m_icon != value)
				{
					this.m_icon = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>Indicates whether the Icon property should be persisted.</summary>
		virtual protected bool ShouldSerializeIcon()
		{
			return this.m_icon != null;
		}

		/// <summary>Resets Icon to its default value.</summary>
		virtual public void ResetIcon()
		{
			this.Icon = null;
		}


		/// <summary>
		/// Returns the image corresponding do the actual type. This is used internally.
		/// </summary>
		protected internal virtual Bitmap ActionImage
		{
			get
			{
				return null;
			}
		}

		/// <summary>Gets or sets sub title string.</summary>
		public string SubTitle
		{
			get
			{
				return this.m_subTitle ?? string.Empty;
			}
			set
			{
				if (this.m_subTitle != value)
				{
					this.m_subTitle = value;
					this.Invalidate();
				}
			}
		}
	}
}
