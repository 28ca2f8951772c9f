namespace Garrotro.ProjectMate.Config.Reports.FMEL {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class FMEL : global::System.Data.DataSet {
		/// <summary>
		///Represents strongly named DataRow class.
		///</summary>
		public partial class ReportFMELDatesRow : global::System.Data.DataRow {

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay18Null() {
				this[this.tableReportFMELDates.Day18Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay19Null() {
				return this.IsNull(this.tableReportFMELDates.Day19Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay19Null() {
				this[this.tableReportFMELDates.Day19Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay20Null() {
				return this.IsNull(this.tableReportFMELDates.Day20Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay20Null() {
				this[this.tableReportFMELDates.Day20Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay21Null() {
				return this.IsNull(this.tableReportFMELDates.Day21Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay21Null() {
				this[this.tableReportFMELDates.Day21Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay22Null() {
				return this.IsNull(this.tableReportFMELDates.Day22Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay22Null() {
				this[this.tableReportFMELDates.Day22Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay23Null() {
				return this.IsNull(this.tableReportFMELDates.Day23Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay23Null() {
				this[this.tableReportFMELDates.Day23Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay24Null() {
				return this.IsNull(this.tableReportFMELDates.Day24Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay24Null() {
				this[this.tableReportFMELDates.Day24Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay25Null() {
				return this.IsNull(this.tableReportFMELDates.Day25Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay25Null() {
				this[this.tableReportFMELDates.Day25Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay26Null() {
				return this.IsNull(this.tableReportFMELDates.Day26Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay26Null() {
				this[this.tableReportFMELDates.Day26Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay27Null() {
				return this.IsNull(this.tableReportFMELDates.Day27Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay27Null() {
				this[this.tableReportFMELDates.Day27Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay28Null() {
				return this.IsNull(this.tableReportFMELDates.Day28Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay28Null() {
				this[this.tableReportFMELDates.Day28Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay29Null() {
				return this.IsNull(this.tableReportFMELDates.Day29Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay29Null() {
				this[this.tableReportFMELDates.Day29Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay30Null() {
				return this.IsNull(this.tableReportFMELDates.Day30Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay30Null() {
				this[this.tableReportFMELDates.Day30Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay31Null() {
				return this.IsNull(this.tableReportFMELDates.Day31Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay31Null() {
				this[this.tableReportFMELDates.Day31Column] = global::System.Convert.DBNull;
			}
		}

		/// <summary>
		///Represents strongly named DataRow class.
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public partial class ReportFMELResultRow : global::System.Data.DataRow {

			private ReportFMELResultDataTable tableReportFMELResult;

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			internal ReportFMELResultRow(global::System.Data.DataRowBuilder rb) : 
					base(rb) {
				this.tableReportFMELResult = ((ReportFMELResultDataTable)(this.Table));
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public int ProjectID {
				get {
					try {
						return ((int)(this[this.tableReportFMELResult.ProjectIDColumn]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'ProjectID\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.ProjectIDColumn] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public int ProjectTypeID {
				get {
					try {
						return ((int)(this[this.tableReportFMELResult.ProjectTypeIDColumn]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'ProjectTypeID\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.ProjectTypeIDColumn] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public string ProjectFileAs {
				get {
					try {
						return ((string)(this[this.tableReportFMELResult.ProjectFileAsColumn]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'ProjectFileAs\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.ProjectFileAsColumn] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day1 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day1Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day1\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day1Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day2 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day2Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day2\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day2Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day3 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day3Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day3\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day3Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day4 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day4Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day4\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day4Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day5 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day5Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day5\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day5Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day6 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day6Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day6\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day6Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day7 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day7Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day7\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day7Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day8 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day8Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day8\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day8Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day9 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day9Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day9\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day9Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day10 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day10Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day10\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day10Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day11 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day11Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day11\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day11Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day12 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day12Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day12\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day12Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day13 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day13Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day13\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day13Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day14 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day14Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day14\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day14Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day15 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day15Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day15\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day15Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day16 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day16Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day16\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day16Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day17 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day17Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day17\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day17Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day18 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day18Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day18\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day18Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day19 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day19Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day19\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day19Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day20 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day20Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day20\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day20Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day21 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day21Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day21\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day21Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day22 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day22Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day22\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day22Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day23 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day23Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day23\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day23Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day24 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day24Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day24\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day24Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day25 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day25Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day25\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day25Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day26 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day26Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day26\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day26Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day27 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day27Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day27\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day27Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day28 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day28Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day28\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day28Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day29 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day29Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day29\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day29Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day30 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day30Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day30\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day30Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Day31 {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.Day31Column]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Day31\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.Day31Column] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Planned {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.PlannedColumn]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Planned\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.PlannedColumn] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Fact {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.FactColumn]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Fact\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.FactColumn] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public decimal Days {
				get {
					try {
						return ((decimal)(this[this.tableReportFMELResult.DaysColumn]));
					}
					catch (global::System.InvalidCastException e) {
						throw new global::System.Data.StrongTypingException("The value for column \'Days\' in table \'ReportFMELResult\' is DBNull.", e);
					}
				}
				set {
					this[this.tableReportFMELResult.DaysColumn] = value;
				}
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsProjectIDNull() {
				return this.IsNull(this.tableReportFMELResult.ProjectIDColumn);
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetProjectIDNull() {
				this[this.tableReportFMELResult.ProjectIDColumn] = global::System.Convert.DBNull;
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsProjectTypeIDNull() {
				return this.IsNull(this.tableReportFMELResult.ProjectTypeIDColumn);
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetProjectTypeIDNull() {
				this[this.tableReportFMELResult.ProjectTypeIDColumn] = global::System.Convert.DBNull;
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsProjectFileAsNull() {
				return this.IsNull(this.tableReportFMELResult.ProjectFileAsColumn);
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetProjectFileAsNull() {
				this[this.tableReportFMELResult.ProjectFileAsColumn] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay1Null() {
				return this.IsNull(this.tableReportFMELResult.Day1Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay1Null() {
				this[this.tableReportFMELResult.Day1Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay2Null() {
				return this.IsNull(this.tableReportFMELResult.Day2Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay2Null() {
				this[this.tableReportFMELResult.Day2Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay3Null() {
				return this.IsNull(this.tableReportFMELResult.Day3Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay3Null() {
				this[this.tableReportFMELResult.Day3Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay4Null() {
				return this.IsNull(this.tableReportFMELResult.Day4Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay4Null() {
				this[this.tableReportFMELResult.Day4Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay5Null() {
				return this.IsNull(this.tableReportFMELResult.Day5Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay5Null() {
				this[this.tableReportFMELResult.Day5Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay6Null() {
				return this.IsNull(this.tableReportFMELResult.Day6Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay6Null() {
				this[this.tableReportFMELResult.Day6Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay7Null() {
				return this.IsNull(this.tableReportFMELResult.Day7Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay7Null() {
				this[this.tableReportFMELResult.Day7Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay8Null() {
				return this.IsNull(this.tableReportFMELResult.Day8Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay8Null() {
				this[this.tableReportFMELResult.Day8Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay9Null() {
				return this.IsNull(this.tableReportFMELResult.Day9Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay9Null() {
				this[this.tableReportFMELResult.Day9Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay10Null() {
				return this.IsNull(this.tableReportFMELResult.Day10Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay10Null() {
				this[this.tableReportFMELResult.Day10Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay11Null() {
				return this.IsNull(this.tableReportFMELResult.Day11Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay11Null() {
				this[this.tableReportFMELResult.Day11Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay12Null() {
				return this.IsNull(this.tableReportFMELResult.Day12Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay12Null() {
				this[this.tableReportFMELResult.Day12Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay13Null() {
				return this.IsNull(this.tableReportFMELResult.Day13Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay13Null() {
				this[this.tableReportFMELResult.Day13Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay14Null() {
				return this.IsNull(this.tableReportFMELResult.Day14Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay14Null() {
				this[this.tableReportFMELResult.Day14Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay15Null() {
				return this.IsNull(this.tableReportFMELResult.Day15Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay15Null() {
				this[this.tableReportFMELResult.Day15Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay16Null() {
				return this.IsNull(this.tableReportFMELResult.Day16Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay16Null() {
				this[this.tableReportFMELResult.Day16Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay17Null() {
				return this.IsNull(this.tableReportFMELResult.Day17Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay17Null() {
				this[this.tableReportFMELResult.Day17Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay18Null() {
				return this.IsNull(this.tableReportFMELResult.Day18Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay18Null() {
				this[this.tableReportFMELResult.Day18Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay19Null() {
				return this.IsNull(this.tableReportFMELResult.Day19Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay19Null() {
				this[this.tableReportFMELResult.Day19Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay20Null() {
				return this.IsNull(this.tableReportFMELResult.Day20Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay20Null() {
				this[this.tableReportFMELResult.Day20Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay21Null() {
				return this.IsNull(this.tableReportFMELResult.Day21Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay21Null() {
				this[this.tableReportFMELResult.Day21Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay22Null() {
				return this.IsNull(this.tableReportFMELResult.Day22Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay22Null() {
				this[this.tableReportFMELResult.Day22Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay23Null() {
				return this.IsNull(this.tableReportFMELResult.Day23Column);
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public void SetDay23Null() {
				this[this.tableReportFMELResult.Day23Column] = global::System.Convert.DBNull;
			}

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsDay24Null() {
				return this.IsNull(this.tableReportFMELResult.Day24Column);
			}
		}
    }
}
