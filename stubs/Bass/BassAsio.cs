// Stand-in for the BASS ASIO add-on (Un4seen.BassAsio, native bassasio.dll can't be had): there is no ASIO
// device here, so the device list is empty and every device call fails.
using System;

namespace Un4seen.BassAsio
{
    public enum BASSASIOInit { BASS_ASIO_THREAD = 1 }

    [Flags]
    public enum BASSASIOReset { BASS_ASIO_RESET_ENABLE = 1, BASS_ASIO_RESET_JOIN = 2 }

    public enum BASSASIOFormat { BASS_ASIO_FORMAT_UNKNOWN, BASS_ASIO_FORMAT_FLOAT }

    public class BASS_ASIO_DEVICEINFO
    {
        public string name;
    }

    public class BASS_ASIO_INFO
    {
        public int outputs;
    }

    public class BASS_ASIO_CHANNELINFO
    {
        public string name;
    }

    public static class BassAsio
    {
        // -1: no ASIO device.
        private static int s_Error;

        public static BASS_ASIO_DEVICEINFO[] BASS_ASIO_GetDeviceInfos() { return new BASS_ASIO_DEVICEINFO[0]; }
        /// <summary>
        /// Init always fails here and sets -1 as the error code, whereas the real add-on opens the
        /// ASIO device when one exists.
        /// </summary>
        public static bool BASS_ASIO_Init(int device, BASSASIOInit flags) { s_Error = -1; return false; }
        public static int BASS_ASIO_ErrorGetCode() { return s_Error; }
        public static int BASS_ASIO_GetDevice() { return -1; }
        public static bool BASS_ASIO_SetDevice(int device) { return false; }
        public static BASS_ASIO_INFO BASS_ASIO_GetInfo() { return null; }
        public static BASS_ASIO_CHANNELINFO BASS_ASIO_ChannelGetInfo(bool input, int channel) { return null; }
        public static bool BASS_ASIO_Stop() { return false; }
        public static bool BASS_ASIO_ChannelReset(bool input, int channel, BASSASIOReset flags) { return false; }
        public static bool BASS_ASIO_ChannelJoin(bool input, int channel, int channel2) { return false; }
        public static bool BASS_ASIO_ChannelEnableMirror(int channel, bool input2, int channel2) { return false; }
        public static bool BASS_ASIO_ChannelSetFormat(bool input, int channel, BASSASIOFormat format) { return false; }
        public static bool BASS_ASIO_ChannelSetRate(bool input, int channel, double rate) { return false; }
        public static bool BASS_ASIO_SetRate(double rate) { return false; }
        public static bool BASS_ASIO_Free() { return false; }
    }

    public class BassAsioHandler : IDisposable
    {
        /// <summary>
        /// Device, channel and format are ignored, and Start, Pause and Stop always return false,
        /// unlike the real handler.
        /// </summary>
        public BassAsioHandler(int device, int channel, int stream, BASSASIOFormat format)
        {
            OutputChannel = stream;
        }

        public bool UseInput { get; set; }
        public int OutputChannel { get; set; }
        public float Pan { get; set; }
        public float Volume { get; set; }

        public bool Start(int buflen, int threads) { return false; }
        public bool Pause(bool pause) { return false; }
        public bool Stop() { return false; }
        public void Dispose() { }
    }
}
