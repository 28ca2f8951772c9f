namespace Garrotro.ProjectMate.Config.Reports.FMEL {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    public partial class FMEL : DataSet {           
        public delegate void ReportFMELDatesRowChangeEventHandler(object sender, ReportFMELDatesRowChangeEvent e);
        
        public delegate void ReportFMELHeaderRowChangeEventHandler(object sender, ReportFMELHeaderRowChangeEvent e);
        
        public delegate void ReportFMELHolydaysRowChangeEventHandler(object sender, ReportFMELHolydaysRowChangeEvent e);
        
        public delegate void ReportFMELResultRowChangeEventHandler(object sender, ReportFMELResultRowChangeEvent e);
        
        public partial class ReportFMELResultRow : DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay24Null() {
                this[this.tableReportFMELResult.Day24Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay25Null() {
                return this.IsNull(this.tableReportFMELResult.Day25Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay25Null() {
                this[this.tableReportFMELResult.Day25Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay26Null() {
                return this.IsNull(this.tableReportFMELResult.Day26Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay26Null() {
                this[this.tableReportFMELResult.Day26Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay27Null() {
                return this.IsNull(this.tableReportFMELResult.Day27Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay27Null() {
                this[this.tableReportFMELResult.Day27Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay28Null() {
                return this.IsNull(this.tableReportFMELResult.Day28Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay28Null() {
                this[this.tableReportFMELResult.Day28Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay29Null() {
                return this.IsNull(this.tableReportFMELResult.Day29Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay29Null() {
                this[this.tableReportFMELResult.Day29Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay30Null() {
                return this.IsNull(this.tableReportFMELResult.Day30Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay30Null() {
                this[this.tableReportFMELResult.Day30Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay31Null() {
                return this.IsNull(this.tableReportFMELResult.Day31Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay31Null() {
                this[this.tableReportFMELResult.Day31Column] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPlannedNull() {
                return this.IsNull(this.tableReportFMELResult.PlannedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPlannedNull() {
                this[this.tableReportFMELResult.PlannedColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFactNull() {
                return this.IsNull(this.tableReportFMELResult.FactColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFactNull() {
                this[this.tableReportFMELResult.FactColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDaysNull() {
                return this.IsNull(this.tableReportFMELResult.DaysColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDaysNull() {
                this[this.tableReportFMELResult.DaysColumn] = System.Convert.DBNull;
            }
        }
        
		/// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ReportFMELHeaderRowChangeEvent : EventArgs {
            
            private ReportFMELHeaderRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHeaderRowChangeEvent(ReportFMELHeaderRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHeaderRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
		/// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ReportFMELHolydaysRowChangeEvent : EventArgs {
            
            private ReportFMELHolydaysRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHolydaysRowChangeEvent(ReportFMELHolydaysRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHolydaysRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
		/// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ReportFMELDatesRowChangeEvent : EventArgs {
            
            private ReportFMELDatesRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELDatesRowChangeEvent(ReportFMELDatesRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELDatesRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
		/// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ReportFMELResultRowChangeEvent : EventArgs {
            
            private ReportFMELResultRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELResultRowChangeEvent(ReportFMELResultRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELResultRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
