using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Represents the WinForms UIAnimatedLabel control.
	/// See the Mobile Device Edition developer's guide for more information.
	/// </summary>
	public class UIAnimatedLabelControl : UIElementControl
	{
		private UIAnimatedLabel m_animationText;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIAnimatedLabelControl"/>.
		/// </summary>
		public UIAnimatedLabelControl()	: base(new UIAnimatedLabel())
		{
			this.m_animationText = (UIAnimatedLabel) this.UIControl;
		}

		/// <summary>
		/// Allows you to specify how the text is displayed in the control.
		/// </summary>
		public override string Text
		{
			get { return this.UIControl.Text; }
			set { this.UIControl.Text = value; }
		}

		/// <summary>
		/// Gets or sets a format string that is applied to the text (e.g. in movie titles
		///  the title is often italic). One should use "0" to refer to the string and "\" to
		/// escape a charakter (e.g. use '\0' to refer to '0').
		/// </summary>
		///<example>Using <c>&lt;i&gt;0&lt;/i&gt;</c> produces an italic string.</example>
		public string TextFormat
		{
			get { return this.m_animationText.TextFormat; }
			set { this.m_animationText.TextFormat = value; }
		}

		/// <summary>
		/// Gets or sets type of animation used to animate the text on the panel.
		/// </summary>
		///<returns>
		///One of the <see cref="AnimationType"/> values. The default is CircleRight.
		///</returns>
		public AnimationType AnimationType
		{
			get { return this.m_animationText.AnimationType; }
			set { this.m_animationText.AnimationType = value; }
		}

		/// <summary>
		/// Gets or sets the animation speed
		/// </summary>
		///<returns>
		///The higher the value the faster will be the animation. The default is 1.
		///</returns>
		public int AnimationSpeed
		{
			get { return this.m_animationText.AnimationSpeed; }
			set { this.m_animationText.AnimationSpeed = value; }
		}

		/// <summary>
		/// Gets a value that inidcates whether the animation is currently active.
		/// </summary>
		///<returns>
		///true if the animation is currently started; otherwise, false.
		///</returns>
		public bool AnimationStarted
		{
			get { return this.m_animationText.AnimationStarted; }
		}

		/// <summary>
		/// Restarts the scrolling and puts the text back to the initial state.
		/// </summary>
		public void ResetTextPosition()
		{
			this.m_animationText.ResetTextPosition();
		}

		/// <summary>
		/// Starts the label animation.
		/// </summary>
		///<returns>
		///true if the animation has been successfully started; otherwise, false.
		///</returns>
		public bool StartAnimation()
		{
			return this.m_animationText.StartAnimation();
		}

		/// <summary>
		/// Stops the label animation.
		/// </summary>
		///<returns>
		///true if the animation has been successfully stopped; otherwise, false.
		///</returns>
		public bool StopAnimation()
		{
			return this.m_animationText.StopAnimation();
		}
	}
}
