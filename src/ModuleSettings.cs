/*
 * Holds one module's saved configuration, serialized with Json.NET and observed through
 * INotifyPropertyChanged. The nested sections are the background, the menu, the grid menu, the
 * audio player and the per-control dictionary. Each is created on first read, so a get never
 * returns null, even after a setter assigned null. GetUserFiles reads through those getters to
 * gather every file the module refers to. GridMenuModuleSettings holds only grid counts and
 * spacing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace LorroTra
{
	public class ModuleSettings : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Starts with no type and with empty strings rather than null for ID and Name, so readers
		/// can use them before anything is assigned.
		/// </summary>
		public ModuleSettings()
		{
			_type = ModuleType.None;
			_id = "";
			_name = "";
		}
	
		ModuleType _type;
		/// <summary>
		/// StringEnumConverter writes the enum by name, for example ModuleType.None as "None",
		/// instead of as its number.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public ModuleType Type
		{
			get {
				return _type;
			}
			set {
				_type = value;
				this.OnPropertyChanged("Type");
			}
		}
		
		string _id;
		public string ID
		{
			get {
				return _id;
			}
			set {
				_id = value;
				this.OnPropertyChanged("ID");
			}
		}
		
		string _name;
		public string Name
		{
			get {
				return _name;
			}
			set {
				_name = value;
				this.OnPropertyChanged("Name");
			}
		}
		
		Background _background;
		public Background Background
		{
			get {
				// Built on demand and kept, so later reads return the same instance that callers
				// may have changed.
				if (_background == null)
					_background = new Background();
				return _background;
			}
			set
			{
				_background = value;
				this.OnPropertyChanged("Background");
			}
		}

		Dictionary<string, UserControlSettings> _controlSettings;
		public Dictionary<string, UserControlSettings> ControlSettings
		{
			get {
				if (_controlSettings == null)
					_controlSettings = new Dictionary<string, UserControlSettings>();
				return _controlSettings;
			}
			set {
				_controlSettings = value;
			}
		}

		MenuModuleSettings _menuModule;
		public MenuModuleSettings MenuModule
		{
			get {
				if (_menuModule == null)
					_menuModule = new MenuModuleSettings();
				return _menuModule;
			}
			set
			{
				_menuModule = value;
				this.OnPropertyChanged("ModuleMenu");
			}
		}
		
		GridMenuModuleSettings _gridMenuModule;
		public GridMenuModuleSettings GridMenuModule
		{
			get {
				if (_gridMenuModule == null)
					_gridMenuModule = new GridMenuModuleSettings();
				return _gridMenuModule;
			}
			set
			{
				_gridMenuModule = value;
				this.OnPropertyChanged("ModuleGridMenu");
			}
		}

		Size _designerSize;
		/// <summary>
		/// Hidden from property grids, but still serialized.
		/// </summary>
		[Browsable(false)]
		public Size DesignerSize
		{
			get {
				// A 0 by 0 size, whether the struct default or assigned explicitly, counts as
				// unset and is replaced by 1280 by 1024 on read. The replacement is stored, so
				// later reads skip this branch.
				if (_designerSize == Size.Empty)
					_designerSize = new Size(1280, 1024);
				return _designerSize;
			}
			set {
				_designerSize = value;
				this.OnPropertyChanged("DesignerSize");
			}
		}
		
		bool _scale;
		public bool Scale
		{
			get {
				return _scale;
			}
			set {
				_scale = value;
				this.OnPropertyChanged("Scale");
			}
		}
		
		ModuleAudioPlayerSettings _audioPlayer;
		public ModuleAudioPlayerSettings AudioPlayer
		{
			get {
				if (_audioPlayer == null)
					_audioPlayer = new ModuleAudioPlayerSettings();
				return _audioPlayer;
			}
			set
			{
				_audioPlayer = value;
				this.OnPropertyChanged("AudioPlayer");
			}
		}
		#region Methods
		/// <summary>
		/// Sends the given name to subscribers and does nothing when there are none.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
		/// <summary>
		/// Collects in order: background files, then audio player files, then each control's files
		/// in dictionary enumeration order, keeping duplicates. Going through the properties means
		/// absent sections are created empty instead of causing a null dereference.
		/// </summary>
		public List<string> GetUserFiles()
		{
			var userFiles = new List<string>();
			userFiles.AddRange(Background.GetUserFiles());
			userFiles.AddRange(AudioPlayer.GetUserFiles());
			foreach (var d in ControlSettings.Values)
				userFiles.AddRange(d.GetUserFiles());
			return userFiles;
		}

		#region IDisposable
		public void Destroy()
		{
		}
		#endregion
	}

	/// <summary>
	/// Grid layout for a menu module: row and column counts and the spacing between them, stored
	/// exactly as assigned.
	/// </summary>
	public class GridMenuModuleSettings : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		int _columnsCount;
		public int ColumnsCount
		{
			get {
				return _columnsCount;
			}
			set {
				_columnsCount = value;
			}
		}
	
		int _rowsCount;
		public int RowsCount
		{
			get {
				return _rowsCount;
			}
			set {
				_rowsCount = value;
			}
		}

		double _rowSpacing;
		public double RowSpacing
		{
			get {
				return _rowSpacing;
			}
			set {
				_rowSpacing = value;
			}
		}
		
		double _columnSpacing;
		public double ColumnSpacing
		{
			get {
				return _columnSpacing;
			}
			set {
				_columnSpacing = value;
			}
		}
		
		#region Methods

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
