/*
 * Holds a user's name, email and account name, fixed at construction, together with an InUse flag
 * that starts false and is the only value callers can change afterwards.
 */
namespace Garrotro.Adf.StartupMaster.UserAccount
{
    public class DomainUser
    {
        string _sAMAccountName;
        string _email;
        string _name;
        bool _inUse;
        public DomainUser(string name, string email, string sAMAccountName)
        {
            _name = name;
            _email = email;
            _sAMAccountName = sAMAccountName;
            _inUse = false;
        }

        public string sAMAccountName
        {
            get { return _sAMAccountName; }
        }
        public string Name
        {
            get { return _name; }
        }
        public string Email
        {
            get { return _email; }
        }
        public bool InUse
        {
            get { return _inUse; }
            set { _inUse = value; }
        }       

    }
}
