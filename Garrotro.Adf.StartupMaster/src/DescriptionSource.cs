/*
 * Backs one editable grid row that holds only a description. Edits are buffered through
 * IEditableObject: BeginEdit takes a shallow snapshot, CancelEdit writes it back through the
 * Description setter so a notification is raised, and EndEdit discards it. Validate trims the text
 * and accepts a blank row when it is the last one in Owner. Any other row fails when its
 * description is blank.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
using System.ComponentModel;

namespace Garrotro.Adf.StartupMaster
{
    public class DescriptionSource : System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanged, IDataGridItemSource
    {
        #region === Local fields ===============================================

        /// <summary>
        /// Collection that holds this row. Validate compares this row's index in it with the
        /// collection's Count.
        /// </summary>
        private DataGridPageSources _owner;
        private string _description = string.Empty;
        private DescriptionSource backupCopy;
        private bool inEdit;

        #endregion === Local fields ===============================================
        
        #region === Constructors ===============================================

        public DescriptionSource()
        {               
        }

        /// <summary>
        /// Converts the argument with ToString and assigns it through the setter.
        /// </summary>
        public DescriptionSource(object description)
        {
            Description = description.ToString();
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
                // Returns early when the text is unchanged, so no PropertyChanged is raised.
                if (_description == value) return;
                _description = value;
                OnPropertyChanged("Description");

            }
        }

        #endregion === Properties =================================================

        #region === Row item interface implementation (IDataGridItemSource) ========

        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string> {
                {"Description", this.Description}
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
            // Shallow copy of the fields. A repeated BeginEdit during an edit returns above and
            // keeps the first snapshot.
            backupCopy = this.MemberwiseClone() as DescriptionSource;
        }

        public void CancelEdit()
        {
            if (!inEdit) return;
            // The flag is cleared before restoring, so the setter's PropertyChanged fires with the
            // row already out of edit mode.
            inEdit = false; 
            Description = backupCopy.Description;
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
            // Trimming first means whitespace-only text counts as blank in the checks below.
            this.TrimFields();

            // empty row validation for the last row:
            if (Owner.IndexOf(this) == Owner.Count - 1 && string.IsNullOrWhiteSpace(this.Description))
            {
                return System.Windows.Controls.ValidationResult.ValidResult;
            }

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
                // Reads the backing field and is true for empty or whitespace-only text.
                return string.IsNullOrWhiteSpace(this._description);  
            }
        }

          public void TrimFields()
        {
            // Assigns the field directly, so trimming raises no PropertyChanged.
            this._description = Description.Trim();
        }

        /// <summary>
        /// Checks if field with <propertyName> has a valid value.
        /// Method is used in GridCell Validation template.
        /// </summary>
        public bool HasPropertyError(string propertyName)
        {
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
                // Any name other than Description reports an error.
                default: { return true; }
            }

            return false;
       
        }
    }
}
