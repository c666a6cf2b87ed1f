/*
 * An AppWindow subclass that adds nothing of its own.
 */
namespace LorroTra
{
    public class InformerAppWindow : AppWindow
    {
        #region constructors

        public InformerAppWindow()
        {
        }

        #endregion


    }

}
