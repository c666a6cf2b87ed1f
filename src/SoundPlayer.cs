using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace LorroTra
{
	/// <summary>
	/// Represents a sound player.
	/// </summary>
	public class SoundPlayer
	{
		#region Fields

		/// <summary>
		/// The media player.
		/// </summary>
		private MediaPlayer mediaPlayer;

		/// <summary>
		/// A flag that determines whether the sound player is playing.
		/// </summary>
		private bool isPlaying;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets whether the sound player is playing.
		/// </summary>
		public bool IsPlaying
		{
			get { return this.isPlaying; }
			set { this.isPlaying = value; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a sound player.
		/// </summary>
		public SoundPlayer()
		{
			this.mediaPlayer = null;
			this.isPlaying = false;

			// The field was set to null just above, so this branch always runs and the handlers
			// are attached exactly once per instance.
			if (this.mediaPlayer == null)
			{
				this.mediaPlayer = new MediaPlayer();
				this.mediaPlayer.MediaEnded += new EventHandler(mediaPlayer_MediaEnded);
				this.mediaPlayer.MediaFailed += new EventHandler<ExceptionEventArgs>(mediaPlayer_MediaFailed);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Opens the specified media file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="volume">The volume to start with.</param>
		/// <returns>True, if opening the file is successful, false, if not.</returns>
		public bool Open(string filePath, double volume)
		{
			// A missing file returns false without touching the player, so the previously opened
			// media stays loaded.
			if (!X.IO.FileExists(filePath)) return false;

			try
			{
				// Opening loads the media asynchronously; a file that cannot be decoded surfaces
				// later through MediaFailed, not as an exception here.
				this.mediaPlayer.Open(new Uri(filePath));
				this.mediaPlayer.Volume = volume;

				return true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);

				return false;
			}
		}

		/// <summary>
		/// Plays the currently opened media file.
		/// </summary>
		public void Play()
		{
			try
			{
				this.mediaPlayer.Play();
				// Set only after Play returns without throwing; the media event handlers reset it
				// when playback ends or fails.
				this.isPlaying = true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				this.isPlaying = false;
			}
		}

		/// <summary>
		/// Stops the currently playing media file.
		/// </summary>
		public void Stop()
		{
			try
			{
				this.mediaPlayer.Stop();
				this.isPlaying = false;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
			}
		}

		/// <summary>
		/// Destroys the sound player.
		/// </summary>
		public void Destroy()
		{
			// After Destroy the player field is null, so a later Open, Play or Stop call lands in
			// its catch block and is reported.
			if (this.mediaPlayer != null)
			{
				// Removing a new delegate instance works because delegates with the same target
				// and method compare equal.
				this.mediaPlayer.MediaEnded -= new EventHandler(mediaPlayer_MediaEnded);
				this.mediaPlayer.MediaFailed -= new EventHandler<ExceptionEventArgs>(mediaPlayer_MediaFailed);
				this.mediaPlayer.Stop();
				this.mediaPlayer.Close();
				this.isPlaying = false;
				this.mediaPlayer = null;
			}
		}

		#endregion

		#region Media Player Events

		/// <summary>
		/// Occurs, when the media has failed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event data.</param>
		private void mediaPlayer_MediaFailed(object sender, ExceptionEventArgs e)
		{
			this.isPlaying = false;
		}

		/// <summary>
		/// Occurs, when the media has ended playing.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event data.</param>
		void mediaPlayer_MediaEnded(object sender, EventArgs e)
		{
			this.isPlaying = false;
		}

		#endregion
	}
}
