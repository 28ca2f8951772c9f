/*
 * Works out whether the computer belongs to an Active Directory domain and lists that domain's
 * user accounts. InDomain decides once and caches the answer; when the answer is no, it also
 * writes the authentication flags into the master data. Users builds its list on first read
 * through GetUsersInfo, and RefreshUsers rebuilds it; both rely on InDomain having filled _domain.
 * Accounts come from a paged LDAP search for person users, with names given a short domain prefix
 * and then reduced to one entry per account name.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using Garrotro.Adf.StartupMaster.Core;

namespace Garrotro.Adf.StartupMaster.UserAccount
{
    /// <summary>
    /// Класс. Хранит информацию о домене компьютера и доменных пользователях.
    /// </summary>
    public class DomainInfo
    {
        /// <summary>
        /// Set only inside InDomain when GetComputerDomain succeeds; GetUsersInfo reads it only
        /// after InDomain has returned true.
        /// </summary>
        private System.DirectoryServices.ActiveDirectory.Domain _domain;

        /// <summary>
        /// Null means the domain check has not run yet; once set, the value is never recomputed.
        /// </summary>
        private bool? _inDomain = null;

        /// <summary>
        /// Определяет, находится ли компьютер в домене.
        /// </summary>
        public bool InDomain
        {
            get
            {
                if (!_inDomain.HasValue)
                {
                    // With a web service connection the domain is not queried at all and the
                    // computer counts as outside a domain.
                    if (StartupMasterApp.Instance.Session.WebServiceConnection)
                    {
                        _inDomain = false;
                    }
                    else
                    {
                        try
                        {
                            _domain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain();
                            _inDomain = true;
                        }
                        catch 
                        {
                            // Any exception from GetComputerDomain, such as on a computer not
                            // joined to a domain, is taken as not being in a domain.
                            _inDomain = false;
                        }
                    }

                    // Runs only on the first evaluation: outside a domain, Windows authentication
                    // is switched off and SQL authentication on in the master data.
                    if (!_inDomain.Value)
                    {
                        StartupMasterApp.Instance.MasterSync.AddXElement("MasterInfo/UserIdentification/WindowsAuthentication").Value = "0";
                        StartupMasterApp.Instance.MasterSync.AddXElement("MasterInfo/UserIdentification/SQLAuthentication").Value = "1";
                    }
                }
                

        return _inDomain.Value;
            }
        }

        /// <summary>
        /// Null until Users is first read or RefreshUsers runs.
        /// </summary>
        private List<DomainUser> users;

        /// <summary>
        /// Список доменных пользователей.
        /// </summary>
        public List<DomainUser> Users
        {
            get
            {
                if (users == null)
                {
                    GetUsersInfo();
                }
                return users;
            }
        }

        /// <summary>
        /// Обновление информации о доменных пользователях.
        /// </summary>
        public void RefreshUsers()
        {
            GetUsersInfo();
        }

        private void GetUsersInfo()
        {
            // A new list is created before the domain check, so outside a domain Users is an empty
            // list, not null, and each refresh replaces the previous list object.
            users = new List<DomainUser>();

            if (this.InDomain)
            {
                // The LDAP path is built from the string form of the domain object found by
                // InDomain.
                DirectoryEntry root = new DirectoryEntry("LDAP://" + _domain);
                
                DirectorySearcher searcher = new DirectorySearcher();
                searcher.SearchRoot = root;
                searcher.SearchScope = SearchScope.Subtree;
                searcher.PropertiesToLoad.Add("cn");
                searcher.PropertiesToLoad.Add("name");
                searcher.PropertiesToLoad.Add("givenName");
                searcher.PropertiesToLoad.Add("sn");
                searcher.PropertiesToLoad.Add("sAMAccountName");
                searcher.PropertiesToLoad.Add("initials");
                searcher.PropertiesToLoad.Add("l");
                searcher.PropertiesToLoad.Add("co");
                searcher.PropertiesToLoad.Add("mail");
                searcher.PropertiesToLoad.Add("objectClass");
                searcher.PropertiesToLoad.Add("objectCategory");

                // Keeps objects with class user and category Person, which leaves out computer
                // accounts that also carry the user class.
                searcher.Filter = "(&(objectClass=user)(objectCategory=Person))";
                // A non-zero page size makes the search paged, so results beyond a server's size
                // limit are still returned.
                searcher.PageSize = 1000;

                SearchResultCollection result = searcher.FindAll();
                string sAMAccountName;
                string DisplayName;
                string Email;

                foreach (SearchResult src in result)
                {
                    if (!src.Properties["sAMAccountName"][0].ToString().ToUpper().StartsWith(this._domain.Name + "\\"))
                    {
                        sAMAccountName = _domain.Name.Split('.')[0] + "\\" + src.Properties["sAMAccountName"][0].ToString();
                    }
                    else
                    {
                        sAMAccountName = src.Properties["sAMAccountName"][0].ToString();
                    }
                    DisplayName = src.Properties["name"][0].ToString();
                    // Accounts with no mail attribute make the index throw, and such users get an
                    // empty email.
                    try
                    {
                        Email = src.Properties["mail"][0].ToString();
                    }
                    catch
                    {
                        Email = string.Empty;
                    }
                    users.Add(new DomainUser(DisplayName, Email, sAMAccountName));
                }

                // Compares every pair of entries with equal account names. When users[i] has a
                // non-null Email, the entry at j is removed; otherwise the entry at i is removed.
                for (int i = 0; i < users.Count; i++)
                {
                    for (int j = 0; j < users.Count; j++)
                    {
                        if ((users[i].sAMAccountName == users[j].sAMAccountName) && (i != j))
                        {
                            if (users[i].Email != null) { users.Remove(users[j]); }
                            else { users.Remove(users[i]); }
                        }
                    }
                }
            }
        }
    }
}
