/*
 * Holds lookup tables loaded on demand and hands them out as read-only views. The constructor maps
 * each list element's name attribute to its data-method attribute. GetDataView loads a table the
 * first time it is asked for by running that method through the data layer, keeps it in a DataSet,
 * and builds a new filtered, sorted view over it on every call.
 */
using Garrotro.Adf.Data;
using System.Data;
using System.Collections.Generic;
using System.Xml;

namespace Garrotro.Adf.StartupMaster.Core
{
    public class DataSourceCollection
    {
        /// <summary>
        /// Null when the constructor gets no root, which makes every GetDataView call return null.
        /// </summary>
        private DataSet _dataSource;

        private Dictionary<string, string> _dataMethods;

        public DataSourceCollection(XmlNode root)
        {
            this._dataMethods = new Dictionary<string, string>();
            if (root != null)
            {
                _dataSource = new DataSet();

                this.AddLists(root.SelectNodes("list"));
            }
        }

        private void AddLists(XmlNodeList nodes)
        {
            foreach (XmlNode listNode in nodes)
            {
                // Dictionary.Add throws ArgumentException on a repeated name, and a list element
                // missing either attribute throws NullReferenceException.
                this._dataMethods.Add(listNode.Attributes["name"].Value, listNode.Attributes["data-method"].Value);
            }
        }

        /// <summary>
        /// Reads data for the specified data table and complete information with type of rows.
        /// </summary>
        /// <param name="tableName">Name of a data table.</param>
        /// <param name="rowFilter">RowFilter string</param>
        /// <param name="sort">Sort string</param>
        /// <returns>Data table with information about the data dictionary.</returns>
        public DataView GetDataView(string tableName, string rowFilter, string sort)
        {
            if (_dataSource != null)
            {
                DataTable dataTable;

                // A table already in the DataSet is reused, so each data method runs at most once
                // per name.
                if (!_dataSource.Tables.Contains(tableName))
                {
                    // A name with no registered data method yields null rather than an empty view.
                    if (this._dataMethods.ContainsKey(tableName))
                    {
                        dataTable = this.InitializeTable(tableName,_dataMethods[tableName]);
                        if (dataTable != null)
                            _dataSource.Tables.Add(dataTable);
                    }
                    else
                        return null;
                }

                // The view shows rows in their original version, and with edits, additions and
                // deletions disabled callers cannot change the cached table through it.
                DataView src = new DataView(_dataSource.Tables[tableName], rowFilter, sort, DataViewRowState.OriginalRows);
                src.AllowEdit = false;
                src.AllowNew = false;
                src.AllowDelete = false;

                return src;
            }

            return null;
        }

        private DataTable InitializeTable(string tableName, string methodName)
        {
            DataTable dataTable = new DataTable(tableName);
            // The command named by methodName fills a new table named tableName; the command and
            // adapter are disposed once the fill ends.
            using (AdfCommand cmd = Core.StartupMasterApp.Instance.DataLayer.GetCommand(methodName))
            {
                using (AdfDataAdapter da = new AdfDataAdapter(cmd))
                {
                    da.Fill(dataTable);
                }
            }
            return dataTable;
        }
    }
}
