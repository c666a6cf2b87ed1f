using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class BasicApp : Application
    {
        private bool contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // App.Run shows its dialogs before any main window; the program ends itself explicitly.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            AppResult result = App.Run(AppType.Basic, ConfigMode.Default, BuildStartupParameters());
            if (result == AppResult.Success)
            {
                App.MainWindow.Show();
                return;
            }
            if (result == AppResult.Errors)
            {
                App.ShowRunAppErrors();
            }
            Application.Current.Shutdown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            base.OnExit(e);
            App.Exit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, string> BuildStartupParameters()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            for (int i = 0; i < SPdi42RTBEmVHLJ9Mym.ConfigValues.SK5PwGdqib().Count; i++)
            {
                string key = SPdi42RTBEmVHLJ9Mym.ConfigValues.SK5PwGdqib().GetKey(i).ToString();
                string value = SPdi42RTBEmVHLJ9Mym.ConfigValues.SK5PwGdqib().GetByIndex(i).ToString();
                parameters.Add(key, value);
            }
            parameters.Add(Protection.StringTable.Get(0), SPdi42RTBEmVHLJ9Mym.ConfigValues.kgbwxKTjNw().ToString());
            parameters.Add(Protection.StringTable.Get(28), SPdi42RTBEmVHLJ9Mym.ConfigValues.a9HwB71926().ToString());
            parameters.Add(Protection.StringTable.Get(86), SPdi42RTBEmVHLJ9Mym.ConfigValues.pRDPa4BJXD().ToString());
            parameters.Add(Protection.StringTable.Get(128), SPdi42RTBEmVHLJ9Mym.ConfigValues.w6mwAwjGJV().ToString());
            parameters.Add(Protection.StringTable.Get(170), SPdi42RTBEmVHLJ9Mym.ConfigValues.zhqwjMam3U().ToString());
            parameters.Add(Protection.StringTable.Get(228), SPdi42RTBEmVHLJ9Mym.ConfigValues.XTuwVN9Rbd().ToString());
            parameters.Add(Protection.StringTable.Get(294), SPdi42RTBEmVHLJ9Mym.ConfigValues.YCBPYyeUYM().ToString());
            parameters.Add(Protection.StringTable.Get(336), SPdi42RTBEmVHLJ9Mym.ConfigValues.cDmwbSZuvR().ToString());
            parameters.Add(Protection.StringTable.Get(400), SPdi42RTBEmVHLJ9Mym.ConfigValues.cTEw09aFs3().ToString());
            parameters.Add(Protection.StringTable.Get(440), SPdi42RTBEmVHLJ9Mym.ConfigValues.rcAwJBAVFI().ToString());
            parameters.Add(Protection.StringTable.Get(496), SPdi42RTBEmVHLJ9Mym.ConfigValues.IMtwSf53rh().ToString());
            parameters.Add(Protection.StringTable.Get(570), SPdi42RTBEmVHLJ9Mym.ConfigValues.MKpPUPLWfq().ToString());
            return parameters;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            Uri resourceLocator = new Uri(Protection.StringTable.Get(620), UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [STAThread]
        public static void Main()
        {
            LicenseManager.Validate(typeof(BasicApp));
            BasicApp basicApp = new BasicApp();
            basicApp.InitializeComponent();
            basicApp.Run();
        }
    }
}
