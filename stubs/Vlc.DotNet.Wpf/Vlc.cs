// Stand-in for Vlc.DotNet (VlcControl and its player): VLC is a video renderer, not rebuilt
// here. The player keeps what it is told (the position, the volume) and reports that it is
// playing, so the program's player screen runs; it shows no picture.
using System;
using System.IO;
using System.Windows.Controls;
using Vlc.DotNet.Core;

namespace Vlc.DotNet.Wpf
{
    public class VlcControl : ContentControl, IDisposable
    {
        public VlcControl()
        {
            SourceProvider = new VlcVideoSourceProvider();
        }

        public VlcVideoSourceProvider SourceProvider { get; private set; }

        public void Dispose()
        {
            SourceProvider.MediaPlayer = null;
        }
    }

    public class VlcVideoSourceProvider
    {
        public VlcMediaPlayer MediaPlayer { get; internal set; }

        /// <summary>Makes the player; LibDirectory is where VLC's own libraries would be.</summary>
        public void CreatePlayer(DirectoryInfo LibDirectory)
        {
            MediaPlayer = new VlcMediaPlayer();
        }
    }
}

namespace Vlc.DotNet.Core
{
    public interface IAudioManagement
    {
        int Volume { get; set; }
    }

    public class VlcMediaPlayer
    {
        private class AudioManagement : IAudioManagement
        {
            public int Volume { get; set; }
        }

        public VlcMediaPlayer()
        {
            Audio = new AudioManagement { Volume = 100 };
        }

        public IAudioManagement Audio { get; private set; }

        /// <summary>How far into the media, from 0 to 1.</summary>
        public float Position { get; set; }

        /// <summary>The media's length in milliseconds; the stand-in doesn't read it.</summary>
        public long Length { get; private set; }

        /// <summary>The video output; the stand-in has none.</summary>
        public object Video { get; private set; }

        public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;
        public event EventHandler<VlcMediaPlayerPositionChangedEventArgs> PositionChanged;
        public event EventHandler<VlcMediaPlayerTimeChangedEventArgs> TimeChanged;

        public void Play(Uri Media)
        {
            Position = 0;
            Play();
        }

        public void Play()
        {
            if (Playing != null)
                Playing(this, new VlcMediaPlayerPlayingEventArgs());
        }

        public void Pause()
        {
        }
    }

    public class VlcMediaPlayerPlayingEventArgs : EventArgs
    {
    }

    public class VlcMediaPlayerPositionChangedEventArgs : EventArgs
    {
        public float NewPosition { get; set; }
    }

    public class VlcMediaPlayerTimeChangedEventArgs : EventArgs
    {
        public long NewTime { get; set; }
    }
}
