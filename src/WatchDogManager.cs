namespace LorroTra
{
    //======================================
    public class WatchDogManager
    {
        //---------------------------
        #region Members
        KeyBlockingManager keyBlockingManager;
        MemoryManager memoryManager;
        AppTaskManager appTaskManager;
        WinBlockingManager winBlockingManager;
        AudioVolumeManager audioVolumeManager;
        TemperatureManager temperatureManager;
        #endregion
        //---------------------------
        #region Properties
        public KeyBlockingManager KeyBlocking
        {
            get
            {
                if (keyBlockingManager == null)
                    keyBlockingManager = new KeyBlockingManager();
                return keyBlockingManager;
            }
            set { keyBlockingManager = value; }
        }
        public MemoryManager MemoryManager
        {
            get
            {
                if (memoryManager == null)
                    memoryManager = new MemoryManager();
                return memoryManager;
            }
            set { memoryManager = value; }
        }
        public AppTaskManager AppTaskManager
        {
            get
            {
                if (appTaskManager == null)
                    appTaskManager = new AppTaskManager();
                return appTaskManager;
            }
            set { appTaskManager = value; }
        }
        public WinBlockingManager WinBlockingManager
        {
            get
            {
                if (winBlockingManager == null)
                    winBlockingManager = new WinBlockingManager();
                return winBlockingManager;
            }
            set { winBlockingManager = value; }
        }
        public AudioVolumeManager AudioVolumeManager
        {
            get
            {
                if (audioVolumeManager == null)
                    audioVolumeManager = new AudioVolumeManager();
                return audioVolumeManager;
            }
            set { audioVolumeManager = value; }
        }
        public TemperatureManager TemperatureManager
        {
            get
            {
                if (temperatureManager == null)
                    temperatureManager = new TemperatureManager();
                return temperatureManager;
            }
            set { temperatureManager = value; }
        }
        #endregion
        //---------------------------
        #region Operations
        //---------------------------
        public void Start()
        {
            //KeyBlockingManager
            App.Settings.WatchDog.KeyBlockingManager.BlockKeyEvent += KeyBlockingManager_BlockKeyEvent;
            App.Settings.WatchDog.KeyBlockingManager.Start();
            //TaskManager
            if (App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.TaskManager.TaskExecuteEvent += TaskManager_TaskExecuteEvent;
                App.Settings.WatchDog.TaskManager.Start();
            }
            //WinBlockingManager
            if (App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.WinBlockingManager.Start();
            }
            //FreeMemoryManager
            if (App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.MemoryManager.FreeMemoryEvent += FreeMemoryManager_FreeMemoryEvent;
                App.Settings.WatchDog.MemoryManager.Start();
            }
            //AudioVolumeManager
            if (App.Type != AppType.Basic && App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.AudioVolumeManager.Start();
            }
            //ScreenCaptureManagers
            if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer)
            {
                foreach (ScreenCaptureManager scm in App.Settings.WatchDog.ScreenCaptureManagers)
                    scm.Start();
            }
            //WebCamManagers
            if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer)
            {
                foreach (WebCamManager wcm in App.Settings.WatchDog.WebCamManagers)
                    wcm.Start();
            }
        }
        //---------------------------
        public void Stop()
        {
            //KeyBlockingManager
            App.Settings.WatchDog.KeyBlockingManager.BlockKeyEvent -= KeyBlockingManager_BlockKeyEvent;
            App.Settings.WatchDog.KeyBlockingManager.Stop();
            //TaskManager
            if (App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.TaskManager.TaskExecuteEvent -= TaskManager_TaskExecuteEvent;
                App.Settings.WatchDog.TaskManager.Stop();
            }
            //WinBlockingManager
            if (App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.WinBlockingManager.Stop();
            }
            //FreeMemoryManager
            if (App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.MemoryManager.FreeMemoryEvent -= FreeMemoryManager_FreeMemoryEvent;
                App.Settings.WatchDog.MemoryManager.Stop();
            }
            //AudioVolumeManager
            if (App.Type != AppType.Basic && App.Type != AppType.Keyboard)
            {
                App.Settings.WatchDog.AudioVolumeManager.Stop();
            }
            //ScreenCaptureManagers
            if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer)
            {
                foreach (ScreenCaptureManager scm in App.Settings.WatchDog.ScreenCaptureManagers)
                    scm.Stop();
            }
            //WebCamManagers
            if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer)
            {
                foreach (WebCamManager wcm in App.Settings.WatchDog.WebCamManagers)
                    wcm.Stop();
            }
        }
        //---------------------------
        private void TaskManager_TaskExecuteEvent(object sender, AppTask task)
        {
            if (task == null)
                return;
            if (task.Action == AppTaskActionType.RebootComputer)
                App.RebootComputer();
            else if (task.Action == AppTaskActionType.ShutDownComputer)
                App.ShutdownComputer();
            else if (task.Action == AppTaskActionType.RestartApp)
                App.RestartApp();
            else if (task.Action == AppTaskActionType.SendNotifyMail)
                App.SendNotifyMail(task);
        }
        //---------------------------
        private void FreeMemoryManager_FreeMemoryEvent(object sender, int ram_value)
        {
            App.RebootComputer();
        }
        //---------------------------
        private void WinBlockingManager_BlockWinEvent(object sender, WinBlockingItem item)
        {
        }
        //---------------------------
        private void KeyBlockingManager_BlockKeyEvent(object sender, KeyCombination keyCombination)
        {
        }
        //---------------------------
        private void KilIProcessBlockManager_BlockKillProcessEvent(object sender, int blockCount)
        {
            System.Console.Beep();
            System.Console.Beep();
            System.Console.Beep();
            App.RebootComputer();
        }
        //---------------------------
        #endregion
    }
    //======================================
}
