#pragma warning disable 1591

namespace Garrotro.ProjectMate.Config.Reports.FMEL {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class FMEL : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class ReportFMELHeaderDataTable : global::System.Data.TypedTableBase<ReportFMELHeaderRow> {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveReportFMELHeaderRow(ReportFMELHeaderRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                FMEL ds = new FMEL();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ReportFMELHeaderDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class ReportFMELHolydaysDataTable : global::System.Data.TypedTableBase<ReportFMELHolydaysRow> {
            
            private global::System.Data.DataColumn columnDay1;
            
            private global::System.Data.DataColumn columnDay2;
            
            private global::System.Data.DataColumn columnDay3;
            
            private global::System.Data.DataColumn columnDay4;
            
            private global::System.Data.DataColumn columnDay5;
            
            private global::System.Data.DataColumn columnDay6;
            
            private global::System.Data.DataColumn columnDay7;
            
            private global::System.Data.DataColumn columnDay8;
            
            private global::System.Data.DataColumn columnDay9;
            
            private global::System.Data.DataColumn columnDay10;
            
            private global::System.Data.DataColumn columnDay11;
            
            private global::System.Data.DataColumn columnDay12;
            
            private global::System.Data.DataColumn columnDay13;
            
            private global::System.Data.DataColumn columnDay14;
            
            private global::System.Data.DataColumn columnDay15;
            
            private global::System.Data.DataColumn columnDay16;
            
            private global::System.Data.DataColumn columnDay17;
            
            private global::System.Data.DataColumn columnDay18;
            
            private global::System.Data.DataColumn columnDay19;
            
            private global::System.Data.DataColumn columnDay20;
            
            private global::System.Data.DataColumn columnDay21;
            
            private global::System.Data.DataColumn columnDay22;
            
            private global::System.Data.DataColumn columnDay23;
            
            private global::System.Data.DataColumn columnDay24;
            
            private global::System.Data.DataColumn columnDay25;
            
            private global::System.Data.DataColumn columnDay26;
            
            private global::System.Data.DataColumn columnDay27;
            
            private global::System.Data.DataColumn columnDay28;
            
            private global::System.Data.DataColumn columnDay29;
            
            private global::System.Data.DataColumn columnDay30;
            
            private global::System.Data.DataColumn columnDay31;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHolydaysDataTable() {
                this.TableName = "ReportFMELHolydays";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportFMELHolydaysDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ReportFMELHolydaysDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day1Column {
                get {
                    return this.columnDay1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day2Column {
                get {
                    return this.columnDay2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day3Column {
                get {
                    return this.columnDay3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day4Column {
                get {
                    return this.columnDay4;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day5Column {
                get {
                    return this.columnDay5;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day6Column {
                get {
                    return this.columnDay6;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day7Column {
                get {
                    return this.columnDay7;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day8Column {
                get {
                    return this.columnDay8;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day9Column {
                get {
                    return this.columnDay9;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day10Column {
                get {
                    return this.columnDay10;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day11Column {
                get {
                    return this.columnDay11;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day12Column {
                get {
                    return this.columnDay12;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day13Column {
                get {
                    return this.columnDay13;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day14Column {
                get {
                    return this.columnDay14;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day15Column {
                get {
                    return this.columnDay15;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day16Column {
                get {
                    return this.columnDay16;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day17Column {
                get {
                    return this.columnDay17;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day18Column {
                get {
                    return this.columnDay18;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day19Column {
                get {
                    return this.columnDay19;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day20Column {
                get {
                    return this.columnDay20;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day21Column {
                get {
                    return this.columnDay21;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day22Column {
                get {
                    return this.columnDay22;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day23Column {
                get {
                    return this.columnDay23;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day24Column {
                get {
                    return this.columnDay24;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day25Column {
                get {
                    return this.columnDay25;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day26Column {
                get {
                    return this.columnDay26;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day27Column {
                get {
                    return this.columnDay27;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day28Column {
                get {
                    return this.columnDay28;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day29Column {
                get {
                    return this.columnDay29;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day30Column {
                get {
                    return this.columnDay30;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Day31Column {
                get {
                    return this.columnDay31;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHolydaysRow this[int index] {
                get {
                    return ((ReportFMELHolydaysRow)(this.Rows[index]));
                }
            }
            
            public event ReportFMELHolydaysRowChangeEventHandler ReportFMELHolydaysRowChanging;
            
            public event ReportFMELHolydaysRowChangeEventHandler ReportFMELHolydaysRowChanged;
            
            public event ReportFMELHolydaysRowChangeEventHandler ReportFMELHolydaysRowDeleting;
            
            public event ReportFMELHolydaysRowChangeEventHandler ReportFMELHolydaysRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddReportFMELHolydaysRow(ReportFMELHolydaysRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHolydaysRow AddReportFMELHolydaysRow(int Day1, int Day2, int Day3, int Day4, int Day5, int Day6, int Day7, int Day8, int Day9, int Day10, int Day11, int Day12, int Day13, int Day14, int Day15, int Day16, int Day17, int Day18, int Day19, int Day20, int Day21, int Day22, int Day23, int Day24, int Day25, int Day26, int Day27, int Day28, int Day29, int Day30, int Day31) {
                ReportFMELHolydaysRow rowReportFMELHolydaysRow = ((ReportFMELHolydaysRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Day1,
                        Day2,
                        Day3,
                        Day4,
                        Day5,
                        Day6,
                        Day7,
                        Day8,
                        Day9,
                        Day10,
                        Day11,
                        Day12,
                        Day13,
                        Day14,
                        Day15,
                        Day16,
                        Day17,
                        Day18,
                        Day19,
                        Day20,
                        Day21,
                        Day22,
                        Day23,
                        Day24,
                        Day25,
                        Day26,
                        Day27,
                        Day28,
                        Day29,
                        Day30,
                        Day31};
                rowReportFMELHolydaysRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowReportFMELHolydaysRow);
                return rowReportFMELHolydaysRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ReportFMELHolydaysDataTable cln = ((ReportFMELHolydaysDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new ReportFMELHolydaysDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnDay1 = base.Columns["Day1"];
                this.columnDay2 = base.Columns["Day2"];
                this.columnDay3 = base.Columns["Day3"];
                this.columnDay4 = base.Columns["Day4"];
                this.columnDay5 = base.Columns["Day5"];
                this.columnDay6 = base.Columns["Day6"];
                this.columnDay7 = base.Columns["Day7"];
                this.columnDay8 = base.Columns["Day8"];
                this.columnDay9 = base.Columns["Day9"];
                this.columnDay10 = base.Columns["Day10"];
                this.columnDay11 = base.Columns["Day11"];
                this.columnDay12 = base.Columns["Day12"];
                this.columnDay13 = base.Columns["Day13"];
                this.columnDay14 = base.Columns["Day14"];
                this.columnDay15 = base.Columns["Day15"];
                this.columnDay16 = base.Columns["Day16"];
                this.columnDay17 = base.Columns["Day17"];
                this.columnDay18 = base.Columns["Day18"];
                this.columnDay19 = base.Columns["Day19"];
                this.columnDay20 = base.Columns["Day20"];
                this.columnDay21 = base.Columns["Day21"];
                this.columnDay22 = base.Columns["Day22"];
                this.columnDay23 = base.Columns["Day23"];
                this.columnDay24 = base.Columns["Day24"];
                this.columnDay25 = base.Columns["Day25"];
                this.columnDay26 = base.Columns["Day26"];
                this.columnDay27 = base.Columns["Day27"];
                this.columnDay28 = base.Columns["Day28"];
                this.columnDay29 = base.Columns["Day29"];
                this.columnDay30 = base.Columns["Day30"];
                this.columnDay31 = base.Columns["Day31"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnDay1 = new global::System.Data.DataColumn("Day1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay1);
                this.columnDay2 = new global::System.Data.DataColumn("Day2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay2);
                this.columnDay3 = new global::System.Data.DataColumn("Day3", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay3);
                this.columnDay4 = new global::System.Data.DataColumn("Day4", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay4);
                this.columnDay5 = new global::System.Data.DataColumn("Day5", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay5);
                this.columnDay6 = new global::System.Data.DataColumn("Day6", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay6);
                this.columnDay7 = new global::System.Data.DataColumn("Day7", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay7);
                this.columnDay8 = new global::System.Data.DataColumn("Day8", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay8);
                this.columnDay9 = new global::System.Data.DataColumn("Day9", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay9);
                this.columnDay10 = new global::System.Data.DataColumn("Day10", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay10);
                this.columnDay11 = new global::System.Data.DataColumn("Day11", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay11);
                this.columnDay12 = new global::System.Data.DataColumn("Day12", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay12);
                this.columnDay13 = new global::System.Data.DataColumn("Day13", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay13);
                this.columnDay14 = new global::System.Data.DataColumn("Day14", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay14);
                this.columnDay15 = new global::System.Data.DataColumn("Day15", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay15);
                this.columnDay16 = new global::System.Data.DataColumn("Day16", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay16);
                this.columnDay17 = new global::System.Data.DataColumn("Day17", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay17);
                this.columnDay18 = new global::System.Data.DataColumn("Day18", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay18);
                this.columnDay19 = new global::System.Data.DataColumn("Day19", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay19);
                this.columnDay20 = new global::System.Data.DataColumn("Day20", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay20);
                this.columnDay21 = new global::System.Data.DataColumn("Day21", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay21);
                this.columnDay22 = new global::System.Data.DataColumn("Day22", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay22);
                this.columnDay23 = new global::System.Data.DataColumn("Day23", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay23);
                this.columnDay24 = new global::System.Data.DataColumn("Day24", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay24);
                this.columnDay25 = new global::System.Data.DataColumn("Day25", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay25);
                this.columnDay26 = new global::System.Data.DataColumn("Day26", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay26);
                this.columnDay27 = new global::System.Data.DataColumn("Day27", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay27);
                this.columnDay28 = new global::System.Data.DataColumn("Day28", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay28);
                this.columnDay29 = new global::System.Data.DataColumn("Day29", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay29);
                this.columnDay30 = new global::System.Data.DataColumn("Day30", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay30);
                this.columnDay31 = new global::System.Data.DataColumn("Day31", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay31);
                this.columnDay1.ReadOnly = true;
                this.columnDay2.ReadOnly = true;
                this.columnDay3.ReadOnly = true;
                this.columnDay4.ReadOnly = true;
                this.columnDay5.ReadOnly = true;
                this.columnDay6.ReadOnly = true;
                this.columnDay7.ReadOnly = true;
                this.columnDay8.ReadOnly = true;
                this.columnDay9.ReadOnly = true;
                this.columnDay10.ReadOnly = true;
                this.columnDay11.ReadOnly = true;
                this.columnDay12.ReadOnly = true;
                this.columnDay13.ReadOnly = true;
                this.columnDay14.ReadOnly = true;
                this.columnDay15.ReadOnly = true;
                this.columnDay16.ReadOnly = true;
                this.columnDay17.ReadOnly = true;
                this.columnDay18.ReadOnly = true;
                this.columnDay19.ReadOnly = true;
                this.columnDay20.ReadOnly = true;
                this.columnDay21.ReadOnly = true;
                this.columnDay22.ReadOnly = true;
                this.columnDay23.ReadOnly = true;
                this.columnDay24.ReadOnly = true;
                this.columnDay25.ReadOnly = true;
                this.columnDay26.ReadOnly = true;
                this.columnDay27.ReadOnly = true;
                this.columnDay28.ReadOnly = true;
                this.columnDay29.ReadOnly = true;
                this.columnDay30.ReadOnly = true;
                this.columnDay31.ReadOnly = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportFMELHolydaysRow NewReportFMELHolydaysRow() {
                return ((ReportFMELHolydaysRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ReportFMELHolydaysRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(ReportFMELHolydaysRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ReportFMELHolydaysRowChanged != null)) {
                    this.ReportFMELHolydaysRowChanged(this, new ReportFMELHolydaysRowChangeEvent(((ReportFMELHolydaysRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ReportFMELHolydaysRowChanging != null)) {
                    this.ReportFMELHolydaysRowChanging(this, new ReportFMELHolydaysRowChangeEvent(((ReportFMELHolydaysRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ReportFMELHolydaysRowDeleted != null)) {
                    this.ReportFMELHolydaysRowDeleted(this, new ReportFMELHolydaysRowChangeEvent(((ReportFMELHolydaysRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ReportFMELHolydaysRowDeleting != null)) {
                    this.ReportFMELHolydaysRowDeleting(this, new ReportFMELHolydaysRowChangeEvent(((ReportFMELHolydaysRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveReportFMELHolydaysRow(ReportFMELHolydaysRow row) {
                this.Rows.Remove(row);
            }
        }
    }
}

#pragma warning restore 1591
