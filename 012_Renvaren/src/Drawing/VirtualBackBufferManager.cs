/*
 * Shares VirtualBackBuffers process-wide in a lazily created Hashtable keyed by any object, such
 * as BackBufferKey or TempBufferKey. GetBackBuffer creates a buffer for a missing or disposed
 * entry. Users bracket their use with AddRef and Release; the last Release disposes every buffer
 * and drops the table when CollectOnLastRelease is set.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;

namespace Renvaren.Drawing
{
	public static class VirtualBackBufferManager
	{
		public const string BackBufferKey = "BackBuffer";
		public const string TempBufferKey = "TempBuffer";

		public static bool CollectOnLastRelease = true;

		private static Hashtable m_backBuffers = null;
		private static int m_refCount = 0;

		public static void AddBackBuffer(object key, VirtualBackBuffer backBuffer)
		{
			// Replacing an entry does not dispose the buffer it held.
			BackBuffers[key] = backBuffer;
		}

		public static void RemoveBackBuffer(object key)
		{
			VirtualBackBuffer backBuffer = BackBuffers[key] as VirtualBackBuffer;
			if (backBuffer != null)
				backBuffer.Dispose();
		
			BackBuffers.Remove(key);
		}

		public static VirtualBackBuffer GetBackBuffer(object key)
		{
			VirtualBackBuffer backBuffer = BackBuffers[key] as VirtualBackBuffer;
			if (backBuffer == null || backBuffer.IsDisposed)
			{
				backBuffer = new VirtualBackBuffer();
				AddBackBuffer(key, backBuffer);
			}
			
			return backBuffer;
		}

		public static void Collect(bool forceCollection)
		{
			if (m_backBuffers != null)
			{
				foreach (VirtualBackBuffer backBuffer in m_backBuffers.Values)
				{
					if (backBuffer != null)
						backBuffer.Dispose();
				}
				m_backBuffers.Clear();
			}
			// The next read of BackBuffers builds a fresh, empty table.
			m_backBuffers = null;

			if (forceCollection)
				GC.Collect();
		}

		public static Hashtable BackBuffers
		{
			get
			{
				if (m_backBuffers == null)
				{
					m_backBuffers = new Hashtable(); 
				}
				return m_backBuffers;
			}
		}

		/// <summary>
		/// BackBuffers are released when the last reference is released. 
		/// Don't Release unless you are positive no other method calling you plans to use it.
		/// </summary>
		public static void AddRef()
		{
			++m_refCount;
		}
		public static void Release()
		{
			// A Release at zero is ignored. After two AddRef calls, the second Release triggers
			// Collect.
			if (m_refCount > 0)
			{				
				if (--m_refCount <= 0 && CollectOnLastRelease) // If nobody uses the buffer, release it.
					Collect(false);						
			}		
		}
	}
}
