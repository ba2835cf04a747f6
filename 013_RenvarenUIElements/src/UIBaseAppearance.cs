/*
 * Keeps an element's look per ElementState in four slots, each holding a background brush and a
 * text style, indexed by the state's integer value. The constructor fills only slot 0; other slots
 * appear the first time SetText or SetBackground touches them, so the getters return null for
 * states never set. Clone deep-copies each existing slot, and Dispose releases every brush and
 * text held, including objects handed in through the setters.
 */
using System;

namespace Renvaren.UIElements
{
	internal class AppearanceObjects
	{
		public UIBrush Background;
		public UIText Text;

		public AppearanceObjects() { }

		/// <summary>
		/// Builds new objects: the brush is copied only when UIBrush.IsNull reports it present, the
		/// text through Clone; missing parts stay null.
		/// </summary>
		public AppearanceObjects(AppearanceObjects obj)
		{
			if (!UIBrush.IsNull(obj.Background))
			{
				Background = new UIBrush();
				Background.Copy(obj.Background);
			}
			if (obj.Text != null)
				Text = obj.Text.Clone();
		}
	}

	internal class UIBaseAppearance : IDisposable
	{
		private const int m_stateCount = 4;
		private object owner;
		private AppearanceObjects[] m_state = new AppearanceObjects[m_stateCount];

		public UIBaseAppearance(object owner)
		{
			Owner = owner;
			m_state[0] = new AppearanceObjects();
			m_state[0].Text = new UIText();
			m_state[0].Background = new UIBrush();
		}

		public void Dispose()
		{
			if (m_state != null)
			{
				foreach (AppearanceObjects ao in m_state)
				{
					if (ao != null)
					{
						if (ao.Background != null)
							ao.Background.Dispose();
						if (ao.Text != null)
							ao.Text.Dispose();
					}
				}
				m_state = null;
			}
		}

		public object Owner
		{
			get { return owner; }
			private set { owner = value; }
		}

		public void Scale(float dx, float dy)
		{
			if (m_state != null)
			{
				foreach (AppearanceObjects ao in m_state)
				{
					if (ao != null && ao.Background != null)
						ao.Background.Scale(dx, dy);
				}
			}
		}

		/// <summary>
		/// Slots missing here stay missing in the copy, except slot 0, which the new instance's
		/// constructor already filled.
		/// </summary>
		public UIBaseAppearance Clone(UIElement owner)
		{
			UIBaseAppearance bap = new UIBaseAppearance(owner);
			for (int i = 0; i < m_stateCount; i++)
			{
				if (m_state[i] != null)
					bap.m_state[i] = new AppearanceObjects(m_state[i]);
			}
			return bap;
		}

		public AppearanceObjects NormalStyle
		{
			get { return m_state[(int)ElementState.Normal]; }
		}

		public AppearanceObjects Style(ElementState state)
		{
			return m_state[(int)state];
		}

		public UIText Text(ElementState state)
		{
			if (m_state[(int)state] == null)
				return null;
			return m_state[(int)state].Text;
		}

		/// <summary>
		/// The given object is stored, not copied, and is disposed with this appearance.
		/// </summary>
		public void SetText(ElementState state, UIText txt)
		{
			if (m_state[(int)state] == null)
				m_state[(int)state] = new AppearanceObjects();
			m_state[(int)state].Text = txt;
		}

		public bool HasBackground(ElementState state)
		{
			return m_state[(int)state] != null && !UIBrush.IsNull(m_state[(int)state].Background);
		}

		public UIBrush GetBackground(ElementState state)
		{
			if (m_state[(int)state] == null)
				return null;
			return m_state[(int)state].Background;
		}

		public void SetBackground(ElementState state, UIBrush stateBkgnd)
		{
			if (m_state[(int)state] == null)
				m_state[(int)state] = new AppearanceObjects();
			m_state[(int)state].Background = stateBkgnd;
		}

		/// <summary>
		/// When the Normal brush is null it is created here, and an owning UIElement is then told
		/// through SetBackground(ElementState.Normal).
		/// </summary>
		public UIBrush Background
		{
			get
			{
				if (m_state[(int)ElementState.Normal].Background == null)
				{
					m_state[(int)ElementState.Normal].Background = new UIBrush();
					if (Owner != null && Owner is Renvaren.UIElements.UIElement)
						((UIElement)Owner).SetBackground(ElementState.Normal);
				}
				return m_state[(int)ElementState.Normal].Background;
			}
		}
	}
}
