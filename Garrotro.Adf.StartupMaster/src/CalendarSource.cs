/*
 * Backs one editable grid row that pairs a day with a description. The Day setter rewrites any
 * text that parses as a date under the current culture into a two-digit day and full month name.
 * HasError, HasPropertyError and ToXml later parse that text again in the same way. BeginEdit
 * snapshots the row, CancelEdit copies the snapshot back through the setters so bound views are
 * notified, and EndEdit drops the snapshot. Validate reads this row's position in Owner: a blank
 * final row is accepted, and any other row fails on HasError.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ComponentModel;

namespace Garrotro.Adf.StartupMaster
{
    public class CalendarSource : System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanged, IDataGridItemSource
    {
        #region === Local fields ===============================================

        /// <summary>
        /// Collection that holds this row. Validate reads this row's index in it and its Count, so
        /// it has to be set before Validate runs.
        /// </summary>
        private DataGridPageSources _owner;
        private string _description = string.Empty;
        private string _day = string.Empty;
        /// <summary>
        /// Shallow copy taken by BeginEdit. It holds the values CancelEdit restores and is cleared
        /// by EndEdit.
        /// </summary>
        private CalendarSource backupCopy;
        /// <summary>
        /// True between BeginEdit and EndEdit or CancelEdit. While it is set, a second BeginEdit
        /// returns early and so cannot overwrite the snapshot.
        /// </summary>
        private bool inEdit;

        #endregion === Local fields ===============================================
        
        #region === Constructors ===============================================

        public CalendarSource()
        {        
        }

        /// <summary>
        /// Each argument is converted with ToString and assigned through its setter, so a date-like
        /// day is normalized at construction too.
        /// </summary>
        public CalendarSource(object day, object description)
        {
            Day = day.ToString();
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
                // Returns early when the text is unchanged, so assigning the same value raises no
                // PropertyChanged.
                if (_description == value) return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Day
        {
            get { return _day; }
            set
            {
                if (_day == value) return;

                DateTime dt;
                string day_string = value;
                // Text that parses under the current culture is rewritten as dd MMMM, which drops
                // the year and time. Text that does not parse is stored as given, and HasError
                // flags it later.
                if (DateTime.TryParse(value, System.Globalization.CultureInfo.CurrentCulture,
                    System.Globalization.DateTimeStyles.None, out dt))
                {
                    day_string = dt.ToString("dd MMMM");
                }
      
                // This second comparison uses the normalized text. Typing the same date in another
                // format yields the stored string again, so no notification is raised.
                if (_day == day_string) return;
                _day = day_string;
                OnPropertyChanged("Day");

            }
        }

        #endregion === Properties =================================================

        #region === Row item interface implementation (IDataGridItemSource) ========

        /// <summary>
        /// The keys match the property names used in PropertyChanged and HasPropertyError.
        /// </summary>
        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string> {
                {"Day", this.Day},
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
            // MemberwiseClone copies the field values. Strings are immutable, so later setter
            // calls on this row leave the snapshot's text intact.
            backupCopy = this.MemberwiseClone() as CalendarSource;
        }

        public void CancelEdit()
        {
            if (!inEdit) return;
            // The flag is cleared before restoring, and the restore goes through the setters so
            // each changed property raises PropertyChanged. Day passes through normalization
            // again, which leaves already normalized text as it is.
            inEdit = false; 
            Description = backupCopy.Description;
            Day = backupCopy.Day;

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
            // When Day does not parse, this returns a Calendar element with no attributes rather
            // than null.
            XElement _calendarNode = new XElement("Calendar");
            DateTime dt = new DateTime();

            // Day usually holds only a day and month, so the parse takes the year from the current
            // date.
            if (!DateTime.TryParse(this.Day, System.Globalization.CultureInfo.CurrentCulture,
                System.Globalization.DateTimeStyles.None, out dt))
            {
                return _calendarNode;
            }

            // Passing the DateTime itself makes LINQ to XML write it in XML date-time form rather
            // than in the display format.
            _calendarNode.SetAttributeValue("Day", dt);
            _calendarNode.SetAttributeValue("Description", this.Description);

            return _calendarNode;
        }

        #endregion === XML serialization for business part =========================

        public System.Windows.Controls.ValidationResult Validate()
        {
            // Trims Day and Description in place, without raising PropertyChanged, before any
            // check runs.
            this.TrimFields();

            // empty row validation for the last row:
            if (Owner.IndexOf(this) == Owner.Count - 1 && string.IsNullOrWhiteSpace(this.Description) && string.IsNullOrWhiteSpace(this.Day))
            {
                return System.Windows.Controls.ValidationResult.ValidResult;
            }

            // Any other row fails when its description is blank or its day does not parse.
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
                DateTime dt = new DateTime();

                // True when Description is blank or Day does not parse under the current culture.
                return (string.IsNullOrWhiteSpace(this.Description)||
                    !DateTime.TryParse(this.Day, System.Globalization.CultureInfo.CurrentCulture, 
                    System.Globalization.DateTimeStyles.None, out dt));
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
            // Writes the backing fields directly, so trimming neither raises PropertyChanged nor
            // normalizes Day again.
            this._description = this.Description.Trim();
            this._day = this.Day.Trim();
        }

        /// <summary>
        /// Checks if field with <propertyName> has a valid value.
        /// Method is used in GridCell Validation template.
        /// </summary>
        public bool HasPropertyError(string propertyName)
        {
            // Trims first so that whitespace-only input counts as blank.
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
                case "Day":
                    {
                        DateTime dt = new DateTime();
                        if (!DateTime.TryParse(this.Day, System.Globalization.CultureInfo.CurrentCulture, 
                            System.Globalization.DateTimeStyles.None, out dt))
                        {
                            return true; 
                        }
                        break;
                    }

                // Any name other than Description and Day reports an error.
                default: { return true; }
            }

            return false;
        }
    }
}
