/*
 * Modal editor for one CDrawItem held in m_pMarker. On load it copies the item's name, color and
 * type into the controls. Color changes are written back to the item as soon as they happen. OK
 * writes the label and the chosen symbol type, then returns DialogResult.OK. Cancel closes without
 * touching the item further, so any color already written stays.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace CalteBex
{
	internal class MarkerDlg : System.Windows.Forms.Form
	{
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxSymbol = new System.Windows.Forms.GroupBox();
            this.radioBtnRegion = new System.Windows.Forms.RadioButton();
            this.radioBtnHStrip = new System.Windows.Forms.RadioButton();
            this.radioBtnVStrip = new System.Windows.Forms.RadioButton();
            this.radioBtnPt = new System.Windows.Forms.RadioButton();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.btnColor = new ColorButton.ColorButton();
            this.groupBoxSymbol.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(223, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 48;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBoxSymbol
            // 
            this.groupBoxSymbol.Controls.Add(this.radioBtnRegion);
            this.groupBoxSymbol.Controls.Add(this.radioBtnHStrip);
            this.groupBoxSymbol.Controls.Add(this.radioBtnVStrip);
            this.groupBoxSymbol.Controls.Add(this.radioBtnPt);
            this.groupBoxSymbol.Location = new System.Drawing.Point(12, 59);
            this.groupBoxSymbol.Name = "groupBoxSymbol";
            this.groupBoxSymbol.Size = new System.Drawing.Size(383, 70);
            this.groupBoxSymbol.TabIndex = 47;
            this.groupBoxSymbol.TabStop = false;
            this.groupBoxSymbol.Text = "Symbol";
            // 
            // radioBtnRegion
            // 
            this.radioBtnRegion.Location = new System.Drawing.Point(85, 29);
            this.radioBtnRegion.Name = "radioBtnRegion";
            this.radioBtnRegion.Size = new System.Drawing.Size(59, 17);
            this.radioBtnRegion.TabIndex = 27;
            this.radioBtnRegion.TabStop = true;
            this.radioBtnRegion.Text = "Region";
            // 
            // radioBtnHStrip
            // 
            this.radioBtnHStrip.Location = new System.Drawing.Point(272, 29);
            this.radioBtnHStrip.Name = "radioBtnHStrip";
            this.radioBtnHStrip.Size = new System.Drawing.Size(96, 17);
            this.radioBtnHStrip.TabIndex = 28;
            this.radioBtnHStrip.TabStop = true;
            this.radioBtnHStrip.Text = "Horizontal Strip";
            // 
            // radioBtnVStrip
            // 
            this.radioBtnVStrip.Location = new System.Drawing.Point(166, 29);
            this.radioBtnVStrip.Name = "radioBtnVStrip";
            this.radioBtnVStrip.Size = new System.Drawing.Size(84, 17);
            this.radioBtnVStrip.TabIndex = 29;
            this.radioBtnVStrip.TabStop = true;
            this.radioBtnVStrip.Text = "Vertical Strip";
            // 
            // radioBtnPt
            // 
            this.radioBtnPt.Location = new System.Drawing.Point(14, 29);
            this.radioBtnPt.Name = "radioBtnPt";
            this.radioBtnPt.Size = new System.Drawing.Size(49, 17);
            this.radioBtnPt.TabIndex = 26;
            this.radioBtnPt.TabStop = true;
            this.radioBtnPt.Text = "Point";
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new System.Drawing.Point(42, 21);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(209, 20);
            this.txtLabel.TabIndex = 46;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(116, 147);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 45;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // textBox6
            // 
            this.textBox6.BackColor = System.Drawing.SystemColors.Control;
            this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox6.Location = new System.Drawing.Point(10, 24);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new System.Drawing.Size(35, 13);
            this.textBox6.TabIndex = 43;
            this.textBox6.Text = "Label";
            // 
            // textBox5
            // 
            this.textBox5.BackColor = System.Drawing.SystemColors.Control;
            this.textBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox5.Location = new System.Drawing.Point(297, 24);
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new System.Drawing.Size(37, 13);
            this.textBox5.TabIndex = 42;
            this.textBox5.Text = "Color";
            // 
            // btnColor
            // 
            this.btnColor.Automatic = "Automatic";
            this.btnColor.Color = System.Drawing.Color.Transparent;
            this.btnColor.Location = new System.Drawing.Point(345, 19);
            this.btnColor.MoreColors = "More Colors...";
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(50, 23);
            this.btnColor.TabIndex = 44;
            this.btnColor.Changed += new System.EventHandler(this.btnColor_Change);
            // 
            // MarkerDlg
            // 
            this.ClientSize = new System.Drawing.Size(415, 181);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBoxSymbol);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.textBox5);
            this.Name = "MarkerDlg";
            this.Text = "Annotation";
            this.Load += new System.EventHandler(this.MarkerDlg_Load);
            this.groupBoxSymbol.ResumeLayout(false);
            this.groupBoxSymbol.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button	 btnCancel;
		private System.Windows.Forms.GroupBox groupBoxSymbol;
		public System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Button btnOK;
        public ColorButton.ColorButton btnColor;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.RadioButton	 radioBtnRegion;
		private System.Windows.Forms.RadioButton  radioBtnHStrip;
		private System.Windows.Forms.RadioButton	 radioBtnVStrip;
		private System.Windows.Forms.RadioButton	 radioBtnPt;

		/// <summary>
		/// Must be set before the form loads, because MarkerDlg_Load reads it straight away.
		/// </summary>
		public CDrawItem		m_pMarker;
		public int				m_nType;

		public MarkerDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Invalidate();
			this.m_pMarker.Name = this.txtLabel.Text;
			// Adds back the 2 subtracted on load, so a type of 5 gives m_nType 3 and then 5 again.
			// This value stays only when no radio button is checked.
			this.m_pMarker.Type = (BYDrawItemType)(m_nType+2);
			if(radioBtnPt.Checked)
				this.m_pMarker.Type = BYDrawItemType.ArrowMarker;
			else if(radioBtnHStrip.Checked)
				this.m_pMarker.Type = BYDrawItemType.HorizontalStrip;
			else if(radioBtnRegion.Checked)
				this.m_pMarker.Type = BYDrawItemType.RectangleArea;
			else if(radioBtnVStrip.Checked)
				this.m_pMarker.Type = BYDrawItemType.VerticalStrip;
			this.DialogResult = DialogResult.OK;
			this.Close(); 
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close(); 
		}

		private void btnColor_Change(object sender, System.EventArgs e)
		{
			// Runs on each Changed event, so the item's color updates before OK or Cancel is
			// pressed.
			this.m_pMarker.Property.CurColor = this.btnColor.Color;
		}

		private void MarkerDlg_Load(object sender, System.EventArgs e)
		{
			// Stores the type shifted down by 2, which btnOK_Click undoes.
			m_nType = (int)m_pMarker.Type-2;
			this.txtLabel.Text = m_pMarker.Name;
			this.btnColor.Color = m_pMarker.Property.CurColor;

			// Only these four types pre-check a button. For any other type no button is checked.
			switch(m_pMarker.Type)
			{
				case BYDrawItemType.PointMarker:radioBtnPt.Checked = true;break;
				case BYDrawItemType.AreaAnnotation:radioBtnRegion.Checked = true;break;
				case BYDrawItemType.VerticalStrip:radioBtnVStrip.Checked = true;break;
				case BYDrawItemType.HorizontalStrip:radioBtnHStrip.Checked = true;break;
			}
            
		}
	}
}
