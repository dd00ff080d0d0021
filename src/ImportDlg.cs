/*
 * Lets the user map the columns of a text file to curves. The caller sets m_strFileName, and may
 * set m_nXCol, before showing the form. Load reads only the first line to list the column names.
 * OK writes the rows to skip, the x column, the y column indexes and the new-graph flag into the
 * public fields. GetKeyState reports whether Ctrl is held.
 */
namespace CalteBex
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// Asks which columns of a text file become curves.
	/// </summary>
	internal class ImportDlg : System.Windows.Forms.Form
	{
		public string m_strFileName = "";
		public long m_nFirstRow = 0;
		/// <summary>
		/// -1 means no x column; the combo index is one higher because item 0 is "None".
		/// </summary>
		public long m_nXCol = -1;
		public ArrayList m_pYCol = new ArrayList();
		public bool m_bNewGraph = false;

		public System.Windows.Forms.TextBox txtFirstRow;
		public System.Windows.Forms.ComboBox comboXCol;
		public System.Windows.Forms.CheckedListBox listYCol;
		public System.Windows.Forms.CheckBox checkBoxNew;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public ImportDlg()
		{
			InitializeComponent();
		}

		// bit 0x8000 is set while the key is down; only VK_CONTROL (17) is asked for
		public static short GetKeyState(int nVirtKey)
		{
			// Gives -32768 while Ctrl is down and 0 for any other key or state.
			if (nVirtKey == 17 && (Control.ModifierKeys & Keys.Control) == Keys.Control)
				return unchecked((short)0x8000);
			return 0;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFirstRow = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboXCol = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.listYCol = new System.Windows.Forms.CheckedListBox();
			this.checkBoxNew = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "Rows to skip";
			// 
			// txtFirstRow
			// 
			this.txtFirstRow.Location = new System.Drawing.Point(120, 12);
			this.txtFirstRow.Name = "txtFirstRow";
			this.txtFirstRow.Size = new System.Drawing.Size(60, 20);
			this.txtFirstRow.Text = "0";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 45);
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "X column";
			// 
			// comboXCol
			// 
			this.comboXCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboXCol.Location = new System.Drawing.Point(120, 42);
			this.comboXCol.Name = "comboXCol";
			this.comboXCol.Size = new System.Drawing.Size(150, 21);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 75);
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Y columns";
			// 
			// listYCol
			// 
			this.listYCol.CheckOnClick = true;
			this.listYCol.Location = new System.Drawing.Point(120, 72);
			this.listYCol.Name = "listYCol";
			this.listYCol.Size = new System.Drawing.Size(150, 94);
			// 
			// checkBoxNew
			// 
			this.checkBoxNew.Location = new System.Drawing.Point(12, 175);
			this.checkBoxNew.Name = "checkBoxNew";
			this.checkBoxNew.Size = new System.Drawing.Size(160, 20);
			this.checkBoxNew.Text = "Start a new graph";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(60, 205);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(150, 205);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			// 
			// ImportDlg
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(285, 240);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFirstRow);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboXCol);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.listYCol);
			this.Controls.Add(this.checkBoxNew);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "ImportDlg";
			this.Text = "Import";
			this.Load += new System.EventHandler(this.ImportDlg_Load);
			this.ResumeLayout(false);
		}

		private void ImportDlg_Load(object sender, System.EventArgs e)
		{
			// the first line names the columns
			string strLine;
			using (StreamReader sr = new StreamReader(m_strFileName))
				strLine = sr.ReadLine();
			if (strLine == null)
				strLine = "";
			// For example "# time,volt" loses the "#", and the trailing spaces are trimmed per
			// name below.
			strLine = strLine.TrimStart('#', '!', '~', '/');
			comboXCol.Items.Add("None");
			// Splits on commas and tabs; an empty or missing first line still gives one blank
			// column.
			foreach (string strCol in strLine.Split(',', '\t'))
			{
				comboXCol.Items.Add(strCol.Trim());
				listYCol.Items.Add(strCol.Trim());
			}
			comboXCol.SelectedIndex = (int)m_nXCol + 1;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A failed parse keeps the dialog open, though m_nFirstRow has already been set to 0.
			if (!long.TryParse(txtFirstRow.Text, out m_nFirstRow))
			{
				MessageBox.Show("Please enter a number of rows to skip!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_nXCol = comboXCol.SelectedIndex - 1;
			m_bNewGraph = checkBoxNew.Checked;
			m_pYCol.Clear();
			// For example, with the x column at 0 and columns 0 and 2 checked, the y list becomes
			// [2].
			foreach (int i in listYCol.CheckedIndices)
			{
				if (i != m_nXCol)
					m_pYCol.Add(i);
			}
			// with an x column, every other column is a y column unless some are checked
			if (m_nXCol != -1 && m_pYCol.Count == 0)
			{
				// For example, with three columns and the x column at 1, the y list becomes [0,
				// 2]; with no x column and nothing checked it stays empty.
				for (int i = 0; i < listYCol.Items.Count; i++)
				{
					if (i != m_nXCol)
						m_pYCol.Add(i);
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
