// Stand-in for KS.Common.SynchronizedInvoke and Singleton<T> (outside KS library that can't be had).
using System;
using System.Windows.Forms;

namespace KS.Common
{
    public static class SynchronizedInvoke
    {
        // c itself, or the nearest parent with a live handle (same UI thread); null if there is none.
        private static Control Target(Control c)
        {
            while (c != null && !c.IsDisposed && !c.IsHandleCreated)
                c = c.Parent;
            return c == null || c.IsDisposed ? null : c;
        }

        /// <summary>Runs a on c's UI thread and waits; a disposed control or one without a handle is ignored.</summary>
        public static void Invoke(Control c, Action a)
        {
            c = Target(c);
            if (c == null)
                return;
            if (!c.InvokeRequired)
            {
                a();
                return;
            }
            try
            {
                c.Invoke(a);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException) when (c.IsDisposed || !c.IsHandleCreated)
            {
            }
        }

        /// <summary>Posts a to c's UI thread; a disposed control or one without a handle is ignored.</summary>
        public static void BeginInvoke(Control c, Action a)
        {
            c = Target(c);
            if (c == null)
                return;
            try
            {
                c.BeginInvoke(a);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException) when (c.IsDisposed || !c.IsHandleCreated)
            {
            }
        }
    }

    public static class Singleton<T> where T : class, new()
    {
        private static readonly object mLock = new object();
        private static volatile T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                    lock (mLock)
                        if (mInstance == null)
                            mInstance = new T();
                return mInstance;
            }
        }
    }
}
