/*
 * A data-entry form for a new curve with no logic of its own. The caller reads the public controls
 * after OK. The two outer radio buttons sit on the form and exclude each other, while Sample and
 * XY form a separate pair inside the group box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalteBex
{
	/// <summary>
	/// A curve made from a function of x, of picked curves, or of picked points.
	/// </summary>
	internal class FuncXDlg : System.Windows.Forms.Form
	{
		public System.Windows.Forms.RadioButton radioBtnFuncX;
		public System.Windows.Forms.RadioButton radioBtnPick;
		public System.Windows.Forms.RadioButton radioBtnSample;
		public System.Windows.Forms.RadioButton radioBtnXY;
		public System.Windows.Forms.TextBox txtFuncX;
		public System.Windows.Forms.TextBox txtName;
		public System.Windows.Forms.TextBox txtInterval;
		public System.Windows.Forms.TextBox txtStart;
		public System.Windows.Forms.TextBox txtEnd;
		public System.Windows.Forms.ComboBox comboBoxName;
		public System.Windows.Forms.CheckBox chkBoxCurve;
		private System.Windows.Forms.GroupBox groupBoxPick;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public FuncXDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.radioBtnFuncX = new System.Windows.Forms.RadioButton();
			this.txtFuncX = new System.Windows.Forms.TextBox();
			this.chkBoxCurve = new System.Windows.Forms.CheckBox();
			this.comboBoxName = new System.Windows.Forms.ComboBox();
			this.radioBtnPick = new System.Windows.Forms.RadioButton();
			this.groupBoxPick = new System.Windows.Forms.GroupBox();
			this.radioBtnSample = new System.Windows.Forms.RadioButton();
			this.radioBtnXY = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtStart = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtEnd = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtInterval = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBoxPick.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioBtnFuncX
			// 
			this.radioBtnFuncX.Checked = true;
			this.radioBtnFuncX.Location = new System.Drawing.Point(12, 12);
			this.radioBtnFuncX.Name = "radioBtnFuncX";
			this.radioBtnFuncX.Size = new System.Drawing.Size(80, 20);
			this.radioBtnFuncX.Text = "f(x) =";
			// 
			// txtFuncX
			// 
			this.txtFuncX.Location = new System.Drawing.Point(100, 12);
			this.txtFuncX.Name = "txtFuncX";
			this.txtFuncX.Size = new System.Drawing.Size(200, 20);
			// 
			// chkBoxCurve
			// 
			this.chkBoxCurve.Location = new System.Drawing.Point(100, 40);
			this.chkBoxCurve.Name = "chkBoxCurve";
			this.chkBoxCurve.Size = new System.Drawing.Size(90, 20);
			this.chkBoxCurve.Text = "of curves";
			// 
			// comboBoxName
			// 
			this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxName.Location = new System.Drawing.Point(195, 40);
			this.comboBoxName.Name = "comboBoxName";
			this.comboBoxName.Size = new System.Drawing.Size(105, 21);
			// 
			// radioBtnPick
			// 
			this.radioBtnPick.Location = new System.Drawing.Point(12, 72);
			this.radioBtnPick.Name = "radioBtnPick";
			this.radioBtnPick.Size = new System.Drawing.Size(80, 20);
			this.radioBtnPick.Text = "Pick";
			// 
			// groupBoxPick
			// 
			this.groupBoxPick.Controls.Add(this.radioBtnSample);
			this.groupBoxPick.Controls.Add(this.radioBtnXY);
			this.groupBoxPick.Location = new System.Drawing.Point(100, 64);
			this.groupBoxPick.Name = "groupBoxPick";
			this.groupBoxPick.Size = new System.Drawing.Size(200, 40);
			// 
			// radioBtnSample
			// 
			this.radioBtnSample.Checked = true;
			this.radioBtnSample.Location = new System.Drawing.Point(10, 14);
			this.radioBtnSample.Name = "radioBtnSample";
			this.radioBtnSample.Size = new System.Drawing.Size(80, 20);
			this.radioBtnSample.Text = "Sample";
			// 
			// radioBtnXY
			// 
			this.radioBtnXY.Location = new System.Drawing.Point(100, 14);
			this.radioBtnXY.Name = "radioBtnXY";
			this.radioBtnXY.Size = new System.Drawing.Size(80, 20);
			this.radioBtnXY.Text = "XY";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 115);
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(100, 112);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 20);
			this.txtName.Text = "New Curve";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 145);
			this.label2.Size = new System.Drawing.Size(80, 20);
			this.label2.Text = "Start";
			// 
			// txtStart
			// 
			this.txtStart.Location = new System.Drawing.Point(100, 142);
			this.txtStart.Name = "txtStart";
			this.txtStart.Size = new System.Drawing.Size(200, 20);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 175);
			this.label3.Size = new System.Drawing.Size(80, 20);
			this.label3.Text = "End";
			// 
			// txtEnd
			// 
			this.txtEnd.Location = new System.Drawing.Point(100, 172);
			this.txtEnd.Name = "txtEnd";
			this.txtEnd.Size = new System.Drawing.Size(200, 20);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 205);
			this.label4.Size = new System.Drawing.Size(80, 20);
			this.label4.Text = "Interval";
			// 
			// txtInterval
			// 
			this.txtInterval.Location = new System.Drawing.Point(100, 202);
			this.txtInterval.Name = "txtInterval";
			this.txtInterval.Size = new System.Drawing.Size(200, 20);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(80, 240);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(170, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			// 
			// FuncXDlg
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(315, 275);
			this.Controls.Add(this.radioBtnFuncX);
			this.Controls.Add(this.txtFuncX);
			this.Controls.Add(this.chkBoxCurve);
			this.Controls.Add(this.comboBoxName);
			this.Controls.Add(this.radioBtnPick);
			this.Controls.Add(this.groupBoxPick);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtStart);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtEnd);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtInterval);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "FuncXDlg";
			this.Text = "Function";
			this.groupBoxPick.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Nothing is parsed or checked here, so any text, including empty start, end or interval,
		/// reaches the caller.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
