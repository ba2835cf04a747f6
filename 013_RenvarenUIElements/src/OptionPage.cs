using System;
using System.Drawing;

using Renvaren.UIElements.Themes;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	#region OptinPage

	/// <summary>
	/// Represents the option (settings) page. It consists of <see cref="OptionSection">sections</see>. The sections consist of <see cref="OptionElement">elements</see>. It's value type depends on <see cref="PageType"/> .
	/// </summary>
	public class OptionPage : Renvaren.UIElements.OptionLabel
	{
		internal System.Drawing.Point m_lastScrollPos = Point.Empty;
		private OptionSectionCollection m_sections;
		private System.Drawing.Bitmap m_actionImage;
		internal OptionPage m_parent;

		public OptionPage() : base((string)null)
		{
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && m_sections != null)
			{
				for (int i = m_sections.Count - 1; i >= 0; i--)
				{
					m_sections[i].Dispose();
				}
				m_sections.Clear();
			}
			m_sections = null;
			base.Dispose(disposing);
		}

		internal OptionPage(OptionSectionCollection sections)
			: base((string)null)
		{
			m_sections = sections;
		}

		/// <summary>
		/// Creates the instance of OptionPage with the specified title.</summary>
		/// <exclude></exclude>
		public OptionPage(string title)
			: base(title)
		{
		}

		/// <summary>
		/// Creates the instance of OptionPage with specified attributes.
		/// </summary>
		/// <param name="title"> Title </param>
		/// <param name="subtitle"> Subtitle </param>
		/// <param name="type"> Page type</param>
		public OptionPage(string title, string subtitle, OptionLabelType type)
			: base(title, subtitle, type)
		{
		}

		/// <summary>
		/// List of <see cref="OptionSection">OptionSections</see> presented on this page.
		/// </summary>
		public OptionSectionCollection Sections
		{
			get
			{
				if (m_sections == null)
				{
					m_sections = new OptionSectionCollection(ParentCollection == null ? null : ParentCollection.Owner);
				}
				return m_sections;
			}
		}

		/// <exclude/>
		protected internal override System.Drawing.Bitmap ActionImage
		{
			get
			{
				return this.ArrowBitmap;
			}
		}

		/// <exclude/>
		protected override void OnParentCollectionChanged(EventArgs e)
		{
			this.Sections.SetOwner(ParentCollection == null ? null : ParentCollection.Owner);
			base.OnParentCollectionChanged(e);
		}

		/// <summary>
		/// The image which is displayed on the right side of the page if <see cref="PageType"/> is equal to <see cref="OptionLabelType.ActionNext">ActionNext</see>.
		/// </summary>
		public virtual System.Drawing.Bitmap ArrowBitmap
		{
			get
			{
				if (m_actionImage == null) { ArrowBitmap = UIThemeManager.CurrentTheme.ResourceImages.LoadImage(ResourceImagesName.ArrowRight); }
				return m_actionImage;
			}

			set
			{
				m_actionImage = value;
				Invalidate();
			}
		}

	}
	#endregion
}
