using System;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The named code lists of a project (NamedList), their entries (NamedListEntry, unique codes
	/// in a list) and the user-defined fields of the project's documents they feed
	/// (NamedListBinding, one list per field). New lists get negative IDs until saved.
	/// </summary>
	public class NamedListDataSet : DataSet
	{
		private NamedListDataTable tableNamedList;
		private NamedListEntryDataTable tableNamedListEntry;
		private NamedListBindingDataTable tableNamedListBinding;

		public NamedListDataSet()
		{
			DataSetName = "NamedListDataSet";
			tableNamedList = new NamedListDataTable();
			tableNamedListEntry = new NamedListEntryDataTable();
			tableNamedListBinding = new NamedListBindingDataTable();
			Tables.Add(tableNamedList);
			Tables.Add(tableNamedListEntry);
			Tables.Add(tableNamedListBinding);
			Relations.Add("NamedList_NamedListEntry", tableNamedList.Columns["ID"], tableNamedListEntry.Columns["NamedListID"]);
			Relations.Add("NamedList_NamedListBinding", tableNamedList.Columns["ID"], tableNamedListBinding.Columns["NamedListID"]);
		}

		public NamedListDataTable NamedList
		{
			get { return tableNamedList; }
		}

		public NamedListEntryDataTable NamedListEntry
		{
			get { return tableNamedListEntry; }
		}

		public NamedListBindingDataTable NamedListBinding
		{
			get { return tableNamedListBinding; }
		}

		public class NamedListDataTable : DataTable
		{
			public NamedListDataTable() : base("NamedList")
			{
				DataColumn id = Columns.Add("ID", typeof(int));
				id.AutoIncrement = true;
				id.AutoIncrementSeed = -1;
				id.AutoIncrementStep = -1;
				Columns.Add("Name", typeof(string));
				Columns.Add("SortOrderAscending", typeof(bool)).DefaultValue = true;
				PrimaryKey = new DataColumn[] { id };
			}

			public NamedListRow NewNamedListRow()
			{
				return (NamedListRow)NewRow();
			}

			protected override Type GetRowType()
			{
				return typeof(NamedListRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new NamedListRow(builder);
			}
		}

		public class NamedListEntryDataTable : DataTable
		{
			public NamedListEntryDataTable() : base("NamedListEntry")
			{
				Columns.Add("NamedListID", typeof(int));
				Columns.Add("Code", typeof(string));
				Constraints.Add(new UniqueConstraint(new DataColumn[] { Columns["NamedListID"], Columns["Code"] }));
			}

			public NamedListEntryRow AddNamedListEntryRow(NamedListRow parent, string code)
			{
				NamedListEntryRow row = (NamedListEntryRow)NewRow();
				row.NamedListID = parent.ID;
				row.Code = code;
				Rows.Add(row);
				return row;
			}

			protected override Type GetRowType()
			{
				return typeof(NamedListEntryRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new NamedListEntryRow(builder);
			}
		}

		public class NamedListBindingDataTable : DataTable
		{
			public NamedListBindingDataTable() : base("NamedListBinding")
			{
				DataColumn index = Columns.Add("UDFIndex", typeof(int));
				Columns.Add("NamedListID", typeof(int));
				Columns.Add("UDFCaption", typeof(string));
				PrimaryKey = new DataColumn[] { index };
			}

			public NamedListBindingRow FindByUDFIndex(int udfIndex)
			{
				return (NamedListBindingRow)Rows.Find(udfIndex);
			}

			public NamedListBindingRow AddNamedListBindingRow(NamedListRow parent, int udfIndex, string udfCaption)
			{
				NamedListBindingRow row = (NamedListBindingRow)NewRow();
				row.UDFIndex = udfIndex;
				row.NamedListID = parent.ID;
				row.UDFCaption = udfCaption;
				Rows.Add(row);
				return row;
			}

			protected override Type GetRowType()
			{
				return typeof(NamedListBindingRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new NamedListBindingRow(builder);
			}
		}

		public class NamedListRow : DataRow
		{
			internal NamedListRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int ID
			{
				get { return (int)this["ID"]; }
				set { this["ID"] = value; }
			}

			public string Name
			{
				get { return this["Name"] as string; }
				set { this["Name"] = value; }
			}

			public bool SortOrderAscending
			{
				get { return this["SortOrderAscending"] is bool && (bool)this["SortOrderAscending"]; }
				set { this["SortOrderAscending"] = value; }
			}

			public NamedListEntryRow[] GetNamedListEntryRows()
			{
				return (NamedListEntryRow[])GetChildRows("NamedList_NamedListEntry");
			}

			public NamedListBindingRow[] GetNamedListBindingRows()
			{
				return (NamedListBindingRow[])GetChildRows("NamedList_NamedListBinding");
			}
		}

		public class NamedListEntryRow : DataRow
		{
			internal NamedListEntryRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int NamedListID
			{
				get { return (int)this["NamedListID"]; }
				set { this["NamedListID"] = value; }
			}

			public string Code
			{
				get { return this["Code"] as string; }
				set { this["Code"] = value; }
			}
		}

		public class NamedListBindingRow : DataRow
		{
			internal NamedListBindingRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int UDFIndex
			{
				get { return (int)this["UDFIndex"]; }
				set { this["UDFIndex"] = value; }
			}

			public int NamedListID
			{
				get { return (int)this["NamedListID"]; }
				set { this["NamedListID"] = value; }
			}

			public string UDFCaption
			{
				get { return this["UDFCaption"] as string; }
				set { this["UDFCaption"] = value; }
			}
		}
	}
}
