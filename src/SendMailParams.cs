namespace LorroTra
{
    /// <summary>
    /// 이메일 설정 클래스
    /// </summary>
    public class SendMailParams
    {
    }
}
