/*
 * Holds the bindable settings for one user control: visibility, captions, action, location, menu
 * button and image. Every setter raises PropertyChanged with the property's name. The getters for
 * captions, action, menu button and image create an empty object on first read, so callers never
 * see null, and that creation raises no notification. The constructor nulls these fields so that
 * this lazy creation applies. GetUserFiles gathers the file references from the image dictionary
 * and the action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;

namespace LorroTra {

/* ================================================================
 * UserControlSettings
 * ================================================================ */
public class UserControlSettings : INotifyPropertyChanged {

Visibility XVisibility;
TextDictionary XCaptionDictionary;
TextDictionary XSubCaptionDictionary;
AppAction XAction;
Point XLocation;
MenuButtonSettings XMenuButton;
TextDictionary XImage;
BitmapImage XBitmapImage;

public event PropertyChangedEventHandler PropertyChanged;

public Visibility Visibility {
get { return XVisibility; }
set { XVisibility = value; OnPropertyChanged("Visibility"); }
}

public TextDictionary CaptionDictionary {
get { if (XCaptionDictionary == null) XCaptionDictionary = new TextDictionary(); return XCaptionDictionary; }    
set { XCaptionDictionary = value; OnPropertyChanged("CaptionDictionary"); }
}

public TextDictionary SubCaptionDictionary {
get { if (XSubCaptionDictionary == null) XSubCaptionDictionary = new TextDictionary(); return XSubCaptionDictionary; }    
set { XSubCaptionDictionary = value; OnPropertyChanged("SubCaptionDictionary"); }
}

public AppAction Action {
get { if (XAction == null) XAction = new AppAction(); return XAction; }    
set { XAction = value; OnPropertyChanged("Action"); }
}

public System.Windows.Point Location {
get { return XLocation; }
set { XLocation = value; OnPropertyChanged("Location"); }
}

public MenuButtonSettings MenuButton {
get { if (XMenuButton == null) XMenuButton = new MenuButtonSettings(); return XMenuButton; }    
set { XMenuButton = value; OnPropertyChanged("MenuButton"); }
}


/// <summary>
/// Hidden from property grids but still serialized, unlike BitmapImage.
/// </summary>
[Browsable(false)]
public TextDictionary Image {
get { if (XImage == null) XImage = new TextDictionary(); return XImage; }    
set { XImage = value; OnPropertyChanged("Image"); }
}

/// <summary>
/// Not serialized. It returns an assigned bitmap if there is one. Otherwise it reloads from the
/// image file on every read without caching the result, and returns null when the image value is
/// empty.
/// </summary>
[JsonIgnore]
public BitmapImage BitmapImage {
get { 
    if (XBitmapImage != null) return XBitmapImage;
    if (X.String.IsEmpty(Image.Value)) return null;             
    return X.Imaging.LoadBitmapImageFromFile(App.GetAbsoluteFilePath(Image.Value),false);  
    }
set { XBitmapImage = value; }
}

/// <summary>
/// Resolves the same image path as BitmapImage, but it is evaluated even when the image value is
/// empty.
/// </summary>
public bool IsAnimatedGif {
get { return X.Imaging.IsAnimatedGif(App.GetAbsoluteFilePath(Image.Value)); }
}

/* ------------------------------------------------------
 * Constructor
 * ------------------------------------------------------ */
public UserControlSettings () {

XVisibility = Visibility.Visible;
XCaptionDictionary = null;
XSubCaptionDictionary = null;
XAction = null;
XLocation = new Point(0,0);
XMenuButton = null;
XImage = null;
XBitmapImage = null;
}

/* ------------------------------------------------------
 * OnPropertyChanged
 * ------------------------------------------------------ */
protected void OnPropertyChanged(string propertyName) {
// No PropertyChanged event is raised when nothing has subscribed.
if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
}

/* ------------------------------------------------------
 * GetUserFiles
 * ------------------------------------------------------ */
public List<string> GetUserFiles ( ) {
    
// Image files come first, followed by the action's files. Duplicates are kept.
List<string> userfiles = new List<string>();
userfiles.AddRange(Image.GetUserFiles());
userfiles.AddRange(Action.GetUserFiles());
return userfiles;
}



}
}
