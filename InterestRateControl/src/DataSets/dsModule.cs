/*
 * A typed ADO.NET data set that holds the Module and NetTINs tables. The constructor builds both
 * tables through InitClass inside BeginInit and EndInit. Clone and deserialization instead rebind
 * the typed fields to the tables already in the base collection, found by name through InitVars.
 * Module rows read ModNo, JurCD, TaxType and IntNo by casting their columns to int. Handlers for
 * the Module row change events are stored in private delegate fields, which the public events add
 * to and remove from.
 */
namespace InterestRateControl.DataSets {
    // The rest of the typed dsModule whose other part is dsModule.Designer.cs: the data set with its Module and
    // NetTINs tables, the table fields, constructors and indexers, and the typed rows 014 reads (Module's keys).
    public partial class dsModule {

        /// <summary>
        /// Typed handle to the Module table. InitVars leaves it null when the base collection has
        /// no table of that name.
        /// </summary>
        private ModuleDataTable tableModule;

        private NetTINsDataTable tableNetTINs;

        /// <summary>
        /// Builds a fresh set; BeginInit and EndInit bracket table creation so that initialization
        /// completes as one step.
        /// </summary>
        public dsModule() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        public ModuleDataTable Module {
            get {
                return this.tableModule;
            }
        }

        public NetTINsDataTable NetTINs {
            get {
                return this.tableNetTINs;
            }
        }

        /// <summary>
        /// InitVars rebinds the typed table fields of the copy to the tables it holds, so its
        /// Module and NetTINs properties return the copy's own tables.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            dsModule cln = ((dsModule)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Looks up each table by name and refreshes the column fields of any table found; a table
        /// that is missing leaves its field null.
        /// </summary>
        internal void InitVars() {
            this.tableModule = ((ModuleDataTable)(base.Tables["Module"]));
            if ((this.tableModule != null)) {
                this.tableModule.InitVars();
            }
            this.tableNetTINs = ((NetTINsDataTable)(base.Tables["NetTINs"]));
            if ((this.tableNetTINs != null)) {
                this.tableNetTINs.InitVars();
            }
        }

        /// <summary>
        /// Constraint checking is on, so NetTINs rows must keep each SerialNo and cTIN pair unique
        /// when they are added.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "dsModule";
            this.EnforceConstraints = true;
            this.tableModule = new ModuleDataTable();
            base.Tables.Add(this.tableModule);
            this.tableNetTINs = new NetTINsDataTable();
            base.Tables.Add(this.tableNetTINs);
        }

        /// <summary>
        /// Signature of the handlers of the Module row changing and changed events.
        /// </summary>
        public delegate void ModuleRowChangeEventHandler(object sender, ModuleRowChangeEvent e);

        public delegate void NetTINsRowChangeEventHandler(object sender, NetTINsRowChangeEvent e);

        public partial class ModuleDataTable {

            private global::System.Data.DataColumn columnModNo;
            private global::System.Data.DataColumn columnJurCD;
            private global::System.Data.DataColumn columnIDNo;
            private global::System.Data.DataColumn columnTaxType;
            private global::System.Data.DataColumn columnTaxYear;
            private global::System.Data.DataColumn columnTaxMonth;
            private global::System.Data.DataColumn columnModStatus;
            private global::System.Data.DataColumn columnViewSel;
            private global::System.Data.DataColumn columnIntNo;
            private global::System.Data.DataColumn columnDataSrc;
            private global::System.Data.DataColumn columnModDesc;
            private global::System.Data.DataColumn columnTCList;
            private global::System.Data.DataColumn columnTCConverted;
            private global::System.Data.DataColumn columnGattOn;
            private global::System.Data.DataColumn columnGattDT;
            private global::System.Data.DataColumn columnGattAmount;
            private global::System.Data.DataColumn columnHotOn;
            private global::System.Data.DataColumn columnHotDT;
            private global::System.Data.DataColumn columnHotAmount;
            private global::System.Data.DataColumn columnGattMeth;
            private global::System.Data.DataColumn columnHotMeth;
            private global::System.Data.DataColumn columnResetHot;
            private global::System.Data.DataColumn columnHot2DT;
            private global::System.Data.DataColumn columnNetOverDT;
            private global::System.Data.DataColumn columnNetUnderDT;
            private global::System.Data.DataColumn columnOtherDT;
            private global::System.Data.DataColumn columnTaxStatus;
            private global::System.Data.DataColumn columnASED;
            private global::System.Data.DataColumn columnRDD;
            private global::System.Data.DataColumn columnAAReviewDT;
            private global::System.Data.DataColumn columnArchiveStatus;
            private global::System.Data.DataColumn columnNetPotUnder;
            private global::System.Data.DataColumn columnNetPotOver;
            private global::System.Data.DataColumn columnComputedBal;
            private global::System.Data.DataColumn columnLastRunDT;
            private global::System.Data.DataColumn columnClaimDT;
            private global::System.Data.DataColumn columnClaimOf;
            private global::System.Data.DataColumn columnClaimAllowedDT;
            private global::System.Data.DataColumn columnClaimStatus;
            private global::System.Data.DataColumn columnIRSTaxStatus;
            private global::System.Data.DataColumn columnTxnSOL;

            /// <summary>
            /// Handler list behind ModuleRowChanging.
            /// </summary>
            private ModuleRowChangeEventHandler dp;

            /// <summary>
            /// Handler list behind ModuleRowChanged.
            /// </summary>
            private ModuleRowChangeEventHandler dq;

            private ModuleRowChangeEventHandler dr;

            private ModuleRowChangeEventHandler dt;

            /// <summary>
            /// The table name Module is the key that dsModule.InitVars uses to find this table.
            /// </summary>
            public ModuleDataTable() {
                this.TableName = "Module";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies only the name, prefix and minimum capacity of a plain table; no columns are
            /// created here.
            /// </summary>
            internal ModuleDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Deserialization restores the columns from the stream, so only the typed column
            /// fields are rebound.
            /// </summary>
            protected ModuleDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Adding or removing a handler changes the dp delegate list.
            /// </summary>
            public event ModuleRowChangeEventHandler ModuleRowChanging {
                add {
                    this.dp += value;
                }
                remove {
                    this.dp -= value;
                }
            }

            public event ModuleRowChangeEventHandler ModuleRowChanged {
                add {
                    this.dq += value;
                }
                remove {
                    this.dq -= value;
                }
            }

            public global::System.Data.DataColumn ModNoColumn {
                get {
                    return this.columnModNo;
                }
            }

            public global::System.Data.DataColumn JurCDColumn {
                get {
                    return this.columnJurCD;
                }
            }

            public global::System.Data.DataColumn TaxTypeColumn {
                get {
                    return this.columnTaxType;
                }
            }

            public global::System.Data.DataColumn IntNoColumn {
                get {
                    return this.columnIntNo;
                }
            }

            /// <summary>
            /// Row count of the table, including rows marked deleted.
            /// </summary>
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at the position; an index out of range throws from Rows.
            /// </summary>
            public ModuleRow this[int index] {
                get {
                    return ((ModuleRow)(this.Rows[index]));
                }
            }
        }

        public partial class NetTINsDataTable {

            /// <summary>
            /// Fields resolve by column name, and a column that is missing leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnSerialNo = base.Columns["SerialNo"];
                this.columncTIN = base.Columns["cTIN"];
                this.columnExpDT = base.Columns["ExpDT"];
            }

            /// <summary>
            /// SerialNo and cTIN form the primary key (the true flag), so neither may be null and
            /// each pair appears once; ExpDT is 0 when a row does not set it.
            /// </summary>
            private void InitClass() {
                this.columnSerialNo = new global::System.Data.DataColumn("SerialNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSerialNo);
                this.columncTIN = new global::System.Data.DataColumn("cTIN", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncTIN);
                this.columnExpDT = new global::System.Data.DataColumn("ExpDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpDT);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("NetTINs_PK", new global::System.Data.DataColumn[] {
                                this.columnSerialNo,
                                this.columncTIN}, true));
                this.columnSerialNo.AllowDBNull = false;
                this.columncTIN.AllowDBNull = false;
                this.columnExpDT.DefaultValue = ((object)(0));
            }

            public override global::System.Data.DataTable Clone() {
                NetTINsDataTable cln = ((NetTINsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Makes base.Clone produce a NetTINsDataTable rather than a plain DataTable.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new NetTINsDataTable();
            }

            /// <summary>
            /// Rows created by this table are NetTINsRow objects.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new NetTINsRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(NetTINsRow);
            }
        }

        public partial class ModuleRow : global::System.Data.DataRow {

            /// <summary>
            /// Owning table, cached at construction so that the accessors can reach its column
            /// fields.
            /// </summary>
            private ModuleDataTable tableModule;

            internal ModuleRow(global::System.Data.DataRowBuilder rb) :
                    base(rb) {
                this.tableModule = ((ModuleDataTable)(this.Table));
            }

            /// <summary>
            /// Reading a value that is DBNull throws InvalidCastException from the int cast, and
            /// the same holds for each accessor below.
            /// </summary>
            public int ModNo {
                get {
                    return ((int)(this[this.tableModule.ModNoColumn]));
                }
                set {
                    this[this.tableModule.ModNoColumn] = value;
                }
            }

            public int JurCD {
                get {
                    return ((int)(this[this.tableModule.JurCDColumn]));
                }
                set {
                    this[this.tableModule.JurCDColumn] = value;
                }
            }

            public int TaxType {
                get {
                    return ((int)(this[this.tableModule.TaxTypeColumn]));
                }
                set {
                    this[this.tableModule.TaxTypeColumn] = value;
                }
            }

            public int IntNo {
                get {
                    return ((int)(this[this.tableModule.IntNoColumn]));
                }
                set {
                    this[this.tableModule.IntNoColumn] = value;
                }
            }
        }

        public partial class NetTINsRow : global::System.Data.DataRow {

            internal NetTINsRow(global::System.Data.DataRowBuilder rb) :
                    base(rb) {
            }
        }

        /// <summary>
        /// Row and action handed to Module row change handlers.
        /// </summary>
        public class ModuleRowChangeEvent : global::System.EventArgs {

            private ModuleRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            public ModuleRowChangeEvent(ModuleRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public ModuleRow Row {
                get {
                    return this.eventRow;
                }
            }

            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        /// Row and action handed to NetTINs row change handlers.
        /// </summary>
        public class NetTINsRowChangeEvent : global::System.EventArgs {

            private NetTINsRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            public NetTINsRowChangeEvent(NetTINsRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public NetTINsRow Row {
                get {
                    return this.eventRow;
                }
            }

            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
