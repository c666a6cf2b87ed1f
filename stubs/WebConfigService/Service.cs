// Part of the web configuration service stand-in (see Program.cs): the SOAP methods over what the
// service keeps in memory. Each call takes and returns an encrypted JSON text, as LorroTra's
// WebConfigParam and WebConfigResult; the tables carry the column names LorroTra's dialogs read.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebConfigService
{
    internal class Service
    {
        // The same placeholder keys as LorroTra's WebConfigConst and X.String.
        private const string ParamPassword = "<WEB_PARAM_PASSWORD>";
        private const string ResultPassword = "<WEB_RESULT_PASSWORD>";
        private const string FtpKey = "<WEB_FTP_PASSWORD>";
        private const string InitVector = "<INIT_VECTOR_16>";

        public string FtpHost = "", FtpUser = "", FtpPassword = "";

        private class Kiosk { public int ID; public string Name, Info, City, Street, Country, Serial; }
        private class Group { public int ID; public string Name, Info; public List<int> Kiosks = new List<int>(); }
        private class User
        {
            public int ID, TypeID;
            public string Login, Password, FirstName, LastName, Email, Phone, Info;
            public DateTime InitDate, EndDate;
            public bool Unlimited, AllKiosks;
            public List<int> Kiosks = new List<int>(), Groups = new List<int>();
        }
        private class Pending { public JObject Message; public List<int> Kiosks; }

        private readonly List<Kiosk> kiosks = new List<Kiosk>();
        private readonly List<Group> groups = new List<Group>();
        private readonly List<User> users = new List<User>();
        private readonly List<Pending> pending = new List<Pending>();
        private readonly Dictionary<string, JObject> replies = new Dictionary<string, JObject>();
        private int lastID;

        public string Call(string method, string sParam)
        {
            lock (this)
            {
                JObject p = JObject.Parse(Decrypt(sParam, ParamPassword));
                JObject r = new JObject { ["Result"] = true };
                bool kioskCall = method == "GetKioskMessage" || method == "SendMessageForWebConfig";
                if (method != "Login" && !kioskCall && FindUser(p) == null)
                {
                    r["Result"] = false;
                    r["Error"] = 1; // WebConfigError.LoginError
                }
                else
                {
                    Run(method, p, r);
                }
                return Encrypt(r.ToString(Formatting.None), ResultPassword);
            }
        }

        private void Run(string method, JObject p, JObject r)
        {
            User user = users.FirstOrDefault(u => u.ID == Int(p, "User_UserID"));
            Group group = groups.FirstOrDefault(g => g.ID == Int(p, "GroupID"));
            JObject message = p["Message"] as JObject;
            switch (method)
            {
                case "Login":
                    if (users.Count == 0)
                        users.Add(new User { ID = ++lastID, TypeID = 0, Login = (string)p["Login"], Password = (string)p["Password"], Unlimited = true, AllKiosks = true });
                    User login = FindUser(p);
                    if (login == null) { r["Result"] = false; r["Error"] = 1; return; }
                    r["WebConfigUser"] = new JObject
                    {
                        ["UserID"] = login.ID, ["UserType"] = login.TypeID, ["Login"] = login.Login, ["Password"] = login.Password,
                        ["FirstName"] = login.FirstName, ["LastName"] = login.LastName, ["Email"] = login.Email, ["Phone"] = login.Phone,
                        ["Info"] = login.Info, ["InitDate"] = login.InitDate, ["EndDate"] = login.EndDate,
                        ["UnlimitedTime"] = login.Unlimited, ["AllKiosks"] = login.AllKiosks
                    };
                    r["WebConfigCustomer"] = new JObject
                    {
                        ["CustomerID"] = p["CustomerID"], ["UnlimitedTime"] = true,
                        ["FtpHost"] = FtpHost, ["FtpUser"] = FtpUser, ["FtpPassword"] = FtpPassword
                    };
                    return;

                // Kiosks
                case "AddKiosk":
                    Kiosk added = new Kiosk { ID = ++lastID };
                    SetKiosk(added, p);
                    kiosks.Add(added);
                    r["KioskID"] = added.ID;
                    break;
                case "UpdateKiosk":
                    Kiosk kiosk = kiosks.FirstOrDefault(k => k.ID == Int(p, "KioskID"));
                    if (kiosk != null) SetKiosk(kiosk, p);
                    r["KioskID"] = Int(p, "KioskID");
                    break;
                case "DeleteKiosk":
                    int deleted = Int(p, "KioskID");
                    kiosks.RemoveAll(k => k.ID == deleted);
                    foreach (Group g in groups) g.Kiosks.Remove(deleted);
                    foreach (User u in users) u.Kiosks.Remove(deleted);
                    break;
                case "GetKioskList":
                    break;
                case "GetKioskListForUser":
                    User owner = users.FirstOrDefault(u => u.ID == Int(p, "UserID"));
                    r["WebConfigKioskCollection"] = new JArray(KiosksOf(owner).Select(k => new JObject
                    {
                        ["KioskID"] = k.ID, ["Name"] = k.Name, ["Info"] = k.Info, ["City"] = k.City, ["Street"] = k.Street, ["Country"] = k.Country
                    }));
                    return;

                // Groups
                case "AddGroup":
                    Group newGroup = new Group { ID = ++lastID, Name = (string)p["GroupName"], Info = (string)p["GroupInfo"] };
                    groups.Add(newGroup);
                    r["GroupID"] = newGroup.ID;
                    break;
                case "UpdateGroup":
                    if (group != null) { group.Name = (string)p["GroupName"]; group.Info = (string)p["GroupInfo"]; }
                    break;
                case "DeleteGroup":
                    groups.Remove(group);
                    foreach (User u in users) u.Groups.Remove(Int(p, "GroupID"));
                    break;
                case "GetGroupList":
                    break;
                case "GetGroupData":
                    r["DataSet"] = Set(Table("GroupData", new[] { "Group_ID", "Group_Name", "Group_Info" },
                        groups.Where(g => g == group).Select(g => new object[] { g.ID, g.Name, g.Info })));
                    return;
                case "AddKioskInGroup":
                case "DeleteKioskInGroup":
                case "GetKiosksInGroupList":
                    if (group == null) { r["Result"] = false; return; }
                    if (method == "AddKioskInGroup") group.Kiosks.AddRange(Ids(p["KiosksID"]).Except(group.Kiosks).ToList());
                    if (method == "DeleteKioskInGroup") group.Kiosks.Remove(Int(p, "KioskID"));
                    r["DataSet"] = Set(Table("Kiosks", new[] { "id", "name", "kiosk_id", "kiosk_name" },
                        kiosks.Where(k => group.Kiosks.Contains(k.ID)).Select(k => new object[] { k.ID, k.Name, k.ID, k.Name })));
                    return;
                case "GetKiosksNotInGroupList":
                    r["DataSet"] = Set(Table("Kiosks", new[] { "id", "name" },
                        kiosks.Where(k => group == null || !group.Kiosks.Contains(k.ID)).Select(k => new object[] { k.ID, k.Name })));
                    return;

                // Users
                case "AddUser":
                    User newUser = new User { ID = ++lastID };
                    SetUser(newUser, p);
                    users.Add(newUser);
                    r["UserID"] = newUser.ID;
                    r["DataSet"] = UserList();
                    return;
                case "UpdateUser":
                    if (user != null) SetUser(user, p);
                    r["UserID"] = Int(p, "User_UserID");
                    r["DataSet"] = UserList();
                    return;
                case "DeleteUser":
                    users.Remove(user);
                    r["DataSet"] = UserList();
                    return;
                case "GetUserList":
                    r["DataSet"] = UserList();
                    return;
                case "GetUserData":
                    r["DataSet"] = Set(Table("User", new[] { "User_ID", "UserType_ID", "Login", "Firstname", "Lastname", "Email", "Phone", "Info", "Init_Date", "End_Date", "Unlimited_Time", "All_Kiosks" },
                        users.Where(u => u == user).Select(u => new object[] { u.ID, u.TypeID, u.Login, u.FirstName, u.LastName, u.Email, u.Phone, u.Info, u.InitDate, u.EndDate, u.Unlimited, u.AllKiosks })));
                    return;
                case "AddKioskInUser":
                case "DeleteKioskInUser":
                case "AddGroupInUser":
                case "DeleteGroupInUser":
                case "GetKiosksAndGroupsInUserList":
                    if (user == null) { r["Result"] = false; return; }
                    if (method == "AddKioskInUser") user.Kiosks.AddRange(Ids(p["User_KiosksID"]).Except(user.Kiosks).ToList());
                    if (method == "DeleteKioskInUser") user.Kiosks.Remove(Int(p, "User_KioskID"));
                    if (method == "AddGroupInUser") user.Groups.AddRange(Ids(p["User_GroupsID"]).Except(user.Groups).ToList());
                    if (method == "DeleteGroupInUser") user.Groups.Remove(Int(p, "User_GroupID"));
                    DataTable userKiosks = Table("Kiosks", new[] { "Kiosk_ID", "Name", "KioskName" },
                        kiosks.Where(k => user.Kiosks.Contains(k.ID)).Select(k => new object[] { k.ID, k.Name, k.Name }));
                    DataTable userGroups = Table("Groups", new[] { "Group_ID", "Name", "GroupName" },
                        groups.Where(g => user.Groups.Contains(g.ID)).Select(g => new object[] { g.ID, g.Name, g.Name }));
                    if (method.Contains("Group") && method != "GetKiosksAndGroupsInUserList")
                        r["DataSet"] = Set(userGroups);
                    else if (method != "GetKiosksAndGroupsInUserList")
                        r["DataSet"] = Set(userKiosks);
                    else
                    {
                        // The users list reads the same two tables under other names.
                        DataTable kiosksCopy = userKiosks.Copy(), groupsCopy = userGroups.Copy();
                        kiosksCopy.TableName = "4F514A4B425770504A48";
                        groupsCopy.TableName = "4F514A4B425770504A47";
                        r["DataSet"] = Set(userKiosks, userGroups, kiosksCopy, groupsCopy);
                    }
                    return;
                case "GetKiosksNotInUserList":
                    r["DataSet"] = Set(Table("Kiosks", new[] { "Kit_KioskID", "Name" },
                        kiosks.Where(k => user == null || !user.Kiosks.Contains(k.ID)).Select(k => new object[] { k.ID, k.Name })));
                    return;
                case "GetGroupsNotInUserList":
                    r["DataSet"] = Set(Table("Groups", new[] { "groupid", "Name" },
                        groups.Where(g => user == null || !user.Groups.Contains(g.ID)).Select(g => new object[] { g.ID, g.Name })));
                    return;

                // Messages: from the configuration to kiosks, and the kiosks' replies back.
                case "SendMessageForKiosks":
                    if (message == null) { r["Result"] = false; return; }
                    pending.Add(new Pending { Message = message, Kiosks = Ids(message["KiosksID"]) });
                    return;
                case "GetKioskMessage":
                    Kiosk asking = kiosks.FirstOrDefault(k => !string.IsNullOrEmpty(k.Serial) && k.Serial == (string)p["SerialNumber"]);
                    JArray messages = new JArray();
                    if (asking != null)
                    {
                        foreach (Pending item in pending)
                            if (item.Kiosks.Remove(asking.ID)) messages.Add(item.Message);
                        pending.RemoveAll(m => m.Kiosks.Count == 0);
                        r["WebConfigMessageKioskID"] = asking.ID;
                    }
                    r["Messages"] = messages;
                    r["FtpHost"] = Encrypt(FtpHost, FtpKey);
                    r["FtpUser"] = Encrypt(FtpUser, FtpKey);
                    r["FtpPassword"] = Encrypt(FtpPassword, FtpKey);
                    return;
                case "SendMessageForWebConfig":
                    if (message == null) { r["Result"] = false; return; }
                    replies[(string)message["MessageID"]] = message;
                    return;
                case "GetWebConfigMessage":
                    JObject reply;
                    if (message == null || !replies.TryGetValue((string)message["MessageID"], out reply)) { r["Result"] = false; return; }
                    r["WebConfigMessage"] = reply;
                    return;

                default:
                    r["Result"] = false;
                    r["ErrorInfo"] = "Unknown method " + method;
                    return;
            }

            // The kiosk and group calls above answer with the whole list.
            if (method.Contains("Kiosk"))
                r["DataSet"] = Set(Table("Kiosks", new[] { "ID", "NAME", "KioskID", "KioskName", "KioskSerial", "KioskInfo", "KioskCity", "KioskStreet", "KioskCountry" },
                    kiosks.Select(k => new object[] { k.ID, k.Name, k.ID, k.Name, k.Serial, k.Info, k.City, k.Street, k.Country })));
            else
                r["DataSet"] = Set(Table("Groups", new[] { "group_id", "group_name", "group_info" },
                    groups.Select(g => new object[] { g.ID, g.Name, g.Info })));
        }

        private User FindUser(JObject p)
        {
            return users.FirstOrDefault(u => u.Login == (string)p["Login"] && u.Password == (string)p["Password"]);
        }

        /// <summary>The user's kiosks: all of them, or the user's own and those of the user's groups.</summary>
        private IEnumerable<Kiosk> KiosksOf(User user)
        {
            if (user == null) return Enumerable.Empty<Kiosk>();
            if (user.AllKiosks) return kiosks;
            return kiosks.Where(k => user.Kiosks.Contains(k.ID) || groups.Any(g => user.Groups.Contains(g.ID) && g.Kiosks.Contains(k.ID)));
        }

        private static void SetKiosk(Kiosk kiosk, JObject p)
        {
            kiosk.Name = (string)p["KioskName"];
            kiosk.Info = (string)p["KioskInfo"];
            kiosk.City = (string)p["KioskCity"];
            kiosk.Street = (string)p["KioskStreet"];
            kiosk.Country = (string)p["KioskCountry"];
            kiosk.Serial = (string)p["KioskSerial"];
        }

        private static void SetUser(User user, JObject p)
        {
            user.TypeID = Int(p, "User_UserTypeID");
            user.Login = (string)p["User_Login"];
            if (!string.IsNullOrEmpty((string)p["User_Password"])) user.Password = (string)p["User_Password"];
            user.FirstName = (string)p["User_FirstName"];
            user.LastName = (string)p["User_LastName"];
            user.Email = (string)p["User_Email"];
            user.Phone = (string)p["User_Phone"];
            user.Info = (string)p["User_Info"];
            user.InitDate = (DateTime)p["User_InitDate"];
            user.EndDate = (DateTime)p["User_EndDate"];
            user.Unlimited = (bool)p["User_UnlimitedTime"];
            user.AllKiosks = (bool)p["User_AllKiosks"];
        }

        private JToken UserList()
        {
            // The users list reads the user id and type under the two hex names as well.
            return Set(Table("Users", new[] { "4A4B48454B47715750474453424C7048424C", "504342455750474453424C7066474C5142", "UserID", "UserType", "Name", "Login", "Email", "Phone", "Info", "InitDate", "EndDate", "UnlimitedTime", "AllKiosks" },
                users.Select(u => new object[] { u.ID, u.TypeID, u.ID, u.TypeID, (u.FirstName + " " + u.LastName).Trim(), u.Login, u.Email, u.Phone, u.Info, u.InitDate, u.EndDate, u.Unlimited, u.AllKiosks })));
        }

        private static int Int(JObject p, string name)
        {
            return (int?)p[name] ?? 0;
        }

        private static List<int> Ids(JToken list)
        {
            return list == null ? new List<int>() : list.Select(t => (int)t).ToList();
        }

        private static DataTable Table(string name, string[] columns, IEnumerable<object[]> rows)
        {
            List<object[]> list = rows.ToList();
            DataTable table = new DataTable(name);
            for (int i = 0; i < columns.Length; i++)
            {
                object sample = list.Select(row => row[i]).FirstOrDefault(value => value != null);
                table.Columns.Add(columns[i], sample == null ? typeof(string) : sample.GetType());
            }
            foreach (object[] row in list) table.Rows.Add(row);
            return table;
        }

        private static JToken Set(params DataTable[] tables)
        {
            DataSet set = new DataSet();
            foreach (DataTable table in tables) set.Tables.Add(table);
            return JToken.FromObject(set);
        }

        // The same encryption as LorroTra's X.String.Encrypt and Decrypt.
        private static string Encrypt(string plainText, string passPhrase)
        {
            byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
            using (var rijndael = new RijndaelManaged { Mode = CipherMode.CBC })
            using (ICryptoTransform encryptor = rijndael.CreateEncryptor(new PasswordDeriveBytes(passPhrase, null).GetBytes(32), Encoding.UTF8.GetBytes(InitVector)))
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
        }

        private static string Decrypt(string cipherText, string passPhrase)
        {
            if (string.IsNullOrWhiteSpace(cipherText)) return "{}";
            byte[] cipher = Convert.FromBase64String(cipherText);
            using (var rijndael = new RijndaelManaged { Mode = CipherMode.CBC })
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor(new PasswordDeriveBytes(passPhrase, null).GetBytes(32), Encoding.ASCII.GetBytes(InitVector)))
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }
}
