/*
 * Base dialog with OK and Cancel buttons and an optional virtual keyboard whose key captions
 * follow the keyboard layout of the foreground window. OnInitialized hooks the dispatcher's
 * ThreadIdle event. On each idle pass the code reads the foreground thread's layout and redraws
 * the keys only when that layout differs from CurrentHKL. Window_Closed unhooks the handler and
 * tears the keyboard down, and the system menu is stripped once the native window exists.
 */
namespace LorroTra
{
    using System;
    using System.Windows;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.ComponentModel.Design;
	using System.Windows.Interop;

    /// <summary>
    /// Interaction logic for ConfigBaseDialog.xaml
    /// </summary>
    public partial class ConfigBaseDialog : Window
    {
		const int GWL_STYLE = -16;
		const int WS_SYSMENU = 0x80000;

		/// <summary>
		/// The last layout applied to the keys; it is zero until the first update.
		/// </summary>
		IntPtr m_currentHKL = IntPtr.Zero;

		public ConfigBaseDialog()
        {
			InitializeComponent();
        }

		public IntPtr CurrentHKL
		{
			get
			{
				return m_currentHKL;
			}
			set
			{
				m_currentHKL = value;
			}
		}

		public void InitializeStrings()
		{
			btnCancel.Content = App.ConfigText("btnCancel");
			btnOK.Content = App.ConfigText("btnOK");
			btnClear.Content = App.ConfigText("btnClear");
			btnShowKeyboard.Content = App.ConfigText("btnShowKeyboard");
			btnHideKeyboard.Content = App.ConfigText("btnHideKeyboard");
		}

		/// <summary>
		/// With AutoLayout on, the keys are redrawn only when the foreground layout handle changes
		/// or force is set, and a zero handle leaves the current keys as they are. With AutoLayout
		/// off, the fixed layout from the settings is applied on every call.
		/// </summary>
		void UpdateKeysLayout(bool force)
		{
			if (keyboard.Settings.AutoLayout)
			{
				uint dummy;
				uint foregroundThreadID = Win32Api.GetWindowThreadProcessId(Win32Api.GetForegroundWindow(), out dummy);
				IntPtr hkl = Win32Api.GetKeyboardLayout(foregroundThreadID);
				if (hkl != IntPtr.Zero)
				{
					if (hkl != CurrentHKL || force)
					{
						CurrentHKL = hkl;
						keyboard.UpdateDefaultKeysTextAndBold(hkl);
						App.DoEvents();
					}
				}
			}    
			else
			{
				keyboard.UpdateDefaultKeysTextAndBold(keyboard.Settings.HKL);
				App.DoEvents();
			}
		}

		void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
        {
			if (!App.VirtualKeyboardEnabled)
				return;
			
			btnShowKeyboard.Visibility = Visibility.Collapsed;
			btnHideKeyboard.Visibility = Visibility.Visible;
			keyboard.Visibility = Visibility.Visible;

			App.DoEvents(); // Paint controls

			// The redraw is forced so the newly shown keys are painted even when the layout
			// matches the one recorded while they were hidden.
			UpdateKeysLayout(true);

			App.DoEvents();
        }

		void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
		{
			btnShowKeyboard.Visibility = Visibility.Visible;
			btnHideKeyboard.Visibility = Visibility.Collapsed;
			keyboard.Visibility = Visibility.Collapsed;
		}

		void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

		void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

		void btnClear_Click(object sender, RoutedEventArgs e)
        {
            
        }

		void OnSourceInitialized(object sender, EventArgs e) // Remove system menu
		{
			WindowInteropHelper wih = new WindowInteropHelper(this);
			// The window handle exists only from SourceInitialized on, so the style bit is cleared
			// here and not in the constructor.
			int exstyle = Win32Api.GetWindowLong(wih.Handle, GWL_STYLE);
			Win32Api.SetWindowLong(wih.Handle, GWL_STYLE, exstyle & ~WS_SYSMENU);
		}

		void OnIdle(object sender, EventArgs e)
		{
			UpdateKeysLayout(false);
		}

		void Window_Closed(object sender, EventArgs e)
		{
			// This must match the subscription in OnInitialized, or the static event would keep
			// calling into the closed dialog.
			System.Windows.Interop.ComponentDispatcher.ThreadIdle -= new EventHandler(OnIdle);

			if (App.VirtualKeyboardEnabled && keyboard != null)
				keyboard.DestroyKeyboardCtrl();
		}

		protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

			SourceInitialized += new EventHandler(OnSourceInitialized);

			System.Windows.Interop.ComponentDispatcher.ThreadIdle += new EventHandler(OnIdle);
        
			btnHideKeyboard.Visibility = Visibility.Collapsed;
			btnShowKeyboard.Visibility =
				App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;

			if (App.VirtualKeyboardEnabled)
			{
				// Settings are assigned first, because UpdateKeysLayout reads them on every idle
				// pass.
				keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
				keyboard.InitKeyboardCtrl();
				keyboard.InitKeys();
			}

			InitializeStrings();

			SizeToContent = SizeToContent.Height;
		}
    }
}
