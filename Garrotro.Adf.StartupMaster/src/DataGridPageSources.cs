/*
 * Holds the grid's row objects, all of one IDataGridItemSource type given at construction, and
 * when WithEmptyRow is set keeps a blank row available for entering new data. Inserting an item
 * stamps this collection as its Owner, and removing one tops up a blank row through AddNewItem.
 * Load rebuilds the rows from a DataTable by calling the type's constructor with each row's
 * values.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

using Garrotro.Adf.StartupMaster.Core;

namespace Garrotro.Adf.StartupMaster
{
    public class DataGridPageSources : ObservableCollection<IDataGridItemSource>
    {
        Type collectionType = null;
        bool _withEmptyRow = true;

        public DataGridPageSources(Type _collectionType, bool withEmptyRow)
        {
            // A type that does not implement the interface leaves collectionType null, which makes
            // AddNewItem return false without adding anything.
            if (_collectionType.GetInterface(typeof(IDataGridItemSource).FullName) != null)
            {
                collectionType = _collectionType;
            }
            _withEmptyRow = withEmptyRow;
        }

        public bool WithEmptyRow
        {
            get 
            {
                return _withEmptyRow;
            }
        }

        protected override void InsertItem(int index, IDataGridItemSource item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);

            // Clear goes through ClearItems rather than RemoveItem, so Load's Clear adds no blank
            // row; only single removals do.
            AddNewItem(false);
        }

        public bool AddNewItem(bool isForced)
        {
            if (collectionType != null)
            {
                try
                {
                    if (WithEmptyRow)
                    {
                        // Unforced calls add nothing while any row is already empty, so repeated
                        // calls still leave one blank row.
                        if (isForced == false)
                        {
                            foreach (var item in this)
                            {
                                if (DataGridCustomizer.IsEmptyRow(item))
                                {
                                    return false;
                                }
                            }
                        }
                        this.Add(Activator.CreateInstance(collectionType) as IDataGridItemSource);
                    }
                }
                catch (Exception ex)
                {
                    StartupMasterApp.Instance.ShowError(ex);
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        public void Load(DataTable table)
        {
            // Each value becomes a string, and a DBNull cell gives an empty string, so the item
            // type needs a constructor accepting one value per table column, in column order.
            object[] values = new object[table.Columns.Count];
            this.Clear();
            foreach (var row in table.Rows.OfType<DataRow>())
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = row[i].ToString();
                }
                try
                {
                    this.Add(Activator.CreateInstance(collectionType, values) as IDataGridItemSource);
                }
                catch(Exception ex)
                {
                    StartupMasterApp.Instance.ShowError(ex);
                }
            }

        }
    }
}
