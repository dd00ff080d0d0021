/*
 * Modal dialog with one checkbox and OK and Cancel buttons for choosing whether to start a new
 * graph; the caller checks DialogResult and then reads checkBoxNew.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalteBex
{
    internal class NewGraphDlg : System.Windows.Forms.Form
    {
        #region Fields
        /// <summary>
        /// Public so the caller can read Checked once the dialog returns.
        /// </summary>
        public CheckBox checkBoxNew;
        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnOK;
        #endregion
        #region Construction and destruction
        public NewGraphDlg() 
        {
            InitializeComponent();
        }
        /// <summary>
        /// To release the resources used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            checkBoxNew = new CheckBox();
            btnCancel = new Button();
            btnOK = new Button();
            SuspendLayout();
            // 
            // checkBoxNew
            // 
            checkBoxNew.Location = new System.Drawing.Point(50, 24);
            checkBoxNew.Name = "checkBoxNew";
            checkBoxNew.Size = new System.Drawing.Size(110, 17);
            checkBoxNew.TabIndex = 47;
            checkBoxNew.Text = "Start a new graph";
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(124, 58);
            btnCancel.Name = "btnCancel";
            btnCancel.TabIndex = 46;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(17, 58);
            btnOK.Name = "btnOK";
            btnOK.TabIndex = 44;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // NewGraphDlg
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(211, 93);
            Controls.Add(checkBoxNew);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Name = "NewGraphDlg";
            Text = "New Graph";
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Setting OK before closing tells a ShowDialog caller the choice was confirmed.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without setting a result; a modal form closed this way reports
        /// DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
