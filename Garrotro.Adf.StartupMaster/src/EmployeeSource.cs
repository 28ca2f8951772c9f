/*
 * Keeps one employee record as seventeen string fields, covering name parts, contact data, role
 * flags stored as text and account names. It provides change notification, edit rollback and
 * blank-field checks. Setters raise PropertyChanged only on an actual change. BeginEdit snapshots
 * the item, CancelEdit restores the snapshot through the setters and EndEdit discards it. Validate
 * trims all fields, exempts the last item in Owner when FileAs is blank and otherwise requires
 * only FileAs, while HasPropertyError also trims and then checks a single named field.
 */
using Garrotro.Adf.StartupMaster;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.ComponentModel;
using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Implements IEditableObject for snapshot and rollback of an edit, and INotifyPropertyChanged
    /// so bound views see each changed field.
    /// </summary>
    class EmployeeSource : IEditableObject, INotifyPropertyChanged, IDataGridItemSource
    {
        /// <summary>
        /// Collection holding this item. Validate compares IndexOf(this) with Count - 1 on it, so
        /// it must be set before any validation.
        /// </summary>
        private DataGridPageSources _owner;
        /// <summary>
        /// Snapshot that BeginEdit sets, CancelEdit copies back and EndEdit clears.
        /// </summary>
        private EmployeeSource backupCopy;
        /// <summary>
        /// Marks an open edit; BeginEdit sets it, and CancelEdit and EndEdit clear it.
        /// </summary>
        private bool inEdit;

        /// <summary>
        /// All fields default to string.Empty, so a new item can be trimmed and checked without
        /// null handling.
        /// </summary>
        private string _fileAs = string.Empty;
        private string _position = string.Empty;
        private string _qualification = string.Empty;
        private string _lastName = string.Empty;
        private string _firstName = string.Empty;
        private string _middleName = string.Empty;
        private string _division = string.Empty;
        private string _workPhone = string.Empty;
        private string _mobilePhone = string.Empty;
        private string _email = string.Empty;
        private string _role = string.Empty;
        /// <summary>
        /// The three Is... values are text, not booleans. The constructor stores a passed bool as
        /// "True" or "False" through ToString, and HasPropertyError only tests them for blankness.
        /// </summary>
        private string _isManager = string.Empty;
        private string _isChiefAccountant = string.Empty;
        private string _isAdministrator = string.Empty;
        private string _windowsAccount = string.Empty;
        private string _sqlAccount = string.Empty;
        private string _sqlPassword = string.Empty;

        /// <summary>
        /// Creates an item with every field empty; its HasError is true because FileAs is blank.
        /// </summary>
        public EmployeeSource()
        { }

        /// <summary>
        /// Each argument is turned into text with ToString, so none may be null, or a
        /// NullReferenceException is thrown. Assignments go through the setters, yet no event fires
        /// because nothing can subscribe before the constructor returns.
        /// </summary>
        public EmployeeSource(object fileAs, object position, object qualification, object lastName, object firstName, object middleName, object division, object workPhone,
            object mobilePhone, object email, object role, object isManager, object isChiefAccountant, object isAdministrator, object windowsAccount, object sqlAccount, object sqlPassword)
        {
            FileAs = fileAs.ToString();
            Position = position.ToString();
            Qualification = qualification.ToString();
            LastName = lastName.ToString();
            FirstName = firstName.ToString();
            MiddleName = middleName.ToString();
            Division = division.ToString();
            WorkPhone = workPhone.ToString();
            MobilePhone = mobilePhone.ToString();
            Email = email.ToString();
            Role = role.ToString();
            IsManager = isManager.ToString();
            IsChiefAccountant = isChiefAccountant.ToString();
            IsAdministrator = isAdministrator.ToString();
            WindowsAccount = windowsAccount.ToString();
            SQLAccount = sqlAccount.ToString();
            SQLPassword = sqlPassword.ToString();
        }

        /// <summary>
        /// Plain accessor without notification. Validate dereferences the value, so it has to be
        /// assigned first.
        /// </summary>
        public DataGridPageSources Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Gets or sets FileAs
        /// </summary>
        public string FileAs
        {
            get { return _fileAs; }
            set
            {
                // Value comparison of strings skips the store and the event when nothing changes;
                // all seventeen setters share this guard.
                if (_fileAs == value)
                    return;
                _fileAs = value;
                // Event names are plain strings and must equal the property names that listeners
                // bind to.
                OnPropertyChanged("FileAs");
            }
        }
        /// <summary>
        /// Gets or sets Position
        /// </summary>
        public string Position
        {
            get { return _position; }
            set
            {
                if (_position == value)
                    return;
                _position = value;
                OnPropertyChanged("Position");
            }
        }
        /// <summary>
        /// Gets or sets Qualification
        /// </summary>
        public string Qualification
        {
            get { return _qualification; }
            set
            {
                if (_qualification == value)
                    return;
                _qualification = value;
                OnPropertyChanged("Qualification");
            }
        }
        /// <summary>
        /// Gets or sets LastName
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName == value)
                    return;
                _lastName = value;
                OnPropertyChanged("LastName");
            }
        }
        /// <summary>
        /// Gets or sets FirstName
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName == value)
                    return;
                _firstName = value;
                OnPropertyChanged("FirstName");
            }
        }
        /// <summary>
        /// Gets or sets MiddleName
        /// </summary>
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                if (_middleName == value)
                    return;
                _middleName = value;
                OnPropertyChanged("MiddleName");
            }
        }
        /// <summary>
        /// Gets or sets Division
        /// </summary>
        public string Division
        {
            get { return _division; }
            set
            {
                if (_division == value)
                    return;
                _division = value;
                OnPropertyChanged("Division");
            }
        }
        /// <summary>
        /// Gets or sets WorkPhone
        /// </summary>
        public string WorkPhone
        {
            get { return _workPhone; }
            set
            {
                if (_workPhone == value)
                    return;
                _workPhone = value;
                OnPropertyChanged("WorkPhone");
            }
        }
        /// <summary>
        /// Gets or sets MobilePhone
        /// </summary>
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set
            {
                if (_mobilePhone == value)
                    return;
                _mobilePhone = value;
                OnPropertyChanged("MobilePhone");
            }
        }
        /// <summary>
        /// Gets or sets Email
        /// </summary>
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value)
                    return;
                _email = value;
                OnPropertyChanged("Email");
            }
        }
        /// <summary>
        /// Gets or sets Role
        /// </summary>
        public string Role
        {
            get { return _role; }
            set
            {
                if (_role == value)
                    return;
                _role = value;
                OnPropertyChanged("Role");
            }
        }
        /// <summary>
        /// Gets or sets IsManager
        /// </summary>
        public string IsManager
        {
            get { return _isManager; }
            set
            {
                if (_isManager == value)
                    return;
                _isManager = value;
                OnPropertyChanged("IsManager");
            }
        }
        /// <summary>
        /// Gets or sets IsChiefAccountant
        /// </summary>
        public string IsChiefAccountant
        {
            get { return _isChiefAccountant; }
            set
            {
                if (_isChiefAccountant == value)
                    return;
                _isChiefAccountant = value;
                OnPropertyChanged("IsChiefAccountant");
            }
        }
        /// <summary>
        /// Gets or sets IsAdministrator
        /// </summary>
        public string IsAdministrator
        {
            get { return _isAdministrator; }
            set
            {
                if (_isAdministrator == value)
                    return;
                _isAdministrator = value;
                OnPropertyChanged("IsAdministrator");
            }
        }
        /// <summary>
        /// Gets or sets WindowsAccount
        /// </summary>
        public string WindowsAccount
        {
            get { return _windowsAccount; }
            set
            {
                if (_windowsAccount == value)
                    return;
                _windowsAccount = value;
                OnPropertyChanged("WindowsAccount");
            }
        }
        /// <summary>
        /// Gets or sets SQLAccount
        /// </summary>
        public string SQLAccount
        {
            get { return _sqlAccount; }
            set
            {
                if (_sqlAccount == value)
                    return;
                _sqlAccount = value;
                OnPropertyChanged("SQLAccount");
            }
        }
        /// <summary>
        /// Gets or sets SQLPassword
        /// </summary>
        public string SQLPassword
        {
            get { return _sqlPassword; }
            set
            {
                if (_sqlPassword == value)
                    return;
                _sqlPassword = value;
                OnPropertyChanged("SQLPassword");
            }
        }

        /// <summary>
        /// Returns a new dictionary mapping each property name to its current text, seventeen
        /// entries with SQLPassword included. Keys must stay unique because the initializer uses
        /// Add, which throws ArgumentException on a repeat.
        /// </summary>
        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string>	{ 
				{ "FileAs",FileAs },
				{ "Position",Position },
				{ "Qualification",Qualification },
				{ "LastName",LastName },
				{ "FirstName",FirstName },
				{ "MiddleName",MiddleName },
				{ "Division",Division },
				{ "WorkPhone",WorkPhone },
				{ "MobilePhone",MobilePhone },
				{ "Email",Email },
				{ "Role",Role },
				{ "IsManager",IsManager },
				{ "IsChiefAccountant",IsChiefAccountant },
				{ "IsAdministrator",IsAdministrator },
                { "WindowsAccount",WindowsAccount },
				{ "SQLAccount",SQLAccount },
				{ "SQLPassword",SQLPassword },
			};
        }
        /// <summary>
        /// Reports whether an edit is open; there is no setter.
        /// </summary>
        public bool InEdit
        {
            get { return inEdit; }
        }

        public void BeginEdit()
        {
            // A nested BeginEdit is ignored, which keeps the snapshot taken by the first call.
            if (inEdit)
            {
                return;
            }

            inEdit = true;
            // Shallow copy of all fields. Because strings are immutable, the copy keeps the
            // pre-edit values however the live fields are reassigned.
            backupCopy = this.MemberwiseClone() as EmployeeSource;
        }

        public void CancelEdit()
        {
            // Does nothing unless an edit is open.
            if (!inEdit)
            {
                return;
            }

            // Clears the flag, then restores each field through its setter, raising
            // PropertyChanged only for fields that differ from the snapshot. Example: after Role
            // changed from "x" to "y", cancelling raises one Role event and Role reads "x" again.
            inEdit = false;
            FileAs = backupCopy.FileAs;
            Position = backupCopy.Position;
            Qualification = backupCopy.Qualification;
            LastName = backupCopy.LastName;
            FirstName = backupCopy.FirstName;
            MiddleName = backupCopy.MiddleName;
            Division = backupCopy.Division;
            WorkPhone = backupCopy.WorkPhone;
            MobilePhone = backupCopy.MobilePhone;
            Email = backupCopy.Email;
            Role = backupCopy.Role;
            IsManager = backupCopy.IsManager;
            IsChiefAccountant = backupCopy.IsChiefAccountant;
            IsAdministrator = backupCopy.IsAdministrator;
            WindowsAccount = backupCopy.WindowsAccount;
            SQLAccount = backupCopy.SQLAccount;
            SQLPassword = backupCopy.SQLPassword;
        }

        /// <summary>
        /// Keeps the edited values and ends the edit; calls made outside an edit return
        /// immediately.
        /// </summary>
        public void EndEdit()
        {
            if (!inEdit)
            {
                return;
            }

            inEdit = false;
            // Dropping the snapshot means a later CancelEdit finds inEdit false and leaves the
            // values as they are.
            this.backupCopy = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes PropertyChanged with the property name if any handler is attached; otherwise it
        /// does nothing.
        /// </summary>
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
        
        /// <summary>
        /// Produces a System.Windows.Controls ValidationResult, either valid or invalid with a
        /// message, depending on HasError and the position of this item in Owner.
        /// </summary>
        public ValidationResult Validate()
        {
            // Trims first and stores the trimmed text without raising PropertyChanged.
            TrimFields();
            // The last item in Owner with a blank FileAs passes regardless of its other fields.
            // Example: with Owner.Count 5, an item at index 4 whose FileAs is empty is valid,
            // while the same item at index 3 is not. A null Owner makes this line throw.
            if (Owner.IndexOf(this) == Owner.Count - 1 && string.IsNullOrWhiteSpace(FileAs))
            return ValidationResult.ValidResult;

            // For every other item, only a blank FileAs makes the result invalid.
            if (HasError)
                return new ValidationResult(false, "TODO: Validation error");
            else
                return ValidationResult.ValidResult;
        }

        public bool HasError
        {
            get
            {
                // FileAs is the only field required for the row as a whole; other blank fields
                // show up only through HasPropertyError.
                return string.IsNullOrWhiteSpace(FileAs);
            }
        }

        public bool? IsEmptyRow
        {
            get { return null; }
        }

        /// <summary>
        /// Replaces each backing field with its trimmed value directly, so no setter runs and no
        /// event fires. Any property holding null would make Trim throw NullReferenceException.
        /// </summary>
        public void TrimFields()
        {
            _fileAs = FileAs.Trim();
            _position = Position.Trim();
            _qualification = Qualification.Trim();
            _lastName = LastName.Trim();
            _firstName = FirstName.Trim();
            _middleName = MiddleName.Trim();
            _division = Division.Trim();
            _workPhone = WorkPhone.Trim();
            _mobilePhone = MobilePhone.Trim();
            _email = Email.Trim();
            _role = Role.Trim();
            _isManager = IsManager.Trim();
            _isChiefAccountant = IsChiefAccountant.Trim();
            _isAdministrator = IsAdministrator.Trim();
            _windowsAccount = WindowsAccount.Trim();
            _sqlAccount = SQLAccount.Trim();
            _sqlPassword = SQLPassword.Trim();
        }

        public bool HasPropertyError(string propertyName)
        {
            // The blank checks below run on freshly trimmed values.
            TrimFields();
            // Returns true when the named field is blank after trimming and false when it holds
            // text. Example: "Division" with Division = " 2 " trims to "2" and returns false.
            switch (propertyName)
            {
                case "FullName":
                    if (string.IsNullOrWhiteSpace(FileAs))
                        return true;
                    break;
                case "Position":
                    if (string.IsNullOrWhiteSpace(Position))
                        return true;
                    break;
                case "Qualification":
                    if (string.IsNullOrWhiteSpace(Qualification))
                        return true;
                    break;
                case "LastName":
                    if (string.IsNullOrWhiteSpace(LastName))
                        return true;
                    break;
                case "FirstName":
                    if (string.IsNullOrWhiteSpace(FirstName))
                        return true;
                    break;
                case "MiddleName":
                    if (string.IsNullOrWhiteSpace(MiddleName))
                        return true;
                    break;
                case "Division":
                    if (string.IsNullOrWhiteSpace(Division))
                        return true;
                    break;
                case "WorkPhone":
                    if (string.IsNullOrWhiteSpace(WorkPhone))
                        return true;
                    break;
                case "MobilePhone":
                    if (string.IsNullOrWhiteSpace(MobilePhone))
                        return true;
                    break;
                case "Email":
                    if (string.IsNullOrWhiteSpace(Email))
                        return true;
                    break;
                case "Role":
                    if (string.IsNullOrWhiteSpace(Role))
                        return true;
                    break;
                case "IsManager":
                    if (string.IsNullOrWhiteSpace(IsManager))
                        return true;
                    break;
                case "IsChiefAccountant":
                    if (string.IsNullOrWhiteSpace(IsChiefAccountant))
                        return true;
                    break;
                case "IsAdministrator":
                    if (string.IsNullOrWhiteSpace(IsAdministrator))
                        return true;
                    break;
                case "WindowsAccount":
                    if (string.IsNullOrWhiteSpace(WindowsAccount))
                        return true;
                    break;
                case "SQLAccount":
                    if (string.IsNullOrWhiteSpace(SQLAccount))
                        return true;
                    break;
                case "SQLPassword":
                    if (string.IsNullOrWhiteSpace(SQLPassword))
                        return true;
                    break;
                // Any name without a case of its own, including a listed name in different casing,
                // returns true.
                default:
                    return true;
            }
            return false;
        }
    }
}
