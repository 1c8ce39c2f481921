/*
 * A bordered WinForms user control that shows four borderless, centred text boxes between bracket
 * labels and exposes their contents as four string properties. All four boxes share one key-press
 * filter and one preview-key handler, which refuse typed semicolons and turn Return into a Tab
 * press so focus steps to the next box. A change to any box's text, whether typed or assigned
 * through a property, runs that box's TextChanged handler, which raises the argument-less
 * textChanged event. The boxes exist only after InitializeComponent, so the constructor calls it
 * before wiring handlers or changing z-order.
 */
using System;


using System.Windows.Forms;

namespace IxdaRix
{
    /// <summary>
    /// Four fields limited to 1, 2, 1 and 6 characters, drawn as "( ) ( ) ( ) ( )".
    /// </summary>
    public class QUAMERAPrimaryIRCSubsec : System.Windows.Forms.UserControl
    {
        System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private TextBox textBox4;
        private Label lb1;
        private Label lb5;
        private Label lb4;
        private Label lb3;
        private Label lb2;
        /// <summary>
        /// The event carries no arguments, so subscribers must read Subsec1–Subsec4 to see which
        /// field changed.
        /// </summary>
        public delegate void TextChangedDlgt();
        /// <summary>
        /// Raised once per box whose text changes, so assigning different values to all four
        /// properties in turn raises it four times, and a subscriber may see a partly updated set
        /// after the first.
        /// </summary>
        public event TextChangedDlgt textChanged;

        public QUAMERAPrimaryIRCSubsec()
        {
            // Must come first: the boxes are created here, and the calls below would use null
            // fields otherwise.
            this.InitializeComponent();

            // Some bracket labels overlap the text boxes (lb2 spans x 12–29 over textBox1 and
            // textBox2) and were added to Controls first, which puts them on top. Raising the
            // boxes keeps them visible and clickable.
            this.textBox1.BringToFront();
            this.textBox2.BringToFront();
            this.textBox3.BringToFront();
            this.textBox4.BringToFront();
            // All four boxes share the same two key handlers, so a change to either handler
            // affects every field.
            this.textBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            this.textBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            this.textBox3.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            this.textBox4.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);

            this.textBox1.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
            this.textBox2.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
            this.textBox3.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
            this.textBox4.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
        }

        /// <summary>
        /// Setting Handled stops the character from reaching the box that raised the event; every
        /// other key, including Backspace, passes through.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only typed semicolons are refused. Text assigned through Subsec1–Subsec4 is not
            // filtered.
            if(e.KeyChar == ';')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Return is the only key acted on; SendKeys delivers the Tab to the active window, so
        /// focus moves as if the user had pressed Tab.
        /// </summary>
        private void textBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
                    if (e.KeyCode == Keys.Return)
                    {
                        // Focus follows TabIndex 0–3. From the fourth box, Tab leaves this control
                        // for the next one on the host.
                        SendKeys.Send("{TAB}");
                    }
        }

        /// <summary>
        /// Reads and writes textBox1 directly, with no trimming or validation; the getter returns
        /// the box's current text as it is.
        /// </summary>
        public string Subsec1
        {
            get
            {
                return this.textBox1.Text;
            }
            set
            {
                // MaxLength only limits typing, so longer values set here are kept whole.
                // Assigning a different value also raises textChanged.
                this.textBox1.Text = value;
            }
        }

        /// <summary>
        /// Same pattern as Subsec1 for the second box, whose typing limit is two characters.
        /// </summary>
        public string Subsec2
        {
            get
            {
                return this.textBox2.Text;
            }
            set
            {
                this.textBox2.Text = value;
            }
        }

        public string Subsec3
        {
            get
            {
                return this.textBox3.Text;
            }
            set
            {
                this.textBox3.Text = value;
            }
        }

        /// <summary>
        /// The fourth and widest box, with a typing limit of six characters; as with the others, a
        /// longer value set here is kept.
        /// </summary>
        public string Subsec4
        {
            get
            {
                return this.textBox4.Text;
            }
            set
            {
                this.textBox4.Text = value;
            }
        }

        /// <summary>
        /// Each of the four TextChanged handlers is attached in InitializeComponent and differs
        /// only in which box it serves; none passes on which box changed.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The event is null while nothing is subscribed.
            if (textChanged != null)
            {
                textChanged();
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            if (textChanged != null)
            {
                textChanged();
            }
        }

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            if (textChanged != null)
            {
                textChanged();
            }
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            if (textChanged != null)
            {
                textChanged();
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, meaning a call from Dispose()
            // rather than a finalizer, and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.textBox4 = new TextBox();
            this.lb1 = new Label();
            this.lb5 = new Label();
            this.lb4 = new Label();
            this.lb3 = new Label();
            this.lb2 = new Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(7, 3);
            this.textBox1.MaxLength = 1;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(8, 13);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(25, 3);
            this.textBox2.MaxLength = 2;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(12, 13);
            this.textBox2.TabIndex = 1;
            this.textBox2.TextAlign = HorizontalAlignment.Center;
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // textBox3
            // 
            this.textBox3.BorderStyle = BorderStyle.None;
            this.textBox3.Location = new System.Drawing.Point(49, 3);
            this.textBox3.MaxLength = 1;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(8, 13);
            this.textBox3.TabIndex = 2;
            this.textBox3.TextAlign = HorizontalAlignment.Center;
            this.textBox3.TextChanged += new System.EventHandler(this.textBox3_TextChanged);
            // 
            // textBox4
            // 
            this.textBox4.BorderStyle = BorderStyle.None;
            this.textBox4.Location = new System.Drawing.Point(71, 2);
            this.textBox4.MaxLength = 6;
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(37, 13);
            this.textBox4.TabIndex = 3;
            this.textBox4.TextAlign = HorizontalAlignment.Center;
            this.textBox4.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
            this.lb1.Location = new System.Drawing.Point(-1, 1);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(10, 17);
            this.lb1.TabIndex = 4;
            this.lb1.Text = "(";
            this.lb5.Location = new System.Drawing.Point(107, 1);
            this.lb5.Name = "lb5";
            this.lb5.Size = new System.Drawing.Size(10, 18);
            this.lb5.TabIndex = 8;
            this.lb5.Text = ")";
            this.lb4.Location = new System.Drawing.Point(57, 1);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(17, 15);
            this.lb4.TabIndex = 9;
            this.lb4.Text = ") (";
            this.lb3.Location = new System.Drawing.Point(35, 1);
            this.lb3.Name = "lb3";
            this.lb3.Size = new System.Drawing.Size(17, 17);
            this.lb3.TabIndex = 10;
            this.lb3.Text = ") (";
            this.lb2.Location = new System.Drawing.Point(12, 1);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(17, 17);
            this.lb2.TabIndex = 11;
            this.lb2.Text = ") (";
            // 
            // QUAMERAPrimaryIRCSubsec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(lb2);
            this.Controls.Add(lb3);
            this.Controls.Add(lb4);
            this.Controls.Add(lb5);
            this.Controls.Add(textBox4);
            this.Controls.Add(textBox3);
            this.Controls.Add(textBox2);
            this.Controls.Add(textBox1);
            this.Controls.Add(lb1);
            this.Name = "QUAMERAPrimaryIRCSubsec";
            this.Size = new System.Drawing.Size(115, 16);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
