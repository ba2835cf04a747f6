using System;

namespace Renvaren.Controls.Keyboard
{
	/// <summary>
	/// Event arguments for KeyPressed event.
	/// </summary>
	public class KeyPressedEventArgs: System.EventArgs
	{
		KeyDescriptor m_Key;
		bool m_Handled;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="aKey">The KeyDescriptor class that was pressed.</param>
		public KeyPressedEventArgs(KeyDescriptor aKey)
		{
			m_Key = aKey;
			m_Handled = false;
		}

		/// <summary>
		/// Returns associated KeyDescriptor class.
		/// </summary>
		/// <value>Returns associated KeyDescriptor class.</value>
		public KeyDescriptor Key
		{
			get {return m_Key;}
		}

		/// <summary>
		/// When set to true prevents default application from being notified about the key press event.
		/// </summary>
		public bool Handled
		{
			get {return m_Handled;}
			set {m_Handled = value;}
		}


	}
}
