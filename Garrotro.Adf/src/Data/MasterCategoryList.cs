/*
 * Loads the categories of a data item with adfCategoryBrowse when constructed and lets callers add
 * categories by text. Save writes the whole list back as one XML value with adfCategoryUpdate.
 * Each load and save opens its own session connection.
 */
using System;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.Data {
    public class MasterCategoryList : CategoryCollectionBase {

        public MasterCategoryList(IDataItem dataItem) : base(dataItem) {
            using (AdfConnection con = App.Session.CreateConnection()) {
                con.Open();
                using (AdfCommand com = App.DataManager.GetCommand("adfCategoryBrowse")) {
                    com.Connection = con;
                    com.Parameters["@DocumentGuid"].Value = this.DataItem.Guid;
                    com.Parameters["@ReferenceID"].Value = this.ParentID;
                    using (AdfDataReader reader = com.ExecuteReader()) {
                        // The base class fills the collection from the reader rows.
                        Initialize(reader);
                    }
                }
            }
        }
        
        public void Add(string value) {
            // Wraps the text in a new Category and passes it to the base Add.
            Add(new Category(value));
        }

        //Updates database
        public void Save() {
            using (AdfConnection con = App.Session.CreateConnection()) {
                con.Open();
                using (AdfCommand com = App.DataManager.GetCommand("adfCategoryUpdate")) {
                    com.Connection = con;
                    com.Parameters["@DocumentGuid"].Value = this.DocumentGuid;
                    com.Parameters["@ReferenceID"].Value = this.ParentID;
                    // The whole collection is serialized by GetXml and sent as a single parameter.
                    com.Parameters["@Xml"].Value = this.GetXml();
                    com.ExecuteNonQuery();
                }
            }
        }
    }
}
