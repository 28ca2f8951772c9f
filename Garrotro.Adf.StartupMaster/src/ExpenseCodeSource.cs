/*
 * Keeps one expense entry of two string fields, Description and Code, with change notification,
 * edit rollback and blank checks. Setters raise PropertyChanged only on a real change. BeginEdit
 * snapshots the item, CancelEdit restores the snapshot through the setters and EndEdit discards
 * it. Validate trims both fields, treats the last item in Owner leniently and otherwise requires
 * both fields, while IsEmptyRow reports whether both are blank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using System.Windows.Controls;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// A class that represents an individual record
    /// </summary>
    public class ExpenseCodeSource : IEditableObject, INotifyPropertyChanged, IDataGridItemSource
    {
        /// <summary>
        /// Containing collection; Validate needs it to find whether this is the last item.
        /// </summary>
        private DataGridPageSources _owner;
        private ExpenseCodeSource backupCopy;
        private bool inEdit;

        /// <summary>
        /// Both fields start as string.Empty, so a new item counts as an empty row.
        /// </summary>
        private string _description = string.Empty;
        private string _code = string.Empty;

        /// <summary>
        /// Initializes a new instance of the ExpenseCodeSource class
        /// </summary>
        public ExpenseCodeSource()
        { }

        /// <summary>
        /// Initializes a new instance of the ExpenseCodeSource class
        /// </summary>
        /// <param name="code"></param>
        /// <param name="description"></param>
        public ExpenseCodeSource(object code, object description)
        {
            // Arguments are converted with ToString and must be non-null. The parameter order is
            // code then description, though Description is assigned first.
            Description = description.ToString();
            Code = code.ToString();
        }

        public DataGridPageSources Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value)
                    return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// Gets or sets Code
        /// </summary>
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

        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string>	{ 
				{ "Description",Description },
				{ "Code",Code },
			};
        }

        public bool InEdit
        {
            get { return inEdit; }
        }

        public void BeginEdit()
        {
            if (inEdit)
            {
                return;
            }

            inEdit = true;
            // A shallow copy is enough for rollback because both fields are immutable strings.
            backupCopy = this.MemberwiseClone() as ExpenseCodeSource;
        }

        public void CancelEdit()
        {
            if (!inEdit)
            {
                return;
            }

            // Restores both fields through their setters after clearing the flag, so only fields
            // that differ raise PropertyChanged.
            inEdit = false;
            Description = backupCopy.Description;
            Code = backupCopy.Code;
        }

        public void EndEdit()
        {
            if (!inEdit)
            {
                return;
            }

            inEdit = false;
            this.backupCopy = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(System.String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public XElement ToXml()
        {
            return null;
        }

        public ValidationResult Validate()
        {
            TrimFields();
            // For the last item in Owner, a blank Description or a blank Code is enough to pass.
            // Example: a last item with Code "7" and Description "" is valid, while the same item
            // elsewhere in Owner is invalid.
            if ((Owner.IndexOf(this) == Owner.Count - 1))
                if (string.IsNullOrWhiteSpace(Description) || string.IsNullOrWhiteSpace(Code))
                    return ValidationResult.ValidResult;

            if (HasError)
                return new ValidationResult(false, "TODO: Validation error");
            else
                return ValidationResult.ValidResult;
        }

        public bool HasError
        {
            get
            {
                // Either field being blank makes the item invalid.
                return string.IsNullOrWhiteSpace(Description) ||
				       string.IsNullOrWhiteSpace(Code);
            }
        }

        public bool? IsEmptyRow
        {
            get 
            {
                // True only when both fields are blank. With one field filled the row is not
                // empty, though HasError is still true.
                if (string.IsNullOrWhiteSpace(Description) && string.IsNullOrWhiteSpace(Code))
                    return true;
                else
                    return false;
            }
        }

        public void TrimFields()
        {
            // Stores the trimmed text directly, so no PropertyChanged is raised.
            _description = Description.Trim();
            _code = Code.Trim();
        }

        public bool HasPropertyError(string propertyName)
        {
            TrimFields();
            switch (propertyName)
            {
                case "Description":
                    if (string.IsNullOrWhiteSpace(Description))
                        return true;
                    break;
                case "Code":
                    if (string.IsNullOrWhiteSpace(Code))
                        return true;
                    break;
                default:
                    // Names other than Description and Code count as errors.
                    return true;
            }
            return false;
        }
    }
}
