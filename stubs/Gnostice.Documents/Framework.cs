// Stand-in for the Gnostice document library's licence call. It checks nothing and grants nothing.
namespace Gnostice.Documents
{
    public static class Framework
    {
        public static void ActivateLicense(string licenseKey)
        {
        }
    }
}
