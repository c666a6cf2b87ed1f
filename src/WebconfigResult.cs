/*
 * Serves as a general reply object that carries a success flag, an error code with details,
 * exception text and whichever payload a request fills: a DataSet, kiosk and message lists, FTP
 * connection details, a user, a customer or several IDs. Many reference members are created lazily
 * on first read, so a caller can fill only the parts it needs. GetInfo turns the status fields,
 * but none of the payload, into readable text.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

namespace LorroTra
{
  public class WebConfigResult
  {
    #region Properties

    /// <summary>
    /// A new instance starts at false, so a result counts as successful only when code sets this to
    /// true.
    /// </summary>
    private bool _result;
    public bool Result { get { return _result; } set { _result = value; } }

    private WebConfigError _error;
    public WebConfigError Error { get { return _error; } set { _error = value; } }

    private string _errorInfo;
    public string ErrorInfo { get { return _errorInfo; } set { _errorInfo = value; } }

    private string _exceptionMessage;
    public string ExceptionMessage { get { return _exceptionMessage; } set { _exceptionMessage = value; } }

    private string _exceptionStackTrace;
    public string ExceptionStackTrace { get { return _exceptionStackTrace; } set { _exceptionStackTrace = value; } }

    private DataSet _dataSet;
    /// <summary>
    /// Reading this property while the field is null creates, stores and returns an empty DataSet,
    /// so callers can add tables to it directly; assigning null makes the next read create a new
    /// one.
    /// </summary>
    public DataSet DataSet { get { if (_dataSet == null) _dataSet = new DataSet(); return _dataSet; } set { this._dataSet = value; } }

    private List<WebConfigKiosk> _webConfigKioskCollection;
    /// <summary>
    /// Kiosk list, Info, user, customer, message list and message all follow the same rule of
    /// filling a null field on first read and keeping that object.
    /// </summary>
    public List<WebConfigKiosk> WebConfigKioskCollection { get { if (this._webConfigKioskCollection == null) this._webConfigKioskCollection = new List<WebConfigKiosk>(); return _webConfigKioskCollection; } set { this._webConfigKioskCollection = value; } }

    private string _info;
    public string Info { get { if (this._info == null) this._info = ""; return _info; } set { this._info = value; } }

    private string _ftpFilePath;
    /// <summary>
    /// The constructor leaves the file path null while host, user and password start as empty
    /// strings, and this getter does not replace null, so readers of FtpFilePath must handle null.
    /// </summary>
    public string FtpFilePath { get { return _ftpFilePath; } set { _ftpFilePath = value; } }

    private string _ftpHost;
    public string FtpHost { get { return _ftpHost; } set { _ftpHost = value; } }

    private string _ftpUser;
    public string FtpUser { get { return _ftpUser; } set { _ftpUser = value; } }

    private string _ftpPassword;
    public string FtpPassword { get { return _ftpPassword; } set { _ftpPassword = value; } }

    private WebConfigUser _webConfigUser;
    public WebConfigUser WebConfigUser { get { if (_webConfigUser == null) _webConfigUser = new WebConfigUser(); return _webConfigUser; } set { this._webConfigUser = value; } }

    private WebConfigCustomer _webConfigCustomer;
    public WebConfigCustomer WebConfigCustomer { get { if (_webConfigCustomer == null) _webConfigCustomer = new WebConfigCustomer(); return _webConfigCustomer; } set { this._webConfigCustomer = value; } }

    private int _kioskID;
    public int KioskID { get { return _kioskID; } set { _kioskID = value; } }

    private int _groupID;
    public int GroupID { get { return _groupID; } set { _groupID = value; } }

    private int _userID;
    public int UserID { get { return _userID; } set { _userID = value; } }

    private List<WebConfigMessage> _messages;
    public List<WebConfigMessage> Messages { get { if (this._messages == null) this._messages = new List<WebConfigMessage>(); return _messages; } set { this._messages = value; } }

    private WebConfigMessage _webConfigMessage;
    public WebConfigMessage WebConfigMessage { get { if (_webConfigMessage == null) _webConfigMessage = new WebConfigMessage(); return _webConfigMessage; } set { this._webConfigMessage = value; } }

    private int _webConfigMessageKioskID;
    /// <summary>
    /// Starts at -1 instead of 0, which the other ID fields use.
    /// </summary>
    public int WebConfigMessageKioskID { get { return _webConfigMessageKioskID; } set { _webConfigMessageKioskID = value; } }
    #endregion

    #region Constructor

    public WebConfigResult()
    {
      _result = false;
      _error = WebConfigError.None;
      _errorInfo = "";
      _exceptionMessage = "";
      _exceptionStackTrace = "";
      _dataSet = null;
      _webConfigKioskCollection = null;
      _info = "";

      _ftpFilePath = null;
      _ftpHost = "";
      _ftpUser = "";
      _ftpPassword = "";

      _webConfigUser = null;
      _webConfigCustomer = null;

      _kioskID = 0;
      _groupID = 0;
      _userID = 0;

      _messages = null;
      _webConfigMessage = null;
      _webConfigMessageKioskID = -1;
    }

    #endregion
    #region Methods

    /// <summary>
    /// Builds one line per status field, each ending in CRLF; for a new instance the first lines
    /// read "Result: False" and "Error: None". Info is read through its property, which turns null
    /// into an empty string, while the error and exception texts print blank if null.
    /// </summary>
    public string GetInfo()
    {
      System.Text.StringBuilder s = new System.Text.StringBuilder();
      s.AppendFormat("Result: {0}\r\n", Result);
      s.AppendFormat("Error: {0}\r\n", Error);
      s.AppendFormat("ErrorInfo: {0}\r\n", ErrorInfo);
      s.AppendFormat("ExceptionMessage: {0}\r\n", ExceptionMessage);
      s.AppendFormat("ExceptionStackTrace: {0}\r\n", ExceptionStackTrace);
      s.AppendFormat("Info: {0}\r\n", Info);
      return s.ToString();
    }

    #endregion
  }
}
