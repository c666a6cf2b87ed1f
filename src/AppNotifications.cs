/*
 * Declares a class with no members except an empty constructor.
 */
namespace LorroTra
{
    public class AppNotifications
    {
        public AppNotifications()
        {
        }
    }
}
