/*
 * Carries a style attribute change to event handlers: the style, the attribute's name, and its old
 * and new values. All four are readonly fields set once by a constructor.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Imaging;


namespace C1.Util.Styles
{
	public class StyleEventArgs : EventArgs
	{
		public readonly Style style;
		public readonly string attName;
		public readonly object oldValue;
		public readonly object newValue;

		public StyleEventArgs(Style s, string name, object oldVal, object newVal) : base()
		{
			this.style = s;
			this.attName = name;
			this.oldValue = oldVal;
			this.newValue = newVal;
		}
		
        public StyleEventArgs() : base()
		{
			this.style = null;
			this.attName = null;
			this.oldValue = null;
			this.newValue = null;
		}
		
        /// <summary>
        /// The message is stored in attName, so handlers read it there; style and both values stay
        /// null.
        /// </summary>
        public StyleEventArgs(string message) : base()
		{
			this.style = null;
			this.attName = message;
			this.oldValue = null;
			this.newValue = null;
		}
	}
}
