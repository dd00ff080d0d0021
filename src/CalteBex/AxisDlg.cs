/*
 * Modal form for editing one chart axis: its label, scaling, tick layout, range, grid line style,
 * width and color, and font. A caller fills the public controls and m_ fields, then shows the
 * form. AxisDlg_Load copies the stored colors and tick placement into the controls. The color
 * buttons and font dialog write straight to their fields as the user picks. btnOK_Click checks
 * every number box and the range, stores the tick placement, and sets DialogResult.OK only when
 * all checks pass.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CalteBex
{
    internal class AxisDlg : System.Windows.Forms.Form
    {
        public System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.TextBox textBox6;
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.CheckBox checkBoxAutoScale;
        public System.Windows.Forms.CheckBox checkBoxRevDir;
        private System.Windows.Forms.GroupBox groupBoxSymbol;
        public System.Windows.Forms.RadioButton radioBtnLog;
        public System.Windows.Forms.RadioButton radioBtnLinear;
        private System.Windows.Forms.GroupBox groupBoxTick;
        public System.Windows.Forms.TextBox txtTickInterval;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox9;
        public System.Windows.Forms.TextBox txtTickAngle;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.TextBox txtMax;
        public System.Windows.Forms.TextBox txtMin;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.TextBox txtMajorWidth;
        private System.Windows.Forms.TextBox txt3;
        private System.Windows.Forms.TextBox textBox2;
        public System.Windows.Forms.ComboBox comboMajorStyle;
        public ColorButton.ColorButton btnMajorColor;
        private System.Windows.Forms.TextBox textBox10;
        public System.Windows.Forms.CheckBox checkBoxMajorGrid;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.CheckBox checkBoxMinorGrid;
        public ColorButton.ColorButton btnMinorColor;
        private System.Windows.Forms.TextBox textBox3;
        public System.Windows.Forms.TextBox txtMinorWidth;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.TextBox textBox11;
        public System.Windows.Forms.ComboBox comboMinorStyle;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioBtnRight;
        private System.Windows.Forms.RadioButton radioBtnCross;
        private System.Windows.Forms.RadioButton radioBtnLeft;
        public System.Windows.Forms.CheckBox checkBoxEndOnBigTick;
        private System.Windows.Forms.Button btnFont;
        public System.Windows.Forms.TextBox txtSmallTick;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Starting grid colors that AxisDlg_Load copies into the color buttons; a caller can
        /// assign its own before showing the form.
        /// </summary>
        public Color m_nMajorColor = Color.Gray;
        public Color m_nMinorColor = Color.LightGray;
        /// <summary>
        /// Set only when the user accepts the font dialog; until then m_nFont keeps whatever the
        /// caller gave it, which may be null.
        /// </summary>
        public Color m_nFontColor;
        public Font m_nFont;
        /// <summary>
        /// Tick placement code; btnOK_Click writes 0 for Left, 1 for Right and 2 for Cross.
        /// </summary>
        public long m_nTick;
        
		/// <summary>
		/// Win32 MessageBeep, sounded before each validation failure in btnOK_Click.
		/// </summary>
		[DllImport("User32.dll", EntryPoint="MessageBeep")]
		private static extern bool MessageBeep(uint beepType);

        public AxisDlg()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if( disposing )
                if (components != null)
                {
                    components.Dispose();
                }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.checkBoxAutoScale = new System.Windows.Forms.CheckBox();
            this.checkBoxRevDir = new System.Windows.Forms.CheckBox();
            this.groupBoxSymbol = new System.Windows.Forms.GroupBox();
            this.radioBtnLog = new System.Windows.Forms.RadioButton();
            this.radioBtnLinear = new System.Windows.Forms.RadioButton();
            this.groupBoxTick = new System.Windows.Forms.GroupBox();
            this.txtTickAngle = new System.Windows.Forms.TextBox();
            this.txtTickInterval = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtMax = new System.Windows.Forms.TextBox();
            this.txtMin = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxMajorGrid = new System.Windows.Forms.CheckBox();
            this.btnMajorColor = new ColorButton.ColorButton();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.txtMajorWidth = new System.Windows.Forms.TextBox();
            this.txt3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.comboMajorStyle = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxMinorGrid = new System.Windows.Forms.CheckBox();
            this.btnMinorColor = new ColorButton.ColorButton();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.txtMinorWidth = new System.Windows.Forms.TextBox();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.textBox11 = new System.Windows.Forms.TextBox();
            this.comboMinorStyle = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioBtnRight = new System.Windows.Forms.RadioButton();
            this.radioBtnCross = new System.Windows.Forms.RadioButton();
            this.radioBtnLeft = new System.Windows.Forms.RadioButton();
            this.checkBoxEndOnBigTick = new System.Windows.Forms.CheckBox();
            this.btnFont = new System.Windows.Forms.Button();
            this.txtSmallTick = new System.Windows.Forms.TextBox();
            this.textBox13 = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBoxSymbol.SuspendLayout();
            this.groupBoxTick.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new System.Drawing.Point(43, 12);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(209, 20);
            this.txtLabel.TabIndex = 48;
            // 
            // textBox6
            // 
            this.textBox6.BackColor = System.Drawing.SystemColors.Control;
            this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox6.Location = new System.Drawing.Point(11, 15);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(35, 13);
            this.textBox6.TabIndex = 47;
            this.textBox6.Text = "Label";
            // 
            // checkBoxAutoScale
            // 
            this.checkBoxAutoScale.Location = new System.Drawing.Point(11, 48);
            this.checkBoxAutoScale.Name = "checkBoxAutoScale";
            this.checkBoxAutoScale.Size = new System.Drawing.Size(78, 17);
            this.checkBoxAutoScale.TabIndex = 49;
            this.checkBoxAutoScale.Text = "Auto Scale";
            // 
            // checkBoxRevDir
            // 
            this.checkBoxRevDir.Location = new System.Drawing.Point(141, 48);
            this.checkBoxRevDir.Name = "checkBoxRevDir";
            this.checkBoxRevDir.Size = new System.Drawing.Size(111, 17);
            this.checkBoxRevDir.TabIndex = 50;
            this.checkBoxRevDir.Text = "Reverse Direction";
            // 
            // groupBoxSymbol
            // 
            this.groupBoxSymbol.Controls.Add(this.radioBtnLog);
            this.groupBoxSymbol.Controls.Add(this.radioBtnLinear);
            this.groupBoxSymbol.Location = new System.Drawing.Point(12, 80);
            this.groupBoxSymbol.Name = "groupBoxSymbol";
            this.groupBoxSymbol.Size = new System.Drawing.Size(240, 48);
            this.groupBoxSymbol.TabIndex = 51;
            this.groupBoxSymbol.TabStop = false;
            this.groupBoxSymbol.Text = "ScaleType";
            // 
            // radioBtnLog
            // 
            this.radioBtnLog.Location = new System.Drawing.Point(149, 19);
            this.radioBtnLog.Name = "radioBtnLog";
            this.radioBtnLog.Size = new System.Drawing.Size(43, 17);
            this.radioBtnLog.TabIndex = 27;
            this.radioBtnLog.TabStop = true;
            this.radioBtnLog.Text = "Log";
            // 
            // radioBtnLinear
            // 
            this.radioBtnLinear.Location = new System.Drawing.Point(31, 19);
            this.radioBtnLinear.Name = "radioBtnLinear";
            this.radioBtnLinear.Size = new System.Drawing.Size(54, 17);
            this.radioBtnLinear.TabIndex = 26;
            this.radioBtnLinear.TabStop = true;
            this.radioBtnLinear.Text = "Linear";
            // 
            // groupBoxTick
            // 
            this.groupBoxTick.Controls.Add(this.txtTickAngle);
            this.groupBoxTick.Controls.Add(this.txtTickInterval);
            this.groupBoxTick.Controls.Add(this.textBox1);
            this.groupBoxTick.Controls.Add(this.textBox9);
            this.groupBoxTick.Location = new System.Drawing.Point(12, 146);
            this.groupBoxTick.Name = "groupBoxTick";
            this.groupBoxTick.Size = new System.Drawing.Size(240, 48);
            this.groupBoxTick.TabIndex = 52;
            this.groupBoxTick.TabStop = false;
            this.groupBoxTick.Text = "Big Tick";
            // 
            // txtTickAngle
            // 
            this.txtTickAngle.Location = new System.Drawing.Point(196, 16);
            this.txtTickAngle.Name = "txtTickAngle";
            this.txtTickAngle.Size = new System.Drawing.Size(38, 20);
            this.txtTickAngle.TabIndex = 42;
            // 
            // txtTickInterval
            // 
            this.txtTickInterval.Location = new System.Drawing.Point(46, 16);
            this.txtTickInterval.Name = "txtTickInterval";
            this.txtTickInterval.Size = new System.Drawing.Size(58, 20);
            this.txtTickInterval.TabIndex = 41;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(6, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(43, 13);
            this.textBox1.TabIndex = 22;
            this.textBox1.Text = "Interval";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // textBox9
            // 
            this.textBox9.BackColor = System.Drawing.SystemColors.Control;
            this.textBox9.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox9.Location = new System.Drawing.Point(110, 19);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new System.Drawing.Size(90, 13);
            this.textBox9.TabIndex = 29;
            this.textBox9.Text = "String Angle (deg)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtMax);
            this.groupBox1.Controls.Add(this.txtMin);
            this.groupBox1.Controls.Add(this.textBox4);
            this.groupBox1.Controls.Add(this.textBox5);
            this.groupBox1.Location = new System.Drawing.Point(12, 214);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 48);
            this.groupBox1.TabIndex = 53;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Axis Range";
            // 
            // txtMax
            // 
            this.txtMax.Location = new System.Drawing.Point(176, 16);
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new System.Drawing.Size(58, 20);
            this.txtMax.TabIndex = 42;
            this.txtMax.TextChanged += new System.EventHandler(this.txtMax_TextChanged);
            // 
            // txtMin
            // 
            this.txtMin.Location = new System.Drawing.Point(46, 16);
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new System.Drawing.Size(58, 20);
            this.txtMin.TabIndex = 41;
            this.txtMin.TextChanged += new System.EventHandler(this.txtMin_TextChanged);
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Control;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox4.Location = new System.Drawing.Point(6, 19);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(28, 13);
            this.textBox4.TabIndex = 22;
            this.textBox4.Text = "Min";
            this.textBox4.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
            // 
            // textBox5
            // 
            this.textBox5.BackColor = System.Drawing.SystemColors.Control;
            this.textBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox5.Location = new System.Drawing.Point(134, 19);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(36, 13);
            this.textBox5.TabIndex = 29;
            this.textBox5.Text = "Max";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxMajorGrid);
            this.groupBox2.Controls.Add(this.btnMajorColor);
            this.groupBox2.Controls.Add(this.textBox10);
            this.groupBox2.Controls.Add(this.txtMajorWidth);
            this.groupBox2.Controls.Add(this.txt3);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.comboMajorStyle);
            this.groupBox2.Location = new System.Drawing.Point(277, 15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(247, 83);
            this.groupBox2.TabIndex = 54;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Major Grid Line";
            // 
            // checkBoxMajorGrid
            // 
            this.checkBoxMajorGrid.Location = new System.Drawing.Point(9, 21);
            this.checkBoxMajorGrid.Name = "checkBoxMajorGrid";
            this.checkBoxMajorGrid.Size = new System.Drawing.Size(40, 17);
            this.checkBoxMajorGrid.TabIndex = 47;
            this.checkBoxMajorGrid.Text = "On";
            // 
            // btnMajorColor
            // 
            this.btnMajorColor.Automatic = "Automatic";
            this.btnMajorColor.Color = System.Drawing.Color.Transparent;
            this.btnMajorColor.Location = new System.Drawing.Point(191, 51);
            this.btnMajorColor.MoreColors = "More Colors...";
            this.btnMajorColor.Name = "btnMajorColor";
            this.btnMajorColor.Size = new System.Drawing.Size(50, 23);
            this.btnMajorColor.TabIndex = 46;
            this.btnMajorColor.Changed += new System.EventHandler(this.btnMajorColor_Change);
            // 
            // textBox10
            // 
            this.textBox10.BackColor = System.Drawing.SystemColors.Control;
            this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox10.Location = new System.Drawing.Point(138, 56);
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new System.Drawing.Size(37, 13);
            this.textBox10.TabIndex = 45;
            this.textBox10.Text = "Color";
            // 
            // txtMajorWidth
            // 
            this.txtMajorWidth.Location = new System.Drawing.Point(48, 54);
            this.txtMajorWidth.Name = "txtMajorWidth";
            this.txtMajorWidth.Size = new System.Drawing.Size(58, 20);
            this.txtMajorWidth.TabIndex = 44;
            // 
            // txt3
            // 
            this.txt3.BackColor = System.Drawing.SystemColors.Control;
            this.txt3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt3.Location = new System.Drawing.Point(6, 57);
            this.txt3.Name = "txt3";
            this.txt3.Size = new System.Drawing.Size(36, 13);
            this.txt3.TabIndex = 43;
            this.txt3.Text = "Width";
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Control;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(78, 22);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(34, 13);
            this.textBox2.TabIndex = 22;
            this.textBox2.Text = "Style";
            // 
            // comboMajorStyle
            // 
            this.comboMajorStyle.Items.AddRange(new object[] {
            "Solid",
            "Dash",
            "Dot",
            "DashDot",
            "DashDotDot"});
            this.comboMajorStyle.Location = new System.Drawing.Point(118, 19);
            this.comboMajorStyle.Name = "comboMajorStyle";
            this.comboMajorStyle.Size = new System.Drawing.Size(121, 21);
            this.comboMajorStyle.TabIndex = 30;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxMinorGrid);
            this.groupBox3.Controls.Add(this.btnMinorColor);
            this.groupBox3.Controls.Add(this.textBox3);
            this.groupBox3.Controls.Add(this.txtMinorWidth);
            this.groupBox3.Controls.Add(this.textBox8);
            this.groupBox3.Controls.Add(this.textBox11);
            this.groupBox3.Controls.Add(this.comboMinorStyle);
            this.groupBox3.Location = new System.Drawing.Point(277, 111);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(247, 83);
            this.groupBox3.TabIndex = 55;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Minor Grid Line";
            // 
            // checkBoxMinorGrid
            // 
            this.checkBoxMinorGrid.Location = new System.Drawing.Point(9, 21);
            this.checkBoxMinorGrid.Name = "checkBoxMinorGrid";
            this.checkBoxMinorGrid.Size = new System.Drawing.Size(40, 17);
            this.checkBoxMinorGrid.TabIndex = 47;
            this.checkBoxMinorGrid.Text = "On";
            // 
            // btnMinorColor
            // 
            this.btnMinorColor.Automatic = "Automatic";
            this.btnMinorColor.Color = System.Drawing.Color.Transparent;
            this.btnMinorColor.Location = new System.Drawing.Point(191, 51);
            this.btnMinorColor.MoreColors = "More Colors...";
            this.btnMinorColor.Name = "btnMinorColor";
            this.btnMinorColor.Size = new System.Drawing.Size(50, 23);
            this.btnMinorColor.TabIndex = 46;
            this.btnMinorColor.Changed += new System.EventHandler(this.btnMinorColor_Change);
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.Control;
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox3.Location = new System.Drawing.Point(138, 56);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(37, 13);
            this.textBox3.TabIndex = 45;
            this.textBox3.Text = "Color";
            // 
            // txtMinorWidth
            // 
            this.txtMinorWidth.Location = new System.Drawing.Point(48, 54);
            this.txtMinorWidth.Name = "txtMinorWidth";
            this.txtMinorWidth.Size = new System.Drawing.Size(58, 20);
            this.txtMinorWidth.TabIndex = 44;
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.SystemColors.Control;
            this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox8.Location = new System.Drawing.Point(6, 57);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(36, 13);
            this.textBox8.TabIndex = 43;
            this.textBox8.Text = "Width";
            // 
            // textBox11
            // 
            this.textBox11.BackColor = System.Drawing.SystemColors.Control;
            this.textBox11.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox11.Location = new System.Drawing.Point(78, 22);
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new System.Drawing.Size(34, 13);
            this.textBox11.TabIndex = 22;
            this.textBox11.Text = "Style";
            // 
            // comboMinorStyle
            // 
            this.comboMinorStyle.Items.AddRange(new object[] {
            "Solid",
            "Dash",
            "Dot",
            "DashDot",
            "DashDotDot"});
            this.comboMinorStyle.Location = new System.Drawing.Point(118, 19);
            this.comboMinorStyle.Name = "comboMinorStyle";
            this.comboMinorStyle.Size = new System.Drawing.Size(121, 21);
            this.comboMinorStyle.TabIndex = 30;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioBtnRight);
            this.groupBox4.Controls.Add(this.radioBtnCross);
            this.groupBox4.Controls.Add(this.radioBtnLeft);
            this.groupBox4.Location = new System.Drawing.Point(277, 214);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(247, 48);
            this.groupBox4.TabIndex = 56;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Tick Type";
            // 
            // radioBtnRight
            // 
            this.radioBtnRight.Location = new System.Drawing.Point(93, 16);
            this.radioBtnRight.Name = "radioBtnRight";
            this.radioBtnRight.Size = new System.Drawing.Size(50, 17);
            this.radioBtnRight.TabIndex = 27;
            this.radioBtnRight.TabStop = true;
            this.radioBtnRight.Text = "Right";
            // 
            // radioBtnCross
            // 
            this.radioBtnCross.Location = new System.Drawing.Point(174, 16);
            this.radioBtnCross.Name = "radioBtnCross";
            this.radioBtnCross.Size = new System.Drawing.Size(51, 17);
            this.radioBtnCross.TabIndex = 29;
            this.radioBtnCross.TabStop = true;
            this.radioBtnCross.Text = "Cross";
            // 
            // radioBtnLeft
            // 
            this.radioBtnLeft.Location = new System.Drawing.Point(22, 16);
            this.radioBtnLeft.Name = "radioBtnLeft";
            this.radioBtnLeft.Size = new System.Drawing.Size(43, 17);
            this.radioBtnLeft.TabIndex = 26;
            this.radioBtnLeft.TabStop = true;
            this.radioBtnLeft.Text = "Left";
            // 
            // checkBoxEndOnBigTick
            // 
            this.checkBoxEndOnBigTick.Location = new System.Drawing.Point(122, 283);
            this.checkBoxEndOnBigTick.Name = "checkBoxEndOnBigTick";
            this.checkBoxEndOnBigTick.Size = new System.Drawing.Size(124, 17);
            this.checkBoxEndOnBigTick.TabIndex = 57;
            this.checkBoxEndOnBigTick.Text = "Axis End on Big Tick";
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(14, 279);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(75, 23);
            this.btnFont.TabIndex = 58;
            this.btnFont.Text = "Font";
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // txtSmallTick
            // 
            this.txtSmallTick.Location = new System.Drawing.Point(444, 281);
            this.txtSmallTick.Name = "txtSmallTick";
            this.txtSmallTick.Size = new System.Drawing.Size(72, 20);
            this.txtSmallTick.TabIndex = 60;
            // 
            // textBox13
            // 
            this.textBox13.BackColor = System.Drawing.SystemColors.Control;
            this.textBox13.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox13.Location = new System.Drawing.Point(277, 284);
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new System.Drawing.Size(161, 13);
            this.textBox13.TabIndex = 59;
            this.textBox13.Text = "# of small ticks between big ticks";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(285, 319);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(178, 319);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 61;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AxisDlg
            // 
            this.ClientSize = new System.Drawing.Size(538, 351);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtSmallTick);
            this.Controls.Add(this.textBox13);
            this.Controls.Add(this.checkBoxEndOnBigTick);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTick);
            this.Controls.Add(this.groupBoxSymbol);
            this.Controls.Add(this.checkBoxRevDir);
            this.Controls.Add(this.checkBoxAutoScale);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.textBox6);
            this.Name = "AxisDlg";
            this.Text = "Axis Property";
            this.Load += new System.EventHandler(this.AxisDlg_Load);
            this.groupBoxSymbol.ResumeLayout(false);
            this.groupBoxSymbol.PerformLayout();
            this.groupBoxTick.ResumeLayout(false);
            this.groupBoxTick.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
        
        }

        private void textBox4_TextChanged(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Every number box must parse, or the method stops before anything is stored. The checks
        /// use ||, so parsing ends at the first box that fails. Both width boxes parse into nWidth
        /// only to prove they hold numbers.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Double nMin, nMax;
            Single nIncrement, nWidth;
            Int32 nSmallTick;
            Int64 nAngle;
            if (!Double.TryParse(txtMin.Text, out nMin) || !Double.TryParse(txtMax.Text, out nMax) || !Single.TryParse(txtTickInterval.Text, out nIncrement)
              || !Int32.TryParse(txtSmallTick.Text, out nSmallTick) || !Int64.TryParse(txtTickAngle.Text, out nAngle)
              || !Single.TryParse(txtMajorWidth.Text, out nWidth) || !Single.TryParse(txtMinorWidth.Text, out nWidth))
            {
              MessageBeep(0);
              MessageBox.Show("Please enter a number in each number box!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            Invalidate();	
            
            // Determines whether and how axis ticks appear
            if (radioBtnLeft.Checked)
              m_nTick = 0;
            else if (radioBtnRight.Checked)
              m_nTick = 1;
            else if (radioBtnCross.Checked)
              m_nTick = 2;
            
            // Min must be strictly below max, so equal values are rejected too.
            if (nMax <= nMin) 
            {   
              MessageBeep(0);
              MessageBox.Show("Wrong data range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            else if (radioBtnLinear.Checked) 
            {
              // A zero interval would divide by zero below, so it is rejected with a beep and no
              // message.
              if (nIncrement == 0) 
              {   
                MessageBeep(0);
                return;
              }
              
              // Truncating count: min 0, max 10, interval 3 gives 3. A negative interval gives a
              // negative count and is rejected, as is any count over 10000.
              long nNumOfTicks = (long)((nMax - nMin)/nIncrement);
              if (nNumOfTicks < 0 || nNumOfTicks > 10000) 
              {   
                MessageBeep(0);
                MessageBox.Show("Too many ticks to display!", "Error", MessageBoxButtons.OK);
                return;				
              }			
            }
            else if (nMin <= 0) 
            {
              MessageBeep(0);
              MessageBox.Show("Zero or negative numbers are not allowed!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }		
            // Reached only after every check passes, so callers can rely on DialogResult.OK
            // meaning valid input.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Stored at once, not on OK, so the field holds the last color the user picked.
        /// </summary>
        private void btnMajorColor_Change(object sender, System.EventArgs e)
        {
            m_nMajorColor = btnMajorColor.Color;
        }

        private void btnMinorColor_Change(object sender, System.EventArgs e)
        {
            m_nMinorColor = btnMinorColor.Color;
        }

        private void btnFont_Click(object sender, System.EventArgs e)
        {
              // The dialog starts with the current font color but not the current font. Any result
              // other than Cancel is taken as acceptance.
              FontDialog  dlg = new FontDialog();
              dlg.ShowColor = true;
              dlg.AllowScriptChange = true;
              dlg.Color = m_nFontColor;
              if  (dlg.ShowDialog() != DialogResult.Cancel) 
              {
                 m_nFont = dlg.Font ;
                 m_nFontColor  =  dlg.Color;
              }				
              dlg.Dispose();
        }

        /// <summary>
        /// Runs before the form appears, so the caller's field values must be set by then.
        /// </summary>
        private void AxisDlg_Load(object sender, System.EventArgs e)
        {
            btnMajorColor.Color = m_nMajorColor;
            btnMinorColor.Color = m_nMinorColor;		
            
            // Determines whether and how axis ticks appear
            switch((BYTickFlags)(int)m_nTick)
            {
              case BYTickFlags.BYTickLeft :
                radioBtnLeft.Checked = true;
                break;
              case BYTickFlags.BYTickRight :
                radioBtnRight.Checked = true;
                break;
              case BYTickFlags.BYTickCross :
                radioBtnCross.Checked = true;
                break;
            }				
        }

        /// <summary>
        /// DialogResult is not set to OK here, so a caller testing for OK treats this as no change.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();		
        }

        /// <summary>
        /// Typing a minimum means the user wants a fixed range, so auto scale is turned off. This
        /// also fires when code sets Text, so a caller should fill the range boxes before checking
        /// auto scale.
        /// </summary>
        private void txtMin_TextChanged(object sender, System.EventArgs e)
        {
            checkBoxAutoScale.Checked = false;
        }

        /// <summary>
        /// Same as txtMin_TextChanged for the maximum box.
        /// </summary>
        private void txtMax_TextChanged(object sender, System.EventArgs e)
        {
            checkBoxAutoScale.Checked = false;
        }
    }
}
