/*
 * An editable data-grid row for an activity type, holding a description, a code, a project type ID
 * and a billable flag, with the number and flag exposed as strings so the grid can bind every
 * column as text. Setters raise PropertyChanged when they store a value. BeginEdit snapshots the
 * row with a shallow clone, CancelEdit writes the snapshot back through the setters, and EndEdit
 * discards it. Validation trims the fields first, accepts the owner's last row while Description
 * or Code is blank, and treats any other row with either one blank as an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster
{
    public class ActivityTypeSource : IEditableObject, INotifyPropertyChanged, IDataGridItemSource
    {

        public ActivityTypeSource()
        {
        }
        /// <summary>
        /// Each argument is turned into text with ToString, so a null argument throws; the project
        /// type and billable text then go through their setters' parsing.
        /// </summary>
        public ActivityTypeSource(object code, object description, object projectTypeID, object billable)
        {

            this.Description = description.ToString();
            this.Code = code.ToString();
            this.ProjectTypeID = projectTypeID.ToString();
            this.Billable = billable.ToString();
        }

        DataGridPageSources _owner;

        /// <summary>
        /// Validate reads Owner to find out whether this row is the last one, so it must be set
        /// before validation runs.
        /// </summary>
        public DataGridPageSources Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        #region Datagrid visible properties

        private bool _billable;

        public string Billable
        {
            get { return _billable.ToString(); }
            set 
            {   
                // Unparsable text stores false, since TryParse leaves billable false when it fails.
                bool billable =false;
                if (bool.TryParse(value, out billable) && billable == _billable)
                    return;
                _billable = billable;
                OnPropertyChanged("Billable");
            }
        }
        private int _projectTypeID;

        public string ProjectTypeID
        {
            get { return _projectTypeID.ToString(); }
            set 
            { 
                int projectTypeId =0;

                // Only a parsed value equal to the stored one returns early; unparsable text falls
                // through and stores 0.
                if (int.TryParse(value, out projectTypeId) && projectTypeId == _projectTypeID)
                    return;
                // Values outside 0 to 6 are stored as 0, so "9" and "-1" both become 0.
                _projectTypeID = projectTypeId > 6 || projectTypeId < 0 ? 0 : projectTypeId;
                OnPropertyChanged("ProjectTypeID");
            }
        }
        private string _description = string.Empty;
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description == value)
                    return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        private string _code = string.Empty;
        public string Code
        {
            get { return _code; }
            set
            {
                if (_code == value)
                    return;
                _code = value;

                OnPropertyChanged("Code");
            }
        }

        #endregion

        #region IDataGridItemSource Members

        public Dictionary<string, string> GetItem()
        {
            var result = new Dictionary<string, string>();
            result.Add("Description", Description);
            result.Add("Code", Code);
            result.Add("Billable", Billable);
            // An empty row reports its project type as "" rather than "0", so the cell shows blank
            // instead of the default.
            result.Add("ProjectTypeID", IsEmptyRow==true?"":ProjectTypeID);
            return result;
        }

        #endregion

        #region IEditableObject Members

        bool inEdit;

        ActivityTypeSource backupCopy;

        public bool InEdit
        {
            get { return inEdit; }
        }

        public void BeginEdit()
        {
            // A repeated BeginEdit keeps the first snapshot, so CancelEdit returns to the state at
            // the start of the edit.
            if (inEdit)
                return;
            inEdit = true;
            // MemberwiseClone copies the four backing fields by value, and the owner and event
            // handlers by reference.
            backupCopy = this.MemberwiseClone() as ActivityTypeSource;
        }

        public void CancelEdit()
        {
            if (!inEdit)
                return;
            inEdit = false;
            // Restoring through the setters raises PropertyChanged for the fields that change, so
            // bound cells refresh.
            Description = backupCopy.Description;
            Code = backupCopy.Code;
            ProjectTypeID = backupCopy.ProjectTypeID;
            Billable = backupCopy.Billable;
        }

        public void EndEdit()
        {
            if (!inEdit)
                return;
            inEdit = false;
            backupCopy = null;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IDataGridItemSource Members


        public XElement ToXml()
        {
            return null;
        }

        public ValidationResult Validate()
        {
            TrimFields();
            // The last row may stay blank without failing validation.
            if ((Owner.IndexOf(this) == (Owner.Count - 1)))
            {
                if (string.IsNullOrWhiteSpace(this.Description) || string.IsNullOrWhiteSpace(this.Code))
                {
                    return ValidationResult.ValidResult;
                }
            }

            if (HasError)
            {
                return new ValidationResult(false, "TODO: Validation error");
            }
            return ValidationResult.ValidResult;
        }

        public bool HasError
        {
            get
            {
                // Text that is only whitespace counts as blank.
                return string.IsNullOrWhiteSpace(this.Description) || string.IsNullOrWhiteSpace(this.Code);
            }
        }

        #endregion

        public bool? IsEmptyRow
        {
            // Reads the backing fields directly: empty strings, false and 0 together mean nothing
            // has been entered. It returns only true or false, never null.
            get { return String.IsNullOrEmpty(this._description) && String.IsNullOrEmpty(this._code)
                    && !this._billable && this._projectTypeID == 0 ? true : false; }
        }

        #region IDataGridItemSource Members


        public void TrimFields()
        {
            // Description and Code are written straight to their fields, so trimming them raises
            // no event; ProjectTypeID and Billable go back through their setters and are parsed
            // again.
            this._description = Description.Trim();
            this._code = Code.Trim();
            ProjectTypeID = ProjectTypeID.Trim();
            Billable = Billable.Trim();
        }

        #endregion

        #region IDataGridItemSource Members


        public bool HasPropertyError(string propertyName)
        {
            // Trimming first means a value of only spaces is stored as empty before the check.
            TrimFields();
            switch (propertyName)
            {
                case "Description":
                    if (string.IsNullOrWhiteSpace(this.Description))
                    {
                        return true;
                    }
                    else
                        return false;
                case "Code":
                    if (string.IsNullOrWhiteSpace(this.Code))
                    {
                        return true;
                    }
                    else
                        return false;
            }
            // Names other than Description and Code never report an error.
            return false;
        }

        #endregion
    }
}
