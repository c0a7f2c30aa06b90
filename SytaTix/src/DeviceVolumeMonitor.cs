using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace SytaTix
{
    /// <summary>
    /// Handler for a volume arrival or removal; aMask has bit n set for drive letter 'A' + n.
    /// </summary>
    public delegate void DeviceVolumeAction(int aMask);

    /// <summary>
    /// Watches the WM_DEVICECHANGE messages of a window for volumes (disks, CDs) being inserted or
    /// removed. Where the system sends no such message, nothing fires.
    /// </summary>
    public class DeviceVolumeMonitor : IDisposable
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x0002;

        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
            public short dbcv_flags;
        }

        public event DeviceVolumeAction OnVolumeInserted;
        public event DeviceVolumeAction OnVolumeRemoved;

        /// <summary>
        /// Events are raised only while Enabled is true.
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// True raises the events on a pool thread, false on the window's thread inside the
        /// message handler.
        /// </summary>
        public bool AsynchronousEvents { get; set; }

        private MessageWindow mWindow;

        public DeviceVolumeMonitor(IntPtr aHandle)
        {
            if (aHandle == IntPtr.Zero)
                throw new DeviceVolumeMonitorException("Invalid window handle.");
            mWindow = new MessageWindow(this);
            mWindow.AssignHandle(aHandle);
        }

        private void DeviceChanged(ref Message m)
        {
            int evt = m.WParam.ToInt32();
            if (!Enabled || (evt != DBT_DEVICEARRIVAL && evt != DBT_DEVICEREMOVECOMPLETE) || m.LParam == IntPtr.Zero)
                return;
            DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
            if (vol.dbcv_devicetype != DBT_DEVTYP_VOLUME)
                return;
            DeviceVolumeAction handler = (evt == DBT_DEVICEARRIVAL) ? OnVolumeInserted : OnVolumeRemoved;
            if (handler == null)
                return;
            int mask = vol.dbcv_unitmask;
            if (AsynchronousEvents)
                ThreadPool.QueueUserWorkItem(delegate { handler(mask); });
            else
                handler(mask);
        }

        public void Dispose()
        {
            if (mWindow != null)
            {
                mWindow.ReleaseHandle();
                mWindow = null;
            }
        }

        private class MessageWindow : NativeWindow
        {
            private readonly DeviceVolumeMonitor mMonitor;

            public MessageWindow(DeviceVolumeMonitor monitor)
            {
                mMonitor = monitor;
            }

            // Mono hands each message to every NativeWindow of the handle (the form's own too), so passing it
            // on again would run the default handling twice and shift the form's client area; Windows chains them.
            private static readonly bool mMono = Type.GetType("Mono.Runtime") != null;

            protected override void WndProc(ref Message m)
            {
                if (!mMono)
                    base.WndProc(ref m);
                if (m.Msg == WM_DEVICECHANGE)
                    mMonitor.DeviceChanged(ref m);
            }
        }
    }
}
