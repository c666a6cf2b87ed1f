/*
 * Holds the settings of one timed player event: type, title, start time, duration mode and length,
 * repetitions, bounds, and nested background, text, file path, border and text block objects. The
 * setters of the scalar properties and of Background, Text and FilePath raise PropertyChanged with
 * the property's name. The nested objects are created on first read, so their getters never return
 * null. GetUserFiles gathers file names from Background and FilePath, and CompareTo orders events
 * by StartTime.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class PlayerEvent : INotifyPropertyChanged, IComparable<PlayerEvent>
	{
		static PlayerEvent()
		{
			LicenseManager.Validate(typeof(PlayerEvent));
		}

		public event PropertyChangedEventHandler PropertyChanged;
		void NotifyPropertyChanged(String propertyName = "")
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		PlayerEventType _type = PlayerEventType.None;
		public PlayerEventType Type
		{
			get { return _type; }
			set
			{
				_type = value;
				
				// Each setter notifies even when the new value equals the old one.
				NotifyPropertyChanged(nameof(Type));
			}
		}

		string _title = null;
		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				
				NotifyPropertyChanged(nameof(Title));
			}
		}

		TimeSpan _startTime = TimeSpan.FromSeconds(0);
		public TimeSpan StartTime
		{
			get { return _startTime; }
			set
			{
				_startTime = value;
				
				NotifyPropertyChanged(nameof(StartTime));
			}
		}
		PlayerEventDurationMode _endMode = PlayerEventDurationMode.Infinite;
		public PlayerEventDurationMode DurationMode
		{
			get { return _endMode; }
			set
			{
				_endMode = value;
				
				NotifyPropertyChanged(nameof(DurationMode));
			}
		}
		TimeSpan _duration = TimeSpan.FromSeconds(0);
		public TimeSpan Duration
		{
			get { return _duration; }
			set
			{
				_duration = value;
				
				NotifyPropertyChanged(nameof(Duration));
			}
		}

		int _repetitionsNumber = 0;
		public int RepetitionsNumber
		{
			get { return _repetitionsNumber; }
			set
			{
				_repetitionsNumber = value;
				
				NotifyPropertyChanged(nameof(RepetitionsNumber));
			}
		}

		Rect _bounds = new Rect();
		public Rect Bounds
		{
			get { return _bounds; }
			set
			{
				_bounds = value;
				
				NotifyPropertyChanged(nameof(Bounds));
			}
		}

		Background _background = null;
		public Background Background
		{
			get {
				// An instance created here on first read raises no PropertyChanged; only an
				// assignment through the setter does.
				if(_background == null) _background = new Background();
				return _background;
			}

			set
			{
				_background = value;
				
				NotifyPropertyChanged(nameof(Background));
			}
		}

		TextDictionary _text = null;
		public TextDictionary Text
		{
			get {
				if(_text == null) _text = new TextDictionary();
				return _text;
			}

			set
			{
				_text = value;
				
				NotifyPropertyChanged(nameof(Text));
			}
		}

		TextDictionary _filePath = null;
		public TextDictionary FilePath
		{
			get {
				if(_filePath == null) _filePath = new TextDictionary();
				return _filePath;
			}

			set
			{
				_filePath = value;
				
				NotifyPropertyChanged(nameof(FilePath));
			}
		}

		BorderSettings _border = null;
		public BorderSettings Border
		{
			get {
				if(_border == null) _border = new BorderSettings();
				return _border;
			}

			// Assigning Border or TextBlock raises no PropertyChanged, so listeners don't hear
			// when either is replaced.
			set { _border = value; }
		}

		TextBlockSettings _textBlock = null;
		public TextBlockSettings TextBlock
		{
			get {
				if(_textBlock == null) _textBlock = new TextBlockSettings();
				return _textBlock;
			}

			set { _textBlock = value; }
		}

		public List<string> GetUserFiles()
		{
			List<string> userFiles = new List<string>();
			// Reading Background and FilePath through their properties creates them when missing,
			// so no null check is needed. Background files come first in the result, then those
			// from FilePath.
			userFiles.AddRange(Background.GetUserFiles());				
			userFiles.AddRange(FilePath.GetUserFiles());
			return userFiles;
		}

		/// <summary>
		/// For example, a StartTime of 5 s against 10 s gives a negative result, so List.Sort puts
		/// the earlier event first. Equal start times give 0, and List.Sort is not stable, so such
		/// events may swap places. other must not be null.
		/// </summary>
		public int CompareTo(PlayerEvent other)
		{
			// compare based on events temporal ordering
			return this.StartTime.CompareTo(other.StartTime);
		}
	}
}
