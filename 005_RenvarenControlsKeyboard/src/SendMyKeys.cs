/*
 * Sends keys to the focused window on Windows CE, where CustomKeyboard uses it instead of the
 * desktop paths. SendCharUint types text characters as WM_CHAR when the key goes down. Send takes
 * SendKeys text: a key name in braces, such as "{BS}" or "{ENTER}", is sent as that key
 * (WM_KEYDOWN, WM_CHAR for the keys that type a control character, WM_KEYUP); any other text is
 * typed character by character. Shift goes down and up as VK_SHIFT, and Control C, V and X become
 * the WM_COPY, WM_PASTE and WM_CUT messages that those shortcuts stand for.
 */
using System;
using System.Windows.Forms;

namespace Renvaren.Controls.Keyboard
{
    internal static class SendMyKeys
    {
        const uint WM_CUT = 0x300;
        const uint WM_COPY = 0x301;
        const uint WM_PASTE = 0x302;

        public static void SendCharUint(uint[] aLetter, bool down)
        {
            if (!down)
                return;
            IntPtr hwnd = CustomKeyboard.GetFocus();
            for (int i = 0; i < aLetter.Length; i++)
                CustomKeyboard.SendMessage(hwnd, CustomKeyboard.WM_CHAR, aLetter[i], 0);
        }

        public static void Send(string aText)
        {
            if (!(aText.Length > 2 && aText.StartsWith("{") && aText.EndsWith("}")))
            {
                uint[] letters = new uint[aText.Length];
                for (int i = 0; i < aText.Length; i++)
                    letters[i] = aText[i];
                SendCharUint(letters, true);
                return;
            }
            string name = aText.Substring(1, aText.Length - 2).ToUpperInvariant();
            Keys key;
            switch (name)
            {
                case "BS": case "BKSP": case "BACKSPACE": key = Keys.Back; break;
                case "DEL": key = Keys.Delete; break;
                case "ESC": key = Keys.Escape; break;
                default: key = (Keys)Enum.Parse(typeof(Keys), name, true); break;
            }
            IntPtr hwnd = CustomKeyboard.GetFocus();
            CustomKeyboard.SendMessage(hwnd, CustomKeyboard.WM_KEYDOWN, (uint)key, 0);
            if (key == Keys.Back || key == Keys.Tab || key == Keys.Enter || key == Keys.Escape)
                CustomKeyboard.SendMessage(hwnd, CustomKeyboard.WM_CHAR, (uint)key, 0);
            CustomKeyboard.SendMessage(hwnd, CustomKeyboard.WM_KEYUP, (uint)key, 0);
        }

        public static void ShiftTurnOn()
        {
            CustomKeyboard.SendMessage(CustomKeyboard.GetFocus(), CustomKeyboard.WM_KEYDOWN, (uint)Keys.ShiftKey, 0);
        }

        public static void ShiftTurnOff()
        {
            CustomKeyboard.SendMessage(CustomKeyboard.GetFocus(), CustomKeyboard.WM_KEYUP, (uint)Keys.ShiftKey, 0);
        }

        public static void SendControlC()
        {
            CustomKeyboard.SendMessage(CustomKeyboard.GetFocus(), WM_COPY, 0, 0);
        }

        public static void SendControlV()
        {
            CustomKeyboard.SendMessage(CustomKeyboard.GetFocus(), WM_PASTE, 0, 0);
        }

        public static void SendControlX()
        {
            CustomKeyboard.SendMessage(CustomKeyboard.GetFocus(), WM_CUT, 0, 0);
        }
    }
}
