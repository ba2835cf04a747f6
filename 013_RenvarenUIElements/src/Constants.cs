namespace Renvaren.UIElements
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	internal class Constants
	{
		#region public properties
		/// <summary>
		/// scale ratio for miscellaneous controls
		/// </summary>
		public static float X_DPIScale
		{
			get{ 
				return Renvaren.Drawing.GraphicsEx.CurrentDpi.Width / 96.0F;
			}
			
		}

		public static float Y_DPIScale
		{
			get{
                return Renvaren.Drawing.GraphicsEx.CurrentDpi.Height / 96.0F;
			}			
		}
		
		/// <summary>
		/// Returns true if the scale ratio is equal to 100%
		/// </summary>
		public static bool IsQVGA
		{
			get{ return Renvaren.Drawing.GraphicsEx.CurrentDpi.Width == 96;}
			
		}

		public static int DPIScaleX(int x )
		{
			return (x  * Renvaren.Drawing.GraphicsEx.CurrentDpi.Width / 96);
		}
		public static int DPIScaleY( int y	)
		{
			return(y  * Renvaren.Drawing.GraphicsEx.CurrentDpi.Height / 96);
		}
		#endregion
	}
}
