namespace InterestNet
{
    partial class DayCounterUtilityCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNumdays = new System.Windows.Forms.TextBox();
            this.pnlDayType = new System.Windows.Forms.Panel();
            this.rdBuz = new System.Windows.Forms.RadioButton();
            this.rdCal = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.pnlctrl = new System.Windows.Forms.Panel();
            this.txtEnddate = new IxdaRix.BorderColorTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mtstartdate = new IxdaRix.DMIDateBox();
            this.pnlDayType.SuspendLayout();
            this.pnlctrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(302, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Date";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(281, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "# of Days (+/-)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(296, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Result Date";
            // 
            // txtNumdays
            // 
            this.txtNumdays.Location = new System.Drawing.Point(366, 51);
            this.txtNumdays.MaxLength = 5;
            this.txtNumdays.Name = "txtNumdays";
            this.txtNumdays.Size = new System.Drawing.Size(80, 20);
            this.txtNumdays.TabIndex = 4;
            this.txtNumdays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNumdays.Enter += new System.EventHandler(this.txtNumdays_Enter);
            // 
            // pnlDayType
            // 
            this.pnlDayType.Controls.Add(this.rdBuz);
            this.pnlDayType.Controls.Add(this.rdCal);
            this.pnlDayType.Location = new System.Drawing.Point(47, 13);
            this.pnlDayType.Name = "pnlDayType";
            this.pnlDayType.Size = new System.Drawing.Size(204, 27);
            this.pnlDayType.TabIndex = 9;
            // 
            // rdBuz
            // 
            this.rdBuz.AutoSize = true;
            this.rdBuz.Location = new System.Drawing.Point(103, 4);
            this.rdBuz.Name = "rdBuz";
            this.rdBuz.Size = new System.Drawing.Size(94, 17);
            this.rdBuz.TabIndex = 1;
            this.rdBuz.Text = "Business Days";
            this.rdBuz.UseVisualStyleBackColor = true;
            this.rdBuz.CheckedChanged += new System.EventHandler(this.rdBuz_CheckedChanged);
            // 
            // rdCal
            // 
            this.rdCal.AutoSize = true;
            this.rdCal.Location = new System.Drawing.Point(3, 4);
            this.rdCal.Name = "rdCal";
            this.rdCal.Size = new System.Drawing.Size(94, 17);
            this.rdCal.TabIndex = 0;
            this.rdCal.Text = "Calendar Days";
            this.rdCal.UseVisualStyleBackColor = true;
            this.rdCal.CheckedChanged += new System.EventHandler(this.rdCal_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(19, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.TabStop = false;
            this.button1.Text = "Process";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.button1_KeyUp);
            this.button1.Leave += new System.EventHandler(this.button1_Leave);
            // 
            // pnlctrl
            // 
            this.pnlctrl.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pnlctrl.Controls.Add(this.button1);
            this.pnlctrl.Controls.Add(this.label3);
            this.pnlctrl.Controls.Add(this.txtEnddate);
            this.pnlctrl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlctrl.Location = new System.Drawing.Point(0, 100);
            this.pnlctrl.Name = "pnlctrl";
            this.pnlctrl.Size = new System.Drawing.Size(466, 40);
            this.pnlctrl.TabIndex = 9;
            // 
            // txtEnddate
            // 
            this.txtEnddate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtEnddate.btBackColor = System.Drawing.Color.White;
            this.txtEnddate.btForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEnddate.Location = new System.Drawing.Point(366, 10);
            this.txtEnddate.Name = "txtEnddate";
            this.txtEnddate.ReadOnly = true;
            this.txtEnddate.Size = new System.Drawing.Size(80, 20);
            this.txtEnddate.TabIndex = 5;
            this.txtEnddate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtEnddate.Enter += new System.EventHandler(this.txtEnddate_Enter);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(47, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(194, 43);
            this.label4.TabIndex = 10;
            this.label4.Text = "When calculating business days, this utility uses the Federal Statute for Holidays" +
    ".";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mtstartdate
            // 
            this.mtstartdate.BeepOnError = false;
            this.mtstartdate.DmiBlankDateAllowed = true;
            this.mtstartdate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.mtstartdate.HidePromptOnLeave = false;
            this.mtstartdate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.mtstartdate.IRSDate = true;
            this.mtstartdate.Location = new System.Drawing.Point(366, 17);
            this.mtstartdate.Mask = "00/00/0000";
            this.mtstartdate.MaxLength = 10;
            this.mtstartdate.Name = "mtstartdate";
            this.mtstartdate.PeriodValue = false;
            this.mtstartdate.PromptChar = ' ';
            this.mtstartdate.Size = new System.Drawing.Size(80, 20);
            this.mtstartdate.TabIndex = 3;
            this.mtstartdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtstartdate.ValidatingType = typeof(System.DateTime);
            this.mtstartdate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.mtstartdate_DmiInvalidDate);
            this.mtstartdate.Enter += new System.EventHandler(this.mtstartdate_Enter);
            // 
            // DayCounterUtilityCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pnlctrl);
            this.Controls.Add(this.pnlDayType);
            this.Controls.Add(this.txtNumdays);
            this.Controls.Add(this.mtstartdate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximumSize = new System.Drawing.Size(466, 140);
            this.Name = "DayCounterUtilityCtrl";
            this.Size = new System.Drawing.Size(466, 140);
            this.pnlDayType.ResumeLayout(false);
            this.pnlDayType.PerformLayout();
            this.pnlctrl.ResumeLayout(false);
            this.pnlctrl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private IxdaRix.DMIDateBox mtstartdate;
        private System.Windows.Forms.TextBox txtNumdays;
        private IxdaRix.BorderColorTextBox txtEnddate;
        private System.Windows.Forms.Panel pnlDayType;
        private System.Windows.Forms.RadioButton rdCal;
        private System.Windows.Forms.RadioButton rdBuz;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel pnlctrl;
        private System.Windows.Forms.Label label4;
    }
}
