using System.Windows.Controls;
using WpfAnimatedGif;

namespace LorroTra
{
    /// <summary>
    /// 비디오 재생 파라미터 클래스
    /// </summary>
    public class VideoPlayerParams
    {
    }
}
