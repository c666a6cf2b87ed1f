/*
 * Collects a snapshot of the machine's hardware, software, accounts and running processes into
 * named categories, each holding a list of items made of name/value pairs. Every category property
 * creates an empty SystemInformationCategory on first read, so the readers below can fill a
 * category without checking for null. ReadSettings() runs one WMI "SELECT *" query per Win32
 * class, turning each returned object into one item. It then appends three summary items built
 * from ComputerInfo, DriveInfo and Environment. The WMI readers clear their category before
 * filling it, while the summary readers only append, so repeated calls add further summary items.
 */
using System;
using System.Diagnostics;

using System.ComponentModel.Design;
using System.Runtime.Remoting.Messaging;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Net.NetworkInformation;
using LorroTra;
using static LorroTra.C;
namespace LorroTra
{
    public class SystemInformation
    {
        // General information
        private SystemInformationCategory mProcessor;
        /// <summary>
        /// Reading this property never yields null: the first get, or the first get after null was
        /// assigned through the setter, stores a new empty category and returns it. Every category
        /// property below follows the same pattern, so ReadSettings can pass them straight to the
        /// per-class reader.
        /// </summary>
        public SystemInformationCategory Processor
        {
            get
            {
                // Null is the only signal for "not created yet"; an assigned category that is
                // empty is kept as it is.
                if( mProcessor == null )
                {
                    mProcessor = new SystemInformationCategory();
                }
                return mProcessor;
            }

            set
            {
                mProcessor = value;
            }
        }

        private SystemInformationCategory mPrinters;
        /// <summary>
        /// Holds one item per printer object returned by the Win32_Printer query; it is refilled,
        /// not appended to, on each ReadSettings call.
        /// </summary>
        public SystemInformationCategory Printers
        {
            get
            {
                if( mPrinters == null )
                {
                    mPrinters = new SystemInformationCategory();
                }
                return mPrinters;
            }

            set
            {
                mPrinters = value;
            }
        }

        private SystemInformationCategory mVideoController;
        public SystemInformationCategory VideoController
        {
            get
            {
                if( mVideoController == null )
                {
                    mVideoController = new SystemInformationCategory();
                }
                return mVideoController;
            }

            set
            {
                mVideoController = value;
            }
        }

        private SystemInformationCategory mUSBController;
        public SystemInformationCategory USBController
        {
            get
            {
                if( mUSBController == null )
                {
                    mUSBController = new SystemInformationCategory();
                }
                return mUSBController;
            }

            set
            {
                mUSBController = value;
            }
        }

        private SystemInformationCategory mSoundDevice;
        public SystemInformationCategory SoundDevice
        {
            get
            {
                if( mSoundDevice == null )
                {
                    mSoundDevice = new SystemInformationCategory();
                }
                return mSoundDevice;
            }

            set
            {
                mSoundDevice = value;
            }
        }

        private SystemInformationCategory mSerialPort;
        public SystemInformationCategory SerialPort
        {
            get
            {
                if( mSerialPort == null )
                {
                    mSerialPort = new SystemInformationCategory();
                }
                return mSerialPort;
            }

            set
            {
                mSerialPort = value;
            }
        }

        private SystemInformationCategory mKeyboard;
        public SystemInformationCategory Keyboard
        {
            get
            {
                if( mKeyboard == null )
                {
                    mKeyboard = new SystemInformationCategory();
                }
                return mKeyboard;
            }

            set
            {
                mKeyboard = value;
            }
        }

        private SystemInformationCategory mIDEController;
        public SystemInformationCategory IDEController
        {
            get
            {
                if( mIDEController == null )
                {
                    mIDEController = new SystemInformationCategory();
                }
                return mIDEController;
            }

            set
            {
                mIDEController = value;
            }
        }

        private SystemInformationCategory mFloppyDrive;
        public SystemInformationCategory FloppyDrive
        {
            get
            {
                if( mFloppyDrive == null )
                {
                    mFloppyDrive = new SystemInformationCategory();
                }
                return mFloppyDrive;
            }

            set
            {
                mFloppyDrive = value;
            }
        }

        private SystemInformationCategory mCDROMDrive;
        public SystemInformationCategory CDROMDrive
        {
            get
            {
                if( mCDROMDrive == null )
                {
                    mCDROMDrive = new SystemInformationCategory();
                }
                return mCDROMDrive;
            }

            set
            {
                mCDROMDrive = value;
            }
        }

        private SystemInformationCategory mBIOS;
        public SystemInformationCategory BIOS
        {
            get
            {
                if( mBIOS == null )
                {
                    mBIOS = new SystemInformationCategory();
                }
                return mBIOS;
            }

            set
            {
                mBIOS = value;
            }
        }

        private SystemInformationCategory mBaseBoard;
        public SystemInformationCategory BaseBoard
        {
            get
            {
                if( mBaseBoard == null )
                {
                    mBaseBoard = new SystemInformationCategory();
                }
                return mBaseBoard;
            }

            set
            {
                mBaseBoard = value;
            }
        }

        private SystemInformationCategory mDiskDrive;
        public SystemInformationCategory DiskDrive
        {
            get
            {
                if( mDiskDrive == null )
                {
                    mDiskDrive = new SystemInformationCategory();
                }
                return mDiskDrive;
            }

            set
            {
                mDiskDrive = value;
            }
        }

        private SystemInformationCategory mDiskPartition;
        public SystemInformationCategory DiskPartition
        {
            get
            {
                if( mDiskPartition == null )
                {
                    mDiskPartition = new SystemInformationCategory();
                }
                return mDiskPartition;
            }

            set
            {
                mDiskPartition = value;
            }
        }

        private SystemInformationCategory mLogicalDisk;
        public SystemInformationCategory LogicalDisk
        {
            get
            {
                if( mLogicalDisk == null )
                {
                    mLogicalDisk = new SystemInformationCategory();
                }
                return mLogicalDisk;
            }

            set
            {
                mLogicalDisk = value;
            }
        }

        private SystemInformationCategory mMemoryDevice;
        public SystemInformationCategory MemoryDevice
        {
            get
            {
                if( mMemoryDevice == null )
                {
                    mMemoryDevice = new SystemInformationCategory();
                }
                return mMemoryDevice;
            }

            set
            {
                mMemoryDevice = value;
            }
        }

        private SystemInformationCategory mPhysicalMemory;
        public SystemInformationCategory PhysicalMemory
        {
            get
            {
                if( mPhysicalMemory == null )
                {
                    mPhysicalMemory = new SystemInformationCategory();
                }
                return mPhysicalMemory;
            }

            set
            {
                mPhysicalMemory = value;
            }
        }

        private SystemInformationCategory mAccount;
        /// <summary>
        /// Filled from Win32_Account, with one item per account object WMI returns for the query.
        /// </summary>
        public SystemInformationCategory Account
        {
            get
            {
                if( mAccount == null )
                {
                    mAccount = new SystemInformationCategory();
                }
                return mAccount;
            }

            set
            {
                mAccount = value;
            }
        }

        private SystemInformationCategory mProcess;
        /// <summary>
        /// Filled from Win32_Process, so its contents are a point-in-time list of processes when
        /// ReadSettings ran.
        /// </summary>
        public SystemInformationCategory Process
        {
            get
            {
                if( mProcess == null )
                {
                    mProcess = new SystemInformationCategory();
                }
                return mProcess;
            }

            set
            {
                mProcess = value;
            }
        }

        private SystemInformationCategory mService;
        public SystemInformationCategory Service
        {
            get
            {
                if( mService == null )
                {
                    mService = new SystemInformationCategory();
                }
                return mService;
            }

            set
            {
                mService = value;
            }
        }

        private SystemInformationCategory mNetworkAdapter;
        public SystemInformationCategory NetworkAdapter
        {
            get
            {
                if( mNetworkAdapter == null )
                {
                    mNetworkAdapter = new SystemInformationCategory();
                }
                return mNetworkAdapter;
            }

            set
            {
                mNetworkAdapter = value;
            }
        }

        private SystemInformationCategory mPointingDevice;
        public SystemInformationCategory PointingDevice
        {
            get
            {
                if( mPointingDevice == null )
                {
                    mPointingDevice = new SystemInformationCategory();
                }
                return mPointingDevice;
            }

            set
            {
                mPointingDevice = value;
            }
        }

        private SystemInformationCategory mMemorySummary;
        /// <summary>
        /// Not filled from WMI; ReadMemorySummary appends a single item here on each call, without
        /// clearing earlier ones.
        /// </summary>
        public SystemInformationCategory MemorySummary
        {
            get
            {
                if( mMemorySummary == null )
                {
                    mMemorySummary = new SystemInformationCategory();
                }
                return mMemorySummary;
            }

            set
            {
                mMemorySummary = value;
            }
        }

        private SystemInformationCategory mDiskSummary;
        /// <summary>
        /// Filled only by ReadDiskSummary, which appends one item per call.
        /// </summary>
        public SystemInformationCategory DiskSummary
        {
            get
            {
                if( mDiskSummary == null )
                {
                    // Unlike the WMI-backed categories, this one gets a Name when it is first
                    // created; a category assigned through the setter keeps whatever name it was
                    // given.
                    mDiskSummary = new SystemInformationCategory {Name = "Disk Summary" };
                }
                return mDiskSummary;
            }

            set
            {
                mDiskSummary = value;
            }
        }

        private SystemInformationCategory mSystemSummary;
        /// <summary>
        /// Receives the item from ReadOperatingSystemSummary rather than any WMI data.
        /// </summary>
        public SystemInformationCategory SystemSummary
        {
            get
            {
                if( mSystemSummary == null )
                {
                    // Named at creation in the same way as DiskSummary; the other categories are
                    // left without a name here.
                    mSystemSummary = new SystemInformationCategory {Name = "System Summary" };
                }
                return mSystemSummary;
            }

            set
            {
                mSystemSummary = value;
            }
        }

        private SystemInformationCategory mOperatingSystem;
        /// <summary>
        /// Holds the raw Win32_OperatingSystem properties; the shorter summary of platform and
        /// version goes to SystemSummary instead.
        /// </summary>
        public SystemInformationCategory OperatingSystem
        {
            get
            {
                if( mOperatingSystem == null )
                {
                    mOperatingSystem = new SystemInformationCategory();
                }
                return mOperatingSystem;
            }

            set
            {
                mOperatingSystem = value;
            }
        }

        /// <summary>
        /// Fills every category in one synchronous pass, and each WMI query blocks until its
        /// results are enumerated. A failing query does not stop the call, because each per-class
        /// read catches its own exceptions. The three summary readers run last and do not depend on
        /// the WMI results.
        /// </summary>
        public void ReadSettings()
        {
            // General Information
            ReadSettings( "Win32_Processor", Processor );
            ReadSettings( "Win32_Printer", Printers );
            ReadSettings( "Win32_VideoController", VideoController );
            ReadSettings( "Win32_USBController", USBController );
            ReadSettings( "Win32_SoundDevice", SoundDevice );
            ReadSettings( "Win32_SerialPort", SerialPort );
            ReadSettings( "Win32_Keyboard", Keyboard );
            ReadSettings( "Win32_IDEController", IDEController );
            ReadSettings( "Win32_FloppyDrive", FloppyDrive );
            ReadSettings( "Win32_CDROMDrive", CDROMDrive );
            ReadSettings( "Win32_BIOS", BIOS );
            ReadSettings( "Win32_BaseBoard", BaseBoard );
            ReadSettings( "Win32_DiskDrive", DiskDrive );
            ReadSettings( "Win32_DiskPartition", DiskPartition );
            ReadSettings( "Win32_LogicalDisk", LogicalDisk );
            ReadSettings( "Win32_MemoryDevice", MemoryDevice );
            ReadSettings( "Win32_PhysicalMemory", PhysicalMemory );
            ReadSettings( "Win32_Account", Account );
            ReadSettings( "Win32_Process", Process );
            ReadSettings( "Win32_Service", Service );
            ReadSettings( "Win32_NetworkAdapter", NetworkAdapter );
            ReadSettings( "Win32_PointingDevice", PointingDevice );
            // The WMI operating system properties go into OperatingSystem, separate from the
            // summary written later by ReadOperatingSystemSummary.
            ReadSettings( "Win32_OperatingSystem", OperatingSystem );
            // These summaries are appended rather than replaced, unlike the per-class reads above
            // that clear their category first.
            ReadMemorySummary();
            ReadDiskSummary();
            ReadOperatingSystemSummary();
        }

        /// <summary>
        /// Queries one WMI class and adds one item per returned object, with the object's Caption
        /// as the item caption and each property with a non-empty value as a name/value pair. Any
        /// exception during the query or enumeration is caught and handed to App.ReportException.
        /// Items already added before the failure stay in the category.
        /// </summary>
        private void ReadSettings( string ClassName, SystemInformationCategory Setting )
        {
            // Clearing first makes a repeated ReadSettings call replace this category's contents
            // instead of duplicating them.
            Setting.Items.Clear();
            // Building the searcher does not run the query; the query runs when Get() is called
            // inside the try below, so query errors are caught there.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM " + ClassName);

            try
            {
                foreach( ManagementObject queryObj in searcher.Get() )
                {
                    SystemInformationItem Item = new SystemInformationItem();
                    try
                    {
                        // If the class has no Caption property, the indexer throws, and if the
                        // value is null, ToString throws; either case falls through to the catch.
                        Item.Caption = queryObj["Caption"].ToString();
                    }
                    catch
                    {
                        // The fallback caption is the management object's own ToString text, so
                        // every item still gets some caption.
                        Item.Caption = queryObj.ToString();
                    }
                    // An object with no properties ends the whole method through return, so
                    // neither this object nor any later object of the class is added.
                    if (!( queryObj.Properties.Count > 0 ) )
                        return;
                    foreach( PropertyData Properti in queryObj.Properties )
                    {
                        string Caption = Properti.Name;
                        // Null values and values whose text is empty are left out, so an item
                        // lists only the properties that actually carry data.
                        if( Properti.Value != null && Properti.Value.ToString() != "" )
                        {
                            // The switch matches on the runtime type's full name; only string and
                            // ushort arrays are joined element by element, and every other type,
                            // including other array types, goes through ToString.
                            switch( Properti.Value.GetType().ToString() )
                            {
                                case "System.String[]":
                                    string[] scTemp = (string[]) Properti.Value;

                                    string scData = "";
                                    // Each element is followed by ", ", so { "A", "B" } becomes
                                    // "A, B, " with a trailing separator, and an empty array gives
                                    // "".
                                    foreach( string scTemp1 in scTemp )
                                        scData += scTemp1 + ", ";

                                    // Item.Items is keyed by the property name, and WMI property
                                    // names are unique within one object, so each name is added
                                    // once per item.
                                    Item.Items.Add( Properti.Name, scData );
                                    break;
                                case "System.UInt16[]":
                                    ushort[] shTemp = (ushort[]) Properti.Value;

                                    string shData = "";
                                    // Same joining as for strings: a ushort array { 3, 4 } becomes
                                    // "3, 4, ".
                                    foreach( ushort shTemp1 in shTemp )
                                        shData += shTemp1 + ", ";

                                    Item.Items.Add( Properti.Name, shData );
                                    break;
                                default:
                                    Item.Items.Add( Properti.Name, Properti.Value.ToString() );
                                    break;
                            }
                        }
                    }
                    // The item is added only after all its properties are read, so an exception in
                    // the middle of an object leaves that object out.
                    Setting.Items.Add( Item );
                }
            }
            catch( Exception ex )
            {
                App.ReportException( ex );
            }
        }

        /// <summary>
        /// Builds one item from ComputerInfo, whose memory figures are byte counts, and passes each
        /// through GetMemoryInMB for display. The labels go through App.ConfigText, unlike the raw
        /// WMI property names.
        /// </summary>
        private void ReadMemorySummary()
        {
            SystemInformationItem Item = new SystemInformationItem();
            Item.Caption = App.ConfigText( "Memory Summary" );

            Microsoft.VisualBasic.Devices.ComputerInfo Info = new Microsoft.VisualBasic.Devices.ComputerInfo();
            Item.Items.Add( App.ConfigText( "Total Physical Memory" ), LorroTra.X.String.GetMemoryInMB( Info.TotalPhysicalMemory ) );
            Item.Items.Add( App.ConfigText( "Available Physical Memory" ), LorroTra.X.String.GetMemoryInMB( Info.AvailablePhysicalMemory ) );
            Item.Items.Add( App.ConfigText( "Total Virtual Memory" ), LorroTra.X.String.GetMemoryInMB( Info.TotalVirtualMemory ) );
            Item.Items.Add( App.ConfigText( "Available Virtual Memory" ), LorroTra.X.String.GetMemoryInMB( Info.AvailableVirtualMemory ) );

            // This appends to MemorySummary; nothing clears it first, so each call adds another
            // item.
            MemorySummary.Items.Add( Item );
        }
        /// <summary>
        /// Public, so it can be called on its own to refresh disk space, but each call appends a
        /// new item rather than replacing the previous one.
        /// </summary>
        public void ReadDiskSummary()
        {
            SystemInformationItem Item = new SystemInformationItem();
            Item.Caption = App.ConfigText( "Disk Summary" );

            System.IO.DriveInfo[] scDrivers = System.IO.DriveInfo.GetDrives();
            foreach( System.IO.DriveInfo sDrive in scDrivers )
            {
                // Drives that are not ready, such as an empty optical drive, are skipped, because
                // TotalSize and VolumeLabel throw on a drive that is not ready. With n0,
                // 500107862016 bytes shows as "500,107,862,016" under an English culture; the
                // separator follows the current culture. These labels are not passed through
                // App.ConfigText.
                if( sDrive.IsReady )
                    Item.Items.Add( string.Format( "Drive {0} {1}", sDrive.Name, sDrive.VolumeLabel ), string.Format( "Total: {0:n0} Bytes Free: {1:n0} Bytes", sDrive.TotalSize, sDrive.AvailableFreeSpace ) );
            }

            DiskSummary.Items.Add( Item );
        }

        /// <summary>
        /// Builds the summary from System.Environment.OSVersion and the two Sys values, and stores
        /// it in SystemSummary, not in OperatingSystem.
        /// </summary>
        private void ReadOperatingSystemSummary()
        {
            SystemInformationItem Item = new SystemInformationItem();
            Item.Caption = App.ConfigText( "Operating System Summary" );
            Item.Items.Add( App.ConfigText( "Platform" ), System.Environment.OSVersion.Platform.ToString() );
            Item.Items.Add( App.ConfigText( "Version" ), System.Environment.OSVersion.VersionString );
            // ServicePack is an empty string when no service pack is installed; it is still added,
            // unlike empty WMI values, which are skipped.
            Item.Items.Add( App.ConfigText( "Service Pack" ), System.Environment.OSVersion.ServicePack );
            Item.Items.Add( App.ConfigText( "Windows Name" ), LorroTra.X.Sys.WindowsName );
            Item.Items.Add( App.ConfigText( "Windows Id" ), LorroTra.X.Sys.WindowsId );
            // Like the other summaries, this appends, so calling ReadSettings again adds a second
            // summary item.
            SystemSummary.Items.Add( Item );
        }
    }
}
