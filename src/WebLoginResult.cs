/*
 * Reports the outcome of a login as a result code, the matching user and customer records, and any
 * exception message and stack trace as text.
 */
namespace LorroTra
{
  public class WebLoginResult
  {
    private WebConfigUser _user;
    /// <summary>
    /// Reading User or Customer while the field is null creates, stores and returns a default
    /// object, so these properties never return null.
    /// </summary>
    public WebConfigUser User { get { if (this._user == null) this._user = new WebConfigUser();  return _user; } set { this._user = value; } }

    private WebConfigCustomer _customer;
    public WebConfigCustomer Customer { get { if (this._customer == null) this._customer = new WebConfigCustomer();  return _customer; } set { this._customer = value; } }

    private WebConfigLoginResult _loginResult;
    public WebConfigLoginResult LoginResult { get { return _loginResult; } set { this._loginResult = value; } }

    private string _loginExceptionMessage;
    public string LoginExceptionMessage { get { return _loginExceptionMessage; } set { this._loginExceptionMessage = value; } }

    private string _loginExceptionStackTrace;
    public string LoginExceptionStackTrace { get { return _loginExceptionStackTrace; } set { this._loginExceptionStackTrace = value; } }

    /// <summary>
    /// The result starts as Success with empty exception texts, so a caller must set LoginResult to
    /// report a failure.
    /// </summary>
    public WebLoginResult()
    {
      _user = null;
      _customer = null;
      _loginResult = WebConfigLoginResult.Success;
      _loginExceptionMessage = "";
      _loginExceptionStackTrace = "";
    }
  }
}
