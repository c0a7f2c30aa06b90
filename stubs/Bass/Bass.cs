// Stand-in for the BASS audio engine (Un4seen.Bass, native bass.dll can't be had): a silent engine.
// One output device; a stream opens from a readable audio file (length by TagLibSharp), its position runs
// with the clock while playing, POS and END syncs fire when the position passes them, FFT and levels are zeros.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Un4seen.Bass
{
    public delegate void SYNCPROC(int handle, int channel, int data, IntPtr user);

    [Flags]
    public enum BASSFlag
    {
        BASS_DEFAULT = 0,
        BASS_SAMPLE_FLOAT = 0x1,
        BASS_STREAM_PRESCAN = 0x2,
        BASS_STREAM_AUTOFREE = 0x4,
        BASS_STREAM_DECODE = 0x8,
        BASS_MIXER_END = 0x10,
        BASS_MIXER_DOWNMIX = 0x20,
        BASS_MIXER_BUFFER = 0x40,
        BASS_MIXER_NORAMPIN = 0x80
    }

    public enum BASSInit { BASS_DEVICE_DEFAULT = 0 }
    public enum BASSConfig { BASS_CONFIG_UPDATEPERIOD, BASS_CONFIG_FLOATDSP }
    public enum BASSAttribute { BASS_ATTRIB_VOL, BASS_ATTRIB_PAN }
    public enum BASSSync { BASS_SYNC_POS, BASS_SYNC_END }
    public enum BASSLevel { BASS_LEVEL_STEREO }
    public enum BASSData { BASS_DATA_FFT4096 = -4096 }
    public enum BASSFXType { BASS_FX_PEAKEQ }

    public class BASS_DEVICEINFO
    {
        public string name;
    }

    public class BASS_CHANNELINFO
    {
        public int freq;
        public int chans;
    }

    public static class BassNet
    {
        // The stand-in needs no registration.
        public static void Registration(string email, string key)
        {
        }
    }

    public static class Utils
    {
        public static int FFTFrequency2Index(int frequency, int length, int samplerate)
        {
            return Math.Min(length / 2, (int)Math.Round((double)frequency * length / samplerate));
        }
    }

    public static class Bass
    {
        internal class Sync
        {
            public int Id;
            public BASSSync Type;
            public long Param;
            public SYNCPROC Proc;
            public IntPtr User;
        }

        internal class Channel
        {
            public double Length;       // seconds; infinite for mixers and buffer streams
            public int Freq = 44100;
            public int Chans = 2;
            public BASSFlag Flags;
            public double Pos;          // seconds
            public bool Playing;
            public bool IsMixer;
            public int Mixer;           // mixer this channel is a source of
            public Dictionary<BASSAttribute, float> Attribs = new Dictionary<BASSAttribute, float>();
            public List<Sync> Syncs = new List<Sync>();
            public int BytesPerSecond { get { return Freq * Chans * ((Flags & BASSFlag.BASS_SAMPLE_FLOAT) != 0 ? 4 : 2); } }
        }

        internal static readonly object Lock = new object();
        internal static readonly Dictionary<int, Channel> Channels = new Dictionary<int, Channel>();
        private static readonly Dictionary<int, int> s_FX = new Dictionary<int, int>();       // fx -> channel
        private static readonly Dictionary<int, object> s_FXParams = new Dictionary<int, object>();
        private static readonly Dictionary<BASSConfig, int> s_Config = new Dictionary<BASSConfig, int>();
        /// <summary>
        /// Only one device, named Default, is listed here, whereas BASS lists a No sound device at
        /// index 0 and the system's real outputs after it.
        /// </summary>
        private static readonly BASS_DEVICEINFO[] s_Devices = { new BASS_DEVICEINFO { name = "Default" } };
        private static int s_NextHandle = 1;
        private static Timer s_Clock;
        private static readonly Stopwatch s_Watch = Stopwatch.StartNew();
        private static double s_LastTick;

        internal static int Add(Channel c)
        {
            lock (Lock)
            {
                int h = s_NextHandle++;
                Channels[h] = c;
                return h;
            }
        }

        private static Channel Get(int handle)
        {
            Channel c;
            Channels.TryGetValue(handle, out c);
            return c;
        }

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            // Nothing is set up: any call with device -1 or 0 succeeds, a repeated one too, and no
            // other call here needs it first, where BASS fails a second BASS_Init on the same
            // device and fails calls made before initialisation.
            return device >= -1 && device < s_Devices.Length;
        }

        public static bool BASS_Free()
        {
            lock (Lock)
            {
                Channels.Clear();
                s_FX.Clear();
                s_FXParams.Clear();
            }
            return true;
        }

        public static bool BASS_SetConfig(BASSConfig option, int newvalue)
        {
            lock (Lock)
            {
                // The value is only stored and nothing here reads it, while BASS changes its
                // update period or DSP sample format through these options.
                s_Config[option] = newvalue;
            }
            return true;
        }

        public static BASS_DEVICEINFO[] BASS_GetDeviceInfos()
        {
            return s_Devices;
        }

        // Format plugins are native libraries; the stand-in loads none.
        public static int BASS_PluginLoad(string file)
        {
            return 0;
        }

        public static bool BASS_PluginFree(int handle)
        {
            return true;
        }

        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            // The offset and length arguments are ignored and the whole file is taken, where BASS
            // streams only that part; a file TagLibSharp can't read, or one with zero duration,
            // gives 0.
            var c = new Channel { Flags = flags };
            try
            {
                using (var f = TagLib.File.Create(file))
                {
                    c.Length = f.Properties.Duration.TotalSeconds;
                    if (f.Properties.AudioSampleRate > 0) c.Freq = f.Properties.AudioSampleRate;
                    if (f.Properties.AudioChannels > 0) c.Chans = f.Properties.AudioChannels;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            if (c.Length <= 0)
                return 0;
            return Add(c);
        }

        public static bool BASS_StreamFree(int handle)
        {
            lock (Lock)
            {
                if (!Channels.Remove(handle))
                    return false;
                foreach (var fx in s_FX.Where(p => p.Value == handle).Select(p => p.Key).ToList())
                {
                    s_FX.Remove(fx);
                    s_FXParams.Remove(fx);
                }
                return true;
            }
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null || (c.Flags & BASSFlag.BASS_STREAM_DECODE) != 0)
                    return false;
                if (restart || c.Pos >= c.Length)
                    c.Pos = 0;
                c.Playing = true;
                if (s_Clock == null)
                {
                    s_LastTick = s_Watch.Elapsed.TotalSeconds;
                    s_Clock = new Timer(Tick, null, 40, 40);
                }
                return true;
            }
        }

        public static bool BASS_ChannelPause(int handle)
        {
            // Pause is the same as Stop here and succeeds on any known channel, where BASS fails
            // BASS_ChannelPause on a channel that isn't playing.
            return BASS_ChannelStop(handle);
        }

        public static bool BASS_ChannelStop(int handle)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null)
                    return false;
                c.Playing = false;
                return true;
            }
        }

        public static long BASS_ChannelGetLength(int handle)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null || c.IsMixer || double.IsInfinity(c.Length))
                    return -1;
                return Seconds2Bytes(c, c.Length);
            }
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            lock (Lock)
            {
                var c = Get(handle);
                return c == null ? -1 : Seconds2Bytes(c, c.Pos);
            }
        }

        public static bool BASS_ChannelSetPosition(int handle, long pos)
        {
            lock (Lock)
            {
                var c = Get(handle);
                return c != null && SetPos(c, (double)pos / c.BytesPerSecond);
            }
        }

        public static bool BASS_ChannelSetPosition(int handle, double seconds)
        {
            lock (Lock)
            {
                var c = Get(handle);
                return c != null && SetPos(c, seconds);
            }
        }

        private static bool SetPos(Channel c, double seconds)
        {
            if (seconds < 0 || seconds > c.Length)
                return false;
            c.Pos = seconds;
            return true;
        }

        public static long BASS_ChannelSeconds2Bytes(int handle, double pos)
        {
            lock (Lock)
            {
                var c = Get(handle);
                return c == null ? -1 : Seconds2Bytes(c, pos);
            }
        }

        private static long Seconds2Bytes(Channel c, double pos)
        {
            // Whole sample frames, as a stream is read frame by frame.
            return (long)(pos * c.Freq) * (c.BytesPerSecond / c.Freq);
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null || pos < 0)
                    return -1;
                return (double)pos / c.BytesPerSecond;
            }
        }

        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null)
                    return false;
                c.Attribs[attrib] = value;
                return true;
            }
        }

        public static int BASS_ChannelGetData(int handle, float[] buffer, int length)
        {
            lock (Lock)
            {
                // Any length other than BASS_DATA_FFT4096 gives -1 here, where BASS also returns
                // raw sample data and other FFT sizes.
                if (Get(handle) == null || length != (int)BASSData.BASS_DATA_FFT4096)
                    return -1;
                // A 4096 sample FFT gives 2048 magnitudes; the stand-in plays silence.
                int n = Math.Min(buffer.Length, 2048);
                Array.Clear(buffer, 0, n);
                return n * 4;
            }
        }

        public static bool BASS_ChannelGetLevel(int handle, float[] level, float length, BASSLevel flags)
        {
            List<Action> fire = new List<Action>();
            lock (Lock)
            {
                var c = Get(handle);
                // A stopped or paused channel that isn't a decoding one still returns true here,
                // where BASS returns false for a channel that isn't playing.
                if (c == null || c.Pos >= c.Length)
                    return false;
                Array.Clear(level, 0, level.Length);
                // On a decoding channel the level is taken from the next data, which is consumed.
                if ((c.Flags & BASSFlag.BASS_STREAM_DECODE) != 0)
                    Advance(handle, c, length, fire);
            }
            fire.ForEach(a => a());
            return true;
        }

        public static BASS_CHANNELINFO BASS_ChannelGetInfo(int handle)
        {
            var info = new BASS_CHANNELINFO();
            return BASS_ChannelGetInfo(handle, info) ? info : null;
        }

        public static bool BASS_ChannelGetInfo(int handle, BASS_CHANNELINFO info)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null)
                    return false;
                info.freq = c.Freq;
                info.chans = c.Chans;
                return true;
            }
        }

        public static int BASS_ChannelSetSync(int handle, BASSSync type, long param, SYNCPROC proc, IntPtr user)
        {
            lock (Lock)
            {
                var c = Get(handle);
                if (c == null)
                    return 0;
                var s = new Sync { Id = s_NextHandle++, Type = type, Param = param, Proc = proc, User = user };
                c.Syncs.Add(s);
                return s.Id;
            }
        }

        public static bool BASS_ChannelRemoveSync(int handle, int sync)
        {
            lock (Lock)
            {
                var c = Get(handle);
                return c != null && c.Syncs.RemoveAll(s => s.Id == sync) > 0;
            }
        }

        // Effects are kept with their parameters on the channel; the stand-in has no sound to change.
        public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
        {
            lock (Lock)
            {
                // The type and priority arguments are ignored here; BASS uses them to create that
                // kind of effect and to order it among the channel's other effects.
                if (Get(handle) == null)
                    return 0;
                int fx = s_NextHandle++;
                s_FX[fx] = handle;
                return fx;
            }
        }

        public static bool BASS_FXSetParameters(int handle, object par)
        {
            lock (Lock)
            {
                if (!s_FX.ContainsKey(handle))
                    return false;
                s_FXParams[handle] = par;
                return true;
            }
        }

        private static void Tick(object state)
        {
            List<Action> fire = new List<Action>();
            lock (Lock)
            {
                double now = s_Watch.Elapsed.TotalSeconds;
                double dt = now - s_LastTick;
                s_LastTick = now;
                // Sources first, so a mixer sees in the same tick that its sources have ended.
                foreach (var p in Channels.Where(p => !p.Value.IsMixer).ToList())
                {
                    Channel m = p.Value.Mixer != 0 ? Get(p.Value.Mixer) : null;
                    if (p.Value.Mixer != 0 ? (m != null && m.Playing) : p.Value.Playing)
                        Advance(p.Key, p.Value, dt, fire);
                }
                foreach (var p in Channels.Where(p => p.Value.IsMixer && p.Value.Playing).ToList())
                {
                    p.Value.Pos += dt;
                    if ((p.Value.Flags & BASSFlag.BASS_MIXER_END) != 0 &&
                        !Channels.Values.Any(c => c.Mixer == p.Key && c.Pos < c.Length))
                    {
                        p.Value.Playing = false;
                        Fire(p.Key, p.Value, s => s.Type == BASSSync.BASS_SYNC_END, fire);
                    }
                }
            }
            fire.ForEach(a => a());
        }

        private static void Advance(int handle, Channel c, double dt, List<Action> fire)
        {
            if (c.Pos >= c.Length)
                return;
            long before = Seconds2Bytes(c, c.Pos);
            c.Pos = Math.Min(c.Length, c.Pos + dt);
            long after = Seconds2Bytes(c, c.Pos);
            Fire(handle, c, s => s.Type == BASSSync.BASS_SYNC_POS && s.Param > before && s.Param <= after, fire);
            if (c.Pos >= c.Length)
            {
                c.Playing = false;
                Fire(handle, c, s => s.Type == BASSSync.BASS_SYNC_END, fire);
                if ((c.Flags & BASSFlag.BASS_STREAM_AUTOFREE) != 0)
                    BASS_StreamFree(handle);
            }
        }

        private static void Fire(int handle, Channel c, Func<Sync, bool> match, List<Action> fire)
        {
            foreach (var s in c.Syncs.Where(match).ToList())
                fire.Add(() => s.Proc(s.Id, handle, 0, s.User));
        }
    }
}

namespace Un4seen.Bass.AddOn.Mix
{
    public static class BassMix
    {
        public static int BASS_Mixer_StreamCreate(int freq, int chans, BASSFlag flags)
        {
            return Bass.Add(new Bass.Channel { Freq = freq, Chans = chans, Flags = flags | BASSFlag.BASS_SAMPLE_FLOAT, IsMixer = true, Length = double.PositiveInfinity });
        }

        public static bool BASS_Mixer_StreamAddChannel(int handle, int channel, BASSFlag flags)
        {
            lock (Bass.Lock)
            {
                Bass.Channel m, c;
                if (!Bass.Channels.TryGetValue(handle, out m) || !m.IsMixer || !Bass.Channels.TryGetValue(channel, out c) ||
                    (c.Flags & BASSFlag.BASS_STREAM_DECODE) == 0)
                    return false;
                c.Mixer = handle;
                // Of the flags only BASS_STREAM_AUTOFREE is kept; BASS_MIXER_DOWNMIX,
                // BASS_MIXER_BUFFER and BASS_MIXER_NORAMPIN have no effect here, while BassMix
                // applies them.
                c.Flags |= flags & BASSFlag.BASS_STREAM_AUTOFREE;
                return true;
            }
        }

        public static bool BASS_Mixer_ChannelSetPosition(int handle, long pos)
        {
            return Bass.BASS_ChannelSetPosition(handle, pos);
        }
    }
}

namespace Un4seen.Bass.AddOn.Fx
{
    public static class BassFx
    {
        public static int BASS_FX_GetVersion()
        {
            // A constant is returned here rather than the version of a loaded add-on.
            return 0x01000000;
        }
    }

    // Parameters of a peaking equalizer band (BASSFXType.BASS_FX_PEAKEQ).
    public class BASS_FX_PEAKEQ
    {
        public float fCenter;
        public float fBandwidth;
        public float fGain;

        public BASS_FX_PEAKEQ(float center, float bandwidth, float gain)
        {
            fCenter = center;
            fBandwidth = bandwidth;
            fGain = gain;
        }
    }
}

namespace Un4seen.Bass.Misc
{
    // Copies a channel's data into a playing buffer stream (used for ASIO output).
    public class DSP_BufferStream : IDisposable
    {
        public int ChannelHandle { get; set; }
        public int BufferStream { get; private set; }
        public int ChannelSampleRate { get { var i = Bass.BASS_ChannelGetInfo(ChannelHandle); return i == null ? 0 : i.freq; } }
        public int ChannelNumChans { get { var i = Bass.BASS_ChannelGetInfo(ChannelHandle); return i == null ? 0 : i.chans; } }

        public bool Start()
        {
            var info = Bass.BASS_ChannelGetInfo(ChannelHandle);
            if (info == null)
                return false;
            // The buffer stream gets the channel's rate and channel count, but nothing ever feeds
            // or plays it; the library class copies the channel's data into it from a DSP
            // callback.
            BufferStream = Bass.Add(new Bass.Channel { Freq = info.freq, Chans = info.chans, Flags = BASSFlag.BASS_SAMPLE_FLOAT, Length = double.PositiveInfinity });
            return true;
        }

        public bool Stop()
        {
            bool ok = Bass.BASS_StreamFree(BufferStream);
            BufferStream = 0;
            return ok;
        }

        public void Dispose()
        {
            if (BufferStream != 0)
                Stop();
        }
    }
}
