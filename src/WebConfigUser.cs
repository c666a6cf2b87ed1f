/*
 * Holds one account record: its type, contact details, login credentials, a validity window with
 * an unlimited-time flag, its numeric ID and an all-kiosks flag. All members are plain fields
 * behind pass-through properties. Because none of the getters substitute a default, a value read
 * back is exactly what was last assigned.
 */
using System;

namespace LorroTra
{
  public class WebConfigUser
  {
    private WebConfigUserType _userType;
    public WebConfigUserType UserType { get { return _userType; } set { _userType = value; } }

    private string _firstName;
    public string FirstName { get { return _firstName; } set { _firstName = value; } }

    private string _lastName;
    public string LastName { get { return _lastName; } set { _lastName = value; } }

    private string _email;
    public string Email { get { return _email; } set { _email = value; } }

    private string _phone;
    public string Phone { get { return _phone; } set { _phone = value; } }

    private string _info;
    public string Info { get { return _info; } set { _info = value; } }

    private DateTime _initDate;
    public DateTime InitDate { get { return _initDate; } set { _initDate = value; } }

    private DateTime _endDate;
    public DateTime EndDate { get { return _endDate; } set { _endDate = value; } }

    private bool _unlimitedTime;
    public bool UnlimitedTime { get { return _unlimitedTime; } set { _unlimitedTime = value; } }

    private int _userID;
    public int UserID { get { return _userID; } set { _userID = value; } }

    private bool _allKiosks;
    public bool AllKiosks { get { return _allKiosks; } set { _allKiosks = value; } }

    private string _login;
    public string Login { get { return _login; } set { _login = value; } }

    private string _password;
    public string Password { get { return _password; } set { _password = value; } }

    /// <summary>
    /// A new user is an Observer with ID 0 and both dates at DateTime.MinValue.
    /// </summary>
    public WebConfigUser()
    {
      _userType = WebConfigUserType.Observer;
      // The name and contact fields start null while Login and Password start empty, so code that
      // reads names must allow for null and code that reads credentials need not.
      _firstName = null;
      _lastName = null;
      _email = null;
      _phone = null;
      _info = null;
      _initDate = DateTime.MinValue;
      _endDate = DateTime.MinValue;
      _unlimitedTime = false;

      _userID = 0;

      _allKiosks = false;

      _login = "";
      _password = "";
    }
  }
}
