/*
 * Stand-in for OpenNETCF.Threading.Thread2, a Compact Framework thread that can be suspended,
 * resumed and aborted and reports its state. Here it runs on a System.Threading.Thread and maps
 * that thread's state onto its own ThreadState.
 */
using System.Threading;

namespace OpenNETCF.Threading
{
    public enum ThreadState
    {
        Unstarted,
        Running,
        Suspended,
        Stopped
    }

    public class Thread2
    {
        private readonly Thread mThread;

        public Thread2(ThreadStart start)
        {
            mThread = new Thread(start);
            // A background thread, so that a thread left running does not keep the program alive.
            mThread.IsBackground = true;
        }

        /// <summary>
        /// Can be set more than once; the underlying thread takes the first name it is given.
        /// </summary>
        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                if (mThread.Name == null)
                    mThread.Name = value;
            }
        }
        private string mName;

        public bool IsAlive
        {
            get { return mThread.IsAlive; }
        }

        public ThreadState State
        {
            get
            {
                System.Threading.ThreadState s = mThread.ThreadState;
                if ((s & System.Threading.ThreadState.Unstarted) != 0)
                    return ThreadState.Unstarted;
                if ((s & (System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted)) != 0)
                    return ThreadState.Stopped;
                if ((s & (System.Threading.ThreadState.Suspended | System.Threading.ThreadState.SuspendRequested)) != 0)
                    return ThreadState.Suspended;
                return ThreadState.Running;
            }
        }

        public void Start()
        {
            mThread.Start();
        }

        public void Join()
        {
            mThread.Join();
        }

        public void Abort()
        {
            mThread.Abort();
        }

#pragma warning disable 618 // Suspend and Resume are what this thread offers its callers.
        public void Suspend()
        {
            mThread.Suspend();
        }

        public void Resume()
        {
            mThread.Resume();
        }
#pragma warning restore 618

        public static void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }
    }
}
