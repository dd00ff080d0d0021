/*
 * Checks a byte cipher round trip and the chart axis dialog's input checks. One test encrypts with
 * a string key, then decrypts in place with a fresh instance given the same key bytes. The other
 * test sends an empty box, then a reversed range, then Cancel.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CalteBex.Tests
{
	public class WinApiTests
	{
		[Fact]
		public void EncryptsWithRc4KeyedByMd5AndDecryptsBack()
		{
			byte[] data = Encoding.ASCII.GetBytes("hello chart data");
			byte[] secret = new Crypto().Encrypt("secret", data);
			Assert.Equal("FE-79-94-B3-D4-5F-CC-EE-1C-67-CB-D9-70-1E-73-1C", BitConverter.ToString(secret));
			Crypto other = new Crypto();
			// A new instance keyed only through SetKey must still decrypt, and Decrypt rewrites
			// the array in place.
			other.SetKey(Encoding.ASCII.GetBytes("secret"));
			Assert.True(other.Decrypt(secret));
			Assert.Equal("hello chart data", Encoding.ASCII.GetString(secret));
		}

		[Fact]
		public void AxisDialogRefusesAWrongRangeAndStaysOpen()
		{
			CalteBexCtrl ctrl = Ui.NewChart();
			Rectangle axis = ctrl.Scene.Geom.m_nVAxisRect;
			bool stillOpen = false;
			// Right-clicking the centre of the vertical axis opens the dialog, and each callback
			// handles the next window shown, in order.
			var messages = Ui.Run(() => Ui.Mouse(ctrl, "MouseDown", MouseButtons.Right, axis.X + axis.Width / 2, axis.Y + axis.Height / 2),
				f =>
				{
					((AxisDlg)f).txtMin.Text = "";
					Ui.Press(f, "OK");
				},
				f =>
				{
					AxisDlg dlg = (AxisDlg)f;
					dlg.txtMin.Text = "10";
					dlg.txtMax.Text = "5";
					Ui.Press(f, "OK");
				},
				f =>
				{
					// This third callback runs only if the dialog is still shown after the
					// reversed range.
					stillOpen = f is AxisDlg && f.Visible;
					Ui.Press(f, "Cancel");
				});
			Assert.Equal(new[] {"Axis Property", "Please enter a number in each number box!", "Axis Property", "Wrong data range!", "Axis Property"}, messages);
			Assert.True(stillOpen);
			ctrl.FindForm().Close();
		}
	}
}
