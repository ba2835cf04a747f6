/*
 * Keeps one off-screen VirtualBitmap and the Graphics that GraphicsEx.FromVirtualImage makes for
 * it, reused across paints and grown to the largest control size requested; it never shrinks.
 * GetGraphics and GetImage record the requesting control weakly before growing, and IsValid
 * reports whether a control was the last one recorded. Windows CE uses a 16-bit RGB565 bitmap that
 * starts at screen size; other platforms use 32-bit RGB starting at 1x1.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace Renvaren.Drawing
{
	/// <summary>
	/// Virtual back buffer, that is used for drawing in OnPaint event handler for all controls (except ListView, Buttons etc. so as to avoid flickering).
	/// </summary>
	public class VirtualBackBuffer : IDisposable
	{
		private bool m_bDisposed = false;

		private Size m_size;
		/// <summary>
		/// Held weakly so a closed control can still be collected.
		/// </summary>
		private WeakReference m_lastDrawControl = null;

		private VirtualBitmap m_bmpBackBuffer = null;
		private Graphics m_grBackBuffer = null;

		public VirtualBackBuffer()
		{
			//here I do some initializations
			if ( Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				Init(Screen.PrimaryScreen.Bounds.Size);
			}
			else
			{
				Init(new Size(1, 1));
			}
		}
		
		public VirtualBackBuffer( Size size )
		{
			Init(size);
		}

		~VirtualBackBuffer()
		{
			Dispose( false );
		}			
		
		#region IDisposable Members
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// With disposing false only references are dropped; a second call returns at once.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{				
			if (m_bDisposed)
				return;

			if ( disposing )
			{
				if ( m_bmpBackBuffer != null )
					m_bmpBackBuffer.Dispose();
		
				if ( m_grBackBuffer != null )
					m_grBackBuffer.Dispose();
			}

			m_bmpBackBuffer = null;
			m_grBackBuffer = null;
			m_lastDrawControl = null;
			m_bDisposed = true;
		}
		#endregion
		#region Private Functions
		private void Init( Size size )
		{
			m_size = size;
	
			RealocateBackBuffer( size.Width, size.Height );
		}

		private void SetCurrentControl(Control control)
		{
			// Retargets the WeakReference while its target lives, or makes a new one once the old
			// target is gone.
			if (m_lastDrawControl != null && m_lastDrawControl.IsAlive)
				m_lastDrawControl.Target = control;
			else
				m_lastDrawControl = new WeakReference(control, false);
		}

		private void RealocateBackBuffer( int width, int height )
		{
			// Each axis keeps its maximum: after 300x50 and then 100x200, the buffer is 300x200.
			// Reallocation discards the old pixels.
			m_size.Width = width > m_size.Width ? width : m_size.Width;
			m_size.Height = height > m_size.Height ? height : m_size.Height;
	
			// Let's try to not reginerate anything if not necessary
			if ( m_grBackBuffer == null || m_bmpBackBuffer == null || m_size.Width > m_bmpBackBuffer.Width || m_size.Height > m_bmpBackBuffer.Height )
			{
				// Dispose old buffer objects if any
				if ( m_bmpBackBuffer != null )
				{
					m_bmpBackBuffer.Dispose();
					// Fields are nulled as they are disposed, so if creating the new bitmap
					// throws, the next call sees null and tries again instead of reusing disposed
					// objects.
					m_bmpBackBuffer = null;
				}
		
				if ( m_grBackBuffer != null )
				{
					m_grBackBuffer.Dispose();
					m_grBackBuffer = null;
				}
								
				// Step 1: allocate new buffers
				if ( Environment.OSVersion.Platform == PlatformID.WinCE )
				{
					m_bmpBackBuffer = new VirtualBitmap( m_size.Width, m_size.Height, PixelFormat.Format16bppRgb565 );
				}
				else
				{
					m_bmpBackBuffer = new VirtualBitmap( m_size.Width, m_size.Height, PixelFormat.Format32bppRgb );
				}

				m_grBackBuffer = GraphicsEx.FromVirtualImage(m_bmpBackBuffer);
			}
		}
		#endregion
		#region Public Functions
		public Graphics GetGraphics(Control control) 
		{				
			SetCurrentControl(control); 
			RealocateBackBuffer( control.Width, control.Height );
			// Callers share this Graphics until the next reallocation and must not dispose it.
			return m_grBackBuffer;
		}
		public VirtualBitmap GetImage(Control control) 
		{
			SetCurrentControl(control);
			RealocateBackBuffer( control.Width, control.Height );
			
			return m_bmpBackBuffer;
		}
		public VirtualBitmap GetImage(Graphics gr)
		{
			// Returns null for any Graphics other than the current one, including one replaced by
			// a reallocation.
			if (gr == m_grBackBuffer)
				return m_bmpBackBuffer;
			
			return null;
		}
		public bool IsValid(Control control)
		{
			return (m_lastDrawControl != null && m_lastDrawControl.IsAlive 
				&& (m_lastDrawControl.Target == control));
		}
		#endregion

		#region Public Properties
		public bool IsDisposed
		{
			get { return m_bDisposed; }
		}

		#endregion
	}	
}
