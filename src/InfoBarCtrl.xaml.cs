/*
 * Wraps a Windows Forms info bar control inside a WPF user control, hosting it in wfHost. Run
 * selects the text type, passes it on, and for the App type applies margins, border and optionally
 * the skin's background colour from App.Settings.InfoBar. The height doubles as visibility:
 * UpdateVisibility recomputes it after Run and whenever the hosted control reports a new text
 * count.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace LorroTra
{
	/// <summary>
	/// Interaction logic for InfoBarCtrl.xaml
	/// </summary>
	public partial class InfoBarCtrl : UserControl
	{
#region Methods
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public InfoBarCtrl()
		{
			m_InfoBarWFCtrl = null;
			// InitializeComponent has to come first because wfHost is defined in the XAML and does
			// not exist before it.
			InitializeComponent();
			m_InfoBarWFCtrl = new InfoBarWFCtrl();
			m_InfoBarWFCtrl.TextsCountChangedEvent += new
				TextsCountChangedDelegate(OnTextsCountChanged);
			wfHost.Child = m_InfoBarWFCtrl;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			if (m_InfoBarWFCtrl != null)
			{
				m_InfoBarWFCtrl.Dispose();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Run(InfoBarType type)
		{
			m_TextType = type;
			if (m_InfoBarWFCtrl != null)
			{
				m_InfoBarWFCtrl.Run(type);
				if (type == InfoBarType.App)
				{
					Margin = App.Settings.InfoBar.Margins;
					border.BorderThickness = App.Settings.InfoBar.BorderThickness;
					border.BorderBrush = new
						SolidColorBrush(App.Settings.InfoBar.BorderColor.WpfColor);
					if (App.Settings.InfoBar.UseSkinModuleBackgroundColor)
					{
						Brush brush = this.FindResource("ModuleBackgroundBrush") as Brush;
						// Only a solid brush has a single colour to pass on; any other brush
						// leaves the hosted control's background as it was.
						if (brush != null && brush is SolidColorBrush)
						{
							m_InfoBarWFCtrl.SetBackgroundColor((brush as SolidColorBrush
								).Color);
						}
					}
				}
				UpdateVisibility();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateVisibility()
		{
			// Trial always gets a fixed 50 units; otherwise the bar collapses when empty, e.g.
			// TextCount 0 gives height 0 and TextCount 3 gives App.Settings.InfoBar.Height.
			if (m_TextType == InfoBarType.Trial) Height = 50; else Height = (m_InfoBarWFCtrl.TextCount ==
				0 ? 0 : App.Settings.InfoBar.Height);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void OnTextsCountChanged(object sender, int count)
		{
			UpdateVisibility();
        }
		#endregion // Methods

#region Fields
		private InfoBarWFCtrl m_InfoBarWFCtrl;
		private InfoBarType m_TextType;
#endregion // Fields
	}
}
