using System;
using System.Data;

namespace Garrotro.ProjectMate.Notification.Reminder
{
    /// <summary>
    /// Typed data of the reminder defaults dialog, in the result order of pjm7ReminderSettingsGet:
    /// the user's own settings, then the server defaults of the reminders the user may set.
    /// </summary>
    public class ReminderSettings : DataSet
    {
        private readonly ReminderSettingsDataTable tableReminderSettings = new ReminderSettingsDataTable();
        private readonly ReminderSettingsRightDataTable tableReminderSettingsRight = new ReminderSettingsRightDataTable();

        public ReminderSettings()
        {
            DataSetName = "ReminderSettings";
            Tables.Add(tableReminderSettings);
            Tables.Add(tableReminderSettingsRight);
        }

        public ReminderSettingsDataTable _ReminderSettings => tableReminderSettings;

        public ReminderSettingsRightDataTable ReminderSettingsRight => tableReminderSettingsRight;

        public class ReminderSettingsDataTable : TypedTableBase<ReminderSettingsRow>
        {
            public ReminderSettingsDataTable()
            {
                TableName = "ReminderSettings";
                Columns.Add("Class", typeof(short));
                Columns.Add("Subtype", typeof(string));
                Columns.Add("InitialState", typeof(int));
                Columns.Add("InitialInterval", typeof(int));
            }

            public ReminderSettingsRow NewReminderSettingsRow() => (ReminderSettingsRow)NewRow();

            public void AddReminderSettingsRow(ReminderSettingsRow row) => Rows.Add(row);

            protected override Type GetRowType() => typeof(ReminderSettingsRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ReminderSettingsRow(builder);
        }

        public class ReminderSettingsRightDataTable : TypedTableBase<ReminderSettingsRightRow>
        {
            public ReminderSettingsRightDataTable()
            {
                TableName = "ReminderSettingsRight";
                Columns.Add("Class", typeof(short));
                Columns.Add("Subtype", typeof(string));
                Columns.Add("DefaultState", typeof(int));
                Columns.Add("DefaultInterval", typeof(int));
            }

            protected override Type GetRowType() => typeof(ReminderSettingsRightRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ReminderSettingsRightRow(builder);
        }

        public class ReminderSettingsRow : DataRow
        {
            internal ReminderSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public short Class { get => (short)this["Class"]; set => this["Class"] = value; }

            public string Subtype { get => (string)this["Subtype"]; set => this["Subtype"] = value; }

            public int InitialState { get => (int)this["InitialState"]; set => this["InitialState"] = value; }

            public int InitialInterval { get => (int)this["InitialInterval"]; set => this["InitialInterval"] = value; }
        }

        public class ReminderSettingsRightRow : DataRow
        {
            internal ReminderSettingsRightRow(DataRowBuilder builder) : base(builder)
            {
            }

            public short Class => (short)this["Class"];

            public string Subtype => (string)this["Subtype"];

            public int DefaultState => (int)this["DefaultState"];

            public int DefaultInterval => (int)this["DefaultInterval"];
        }
    }
}
