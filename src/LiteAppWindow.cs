namespace LorroTra
{
    /// <summary>
    /// LITE 앱 윈도우 클래스
    /// </summary>
    public class LiteAppWindow : AppWindow
    {
    }
}
