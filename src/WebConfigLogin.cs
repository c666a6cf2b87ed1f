/*
 * Holds the user and customer objects for the web configuration service. Login shows a modal login
 * dialog and replaces both objects with X.Json.Clone results of the dialog's values only when the
 * dialog returns true. On cancel the previous values stay. The getters create empty objects on
 * demand, so callers can read fields such as Login and Password without null checks.
 */
namespace LorroTra
{
    public class WebConfigLogin
    {
        private WebConfigUser webConfigUser;
        private WebConfigCustomer webConfigCustomer;

        public WebConfigLogin()
        {
            this.webConfigUser = null;
            this.webConfigCustomer = null;
        }

        public bool Login()
        {
            WebConfigLoginDialog dialog1 = new WebConfigLoginDialog();
            bool flag = dialog1.ShowDialog().Value;
            if (flag)
            {
                // Both objects are replaced together, so a user from one login is never paired
                // with a customer from another.
                this.WebConfigUser = X.Json.Clone<WebConfigUser>(dialog1.WebConfigUserParams);
                this.WebConfigCustomer = X.Json.Clone<WebConfigCustomer>(dialog1.WebConfigCustomerParams);
            }
            return flag;
        }

        public WebConfigCustomer WebConfigCustomer
        {
            get
            {
                // The empty instance is created once and kept, so later reads return the same
                // object until the setter or Login replaces it.
                if (this.webConfigCustomer == null)
                {
                   this.webConfigCustomer = new WebConfigCustomer();
                }
                return this.webConfigCustomer;
            }
            set
            {
                this.webConfigCustomer = value;
            }
        }

        public WebConfigUser WebConfigUser
        {
            get
            {
                if (this.webConfigUser == null)
                {
                   this.webConfigUser = new WebConfigUser();
                }
                return this.webConfigUser;
            }
            set
            {
                this.webConfigUser = value;
            }
        }
    }
}
