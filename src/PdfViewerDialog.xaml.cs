/*
 * Shows a PDF in a modal dialog sized to 80% of its owner and centered over it. The PDF comes
 * either from a file URL or from a remote URL. Execute builds the dialog with the URL and module
 * definition, and loading waits for the first OnContentRendered, guarded by a flag. Scroll and fit
 * buttons forward to the viewer control, printing depends on the module's printer setting, and
 * closing the dialog closes the document.
 */
using Gnostice.Documents.Controls.WPF;
using System;
using System.Windows;
using System.Windows.Input;
using System.Timers;
namespace LorroTra
{
	public partial class PdfViewerDialog : AppDialog
	{
		string _url;
		bool _inited;

		ModuleDefinition moduleDefinition;

		#region constructor

		public PdfViewerDialog()
		{
			InitializeComponent();
			_url = null;
			_inited = false;
			moduleDefinition = null;
		}

		/// <summary>
		/// Chains to the parameterless constructor so InitializeComponent has created tbMessage
		/// before its localized waiting text is set.
		/// </summary>
		public PdfViewerDialog(string url, ModuleDefinition moduleDefinition) : this()
		{
			this._url = url;
			this.moduleDefinition = moduleDefinition;
			tbMessage.Text = App.AppText("L_WAIT_MESSAGE");
		}

		#endregion

		#region public

		public static void Execute(Window owner, string url, ModuleDefinition moduleDefinition)
		{
			var i = new PdfViewerDialog(url, moduleDefinition);
			i.Owner = owner;
			i.ScaleAndCenterOverOwner(0.8,0.8);
			i.ShowDialog();
		}
		#endregion
		
		#region private

		// Title bar

		// drag window with the titlebar
			private void Title_MouseDown(object a, System.Windows.Input.MouseButtonEventArgs b)
			{
				DragMove();
			}



		// Buttons
		private void button_click(object sender, RoutedEventArgs e)
		{
			// Shared handler for the scroll and fit buttons, told apart by sender; any other
			// sender does nothing.
			if (sender == btnScrollDown) docsCtrl.ScrollDoc(ScrollDirect.Down);
			else if (sender == btnScrollLeft) docsCtrl.ScrollDoc(ScrollDirect.Left);
			else if (sender == btnScrollRight) docsCtrl.ScrollDoc(ScrollDirect.Right);
			else if (sender == btnScrollUp) docsCtrl.ScrollDoc(ScrollDirect.Up);
			else if (sender == btnFitHeight) docsCtrl.FitPage();
			else if (sender == btnFitWidth) docsCtrl.FitWidth();
		}
		private void btnPrint_Click(object sender, RoutedEventArgs e)
		{
			// Prints only when the module's printer is enabled, the same condition that makes the
			// button visible.
			if(moduleDefinition.Printer.Enabled)
				  docsCtrl.Print(moduleDefinition);
		}
		private void btnExit_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}



		// Called when first loaded.
		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);
			// Content can render more than once, and the flag limits loading to the first call.
			if (_inited) return;
			_inited = true;
			// A blank URL returns here, before the print button and the failure message are
			// touched.
			if (String.IsNullOrWhiteSpace(_url)) return;
			if (moduleDefinition.Printer.Enabled)
				btnPrint.Visibility = Visibility.Visible;
			bool loaded = false;
			try
			{
				// Load a pdf document from local disk
				if (_url.ToLower().StartsWith("file://")) 
				{
					if (_url.ToLower().StartsWith("file:///"))
						loaded = docsCtrl.LoadDoc(_url.Substring(8), DocInitSize.ActualSize);
					else
						loaded = docsCtrl.LoadDoc(_url.Substring(5), DocInitSize.ActualSize);
				}
				else
				{
					loaded = docsCtrl.LoadDocFromUrl(_url, DocInitSize.ActualSize);
				}
				
			
			}
			catch (Exception x)
			{
				App.ReportException(x);
			}
			// Reached both when a loader returns false and when it throws, because loaded stays
			// false. The dialog is resized and recentered and the message is shown.
			if (!loaded)
			{
				this.ScaleAndCenterOverOwner(0.8,0.8);
				tbMessage.Visibility = Visibility.Visible;
			}
		}

		private void AppDialog_Closed(object sender, EventArgs e)
		{
			// Closes the loaded document when the dialog closes.
			docsCtrl.Close();
		}
		#endregion
	}
}
