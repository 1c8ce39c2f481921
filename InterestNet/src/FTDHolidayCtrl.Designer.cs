namespace InterestNet
{
partial class FTDHolidayCtrl
{
   /// <summary> 
   /// Required designer variable.
   /// </summary>
   private System.ComponentModel.IContainer components = null;

   /// <summary> 
   /// Clean up any resources being used.
   /// </summary>
   /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
   protected override void Dispose( bool disposing )
   {
      if( disposing && (components != null) )
      {
         components.Dispose();
      }
      base.Dispose( disposing );
   }

   #region Component Designer generated code

   /// <summary> 
   /// Required method for Designer support - do not modify 
   /// the contents of this method with the code editor.
   /// </summary>
   private void InitializeComponent()
   {
      this.pnlHolidays = new System.Windows.Forms.Panel();
      this.btnNoticeCancel = new System.Windows.Forms.Button();
      this.xMCHolidays = new Pabo.Calendar.XMonthCalendar();
      this.cmbYear = new System.Windows.Forms.ComboBox();
      this.cmbMonth = new System.Windows.Forms.ComboBox();
      this.cmbJurs = new System.Windows.Forms.ComboBox();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.sbMonths = new System.Windows.Forms.HScrollBar();
      this.sbYears = new System.Windows.Forms.HScrollBar();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.pnlHolidays.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlHolidays
      // 
      this.pnlHolidays.Controls.Add(this.btnNoticeCancel);
      this.pnlHolidays.Controls.Add(this.xMCHolidays);
      this.pnlHolidays.Controls.Add(this.cmbYear);
      this.pnlHolidays.Controls.Add(this.cmbMonth);
      this.pnlHolidays.Controls.Add(this.cmbJurs);
      this.pnlHolidays.Controls.Add(this.label7);
      this.pnlHolidays.Controls.Add(this.label6);
      this.pnlHolidays.Controls.Add(this.label5);
      this.pnlHolidays.Controls.Add(this.label4);
      this.pnlHolidays.Controls.Add(this.label3);
      this.pnlHolidays.Controls.Add(this.sbMonths);
      this.pnlHolidays.Controls.Add(this.sbYears);
      this.pnlHolidays.Controls.Add(this.label2);
      this.pnlHolidays.Controls.Add(this.label1);
      this.pnlHolidays.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlHolidays.Location = new System.Drawing.Point(0, 0);
      this.pnlHolidays.Name = "pnlHolidays";
      this.pnlHolidays.Size = new System.Drawing.Size(840, 417);
      this.pnlHolidays.TabIndex = 1;
      // 
      // btnNoticeCancel
      // 
      this.btnNoticeCancel.Image = global::InterestNet.Properties.Resources.buttonClose2;
      this.btnNoticeCancel.Location = new System.Drawing.Point(3, 3);
      this.btnNoticeCancel.Name = "btnNoticeCancel";
      this.btnNoticeCancel.Size = new System.Drawing.Size(26, 26);
      this.btnNoticeCancel.TabIndex = 37;
      this.btnNoticeCancel.UseVisualStyleBackColor = true;
      this.btnNoticeCancel.Click += new System.EventHandler(this.btnNoticeCancel_Click);
      // 
      // xMCHolidays
      // 
      this.xMCHolidays.ActiveMonth.Month = 7;
      this.xMCHolidays.ActiveMonth.Year = 2011;
      this.xMCHolidays.Culture = new System.Globalization.CultureInfo("en-US");
      this.xMCHolidays.Footer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.xMCHolidays.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.xMCHolidays.Header.TextColor = System.Drawing.Color.White;
      this.xMCHolidays.ImageList = null;
      this.xMCHolidays.Location = new System.Drawing.Point(208, 110);
      this.xMCHolidays.MaxDate = new System.DateTime(2021, 7, 15, 11, 29, 42, 692);
      this.xMCHolidays.MinDate = new System.DateTime(2001, 7, 15, 11, 29, 42, 692);
      this.xMCHolidays.Month.BackgroundImage = null;
      this.xMCHolidays.Month.DateFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.xMCHolidays.Month.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.xMCHolidays.Name = "xMCHolidays";
      this.xMCHolidays.SelectTrailingDates = false;
      this.xMCHolidays.ShowFooter = false;
      this.xMCHolidays.ShowHeader = false;
      this.xMCHolidays.ShowToday = false;
      this.xMCHolidays.ShowTrailingDates = false;
      this.xMCHolidays.Size = new System.Drawing.Size(333, 181);
      this.xMCHolidays.TabIndex = 13;
      this.xMCHolidays.Weekdays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.xMCHolidays.Weeknumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      // 
      // cmbYear
      // 
      this.cmbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbYear.FormattingEnabled = true;
      this.cmbYear.Location = new System.Drawing.Point(417, 64);
      this.cmbYear.Name = "cmbYear";
      this.cmbYear.Size = new System.Drawing.Size(67, 21);
      this.cmbYear.TabIndex = 12;
      this.cmbYear.SelectedIndexChanged += new System.EventHandler(this.cmbYear_SelectedIndexChanged);
      // 
      // cmbMonth
      // 
      this.cmbMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbMonth.FormattingEnabled = true;
      this.cmbMonth.Location = new System.Drawing.Point(281, 64);
      this.cmbMonth.Name = "cmbMonth";
      this.cmbMonth.Size = new System.Drawing.Size(79, 21);
      this.cmbMonth.TabIndex = 11;
      this.cmbMonth.SelectedIndexChanged += new System.EventHandler(this.cmbMonth_SelectedIndexChanged);
      // 
      // cmbJurs
      // 
      this.cmbJurs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbJurs.FormattingEnabled = true;
      this.cmbJurs.Location = new System.Drawing.Point(281, 27);
      this.cmbJurs.Name = "cmbJurs";
      this.cmbJurs.Size = new System.Drawing.Size(203, 21);
      this.cmbJurs.TabIndex = 10;
      this.cmbJurs.SelectedIndexChanged += new System.EventHandler(this.cmbJurs_SelectedIndexChanged);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(382, 67);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(29, 13);
      this.label7.TabIndex = 9;
      this.label7.Text = "Year";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(225, 67);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(37, 13);
      this.label6.TabIndex = 8;
      this.label6.Text = "Month";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(216, 30);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(59, 13);
      this.label5.TabIndex = 7;
      this.label5.Text = "Jurisdiction";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.Location = new System.Drawing.Point(414, 312);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(70, 13);
      this.label4.TabIndex = 6;
      this.label4.Text = "Scan Months";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(200, 312);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(62, 13);
      this.label3.TabIndex = 5;
      this.label3.Text = "Scan Years";
      // 
      // sbMonths
      // 
      this.sbMonths.LargeChange = 1;
      this.sbMonths.Location = new System.Drawing.Point(497, 310);
      this.sbMonths.Name = "sbMonths";
      this.sbMonths.Size = new System.Drawing.Size(44, 18);
      this.sbMonths.TabIndex = 4;
      this.sbMonths.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbMonths_Scroll);
      // 
      // sbYears
      // 
      this.sbYears.LargeChange = 1;
      this.sbYears.Location = new System.Drawing.Point(281, 310);
      this.sbYears.Name = "sbYears";
      this.sbYears.Size = new System.Drawing.Size(44, 18);
      this.sbYears.TabIndex = 3;
      this.sbYears.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbYears_Scroll);
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.label2.Location = new System.Drawing.Point(397, 348);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(270, 48);
      this.label2.TabIndex = 2;
      this.label2.Text = "NOTE:  Prior to 1993, all FTD related deposits were allowed 4 grace days rather th" +
          "an specific holidays.";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.label1.Location = new System.Drawing.Point(98, 348);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(270, 48);
      this.label1.TabIndex = 1;
      this.label1.Text = "State holidays are represented by a yellow background.  Federal holidays are show" +
          "n with a green background.";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // FTDHolidayCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlHolidays);
      this.Name = "FTDHolidayCtrl";
      this.Size = new System.Drawing.Size(840, 417);
      this.pnlHolidays.ResumeLayout(false);
      this.pnlHolidays.PerformLayout();
      this.ResumeLayout(false);

   }

   #endregion
   private System.Windows.Forms.Panel pnlHolidays;
   private System.Windows.Forms.Label label1;
   private System.Windows.Forms.Label label4;
   private System.Windows.Forms.Label label3;
   private System.Windows.Forms.HScrollBar sbMonths;
   private System.Windows.Forms.HScrollBar sbYears;
   private System.Windows.Forms.Label label2;
   private System.Windows.Forms.ComboBox cmbYear;
   private System.Windows.Forms.ComboBox cmbMonth;
   private System.Windows.Forms.ComboBox cmbJurs;
   private System.Windows.Forms.Label label7;
   private System.Windows.Forms.Label label6;
   private System.Windows.Forms.Label label5;
   private Pabo.Calendar.XMonthCalendar xMCHolidays;
   private System.Windows.Forms.Button btnNoticeCancel;

}
}
