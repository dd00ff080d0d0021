// Stand-in for the outside ColorButton control that the CalteBex dialogs use:
// a Button that shows its Color on its face and raises Changed after the user
// picks a colour in a ColorDialog. Only the members the dialogs call are here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorButton
{
	public class ColorButton : Button
	{
		private Color m_nColor = Color.Transparent;
		private string m_strAutomatic = "Automatic";
		private string m_strMoreColors = "More Colors...";

		public event EventHandler Changed;

		public string Automatic
		{
			get { return m_strAutomatic; }
			set { m_strAutomatic = value; }
		}

		public string MoreColors
		{
			get { return m_strMoreColors; }
			set { m_strMoreColors = value; }
		}

		public Color Color
		{
			get { return m_nColor; }
			set
			{
				m_nColor = value;
				BackColor = value.A == 0 ? SystemColors.Control : value;
				Text = value.A == 0 ? m_strAutomatic : "";
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			ColorDialog dlg = new ColorDialog();
			dlg.Color = m_nColor;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Color = dlg.Color;
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}
	}
}
