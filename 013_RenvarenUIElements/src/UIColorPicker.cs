/*
 * Keeps the selected color object and shows it in a color item that serves as the combo box
 * content, with a color form as the drop-down. Opening the drop-down initializes the form and
 * preselects the current color in its color list. A color change raised by the form closes the
 * drop-down and copies in the list's picked color object. Closing up copies the list's selected
 * color through the Color setter. That setter clears the stored name, so the shown text is then
 * derived from the color by ColorObject.ToString.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls;

using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Templates;

namespace Renvaren.UIElements
{
	/// <summary>
	/// UIColorPicker element provides the ability to choose a color from the standard Windows HEX panel,
	/// from the standard color list or from the color mixer.
	/// </summary>
	public class UIColorPicker : UIBaseComboBox
	{
		/// <summary>
		/// ColorObject is a struct, so a property read hands out a copy; the setters below
		/// therefore update this field directly.
		/// </summary>
		private ColorObject m_selectedColorObject = ColorObject.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="UIColorPicker"/> class.
        /// </summary>
		public UIColorPicker()
		{
		}

		/// <summary>
		/// Gets or sets the color form.
		/// </summary>
		/// <value>
		/// Type is
		/// 	<see cref="Renvaren.UIElements.UIColorForm"/>
		/// </value>
		public UIColorForm ColorForm
		{
			get
			{
				// Null when the drop-down content is some other element, which is why callers
				// check it before use.
				return (DropDownContent is UIColorForm) ? (DropDownContent as UIColorForm) : null;
			}
			set
            {
                DropDownContent = value;
			}
		}

		/// <summary>
		/// Gets the color label.
		/// </summary>
		/// <value>
		/// Type is
		/// 	<see cref="Renvaren.UIElements.Templates.UIColorItem"/>
		/// </value>
		protected Templates.UIColorItem ColorLabel
		{
			get
			{
				UIControl content = ContentElement;
				return (content is Renvaren.UIElements.Templates.UIColorItem) ? (content as Renvaren.UIElements.Templates.UIColorItem) : null;
			}
			set
            {
                ContentElement = value;                
			}
		}

		/// <summary>
		/// Gets or sets the color object.
		/// </summary>
		/// <value>
		/// Type is
		/// 	<see cref="Renvaren.UIElements.ColorObject"/>
		/// </value>
		public ColorObject ColorObject
		{
			get
			{
				return m_selectedColorObject;
			}
			set
			{
				m_selectedColorObject = value;
				ColorLabel.Color = m_selectedColorObject.Color;
				if(ColorLabel != null)
					ColorLabel.Text = m_selectedColorObject.ToString();
				Invalidate();
			}
		}

		/// <summary>
		/// Color
		/// </summary>
		public Color Color
		{
			get
			{
				return m_selectedColorObject.Color;
			}
			set
			{
				if (m_selectedColorObject.Color != value)
				{
					m_selectedColorObject.Color = value;
					// Clearing the name makes ToString rebuild it from the color, or return
					// "Undefined" for an empty or transparent color; for example, after setting
					// Color.Red the label shows that color's string form.
					m_selectedColorObject.ColorName = null;
					if(ColorLabel != null)
					{
						ColorLabel.Color = m_selectedColorObject.Color;
						ColorLabel.Text = m_selectedColorObject.ToString();
						Invalidate();
					}
				}
			}
		}

		/// <inheritdoc />
		public override string Text
		{
			get
			{
				// May be null, unlike ToString, which falls back to the color's string form or
				// "Undefined".
				return m_selectedColorObject.ColorName;
			}
			set
			{
				m_selectedColorObject.ColorName = value;
			}
		}

		/// <summary>
		/// EnableColorHistory
		/// </summary>
		public bool EnableColorHistory
		{
			get
			{
				UIControl drd = DropDownContent;
				// Without a color form as drop-down content, reads give false and writes are
				// ignored.
				return (drd is UIColorForm) ? ((drd as UIColorForm).EnableColorHistory) : false;
			}
			set
			{
				UIControl drd = DropDownContent;
				if (drd is UIColorForm)
					(drd as UIColorForm).EnableColorHistory = value;
			}
		}

		/// <inheritdoc />
		protected override UIControl CreateContentElement()
		{
			Renvaren.UIElements.Templates.UIColorItem lbl = new Renvaren.UIElements.Templates.UIColorItem();
			lbl.Layout = new ElementLayout(0, 0, ArrowElement.Width, 0);			
			lbl.Text = ToString();
			return lbl;
		}

		/// <inheritdoc />
		protected override UIControl CreateDropDownContent()
		{
			UIColorForm drd = new UIColorForm();
			// This subscription is the path by which a color picked in the form reaches
			// ColorObject.
			drd.ColorChanged += new EventHandler(OnColorChnaged);
			return drd;
		}

		private void OnColorChnaged(object sender, EventArgs e)
		{
			UIColorList list = ColorForm.ColorListElement;
			DroppedDown = false;
			ColorObject pickedObject = list.SelectedColorObject;
			// An empty picked object is ignored, so the current selection stays unchanged.
			if (!pickedObject.IsEmpty)
            {
                // The list's selected color replaces the object's own color, since the two may
                // differ.
                pickedObject.Color = list.SelectedColor;
				// A fully transparent pick that carries a palette falls back to the palette's
				// first color.
				if (pickedObject.Color.A == 0 && pickedObject.ColorList != null && pickedObject.ColorList.Count > 0)
					pickedObject.Color = pickedObject.ColorList[0];
				ColorObject = pickedObject;
			}
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return m_selectedColorObject.ToString();
		}

		/// <inheritdoc />
		protected override void OnDroppingDown(CancelEventArgs args)
		{
			UIColorForm colorForm = ColorForm;
			if(colorForm != null)
			{
                colorForm.InitializeComponent();

                colorForm.ColorListElement.SelectColor(this.Color, true, 0);
                colorForm.ColorListElement.Focus();

				// The form is at least as wide as the picker and widened to its minimal width when
				// needed; its height is 200 scaled for DPI.
				int w = Width;
                if (w < colorForm.MinimalFormSize.Width)
                {
                    w = colorForm.MinimalFormSize.Width;
                }

				colorForm.Size = new Size(w, Constants.DPIScaleY(200));
			}

			base.OnDroppingDown(args);
		}

		/// <inheritdoc />
		protected override void OnCloseUp(EventArgs args)
		{
			UIColorForm colorForm = ColorForm;
			if (colorForm != null)
			{
				// Passing through the Color setter drops the stored name only when the color
				// actually changes.
				this.Color = colorForm.ColorListElement.SelectedColor;
			}
			base.OnCloseUp(args);
		}

		/// <inheritdoc />
		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			// Set after the base defaults run, so it overrides any padding they applied.
			Padding = Thickness.Empty;
		}
	}
}
