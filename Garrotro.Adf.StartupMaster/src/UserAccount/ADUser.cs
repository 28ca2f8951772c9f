/*
 * Holds the name, mail and login of a directory user. The values are set once in the constructor
 * and only exposed through getters afterwards. They are stored as given, with no checks, so any of
 * them may be null.
 */
using System;
using System.DirectoryServices;

namespace Garrotro.Adf.StartupMaster.UserAccount
{
    /// <summary>
    /// Пользователь, загружаемый из AD
    /// </summary>
    public class ADUser
    {
        private String _sAMAccountName;
        private String _mail;
        private String _name;

        public ADUser(String name, String mail, String sAMAccountName)
        {
            this._name = name;
            this._mail = mail;
            this._sAMAccountName = sAMAccountName;
        }

        /// <summary>
        /// Логин
        /// </summary>
        public String sAMAccountName
        {
            get { return _sAMAccountName; }
        }

        /// <summary>
        /// Имя
        /// </summary>
        public String Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Адрес электронной почты
        /// </summary>
        public String Mail
        {
            get { return _mail; }
        }
    }
}
