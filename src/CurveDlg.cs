/*
 * Dialog that edits one curve's display settings. CurveDlg_Load copies line style, color, symbol,
 * point size, axis choice, name and line width from m_pCurve into the controls. btnOK_Click checks
 * the two numeric fields, writes the values back, marks the curve Dirty and closes with
 * DialogResult.OK. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CalteBex
{
	internal class CurveDlg : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox txtLabel;
		private System.Windows.Forms.TextBox textBox6;
		public System.Windows.Forms.TextBox txtLegend;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox5;
		public System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.TextBox textBox7;
		public System.Windows.Forms.ComboBox comboSymbol;
		public System.Windows.Forms.TextBox txtSymbolSize;
		private System.Windows.Forms.TextBox textBox9;
		public ColorButton.ColorButton btnColor;
		private System.Windows.Forms.TextBox textBox10;
		private System.Windows.Forms.GroupBox groupBoxAxis;
		private System.Windows.Forms.RadioButton radioBtnSec;
		private System.Windows.Forms.RadioButton radioBtnPri;
		private System.Windows.Forms.GroupBox groupBoxSymbol;
		private System.Windows.Forms.TrackBar trackBarTrans;
		private System.Windows.Forms.TextBox txtTrans;
		private System.Windows.Forms.TextBox textBox12;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.RichTextBox richTxtInfo;
		public System.Windows.Forms.TextBox txtLineWidth;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.VScrollBar vScrollBar1;

		/// <summary>
		/// Must be set before the form loads, because Load and OK both cast its Property to
		/// CCurveProperty.
		/// </summary>
		public CPointSet m_pCurve;

		private int lineType;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components=null;
		public CurveDlg()
		{
			InitializeComponent();
		}		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtLabel = new System.Windows.Forms.TextBox();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.txtLegend = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.comboType = new System.Windows.Forms.ComboBox();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.comboSymbol = new System.Windows.Forms.ComboBox();
			this.txtSymbolSize = new System.Windows.Forms.TextBox();
			this.textBox9 = new System.Windows.Forms.TextBox();
			this.textBox10 = new System.Windows.Forms.TextBox();
			this.groupBoxAxis = new System.Windows.Forms.GroupBox();
			this.radioBtnSec = new System.Windows.Forms.RadioButton();
			this.radioBtnPri = new System.Windows.Forms.RadioButton();
			this.groupBoxSymbol = new System.Windows.Forms.GroupBox();
			this.trackBarTrans = new System.Windows.Forms.TrackBar();
			this.txtTrans = new System.Windows.Forms.TextBox();
			this.textBox12 = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.richTxtInfo = new System.Windows.Forms.RichTextBox();
			this.txtLineWidth = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.btnColor = new ColorButton.ColorButton();
			this.groupBoxAxis.SuspendLayout();
			this.groupBoxSymbol.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarTrans)).BeginInit();
			this.SuspendLayout();
			// 
			// txtLabel
			// 
			this.txtLabel.Location = new System.Drawing.Point(50, 12);
			this.txtLabel.Name = "txtLabel";
			this.txtLabel.Size = new System.Drawing.Size(112, 20);
			this.txtLabel.TabIndex = 48;
			// 
			// textBox6
			// 
			this.textBox6.BackColor = System.Drawing.SystemColors.Control;
			this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox6.Location = new System.Drawing.Point(12, 15);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(31, 13);
			this.textBox6.TabIndex = 47;
			this.textBox6.Text = "Name";
			// 
			// txtLegend
			// 
			this.txtLegend.Location = new System.Drawing.Point(277, 12);
			this.txtLegend.Name = "txtLegend";
			this.txtLegend.Size = new System.Drawing.Size(112, 20);
			this.txtLegend.TabIndex = 50;
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.SystemColors.Control;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Location = new System.Drawing.Point(197, 15);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(74, 13);
			this.textBox2.TabIndex = 49;
			this.textBox2.Text = "Legend Name";
			// 
			// textBox5
			// 
			this.textBox5.BackColor = System.Drawing.SystemColors.Control;
			this.textBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox5.Location = new System.Drawing.Point(12, 53);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(31, 13);
			this.textBox5.TabIndex = 53;
			this.textBox5.Text = "Style";
			// 
			// comboType
			// 
			this.comboType.Items.AddRange(new object[] {
														   "Solid",
														   "Dash",
														   "Dot",
														   "DashDot",
														   "DashDotDot",
														   "Null",
														   "Area fill to HAxis",
														   "Area fill to Zero"});
			this.comboType.Location = new System.Drawing.Point(50, 50);
			this.comboType.Name = "comboType";
			this.comboType.Size = new System.Drawing.Size(112, 21);
			this.comboType.TabIndex = 54;
			// 
			// textBox7
			// 
			this.textBox7.BackColor = System.Drawing.SystemColors.Control;
			this.textBox7.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox7.Location = new System.Drawing.Point(5, 91);
			this.textBox7.Name = "textBox7";
			this.textBox7.Size = new System.Drawing.Size(38, 13);
			this.textBox7.TabIndex = 55;
			this.textBox7.Text = "Symbol";
			// 
			// comboSymbol
			// 
			this.comboSymbol.Items.AddRange(new object[] {
															 "CIRCLE",
															 "FILLEDCIRCLE",
															 "SQUARE",
															 "FILLEDSQUARE",
															 "TRIANGLE",
															 "FILLEDTRIANGLE",
															 "PLUS",
															 "CROSS ",
															 "DIAMOND ",
															 "FILLEDDIAMOND",
															 "NONE",
															 "LINE"});
			this.comboSymbol.Location = new System.Drawing.Point(50, 88);
			this.comboSymbol.Name = "comboSymbol";
			this.comboSymbol.Size = new System.Drawing.Size(112, 21);
			this.comboSymbol.TabIndex = 56;
			// 
			// txtSymbolSize
			// 
			this.txtSymbolSize.Location = new System.Drawing.Point(74, 125);
			this.txtSymbolSize.Name = "txtSymbolSize";
			this.txtSymbolSize.Size = new System.Drawing.Size(112, 20);
			this.txtSymbolSize.TabIndex = 58;
			// 
			// textBox9
			// 
			this.textBox9.BackColor = System.Drawing.SystemColors.Control;
			this.textBox9.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox9.Location = new System.Drawing.Point(8, 128);
			this.textBox9.Name = "textBox9";
			this.textBox9.Size = new System.Drawing.Size(60, 13);
			this.textBox9.TabIndex = 57;
			this.textBox9.Text = "Symbol size";
			// 
			// textBox10
			// 
			this.textBox10.BackColor = System.Drawing.SystemColors.Control;
			this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox10.Location = new System.Drawing.Point(88, 165);
			this.textBox10.Name = "textBox10";
			this.textBox10.Size = new System.Drawing.Size(37, 13);
			this.textBox10.TabIndex = 59;
			this.textBox10.Text = "Color";
			// 
			// groupBoxAxis
			// 
			this.groupBoxAxis.Controls.Add(this.radioBtnSec);
			this.groupBoxAxis.Controls.Add(this.radioBtnPri);
			this.groupBoxAxis.Location = new System.Drawing.Point(12, 199);
			this.groupBoxAxis.Name = "groupBoxAxis";
			this.groupBoxAxis.Size = new System.Drawing.Size(179, 51);
			this.groupBoxAxis.TabIndex = 61;
			this.groupBoxAxis.TabStop = false;
			this.groupBoxAxis.Text = "Axis";
			// 
			// radioBtnSec
			// 
			this.radioBtnSec.Location = new System.Drawing.Point(87, 17);
			this.radioBtnSec.Name = "radioBtnSec";
			this.radioBtnSec.Size = new System.Drawing.Size(76, 17);
			this.radioBtnSec.TabIndex = 29;
			this.radioBtnSec.TabStop = true;
			this.radioBtnSec.Text = "Secondary";
			// 
			// radioBtnPri
			// 
			this.radioBtnPri.Location = new System.Drawing.Point(16, 17);
			this.radioBtnPri.Name = "radioBtnPri";
			this.radioBtnPri.Size = new System.Drawing.Size(59, 17);
			this.radioBtnPri.TabIndex = 28;
			this.radioBtnPri.TabStop = true;
			this.radioBtnPri.Text = "Primary";
			// 
			// groupBoxSymbol
			// 
			this.groupBoxSymbol.Controls.Add(this.trackBarTrans);
			this.groupBoxSymbol.Controls.Add(this.txtTrans);
			this.groupBoxSymbol.Controls.Add(this.textBox12);
			this.groupBoxSymbol.Location = new System.Drawing.Point(12, 269);
			this.groupBoxSymbol.Name = "groupBoxSymbol";
			this.groupBoxSymbol.Size = new System.Drawing.Size(377, 70);
			this.groupBoxSymbol.TabIndex = 62;
			this.groupBoxSymbol.TabStop = false;
			this.groupBoxSymbol.Text = "Area Fill";
			// 
			// trackBarTrans
			// 
			this.trackBarTrans.Location = new System.Drawing.Point(213, 19);
			this.trackBarTrans.Name = "trackBarTrans";
			this.trackBarTrans.Size = new System.Drawing.Size(158, 45);
			this.trackBarTrans.TabIndex = 42;
			// 
			// txtTrans
			// 
			this.txtTrans.Location = new System.Drawing.Point(84, 30);
			this.txtTrans.Name = "txtTrans";
			this.txtTrans.Size = new System.Drawing.Size(90, 20);
			this.txtTrans.TabIndex = 41;
			// 
			// textBox12
			// 
			this.textBox12.BackColor = System.Drawing.SystemColors.Control;
			this.textBox12.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox12.Location = new System.Drawing.Point(6, 33);
			this.textBox12.Name = "textBox12";
			this.textBox12.Size = new System.Drawing.Size(72, 13);
			this.textBox12.TabIndex = 29;
			this.textBox12.Text = "Transparency";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(218, 356);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 64;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(111, 356);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 63;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// richTxtInfo
			// 
			this.richTxtInfo.BackColor = System.Drawing.SystemColors.Control;
			this.richTxtInfo.Location = new System.Drawing.Point(206, 88);
			this.richTxtInfo.Name = "richTxtInfo";
			this.richTxtInfo.Size = new System.Drawing.Size(183, 162);
			this.richTxtInfo.TabIndex = 65;
			this.richTxtInfo.Text = "";
			// 
			// txtLineWidth
			// 
			this.txtLineWidth.Location = new System.Drawing.Point(277, 50);
			this.txtLineWidth.Name = "txtLineWidth";
			this.txtLineWidth.Size = new System.Drawing.Size(92, 20);
			this.txtLineWidth.TabIndex = 67;
			// 
			// textBox4
			// 
			this.textBox4.BackColor = System.Drawing.SystemColors.Control;
			this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox4.Location = new System.Drawing.Point(215, 53);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(56, 13);
			this.textBox4.TabIndex = 66;
			this.textBox4.Text = "Line width";
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(372, 50);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(17, 21);
			this.vScrollBar1.TabIndex = 68;
			// 
			// btnColor
			// 
			this.btnColor.Location = new System.Drawing.Point(136, 160);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(50, 23);
			this.btnColor.TabIndex = 60;
			this.btnColor.Automatic = "Automatic";
			this.btnColor.Color = System.Drawing.Color.Transparent;
			this.btnColor.MoreColors = "More Colors...";
			this.btnColor.Changed += new System.EventHandler(this.btnColor_Change);
			// 
			// CurveDlg
			// 
			this.ClientSize = new System.Drawing.Size(404, 387);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.txtLineWidth);
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.richTxtInfo);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBoxSymbol);
			this.Controls.Add(this.groupBoxAxis);
			this.Controls.Add(this.btnColor);
			this.Controls.Add(this.textBox10);
			this.Controls.Add(this.txtSymbolSize);
			this.Controls.Add(this.textBox9);
			this.Controls.Add(this.textBox7);
			this.Controls.Add(this.comboSymbol);
			this.Controls.Add(this.textBox5);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.txtLegend);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.txtLabel);
			this.Controls.Add(this.textBox6);
			this.Name = "CurveDlg";
			this.Text = "Data set property";
			this.Load += new System.EventHandler(this.CurveDlg_Load);
			this.groupBoxAxis.ResumeLayout(false);
			this.groupBoxAxis.PerformLayout();
			this.groupBoxSymbol.ResumeLayout(false);
			this.groupBoxSymbol.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarTrans)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Single nPointSize, nLineWidth;
			// Both numbers are parsed before any field is written, so a bad entry leaves the curve
			// unchanged.
			if(!Single.TryParse(this.txtSymbolSize.Text, out nPointSize) || !Single.TryParse(this.txtLineWidth.Text, out nLineWidth))
			{
				MessageBox.Show("Please enter numbers for the symbol size and the line width!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Invalidate();
			// Combo indexes 0 to 5 are stored as the DashStyle value directly. The two area-fill
			// entries are shifted past 100, so index 6 becomes 101 and index 7 becomes 102.
			lineType = this.comboType.SelectedIndex;
			if(lineType > 5)
				lineType = 100 + (lineType-5);
			CCurveProperty pMod = (CCurveProperty)(m_pCurve.Property);
			pMod.LineStyle = (DashStyle)lineType;
			// The cast needs comboSymbol's item order to match the BYSymbol values.
			pMod.Symbol = (BYSymbol)this.comboSymbol.SelectedIndex;
			
			// The point mode flag follows the symbol choice and is cleared only for NONE.
			if(pMod.Symbol == BYSymbol.NONE)
				pMod.ClearMode(CCurveProperty.modePoint);
			else
				pMod.AddMode(CCurveProperty.modePoint);
			pMod.PointSize = nPointSize;

			if(radioBtnPri.Checked)
				pMod.ClearMode(CCurveProperty.modeSecondAxis);
			else
				pMod.AddMode(CCurveProperty.modeSecondAxis);

			m_pCurve.Name = this.txtLabel.Text;		
			pMod.LineWidth = nLineWidth;
			m_pCurve.Property.CurColor = btnColor.Color;
			// Dirty tells the owner of the curve that its settings changed.
			m_pCurve.Dirty = true;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnColor_Change(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Leaves m_pCurve as it was.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void CurveDlg_Load(object sender, System.EventArgs e)
		{
			CCurveProperty pMod = (CCurveProperty)(m_pCurve.Property);
			lineType = (int)pMod.LineStyle;
			// Reverses the mapping in btnOK_Click, so 101 becomes index 6 and 102 becomes index 7.
			if(lineType > 100)
				lineType = lineType - 100 + 5;
			comboType.SelectedIndex = lineType;
			btnColor.Color = m_pCurve.Property.CurColor;
			comboSymbol.SelectedIndex = (int)pMod.Symbol;
			txtSymbolSize.Text = pMod.PointSize.ToString();
			
			if(pMod.IsMode(CCurveProperty.modeSecondAxis))
				radioBtnSec.Checked = true;
			else
				radioBtnPri.Checked = true;
			
			this.txtLabel.Text = m_pCurve.Name;
			// The legend box is filled from Name, but btnOK_Click writes back only txtLabel.
			this.txtLegend.Text = m_pCurve.Name;
			this.txtLineWidth.Text = pMod.LineWidth.ToString();

			Invalidate();
		}
	}
}
