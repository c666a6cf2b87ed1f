/*
 * Adds nothing to AppWindow and runs only its base constructor.
 */
using System.Windows;

namespace LorroTra
{
    public class JobsAppWindow : AppWindow
    {
        public JobsAppWindow()
            : base()
        {
        }
    }
}
