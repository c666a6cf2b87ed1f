/*
 * Edits one WebExplorerApplication: InitializeControl copies its settings into the form's
 * controls, the user edits them, and UpdateParams copies the values back. Text dictionaries are
 * cloned with Json.Clone in both directions, so the form and the object never share an instance.
 * Edits reach the object only when UpdateParams is called. The icon preview is refreshed on load
 * and whenever the icon path field reports a change.
 */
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
	public partial class WebExplorerApplicationCtrl : UserControl, IComponentConnector
	{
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
			// A null weApp leaves every control as it was.
			if (weApp != null)
			{
				txtFileName.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.FileName);
				txtArguments.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.Arguments);
				txtTitle.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.TitleDictionary);
				txtWorkingDirectory.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(weApp.WorkingDirectory);
				chbUseShellExecute.IsChecked = new bool?(weApp.UseShellExecute);
				cbWindowStyle.SelectedEnumValue = weApp.WindowStyle;
				chbCloseAfterAutoBack.IsChecked = new bool?(weApp.CloseAfterAutoBack);
				// The close-after-redirect option is hidden for the startup application, but its
				// check state is still loaded here and written back by UpdateParams.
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
				// IsChecked.Value requires both check boxes to hold true or false; a null state
				// would throw here.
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
				// The preview takes the bitmap's own size. If loading returns null, the source is
				// cleared but the previous size is kept.
				if (val != null)
				{
					icon.Width = val.Width;
					icon.Height = val.Height;
				}
				icon.Source = val;
				return;
			}
			// With no file, the preview is emptied and shrunk to zero size so it takes no room.
			icon.Source = null;
			icon.Width = 0.0;
			icon.Height = 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtIcon_ModifyDataEvent(object sender, RoutedEventArgs e)
		{
			// Keeps the preview in step with every edit of the icon path.
			UpdateImage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static WebExplorerApplicationCtrl()
		{
			LicenseManager.Validate(typeof(WebExplorerApplicationCtrl));
		}
	}

}
