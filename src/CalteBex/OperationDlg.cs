/*
 * Collects four function texts in public text boxes for the caller to read. OK closes with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalteBex
{
	/// <summary>
	/// Functions of x, y, x and y, y and x, asked in function mode.
	/// </summary>
	internal class OperationDlg : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox txtFuncX;
		public System.Windows.Forms.TextBox txtFuncY;
		public System.Windows.Forms.TextBox txtFuncXY;
		public System.Windows.Forms.TextBox txtFuncYX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public OperationDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFuncX = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFuncY = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtFuncXY = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtFuncYX = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.Text = "f(x) =";
			// 
			// txtFuncX
			// 
			this.txtFuncX.Location = new System.Drawing.Point(80, 12);
			this.txtFuncX.Name = "txtFuncX";
			this.txtFuncX.Size = new System.Drawing.Size(200, 20);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 45);
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Text = "f(y) =";
			// 
			// txtFuncY
			// 
			this.txtFuncY.Location = new System.Drawing.Point(80, 42);
			this.txtFuncY.Name = "txtFuncY";
			this.txtFuncY.Size = new System.Drawing.Size(200, 20);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 75);
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.Text = "f(x,y) =";
			// 
			// txtFuncXY
			// 
			this.txtFuncXY.Location = new System.Drawing.Point(80, 72);
			this.txtFuncXY.Name = "txtFuncXY";
			this.txtFuncXY.Size = new System.Drawing.Size(200, 20);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 105);
			this.label4.Size = new System.Drawing.Size(60, 20);
			this.label4.Text = "f(y,x) =";
			// 
			// txtFuncYX
			// 
			this.txtFuncYX.Location = new System.Drawing.Point(80, 102);
			this.txtFuncYX.Name = "txtFuncYX";
			this.txtFuncYX.Size = new System.Drawing.Size(200, 20);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(70, 140);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(160, 140);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			// 
			// OperationDlg
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(295, 175);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFuncX);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtFuncY);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtFuncXY);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtFuncYX);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "OperationDlg";
			this.Text = "Operation";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The texts are not checked, and an empty box is returned as it is.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
