namespace InterestRateControl.DataSets {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class dsModule : global::System.Data.DataSet {
        public partial class ModuleDataTable : global::System.Data.TypedTableBase<ModuleRow> {

            /// <summary>
            ///Occurs before a ModuleRow is deleted.
            ///</summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event ModuleRowChangeEventHandler ModuleRowDeleting {
                add {
                    this.dr += value;
                }
                remove {
                    this.dr -= value;
                }
            }

            /// <summary>
            ///Occurs when a ModuleRow has been deleted.
            ///</summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event ModuleRowChangeEventHandler ModuleRowDeleted {
                add {
                    this.dt += value;
                }
                remove {
                    this.dt -= value;
                }
            }

            /// <summary>
            ///Adds a ModuleRow to the ModuleDataTable.
            ///</summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void AddModuleRow(ModuleRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            ///Adds a ModuleRow to the ModuleDataTable.
            ///</summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ModuleRow AddModuleRow(int ModNo, int JurCD, string IDNo, int TaxType, int TaxYear, int TaxMonth, int ModStatus, int ViewSel, int IntNo, int DataSrc, string ModDesc, int TCList, int TCConverted, int GattOn, int GattDT, double GattAmount, int HotOn, int HotDT, double HotAmount, int GattMeth, int HotMeth, int ResetHot, int Hot2DT, int NetOverDT, int NetUnderDT, int OtherDT, string TaxStatus, int ASED, int RDD, int AAReviewDT, int ArchiveStatus, double NetPotUnder, double NetPotOver, double ComputedBal, int LastRunDT, int ClaimDT, string ClaimOf, int ClaimAllowedDT, string ClaimStatus, string IRSTaxStatus, int TxnSOL) {
                ModuleRow rowModuleRow = ((ModuleRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ModNo,
                        JurCD,
                        IDNo,
                        TaxType,
                        TaxYear,
                        TaxMonth,
                        ModStatus,
                        ViewSel,
                        IntNo,
                        DataSrc,
                        ModDesc,
                        TCList,
                        TCConverted,
                        GattOn,
                        GattDT,
                        GattAmount,
                        HotOn,
                        HotDT,
                        HotAmount,
                        GattMeth,
                        HotMeth,
                        ResetHot,
                        Hot2DT,
                        NetOverDT,
                        NetUnderDT,
                        OtherDT,
                        TaxStatus,
                        ASED,
                        RDD,
                        AAReviewDT,
                        ArchiveStatus,
                        NetPotUnder,
                        NetPotOver,
                        ComputedBal,
                        LastRunDT,
                        ClaimDT,
                        ClaimOf,
                        ClaimAllowedDT,
                        ClaimStatus,
                        IRSTaxStatus,
                        TxnSOL};
                rowModuleRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowModuleRow);
                return rowModuleRow;
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ModuleRow FindByModNo(int ModNo) {
                return ((ModuleRow)(this.Rows.Find(new object[] {
                            ModNo})));
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                ModuleDataTable cln = ((ModuleDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new ModuleDataTable();
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                this.columnModNo = base.Columns["ModNo"];
                this.columnJurCD = base.Columns["JurCD"];
                this.columnIDNo = base.Columns["IDNo"];
                this.columnTaxType = base.Columns["TaxType"];
                this.columnTaxYear = base.Columns["TaxYear"];
                this.columnTaxMonth = base.Columns["TaxMonth"];
                this.columnModStatus = base.Columns["ModStatus"];
                this.columnViewSel = base.Columns["ViewSel"];
                this.columnIntNo = base.Columns["IntNo"];
                this.columnDataSrc = base.Columns["DataSrc"];
                this.columnModDesc = base.Columns["ModDesc"];
                this.columnTCList = base.Columns["TCList"];
                this.columnTCConverted = base.Columns["TCConverted"];
                this.columnGattOn = base.Columns["GattOn"];
                this.columnGattDT = base.Columns["GattDT"];
                this.columnGattAmount = base.Columns["GattAmount"];
                this.columnHotOn = base.Columns["HotOn"];
                this.columnHotDT = base.Columns["HotDT"];
                this.columnHotAmount = base.Columns["HotAmount"];
                this.columnGattMeth = base.Columns["GattMeth"];
                this.columnHotMeth = base.Columns["HotMeth"];
                this.columnResetHot = base.Columns["ResetHot"];
                this.columnHot2DT = base.Columns["Hot2DT"];
                this.columnNetOverDT = base.Columns["NetOverDT"];
                this.columnNetUnderDT = base.Columns["NetUnderDT"];
                this.columnOtherDT = base.Columns["OtherDT"];
                this.columnTaxStatus = base.Columns["TaxStatus"];
                this.columnASED = base.Columns["ASED"];
                this.columnRDD = base.Columns["RDD"];
                this.columnAAReviewDT = base.Columns["AAReviewDT"];
                this.columnArchiveStatus = base.Columns["ArchiveStatus"];
                this.columnNetPotUnder = base.Columns["NetPotUnder"];
                this.columnNetPotOver = base.Columns["NetPotOver"];
                this.columnComputedBal = base.Columns["ComputedBal"];
                this.columnLastRunDT = base.Columns["LastRunDT"];
                this.columnClaimDT = base.Columns["ClaimDT"];
                this.columnClaimOf = base.Columns["ClaimOf"];
                this.columnClaimAllowedDT = base.Columns["ClaimAllowedDT"];
                this.columnClaimStatus = base.Columns["ClaimStatus"];
                this.columnIRSTaxStatus = base.Columns["IRSTaxStatus"];
                this.columnTxnSOL = base.Columns["TxnSOL"];
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnModNo = new global::System.Data.DataColumn("ModNo", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModNo);
                this.columnJurCD = new global::System.Data.DataColumn("JurCD", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnJurCD);
                this.columnIDNo = new global::System.Data.DataColumn("IDNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIDNo);
                this.columnTaxType = new global::System.Data.DataColumn("TaxType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxType);
                this.columnTaxYear = new global::System.Data.DataColumn("TaxYear", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxYear);
                this.columnTaxMonth = new global::System.Data.DataColumn("TaxMonth", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxMonth);
                this.columnModStatus = new global::System.Data.DataColumn("ModStatus", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModStatus);
                this.columnViewSel = new global::System.Data.DataColumn("ViewSel", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnViewSel);
                this.columnIntNo = new global::System.Data.DataColumn("IntNo", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIntNo);
                this.columnDataSrc = new global::System.Data.DataColumn("DataSrc", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDataSrc);
                this.columnModDesc = new global::System.Data.DataColumn("ModDesc", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModDesc);
                this.columnTCList = new global::System.Data.DataColumn("TCList", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTCList);
                this.columnTCConverted = new global::System.Data.DataColumn("TCConverted", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTCConverted);
                this.columnGattOn = new global::System.Data.DataColumn("GattOn", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGattOn);
                this.columnGattDT = new global::System.Data.DataColumn("GattDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGattDT);
                this.columnGattAmount = new global::System.Data.DataColumn("GattAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGattAmount);
                this.columnHotOn = new global::System.Data.DataColumn("HotOn", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHotOn);
                this.columnHotDT = new global::System.Data.DataColumn("HotDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHotDT);
                this.columnHotAmount = new global::System.Data.DataColumn("HotAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHotAmount);
                this.columnGattMeth = new global::System.Data.DataColumn("GattMeth", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGattMeth);
                this.columnHotMeth = new global::System.Data.DataColumn("HotMeth", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHotMeth);
                this.columnResetHot = new global::System.Data.DataColumn("ResetHot", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnResetHot);
                this.columnHot2DT = new global::System.Data.DataColumn("Hot2DT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHot2DT);
                this.columnNetOverDT = new global::System.Data.DataColumn("NetOverDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNetOverDT);
                this.columnNetUnderDT = new global::System.Data.DataColumn("NetUnderDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNetUnderDT);
                this.columnOtherDT = new global::System.Data.DataColumn("OtherDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOtherDT);
                this.columnTaxStatus = new global::System.Data.DataColumn("TaxStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxStatus);
                this.columnASED = new global::System.Data.DataColumn("ASED", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnASED);
                this.columnRDD = new global::System.Data.DataColumn("RDD", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRDD);
                this.columnAAReviewDT = new global::System.Data.DataColumn("AAReviewDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAAReviewDT);
                this.columnArchiveStatus = new global::System.Data.DataColumn("ArchiveStatus", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArchiveStatus);
                this.columnNetPotUnder = new global::System.Data.DataColumn("NetPotUnder", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNetPotUnder);
                this.columnNetPotOver = new global::System.Data.DataColumn("NetPotOver", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNetPotOver);
                this.columnComputedBal = new global::System.Data.DataColumn("ComputedBal", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComputedBal);
                this.columnLastRunDT = new global::System.Data.DataColumn("LastRunDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastRunDT);
                this.columnClaimDT = new global::System.Data.DataColumn("ClaimDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClaimDT);
                this.columnClaimOf = new global::System.Data.DataColumn("ClaimOf", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClaimOf);
                this.columnClaimAllowedDT = new global::System.Data.DataColumn("ClaimAllowedDT", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClaimAllowedDT);
                this.columnClaimStatus = new global::System.Data.DataColumn("ClaimStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClaimStatus);
                this.columnIRSTaxStatus = new global::System.Data.DataColumn("IRSTaxStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIRSTaxStatus);
                this.columnTxnSOL = new global::System.Data.DataColumn("TxnSOL", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTxnSOL);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnModNo}, true));
                this.columnModNo.AllowDBNull = false;
                this.columnModNo.Unique = true;
                this.columnModNo.DefaultValue = ((object)(0));
                this.columnJurCD.AllowDBNull = false;
                this.columnJurCD.DefaultValue = ((object)(1));
                this.columnIDNo.AllowDBNull = false;
                this.columnIDNo.DefaultValue = ((object)(""));
                this.columnIDNo.MaxLength = 32;
                this.columnTaxType.AllowDBNull = false;
                this.columnTaxType.DefaultValue = ((object)(1));
                this.columnTaxYear.AllowDBNull = false;
                this.columnTaxYear.DefaultValue = ((object)(2010));
                this.columnTaxMonth.AllowDBNull = false;
                this.columnTaxMonth.DefaultValue = ((object)(12));
                this.columnModStatus.AllowDBNull = false;
                this.columnModStatus.DefaultValue = ((object)(3));
                this.columnViewSel.AllowDBNull = false;
                this.columnViewSel.DefaultValue = ((object)(1));
                this.columnIntNo.AllowDBNull = false;
                this.columnIntNo.DefaultValue = ((object)(1));
                this.columnDataSrc.AllowDBNull = false;
                this.columnDataSrc.DefaultValue = ((object)(0));
                this.columnModDesc.AllowDBNull = false;
                this.columnModDesc.DefaultValue = ((object)(""));
                this.columnModDesc.MaxLength = 32;
                this.columnTCList.AllowDBNull = false;
                this.columnTCList.DefaultValue = ((object)(0));
                this.columnTCConverted.AllowDBNull = false;
                this.columnTCConverted.DefaultValue = ((object)(0));
                this.columnGattOn.AllowDBNull = false;
                this.columnGattOn.DefaultValue = ((object)(1));
                this.columnGattDT.AllowDBNull = false;
                this.columnGattDT.DefaultValue = ((object)(19950101));
                this.columnGattAmount.AllowDBNull = false;
                this.columnGattAmount.DefaultValue = ((object)(10000D));
                this.columnHotOn.AllowDBNull = false;
                this.columnHotOn.DefaultValue = ((object)(0));
                this.columnHotDT.AllowDBNull = false;
                this.columnHotDT.DefaultValue = ((object)(19910101));
                this.columnHotAmount.AllowDBNull = false;
                this.columnHotAmount.DefaultValue = ((object)(100000D));
                this.columnGattMeth.AllowDBNull = false;
                this.columnGattMeth.DefaultValue = ((object)(1));
                this.columnHotMeth.AllowDBNull = false;
                this.columnHotMeth.DefaultValue = ((object)(3));
                this.columnResetHot.AllowDBNull = false;
                this.columnResetHot.DefaultValue = ((object)(0));
                this.columnHot2DT.AllowDBNull = false;
                this.columnHot2DT.DefaultValue = ((object)(0));
                this.columnNetOverDT.AllowDBNull = false;
                this.columnNetOverDT.DefaultValue = ((object)(19540101));
                this.columnNetUnderDT.AllowDBNull = false;
                this.columnNetUnderDT.DefaultValue = ((object)(19540101));
                this.columnOtherDT.AllowDBNull = false;
                this.columnOtherDT.DefaultValue = ((object)(0));
                this.columnTaxStatus.AllowDBNull = false;
                this.columnTaxStatus.DefaultValue = ((object)("Unknown"));
                this.columnTaxStatus.MaxLength = 16;
                this.columnASED.AllowDBNull = false;
                this.columnASED.DefaultValue = ((object)(0));
                this.columnRDD.AllowDBNull = false;
                this.columnRDD.DefaultValue = ((object)(0));
                this.columnAAReviewDT.AllowDBNull = false;
                this.columnAAReviewDT.DefaultValue = ((object)(0));
                this.columnArchiveStatus.AllowDBNull = false;
                this.columnArchiveStatus.DefaultValue = ((object)(0));
                this.columnNetPotUnder.AllowDBNull = false;
                this.columnNetPotUnder.DefaultValue = ((object)(0D));
                this.columnNetPotOver.AllowDBNull = false;
                this.columnNetPotOver.DefaultValue = ((object)(0D));
                this.columnComputedBal.AllowDBNull = false;
                this.columnComputedBal.DefaultValue = ((object)(0D));
                this.columnLastRunDT.AllowDBNull = false;
                this.columnLastRunDT.DefaultValue = ((object)(0));
                this.columnClaimDT.AllowDBNull = false;
                this.columnClaimDT.DefaultValue = ((object)(0));
                this.columnClaimOf.AllowDBNull = false;
                this.columnClaimOf.DefaultValue = ((object)("n/a"));
                this.columnClaimOf.MaxLength = 16;
                this.columnClaimAllowedDT.AllowDBNull = false;
                this.columnClaimAllowedDT.DefaultValue = ((object)(0));
                this.columnClaimStatus.AllowDBNull = false;
                this.columnClaimStatus.DefaultValue = ((object)("n/a"));
                this.columnClaimStatus.MaxLength = 32;
                this.columnIRSTaxStatus.AllowDBNull = false;
                this.columnIRSTaxStatus.DefaultValue = ((object)(""));
                this.columnIRSTaxStatus.MaxLength = 16;
                this.columnTxnSOL.AllowDBNull = false;
                this.columnTxnSOL.DefaultValue = ((object)(0));
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ModuleRow NewModuleRow() {
                return ((ModuleRow)(this.NewRow()));
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ModuleRow(builder);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                return typeof(ModuleRow);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.dq != null)) {
                    this.dq(this, new ModuleRowChangeEvent(((ModuleRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.dp != null)) {
                    this.dp(this, new ModuleRowChangeEvent(((ModuleRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.dt != null)) {
                    this.dt(this, new ModuleRowChangeEvent(((ModuleRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.dr != null)) {
                    this.dr(this, new ModuleRowChangeEvent(((ModuleRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            ///Removes a ModuleRow from the ModuleDataTable.
            ///</summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveModuleRow(ModuleRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                dsModule ds = new dsModule();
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
                attribute2.FixedValue = "ModuleDataTable";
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
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class NetTINsDataTable : global::System.Data.TypedTableBase<NetTINsRow> {
            
            private global::System.Data.DataColumn columnSerialNo;

            private global::System.Data.DataColumn columncTIN;

            private global::System.Data.DataColumn columnExpDT;

            private NetTINsRowChangeEventHandler netTINsRowChanging;

            private NetTINsRowChangeEventHandler netTINsRowChanged;

            private NetTINsRowChangeEventHandler netTINsRowDeleting;

            private NetTINsRowChangeEventHandler netTINsRowDeleted;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public NetTINsDataTable() {
                this.TableName = "NetTINs";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal NetTINsDataTable(global::System.Data.DataTable table) {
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
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected NetTINsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn SerialNoColumn {
                get {
                    return this.columnSerialNo;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn cTINColumn {
                get {
                    return this.columncTIN;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ExpDTColumn {
                get {
                    return this.columnExpDT;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public NetTINsRow this[int index] {
                get {
                    return ((NetTINsRow)(this.Rows[index]));
                }
            }
        }
    }
}
