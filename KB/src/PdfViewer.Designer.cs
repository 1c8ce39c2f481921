namespace KB
{
    partial class PdfViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lstSeeAlso;
        private System.Windows.Forms.Label lblSeeAlso;
        private System.Windows.Forms.Panel pnlView;
        private System.Windows.Forms.ToolStripLabel tsLblZoom;
        private System.Windows.Forms.ToolStripButton tsBtnZoomOut;
        private System.Windows.Forms.ToolStripTextBox tsTxtPercent;
        private System.Windows.Forms.ToolStripButton tsBtnZoomIn;
        private System.Windows.Forms.ToolStripButton tsBtn100Percent;
        private System.Windows.Forms.ToolStripButton tsBtnSizeWidth;
        private System.Windows.Forms.ToolStripButton tsBtnSizeHeight;
        private System.Windows.Forms.ToolStripSeparator tsSepOne;
        private System.Windows.Forms.ToolStripButton tsBtnPageFirst;
        private System.Windows.Forms.ToolStripButton tsBtnPagePrev;
        private System.Windows.Forms.ToolStripTextBox tsTxtPageNo;
        private System.Windows.Forms.ToolStripButton tsBtnPageNext;
        private System.Windows.Forms.ToolStripButton tsBtnPageLast;
        private System.Windows.Forms.ToolStripSeparator tsSepTwo;
        private System.Windows.Forms.ToolStripButton tsBtnPrint;
        protected O2S.Components.PDFView4NET.PDFDocument pdfDoc;
        protected System.Windows.Forms.ToolStrip toolStrip;
        protected O2S.Components.PDFView4NET.PDFPageView pdfPageView;
        private System.Windows.Forms.ToolStripLabel tsLblPageOf;
        private System.Windows.Forms.ToolStripTextBox tsTxtPageCount;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabPageContents;
        protected System.Windows.Forms.TreeView UlTree;
        private System.Windows.Forms.TabPage tabPageSearch;
        private System.Windows.Forms.Label lblResults;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.ListBox lstSearchResult;
        private System.Drawing.Printing.PrintDocument printDoc;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripButton tsbtnsearch;
        private System.Windows.Forms.ToolStripSeparator tsStep3;
        private System.Windows.Forms.ToolStripTextBox tsTextSch;
        private System.Windows.Forms.ToolStripButton tsbtnPrv;
        private System.Windows.Forms.ToolStripButton tsbtnNxt;
        private System.Windows.Forms.Timer timer1;



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfViewer));
            this.lstSeeAlso = new System.Windows.Forms.ListBox();
            this.lblSeeAlso = new System.Windows.Forms.Label();
            this.pnlView = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.tsSepTwo = new System.Windows.Forms.ToolStripSeparator();
            this.tsLblZoom = new System.Windows.Forms.ToolStripLabel();
            this.tsBtnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsTxtPercent = new System.Windows.Forms.ToolStripTextBox();
            this.tsBtnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsBtn100Percent = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSizeWidth = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSizeHeight = new System.Windows.Forms.ToolStripButton();
            this.tsSepOne = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnPageFirst = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPagePrev = new System.Windows.Forms.ToolStripButton();
            this.tsTxtPageNo = new System.Windows.Forms.ToolStripTextBox();
            this.tsLblPageOf = new System.Windows.Forms.ToolStripLabel();
            this.tsTxtPageCount = new System.Windows.Forms.ToolStripTextBox();
            this.tsBtnPageNext = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPageLast = new System.Windows.Forms.ToolStripButton();
            this.tsStep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnsearch = new System.Windows.Forms.ToolStripButton();
            this.tsTextSch = new System.Windows.Forms.ToolStripTextBox();
            this.tsbtnPrv = new System.Windows.Forms.ToolStripButton();
            this.tsbtnNxt = new System.Windows.Forms.ToolStripButton();
            this.pdfPageView = new O2S.Components.PDFView4NET.PDFPageView();
            this.pdfDoc = new O2S.Components.PDFView4NET.PDFDocument(this.components);
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabPageContents = new System.Windows.Forms.TabPage();
            this.UlTree = new System.Windows.Forms.TreeView();
            this.tabPageSearch = new System.Windows.Forms.TabPage();
            this.lblResults = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.lstSearchResult = new System.Windows.Forms.ListBox();
            this.printDoc = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlView.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabPageContents.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstSeeAlso
            // 
            this.lstSeeAlso.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstSeeAlso.FormattingEnabled = true;
            this.lstSeeAlso.Location = new System.Drawing.Point(0, 635);
            this.lstSeeAlso.Name = "lstSeeAlso";
            this.lstSeeAlso.Size = new System.Drawing.Size(777, 95);
            this.lstSeeAlso.TabIndex = 2;
            this.lstSeeAlso.Click += new System.EventHandler(this.lstSeeAlso_Click);
            // 
            // lblSeeAlso
            // 
            this.lblSeeAlso.AutoSize = true;
            this.lblSeeAlso.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSeeAlso.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeeAlso.Location = new System.Drawing.Point(0, 622);
            this.lblSeeAlso.Margin = new System.Windows.Forms.Padding(0);
            this.lblSeeAlso.Name = "lblSeeAlso";
            this.lblSeeAlso.Size = new System.Drawing.Size(57, 13);
            this.lblSeeAlso.TabIndex = 3;
            this.lblSeeAlso.Text = "See Also";
            // 
            // pnlView
            // 
            this.pnlView.Controls.Add(this.toolStrip);
            this.pnlView.Controls.Add(this.pdfPageView);
            this.pnlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlView.Location = new System.Drawing.Point(0, 0);
            this.pnlView.Name = "pnlView";
            this.pnlView.Padding = new System.Windows.Forms.Padding(0, 28, 0, 0);
            this.pnlView.Size = new System.Drawing.Size(777, 622);
            this.pnlView.TabIndex = 18;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnPrint,
            this.tsSepTwo,
            this.tsLblZoom,
            this.tsBtnZoomOut,
            this.tsTxtPercent,
            this.tsBtnZoomIn,
            this.tsBtn100Percent,
            this.tsBtnSizeWidth,
            this.tsBtnSizeHeight,
            this.tsSepOne,
            this.tsBtnPageFirst,
            this.tsBtnPagePrev,
            this.tsTxtPageNo,
            this.tsLblPageOf,
            this.tsTxtPageCount,
            this.tsBtnPageNext,
            this.tsBtnPageLast,
            this.tsStep3,
            this.tsbtnsearch,
            this.tsTextSch,
            this.tsbtnPrv,
            this.tsbtnNxt});
            this.toolStrip.Location = new System.Drawing.Point(3, 4);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip.Size = new System.Drawing.Size(458, 25);
            this.toolStrip.TabIndex = 18;
            this.toolStrip.Text = "toolStrip1";
            // 
            // tsBtnPrint
            // 
            this.tsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPrint.Image = global::KB.Properties.Resources.Print;
            this.tsBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPrint.Name = "tsBtnPrint";
            this.tsBtnPrint.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPrint.Text = "Print";
            this.tsBtnPrint.Click += new System.EventHandler(this.tsBtnPrint_Click);
            // 
            // tsSepTwo
            // 
            this.tsSepTwo.Name = "tsSepTwo";
            this.tsSepTwo.Size = new System.Drawing.Size(6, 25);
            // 
            // tsLblZoom
            // 
            this.tsLblZoom.Name = "tsLblZoom";
            this.tsLblZoom.Size = new System.Drawing.Size(42, 22);
            this.tsLblZoom.Text = "Zoom:";
            // 
            // tsBtnZoomOut
            // 
            this.tsBtnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnZoomOut.Image = global::KB.Properties.Resources.ZoomOut1;
            this.tsBtnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnZoomOut.Name = "tsBtnZoomOut";
            this.tsBtnZoomOut.Size = new System.Drawing.Size(23, 22);
            this.tsBtnZoomOut.Text = "-";
            this.tsBtnZoomOut.ToolTipText = "Zoom Out";
            this.tsBtnZoomOut.Click += new System.EventHandler(this.tsBtnZoomOut_Click);
            // 
            // tsTxtPercent
            // 
            this.tsTxtPercent.Name = "tsTxtPercent";
            this.tsTxtPercent.Size = new System.Drawing.Size(50, 25);
            this.tsTxtPercent.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tsTxtPercent.Leave += new System.EventHandler(this.tsTxtPercent_Leave);
            this.tsTxtPercent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tsTxtPercent_KeyPress);
            // 
            // tsBtnZoomIn
            // 
            this.tsBtnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnZoomIn.Image")));
            this.tsBtnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnZoomIn.Name = "tsBtnZoomIn";
            this.tsBtnZoomIn.Size = new System.Drawing.Size(23, 22);
            this.tsBtnZoomIn.Text = "toolStripButton1";
            this.tsBtnZoomIn.ToolTipText = "Zoom In";
            this.tsBtnZoomIn.Click += new System.EventHandler(this.tsBtnZoomIn_Click);
            // 
            // tsBtn100Percent
            // 
            this.tsBtn100Percent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtn100Percent.Image = global::KB.Properties.Resources.ZoomActualSize16;
            this.tsBtn100Percent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtn100Percent.Name = "tsBtn100Percent";
            this.tsBtn100Percent.Size = new System.Drawing.Size(23, 22);
            this.tsBtn100Percent.Text = "toolStripButton1";
            this.tsBtn100Percent.ToolTipText = "Actual Size";
            this.tsBtn100Percent.Click += new System.EventHandler(this.tsBtn100Percent_Click);
            // 
            // tsBtnSizeWidth
            // 
            this.tsBtnSizeWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnSizeWidth.Image = global::KB.Properties.Resources.ZoomFitWidth16;
            this.tsBtnSizeWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSizeWidth.Name = "tsBtnSizeWidth";
            this.tsBtnSizeWidth.Size = new System.Drawing.Size(23, 22);
            this.tsBtnSizeWidth.Text = "toolStripButton1";
            this.tsBtnSizeWidth.ToolTipText = "Fit Width";
            this.tsBtnSizeWidth.Click += new System.EventHandler(this.tsBtnSizeWidth_Click);
            // 
            // tsBtnSizeHeight
            // 
            this.tsBtnSizeHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnSizeHeight.Image = global::KB.Properties.Resources.ZoomFitHeight16;
            this.tsBtnSizeHeight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSizeHeight.Name = "tsBtnSizeHeight";
            this.tsBtnSizeHeight.Size = new System.Drawing.Size(23, 22);
            this.tsBtnSizeHeight.Text = "toolStripButton2";
            this.tsBtnSizeHeight.ToolTipText = "Fit Height";
            this.tsBtnSizeHeight.Click += new System.EventHandler(this.tsBtnSizeHeight_Click);
            // 
            // tsSepOne
            // 
            this.tsSepOne.Name = "tsSepOne";
            this.tsSepOne.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnPageFirst
            // 
            this.tsBtnPageFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPageFirst.Image = global::KB.Properties.Resources.PageFirst;
            this.tsBtnPageFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPageFirst.Name = "tsBtnPageFirst";
            this.tsBtnPageFirst.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPageFirst.Text = "toolStripButton1";
            this.tsBtnPageFirst.ToolTipText = "First Page";
            this.tsBtnPageFirst.Click += new System.EventHandler(this.tsBtnPageFirst_Click);
            // 
            // tsBtnPagePrev
            // 
            this.tsBtnPagePrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPagePrev.Image = global::KB.Properties.Resources.PagePrev;
            this.tsBtnPagePrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPagePrev.Name = "tsBtnPagePrev";
            this.tsBtnPagePrev.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPagePrev.Text = "toolStripButton2";
            this.tsBtnPagePrev.ToolTipText = "Previous Page";
            this.tsBtnPagePrev.Click += new System.EventHandler(this.tsBtnPagePrev_Click);
            // 
            // tsTxtPageNo
            // 
            this.tsTxtPageNo.Name = "tsTxtPageNo";
            this.tsTxtPageNo.Size = new System.Drawing.Size(30, 25);
            this.tsTxtPageNo.Leave += new System.EventHandler(this.tsTxtPageNo_Leave);
            this.tsTxtPageNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tsTxtPageNo_KeyPress);
            // 
            // tsLblPageOf
            // 
            this.tsLblPageOf.Name = "tsLblPageOf";
            this.tsLblPageOf.Size = new System.Drawing.Size(18, 22);
            this.tsLblPageOf.Text = "of";
            // 
            // tsTxtPageCount
            // 
            this.tsTxtPageCount.BackColor = System.Drawing.Color.White;
            this.tsTxtPageCount.Name = "tsTxtPageCount";
            this.tsTxtPageCount.ReadOnly = true;
            this.tsTxtPageCount.Size = new System.Drawing.Size(30, 25);
            // 
            // tsBtnPageNext
            // 
            this.tsBtnPageNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPageNext.Image = global::KB.Properties.Resources.PageNext;
            this.tsBtnPageNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPageNext.Name = "tsBtnPageNext";
            this.tsBtnPageNext.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPageNext.Text = "toolStripButton3";
            this.tsBtnPageNext.ToolTipText = "Next Page";
            this.tsBtnPageNext.Click += new System.EventHandler(this.tsBtnPageNext_Click);
            // 
            // tsBtnPageLast
            // 
            this.tsBtnPageLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPageLast.Image = global::KB.Properties.Resources.PageLast;
            this.tsBtnPageLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPageLast.Name = "tsBtnPageLast";
            this.tsBtnPageLast.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPageLast.Text = "toolStripButton4";
            this.tsBtnPageLast.ToolTipText = "Last Page";
            this.tsBtnPageLast.Click += new System.EventHandler(this.tsBtnPageLast_Click);
            // 
            // tsStep3
            // 
            this.tsStep3.Name = "tsStep3";
            this.tsStep3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnsearch
            // 
            this.tsbtnsearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnsearch.Image = global::KB.Properties.Resources.FindBinoculars;
            this.tsbtnsearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnsearch.Name = "tsbtnsearch";
            this.tsbtnsearch.Size = new System.Drawing.Size(23, 22);
            this.tsbtnsearch.Text = "Search Document";
            this.tsbtnsearch.Click += new System.EventHandler(this.tsbtnsearch_Click);
            // 
            // tsTextSch
            // 
            this.tsTextSch.Name = "tsTextSch";
            this.tsTextSch.Size = new System.Drawing.Size(100, 25);
            this.tsTextSch.Text = "Find";
            this.tsTextSch.ToolTipText = "Enter Search Text";
            this.tsTextSch.Visible = false;
            this.tsTextSch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tsTextSch_KeyUp);
            this.tsTextSch.TextChanged += new System.EventHandler(this.tsTextSch_TextChanged);
            // 
            // tsbtnPrv
            // 
            this.tsbtnPrv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnPrv.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnPrv.Image")));
            this.tsbtnPrv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPrv.Name = "tsbtnPrv";
            this.tsbtnPrv.Size = new System.Drawing.Size(23, 22);
            this.tsbtnPrv.Text = "toolStripButton1";
            this.tsbtnPrv.Visible = false;
            this.tsbtnPrv.Click += new System.EventHandler(this.tsbtnPrv_Click);
            // 
            // tsbtnNxt
            // 
            this.tsbtnNxt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnNxt.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnNxt.Image")));
            this.tsbtnNxt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnNxt.Name = "tsbtnNxt";
            this.tsbtnNxt.Size = new System.Drawing.Size(23, 22);
            this.tsbtnNxt.Text = "toolStripButton1";
            this.tsbtnNxt.ToolTipText = "Find Next";
            this.tsbtnNxt.Visible = false;
            this.tsbtnNxt.Click += new System.EventHandler(this.tsbtnNxt_Click);
            // 
            // pdfPageView
            // 
            this.pdfPageView.AutoScroll = true;
            this.pdfPageView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pdfPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfPageView.Document = this.pdfDoc;
            this.pdfPageView.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.pdfPageView.Location = new System.Drawing.Point(0, 28);
            this.pdfPageView.MouseWheelScrollDelta = 200;
            this.pdfPageView.Name = "pdfPageView";
            this.pdfPageView.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pdfPageView.PageDisplayLayout = O2S.Components.PDFView4NET.PDFPageDisplayLayout.OneColumn;
            this.pdfPageView.PageNumber = 0;
            this.pdfPageView.ScrollPosition = new System.Drawing.Point(0, 0);
            this.pdfPageView.Size = new System.Drawing.Size(777, 594);
            this.pdfPageView.TabIndex = 17;
            this.pdfPageView.WorkMode = O2S.Components.PDFView4NET.UserInteractiveWorkMode.Select;
            this.pdfPageView.PageNumberChanged += new System.EventHandler<System.EventArgs>(this.pdfPageView_PageNumberChanged);
            // 
            // pdfDoc
            // 
            this.pdfDoc.Metadata = null;
            this.pdfDoc.PageLayout = O2S.Components.PDFView4NET.PDFPageLayout.Unspecified;
            this.pdfDoc.PageMode = O2S.Components.PDFView4NET.PDFPageMode.Unspecified;
            this.pdfDoc.SerialNumber = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabPageContents);
            this.tabMain.Controls.Add(this.tabPageSearch);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(227, 730);
            this.tabMain.TabIndex = 19;
            // 
            // tabPageContents
            // 
            this.tabPageContents.Controls.Add(this.UlTree);
            this.tabPageContents.Location = new System.Drawing.Point(4, 22);
            this.tabPageContents.Name = "tabPageContents";
            this.tabPageContents.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageContents.Size = new System.Drawing.Size(219, 704);
            this.tabPageContents.TabIndex = 0;
            this.tabPageContents.Text = "Contents";
            this.tabPageContents.UseVisualStyleBackColor = true;
            // 
            // UlTree
            // 
            this.UlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UlTree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.UlTree.Location = new System.Drawing.Point(3, 3);
            this.UlTree.Name = "UlTree";
            this.UlTree.Size = new System.Drawing.Size(213, 698);
            this.UlTree.TabIndex = 1;
            this.UlTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.UlTree_NodeMouseClick);
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Controls.Add(this.lblResults);
            this.tabPageSearch.Controls.Add(this.btnSearch);
            this.tabPageSearch.Controls.Add(this.txtSearch);
            this.tabPageSearch.Controls.Add(this.lblSearch);
            this.tabPageSearch.Controls.Add(this.lstSearchResult);
            this.tabPageSearch.Location = new System.Drawing.Point(4, 22);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSearch.Size = new System.Drawing.Size(219, 704);
            this.tabPageSearch.TabIndex = 1;
            this.tabPageSearch.Text = "Search";
            this.tabPageSearch.UseVisualStyleBackColor = true;
            // 
            // lblResults
            // 
            this.lblResults.AutoSize = true;
            this.lblResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResults.Location = new System.Drawing.Point(7, 98);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(93, 13);
            this.lblResults.TabIndex = 4;
            this.lblResults.Text = "Search Results";
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSearch.Location = new System.Drawing.Point(148, 61);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(56, 20);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(7, 35);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(197, 20);
            this.txtSearch.TabIndex = 2;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearch.Location = new System.Drawing.Point(7, 18);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(110, 13);
            this.lblSearch.TabIndex = 1;
            this.lblSearch.Text = "Enter Search Text";
            // 
            // lstSearchResult
            // 
            this.lstSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lstSearchResult.FormattingEnabled = true;
            this.lstSearchResult.Location = new System.Drawing.Point(7, 115);
            this.lstSearchResult.Name = "lstSearchResult";
            this.lstSearchResult.Size = new System.Drawing.Size(197, 628);
            this.lstSearchResult.TabIndex = 0;
            this.lstSearchResult.Click += new System.EventHandler(this.lstSearchResult_Click);
            // 
            // printDoc
            // 
            this.printDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDoc_BeginPrint);
            this.printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDoc_PrintPage);
            this.printDoc.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDoc_QueryPageSettings);
            // 
            // printPreviewDialog
            // 
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Document = this.printDoc;
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabMain);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlView);
            this.splitContainer1.Panel2.Controls.Add(this.lblSeeAlso);
            this.splitContainer1.Panel2.Controls.Add(this.lstSeeAlso);
            this.splitContainer1.Size = new System.Drawing.Size(1008, 730);
            this.splitContainer1.SplitterDistance = 227;
            this.splitContainer1.TabIndex = 20;
            // 
            // PdfViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 730);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(525, 240);
            this.Name = "PdfViewer";
            this.Text = "QUAMERA Help/Knowledge Base";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PdfViewer_FormClosed);
            this.Load += new System.EventHandler(this.PdfViewer_Load);
            this.pnlView.ResumeLayout(false);
            this.pnlView.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tabPageContents.ResumeLayout(false);
            this.tabPageSearch.ResumeLayout(false);
            this.tabPageSearch.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
