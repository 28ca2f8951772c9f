/*
 * Backs one editable grid row of plain strings: a description, a Windows account name, an SQL
 * account name and an SQL password. Setters raise PropertyChanged only when a value actually
 * changes. BeginEdit snapshots the row, CancelEdit writes the snapshot back through the setters,
 * and EndEdit discards it. Row validation passes the last row in Owner unconditionally and
 * otherwise looks only at the description. HasPropertyError, which checks individual cells,
 * requires all four fields to be non-blank.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;


namespace Garrotro.Adf.StartupMaster
{
    public class UserAccountSource : System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanged, IDataGridItemSource
    {
        #region === Local fields ===============================================

        /// <summary>
        /// Collection that holds this row. Validate compares this row's index in it with the
        /// collection's Count.
        /// </summary>
        private DataGridPageSources _owner;
        private string _description = string.Empty;
        private string _windowsAccount = string.Empty;
        private string _sqlAccount = string.Empty;
        private string _sqlPassword = string.Empty;
 
        /// <summary>
        /// Shallow copy taken in BeginEdit and read by CancelEdit. EndEdit clears it.
        /// </summary>
        private UserAccountSource backupCopy;
        private bool inEdit;

        #endregion === Local fields ===============================================
        
        #region === Constructors ===============================================

        public UserAccountSource()
        {        
        }

        /// <summary>
        /// Each argument is converted with ToString and assigned through the matching setter.
        /// </summary>
        public UserAccountSource(object description, object windowsAccount, object sqlAccount, object sqlPassword)
        {
            Description = description.ToString();
            WindowsAccount = windowsAccount.ToString();
            SQLAccount = sqlAccount.ToString();
            SQLPassword = sqlPassword.ToString();
        }

        #endregion === Constructors ===============================================

        #region === Properties =================================================

        public DataGridPageSources Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public string Description 
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged("Description");

            }
        }

        public string WindowsAccount
        {
            get { return _windowsAccount; }
            set
            {
                if (_windowsAccount == value) return;
                _windowsAccount = value;
                OnPropertyChanged("WindowsAccount");
            }
        }

        public string SQLAccount
        {
            get { return _sqlAccount; }
            set
            {
                if (_sqlAccount == value) return;
                _sqlAccount = value;
                OnPropertyChanged("SQLAccount");
            }
        }
        /// <summary>
        /// Held and notified the same way as the other fields, as plain text.
        /// </summary>
        public string SQLPassword
        {
            get { return _sqlPassword;}
            set 
            {
                if (_sqlPassword == value) return;
                _sqlPassword = value;
                OnPropertyChanged("SQLPassword");
            }
        }

        #endregion === Properties =================================================

        #region === Row item interface implementation (IDataGridItemSource) ========

        /// <summary>
        /// Carries all four fields, the password included, as stored text.
        /// </summary>
        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string> {
                {"Description", this.Description},
                {"WindowsAccount", this.WindowsAccount}, 
                {"SQLAccount", this.SQLAccount}, 
                {"SQLPassword", this.SQLPassword}

            };
        }

        public bool InEdit
        {
            get { return inEdit; }
        }

        #endregion Row item interface implementation (IDataGridItemSource) ======== 
        
        #region === IEditableObject implementation =============================

        public void BeginEdit()
        {
            if (inEdit) return;
            inEdit = true;
            // A second BeginEdit while editing returns above, so the first snapshot is kept.
            backupCopy = this.MemberwiseClone() as UserAccountSource;
        }

        public void CancelEdit()
        {
            if (!inEdit) return;
            // The flag is cleared first. Each restoring setter raises PropertyChanged only for a
            // field that actually changed.
            inEdit = false; 
            Description = backupCopy.Description;
            this.WindowsAccount = backupCopy.WindowsAccount;
            this.SQLAccount = backupCopy.SQLAccount;
            this.SQLPassword = backupCopy.SQLPassword;
        }

        public void EndEdit()
        {
            if (!inEdit) return;
            inEdit = false;
            backupCopy = null;
        }
        #endregion IEditableObject implementation =====================================

        #region === INotifyPropertyChanged implementation ========================
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged implementation ========================

        #region === XML serialization for business part ==========================

        public XElement ToXml()
        {
            // not implemented
            return null;
        }

        #endregion === XML serialization for business part =========================

        public System.Windows.Controls.ValidationResult Validate()
        {
            this.TrimFields();

            // the last row is always valid:
            if (Owner.IndexOf(this) == Owner.Count - 1)
            {
                return System.Windows.Controls.ValidationResult.ValidResult;
            }

            // Rows other than the last fail only on a blank description; blank account fields do
            // not fail the row.
            if (this.HasError)
            {
                return new System.Windows.Controls.ValidationResult(false, "TODO: Validation error");
            }

            return System.Windows.Controls.ValidationResult.ValidResult;
        }

        public bool HasError 
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.Description);
            }
        }

        public Nullable<bool> IsEmptyRow 
        {
            get
            {
                return null;
            }
        }

        public void TrimFields()
        {
            // Writes the fields directly, so trimming raises no PropertyChanged.
            this._description = Description.Trim();
            this._windowsAccount = WindowsAccount.Trim();
            this._sqlAccount = SQLAccount.Trim();
            this._sqlPassword = SQLPassword.Trim();
        }

        /// <summary>
        /// Checks if field with <propertyName> has a valid value.
        /// Method is used in GridCell Validation template.
        /// </summary>
        public bool HasPropertyError(string propertyName)
        {
            // Trims first so that whitespace-only entries count as blank.
            TrimFields();

            switch (propertyName)
            {
                case "Description":
                    {
                        if (string.IsNullOrWhiteSpace(this.Description))
                        {
                            return true;
                        }
                        break;
                    }
                case "WindowsAccount":
                    {
                        if (string.IsNullOrWhiteSpace(this.WindowsAccount))
                        {
                            return true;
                        }
                        break;
                    }
                case "SQLAccount":
                    {
                        if (string.IsNullOrWhiteSpace(this.SQLAccount))
                        {
                            return true;
                        }
                        break;
                    }
                case "SQLPassword":
                    {
                        if (string.IsNullOrWhiteSpace(this.SQLPassword))
                        {
                            return true;
                        }
                        break;
                    }
                // Unknown property names report an error.
                default: { return true; }
            }

            return false;
        }
    }
}
