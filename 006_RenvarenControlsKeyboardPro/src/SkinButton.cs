using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace Renvaren.Controls.KeyboardPro
{
	/// <summary>
	/// Skin buttons collection
	/// </summary>
	public class SkinButtonCollection : IEnumerable, IDisposable
	{
		private Dictionary<string, SkinButton> m_buttons = new Dictionary<string, SkinButton>();

		/// <summary>
		/// Button indexing by name
		/// </summary>
		/// <param name="skinName"></param>
		/// <returns></returns>
		public SkinButton this[ string skinName]
		{
			get
			{
				SkinButton button;
				if (m_buttons.TryGetValue(skinName, out button))
					return button;
				button = new SkinButton(skinName);
				m_buttons[skinName] = button;
				return button;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_buttons.Values.GetEnumerator();
		}

		/// <summary>
		/// Frees resources.
		/// </summary>
		public void Dispose()
		{
			foreach (SkinButton button in this)
				button.Dispose(); // resets before freeing delegate
			m_buttons.Clear();
		}
	}

	/// <summary>
	/// This structure represents one button definition. 
	/// <seealso cref="KeyboardPro.OverrideButtons"/>
	/// </summary>
	public struct ButtonDefinition
	{
		public string SkinID;	// Skin ID
		public int ScanCode;	// Scan code
		public char Character;	// Char (can enter numbers)
		public char HoldChar;	// Hold char (can be non-printable)
		public char ShiftChar;	// Shift char (can enter numbers)
		public string AdvChars;	// Advanced chars
		public string AdvShiftChars;	// Advanced shift chars

		public ButtonDefinition(string skinID, int scanCode, char character, char holdChar, 
			char shiftChar, string advChars, string advShiftChars)
		{
			SkinID = skinID;
			ScanCode = scanCode;
			Character = character;
			HoldChar = holdChar;
			ShiftChar = shiftChar;
			AdvChars = advChars;
			AdvShiftChars = advShiftChars;
		}
	}

	/// <summary>
	/// This class gives public access to a skin button.
	/// </summary>
	public class SkinButton
	{
		#region private members
		/// <summary>
		/// Button name
		/// </summary>
		private string m_Name;
		private string m_Label;
		private bool m_bEnabled = true;
		private bool m_bDisablePreview;
		private GCHandle m_CallbackHandle;
		private IntPtr m_CallbackPointer;
		#endregion

		#region Construction
		internal SkinButton(string name)
		{
			m_Name = name;
		}
		#endregion

		#region Callback
		/// <summary>
		/// Returned true when button has registered callback handler.
		/// </summary>
		public bool HasCallback
		{
			get
			{
				return m_CallbackHandle.IsAllocated;
			}
		}
		#endregion

		#region Enable feature
		/// <summary>
		/// Enables/disables the skin button.
		/// </summary>
		public bool Enabled
		{
			set
			{
				m_bEnabled = value;
				this.RefreshEnabled(true);
			}
			get
			{
				return m_bEnabled;
			}
		}

		internal void RefreshEnabled(bool activate)
		{
			if (activate)
			{
				KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_DisableButton, string.Format("{0},{1}", m_Name, m_bEnabled ? "0" : "1"));
			}
			else if (!m_bEnabled)
				KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_DisableButton, string.Format("{0},0", m_Name));
		}
		#endregion

		#region Disable Preview
		/// <summary>
		/// Gets or sets the state of the preview feature.
		/// </summary>
		public bool DisablePreview
		{
			set
			{
				m_bDisablePreview = value;
				this.RefreshDisablePreview(true);
			}
			get
			{
				return m_bDisablePreview;
			}
		}

		internal void RefreshDisablePreview(bool activate)
		{
			if (activate)
			{
				KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_DisableButtonPreview, string.Format("{0},{1}", m_Name, m_bDisablePreview ? "1" : "0"));
			}
			else if (m_bDisablePreview)
				KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_DisableButtonPreview, string.Format("{0},0", m_Name));
		}
		#endregion
		#region Run-time Label
		/// <summary>
		/// Gets or sets runtime label. If string is null, original skin button label is restored.
		/// </summary>
		public string Label
		{
			set
			{
				m_Label = value;
				RefreshLabel(true);
			}
			get
			{
				return m_Label;
			}
		}
		internal void RefreshLabel(bool activate)
		{
			if (activate)
			{
				KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_SetButtonLabel, m_Label == null ? m_Name : m_Name + "," + m_Label);
			}
			else if (m_Label != null)
				KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_SetButtonLabel, m_Name);
		}
		#endregion

		#region Callback registration
		/// <summary>
		/// Registers callback handler to the button.
		/// </summary>
		/// <param name="callback">The callback delegate.</param>
		public void SetCallback(KeyboardPro.ButtonCallback callback)
		{
			if (this.HasCallback)
				m_CallbackHandle.Free();
			m_CallbackHandle = GCHandle.Alloc(callback, GCHandleType.Normal);
			m_CallbackPointer = Marshal.GetFunctionPointerForDelegate(callback);
			RegisterCallback(true);
		}

		/// <summary>
		/// Registers callback handler to the button.
		/// </summary>
		/// <param name="callback">The callback delegate.</param>
		public void SetCallback(KeyboardPro.ButtonCallbackEx callback)
		{
			if (this.HasCallback)
				m_CallbackHandle.Free();
			m_CallbackHandle = GCHandle.Alloc(callback, GCHandleType.Normal);
			m_CallbackPointer = Marshal.GetFunctionPointerForDelegate(callback);
			RegisterCallback(true);
		}

		/// <summary>
		/// Unregisters callback handler.
		/// </summary>
		public void ResetCallback()
		{
			RegisterCallback(false);
			if (this.HasCallback)
				m_CallbackHandle.Free();
		}

		internal void RegisterCallback(bool bRegister)
		{
			KeyboardProWrapper.RegisterButtonCallback(m_Name, bRegister ? this.m_CallbackPointer : IntPtr.Zero, 0);
		}

		internal void Dispose()
		{
			if (HasCallback)
				ResetCallback();
		}
		#endregion
	}
}
