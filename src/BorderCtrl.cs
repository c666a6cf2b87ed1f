/*
 * A WPF Border that implements IControl so it can appear as a designer control. It keeps its
 * designer state (name, visibility, child display, selection, caption editing) in plain
 * properties, reports an empty tooltip, no icon and zero captions, and takes only its Visibility
 * from a lazily created UserControlSettings.
 */
namespace LorroTra
{
	using LorroTra;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Imaging;

	public class BorderCtrl : Border, IControl {
		private static BitmapImage controlDesignerIcon { get; set; }

		/// <summary>
		/// Loaded on first read from a pack URI into the LorroTra assembly's resources, then cached
		/// and shared by every instance.
		/// </summary>
		public static BitmapImage ControlDesignerIcon
		{
			get {
				if (controlDesignerIcon == null)
					controlDesignerIcon = new BitmapImage(new Uri("/LorroTra;component/Images/Controls/BorderCtrl.png", UriKind.RelativeOrAbsolute));
				return controlDesignerIcon;
			}
		}

		private String designerName { get; set; }
		private Boolean designerVisible { get; set; }
		private Boolean designerShowChildren { get; set; }
		private UserControlSettings userSettings { get; set; }

		/// <summary>
		/// Children are shown and captions editable by default, while DesignerVisible starts false.
		/// </summary>
		public BorderCtrl()
		{
			designerShowChildren = true;
			DesignerEditCaptions = true;
		}

		public string DesignerName
		{
			get { return designerName; }
			set { designerName = value; }
		}

		public bool DesignerVisible
		{
			get { return designerVisible; }
			set { designerVisible = value; }
		}

		public bool DesignerShowChildren
		{
			get { return designerShowChildren; }
			set { designerShowChildren = value; }
		}

		public string DesignerToolTip
		{
			get {
				return "";
			}
		}

		public BitmapImage DesignerIcon
		{
			get {
				return null;
			}
		}

		public Int32 CaptionsCount
		{
			get {
				return 0;
			}
		}

		/// <summary>
		/// The getter creates default settings when none are held, even after null is assigned, so
		/// callers never receive null.
		/// </summary>
		public UserControlSettings UserSettings
		{
			get {
				if (userSettings == null)
					userSettings = new UserControlSettings();
				return userSettings;
			}
			set { userSettings = value; }
		}


		private Boolean designerIsSelected;
		public Boolean DesignerIsSelected
		{
			get {
				return designerIsSelected;
			}
			set {
				designerIsSelected = value;
			}
		}

		public Boolean DesignerEditCaptions
		{
			get;
			set;
		}

		/// <summary>
		/// The border itself is the element placed in the visual tree.
		/// </summary>
		public UIElement OwnerElement
		{
			get { return this; }
		}

		public void UpdateLanguage()
		{
		}

		/// <summary>
		/// Only Visibility is applied, and reading UserSettings creates default settings if none
		/// were assigned.
		/// </summary>
		public void UpdateSettings()
		{
			Visibility = UserSettings.Visibility;
		}
	}
}
