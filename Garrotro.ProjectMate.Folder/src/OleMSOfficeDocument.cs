/*
 * Copies values from a ProjectMate document, its document card and one stored version into the
 * custom and summary properties of an Office file through DSOFile. SetProperties opens the file,
 * walks its custom properties and hands each one to a chain of setters. The first setter that
 * recognises the trimmed, lower-cased property name (an English or a Russian alias) supplies the
 * value, and the rest of the chain is skipped. Card values come from a document card that the Card
 * property loads on first use and caches in _card until Reset clears it at the start of each
 * SetProperties call. Summary flags such as "use categories" build the file's Category text over
 * several properties, with _append_category choosing between replacing and appending.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using System.Data;
using System.Runtime.InteropServices;
using Garrotro.ProjectMate.Folder.Data;
using DSOFile;

namespace Garrotro.ProjectMate.Folder
{
    public partial class OleMSOfficeDocument
    {
        #region Private Members

        /// <summary>
        /// Document item whose ID, FolderID, DocumentCardID and DataSet (for the DocumentVersion
        /// table) feed the file, card and UDF setters.
        /// </summary>
        private IDataItem _document;
        /// <summary>
        /// Version number of the document being written; it selects the DocumentVersion row and is
        /// the value of the "version" property.
        /// </summary>
        private int _version;
        /// <summary>
        /// Becomes true once any category text has been written during the current SetProperties
        /// run, so later category sources are appended after a ';' instead of replacing the file's
        /// existing Category.
        /// </summary>
        private bool _append_category;

        #endregion

        #region Internal Methods

        /// <summary>
        /// The version is fixed per instance, so one instance writes the properties of exactly one
        /// document version.
        /// </summary>
        internal OleMSOfficeDocument(IDataItem document, int version)
        {
            _document = document;
            _version = version;
        }

        //
        // PROPERTIES

        private IDataItem Card
        {
            // Loads the card lazily, so files with no card-related properties never query it; the
            // cached value lasts until Reset.
            get
            {
                if (_card == null)
                {
                    // Fetches the card from the "Pjm5.DocumentCard" document source by the
                    // DocumentCardID stored on the document item.
                    _card = App.DocumentManager.Documents["Pjm5.DocumentCard"].GetByID(_document["DocumentCardID"]);             
                }
                return _card;
            }
        }

        //
        // UTILITY

        private void Reset()
        {
            // Dropping the cache makes every SetProperties call reload the card, so edits made to
            // it between calls are picked up.
            _card = null;
            _append_category = false;
        }

        //
        // METHODS

        internal void SetProperties(string path)
        {
            // Must run first, so the category flag from an earlier file does not cause appending
            // to this file's Category.
            Reset();
            // Declared outside the try so the finally block can close whatever was created, even
            // if Open or a setter throws.
            OleDocumentPropertiesClass properties = null;
            try
            {
                properties = new OleDocumentPropertiesClass();
                // Opens the file for writing (the second argument, read-only, is false) so that
                // the values set below can be saved.
                properties.Open(path, false, dsoFileOpenOptions.dsoOptionDefault);
                CustomProperties custom_properties = properties.CustomProperties;
                // Properties are handled in the order the file stores them, which also fixes the
                // order of the parts joined into Category.
                foreach (CustomProperty prop in custom_properties)
                {
                    // Each setter returns false only when it does not know the name, so a name is
                    // handled by the first matching setter in this order. Names ending in "(udf)"
                    // are caught second, before the named groups. The return value of
                    // SetSummaryProperty is ignored, so a name unknown to every setter leaves that
                    // property unchanged.
                    if (!SetCardProperty(prop))
                        if (!SetUDFProperty(prop))
                            if (!SetCompanyProperty(prop))
                                if (!SetContactProperty(prop))
                                    if (!SetMiscProperty(prop))
                                        if (!SetFileProperty(prop))
                                            SetSummaryProperty(properties, prop);
                }
            }
            finally
            {
                if (properties != null)
                {
                    // Closing with true saves the values written above to the file.
                    properties.Close(true);
                    // Runs after Close, so the field update sees the file with its new property
                    // values.
                    Shell.WordDocumentUpdateFields(path);
                }
            }
        }

        /// <summary>
        /// Fills properties for the card's references (reply-to card, classification, custody
        /// place, case, delivery and return type) and for the delivery and return dates. The "...
        /// id" names give the raw ID; plain names give the Name column and "... code" names the
        /// Code column of the matching lookup source. When the referenced ID is DBNull, obj stays
        /// null and null is passed on.
        /// </summary>
        private bool SetMiscProperty(CustomProperty prop)
        {
            object obj = null;
            // Trim and ToLower make matching ignore surrounding spaces and letter case, so " Case
            // Code " and "CASE CODE" both match "case code".
            switch (prop.Name.Trim().ToLower())
            {
                // Returns the card's own DocumentCardID column; "answer to" below resolves the
                // same column to a record's FileAs.
                case "answer to id":
                case "в ответ на id":
                    if (Card["DocumentCardID"] != DBNull.Value)
                        obj = Card["DocumentCardID"];
                    break;
                case "classification id":
                case "классификация id":
                    if (Card["DocumentCardClassID"] != DBNull.Value)
                        obj = Card["DocumentCardClassID"];
                    break;
                case "custody place id":
                case "место хранения id":
                    if (Card["CustodyPlaceID"] != DBNull.Value)
                        obj = Card["CustodyPlaceID"];
                    break;
                case "case id":
                case "дело id":
                    if (Card["CaseID"] != DBNull.Value)
                        obj = Card["CaseID"];
                    break;
                case "delivery type id":
                case "способ доставки id":
                    if (Card["DocumentSendTypeID"] != DBNull.Value)
                        obj = Card["DocumentSendTypeID"];
                    break;
                case "return type id":
                case "способ возврата id":
                    if (Card["DocumentSendBackTypeID"] != DBNull.Value)
                        obj = Card["DocumentSendBackTypeID"];
                    break;
                // The dates are copied as they are, so a missing date reaches SetPropertyValue as
                // DBNull rather than null.
                case "delivery date":
                case "дата доставки":
                    obj = Card["SentTime"];
                    break;
                case "return date":
                case "дата возврата":
                    obj = Card["SentBackTime"];
                    // Writes and returns here, with the same outcome as the break path below.
                    SetPropertyValue(prop, obj);
                    return true;
                case "answer to":
                case "в ответ на":
                    if (Card["DocumentCardID"] != DBNull.Value)
                    {
                        // Loads the referenced card record to read its FileAs; the cast to int
                        // requires the column to hold an int.
                        DocumentRecord record = App.DataManager.GetDocumentRecord("Pjm5.DocumentCard", (int)Card["DocumentCardID"]);
                        obj = record.FileAs;
                    }
                    break;
                // Lookup pattern used from here on: the source name, the column to read and a row
                // filter built from the ID; CaseID 42 gives the filter "ID=42".
                case "classification":
                case "классификация":
                    if (Card["DocumentCardClassID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("DocumentCardClass",
                            "Name", string.Format("ID={0}", Card["DocumentCardClassID"]));

                    break;
                case "classification code":
                case "код классификации":
                    if (Card["DocumentCardClassID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("DocumentCardClass", 
                            "Code", string.Format("ID={0}", Card["DocumentCardClassID"]));

                    break;
                case "custody place":
                case "место хранения":
                    if (Card["CustodyPlaceID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("CustodyPlace", "Name", string.Format("ID={0}", Card["CustodyPlaceID"]));

                    break;
                case "custody place code":
                case "код места хранения":
                    if (Card["CustodyPlaceID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("CustodyPlace", "Code", string.Format("ID={0}", Card["CustodyPlaceID"]));

                    break;
                case "case":
                case "дело":
                    if (Card["CaseID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Case", "Name", string.Format("ID={0}", Card["CaseID"]));

                    break;
                case "case code":
                case "код дела":
                    if (Card["CaseID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Case", "Code", string.Format("ID={0}", Card["CaseID"]));

                    break;
                case "delivery type":
                case "способ доставки":
                    if (Card["DocumentSendTypeID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("DocumentSendType", 
                            "Name", string.Format("ID={0}",Card["DocumentSendTypeID"]));

                    break;
                case "delivery type code":
                case "код способа доставки":
                    if (Card["DocumentSendTypeID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("DocumentSendType", 
                            "Code", string.Format("ID={0}", Card["DocumentSendTypeID"]));

                    break;
                case "return type":
                case "способ возврата":
                    // Return type reads the same DocumentSendType source as delivery type, keyed
                    // by DocumentSendBackTypeID instead.
                    if (Card["DocumentSendBackTypeID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("DocumentSendType", 
                            "Name", string.Format("ID={0}", Card["DocumentSendBackTypeID"]));

                    break;
                case "return type code":
                case "код способа возврата":
                    if (Card["DocumentSendBackTypeID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("DocumentSendType", 
                            "Code", string.Format("ID={0}", Card["DocumentSendBackTypeID"]));

                    break;
                default:
                    return false;
            }
            SetPropertyValue(prop, obj);
            return true;
        }

        /// <summary>
        /// Fills the contact, correspondent contact and supervisor (CardOwnerID) properties from
        /// the Employee lookup source. "... id" names copy the raw card column, DBNull included;
        /// plain names give Name and "(initials)" names give the Code column. When the ID is DBNull
        /// these lookups are skipped and null is passed on.
        /// </summary>
        private bool SetContactProperty(CustomProperty prop)
        {
            object obj = null;
            switch (prop.Name.Trim().ToLower())
            {
                // No DBNull check on the ID cases, unlike SetMiscProperty: an empty reference
                // reaches SetPropertyValue as DBNull.
                case "contact id":
                case "контакт id":
                    obj = Card["ContactID"];
                    break;
                case "correspondent contact id":
                case "контакт корреспондента id":
                    obj = Card["CorrespondentContactID"];
                    break;
                case "supervisor id":
                case "контролер id":
                    obj = Card["CardOwnerID"];
                    break;
                case "contact":
                case "контакт":
                    if (Card["ContactID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Employee", "Name", string.Format("ID={0}", Card["ContactID"]));

                    break;
                // "initials" are read from the Code column of Employee, not derived from the name.
                case "contact (initials)":
                case "контакт (инициалы)":
                    if (Card["ContactID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Employee", "Code", string.Format("ID={0}", Card["ContactID"]));

                    break;
                case "correspondent contact":
                case "контакт корреспондента":
                    if (Card["CorrespondentContactID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Employee", "Name", string.Format("ID={0}", Card["CorrespondentContactID"]));

                    break;
                case "correspondent contact (initials)":
                case "контакт корреспондента (инициалы)":
                    if (Card["CorrespondentContactID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Employee", "Code", 
                            string.Format("ID={0}", Card["CorrespondentContactID"]));

                    break;
                case "supervisor":
                case "контролер":
                    if (Card["CardOwnerID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Employee", "Name", 
                            string.Format("ID={0}", Card["CardOwnerID"]));

                    break;
                case "supervisor (initials)":
                case "контролер (инициалы)":
                    if (Card["CardOwnerID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Employee", "Code", 
                            string.Format("ID={0}", Card["CardOwnerID"]));

                    break;
                default:
                    return false;
            }
            SetPropertyValue(prop, obj);
            return true;
        }

        /// <summary>
        /// Fills the company, correspondent company and division properties from the Company and
        /// Division lookup sources. Company and correspondent each expose Name, LegalName and
        /// LegalCode; division exposes Name and Code. Raw IDs are copied without a DBNull check,
        /// while lookups run only for a present ID.
        /// </summary>
        private bool SetCompanyProperty(CustomProperty prop)
        {
            object obj = null;
            switch (prop.Name.Trim().ToLower())
            {
                case "company id":
                case "компания id":
                    obj = Card["CompanyID"];
                    break;
                case "correspondent id":
                case "корреспондент id":
                    obj = Card["CorrespondentCompanyID"];
                    break;
                case "division id":
                case "подразделение id":
                    obj = Card["DivisionID"];
                    break;
                case "company":
                case "компания":
                    if (Card["CompanyID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Company", "Name", string.Format("ID={0}", Card["CompanyID"]));

                    break;
                case "company legal name":
                case "наименование компании":
                    if (Card["CompanyID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Company", "LegalName", 
                            string.Format("ID={0}", Card["CompanyID"]));

                    break;
                // The Russian alias for the legal code is "инн компании", so both names read the
                // LegalCode column.
                case "company legal code":
                case "инн компании":
                    if (Card["CompanyID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Company", "LegalCode", 
                            string.Format("ID={0}", Card["CompanyID"]));

                    break;
                case "correspondent":
                case "корреспондент":
                    if (Card["CorrespondentCompanyID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Company", "Name", 
                            string.Format("ID={0}", Card["CorrespondentCompanyID"]));

                    break;
                case "correspondent legal name":
                case "наименование корреспондента":
                    if (Card["CorrespondentCompanyID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Company", "LegalName", 
                            string.Format("ID={0}", Card["CorrespondentCompanyID"]));

                    break;
                case "correspondent legal code":
                case "инн корреспондента":
                    if (Card["CorrespondentCompanyID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Company", "LegalCode", 
                            string.Format("ID={0}", Card["CorrespondentCompanyID"]));

                    break;
                case "division":
                case "подразделение":
                    if (Card["DivisionID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Division", "Name", string.Format("ID={0}", Card["DivisionID"]));

                    break;
                case "division code":
                case "код подразделения":
                    if (Card["DivisionID"] != DBNull.Value)
                        obj = App.ComboDataSources.LookUp("Division", "Code", string.Format("ID={0}", Card["DivisionID"]));

                    break;
                default:
                    return false;
            }
            SetPropertyValue(prop, obj);
            return true;
        }
        
        /// <summary>
        /// Fills properties about the document item and the stored version selected by _version:
        /// IDs, version number, creation date, author, folder path and the save time.
        /// </summary>
        private bool SetFileProperty(CustomProperty prop)
        {
            // Selects the version row from the DocumentVersion table in the same DataSet as the
            // document item; document ID 15 and version 3 give the filter "[DocumentItemID]=15 AND
            // [Version]=3". The view is built on every call, even when the name matches nothing
            // below.
            DataView dependant_version = new DataView(_document.DataSet.Tables["DocumentVersion"],
                string.Format("[DocumentItemID]={0} AND [Version]={1}",
                    _document["ID"], _version), string.Empty, DataViewRowState.CurrentRows);

            object obj = null;
            switch (prop.Name.Trim().ToLower())
            {
                case "file id":
                case "файл id":
                    obj = _document["ID"];
                    break;
                case "version id":
                case "версия id":
                    // This case and the version date, author and user cases read row 0 of the
                    // view, so a DocumentVersion row must exist for this document and version.
                    obj = dependant_version[0]["ID"];
                    break;
                case "version":
                case "версия":
                    // A string-typed property gets the version as text ("3"); any other type gets
                    // the int itself.
                    if (prop.Type == dsoFilePropertyType.dsoPropTypeString)
                    {
                        obj = _version.ToString();
                    }
                    else
                    {
                        obj = _version;
                    }
                    break;
                case "version date":
                case "дата версии":
                    obj = dependant_version[0]["Created"];
                    break;
                case "version author":
                case "автор версии":
                    // Authors are looked up by UserID, matching the version's CreatedBy, not by
                    // the Employee ID used elsewhere.
                    obj = App.ComboDataSources.LookUp("Employee", "Name", string.Format("UserID={0}", dependant_version[0]["CreatedBy"]));
                    break;
                case "version author (initials)":
                case "автор версии (инициалы)":
                    obj = App.ComboDataSources.LookUp("Employee", "Code", string.Format("UserID={0}", dependant_version[0]["CreatedBy"]));
                    break;
                case "version author (user)":
                case "автор версии (пользователь)":
                    obj = dependant_version[0]["UserName"];
                    break;
                case "projectmate folder":
                case "папка projectmate":
                    // Resolves the document's FolderID to a Folder and writes its Path; the cast
                    // requires FolderID to hold an int.
                    Folder folder = Folder.GetFolder((int)_document["FolderID"]);
                    obj = folder.Path;
                    break;
                case "saved":
                case "сохранен":
                    // Stamps the local time of this run, not a time stored on the document.
                    obj = DateTime.Now;
                    break;
                default:
                    return false;
            }
            SetPropertyValue(prop, obj);
            return true;
        }

        /// <summary>
        /// Cache behind the Card property; null means the card must be (re)loaded.
        /// </summary>
        private IDataItem _card;

        /// <summary>
        /// Copies plain card columns (ID, FileAs, numbers, dates, counts and the internal, incoming
        /// and outgoing fields) as they are, with no lookups and no DBNull check.
        /// </summary>
        private bool SetCardProperty(CustomProperty prop)
        {
            object obj = null;
            switch (prop.Name.Trim().ToLower())
            {
                case "card id":
                case "карточка id":
                    obj = Card["ID"];
                    break;
                case "fileas":
                case "наименование":
                    obj = Card["FileAs"];
                    break;
                case "number":
                case "номер":
                    obj = Card["Number"];
                    break;
                case "date":
                case "дата":
                    obj = Card["Date"];
                    break;
                case "incoming number":
                case "входящий номер":
                    obj = Card["NumberIn"];
                    break;
                case "incoming date":
                case "входящая дата":
                    obj = Card["DateIn"];
                    break;
                case "outgoing number":
                case "исходящий номер":
                    obj = Card["NumberOut"];
                    break;
                case "outgoing date":
                case "исходящая дата":
                    obj = Card["DateOut"];
                    break;
                case "latest version":
                case "последняя версия":
                    obj = Card["LatestVersion"];
                    break;
                case "package":
                case "пакет":
                    obj = Card["Package"];
                    break;
                case "copy":
                case "копия":
                    obj = Card["Copy"];
                    break;
                case "appendix count":
                case "количество приложений":
                    obj = Card["AppendixCount"];
                    break;
                case "page count":
                case "количество листов":
                    obj = Card["PageCount"];
                    break;
                case "storage period":
                case "срок хранения":
                    obj = Card["StorePeriod"];
                    break;
                case "internal":
                case "внутренний":
                    obj = Card["Internal"];
                    break;
                case "incoming":
                case "входящий":
                    obj = Card["Incoming"];
                    break;
                case "outgoing":
                case "исходящий":
                    obj = Card["Outgoing"];
                    break;
                default:
                    return false;
            }
            SetPropertyValue(prop, obj);
            return true;
        }

        /// <summary>
        /// Handles user-defined fields: any name that ends in "(udf)" after trimming and
        /// lower-casing is answered from a UDF value, so this setter claims all such names before
        /// the named groups after it.
        /// </summary>
        private bool SetUDFProperty(CustomProperty prop)
        {
            object obj = string.Empty;
            DataDocument doc = null;
            string name = prop.Name.Trim().ToLower();
            if (name.EndsWith("(udf)"))
            {
                // Removes the 5-character "(udf)" suffix and the spaces before it; "Contract Sum
                // (UDF)" becomes "contract sum".
                string udfname = name.Substring(0, name.Length - 5).Trim();
                doc = (DataDocument)Card;
                // The card is the UDF owner only when it has a CaseID; otherwise the document item
                // itself is used. Both casts require DataDocument instances.
                if (doc["CaseID"] == DBNull.Value)
                {
                    doc = (DataDocument)_document;
                }
                // The value is fetched by the owner's class name (from its Guid), its int ID and
                // the field name.
                obj = App.Session.GetUdfValue(App.DocumentManager.GetClassName(doc.Guid), (int)doc["ID"], udfname);
                SetPropertyValue(prop, obj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles "use ..." flags that copy document data into the file's summary properties:
        /// subject, comments and category. A flag acts only when its value equals the boolean true,
        /// and a recognised flag returns true whether or not it acted.
        /// </summary>
        private bool SetSummaryProperty(OleDocumentPropertiesClass propertiesClass, CustomProperty prop)
        {
            DataDocument doc = null;
            string text = string.Empty;
            switch (prop.Name.Trim().ToLower())
            {
                case "use subject":
                case "использовать тему":
                    // Equals(true) is true only for a boxed bool true, so a string "true" or a
                    // number leaves the summary unchanged.
                    if (prop.Value.Equals(true))
                    {
                        doc = (DataDocument)Card;
                        if (doc["CaseID"] == DBNull.Value)
                        {
                            doc = (DataDocument)_document;
                        }
                        // Uses the card's Name when the card has a CaseID, otherwise the document
                        // item's Name, by the same rule as the UDF lookup.
                        propertiesClass.SummaryProperties.Subject = doc.Name;
                    }
                    return true;
                case "use comments":
                case "использовать комментарии":
                    if (prop.Value.Equals(true))
                    {
                        doc = (DataDocument)Card;
                        if (doc["CaseID"] == DBNull.Value)
                        {
                            doc = (DataDocument)_document;
                        }
                        propertiesClass.SummaryProperties.Comments = doc.Comments;
                    }
                    return true;
                case "use categories":
                case "использовать категории":
                    if (prop.Value.Equals(true))
                    {
                        doc = (DataDocument)Card;
                        if (doc["CaseID"] == DBNull.Value)
                        {
                            doc = (DataDocument)_document;
                        }
                        // The categories of the chosen card or document are turned into one string
                        // with ToString before being checked for emptiness.
                        text = doc.Categories.ToString();
                        if (!string.IsNullOrEmpty(text.ToString()))
                        {
                            // The first non-empty source replaces the file's Category and later
                            // ones are joined with ';'; categories "A;B" followed by case
                            // "Contracts" give "A;B;Contracts".
                            propertiesClass.SummaryProperties.Category = _append_category ?
                                string.Format("{0};{1}", propertiesClass.SummaryProperties.Category, text) : text;
                            _append_category |= !string.IsNullOrEmpty(text);
                        }
                    }
                    return true;
                case "use case":
                case "использовать дело":
                    if (prop.Value.Equals(true))
                    {
                        doc = (DataDocument)Card;
                        // The case name comes from the card's CaseID; a card without a case leaves
                        // text empty, so Category is not touched.
                        if (Card["CaseID"] != DBNull.Value)
                        {
                            text = App.ComboDataSources.LookUp("Case", "Name",
                                string.Format("ID={0}", Card["CaseID"])).ToString();
                        }
                        if (!string.IsNullOrEmpty(text.ToString()))
                        {
                            propertiesClass.SummaryProperties.Category = _append_category ?
                                string.Format("{0};{1}", propertiesClass.SummaryProperties.Category, text) : text;
                            _append_category |= !string.IsNullOrEmpty(text);
                        }
                    }
                    return true;
                case "use classification":
                case "использовать классификацию":
                    if (prop.Value.Equals(true))
                    {
                        doc = (DataDocument)Card;
                        // Same replace-then-append rule as the other category sources, fed by the
                        // Name of the card's classification.
                        if (Card["DocumentCardClassID"] != DBNull.Value)
                        {
                            text = App.ComboDataSources.LookUp("DocumentCardClass", 
                                "Name", 
                                string.Format("ID={0}", Card["DocumentCardClassID"])).ToString();
                        }

                        if (!string.IsNullOrEmpty(text.ToString()))
                        {
                            propertiesClass.SummaryProperties.Category = _append_category ?
                                string.Format("{0};{1}", propertiesClass.SummaryProperties.Category, text) : text;
                            _append_category |= !string.IsNullOrEmpty(text);
                        }
                    }
                    return true;
                // Unknown names return false; SetProperties ignores this result, so such a
                // property keeps its existing value.
                default:
                    return false;
            }
        }

        #endregion
    }
}
