/*
 * Builds a fixed-layout "Trace Configuration" form: six check boxes for zero line, curve, positive
 * fill, negative fill, trace reverse and normalize by trace, four buttons beside them, an
 * amplifier text box that starts as "1.0", and OK and Cancel buttons. The check boxes are public,
 * so the code that creates the dialog sets and reads them directly. The amplifier text box and the
 * buttons are private. textBox8 is borderless on the control colour and serves as the amplifier's
 * label.
 */
using System; 
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CalteBex;


namespace CalteBex  
{
    /// Summary description for TraceConfDlg.
    internal class TraceConfDlg : System.Windows.Forms.Form
    {
        public System.Windows.Forms.CheckBox checkBoxZeroLine;
        public System.Windows.Forms.CheckBox checkBoxCurve;
        public System.Windows.Forms.CheckBox checkBoxPosFill;
        public System.Windows.Forms.CheckBox checkBoxNegFill;
        public System.Windows.Forms.CheckBox checkBoxReverse;
        public System.Windows.Forms.CheckBox checkBoxNormalize;
        private System.Windows.Forms.Button btnCurve;
        private System.Windows.Forms.Button btnZero;
        private System.Windows.Forms.Button btnNegative;
        private System.Windows.Forms.Button btnPositive;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox txtAmplifier;
        private System.Windows.Forms.TextBox textBox8;

        /// Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            // True when called from Dispose() rather than from the finalizer, so only then are the
            // designer components released before the base form cleans up.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

     

        /// Function for Design.
        private void InitializeComponent()
        {
            this.checkBoxZeroLine = new System.Windows.Forms.CheckBox();
            this.checkBoxCurve = new System.Windows.Forms.CheckBox();
            this.checkBoxPosFill = new System.Windows.Forms.CheckBox();
            this.checkBoxNegFill = new System.Windows.Forms.CheckBox();
            this.checkBoxReverse = new System.Windows.Forms.CheckBox();
            this.checkBoxNormalize = new System.Windows.Forms.CheckBox();
            this.btnCurve = new System.Windows.Forms.Button();
            this.btnZero = new System.Windows.Forms.Button();
            this.btnNegative = new System.Windows.Forms.Button();
            this.btnPositive = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.txtAmplifier = new System.Windows.Forms.TextBox();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // checkBoxZeroLine
            // 
            this.checkBoxZeroLine.Location = new System.Drawing.Point(12, 23);
            this.checkBoxZeroLine.Name = "checkBoxZeroLine";
            this.checkBoxZeroLine.Size = new System.Drawing.Size(71, 17);
            this.checkBoxZeroLine.TabIndex = 1;
            this.checkBoxZeroLine.Text = "Zero Line";
            // 
            // checkBoxCurve
            // 
            this.checkBoxCurve.Location = new System.Drawing.Point(12, 49);
            this.checkBoxCurve.Name = "checkBoxCurve";
            this.checkBoxCurve.Size = new System.Drawing.Size(54, 17);
            this.checkBoxCurve.TabIndex = 2;
            this.checkBoxCurve.Text = "Curve";
            // 
            // checkBoxPosFill
            // 
            this.checkBoxPosFill.Location = new System.Drawing.Point(12, 75);
            this.checkBoxPosFill.Name = "checkBoxPosFill";
            this.checkBoxPosFill.Size = new System.Drawing.Size(78, 17);
            this.checkBoxPosFill.TabIndex = 3;
            this.checkBoxPosFill.Text = "Positive Fill";
            // 
            // checkBoxNegFill
            // 
            this.checkBoxNegFill.Location = new System.Drawing.Point(12, 101);
            this.checkBoxNegFill.Name = "checkBoxNegFill";
            this.checkBoxNegFill.Size = new System.Drawing.Size(84, 17);
            this.checkBoxNegFill.TabIndex = 4;
            this.checkBoxNegFill.Text = "Negative Fill";
            // 
            // checkBoxReverse
            // 
            this.checkBoxReverse.Location = new System.Drawing.Point(199, 75);
            this.checkBoxReverse.Name = "checkBoxReverse";
            this.checkBoxReverse.Size = new System.Drawing.Size(97, 17);
            this.checkBoxReverse.TabIndex = 5;
            this.checkBoxReverse.Text = "Trace Reverse";
            // 
            // checkBoxNormalize
            // 
            this.checkBoxNormalize.Location = new System.Drawing.Point(199, 101);
            this.checkBoxNormalize.Name = "checkBoxNormalize";
            this.checkBoxNormalize.Size = new System.Drawing.Size(113, 17);
            this.checkBoxNormalize.TabIndex = 6;
            this.checkBoxNormalize.Text = "Normalize by trace";
            // 
            // btnCurve
            // 
            this.btnCurve.Location = new System.Drawing.Point(102, 45);
            this.btnCurve.Name = "btnCurve";
            this.btnCurve.Size = new System.Drawing.Size(75, 23);
            this.btnCurve.TabIndex = 64;
            this.btnCurve.Text = "Curve";
            // 
            // btnZero
            // 
            this.btnZero.Location = new System.Drawing.Point(102, 19);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(75, 23);
            this.btnZero.TabIndex = 63;
            this.btnZero.Text = "Zero";
            // 
            // btnNegative
            // 
            this.btnNegative.Location = new System.Drawing.Point(102, 97);
            this.btnNegative.Name = "btnNegative";
            this.btnNegative.Size = new System.Drawing.Size(75, 23);
            this.btnNegative.TabIndex = 66;
            this.btnNegative.Text = "Negative";
            // 
            // btnPositive
            // 
            this.btnPositive.Location = new System.Drawing.Point(102, 71);
            this.btnPositive.Name = "btnPositive";
            this.btnPositive.Size = new System.Drawing.Size(75, 23);
            this.btnPositive.TabIndex = 65;
            this.btnPositive.Text = "Positive";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(172, 145);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 68;
            this.button3.Text = "Cancel";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(68, 145);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 67;
            this.button4.Text = "OK";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // txtAmplifier
            // 
            this.txtAmplifier.Location = new System.Drawing.Point(199, 35);
            this.txtAmplifier.Name = "txtAmplifier";
            this.txtAmplifier.Size = new System.Drawing.Size(81, 20);
            this.txtAmplifier.TabIndex = 70;
            this.txtAmplifier.Text = "1.0";
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.SystemColors.Control;
            this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox8.Location = new System.Drawing.Point(199, 16);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(48, 13);
            this.textBox8.TabIndex = 69;
            this.textBox8.Text = "Amplifier";
            // 
            // TraceConfDlg
            // 
            this.ClientSize = new System.Drawing.Size(314, 174);
            this.Controls.Add(this.txtAmplifier);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.btnNegative);
            this.Controls.Add(this.btnPositive);
            this.Controls.Add(this.btnCurve);
            this.Controls.Add(this.btnZero);
            this.Controls.Add(this.checkBoxNormalize);
            this.Controls.Add(this.checkBoxReverse);
            this.Controls.Add(this.checkBoxNegFill);
            this.Controls.Add(this.checkBoxPosFill);
            this.Controls.Add(this.checkBoxCurve);
            this.Controls.Add(this.checkBoxZeroLine);
            this.Name = "TraceConfDlg";
            this.Text = "Trace Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stays null unless the designer adds non-visual components, which is why Dispose checks
        /// it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because the public check boxes that callers read are
        /// null until it creates them.
        /// </summary>
        public TraceConfDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
        }
    }
}
