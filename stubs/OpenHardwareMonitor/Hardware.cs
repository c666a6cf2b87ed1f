// Stand-in for OpenHardwareMonitor's Hardware namespace (Computer, IHardware, ISensor): a plain
// stand-in for the hardware sensors. The computer it opens has no hardware, so
// TemperatureManager reads no temperature and never raises its event.
using System.Collections.Generic;

namespace OpenHardwareMonitor.Hardware
{
    public enum HardwareType
    {
        CPU
    }

    public enum SensorType
    {
        Temperature
    }

    public interface ISensor
    {
        SensorType SensorType { get; }

        float? Value { get; }
    }

    public interface IHardware
    {
        HardwareType HardwareType { get; }

        IEnumerable<ISensor> Sensors { get; }

        void Update();
    }

    public class Computer
    {
        public bool CPUEnabled { get; set; }

        public IHardware[] Hardware { get; } = new IHardware[0];

        public void Open()
        {
        }

        public void Close()
        {
        }
    }
}
