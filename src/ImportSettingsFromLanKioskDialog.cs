/*
 * Shows a modal dialog that asks a LAN kiosk for its settings and user files, waits for the reply,
 * and installs it locally. Once the window has rendered, it builds a request message and passes it
 * to a BackgroundWorker. The worker sends the request and then polls the kiosk's outgoing folder
 * for a reply file named after the request's MessageId. The completion handler runs on the UI
 * thread. It checks the reply zip, writes the settings, replaces the user folder and extracts the
 * remaining entries under the root folder. A second dialog, for window opacity, edits a
 * WindowOpacity object in place and only writes to it when the user presses OK.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.IO;
using Ionic.Zip;

namespace LorroTra {
/* ================================================================
 * ImportSettingsFromLanKioskDialog
 * ================================================================ */    

public partial class ImportSettingsFromLanKioskDialog : Window {

/// <summary>
/// Set on the first OnContentRendered call so that the request is started only once, however often
/// the event is raised.
/// </summary>
bool fnLoaded;
/// <summary>
/// Stays null when the parameterless constructor is used, and OnContentRendered then closes the
/// window at once.
/// </summary>
LanKiosk lanKiosk;
readonly BackgroundWorker backgroundWorker;

/* ----------------------------------------------------------------
 * Constructor
 * ---------------------------------------------------------------- */
public ImportSettingsFromLanKioskDialog ( ) {

lanKiosk = null;
backgroundWorker = new BackgroundWorker();
InitializeComponent();
}

/* ----------------------------------------------------------------
 * Constructor
 * ---------------------------------------------------------------- */
public ImportSettingsFromLanKioskDialog ( LanKiosk kiosk ) : this() {

lanKiosk = X.Json.Clone(kiosk);
// Only this constructor wires the worker's handlers and enables progress and cancellation, so the
// request runs only for a dialog built with a kiosk.
backgroundWorker.WorkerReportsProgress = true;
backgroundWorker.WorkerSupportsCancellation = true;
backgroundWorker.DoWork += backgroundWorker_DoWork;
backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
SetStrings();
}

/* ----------------------------------------------------------------
 * OnContentRendered
 * ---------------------------------------------------------------- */
protected override void OnContentRendered ( EventArgs e ) {
 
base.OnContentRendered(e); 
if (fnLoaded) return;
fnLoaded = true;
if (lanKiosk == null) { 
	this.Close();
	return; 
	}
// The fresh GUID in MessageId is also the name of the reply file that DoWork waits for in the
// kiosk's LanUpdatesOut folder.
LanMessage message = new LanMessage();
message.Command = LanCommand.SendSettingsWithUserFiles;
message.MessageId = Guid.NewGuid().ToString();
message.Date = DateTime.Now;
backgroundWorker.RunWorkerAsync(message); 
}

/* ----------------------------------------------------------------
 * Execute
 * ----------------------------------------------------------------  */
public static bool Execute ( LanKiosk kiosk, Window owner ) {

ImportSettingsFromLanKioskDialog dialog = new ImportSettingsFromLanKioskDialog(kiosk);
dialog.Owner = owner;
// Returns true only when the completion handler sets DialogResult. Every other path closes the
// window without setting it, so ShowDialog yields false.
return dialog.ShowDialog().Value;
}

/* ----------------------------------------------------------------
 * Event process
 * ---------------------------------------------------------------- */
void btnCancel_Click ( object sender, RoutedEventArgs e ) {

// While the request is running, the completion handler reports the cancellation and closes.
if (backgroundWorker.IsBusy) { backgroundWorker.CancelAsync(); return; }
// Reached when no request is running, for example after the worker has finished.
this.Close();
}


/* ================================================================
 * Background thread to request settings and user files from the kiosk
 * ================================================================ */

/* ----------------------------------------------------------------
 * backgroundWorker_RunWorkerCompleted
 * ---------------------------------------------------------------- */
void backgroundWorker_RunWorkerCompleted ( object sender , RunWorkerCompletedEventArgs e) {

if (e.Error != null) { OpenFailed(); return; }
if (e.Cancelled) {
	tbMessage.Text = App.ConfigText("LanKioskCancelled");
	App.DoEvents();
	// This blocks the UI thread for 2000 ms after the cancel text is set, so the message stays
	// visible before the window closes.
	Thread.Sleep(2000);
	this.Close();
	return;
	}
if (e.Result == null) {
	MessageBox.Show(App.ConfigText("LanKioskError"), App.Title);
	App.DoEvents();
	Thread.Sleep(2000);
	this.Close();
	return;
	}

// This is the reply file in the kiosk's LanUpdatesOut folder, read as a zip. It must hold a result
// entry that reports success and a settings entry before anything local is changed.
string path = e.Result as string; 
LanResult result = LanConfigMethods.GetResultFromZip(path);
if (result == null || !result.Result) { OpenFailed(); return; }
AppSettings settings = LanConfigMethods.GetAppSettingsFromZip(path);
if (settings == null) { OpenFailed(); return; }

try {

// settings file     
LorroTra.X.Json.Serialize(settings,App.SettingsFilePath);

// files in user folder
try {
    // Removes the whole user folder recursively so that only the kiosk's files remain after
    // extraction. A failure here is reported but does not stop the import.
    Directory.Delete(App.Folders.User, true);
    }
catch (Exception x) { 
    App.ReportException(x) ;
    }

// extract files on root folder
ZipFile zipfile = ZipFile.Read(path);
// The message, settings and result entries are skipped because they were already handled above.
// Entries that would resolve outside the root folder are skipped too. All other entries overwrite
// existing files.
foreach ( ZipEntry fileInsideZip in zipfile ) {
	if (fileInsideZip.FileName == C.Files.LANConfig.Message ||
	    fileInsideZip.FileName == C.Files.LANConfig.Settings ||
	    fileInsideZip.FileName == C.Files.LANConfig.Result) continue;
	if (!IsInsideFolder(App.Folders.Root,fileInsideZip.FileName)) continue;
	fileInsideZip.Extract(App.Folders.Root,ExtractExistingFileAction.OverwriteSilently);
	}

tbMessage.Text = App.ConfigText("LanKioskOk");
App.DoEvents();
Thread.Sleep(2000);
// Setting DialogResult closes the modal window and makes Execute return true.
this.DialogResult = true;

}
catch (Exception x) { 
    App.ReportException(x) ;
    OpenFailed();
    return;
    }
}

/* ----------------------------------------------------------------
 * backgroundWorker_DoWork
 * ---------------------------------------------------------------- */
void backgroundWorker_DoWork( object sender, DoWorkEventArgs e) {

// If sending fails, a null Result makes the completion handler show the error box instead of
// waiting for a reply.
bool r = LanConfigMethods.SendFromLanConfigToKioskMessage(lanKiosk,e.Argument as LanMessage,null,null);
if (!r) { e.Result = null; return; }

// Raises ProgressChanged on the UI thread, where only the value 50 changes the message text.
backgroundWorker.ReportProgress(50);

// waiting for LanKiosk to send back files
string messageId = (e.Argument as LanMessage).MessageId;
// For example, a kiosk Path of K and a MessageId of G give K / LanUpdatesOut / G.
string filepath = System.IO.Path.Combine(lanKiosk.Path,C.Folders.LanUpdatesOut);    
filepath = System.IO.Path.Combine(filepath,messageId); 
// Polls with no delay until the kiosk drops a file named after this request's MessageId into its
// LanUpdatesOut folder. The loop has no timeout, so it ends only when that file appears or
// cancellation is requested.
while (true) {
    if (backgroundWorker.CancellationPending) { e.Cancel = true; break; }
    if (File.Exists(filepath)) { e.Result = filepath; break; }
    }    
}

/* ----------------------------------------------------------------
 * backgroundWorker_ProgressChanged
 * ---------------------------------------------------------------- */
void backgroundWorker_ProgressChanged ( object sender, ProgressChangedEventArgs e) {

if (e.ProgressPercentage == 50) tbMessage.Text = App.ConfigText("LanKioskSendingRequest");
}


void SetStrings (){
	
Title = String.Format(App.ConfigText("LanKioskDialogTitle"),App.Title);
tbHeader.Text = App.ConfigText("LanKioskDialogHeader");
tbMessage.Text = App.ConfigText("LanKioskDialogMessage");  
btnCancel.Content = App.ConfigText("DialogButtonCancel"); 	
}

/// <summary>
/// Resolves the entry against the root folder and accepts it only if the full path still begins
/// with that root. For example, with root C:\App\ the entry ..\x.txt resolves to C:\x.txt and is
/// rejected.
/// </summary>
static bool IsInsideFolder ( string folder, string entryName ) {

string root = System.IO.Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder);
// The trailing separator stops C:\Root from matching C:\Root2\file by prefix. An empty folder
// falls back to the current directory.
if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) root += System.IO.Path.DirectorySeparatorChar;
string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(root,entryName));
return target.StartsWith(root,StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// Used by every failure path. It shows the failure text, blocks for 2000 ms and closes without a
/// DialogResult.
/// </summary>
void OpenFailed () {
	
tbMessage.Text = App.ConfigText("LanKioskFailed");
App.DoEvents();
Thread.Sleep(2000);
this.Close();
}

}



/* ================================================================
 * WindowOpacityDialog
 * ================================================================ */

public partial class WindowOpacityDialog : Window {

WindowOpacity windowOpacity;

/* ----------------------------------------------------------------
 * Constructor
 * ---------------------------------------------------------------- */
public WindowOpacityDialog ( ) {

windowOpacity = null;
InitializeComponent();
InitializeStrings();
}

/* ----------------------------------------------------------------
 * Constructor
 * ---------------------------------------------------------------- */
public WindowOpacityDialog ( Window owner, WindowOpacity opacity ) : this() {

Owner = owner;
windowOpacity = opacity;
}

/* ----------------------------------------------------------------
 * Event process
 * ---------------------------------------------------------------- */
void btnCancel_Click ( object sender, RoutedEventArgs e ) {

// Leaves the WindowOpacity object unchanged. Only OK copies values into it.
DialogResult = false;
}

/* ----------------------------------------------------------------
 * Event process
 * ---------------------------------------------------------------- */
void btnOK_Click ( object sender, RoutedEventArgs e ) {

// Writes straight into the caller's object, so the caller sees the new values even though Execute
// returns only a bool.
windowOpacity.Enabled = chbEnabled.IsChecked.Value;
windowOpacity.StaticValue = sliderStatic.Value;
windowOpacity.DynamicValue = sliderDynamic.Value;
DialogResult = true;
}

void Window_Loaded ( object sender, RoutedEventArgs e ) {

// With the parameterless constructor the field is null, and the controls keep their XAML defaults.
if (windowOpacity != null) {
    chbEnabled.IsChecked = windowOpacity.Enabled;
    sliderStatic.Value = windowOpacity.StaticValue;
    sliderDynamic.Value = windowOpacity.DynamicValue;
    }
}
    
// ----- Strings -----
public void InitializeStrings () {

Title = String.Format(App.ConfigText("WindowOpacityTitle"),App.Title);
chbEnabled.Content = App.ConfigText("ButtonOpacityEnabled");
gbStatic.Header = App.ConfigText("WindowOpacityStaticCaption");
gbDynamic.Header = App.ConfigText("WindowOpacityDynamicCaption");
}

/* ----------------------------------------------------------------
 * Execute
 * ----------------------------------------------------------------  */
public static bool Execute ( Window owner, WindowOpacity opacity ) {

WindowOpacityDialog dialog = new WindowOpacityDialog(owner,opacity);
return dialog.ShowDialog().Value;
}

}





}
