// Stand-in for the code-protection runtime that shipped the program: its start-up call, its
// hidden-string table and its licence provider. It decodes nothing and grants no licence.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Protection
{
    /// <summary>The protector's start-up call; there is nothing to start here.</summary>
    public static class Runtime
    {
        public static void Initialize()
        {
        }
    }

    /// <summary>
    /// The program's hidden strings. The stand-in decodes nothing: a key gives its own number as
    /// text, so equal keys stay equal.
    /// </summary>
    public static class StringTable
    {
        public static string Get(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The protector's licence provider. It gives no licence, so LicenseManager.Validate throws
    /// LicenseException, as for a copy without its licence.
    /// </summary>
    public class LicenseProvider : System.ComponentModel.LicenseProvider
    {
        /// <summary>Set by the test assembly alone, before it touches a class of the program.</summary>
        public static bool OpenForTests;

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return OpenForTests ? new TestLicense() : null;
        }

        private class TestLicense : License
        {
            public override string LicenseKey { get { return string.Empty; } }

            public override void Dispose()
            {
            }
        }
    }
}

/// <summary>A licence hook of the protector's library; it grants nothing.</summary>
public static class UnlockLibLic
{
    public static void InitLicense()
    {
    }
}

/// <summary>
/// The protector's licence generator. The stand-in makes no licence file: CreateLicenseFile
/// throws, and its callers catch that.
/// </summary>
public class LicenseGenerator
{
    public LicenseGenerator(string projectFilePath)
    {
    }

    public bool Individual_Licensing_Behaviour { get; set; }
    public EvaluationType Evaluation_Type { get; set; }
    public int Evaluation_Time { get; set; }
    public bool Evaluation_Enabled { get; set; }

    public void AddAdditonalLicenseInformation(string key, string value)
    {
    }

    public void CreateLicenseFile(string licenseFilePath)
    {
        throw new NotSupportedException("No licence files are made here.");
    }
}
