/*
 * Defines an ApplicationException subclass whose only constructor hands its message unchanged to
 * the base class.
 */
using System;

namespace SytaTix
{
    /// <summary>
    /// DeviceVolumeMonitor specific ApplicationException.
    /// </summary>
    public class DeviceVolumeMonitorException : ApplicationException
    {
        public DeviceVolumeMonitorException(string aMessage)
            : base(aMessage)
        {

        }
    }
}
