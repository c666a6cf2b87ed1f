using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Baml2006;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Resources;


namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class WebExplorerApplicationCtrl : UserControl, IComponentConnector
	{
		internal TextBlock tbTitle;

		internal ButtonTextBoxCtrl txtTitle;

		internal TextBlock tbFileName;

		internal ButtonTextBoxCtrl txtFileName;

		internal TextBlock tbArguments;

		internal ButtonTextBoxCtrl txtArguments;

		internal TextBlock tbWindowStyle;

		internal ProcessWindowStyleComboBox cbWindowStyle;

		internal TextBlock tbWorkingDirectory;

		internal ButtonTextBoxCtrl txtWorkingDirectory;

		internal CheckBox chbUseShellExecute;

		internal CheckBox chbCloseAfterAutoBack;

		internal TextBlock tbIcon;

		internal ButtonTextBoxCtrl txtIcon;

		internal Image icon;

		private bool _ontent_loaded;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebExplorerApplicationCtrl()
		{
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeStrings()
		{
			tbFileName.Text = App.ConfigText("Изпълним файл");
			tbArguments.Text = App.ConfigText("Аргументи");
			tbWindowStyle.Text = App.ConfigText("Стил на прозореца");
			tbWorkingDirectory.Text = App.ConfigText("Работна директория");
			chbUseShellExecute.Content = App.ConfigText("Използвай ShellExecute");
			chbCloseAfterAutoBack.Content = App.ConfigText("Затвори при препращане от StartPage");
			tbTitle.Text = App.ConfigText("Заглавие");
			tbIcon.Text = App.ConfigText("Икона");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeControl(WebExplorerApplication weApp, bool isStartupApp)
		{
			if (weApp != null)
			{
				txtFileName.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.FileName);
				txtArguments.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.Arguments);
				txtTitle.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.TitleDictionary);
				txtWorkingDirectory.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.WorkingDirectory);
				chbUseShellExecute.IsChecked = new bool?(weApp.UseShellExecute);
				cbWindowStyle.SelectedEnumValue = weApp.WindowStyle;
				chbCloseAfterAutoBack.IsChecked = new bool?(weApp.CloseAfterAutoBack);
				chbCloseAfterAutoBack.Visibility = isStartupApp ? Visibility.Collapsed : Visibility.Visible;
				txtIcon.Text = weApp.ImageFileName;
				UpdateImage();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateParams(WebExplorerApplication weApp)
		{
			if (weApp != null)
			{
				weApp.FileName = LorroTra.X.Json.Clone<TextDictionary>(txtFileName.TextDictionary);
				weApp.Arguments = LorroTra.X.Json.Clone<TextDictionary>(txtArguments.TextDictionary);
				weApp.TitleDictionary = LorroTra.X.Json.Clone<TextDictionary>(txtTitle.TextDictionary);
				weApp.WorkingDirectory = LorroTra.X.Json.Clone<TextDictionary>(txtWorkingDirectory.TextDictionary);
				weApp.UseShellExecute = chbUseShellExecute.IsChecked.Value;
				weApp.WindowStyle = cbWindowStyle.SelectedEnumValue;
				weApp.CloseAfterAutoBack = chbCloseAfterAutoBack.IsChecked.Value;
				weApp.ImageFileName = txtIcon.Text;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateImage()
		{
			string absoluteFilePath = App.GetAbsoluteFilePath(txtIcon.Text);
			if (LorroTra.X.IO.FileExists(absoluteFilePath))
			{
				BitmapImage val = LorroTra.X.Imaging.LoadBitmapImageFromFile(absoluteFilePath, false);
				if (val != null)
				{
					icon.Width = val.Width;
					icon.Height = val.Height;
				}
				icon.Source = val;
				return;
			}
			icon.Source = null;
			icon.Width = 0.0;
			icon.Height = 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtIcon_ModifyDataEvent(object sender, RoutedEventArgs e)
		{
			UpdateImage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (!_ontent_loaded)
			{
				_ontent_loaded = true;
				Uri resourceLocator = new Uri("/LorroTra.Core;component/implementations/explorer/controls/webexplorerapplicationctrl.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		internal Delegate _CreateDelegate(Type delegateType, string handler)
		{
			return Delegate.CreateDelegate(delegateType, this, handler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				tbTitle = (TextBlock)target;
				break;
			case 2:
				txtTitle = (ButtonTextBoxCtrl)target;
				break;
			case 3:
				tbFileName = (TextBlock)target;
				break;
			case 4:
				txtFileName = (ButtonTextBoxCtrl)target;
				break;
			case 5:
				tbArguments = (TextBlock)target;
				break;
			case 6:
				txtArguments = (ButtonTextBoxCtrl)target;
				break;
			case 7:
				tbWindowStyle = (TextBlock)target;
				break;
			case 8:
				cbWindowStyle = (ProcessWindowStyleComboBox)target;
				break;
			case 9:
				tbWorkingDirectory = (TextBlock)target;
				break;
			case 10:
				txtWorkingDirectory = (ButtonTextBoxCtrl)target;
				break;
			case 11:
				chbUseShellExecute = (CheckBox)target;
				break;
			case 12:
				chbCloseAfterAutoBack = (CheckBox)target;
				break;
			case 13:
				tbIcon = (TextBlock)target;
				break;
			case 14:
				txtIcon = (ButtonTextBoxCtrl)target;
				break;
			case 15:
				icon = (Image)target;
				break;
			default:
				_ontent_loaded = true;
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static WebExplorerApplicationCtrl()
		{
			LicenseManager.Validate(typeof(WebExplorerApplicationCtrl));
		}
	}

}
