using System;
using System.ComponentModel;
using System.Windows.Media;

namespace LifeBookCreator.Common.Media
{
    /// <summary>
    /// Plays one media object at a time and raises property changes for its state.
    /// </summary>
    public interface IMediaPlayer : INotifyPropertyChanged
    {
        event EventHandler MediaEnded;

        event EventHandler MediaOpened;

        IMediaObject CurrentMediaObject { get; }

        bool IsPlaying { get; }

        double VideoHeight { get; }

        double VideoWidth { get; }

        DrawingBrush GetVideoDrawing();

        void OpenFile(IMediaObject mediaObj);

        void Play();

        void Stop();
    }
}
