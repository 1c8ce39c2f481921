using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;

namespace SolWin.Reports
{
    /// <summary>
    /// Summary description for QUAMERA_Summary_01.
    /// </summary>
    public class QUAMERA_Summary_01 : ReportClass
    {
        public QUAMERA_Summary_01() { }

        /// <summary>
        /// Setters are empty, so assignments to the resource names or NewGenerator are ignored.
        /// </summary>
        public override string ResourceName
        {
            get => "QUAMERA Summary_01.rpt";
            set { }
        }
        public override bool NewGenerator
        {
            get => true;
            set { }
        }

        /// <summary>
        /// Must match the embedded resource name exactly, including the space in the file name, or
        /// the layout will not load.
        /// </summary>
        public override string FullResourceName
        {
            get => "SolWin.Reports.QUAMERA Summary_01.rpt";
            set { }
        }

        ///<summary>
        ///<para>This is the Section1 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 => this.ReportDefinition.Sections[0];

        ///<summary>
        ///<para>This is the ReportHeaderSection3 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection3 => this.ReportDefinition.Sections[1];

        ///<summary>
        ///<para>This is the ReportHeaderSection4 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection4 => this.ReportDefinition.Sections[2];

        ///<summary>
        ///<para>This is the Section2 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 => this.ReportDefinition.Sections[3];

        ///<summary>
        ///<para>This is the GroupHeaderSection1 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 => this.ReportDefinition.Sections[4];

        ///<summary>
        ///<para>This is the GroupHeaderSection2 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2 => this.ReportDefinition.Sections[5];

        ///<summary>
        ///<para>This is the GroupHeaderSection4 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4 => this.ReportDefinition.Sections[6];

        ///<summary>
        ///<para>This is the GroupHeaderSection3 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3 => this.ReportDefinition.Sections[7];

        ///<summary>
        ///<para>This is the GroupHeaderSection5 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection5 => this.ReportDefinition.Sections[8];

        ///<summary>
        ///<para>This is the GroupHeaderSection6 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection6 => this.ReportDefinition.Sections[9];

        ///<summary>
        ///<para>This is the Section3 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 => this.ReportDefinition.Sections[10];

        ///<summary>
        ///<para>This is the DetailSection1 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection1 => this.ReportDefinition.Sections[11];

        ///<summary>
        ///<para>This is the DetailSection3 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection3 => this.ReportDefinition.Sections[12];

        ///<summary>
        ///<para>This is the DetailSection2 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection2 => this.ReportDefinition.Sections[13];

        ///<summary>
        ///<para>This is the GroupFooterSection6 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection6 => this.ReportDefinition.Sections[14];

        ///<summary>
        ///<para>This is the GroupFooterSection5 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection5 => this.ReportDefinition.Sections[15];

        ///<summary>
        ///<para>This is the GroupFooterSection3 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3 => this.ReportDefinition.Sections[16];

        ///<summary>
        ///<para>This is the GroupFooterSection4 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4 => this.ReportDefinition.Sections[17];

        ///<summary>
        ///<para>This is the GroupFooterSection2 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 => this.ReportDefinition.Sections[18];

        ///<summary>
        ///<para>This is the GroupFooterSection1 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 => this.ReportDefinition.Sections[19];

        ///<summary>
        ///<para>This is the Section4 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 => this.ReportDefinition.Sections[20];

        ///<summary>
        ///<para>This is the Section5 definition.</para>
        ///<para>Section of the report. Use this object to access the report section and its methods.</para></summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 => this.ReportDefinition.Sections[21];
    }
}
