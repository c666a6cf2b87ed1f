/*
 * Builds a machine fingerprint by reading processor, board, disk, video and network adapter
 * properties through WMI, joining them with fixed separator strings and hashing the result with
 * MD5 into uppercase hex grouped by dashes. TextValue builds the joined string on its first read
 * and caches it in a static field, and HashValue hashes TextValue once and caches that too, so WMI
 * is queried only on the first access. The static constructor runs license validation before any
 * static member is used. A property that cannot be read adds an empty string rather than failing
 * the whole fingerprint.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class HardwareID
    {

        /// <summary>
        /// Cache for the joined hardware string; it is filled by the first read of TextValue and
        /// reused after that.
        /// </summary>
        private static string sText = String.Empty;
        public static string TextValue
        {
            get
            {
                if (String.IsNullOrEmpty(sText))
                {
                    // The order of the parts and the separators are fixed, so changing the order,
                    // a separator or the source of a part changes both TextValue and HashValue.
                    sText = "PART1_PLACEHOLDER" + getHDD() + "PART2_PLACEHOLDER" + getDeviceInfo() + "PART3_PLACEHOLDER" + getMotherBoard() + "PART4_PLACEHOLDER" + getDiskDrive() + "PART5_PLACEHOLDER" + getVideoController() + "PART6_PLACEHOLDER" + getMAC();
                }
                return sText;
            }
        }

        private static string sHash = String.Empty;
        public static string HashValue
        {
            get
            {
                if (String.IsNullOrEmpty(sHash))
                {
                    // Calls TextValue, so reading HashValue first also builds and caches the text.
                    sHash = Hashify(TextValue);
                }
                return sHash;
            }
        }

        static HardwareID()
        {
            LicenseManager.Validate(typeof(HardwareID));
        }

        #region Private Methods


        /// <summary>
        /// ASCII encoding turns any non-ASCII character into '?', so such values add to the hash
        /// only as that byte.
        /// </summary>
        private static string Hashify(string str)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(str);
            return Hash(md5.ComputeHash(bytes));
        }

        /// <summary>
        /// Writes each byte as two hex digits, high nibble first, and adds a dash after every
        /// second byte except the last; a 16-byte MD5 result gives 8 groups of 4 digits joined by 7
        /// dashes.
        /// </summary>
        private static string Hash(byte[] data)
        {
            string hash = string.Empty;

            for (int i = 0; i < data.Length; i++)
            {
                byte b = data[i];
                int low = b & 0x0F;
                int high = (b >> 4) & 0x0F;
                // Adding 65 ('A') maps nibbles 10–15 to 'A'–'F'; for byte 0x3C the high nibble 3
                // gives "3" and the low nibble 12 gives (char)(12 - 10 + 65) = 'C'.
                if (high > 9) hash += ((char)(high - 10 + 65)).ToString(); else hash += high.ToString();
                if (low > 9) hash += ((char)(low - 10 + 65)).ToString(); else hash += low.ToString();
                // For i = 1 the test (i + 1) % 2 == 0 holds and a dash follows the second byte; at
                // i = 15 (the last byte) no dash is added.
                if (i + 1 != data.Length && (i + 1) % 2 == 0) hash += "-";
            }

            return hash;
        }

        /// <summary>
        /// Returns the first instance's wmiProperty value as a string, but only from instances
        /// whose wmiMustBeTrue property reads "True"; if reading the value throws, that instance is
        /// skipped and the next is tried, and "" comes back when none matches.
        /// </summary>
        private static string Identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                if (mo[wmiMustBeTrue].ToString() == "True")
                {
                    if (result == "")
                    {
                        try
                        {
                            result = mo[wmiProperty].ToString();
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the filtered overload without the "True" test: the first instance whose property
        /// can be read gives the result, otherwise "".
        /// </summary>
        private static string Identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Reads Win32_Processor: UniqueId, else ProcessorId; only when both are empty does it fall
        /// back to Name (or Manufacturer if Name is empty) with MaxClockSpeed appended.
        /// </summary>
        private static string getHDD()
        {
            string r = Identifier("Win32_Processor", "UniqueId");
            if (r == "")
            {
                r = Identifier("Win32_Processor", "ProcessorId");
                if (r == "")
                {
                    r = Identifier("Win32_Processor", "Name");
                    if (r == "")
                    {
                        r = Identifier("Win32_Processor", "Manufacturer");
                    }
                    r += Identifier("Win32_Processor", "MaxClockSpeed");
                }
            }
            return r;
        }
        private static string getDeviceInfo()
        {
            // Six properties of one WMI class are joined in a fixed order, each taken from the
            // first instance that yields it.
            return Identifier("WMI_CLASS_PLACEHOLDER", "Manufacturer") + Identifier("WMI_CLASS_PLACEHOLDER", "PROPERTY1_PLACEHOLDER") + Identifier("WMI_CLASS_PLACEHOLDER", "PROPERTY2_PLACEHOLDER") + Identifier("WMI_CLASS_PLACEHOLDER", "SerialNumber") + Identifier("WMI_CLASS_PLACEHOLDER", "PROPERTY3_PLACEHOLDER") + Identifier("WMI_CLASS_PLACEHOLDER", "PROPERTY4_PLACEHOLDER");
        }
        private static string getMotherBoard()
        {
            return Identifier("Win32_BaseBoard", "Model") + Identifier("Win32_BaseBoard", "Manufacturer") + Identifier("Win32_BaseBoard", "Name") + Identifier("Win32_BaseBoard", "SerialNumber");
        }
        private static string getMAC()
        {
            // Takes the MAC address of the first adapter configuration whose filter property reads
            // "True".
            return Identifier("Win32_NetworkAdapterConfiguration", "MACAddress", "FILTER_PROPERTY_PLACEHOLDER");
        }
        private static string getDiskDrive()
        {
            return Identifier("Win32_DiskDrive", "Model") + Identifier("Win32_DiskDrive", "Manufacturer") + Identifier("Win32_DiskDrive", "Signature") + Identifier("Win32_DiskDrive", "TotalHeads");
        }
        private static string getVideoController()
        {
            return Identifier("Win32_VideoController", "DriverVersion") + Identifier("Win32_VideoController", "Name");
        }
        #endregion

    }
}
