/*
 * Modal dialog that edits one CDrawItem marker: its symbol, size, color, label text, label
 * visibility and type. A static list of names is shared by every instance. When the list is empty,
 * the label comes from a free text box. Otherwise it is picked from a combo box filled from that
 * list. OK copies the fields onto the marker and adds the label to the list, while a color change
 * is applied to the marker as soon as it happens.
 */
using ColorButton;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalteBex
{
    internal class CurveMarkerDlg : Form
    {
        /// <summary>
        /// Static, so names added by one dialog are seen by every later one and persist until the
        /// list is cleared.
        /// </summary>
        public static ArrayList m_pNameList = new ArrayList();
        private System.ComponentModel.IContainer components = null;
        private TextBox txtSize;
        private GroupBox groupBoxSymbol;
        public TextBox txtLabel;
        private Button btnOK;
        public ColorButton.ColorButton btnColor;
        public ComboBox comboType;
        private TextBox textBox9;
        private TextBox textBox6;
        private TextBox textBox5;
        private TextBox textBox1;
        private Button btnCancel;
        public CheckBox checkBoxDataPt;
        public ComboBox comboLabel;
        public CheckBox checkBoxLabel;
        public CDrawItem m_pMarker;
        public string m_strName1;

        public CurveMarkerDlg()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Validates the size first and returns without closing on bad input. Only after a
        /// successful name check does it write to the marker and close with DialogResult.OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            base.Invalidate();
            float nSize;
            // float.TryParse uses the current culture, so "2,5" or "2.5" is accepted depending on
            // the user's locale.
            if (!float.TryParse(this.txtSize.Text, out nSize))
            {
                MessageBox.Show("Please enter a number for the size!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string item = this.txtLabel.Text;
            bool bNewName = true;
            // With an empty list, the typed label is added without a check. Otherwise the name
            // chosen in the combo box is rejected if the list already holds it, and the dialog
            // stays open.
            if (m_pNameList.Count != 0)
            {
                item = this.comboLabel.Text;
                for (int i = 0; i < m_pNameList.Count; i++)
                {
                    if (m_pNameList.Contains(item))
                    {
                        MessageBox.Show("Please try another name.", "Name Exists.");
                        bNewName = false;
                        break;
                    }
                }
            }
            if (bNewName)
            {
                m_pNameList.Add(item);
                this.m_pMarker.Name = item;
                // The combo index is cast straight to BYSymbol, so the order of the comboType
                // items has to follow the enum values. Load uses the same mapping in the other
                // direction.
                this.m_pMarker.Symbol = (BYSymbol)this.comboType.SelectedIndex;
                this.m_pMarker.Size = nSize;
                // Only PointMarker or ArrowMarker can result. Because checkBoxDataPt is disabled,
                // it keeps the value Load set, so a PointMarker stays one and any other type is
                // saved as ArrowMarker.
                this.m_pMarker.Type = this.checkBoxDataPt.Checked ? BYDrawItemType.PointMarker : BYDrawItemType.ArrowMarker;
                if (this.checkBoxLabel.Checked)
                {
                    this.m_pMarker.LabelOn = true;
                }
                else
                {
                    this.m_pMarker.LabelOn = false;
                }
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Writes the color straight into the marker's property. Cancel does not restore the
        /// earlier color.
        /// </summary>
        private void btnColor_Change(object sender, EventArgs e)
        {
            this.m_pMarker.Property.CurColor = this.btnColor.Color;
        }

        private void CurveMarkerDlg_Load(object sender, EventArgs e)
        {
            // Fills the controls from m_pMarker, so the marker has to be assigned before the
            // dialog is shown.
            this.comboType.SelectedIndex = (int)this.m_pMarker.Symbol;
            if (m_pNameList.Count != 0)
            {
                this.comboLabel.Enabled = true;
                this.comboLabel.Visible = true;
                int count = m_pNameList.Count;
                for (int i = 0; i < count; i++)
                {
                    string str = (string)m_pNameList[i];
                    this.comboLabel.Items.Add(str);
                }
                this.txtLabel.Enabled = false;
                this.txtLabel.Visible = false;
                // FindString matches by prefix without regard to case and returns the first match.
                // When there is no match, the first name is selected.
                int index = this.comboLabel.FindString(this.m_pMarker.Name);
                if (index != -1)
                {
                    this.comboLabel.SelectedIndex = index;
                }
                else
                {
                    this.comboLabel.SelectedIndex = 0;
                }
            }
            else
            {
                this.comboLabel.Enabled = false;
                this.comboLabel.Visible = false;
                this.txtLabel.Enabled = true;
                this.txtLabel.Visible = true;
            }
            this.btnColor.Color = this.m_pMarker.Property.CurColor;
            this.txtSize.Text = this.m_pMarker.Size.ToString();
            this.checkBoxDataPt.Checked = this.m_pMarker.Type == BYDrawItemType.PointMarker;
            base.Invalidate();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. comboLabel and txtLabel share one location, and Load shows only one
        /// of them. The order of the comboType items is the symbol numbering used by the casts in
        /// Load and btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtSize = new TextBox();
            this.groupBoxSymbol = new GroupBox();
            this.textBox1 = new TextBox();
            this.comboType = new ComboBox();
            this.textBox9 = new TextBox();
            this.txtLabel = new TextBox();
            this.btnOK = new Button();
            this.textBox6 = new TextBox();
            this.textBox5 = new TextBox();
            this.btnCancel = new Button();
            this.checkBoxDataPt = new CheckBox();
            this.comboLabel = new ComboBox();
            this.btnColor = new ColorButton.ColorButton();
            this.checkBoxLabel = new CheckBox();
            this.groupBoxSymbol.SuspendLayout();
            base.SuspendLayout();
            this.txtSize.Location = new Point(160, 39);
            this.txtSize.Name = "txtSize";
            this.txtSize.Size = new Size(79, 20);
            this.txtSize.TabIndex = 1;
            this.txtSize.Text = "5";
            this.groupBoxSymbol.Controls.Add(this.txtSize);
            this.groupBoxSymbol.Controls.Add(this.textBox1);
            this.groupBoxSymbol.Controls.Add(this.comboType);
            this.groupBoxSymbol.Controls.Add(this.textBox9);
            this.groupBoxSymbol.Location = new Point(12, 12);
            this.groupBoxSymbol.Name = "groupBoxSymbol";
            this.groupBoxSymbol.Size = new Size(247, 70);
            this.groupBoxSymbol.TabIndex = 0;
            this.groupBoxSymbol.TabStop = false;
            this.groupBoxSymbol.Text = "Symbol";
            this.textBox1.BackColor = SystemColors.Control;
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(51, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(49, 13);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "Type";
            this.comboType.Items.AddRange(new object[] { "CIRCLE", "FILLEDCIRCLE", "SQUARE", "FILLEDSQUARE", "TRIANGLE", "FILLEDTRIANGLE", "PLUS", "CROSS ", "DIAMOND ", "FILLEDDIAMOND", "NONE", "LINE" });
            this.comboType.Location = new Point(6, 38);
            this.comboType.Name = "comboType";
            this.comboType.Size = new Size(121, 21);
            this.comboType.TabIndex = 0;
            this.textBox9.BackColor = SystemColors.Control;
            this.textBox9.BorderStyle = BorderStyle.None;
            this.textBox9.Location = new Point(191, 19);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Size(48, 13);
            this.textBox9.TabIndex = 3;
            this.textBox9.Text = "Size";
            this.txtLabel.Location = new Point(48, 168);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new Size(209, 20);
            this.txtLabel.TabIndex = 38;
            this.txtLabel.Text = "";
            this.btnOK.Location = new Point(64, 200);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 37;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.textBox6.BackColor = SystemColors.Control;
            this.textBox6.BorderStyle = BorderStyle.None;
            this.textBox6.Location = new Point(16, 168);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(35, 13);
            this.textBox6.TabIndex = 27;
            this.textBox6.Text = "Label";
            this.textBox5.BackColor = SystemColors.Control;
            this.textBox5.BorderStyle = BorderStyle.None;
            this.textBox5.Location = new Point(161, 104);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(37, 13);
            this.textBox5.TabIndex = 26;
            this.textBox5.Text = "Color";
            this.btnCancel.Location = new Point(144, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 40;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.checkBoxDataPt.Enabled = false;
            this.checkBoxDataPt.Location = new Point(18, 99);
            this.checkBoxDataPt.Name = "checkBoxDataPt";
            this.checkBoxDataPt.Size = new Size(93, 17);
            this.checkBoxDataPt.TabIndex = 41;
            this.checkBoxDataPt.Text = "On Data Point";
            this.comboLabel.Location = new Point(48, 168);
            this.comboLabel.Name = "comboLabel";
            this.comboLabel.Size = new Size(209, 21);
            this.comboLabel.TabIndex = 2;
            this.btnColor.Automatic = "Automatic";
            this.btnColor.Color = Color.Transparent;
            this.btnColor.Location = new Point(209, 99);
            this.btnColor.MoreColors = "More Colors...";
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new Size(50, 23);
            this.btnColor.TabIndex = 35;
            this.btnColor.Click += new EventHandler(this.btnColor_Click);
            this.btnColor.Changed += new EventHandler(this.btnColor_Change);
            this.checkBoxLabel.Checked = true;
            this.checkBoxLabel.CheckState = CheckState.Checked;
            this.checkBoxLabel.Location = new Point(16, 128);
            this.checkBoxLabel.Name = "checkBoxLabel";
            this.checkBoxLabel.Size = new Size(93, 17);
            this.checkBoxLabel.TabIndex = 43;
            this.checkBoxLabel.Text = "Label On";
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(275, 230);
            base.Controls.Add(this.checkBoxLabel);
            base.Controls.Add(this.comboLabel);
            base.Controls.Add(this.checkBoxDataPt);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.groupBoxSymbol);
            base.Controls.Add(this.txtLabel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnColor);
            base.Controls.Add(this.textBox6);
            base.Controls.Add(this.textBox5);
            base.Name = "CurveMarkerDlg";
            this.Text = "Marker";
            base.Load += new EventHandler(this.CurveMarkerDlg_Load);
            this.groupBoxSymbol.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
