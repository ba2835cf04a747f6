/*
 * Keeps a process-wide table of BackBuffer objects, each stored under any key object and created
 * on first request. A disposed buffer is replaced on the next lookup. Collect disposes every
 * stored buffer and drops the table, and the BackBuffers getter builds an empty one on its next
 * use. AddRef and Release keep a usage count, and the last Release can trigger Collect.
 */
using System;
using System.Collections;

namespace Renvaren.Drawing
{
	public static class BackBufferManager
	{
		public const string BackBufferKey = "BackBuffer";
		public const string TempBufferKey = "TempBuffer";

		/// <summary>
		/// Overwrites an existing entry without disposing the buffer it replaces.
		/// </summary>
		public static void AddBackBuffer(object key, BackBuffer backBuffer)
		{
            BackBuffers[key] = backBuffer;
		}

        public static void RemoveBackBuffer(object key)
        {
            // Hashtable's indexer yields null for a missing key, so removing an unknown key is
            // harmless.
            BackBuffer bb = BackBuffers[key] as BackBuffer;
            if (bb != null) bb.Dispose();
            BackBuffers.Remove(key);
        }

        public static BackBuffer GetBackBuffer(object key)
		{
            BackBuffer bb = BackBuffers[key] as BackBuffer;
            // Lazily creates the buffer and also replaces one that reports IsDisposed, so callers
            // never receive a disposed buffer.
            if (bb == null || bb.IsDisposed)
            {
                bb = new BackBuffer();
                AddBackBuffer(key, bb);
            }
            return bb;
		}

        public static void Collect(bool forceCollection)
        {
            if (m_backBuffers != null)
            {
                foreach (BackBuffer buffer in m_backBuffers.Values)
                {
                    if (buffer != null) buffer.Dispose();
                }
                m_backBuffers.Clear();
            }
            m_backBuffers = null;

            if (forceCollection)
            {
                GC.Collect();
            }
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

        public static bool CollectOnLastRelease = true;
        private static System.Collections.Hashtable m_backBuffers = null;
   

        private static int m_refCount = 0;
        public static void AddRef()
        {
            ++m_refCount;
        }

        /// <summary>
        /// Calls beyond the number of AddRef calls are ignored, so the count never goes below zero.
        /// </summary>
        public static void Release()
        {
            if(m_refCount > 0)
            {
                // Collect(false) runs only when the count drops to zero and CollectOnLastRelease
                // is true.
                if(--m_refCount <= 0 && CollectOnLastRelease)
                {
                    Collect(false);
                }
            }
        }

	}
}
