/*
 * Wraps the WPF System.Windows.Media.MediaPlayer in a bindable object so views can watch play
 * state, position, duration and video size. OpenFile loads a media object's path and rewinds it.
 * The player's MediaOpened event then sets TotalDuration before this class raises its own
 * MediaOpened. Play starts a half-second DispatcherTimer that copies the player's position into
 * Position, and Pause, Stop and Dispose stop that timer. Video frames reach the view through
 * GetVideoDrawing, which wraps the same player in a brush.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Prism.Mvvm;

namespace LifeBookCreator.Common.Media {
	public class MediaPlayer : BindableBase, IMediaPlayer, IDisposable {

		/// <summary>
		/// Play starts this timer, and Pause, Stop and Dispose stop it. Each tick pulls the
		/// player's current position into the bindable position field.
		/// </summary>
		private readonly DispatcherTimer timer;

		private IMediaObject currentMediaObject;

		private bool isplaying;

		private System.Windows.Media.MediaPlayer mediaplayer;

		private TimeSpan position;

		private TimeSpan totalDuration;

		private double videoHeight;

		private double videoWidth;

		public MediaPlayer() {
			this.mediaplayer = new System.Windows.Media.MediaPlayer();
			this.Position = this.mediaplayer.Position;

			mediaplayer.MediaOpened += this.Mediaplayer_MediaOpened;
			mediaplayer.MediaEnded += this.Mediaplayer_MediaEnded;

			this.timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
			this.timer.Tick += this.Timer_Tick;
		}

		public event EventHandler MediaEnded;

		public event EventHandler MediaOpened;

		public IMediaObject CurrentMediaObject {
			get => this.currentMediaObject;
			private set {
				this.SetProperty(ref this.currentMediaObject, value);
			}
		}

		/// <summary>
		/// This is a plain auto-property, so unlike IsPlaying it raises no change notification.
		/// </summary>
		public bool IsPaused { get; private set; }

		public bool IsPlaying {
			get => this.isplaying;
			private set {
				this.SetProperty(ref this.isplaying, value);
			}
		}

		public TimeSpan Position {
			get => this.position;
			// The public setter both notifies and seeks the underlying player, so setting 00:01:30
			// jumps playback to 90 seconds.
			set {
				this.SetProperty(ref this.position, value);
				this.mediaplayer.Position = value;
			}
		}

		public TimeSpan TotalDuration {
			get => this.totalDuration;
			private set {
				this.SetProperty(ref this.totalDuration, value);
			}
		}

		public double VideoHeight {
			get => this.videoHeight;
			private set {
				this.SetProperty(ref this.videoHeight, value);
			}
		}

		public double VideoWidth {
			get => this.videoWidth;
			private set {
				this.SetProperty(ref this.videoWidth, value);
			}
		}

		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			// After the first call the player reference is null, so a second Dispose does nothing.
			// Stop and Close release the opened media before the reference is dropped.
			if (disposing && this.mediaplayer != null) {
				this.timer.Stop();
				this.IsPlaying = false;
				this.IsPaused = false;
				this.mediaplayer.Stop();
				this.mediaplayer.Close();
				this.mediaplayer = null;
			}
		}

		public DrawingBrush GetVideoDrawing() {
			// Returns null for anything that is not a Video. Width and height are refreshed from
			// the player's natural size on each call, so the drawing's rectangle matches the
			// frame.
			if (this.CurrentMediaObject is MediaObjects.Video) {
				this.VideoHeight = this.mediaplayer.NaturalVideoHeight;
				this.VideoWidth = this.mediaplayer.NaturalVideoWidth;

				return new DrawingBrush(
					new VideoDrawing {
						Rect = new Rect(0, 0, this.VideoWidth, this.VideoHeight),
						Player = this.mediaplayer
					});
			}

			return null;
		}

		public void OpenFile(IMediaObject mediaObj) {
			 
			// If building the Uri or opening throws, the exception is swallowed and
			// CurrentMediaObject keeps its previous value.
			try {
				// Open the new URI.
				this.mediaplayer?.Open(new Uri(mediaObj?.Path));
				this.CurrentMediaObject = mediaObj;
				this.Position = TimeSpan.FromSeconds(0);
			}
			catch (Exception) {
			}

		}

		public void Pause() {
			this.timer.Stop();
			this.mediaplayer?.Pause();
			this.IsPlaying = false;
			this.IsPaused = true;
		}

		public void Play() {
			this.timer.Start();
			this.mediaplayer?.Play();
			// Position is read back right after Play, so bound views show the resume point at once
			// instead of waiting up to 500 ms for the first tick.
			this.Position = this.mediaplayer?.Position ?? new TimeSpan();
			this.IsPlaying = true;
			this.IsPaused = false;
		}

		public void Stop() {
			this.timer.Stop();
			this.IsPlaying = false;
			this.IsPaused = false;
			// The media is also closed and the current object cleared, so OpenFile is needed
			// before playing again.
			this.CurrentMediaObject = null;
			this.mediaplayer?.Stop();
			this.mediaplayer?.Close();
		}

		private void Mediaplayer_MediaEnded(object sender, EventArgs e) {
			// Both flags are cleared so the player reads as stopped before subscribers are told.
			this.IsPlaying = false;
			this.IsPaused = false;
			this.MediaEnded?.Invoke(this, new EventArgs());
		}

		private void Mediaplayer_MediaOpened(object sender, EventArgs e) {
			try {
				// A duration without a time span counts as zero, so MediaOpened is still raised.
				this.TotalDuration = this.mediaplayer.NaturalDuration.HasTimeSpan ? this.mediaplayer.NaturalDuration.TimeSpan : TimeSpan.Zero;
				this.MediaOpened?.Invoke(this, new EventArgs());
			}
			catch (Exception) {
			}
		}

		private void Timer_Tick(object sender, EventArgs e) {
			// Sets the field, not the Position setter, so reading the position does not seek the player.
			this.SetProperty(ref this.position, this.mediaplayer.Position, nameof(this.Position));
		}
	}

}
