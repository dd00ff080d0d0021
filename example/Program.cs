/*
 * Shows a window filled by one chart control and gives its scene a sampled sine curve and a
 * five-point curve.
 */
using System;
using System.Windows.Forms;
using CalteBex;

namespace CalteBexExample
{
	// The shortest host: a form filled by one chart with two curves.
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "CalteBex example";
			form.Size = new System.Drawing.Size(800, 600);
			CalteBexCtrl ctrl = new CalteBexCtrl();
			ctrl.Dock = DockStyle.Fill;
			ctrl.Title = "Sine and points";
			form.Controls.Add(ctrl);

			double[] y = new double[101];
			// Values stay within 10 to 90; i = 0 gives 50.
			for (int i = 0; i < y.Length; i++)
				y[i] = 50 + 40 * Math.Sin(i / 10.0);
			ctrl.Scene.CreateCurve("sine", 0, 1, y);
			ctrl.Scene.CreateCurve("points", new double[] {10, 30, 50, 70, 90}, new double[] {20, 60, 40, 80, 30});

			// Blocks until the form closes.
			Application.Run(form);
		}
	}
}
