/*
 * Keeps one company record as seventeen string fields, with change notification, rollback of edits
 * and blank-field checks. Each property setter stores a new value and raises PropertyChanged only
 * when it differs from the stored one. BeginEdit takes a shallow snapshot, CancelEdit writes that
 * snapshot back through the setters, and EndEdit discards it. Validate and HasPropertyError both
 * trim every field in place before testing for blank values. Validate also asks the Owner
 * collection where this item sits, so Owner must be assigned before Validate runs.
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
    /// Implements IEditableObject so an edit can be started, rolled back or committed, and
    /// INotifyPropertyChanged so bound views learn of each changed property.
    /// </summary>
    class CompanySource : IEditableObject, INotifyPropertyChanged, IDataGridItemSource
    {
        /// <summary>
        /// Collection that contains this item. Validate reads its IndexOf and Count to tell whether
        /// this is the last item, and only the Owner setter assigns it.
        /// </summary>
        private DataGridPageSources _owner;
        /// <summary>
        /// Shallow copy taken by BeginEdit and read back by CancelEdit, so it must be non-null
        /// whenever inEdit is true. EndEdit sets it back to null.
        /// </summary>
        private CompanySource backupCopy;
        /// <summary>
        /// True after BeginEdit until EndEdit or CancelEdit runs. It stops a nested BeginEdit call
        /// from overwriting the snapshot.
        /// </summary>
        private bool inEdit;

        /// <summary>
        /// Every backing field starts as string.Empty rather than null, so TrimFields and the blank
        /// checks work on a freshly constructed item without null tests.
        /// </summary>
        private string _companyName = string.Empty;
        private string _fileAs = string.Empty;
        private string _legalCode = string.Empty;
        private string _kpp = string.Empty;
        private string _bin = string.Empty;
        private string _companyPhone = string.Empty;
        private string _fax = string.Empty;
        private string _street = string.Empty;
        private string _city = string.Empty;
        private string _region = string.Empty;
        private string _postalCode = string.Empty;
        private string _country = string.Empty;
        private string _managerName = string.Empty;
        private string _managerPosition = string.Empty;
        private string _chiefAccountantName = string.Empty;
        private string _email = string.Empty;
        private string _web = string.Empty;

        /// <summary>
        /// Leaves every field empty, so HasError is true at once because CompanyName and FileAs are
        /// blank.
        /// </summary>
        public CompanySource()
        { }

        /// <summary>
        /// Converts each argument with ToString, so every argument must be non-null or a
        /// NullReferenceException is thrown; a number such as 123 becomes "123". Values go through
        /// the setters, but no handler can be attached while the constructor runs, so no
        /// PropertyChanged event is raised.
        /// </summary>
        public CompanySource(object companyName, object fileAs, object legalCode, object kpp, object bin, object companyPhone, object fax, object street, object city, object region, object postalCode,
            object country, object managerName, object managerPosition, object chiefAccountantName, object email, object web)
        {
            CompanyName = companyName.ToString();
            FileAs = fileAs.ToString();
            LegalCode = legalCode.ToString();
            KPP = kpp.ToString();
            BIN = bin.ToString();
            CompanyPhone = companyPhone.ToString();
            Fax = fax.ToString();
            Street = street.ToString();
            City = city.ToString();
            Region = region.ToString();
            PostalCode = postalCode.ToString();
            Country = country.ToString();
            ManagerName = managerName.ToString();
            ManagerPosition = managerPosition.ToString();
            ChiefAccountantName = chiefAccountantName.ToString();
            Email = email.ToString();
            Web = web.ToString();

        }

        /// <summary>
        /// Has no change notification. It must be assigned before Validate, which dereferences it.
        /// </summary>
        public DataGridPageSources Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Gets or sets CompanyName
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                // String == compares by value, so assigning the same text stores nothing and
                // raises no event. This keeps CancelEdit from announcing fields that were not
                // changed, and every other setter below uses the same guard.
                if (_companyName == value)
                    return;
                _companyName = value;
                // The name passed must match the property name exactly, since listeners match on
                // this string; the same holds for each setter.
                OnPropertyChanged("CompanyName");
            }
        }
        /// <summary>
        /// Gets or sets FileAs
        /// </summary>
        public string FileAs
        {
            get { return _fileAs; }
            set
            {
                if (_fileAs == value)
                    return;
                _fileAs = value;
                OnPropertyChanged("FileAs");
            }
        }
        /// <summary>
        /// Gets or sets LegalCode
        /// </summary>
        public string LegalCode
        {
            get { return _legalCode; }
            set
            {
                if (_legalCode == value)
                    return;
                _legalCode = value;
                OnPropertyChanged("LegalCode");
            }
        }
        /// <summary>
        /// Gets or sets KPP
        /// </summary>
        public string KPP
        {
            get { return _kpp; }
            set
            {
                if (_kpp == value)
                    return;
                _kpp = value;
                OnPropertyChanged("KPP");
            }
        }
        /// <summary>
        /// Gets or sets BIN
        /// </summary>
        public string BIN
        {
            get { return _bin; }
            set
            {
                if (_bin == value)
                    return;
                _bin = value;
                OnPropertyChanged("BIN");
            }
        }
        /// <summary>
        /// Gets or sets CompanyPhone
        /// </summary>
        public string CompanyPhone
        {
            get { return _companyPhone; }
            set
            {
                if (_companyPhone == value)
                    return;
                _companyPhone = value;
                OnPropertyChanged("CompanyPhone");
            }
        }
        /// <summary>
        /// Gets or sets Fax
        /// </summary>
        public string Fax
        {
            get { return _fax; }
            set
            {
                if (_fax == value)
                    return;
                _fax = value;
                OnPropertyChanged("Fax");
            }
        }
        /// <summary>
        /// Gets or sets Street
        /// </summary>
        public string Street
        {
            get { return _street; }
            set
            {
                if (_street == value)
                    return;
                _street = value;
                OnPropertyChanged("Street");
            }
        }
        /// <summary>
        /// Gets or sets City
        /// </summary>
        public string City
        {
            get { return _city; }
            set
            {
                if (_city == value)
                    return;
                _city = value;
                OnPropertyChanged("City");
            }
        }
        /// <summary>
        /// Gets or sets Region
        /// </summary>
        public string Region
        {
            get { return _region; }
            set
            {
                if (_region == value)
                    return;
                _region = value;
                OnPropertyChanged("Region");
            }
        }
        /// <summary>
        /// Gets or sets PostalCode
        /// </summary>
        public string PostalCode
        {
            get { return _postalCode; }
            set
            {
                if (_postalCode == value)
                    return;
                _postalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }
        /// <summary>
        /// Gets or sets Country
        /// </summary>
        public string Country
        {
            get { return _country; }
            set
            {
                if (_country == value)
                    return;
                _country = value;
                OnPropertyChanged("Country");
            }
        }
        /// <summary>
        /// Gets or sets ManagerName
        /// </summary>
        public string ManagerName
        {
            get { return _managerName; }
            set
            {
                if (_managerName == value)
                    return;
                _managerName = value;
                OnPropertyChanged("ManagerName");
            }
        }
        /// <summary>
        /// Gets or sets ManagerPosition
        /// </summary>
        public string ManagerPosition
        {
            get { return _managerPosition; }
            set
            {
                if (_managerPosition == value)
                    return;
                _managerPosition = value;
                OnPropertyChanged("ManagerPosition");
            }
        }
        /// <summary>
        /// Gets or sets ChiefAccountantName
        /// </summary>
        public string ChiefAccountantName
        {
            get { return _chiefAccountantName; }
            set
            {
                if (_chiefAccountantName == value)
                    return;
                _chiefAccountantName = value;
                OnPropertyChanged("ChiefAccountantName");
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
        /// Gets or sets Web
        /// </summary>
        public string Web
        {
            get { return _web; }
            set
            {
                if (_web == value)
                    return;
                _web = value;
                OnPropertyChanged("Web");
            }
        }

        /// <summary>
        /// Builds a fresh dictionary with one entry per field, seventeen in all, each keyed by its
        /// property name and holding the current value. A collection initializer calls Add, so a
        /// duplicated key here would throw ArgumentException at run time.
        /// </summary>
        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string>	{ 
				{ "CompanyName",CompanyName },
				{ "FileAs",FileAs },
				{ "LegalCode",LegalCode },
				{ "KPP",KPP },
				{ "BIN",BIN },
				{ "CompanyPhone",CompanyPhone },
				{ "Fax",Fax },
				{ "Street",Street },
				{ "City",City },
				{ "Region",Region },
				{ "PostalCode",PostalCode },
				{ "Country",Country },
				{ "ManagerName",ManagerName },
				{ "ManagerPosition",ManagerPosition },
				{ "ChiefAccountantName",ChiefAccountantName },
				{ "Email",Email },
				{ "Web",Web },
			};
        }
        /// <summary>
        /// Read-only view of the edit flag; only BeginEdit, CancelEdit and EndEdit change it.
        /// </summary>
        public bool InEdit
        {
            get { return inEdit; }
        }

        public void BeginEdit()
        {
            // A second BeginEdit during an open edit returns early, so the snapshot still holds
            // the values from before the first call.
            if (inEdit)
            {
                return;
            }

            inEdit = true;
            // MemberwiseClone copies every field, including the string references. Strings are
            // immutable, so later assignments to this item leave the copy untouched, and it serves
            // as the rollback point.
            backupCopy = this.MemberwiseClone() as CompanySource;
        }

        public void CancelEdit()
        {
            // Without an open edit there is no snapshot to restore, so the call does nothing.
            if (!inEdit)
            {
                return;
            }

            // The flag is cleared first, and each field is then restored through its setter, so
            // PropertyChanged fires only for fields whose value differs from the snapshot.
            // Example: if only City changed from "A" to "B", one City event is raised and City
            // reads "A" again.
            inEdit = false;
            CompanyName = backupCopy.CompanyName;
            FileAs = backupCopy.FileAs;
            LegalCode = backupCopy.LegalCode;
            KPP = backupCopy.KPP;
            BIN = backupCopy.BIN;
            CompanyPhone = backupCopy.CompanyPhone;
            Fax = backupCopy.Fax;
            Street = backupCopy.Street;
            City = backupCopy.City;
            Region = backupCopy.Region;
            PostalCode = backupCopy.PostalCode;
            Country = backupCopy.Country;
            ManagerName = backupCopy.ManagerName;
            ManagerPosition = backupCopy.ManagerPosition;
            ChiefAccountantName = backupCopy.ChiefAccountantName;
            Email = backupCopy.Email;
            Web = backupCopy.Web;
        }

        /// <summary>
        /// Commits the edit by keeping the current values; a call without an open edit is ignored.
        /// </summary>
        public void EndEdit()
        {
            if (!inEdit)
            {
                return;
            }

            inEdit = false;
            // Releasing the snapshot removes the rollback point, so a later CancelEdit without a
            // new BeginEdit returns early.
            this.backupCopy = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached; with
        /// none it does nothing.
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
        /// Returns a System.Windows.Controls ValidationResult built from HasError, with one
        /// exemption for the last item in Owner.
        /// </summary>
        public ValidationResult Validate()
        {
            // Trims every field in place before checking. The trimmed text stays in the item
            // afterwards, and no PropertyChanged is raised for it.
            TrimFields();
            // When this item is the last one in Owner and FileAs is blank, it is accepted whatever
            // the other fields hold. Example: Owner.Count is 3, IndexOf(this) is 2 and FileAs is "
            // ", so the result is valid even with CompanyName empty. IndexOf and Count are read
            // from Owner, so a null Owner throws here.
            if (Owner.IndexOf(this) == Owner.Count - 1 && string.IsNullOrWhiteSpace(FileAs))
                return ValidationResult.ValidResult;

            // Any other item is invalid when HasError reports a blank CompanyName or FileAs; the
            // other fifteen fields do not affect the result.
            if (HasError)
                return new ValidationResult(false, "TODO: Company validation error");
            else
                return ValidationResult.ValidResult;
        }

        public bool HasError
        {
            get
            {
                // Only CompanyName and FileAs are required for the row as a whole, while
                // HasPropertyError reports any blank field it is asked about.
                return string.IsNullOrWhiteSpace(CompanyName) || string.IsNullOrWhiteSpace(FileAs);
            }
        }

        public bool? IsEmptyRow
        {
            get { return null; }
        }

        /// <summary>
        /// Writes the trimmed values straight into the backing fields, bypassing the setters, so no
        /// PropertyChanged event is raised for trimmed fields. A null stored through any property
        /// would make Trim throw NullReferenceException.
        /// </summary>
        public void TrimFields()
        {
            _companyName = CompanyName.Trim();
            _fileAs = FileAs.Trim();
            _legalCode = LegalCode.Trim();
            _kpp = KPP.Trim();
            _bin = BIN.Trim();
            _companyPhone = CompanyPhone.Trim();
            _fax = Fax.Trim();
            _street = Street.Trim();
            _city = City.Trim();
            _region = Region.Trim();
            _postalCode = PostalCode.Trim();
            _country = Country.Trim();
            _managerName = ManagerName.Trim();
            _managerPosition = ManagerPosition.Trim();
            _chiefAccountantName = ChiefAccountantName.Trim();
            _email = Email.Trim();
            _web = Web.Trim();
        }

        public bool HasPropertyError(string propertyName)
        {
            // Trims all fields first, the same way Validate does, so the blank test sees the
            // stored, trimmed text.
            TrimFields();
            // Each known property name maps to a blank check on that field: true when blank, false
            // otherwise. Example: "Fax" with Fax = " " trims to "" and returns true.
            switch (propertyName)
            {
                case "CompanyName":
                    if (string.IsNullOrWhiteSpace(CompanyName))
                        return true;
                    break;
                case "FileAs":
                    if (string.IsNullOrWhiteSpace(FileAs))
                        return true;
                    break;
                case "LegalCode":
                    if (string.IsNullOrWhiteSpace(LegalCode))
                        return true;
                    break;
                case "KPP":
                    if (string.IsNullOrWhiteSpace(KPP))
                        return true;
                    break;
                case "BIN":
                    if (string.IsNullOrWhiteSpace(BIN))
                        return true;
                    break;
                case "CompanyPhone":
                    if (string.IsNullOrWhiteSpace(CompanyPhone))
                        return true;
                    break;
                case "Fax":
                    if (string.IsNullOrWhiteSpace(Fax))
                        return true;
                    break;
                case "Street":
                    if (string.IsNullOrWhiteSpace(Street))
                        return true;
                    break;
                case "City":
                    if (string.IsNullOrWhiteSpace(City))
                        return true;
                    break;
                case "Region":
                    if (string.IsNullOrWhiteSpace(Region))
                        return true;
                    break;
                case "PostalCode":
                    if (string.IsNullOrWhiteSpace(PostalCode))
                        return true;
                    break;
                case "Country":
                    if (string.IsNullOrWhiteSpace(Country))
                        return true;
                    break;
                case "ManagerName":
                    if (string.IsNullOrWhiteSpace(ManagerName))
                        return true;
                    break;
                case "ManagerPosition":
                    if (string.IsNullOrWhiteSpace(ManagerPosition))
                        return true;
                    break;
                case "ChiefAccountantName":
                    if (string.IsNullOrWhiteSpace(ChiefAccountantName))
                        return true;
                    break;
                case "Email":
                    if (string.IsNullOrWhiteSpace(Email))
                        return true;
                    break;
                case "Web":
                    if (string.IsNullOrWhiteSpace(Web))
                        return true;
                    break;
                // An unrecognized name, including a misspelling or different casing, is reported
                // as an error rather than ignored.
                default:
                    return true;
            }
            return false;
        }
    }
}
