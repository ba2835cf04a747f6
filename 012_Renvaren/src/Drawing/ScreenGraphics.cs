/*
 * Wraps a Graphics around the device context that DrawHelper.GetDC returns for a zero window
 * handle, and releases that context on disposal or finalization. Graphics stays null if no context
 * was obtained.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Renvaren.Drawing.Imaging;

namespace Renvaren.Drawing
{
	public class ScreenGraphics : IDisposable
	{
		private Graphics m_graphics;
		private IntPtr m_hDC = IntPtr.Zero;
		
		
		public ScreenGraphics()
		{					
			m_hDC = DrawHelper.GetDC(IntPtr.Zero);
			if (m_hDC != IntPtr.Zero)
			{
				m_graphics = Graphics.FromHdc(m_hDC);
			}
		}

		~ScreenGraphics()
		{
			Dispose( false );
		}
		
		#region IDisposable Members

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{				
			// The Graphics is disposed before its device context is released; on the finalizer
			// path only the context is released.
			if ( disposing && m_graphics != null )
			{
				m_graphics.Dispose();
			}
			m_graphics = null;

			if (m_hDC != IntPtr.Zero)
			{
				DrawHelper.ReleaseDC(IntPtr.Zero, m_hDC);
			}
			m_hDC = IntPtr.Zero;
		}
		#endregion

		#region Public Properties
		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		#endregion 
	}
}
