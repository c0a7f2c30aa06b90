/*
 * Plays audio files through the BASS library, either on a normal output device or on an ASIO
 * device, and feeds position, FFT and waveform data to the visualization controls. Connect picks
 * the device from the project settings and initializes BASS and its plugins. OpenFile builds the
 * stream chain for one file: a plain stream, a decoding stream inside a mixer, or a decoding
 * stream pulled by a BassAsioHandler with a DSP_BufferStream copy for the spectrum. Play, Pause
 * and Stop drive the transport flags, and the IsPlaying setter starts and stops the position
 * timer. In gapless or mixer mode, a position sync near the end of a track opens the next playlist
 * file into the queued handle, and the end sync hands over to PlayCurrentStream, which swaps the
 * queued handle in as the current track. Sync callbacks post their UI work through
 * SynchronizedInvoke, and property changes are raised on the waveform control's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using KS.Common;
using Un4seen.Bass;
using Un4seen.Bass.Misc;
using Un4seen.Bass.AddOn.Mix;
using Un4seen.Bass.AddOn.Fx;

using Un4seen.BassAsio;

using TagLib;
using WPFSoundVisualizationLib;

namespace SytaTix
{
    /// <summary>
    /// State here is shared by the UI thread, the waveform background worker and BASS sync
    /// callbacks; the sync callbacks post most of their work to UI controls with BeginInvoke
    /// instead of doing it on the BASS thread.
    /// </summary>
    public class BassEngine : IWaveformPlayer, ISpectrumPlayer, IDisposable
    {
        #region Initialization
        /// <summary>
        /// The sync delegates live in readonly fields so they stay referenced for as long as BASS
        /// may call them; a delegate created inline could be collected by the GC while native code
        /// still holds a pointer to it.
        /// </summary>
        private readonly SYNCPROC endTrackSyncProc;
        private readonly SYNCPROC repeatSyncProc;
        private readonly SYNCPROC mixerEnqueueSyncProc;

        /// <summary>
        /// Set only by Connect: it is true when bass_aac.dll exists in the application folder and
        /// BASS loaded it.
        /// </summary>
        private bool m_HasPluginAAC = false;
        public bool HasPluginAAC
        {
            get { return m_HasPluginAAC; }
        }

        private bool m_HasPluginAC3 = false;
        public bool HasPluginAC3
        {
            get { return m_HasPluginAC3; }
        }

        private bool m_Initialized = false;
        public bool Initialized
        {
            get { return m_Initialized; }
        }

        /// <summary>
        /// Read when streams are built, so a change takes effect at the next OpenFile. When true,
        /// the file stream is a decoding channel added to m_MixerStream, and ActiveStreamHandle
        /// returns the mixer.
        /// </summary>
        private bool m_UseMixer;
        public bool UseMixer
        {
            get { return m_UseMixer; }
            set
            {
                if (m_UseMixer != value)
                {
                    m_UseMixer = value;
                    NotifyPropertyChanged("UseMixer");
                }
            }
        }

        /// <summary>
        /// Gapless or UseMixer turns on pre-queueing of the next track (SetUpMixerSync,
        /// OpenQueuedFile) and the takeover of the queued handle in PlayCurrentStream.
        /// </summary>
        private bool m_Gapless = true;
        public bool Gapless
        {
            get { return m_Gapless; }
            set
            {
                if (m_Gapless != value)
                {
                    m_Gapless = value;
                    NotifyPropertyChanged("Gapless");
                }
            }
        }

        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread. Initialize sets it to 500 ms, and only
        /// the IsPlaying setter starts or stops it.
        /// </summary>
        private readonly System.Windows.Forms.Timer positionTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Passed as the length argument of BASS_ChannelGetData to request a 4096-sample FFT, which
        /// fills 2048 float bins; GetFFTFrequencyIndex uses the same FFT size.
        /// </summary>
        private readonly int maxFFT = (int)BASSData.BASS_DATA_FFT4096;
        /// <summary>
        /// Used for BASS_Init and for creating the mixer. OpenFile overwrites it with the frequency
        /// of the stream it opened, so later mixers, later Connect calls and the FFT bin mapping
        /// follow the last opened file.
        /// </summary>
        private int m_SampleFrequency = 44100;
        /// <summary>
        /// Kept so that OpenQueuedFile can give a newly queued stream the same volume as the one
        /// that is playing.
        /// </summary>
        private float m_LastVolume = 1.0f;
        /// <summary>
        /// -1 asks BASS_Init for the default device. After Connect it is an index into the BASS
        /// device list or into the ASIO device list, depending on m_IsAsioDevice.
        /// </summary>
        private int m_DeviceID = -1;
        /// <summary>
        /// The first channel of the ASIO output pair whose name matched the project setting;
        /// Connect resets it to 0.
        /// </summary>
        private int m_AsioChannel = -1;

        /// <summary>
        /// Initialize, and through it Connect, runs before the sync delegates exist. This is
        /// harmless because no stream is opened at that point. The worker must support
        /// cancellation, because GenerateWaveformData calls CancelAsync when a new file arrives
        /// while a run is busy.
        /// </summary>
        public BassEngine()
        {
            BassNet.Registration("registered.user@mail.example", "YOUR-BASS-REGISTRATION-KEY");
            Initialize();
            endTrackSyncProc = new SYNCPROC(EndTrack);
            repeatSyncProc = new SYNCPROC(RepeatCallback);
            mixerEnqueueSyncProc = new SYNCPROC(MixerEnqueue);

            waveformGenerateWorker.DoWork += new DoWorkEventHandler(waveformGenerateWorker_DoWork);
            waveformGenerateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(waveformGenerateWorker_RunWorkerCompleted);
            waveformGenerateWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Maps a frequency in Hz to a bin of the 4096-point FFT at the current sample rate. For
        /// example, 1000 Hz at 44100 Hz works out to 1000*4096/44100, about 92.9, so it lands near
        /// bin 92 or 93.
        /// </summary>
        public int GetFFTFrequencyIndex(int frequency)
        {
            return Utils.FFTFrequency2Index(frequency, 4096, m_SampleFrequency);
        }

        /// <summary>
        /// In ASIO mode the file stream is a decoding channel pulled by the ASIO handler, so the
        /// FFT is taken from the DSP copy's buffer stream instead. The method returns false in ASIO
        /// mode when no copy exists. A BASS result of -1 (error) or 0 also yields false.
        /// </summary>
        public bool GetFFTData(float[] fftDataBuffer)
        {
            if (m_IsAsioDevice)
            {
                if (m_CopyDSP != null)
                {
                    return Bass.BASS_ChannelGetData(m_CopyDSP.BufferStream, fftDataBuffer, maxFFT) > 0;
                }
            }
            else
            {
                return Bass.BASS_ChannelGetData(ActiveStreamHandle, fftDataBuffer, maxFFT) > 0;
            }
            return false;
        }
        #endregion

        #region Repeat Part
        /// <summary>
        /// 0 means no repeat sync is installed; SetRepeatRange and ClearRepeatRange check it before
        /// removing a sync.
        /// </summary>
        private int repeatSyncId;
        private double repeatStartTime;

        /// <summary>
        /// Converts endTime to a byte position by its share of ChannelLength. For example, a 120 s
        /// stereo float stream at 44100 Hz is 42,336,000 bytes, so endTime 30 gives 10,584,000.
        /// When playback reaches that byte, RepeatCallback seeks back to startTime. Any earlier
        /// repeat sync is removed first, so only one is active at a time.
        /// </summary>
        public void SetRepeatRange(double startTime, double endTime)
        {
            if (repeatSyncId != 0)
            {
                Bass.BASS_ChannelRemoveSync(FileStreamHandle, repeatSyncId);
            }

            long length = Bass.BASS_ChannelGetLength(FileStreamHandle);
            repeatStartTime = startTime;
            long cueEndPos = (long)((endTime / ChannelLength) * length);

			repeatSyncId = Bass.BASS_ChannelSetSync(
                FileStreamHandle,
                BASSSync.BASS_SYNC_POS,
                cueEndPos,
                repeatSyncProc,
                IntPtr.Zero
            );
        }

        /// <summary>
        /// Does nothing unless a repeat sync exists. The selection fields are reset directly, not
        /// through the SelectionEnd setter, so no new sync is installed.
        /// </summary>
        public void ClearRepeatRange()
        {
            if (repeatSyncId != 0)
            {
                Bass.BASS_ChannelRemoveSync(FileStreamHandle, repeatSyncId);
                repeatSyncId = 0;
                repeatStartTime = 0;
                m_SelectionBegin = TimeSpan.Zero;
                m_SelectionEnd = TimeSpan.Zero;
            }
        }
        #endregion

        #region Position Properties and Event Handler

        /// <summary>
        /// The track length in seconds. SetChannelLength sets it from the file stream, and
        /// ChannelPosition uses it as the upper bound for seeks.
        /// </summary>
        private double m_ChannelLength = 0.0;
        public double ChannelLength
        {
            get { return m_ChannelLength; }
            protected set
            {
                if (m_ChannelLength != value)
                {
                    m_ChannelLength = value;
                    NotifyPropertyChanged("ChannelLength");
                }
            }
        }

        private double currentChannelPosition = 0.0;
        /// <summary>
        /// The setter clamps the value to the range 0 to ChannelLength: on a 120 s track, 130
        /// becomes 120 and -5 becomes 0. inChannelSet makes a nested set during the change
        /// notification a no-op. When the timer is the caller, inChannelTimerUpdate is set, so the
        /// value only mirrors playback and no seek is issued.
        /// </summary>
        public double ChannelPosition
        {
            get { return currentChannelPosition; }
            set
            {
                if (!inChannelSet)
				{
					inChannelSet = true;
                    double position = currentChannelPosition;
                    double seekTo = Math.Max(0.0, Math.Min(value, this.ChannelLength));

                    if (!inChannelTimerUpdate)
                    {
                        // In mixer mode the file stream is a decoding source inside the mixer. The
                        // seek goes to that source through BassMix, and the mixer's own position
                        // is reset alongside it.
                        if (m_UseMixer)
                        {
                            Bass.BASS_ChannelSetPosition(m_MixerStream, 0);
                            BassMix.BASS_Mixer_ChannelSetPosition(FileStreamHandle, Bass.BASS_ChannelSeconds2Bytes(FileStreamHandle, seekTo));
                        }
                        else
                        {
                            Bass.BASS_ChannelSetPosition(ActiveStreamHandle, Bass.BASS_ChannelSeconds2Bytes(ActiveStreamHandle, seekTo));
                        }
					}

					currentChannelPosition = seekTo;
                    if (position != currentChannelPosition)
                    {
                        NotifyPropertyChanged("ChannelPosition");
                    }
					inChannelSet = false;
				}
            }
        }

        /// <summary>
        /// Every 500 ms the position is read from FileStreamHandle and not from ActiveStreamHandle.
        /// In mixer mode this reports the track's position rather than the mixer's.
        /// </summary>
        private void positionTimer_Tick(object sender, EventArgs e)
        {
            if (ActiveStreamHandle == 0)
            {
                ChannelPosition = 0;
                return;
            }

            // The flag tells the ChannelPosition setter that this value comes from playback, so it
            // records the value without seeking back into the stream.
            inChannelTimerUpdate = true;
            ChannelPosition = Bass.BASS_ChannelBytes2Seconds(FileStreamHandle, Bass.BASS_ChannelGetPosition(FileStreamHandle));
            inChannelTimerUpdate = false;
        }

        private bool inChannelSet = false;
        private bool inChannelTimerUpdate = false;

        /// <summary>
        /// Holds per-20 ms levels for the whole file as left/right pairs. The waveform worker
        /// stores it when a run ends.
        /// </summary>
        private float[] fullLevelData;

        /// <summary>
        /// Compressed peak points as left/right pairs. The setter notifies only when a different
        /// array reference is assigned, which is why the worker always assigns clones.
        /// </summary>
        private float[] waveformData;
        public float[] WaveformData
        {
            get { return this.waveformData; }
            protected set
            {
                float[] original = this.waveformData;
                this.waveformData = value;
                if (original != this.waveformData)
                {
                    NotifyPropertyChanged("WaveformData");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Marshals the event onto the waveform control's thread, because the waveform worker
        /// thread also sets notifying properties.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                SynchronizedInvoke.Invoke(Program.fMainForm.ucWaveForm1, () =>
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                });
            }
        }
        #endregion

        #region Single Instance
        /// <summary>
        /// The shared engine. SetPan, SetVolume and Reconnect reach stream state through this
        /// instance.
        /// </summary>
        public static BassEngine Instance { get { return Singleton<BassEngine>.Instance; } }
        #endregion

        #region Transport
        /// <summary>
        /// The method first seeks to repeatStartTime, which is 0 without a loop selection, so
        /// stopping inside a loop rewinds to the loop start. The ASIO path tears down the handler,
        /// file stream, mixer and DSP copy. After that, PlayCurrentStream finds no handler and
        /// returns false until OpenFile runs again. The other path only stops the active stream and
        /// keeps it.
        /// </summary>
        public void Stop()
        {
            ChannelPosition = this.repeatStartTime;

            if (FileStreamHandle != 0)
            {
                if (m_IsAsioDevice && _asioOut != null)
                {
                    _asioOut.Pause(false);
                    _asioOut.Stop();
                    _asioOut.Dispose();
                    _asioOut = null;

                    if (FileStreamHandle != 0)
                    {
                        Bass.BASS_ChannelStop(FileStreamHandle);
                        Bass.BASS_StreamFree(FileStreamHandle);
                        FileStreamHandle = 0;

                        ClearRepeatRange();
                        ChannelPosition = 0;
                    }

                    if (m_MixerStream != 0)
                    {
                        Bass.BASS_ChannelStop(m_MixerStream);
                        Bass.BASS_StreamFree(m_MixerStream);
                        m_MixerStream = 0;
                    }

                    if (m_CopyDSP != null)
                    {
                        if (m_CopyDSP.BufferStream != 0)
                            m_CopyDSP.Stop();
                        m_CopyDSP.Dispose();
                        m_CopyDSP = null;
                    }

                    m_IsAsioPaused = false;
                }
                else
                {
                    Bass.BASS_ChannelStop(ActiveStreamHandle);
                    Bass.BASS_ChannelSetPosition(FileStreamHandle, ChannelPosition);
                }
            }

            // Any queued next track is freed here so that a later Play cannot take it over.
            if(m_QueuedFileHandle != 0)
            {
                Bass.BASS_StreamFree(m_QueuedFileHandle);
                m_QueuedFileHandle = 0;
            }
            m_QueuedPath = "";

            // Clearing IsPlaying also stops the position timer through its setter.
            CanStop = false;
            CanPlay = true;
            CanPause = false;
            IsPlaying = false;
		}

		/// <summary>
		/// Acts only while playing. In ASIO mode, m_IsAsioPaused tells PlayCurrentStream to resume
		/// with Pause(false) instead of starting the handler again.
		/// </summary>
		public void Pause()
		{
			if (IsPlaying && CanPause)
			{
                if (m_IsAsioDevice)
                {
                    _asioOut.Pause(true);
                    m_IsAsioPaused = true;
                }
                else
                {
                    Bass.BASS_ChannelPause(ActiveStreamHandle);
                }
                CanPlay = true;
				CanPause = false;
				IsPlaying = false;
			}
		}

		/// <summary>
		/// The flags change only when PlayCurrentStream reports success. CanPlay is false while
		/// playing, so a second Play is ignored.
		/// </summary>
		public void Play()
		{
			if (CanPlay && PlayCurrentStream())
			{
				CanPause = true;
				CanPlay = false;
				CanStop = true;
				IsPlaying = true;
			}
		}
        #endregion

        /// <summary>
        /// Pan goes to the ASIO handler or to the active stream, which is the mixer in mixer mode.
        /// Unlike volume, it is not remembered for queued streams.
        /// </summary>
        public void SetPan(float value)
        {
            if (m_IsAsioDevice)
            {
                if (_asioOut != null)
                {
                    _asioOut.Pan = value;
                }
            }
            else
            {
                if (Instance.ActiveStreamHandle != 0)
                {
                    Bass.BASS_ChannelSetAttribute(Instance.ActiveStreamHandle, BASSAttribute.BASS_ATTRIB_PAN, value);
                }
            }
        }

        /// <summary>
        /// The value is stored before anything else, so queued streams get it even when no stream
        /// is open. In gapless mode without the mixer, each file stream has its own volume, so
        /// OpenQueuedFile copies this value to the queued stream.
        /// </summary>
        public void SetVolume(float value)
        {
            m_LastVolume = value;
            if (m_IsAsioDevice)
            {
                if (_asioOut != null)
                {
                    _asioOut.Volume = value;
                }
            }
            else
            {
                if (Instance.ActiveStreamHandle != 0)
                {
                    Bass.BASS_ChannelSetAttribute(Instance.ActiveStreamHandle, BASSAttribute.BASS_ATTRIB_VOL, value);
                }
            }
        }

        /// <summary>
        /// There is a single worker. pendingWaveformPath holds at most one waiting path, and a
        /// newer request overwrites an older one.
        /// </summary>
        private readonly BackgroundWorker waveformGenerateWorker = new BackgroundWorker();
        private string pendingWaveformPath;
        private DSP_BufferStream m_CopyDSP;

        private class WaveformGenerationParams
        {
            public WaveformGenerationParams(int points, string path)
            {
                this.Points = points;
                this.Path = path;
            }

            public int Points { get; protected set; }
            public string Path { get; protected set; }
        }

        /// <summary>
        /// 2000 points become an array of 4000 floats, because every point stores a left and a
        /// right peak.
        /// </summary>
        private const int waveformCompressedPointCount = 2000;

        /// <summary>
        /// If a run is busy, the path is stored and cancellation is requested.
        /// waveformGenerateWorker_RunWorkerCompleted then starts the stored path once the busy run
        /// ends.
        /// </summary>
        private void GenerateWaveformData(string path)
        {
            if (waveformGenerateWorker.IsBusy)
            {
                pendingWaveformPath = path;
                waveformGenerateWorker.CancelAsync();
                return;
            }

            if (!waveformGenerateWorker.IsBusy)
            {
                waveformGenerateWorker.RunWorkerAsync(new WaveformGenerationParams(waveformCompressedPointCount, path));
            }
        }

        private void waveformGenerateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A path stored while the run was busy starts the next run, also when the run finished
            // before it saw the cancellation.
            if (pendingWaveformPath != null && !waveformGenerateWorker.IsBusy)
            {
                // The pending path is cleared before restarting, so the next completion does not
                // start the same file again.
                string path = pendingWaveformPath;
                pendingWaveformPath = null;
                waveformGenerateWorker.RunWorkerAsync(new WaveformGenerationParams(waveformCompressedPointCount, path));
            }
        }

        /// <summary>
        /// The file is decoded a second time, as a float decoding stream separate from playback.
        /// Each BASS_ChannelGetLevel call with a 0.02 s length consumes 20 ms of decoded audio, so
        /// consecutive calls walk through the file frame by frame.
        /// </summary>
        private void waveformGenerateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WaveformGenerationParams waveformParams = e.Argument as WaveformGenerationParams;

            int stream = Bass.BASS_StreamCreateFile(waveformParams.Path, 0L, 0L, BASSFlag.BASS_STREAM_DECODE | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);
            // This is the number of bytes in 20 ms. For a stereo float stream at 44100 Hz, that is
            // 882 sample frames times 8 bytes, or 7056 bytes.
            int frameLength = (int)Bass.BASS_ChannelSeconds2Bytes(stream, 0.02f);
            // This is the number of whole 20 ms frames times 2, for a left and a right value per
            // frame. A 180 s file at 44100 Hz stereo float is 63,504,000 bytes, which is 9000
            // frames, so the array holds 18000 floats.
            int waveformDataLength = (int)((double)Bass.BASS_ChannelGetLength(stream) / frameLength) * 2;

            float[] waveformDataTmp = new float[waveformDataLength];
            float[] level = new float[2];

            float[] waveformCompressedPointsTmp = new float[waveformParams.Points * 2];
            List<int> waveMaxPointIndexes = new List<int>();
            // These are the end indexes of the compressed points. With 18000 values and 2000
            // points, point i ends at round(18000*i/2000) = 9*i, giving 9, 18, 27 and so on.
            for (int i = 1; i <= waveformParams.Points; i++)
            {
                waveMaxPointIndexes.Add((int)Math.Round(waveformDataLength * ((double)i / waveformParams.Points), 0));
            }

            float maxLeft = float.MinValue;
            float maxRight = float.MinValue;
            int currentPoint = 0;

            for (int i = 0; i < waveformDataLength; i += 2)
            {
                Bass.BASS_ChannelGetLevel(stream, level, 0.02f, BASSLevel.BASS_LEVEL_STEREO);
                waveformDataTmp[i] = level[0];
                waveformDataTmp[i + 1] = level[1];

                if (level[0] > maxLeft)
                {
                    maxLeft = level[0];
                }

                if (level[1] > maxRight)
                {
                    maxRight = level[1];
                }

                // When the running index passes the current boundary, the peak pair gathered so
                // far is stored and the maxima restart. With i stepping by 2 and the first
                // boundary at 9, i = 10 closes point 0.
                if (i > waveMaxPointIndexes[currentPoint])
                {
                    waveformCompressedPointsTmp[currentPoint * 2] = maxLeft;
                    waveformCompressedPointsTmp[(currentPoint * 2) + 1] = maxRight;

                    maxLeft = float.MinValue;
                    maxRight = float.MinValue;
                    currentPoint++;
                }

                // The check passes every 1024 frames, when i is a multiple of 2048. A clone is
                // assigned so that the setter sees a new reference and raises the change.
                if ((i & 2047) == 0)
                {
                    // update also midway during the process so we don't see a white waveform for so long
                    this.WaveformData = (float[])waveformCompressedPointsTmp.Clone();
                }

                // Cancellation is checked on every frame. After the break, the partial arrays
                // below are still published and the decoding stream is freed.
                if (waveformGenerateWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }

            float[] waveformCompressedPoints = (float[])waveformCompressedPointsTmp.Clone();

            this.fullLevelData = waveformDataTmp;
            this.WaveformData = waveformCompressedPoints;

            Bass.BASS_StreamFree(stream);
        }

        /// <summary>
        /// The plugin is looked up in the application folder. The method returns true only when the
        /// file exists and BASS_PluginLoad returned a non-zero handle.
        /// </summary>
        private bool LoadPlugIn(string PluginName)
        {
            String path = Strings.ApplicationPath(true) + PluginName;

            if(Strings.FileExists(path))
            {
                return (Bass.BASS_PluginLoad(path) != 0);
            }
            return false;
        }

        public int DeviceID
        {
            get { return m_DeviceID; }
        }

        public int AsioChannel
        {
            get { return m_AsioChannel; }
        }

        public bool IsAsioDevice
        {
            get { return m_IsAsioDevice; }
        }

        /// <summary>
        /// The Tick handler is added here once. Reconnect calls Connect directly and not this
        /// method, so the handler is never added twice.
        /// </summary>
        private void Initialize()
        {
            positionTimer.Interval = 500;
            positionTimer.Tick += new EventHandler(positionTimer_Tick);

            IsPlaying = false;

            Connect();
        }

        #region Init Bass
        /// <summary>
        /// Chosen by Connect. It decides whether streams are routed through BassAsio or played by
        /// BASS directly.
        /// </summary>
        private bool m_IsAsioDevice = false;
        /// <summary>
        /// Pause sets it in ASIO mode, and Stop and OpenFile clear it.
        /// </summary>
        private bool m_IsAsioPaused = false;
        private BassAsioHandler _asioOut;
        /// <summary>
        /// Holds the info of the ASIO output channel whose name matched the project setting. It
        /// stays null when no channel matched.
        /// </summary>
        private BASS_ASIO_CHANNELINFO m_AsioOutputChannel = null;

        /// <summary>
        /// Runs only when the project uses the internal player; otherwise it returns with
        /// m_Initialized false. The device name is matched first against the BASS output devices,
        /// then against the ASIO devices, and the position in the matching list becomes m_DeviceID.
        /// An empty name keeps -1, the default device. An unknown name shows a message and also
        /// falls back to the default device.
        /// </summary>
        private void Connect()
        {
            m_Initialized = false;

            if (Program.Project.Player != clsProject.enuPlayers.Internal)
                return;

            m_DeviceID = -1;
            m_AsioChannel = 0;
            m_AsioOutputChannel = null;

            m_IsAsioDevice = false;

            String audioDevice = Program.Project.AudioDevice;
            String asioCh = Program.Project.AsioChannel;

            if (audioDevice != "")
            {
                BASS_DEVICEINFO[] infos = Bass.BASS_GetDeviceInfos();
                int i = 0;
                foreach (BASS_DEVICEINFO info in infos)
                {
                    if(info.name == audioDevice)
                    {
                        m_DeviceID = i;
                        m_IsAsioDevice = false;
                        break;
                    }
                    i++;
                }

                if(DeviceID < 0)
                {
                    BASS_ASIO_DEVICEINFO[] asioInfos = BassAsio.BASS_ASIO_GetDeviceInfos();
                    i = 0;
                    foreach (BASS_ASIO_DEVICEINFO info in asioInfos)
                    {
                        if(info.name == audioDevice)
                        {
                            m_DeviceID = i;
                            m_IsAsioDevice = true;
                            break;
                        }
                        i++;
                    }
                }

                if(m_DeviceID < 0)
                {
                    Program.ErrMsgBox("could not find device\r\n" + audioDevice + "\r\n\r\nusing windows mapper.");
                }
            }

            bool bass_init = false;
            if (m_IsAsioDevice)
            {
                // In ASIO mode, BASS still runs on the default device for decoding and for the DSP
                // copy stream. An update period of 0 turns off BASS's automatic playback buffer
                // updates. bass_init is set to true whatever BASS_Init and the ASIO calls
                // returned.
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_UPDATEPERIOD, 0);
                Bass.BASS_Init(-1, m_SampleFrequency, BASSInit.BASS_DEVICE_DEFAULT, Program.fMainForm.Handle);

                if(BassAsio.BASS_ASIO_Init(m_DeviceID, BASSASIOInit.BASS_ASIO_THREAD))
                { 
                    if(BassAsio.BASS_ASIO_GetDevice() == m_DeviceID || BassAsio.BASS_ASIO_SetDevice(m_DeviceID))
                    { 
                        BASS_ASIO_INFO info = BassAsio.BASS_ASIO_GetInfo();
                        if(info != null)
                        {
                            // The loop steps through the outputs two at a time and checks only the
                            // first channel of each pair against the project's channel name. If
                            // none matches, m_AsioChannel stays 0.
                            for (int c = 0; c < info.outputs; c += 2)
                            {
                                BASS_ASIO_CHANNELINFO ci = BassAsio.BASS_ASIO_ChannelGetInfo(false, c);
                                if(ci != null)
                                {
                                    if(ci.name == asioCh)
                                    {
                                        m_AsioOutputChannel = ci;
                                        m_AsioChannel = c;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Program.ErrMsgBox(string.Format("AsioError = {0}", BassAsio.BASS_ASIO_ErrorGetCode()));
                        }
                    }
                    else
                    {
                        Program.ErrMsgBox(string.Format("AsioError = {0}", BassAsio.BASS_ASIO_ErrorGetCode()));
                    }
                }
                else
                {
                    Program.ErrMsgBox(string.Format("AsioError = {0}", BassAsio.BASS_ASIO_ErrorGetCode()));
                }

                bass_init = true;
            }
            else
            {
                // On a normal device, BASS refreshes its playback buffers itself through a
                // non-zero update period. Here, the result of BASS_Init decides whether the
                // plugins are loaded.
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_UPDATEPERIOD, 1);
                bass_init = Bass.BASS_Init(m_DeviceID, m_SampleFrequency, BASSInit.BASS_DEVICE_DEFAULT, Program.fMainForm.Handle);
            }

			if (bass_init)
			{
                Un4seen.Bass.Bass.BASS_PluginFree(0);   // free all loaded plugins

                // Loading Plugins

                LoadPlugIn("bassape.dll");
                // Only the AAC and AC3 load results are kept; the other formats are loaded when
                // their DLL exists, and failures are ignored.
                LoadPlugIn("bassflac.dll");
                LoadPlugIn("bass_mpc.dll");
                LoadPlugIn("basswma.dll");
                LoadPlugIn("bassmidi.dll");
                m_HasPluginAAC = LoadPlugIn("bass_aac.dll");
                m_HasPluginAC3 = LoadPlugIn("bass_ac3.dll");

                m_Initialized = true;
            }
            else
            {
                Program.ErrMsgBox("Bass initialization error!");
            }

            // If the FX library call throws, for example because its DLL is missing, the engine is
            // marked uninitialized even when BASS itself started. FLOATDSP makes DSP and FX
            // functions receive float samples.
            try
			{
                // this detects the presence of the FX extension
                BassFx.BASS_FX_GetVersion();
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_FLOATDSP, 1);     // enable FP FX
            }
            catch (Exception ex)
			{
                Program.ErrMsgBox("Bass initialization error!\r\n" + ex.Message);
                m_Initialized = false;
			}
        }
        #endregion

        #region File Open and Channel Handle
        /// <summary>
        /// If the requested file is already the queued next track, the call returns true without
        /// opening anything, so the queued stream stays for EndTrack and PlayCurrentStream to take
        /// over. Otherwise the old chain is stopped and freed, and a new one is built for the
        /// current mode. The method returns true only when an active stream exists and the end sync
        /// was set.
        /// </summary>
        public bool OpenFile(string path)
        {
            if (m_UseMixer || m_Gapless)
            {
                if (m_QueuedFileHandle != 0 && path == m_QueuedPath)
                {
                    return true;
                }
            }

            IsOpeningFile = true;
            // Stop in ASIO mode already frees the file stream and the mixer. In the other modes,
            // the old handles are freed just below.
            Stop();
            m_IsAsioPaused = false;

            if (FileStreamHandle != 0)
			{
                ClearRepeatRange();
				ChannelPosition = 0;
                Bass.BASS_StreamFree(FileStreamHandle);
			}

            if (m_MixerStream != 0)
            {
                Bass.BASS_StreamFree(m_MixerStream);
                m_MixerStream = 0;
            }

            // Under ASIO the mixer is also a decoding stream, because the ASIO handler pulls data
            // from it instead of BASS playing it.
            if (m_UseMixer)
            {
                if (m_IsAsioDevice)
                {
                    m_MixerStream = BassMix.BASS_Mixer_StreamCreate(m_SampleFrequency, 2, BASSFlag.BASS_MIXER_END | BASSFlag.BASS_MIXER_DOWNMIX | BASSFlag.BASS_STREAM_DECODE);
                }
                else
                {
                    m_MixerStream = BassMix.BASS_Mixer_StreamCreate(m_SampleFrequency, 2, BASSFlag.BASS_MIXER_END | BASSFlag.BASS_MIXER_DOWNMIX);
                }
            }

            // Stream flags by mode: ASIO and mixer use decoding streams that something else pulls.
            // Plain playback uses an AUTOFREE stream that BASS frees itself when it stops.
            if (System.IO.File.Exists(path))
			{
                if (m_IsAsioDevice)
                {
                    BassAsio.BASS_ASIO_Stop();
                    BassAsio.BASS_ASIO_ChannelReset(false, -1, BASSASIOReset.BASS_ASIO_RESET_ENABLE | BASSASIOReset.BASS_ASIO_RESET_JOIN);

                    FileStreamHandle = Bass.BASS_StreamCreateFile(path, 0L, 0L, BASSFlag.BASS_STREAM_DECODE | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN | BASSFlag.BASS_MIXER_BUFFER);
                }
                else if (m_UseMixer)
                {
                    FileStreamHandle = Bass.BASS_StreamCreateFile(path, 0L, 0L, BASSFlag.BASS_STREAM_DECODE | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);
                }
                else
                {
                    FileStreamHandle = Bass.BASS_StreamCreateFile(path, 0L, 0L, BASSFlag.BASS_STREAM_AUTOFREE | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);
                }

                if(m_UseMixer)
                {
                    // AUTOFREE frees the source when the mixer is done with it. MIXER_BUFFER keeps
                    // buffered source data for level and data queries through BassMix.
                    BassMix.BASS_Mixer_StreamAddChannel(m_MixerStream, FileStreamHandle, BASSFlag.BASS_STREAM_AUTOFREE | BASSFlag.BASS_MIXER_BUFFER);
                }

                SetChannelLength();

                // The ASIO handler plays ActiveStreamHandle, which is the mixer when one exists.
                // Channels 1 to chans-1 are joined to channel 0 so one channel feeds them all, and
                // a mono file is mirrored onto channel 1. For a stereo 48000 Hz file, channel 1 is
                // joined, and both the channel rate and the device rate become 48000.
                if (m_IsAsioDevice && this.FileStreamHandle != 0)
                {
                    BASS_CHANNELINFO info = Bass.BASS_ChannelGetInfo(FileStreamHandle);

                    if (_asioOut != null)
                    {
                        _asioOut.Stop();
                        _asioOut.Dispose();
                    }
                    _asioOut = new BassAsioHandler(m_DeviceID, m_AsioChannel, ActiveStreamHandle, BASSASIOFormat.BASS_ASIO_FORMAT_UNKNOWN);
                    _asioOut.UseInput = false;
                    for (int o = 1; o < info.chans; o++)
                    {
                        BassAsio.BASS_ASIO_ChannelJoin(false, o, 0);
                    }
                    if (info.chans == 1)
                    {
                        BassAsio.BASS_ASIO_ChannelEnableMirror(1, false, 0);
                    }

                    BassAsio.BASS_ASIO_ChannelSetFormat(false, 0, BASSASIOFormat.BASS_ASIO_FORMAT_FLOAT);
                    BassAsio.BASS_ASIO_ChannelSetRate(false, 0, info.freq);
                    BassAsio.BASS_ASIO_SetRate(info.freq);

                    // Any earlier DSP copy is disposed. The new copy takes its data from the file
                    // stream, and its buffer stream is played so that GetFFTData has data to read
                    // in ASIO mode.
                    if (m_CopyDSP != null)
                    {
                        if (m_CopyDSP.BufferStream != 0)
                            m_CopyDSP.Stop();
                        m_CopyDSP.Dispose();
                        m_CopyDSP = null;
                    }
                    m_CopyDSP = new DSP_BufferStream();
                    m_CopyDSP.ChannelHandle = FileStreamHandle;
                    if (m_CopyDSP.Start())
                    {
                        Bass.BASS_ChannelPlay(m_CopyDSP.BufferStream, false);
                    }                    
                }

                try
                {
                    // A file that TagLib cannot read leaves FileTag null and does not fail the
                    // open.
                    FileTag = TagLib.File.Create(path);
                }
                catch (Exception)
                {
                    FileTag = null;
                }

                try
                {
                    GenerateWaveformData(path);

                    if (ActiveStreamHandle != 0)
                    {
                        // m_SampleFrequency follows the active stream, which is the mixer's own
                        // rate in mixer mode.
                        var info = new BASS_CHANNELINFO();
                        Bass.BASS_ChannelGetInfo(ActiveStreamHandle, info);
                        m_SampleFrequency = info.freq;

                        // The end sync goes on the active stream, which is the mixer in mixer
                        // mode. The mixer was created with MIXER_END, so it ends when its source
                        // ends.
                        if (Bass.BASS_ChannelSetSync(ActiveStreamHandle, BASSSync.BASS_SYNC_END, 0L, endTrackSyncProc, IntPtr.Zero) == 0)
                        {
                            throw new ArgumentException("Error establishing End Sync on file stream.", "path");
                        }

                        if (m_UseMixer || m_Gapless)
                        {
                            SetUpMixerSync();
                        }

                        CanPlay = true;
                        IsOpeningFile = false;
                        return true;
                    }
                    else
                    {
                        // Without an active stream, the handle, tags and CanPlay are cleared.
                        // Exceptions from the sync setup are swallowed, and the method falls
                        // through to return false.
                        FileStreamHandle = 0;
                        FileTag = null;
                        CanPlay = false;
                    }
                }
                catch (Exception)
                {
                }
            }

            IsOpeningFile = false;
            return false;
        }

        /// <summary>
        /// Tracks longer than 6 s get a position sync 5 s before their end. For a 200 s track, the
        /// sync is set at 195 s converted to bytes, and it calls MixerEnqueue. For shorter tracks,
        /// the next file is queued right away through a posted MixerEnqueue call.
        /// </summary>
        private void SetUpMixerSync()
        {
            if (FileStreamHandle == 0)
                return;

            double tDecodeMarginSeconds = 5.0;

            double length = Bass.BASS_ChannelBytes2Seconds(FileStreamHandle, Bass.BASS_ChannelGetLength(FileStreamHandle));
            if (length > 6.0)
            {
                long pos = Bass.BASS_ChannelSeconds2Bytes(FileStreamHandle, length - tDecodeMarginSeconds);
                if (Bass.BASS_ChannelSetSync(FileStreamHandle, BASSSync.BASS_SYNC_POS, pos, mixerEnqueueSyncProc, IntPtr.Zero) == 0)
                {
                    throw new ArgumentException("Error establishing Mixtime Sync on file stream.", "path");
                }
            }
            else
            {
                // Stream too short to bother syncing, just queue the next file and use the end sync
                SynchronizedInvoke.BeginInvoke(Program.fMainForm, () => {
                    MixerEnqueue(0, 0, 0, IntPtr.Zero);
                });
            }
        }
        #endregion

        #region Handling Streams
        /// <summary>
        /// OpenQueuedFile holds this lock while it fills m_QueuedPath and m_QueuedFileHandle. It
        /// uses TryEnter, so an overlapping enqueue is skipped instead of waiting.
        /// </summary>
        private object enqueuingFileLock = new object();
        private int m_MixerStream;
        private int m_QueuedFileHandle;
        private string m_QueuedPath = "";
        /// <summary>
        /// Channel info of the queued stream, filled only in ASIO mode. EndTrack compares it with
        /// the current format before taking over.
        /// </summary>
        private BASS_CHANNELINFO m_QueuedFileInfo;

        /// <summary>
        /// This method has two roles. While a track is playing and another is queued, it hands
        /// playback over to the queued track; EndTrack calls it this way. Otherwise it starts or
        /// resumes the current stream for Play. The takeover returns true on its own, and the start
        /// path returns what the device or BASS reported.
        /// </summary>
        private bool PlayCurrentStream()
        {
            if (m_UseMixer || m_Gapless)
            {
                // make sure an enqueue operation that may be in progress is finished before checking m_QueuedFileHandle
                if (!Monitor.TryEnter(enqueuingFileLock))
                    Monitor.Wait(enqueuingFileLock);
                Monitor.Exit(enqueuingFileLock);
            }

            if (m_UseMixer || m_Gapless)
            {
                // The queued track takes over only from a playing track (EndTrack); Play after Pause
                // resumes the current one.
                if(m_QueuedFileHandle != 0 && IsPlaying)
                {
                    ClearRepeatRange();

                    string path;
                    if (m_UseMixer)
                    {
                        // The queued decoding stream joins the mixer without a ramp-in, so the new
                        // track starts at full level at the join.
                        BassMix.BASS_Mixer_StreamAddChannel(m_MixerStream, m_QueuedFileHandle, BASSFlag.BASS_MIXER_NORAMPIN | BASSFlag.BASS_STREAM_AUTOFREE);
                        Bass.BASS_ChannelSetPosition(m_MixerStream, 0);
                        FileStreamHandle = m_QueuedFileHandle;
                        // Start playing
                        Bass.BASS_ChannelPlay(m_MixerStream, false);
                    }
                    else if (m_Gapless)
                    {
                        // The ASIO handler is reused and pointed at the new file, or created if
                        // Stop removed it. The join, mirror, format and rate settings are applied
                        // again for the new file's channel count and frequency.
                        if (m_IsAsioDevice)
                        {
                            if (m_QueuedFileInfo == null)
                            {
                                m_QueuedFileInfo = Bass.BASS_ChannelGetInfo(m_QueuedFileHandle);
                            }

                            // setup the Bass.Net interface now for the new file.
                            int oldFileStreamHandle = FileStreamHandle;
                            bool asioStartRequired = false;
                            if (_asioOut == null)
                            {
                                _asioOut = new BassAsioHandler(m_DeviceID, m_AsioChannel, m_QueuedFileHandle, BASSASIOFormat.BASS_ASIO_FORMAT_UNKNOWN);
                                _asioOut.UseInput = false;
                                asioStartRequired = true;
                            }
                            else
                            {
                                _asioOut.OutputChannel = m_QueuedFileHandle;
                            }

                            for (int o = 1; o < m_QueuedFileInfo.chans; o++)
                            {
                                BassAsio.BASS_ASIO_ChannelJoin(false, o, 0);
                            }
                            if (m_QueuedFileInfo.chans == 1)
                            {
                                BassAsio.BASS_ASIO_ChannelEnableMirror(1, false, 0);
                            }

                            BassAsio.BASS_ASIO_ChannelSetFormat(false, 0, BASSASIOFormat.BASS_ASIO_FORMAT_FLOAT);
                            BassAsio.BASS_ASIO_ChannelSetRate(false, 0, m_QueuedFileInfo.freq);
                            BassAsio.BASS_ASIO_SetRate(m_QueuedFileInfo.freq);

                            if (asioStartRequired)
                                _asioOut.Start(0, 0);

                            if (m_CopyDSP == null)
                            {
                                m_CopyDSP = new DSP_BufferStream();
                                m_CopyDSP.ChannelHandle = m_QueuedFileHandle;
                                if (m_CopyDSP.Start())
                                {
                                    Bass.BASS_ChannelPlay(m_CopyDSP.BufferStream, false);
                                }
                            }
                            else
                            {
                                m_CopyDSP.ChannelHandle = m_QueuedFileHandle;
                            }

                            // free previous file
                            if (oldFileStreamHandle != 0)
                                Bass.BASS_StreamFree(oldFileStreamHandle);
                        }
                        else
                        {
                            // Without ASIO or the mixer, the queued stream is an AUTOFREE playback
                            // stream and only needs to start.
                            Bass.BASS_ChannelPlay(m_QueuedFileHandle, false);
                        }
                    }
                    else
                    {
                        throw new Exception("must never go here.");
                    }

                    // The queued track becomes the current one, and the queue is emptied so the
                    // next position sync can fill it again.
                    FileStreamHandle = m_QueuedFileHandle;
                    path = m_QueuedPath;
                    m_QueuedFileHandle = 0;
                    m_QueuedPath = "";

                    ChannelPosition = 0;

                    SetChannelLength();
                    // Every new current track gets its own end sync and near-end sync, because
                    // syncs belong to the stream handle they were set on.
                    if (Bass.BASS_ChannelSetSync(ActiveStreamHandle, BASSSync.BASS_SYNC_END, 0L, endTrackSyncProc, IntPtr.Zero) == 0)
                    {
                        throw new ArgumentException("Error establishing End Sync on file stream.", "path");
                    }

                    // Use Mixtime-Sync to queue the next file in time for smooth playback
                    SetUpMixerSync();

                    // Notify player that new song has started
                    SynchronizedInvoke.BeginInvoke(Program.fMainForm, () => {
                        Program.fMainForm.playlistControl1.SetCurrentMixerTrack();
                    });

                    GenerateWaveformData(path);
                    try
                    {
                        FileTag = TagLib.File.Create(path);                        
                    }
                    catch(Exception)
                    {
                        FileTag = null;
                    }

                    return true;
                }
            }
            
            // In ASIO mode, playback resumes with Pause(false) after a Pause, and otherwise the
            // handler starts. Without a handler, as after an ASIO Stop, the method returns false
            // until OpenFile runs.
            if (m_IsAsioDevice)
            {
                if (_asioOut != null)
                {
                    if (m_IsAsioPaused)
                    {
                        return _asioOut.Pause(false);
                    }
                    else
                    {
                        return _asioOut.Start(0, 0);
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (m_UseMixer)
                {
                    // In mixer mode the mixer position is reset before play.
                    Bass.BASS_ChannelSetPosition(m_MixerStream, 0);
                }

                if (ActiveStreamHandle != 0 && Bass.BASS_ChannelPlay(ActiveStreamHandle, false))
                {
                    var info = new BASS_CHANNELINFO();
                    Bass.BASS_ChannelGetInfo(ActiveStreamHandle, info);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses FileStreamHandle even in mixer mode, so ChannelLength is the track's length and not
        /// the mixer's.
        /// </summary>
        private void SetChannelLength()
        {
            ChannelLength = Bass.BASS_ChannelBytes2Seconds(FileStreamHandle, Bass.BASS_ChannelGetLength(FileStreamHandle));
        }

        /// <summary>
        /// The playlist changed: a track already queued is dropped and the next one is asked for again.
        /// </summary>
        public void RequeueNextFile()
        {
            // Acts only when a track is queued. Without one, the next near-end sync reads the
            // changed playlist anyway.
            if (m_QueuedFileHandle == 0)
                return;
            Bass.BASS_StreamFree(m_QueuedFileHandle);
            m_QueuedFileHandle = 0;
            OpenQueuedFile();
        }

        /// <summary>
        /// The playlist supplies the next path, and an empty path means there is nothing to queue.
        /// Mixer and ASIO modes need a decoding stream that the mixer or handler pulls. Plain
        /// gapless mode uses an AUTOFREE playback stream that PlayCurrentStream starts.
        /// </summary>
        private void OpenQueuedFile()
        {
            if (Monitor.TryEnter(enqueuingFileLock))
            {
                m_QueuedPath = Program.fMainForm.playlistControl1.GetNextFileForMixer();

                if (m_QueuedPath != "")
                {
                    if (m_UseMixer || m_IsAsioDevice)
                    {
                        m_QueuedFileHandle = Bass.BASS_StreamCreateFile(m_QueuedPath, 0L, 0L, BASSFlag.BASS_STREAM_DECODE | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);
                    }
                    else
                    {
                        m_QueuedFileHandle = Bass.BASS_StreamCreateFile(m_QueuedPath, 0L, 0L, BASSFlag.BASS_STREAM_AUTOFREE | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);
                    }
                    if (m_QueuedFileHandle != 0)
                    {
                        if (m_IsAsioDevice)
                        {
                            m_QueuedFileInfo = Bass.BASS_ChannelGetInfo(m_QueuedFileHandle);
                        }
                        else
                        {
                            m_QueuedFileInfo = null;
                            // Sync Volume
                            Bass.BASS_ChannelSetAttribute(m_QueuedFileHandle, BASSAttribute.BASS_ATTRIB_VOL, m_LastVolume);
                        }
                        // The equalizer effects are applied to the queued stream before it plays,
                        // so the sound does not change at the join.
                        Program.fMainForm.equalizerControl1.SetFXToStream(m_QueuedFileHandle);
                    }
                    else
                    {
                        // A file that fails to open clears the path, so OpenFile's queued-path
                        // shortcut cannot match it.
                        m_QueuedPath = "";
                    }
                }
                Monitor.Exit(enqueuingFileLock);
            }
        }
        #endregion

        #region Sync Callbacks
        private int m_FileStreamHandle;

        /// <summary>
        /// The current track's stream. In mixer and ASIO modes it is a decoding channel, and
        /// playback control goes through ActiveStreamHandle.
        /// </summary>
        public int FileStreamHandle
        {
            get { return m_FileStreamHandle; }
            protected set
            {
                if (m_FileStreamHandle != value)
                {
                    m_FileStreamHandle = value;
                    NotifyPropertyChanged("FileStreamHandle");
                }
            }
        }

        /// <summary>
        /// The handle that is actually played and controlled: the mixer in mixer mode, otherwise
        /// the file stream. Under ASIO with the mixer, the ASIO handler plays this mixer.
        /// </summary>
        public int ActiveStreamHandle
        {
            get
            {
                if (m_UseMixer) return m_MixerStream;
                return m_FileStreamHandle;
            }
        }

        /// <summary>
        /// Queues the next track as audio mixer stream.  Sync registered from audio track to trigger this event.
        /// </summary>
        private void MixerEnqueue(int handle, int channel, int data, IntPtr user)
        {
            // A track already queued is kept, so a repeated sync cannot replace it. The open is
            // posted to the player control's thread because OpenQueuedFile reads the playlist
            // control.
            if (m_QueuedFileHandle != 0)
                return;

            SynchronizedInvoke.BeginInvoke(Program.fMainForm.playerControl1, () =>
            {
                OpenQueuedFile();
            });
        }

        /// <summary>
        /// End of this track stream reached in the audio track handle, use mixer channel quick load next track, or user Next Track action as backup.
        /// </summary>
        private void EndTrack(int handle, int channel, int data, IntPtr user)
        {
            if (m_UseMixer || m_Gapless)
            {
                if (m_QueuedFileHandle != 0)
                {
                    if (m_IsAsioDevice &&
                        m_CopyDSP != null &&
                        m_QueuedFileInfo != null)
                    {
                        // ASIO needs the following check, otherwise we will crash...
                        if (m_CopyDSP.ChannelSampleRate != m_QueuedFileInfo.freq ||
                            m_CopyDSP.ChannelNumChans != m_QueuedFileInfo.chans)
                        {
                            // On a format mismatch, the queued stream is dropped and the playlist
                            // starts the current file through its normal open path, which sets up
                            // ASIO again.
                            Bass.BASS_StreamFree(m_QueuedFileHandle);
                            m_QueuedFileHandle = 0;
                            SynchronizedInvoke.BeginInvoke(Program.fMainForm.playerControl1, () =>
                            {
                                Program.fMainForm.playlistControl1.PlayCurrentFile();
                            });
                            return;
                        }
                    }

                    // The takeover runs on the UI thread. IsPlaying is still true at that point,
                    // so PlayCurrentStream takes the queued-track branch.
                    SynchronizedInvoke.BeginInvoke(Program.fMainForm.playerControl1, () =>
                    {
                        PlayCurrentStream();
                    });
                }
                else
                {
                    // Nothing was queued in time, so the playlist advances to its next file the
                    // normal way.
                    SynchronizedInvoke.BeginInvoke(Program.fMainForm.playerControl1, () =>
                    {
                        Program.fMainForm.playlistControl1.PlayNextFile(); // try loading remaining queue files
                    });
                }
                return;
            }

            // Outside gapless and mixer modes, the end of a track stops the player.
            SynchronizedInvoke.BeginInvoke(Program.fMainForm.playerControl1, () =>
            {
                Program.fMainForm.playerControl1.StopSound();
            });
		}

		private void RepeatCallback(int handle, int channel, int data, IntPtr user)
		{
            // The seek back to the loop start is posted to the waveform control's thread instead
            // of running on the BASS sync thread.
            SynchronizedInvoke.BeginInvoke(Program.fMainForm.ucWaveForm1, () =>
            {
                ChannelPosition = repeatStartTime;
            });
        }
        #endregion

        #region TagLib File Tag
        private TagLib.File m_FileTag;

        public TagLib.File FileTag
        {
            get { return this.m_FileTag; }
            set
            {
                if (this.m_FileTag != value)
                {
                    this.m_FileTag = value;
                    NotifyPropertyChanged("FileTag");
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Play, Pause, Stop and OpenFile set these transport flags; each setter notifies only on
        /// an actual change.
        /// </summary>
        private bool m_CanPlay = false;
        public bool CanPlay
        {
            get { return m_CanPlay; }
            protected set
            {
                if (m_CanPlay != value)
                {
                    m_CanPlay = value;
                    NotifyPropertyChanged("CanPlay");
                }
            }
        }

        private bool m_CanPause = false;
        public bool CanPause
        {
            get { return m_CanPause; }
            protected set
            {
                if (m_CanPause != value)
                {
                    m_CanPause = value;
                    NotifyPropertyChanged("CanPause");
                }
            }
        }

        private bool m_CanStop = false;
        public bool CanStop
        {
            get { return m_CanStop; }
            protected set
            {
                if (m_CanStop != value)
                {
                    m_CanStop = value;
                    NotifyPropertyChanged("CanStop");
                }
            }
        }

        private bool m_IsOpeningFile = false;
        public bool IsOpeningFile
        {
            get { return m_IsOpeningFile; }
            protected set
            {
                if (m_IsOpeningFile != value)
                {
                    m_IsOpeningFile = value;
                    NotifyPropertyChanged("IsOpeningFile");
                }
            }
        }

        private bool m_IsPlaying = false;
        /// <summary>
        /// The timer starts or stops only when the value changes, but unlike the other flags this
        /// property notifies on every set.
        /// </summary>
        public bool IsPlaying
        {
            get { return m_IsPlaying; }
            protected set
            {
                if (m_IsPlaying != value)
                {
                    m_IsPlaying = value;
                    if (value) positionTimer.Start();
                    else positionTimer.Stop();
                }
                NotifyPropertyChanged("IsPlaying");
            }
        }
        #endregion

        #region Restart Bass
        /// <summary>
        /// The engine is marked uninitialized first. Playback stops if it can, and DoEvents pumps
        /// pending window messages so that posted work runs before teardown. Free then releases
        /// BASS and ASIO, and Connect selects the device again from the project settings.
        /// </summary>
        public void Reconnect()
        {
            m_Initialized = false;
            if (Instance.CanStop)
            {
                Instance.Stop();
                System.Windows.Forms.Application.DoEvents();
            }
            Free();
            Instance.Connect();
        }
        #endregion

        #region Free
        /// <summary>
        /// Teardown runs from the consumers down: the ASIO handler, then the DSP copy, then the
        /// ASIO channel setup, then the streams, and BASS_Free and the ASIO free come last.
        /// </summary>
        public void Free()
        {
            if (_asioOut != null)
            {
                _asioOut.Stop();
                _asioOut.Dispose();
                _asioOut = null;
            }

            if (m_CopyDSP != null)
            {
                if (m_CopyDSP.BufferStream != 0)
                    Bass.BASS_ChannelStop(m_CopyDSP.BufferStream);
                m_CopyDSP.Dispose();
                m_CopyDSP = null;
            }

            if (m_IsAsioDevice)
            {
                BassAsio.BASS_ASIO_Stop();
                BassAsio.BASS_ASIO_ChannelReset(true, -1, BASSASIOReset.BASS_ASIO_RESET_ENABLE | BASSASIOReset.BASS_ASIO_RESET_JOIN);
            }

            if (m_FileStreamHandle != 0)
            {
                Bass.BASS_StreamFree(m_FileStreamHandle);
                m_FileStreamHandle = 0;
            }

            if (m_MixerStream != 0)
            {
                Bass.BASS_StreamFree(m_MixerStream);
                m_MixerStream = 0;
            }

            Bass.BASS_Free();
            BassAsio.BASS_ASIO_Free();
        }
        #endregion

        #region Break
        public bool InBreak { get { return m_InBreak; } }
        /// <summary>
        /// The position and the file path are saved from the tag's file name before Stop, so
        /// Continue can reopen the same file at the same place.
        /// </summary>
        public void Break()
        {
            m_BreakPosition = ChannelPosition;
            m_BreakFilePath = m_FileTag.Name;
            m_InBreak = true;
            Stop();
        }

        /// <summary>
        /// Opening the file builds a new stream, so the equalizer effects are applied to it again
        /// before the saved position is restored and playback starts.
        /// </summary>
        public void Continue()
        {
            OpenFile(m_BreakFilePath);
            Program.fMainForm.equalizerControl1.SetFXToStream(m_FileStreamHandle);
            ChannelPosition = m_BreakPosition;
            Play();
            m_InBreak = false;
        }

        private double m_BreakPosition = 0;
        private bool m_InBreak = false;
        private string m_BreakFilePath = "";
        #endregion

        #region Selection
        private TimeSpan m_SelectionBegin = TimeSpan.Zero;
        private TimeSpan m_SelectionEnd = TimeSpan.Zero;

        /// <summary>
        /// This setter only stores the value. The repeat range is applied when SelectionEnd
        /// changes, so Begin must be set before End.
        /// </summary>
        public TimeSpan SelectionBegin
        {
            set
            {
                if(m_SelectionBegin != value)
                {
                    m_SelectionBegin = value;
                }
            }
            get { return m_SelectionBegin; }
        }

        /// <summary>
        /// A new end value installs a repeat range from SelectionBegin to this end through
        /// SetRepeatRange.
        /// </summary>
        public TimeSpan SelectionEnd
        {
            set
            {
                if(m_SelectionEnd != value)
                {
                    m_SelectionEnd = value;
                    SetRepeatRange(m_SelectionBegin.TotalSeconds, m_SelectionEnd.TotalSeconds);
                }
            }
            get { return m_SelectionEnd; }
        }
        #endregion

        #region Dispose
        private bool disposed = false;

        public void Dispose() 
        { 
            Dispose(true); 
            GC.SuppressFinalize(this); 
        } 

        ~BassEngine() 
        { 
            Dispose(false); 
        } 

        /// <summary>
        /// Only the disposing path frees the worker and the BASS resources; the finalizer path sets
        /// the flag and releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) 
        { 
            if (!disposed) 
            { 
                if (disposing) 
                { 
                    if (waveformGenerateWorker != null) 
                    { 
                        waveformGenerateWorker.Dispose(); 
                    }
                    Free();
                }
            }
            disposed = true;
        }
        #endregion
    }
}
