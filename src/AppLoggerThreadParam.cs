/*
 * Plain data holder that pairs an event type and a parameter string with a boolean result.
 */
namespace LorroTra
{
    public class AppLoggerThreadParam
    {
        public string EventType { get; set; }
        public string Param { get; set; }
        public bool Result { get; set; }
    }
}
