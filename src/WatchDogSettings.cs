using System.Collections.Generic;

namespace LorroTra
{
    /// <summary>
    /// The watchdog part of the settings: the managers WatchDogManager starts and stops with the
    /// kiosk, each with its own settings, and whether the task bar is hidden while the kiosk runs.
    /// </summary>
    public class WatchDogSettings
    {
        private KeyBlockingManager keyBlockingManager = null;
        private AppTaskManager taskManager = null;
        private WinBlockingManager winBlockingManager = null;
        private MemoryManager memoryManager = null;
        private AudioVolumeManager audioVolumeManager = null;
        private List<ScreenCaptureManager> screenCaptureManagers = null;
        private List<WebCamManager> webCamManagers = null;

        public bool HideTaskBar { get; set; }

        public KeyBlockingManager KeyBlockingManager
        {
            get { if (keyBlockingManager == null) keyBlockingManager = new KeyBlockingManager(); return keyBlockingManager; }
            set { keyBlockingManager = value; }
        }

        public AppTaskManager TaskManager
        {
            get { if (taskManager == null) taskManager = new AppTaskManager(); return taskManager; }
            set { taskManager = value; }
        }

        public WinBlockingManager WinBlockingManager
        {
            get { if (winBlockingManager == null) winBlockingManager = new WinBlockingManager(); return winBlockingManager; }
            set { winBlockingManager = value; }
        }

        public MemoryManager MemoryManager
        {
            get { if (memoryManager == null) memoryManager = new MemoryManager(); return memoryManager; }
            set { memoryManager = value; }
        }

        public AudioVolumeManager AudioVolumeManager
        {
            get { if (audioVolumeManager == null) audioVolumeManager = new AudioVolumeManager(); return audioVolumeManager; }
            set { audioVolumeManager = value; }
        }

        public List<ScreenCaptureManager> ScreenCaptureManagers
        {
            get { if (screenCaptureManagers == null) screenCaptureManagers = new List<ScreenCaptureManager>(); return screenCaptureManagers; }
            set { screenCaptureManagers = value; }
        }

        public List<WebCamManager> WebCamManagers
        {
            get { if (webCamManagers == null) webCamManagers = new List<WebCamManager>(); return webCamManagers; }
            set { webCamManagers = value; }
        }
    }
}
