// Stand-in for WPFSoundVisualizationLib (a WPF library that is not rebuilt here): the two player interfaces
// that BassEngine implements, so WinForms controls can show its waveform and spectrum.
using System;
using System.ComponentModel;

namespace WPFSoundVisualizationLib
{
    public interface IWaveformPlayer : INotifyPropertyChanged
    {
        double ChannelLength { get; }
        double ChannelPosition { get; set; }
        float[] WaveformData { get; }
        TimeSpan SelectionBegin { get; set; }
        TimeSpan SelectionEnd { get; set; }
    }

    public interface ISpectrumPlayer : INotifyPropertyChanged
    {
        bool IsPlaying { get; }
        bool GetFFTData(float[] fftDataBuffer);
        int GetFFTFrequencyIndex(int frequency);
    }
}
