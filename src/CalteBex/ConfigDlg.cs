/*
 * Edits chart-wide settings and writes them into the scene only when OK is pressed. The caller can
 * set the public fields before showing the form. Load copies them into the combos and colour
 * button, the font and colour handlers update the fields, and OK parses the two numbers before
 * anything is written. Cancel closes without touching the scene.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalteBex
{
	/// <summary>
	/// Properties of the whole chart: font, colour, legend, cursor, background image, sampling.
	/// </summary>
	internal class ConfigDlg : System.Windows.Forms.Form
	{
		// legend position codes of the combo's items
		static readonly int[] m_nLegendCodes = {1, 2, 3, 4, 5, 8, 9};

		CScene m_pScene;
		public Font m_nFont;
		/// <summary>
		/// Code 3 is the combo's third item, which Load also falls back to.
		/// </summary>
		public int m_nLegendPosition = 3;
		public CursorType m_nCursor = CursorType.BY_CURSOR_CROSS;
		public Color m_nForeGround = Color.Black;

		public System.Windows.Forms.TextBox txtBKImage;
		public System.Windows.Forms.CheckBox checkBoxLegend;
		public System.Windows.Forms.ComboBox comboLegend;
		public System.Windows.Forms.ComboBox comboCursor;
		public System.Windows.Forms.TextBox txtSampleInterval;
		public System.Windows.Forms.TextBox txtStartValue;
		public ColorButton.ColorButton btnForeGround;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public ConfigDlg(CScene scene)
		{
			m_pScene = scene;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.checkBoxLegend = new System.Windows.Forms.CheckBox();
			this.comboLegend = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboCursor = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtBKImage = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtSampleInterval = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtStartValue = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnForeGround = new ColorButton.ColorButton();
			this.btnFont = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBoxLegend
			// 
			this.checkBoxLegend.Location = new System.Drawing.Point(12, 12);
			this.checkBoxLegend.Name = "checkBoxLegend";
			this.checkBoxLegend.Size = new System.Drawing.Size(100, 20);
			this.checkBoxLegend.Text = "Legend";
			// 
			// comboLegend
			// 
			this.comboLegend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLegend.Items.AddRange(new object[] {"Left", "Top", "Right", "Bottom", "Top right", "Top inside", "Right inside"});
			this.comboLegend.Location = new System.Drawing.Point(120, 12);
			this.comboLegend.Name = "comboLegend";
			this.comboLegend.Size = new System.Drawing.Size(150, 21);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 45);
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "Cursor";
			// 
			// comboCursor
			// 
			this.comboCursor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboCursor.Items.AddRange(new object[] {"None", "Vertical line", "Point", "Cross", "Line"});
			this.comboCursor.Location = new System.Drawing.Point(120, 42);
			this.comboCursor.Name = "comboCursor";
			this.comboCursor.Size = new System.Drawing.Size(150, 21);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 75);
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Background image";
			// 
			// txtBKImage
			// 
			this.txtBKImage.Location = new System.Drawing.Point(120, 72);
			this.txtBKImage.Name = "txtBKImage";
			this.txtBKImage.Size = new System.Drawing.Size(120, 20);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(245, 71);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(25, 22);
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 105);
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Sample interval";
			// 
			// txtSampleInterval
			// 
			this.txtSampleInterval.Location = new System.Drawing.Point(120, 102);
			this.txtSampleInterval.Name = "txtSampleInterval";
			this.txtSampleInterval.Size = new System.Drawing.Size(150, 20);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 135);
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.Text = "Start value";
			// 
			// txtStartValue
			// 
			this.txtStartValue.Location = new System.Drawing.Point(120, 132);
			this.txtStartValue.Name = "txtStartValue";
			this.txtStartValue.Size = new System.Drawing.Size(150, 20);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 165);
			this.label5.Size = new System.Drawing.Size(100, 20);
			this.label5.Text = "Text colour";
			// 
			// btnForeGround
			// 
			this.btnForeGround.Location = new System.Drawing.Point(120, 162);
			this.btnForeGround.Name = "btnForeGround";
			this.btnForeGround.Size = new System.Drawing.Size(70, 23);
			this.btnForeGround.Changed += new System.EventHandler(this.btnForeGround_Change);
			// 
			// btnFont
			// 
			this.btnFont.Location = new System.Drawing.Point(200, 162);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new System.Drawing.Size(70, 23);
			this.btnFont.Text = "Font...";
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(60, 200);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(150, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			// 
			// ConfigDlg
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(285, 235);
			this.Controls.Add(this.checkBoxLegend);
			this.Controls.Add(this.comboLegend);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboCursor);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtBKImage);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtSampleInterval);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtStartValue);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnForeGround);
			this.Controls.Add(this.btnFont);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "ConfigDlg";
			this.Text = "Property";
			this.Load += new System.EventHandler(this.ConfigDlg_Load);
			this.ResumeLayout(false);
		}

		private void ConfigDlg_Load(object sender, System.EventArgs e)
		{
			// For example, code 9 gives index 6, "Right inside"; -1 or any code not in the table
			// selects index 2, "Right".
			int idx = Array.IndexOf(m_nLegendCodes, m_nLegendPosition);
			comboLegend.SelectedIndex = idx == -1 ? 2 : idx;
			// The cursor value is used straight as the item index, so the item order must follow
			// the CursorType values.
			comboCursor.SelectedIndex = (int)m_nCursor;
			btnForeGround.Color = m_nForeGround;
		}

		private void btnForeGround_Change(object sender, System.EventArgs e)
		{
			m_nForeGround = btnForeGround.Color;
		}

		private void btnFont_Click(object sender, System.EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = m_nFont;
			if (dlg.ShowDialog() == DialogResult.OK)
				m_nFont = dlg.Font;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
				txtBKImage.Text = dlg.FileName;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			double nSampleInterval, nStartValue;
			// Both numbers are checked before any scene value is set, so a bad entry leaves the
			// scene as it was and the dialog open.
			if (!double.TryParse(txtSampleInterval.Text, out nSampleInterval) || !double.TryParse(txtStartValue.Text, out nStartValue))
			{
				MessageBox.Show("Please enter numbers for the sample interval and the start value!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_nLegendPosition = m_nLegendCodes[comboLegend.SelectedIndex];
			m_nCursor = (CursorType)comboCursor.SelectedIndex;
			m_pScene.SampleInterval = nSampleInterval;
			m_pScene.StartValue = nStartValue;
			m_pScene.RenderSetting.CurFont = m_nFont;
			m_pScene.BackImage = txtBKImage.Text;
			// An unchecked legend stores -1 for none, while m_nLegendPosition still keeps the
			// picked code.
			m_pScene.Geom.LegendPos = checkBoxLegend.Checked ? m_nLegendPosition : -1;
			m_pScene.Cursor.m_nCursor = m_nCursor;
			m_pScene.RenderSetting.FontColor = m_nForeGround;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
