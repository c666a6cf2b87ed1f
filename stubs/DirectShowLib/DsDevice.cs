// Stand-in for DirectShowLib's device entry (a DirectShow device such as a camera): its name.
namespace DirectShowLib
{
    public class DsDevice
    {
        public string Name { get; private set; }
    }
}
