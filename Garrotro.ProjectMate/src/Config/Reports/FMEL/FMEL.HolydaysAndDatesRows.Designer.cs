namespace Garrotro.ProjectMate.Config.Reports.FMEL {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class FMEL : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ReportFMELHolydaysRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay2Null() {
                this[this.tableReportFMELHolydays.Day2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay3Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay3Null() {
                this[this.tableReportFMELHolydays.Day3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay4Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay4Null() {
                this[this.tableReportFMELHolydays.Day4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay5Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay5Null() {
                this[this.tableReportFMELHolydays.Day5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay6Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day6Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay6Null() {
                this[this.tableReportFMELHolydays.Day6Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay7Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day7Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay7Null() {
                this[this.tableReportFMELHolydays.Day7Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay8Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day8Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay8Null() {
                this[this.tableReportFMELHolydays.Day8Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay9Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day9Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay9Null() {
                this[this.tableReportFMELHolydays.Day9Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay10Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day10Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay10Null() {
                this[this.tableReportFMELHolydays.Day10Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay11Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day11Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay11Null() {
                this[this.tableReportFMELHolydays.Day11Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay12Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day12Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay12Null() {
                this[this.tableReportFMELHolydays.Day12Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay13Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day13Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay13Null() {
                this[this.tableReportFMELHolydays.Day13Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay14Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day14Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay14Null() {
                this[this.tableReportFMELHolydays.Day14Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay15Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day15Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay15Null() {
                this[this.tableReportFMELHolydays.Day15Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay16Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day16Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay16Null() {
                this[this.tableReportFMELHolydays.Day16Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay17Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day17Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay17Null() {
                this[this.tableReportFMELHolydays.Day17Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay18Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day18Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay18Null() {
                this[this.tableReportFMELHolydays.Day18Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay19Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day19Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay19Null() {
                this[this.tableReportFMELHolydays.Day19Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay20Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day20Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay20Null() {
                this[this.tableReportFMELHolydays.Day20Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay21Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day21Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay21Null() {
                this[this.tableReportFMELHolydays.Day21Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay22Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day22Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay22Null() {
                this[this.tableReportFMELHolydays.Day22Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay23Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day23Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay23Null() {
                this[this.tableReportFMELHolydays.Day23Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay24Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day24Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay24Null() {
                this[this.tableReportFMELHolydays.Day24Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay25Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day25Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay25Null() {
                this[this.tableReportFMELHolydays.Day25Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay26Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day26Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay26Null() {
                this[this.tableReportFMELHolydays.Day26Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay27Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day27Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay27Null() {
                this[this.tableReportFMELHolydays.Day27Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay28Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day28Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay28Null() {
                this[this.tableReportFMELHolydays.Day28Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay29Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day29Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay29Null() {
                this[this.tableReportFMELHolydays.Day29Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay30Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day30Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay30Null() {
                this[this.tableReportFMELHolydays.Day30Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay31Null() {
                return this.IsNull(this.tableReportFMELHolydays.Day31Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay31Null() {
                this[this.tableReportFMELHolydays.Day31Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ReportFMELDatesRow : global::System.Data.DataRow {
            
            private ReportFMELDatesDataTable tableReportFMELDates;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportFMELDatesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableReportFMELDates = ((ReportFMELDatesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day1 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day1\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day2 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day2\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day3 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day3\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day4 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day4Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day4\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day4Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day5 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day5\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day6 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day6Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day6\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day6Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day7 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day7Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day7\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day7Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day8 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day8Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day8\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day8Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day9 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day9Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day9\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day9Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day10 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day10Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day10\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day10Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day11 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day11Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day11\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day11Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day12 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day12Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day12\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day12Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day13 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day13Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day13\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day13Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day14 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day14Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day14\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day14Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day15 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day15Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day15\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day15Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day16 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day16Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day16\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day16Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day17 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day17Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day17\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day17Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day18 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day18Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day18\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day18Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day19 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day19Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day19\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day19Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day20 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day20Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day20\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day20Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day21 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day21Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day21\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day21Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day22 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day22Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day22\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day22Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day23 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day23Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day23\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day23Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day24 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day24Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day24\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day24Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day25 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day25Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day25\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day25Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day26 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day26Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day26\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day26Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day27 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day27Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day27\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day27Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day28 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day28Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day28\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day28Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day29 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day29Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day29\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day29Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day30 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day30Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day30\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day30Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Day31 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReportFMELDates.Day31Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Day31\' in table \'ReportFMELDates\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportFMELDates.Day31Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay1Null() {
                return this.IsNull(this.tableReportFMELDates.Day1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay1Null() {
                this[this.tableReportFMELDates.Day1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay2Null() {
                return this.IsNull(this.tableReportFMELDates.Day2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay2Null() {
                this[this.tableReportFMELDates.Day2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay3Null() {
                return this.IsNull(this.tableReportFMELDates.Day3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay3Null() {
                this[this.tableReportFMELDates.Day3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay4Null() {
                return this.IsNull(this.tableReportFMELDates.Day4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay4Null() {
                this[this.tableReportFMELDates.Day4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay5Null() {
                return this.IsNull(this.tableReportFMELDates.Day5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay5Null() {
                this[this.tableReportFMELDates.Day5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay6Null() {
                return this.IsNull(this.tableReportFMELDates.Day6Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay6Null() {
                this[this.tableReportFMELDates.Day6Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay7Null() {
                return this.IsNull(this.tableReportFMELDates.Day7Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay7Null() {
                this[this.tableReportFMELDates.Day7Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay8Null() {
                return this.IsNull(this.tableReportFMELDates.Day8Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay8Null() {
                this[this.tableReportFMELDates.Day8Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay9Null() {
                return this.IsNull(this.tableReportFMELDates.Day9Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay9Null() {
                this[this.tableReportFMELDates.Day9Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay10Null() {
                return this.IsNull(this.tableReportFMELDates.Day10Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay10Null() {
                this[this.tableReportFMELDates.Day10Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay11Null() {
                return this.IsNull(this.tableReportFMELDates.Day11Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay11Null() {
                this[this.tableReportFMELDates.Day11Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay12Null() {
                return this.IsNull(this.tableReportFMELDates.Day12Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay12Null() {
                this[this.tableReportFMELDates.Day12Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay13Null() {
                return this.IsNull(this.tableReportFMELDates.Day13Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay13Null() {
                this[this.tableReportFMELDates.Day13Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay14Null() {
                return this.IsNull(this.tableReportFMELDates.Day14Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay14Null() {
                this[this.tableReportFMELDates.Day14Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay15Null() {
                return this.IsNull(this.tableReportFMELDates.Day15Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay15Null() {
                this[this.tableReportFMELDates.Day15Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay16Null() {
                return this.IsNull(this.tableReportFMELDates.Day16Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay16Null() {
                this[this.tableReportFMELDates.Day16Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay17Null() {
                return this.IsNull(this.tableReportFMELDates.Day17Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDay17Null() {
                this[this.tableReportFMELDates.Day17Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDay18Null() {
                return this.IsNull(this.tableReportFMELDates.Day18Column);
            }
        }
    }
}

#pragma warning restore 1591
