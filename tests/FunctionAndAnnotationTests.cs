/*
 * Checks the MathParser on its own, then the control's curve generation, annotations, and saving
 * and reopening through dialog-driven actions. Evaluate parses an expression with one variable and
 * evaluates it at x = 0..4, with any second variable at 0, rounding each result to two places. The
 * annotation helper chooses a kind in the dialog of action 15 and then drags it onto the chart.
 * The save test writes a scene file with its .memo file, clears the chart, and opens the file
 * again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CalteBex.Tests
{
	public class FunctionAndAnnotationTests
	{
		static double[] Evaluate(string expr)
		{
			MathParser parser = new MathParser();
			double result = 0;
			// Two slots leave room for a second name in an expression; it is evaluated at 0.
			double[] vars = new double[2];
			parser.ParseMathExpress(expr, 1, vars, ref result, true);
			// Each result is rounded to two places so values such as √2·2 compare as 2.83.
			return Enumerable.Range(0, 5).Select(x => Math.Round(parser.Evaluate(new double[] {x, 0}), 2)).ToArray();
		}

		[Fact]
		public void MathParserEvaluatesWholeExpressionsAgainAndAgain()
		{
			Assert.Equal(new double[] {3, 5, 7, 9, 11}, Evaluate("2*x+3"));
			Assert.Equal(new double[] {1, 2, 5, 10, 17}, Evaluate("x*x+1"));
			Assert.Equal(new double[] {0, 2, 2.83, 3.46, 4}, Evaluate("sqrt(x)*2"));
			// At x = 2, 4 − 8 + 1 gives the minimum of −3.
			Assert.Equal(new double[] {1, -2, -3, -2, 1}, Evaluate("x^2-4*x+1"));
			Assert.Equal(new double[] {-1, 0, 3, 8, 15}, Evaluate("(x+1)*(x-1)"));
		}

		[Fact]
		public void MathParserFunctionsAndVariables()
		{
			Assert.Equal(new double[] {10, 10, 10, 10, 10}, Evaluate("max(x,10)"));
			Assert.Equal(new double[] {0, 1, 2, 3, 4}, Evaluate("min(x, 10)"));
			Assert.Equal(new double[] {0, 0.1, 0.2, 0.31, 0.42}, Evaluate("atanh(x/10)"));
			// fact(x + 12) runs from 12! = 479001600 up to 16!.
			Assert.Equal(new double[] {479001600, 6227020800, 87178291200, 1307674368000, 20922789888000}, Evaluate("fact(x+12)"));
			// a variable used again keeps its own value
			Assert.Equal(new double[] {0, 1, 2, 3, 4}, Evaluate("x*y+x"));
			// a name with an e and a digit is a variable, a number with an exponent is a number
			Assert.Equal(new double[] {0, 1, 2, 3, 4}, Evaluate("x+e1"));
			// 2.5e2 is read as 250, so the results are 250 to 254.
			Assert.Equal(new double[] {250, 251, 252, 253, 254}, Evaluate("x+2.5e2"));
			// a parser used again parses the new expression alone
			MathParser parser = new MathParser();
			double result = 0;
			parser.ParseMathExpress("a*b+3", 2, new double[] {1, 1}, ref result, true);
			parser.ParseMathExpress("2*x", 1, new double[] {1, 0}, ref result, true);
			// Only the new expression counts: 2·7 = 14.
			Assert.Equal(14, parser.Evaluate(new double[] {7, 0}));
		}

		[Fact]
		public void GeneratedCurvePutsEachValueAtItsOwnX()
		{
			CalteBexCtrl ctrl = Ui.NewChart();
			Ui.Run(() => ctrl.Action(22), f =>
			{
				FuncXDlg dlg = (FuncXDlg)f;
				dlg.txtFuncX.Text = "x^2";
				dlg.txtName.Text = "square";
				dlg.txtStart.Text = "-5";
				dlg.txtEnd.Text = "5";
				dlg.txtInterval.Text = "1";
				Ui.Press(f, "OK");
			});
			CurveEx curve = (CurveEx)ctrl.GetObject("square");
			// −5 to 5 in steps of 1 gives 11 points.
			Assert.Equal(11, curve.NumberOfPoints);
			Assert.Equal(-5, curve.XValue(0));
			Assert.Equal(25, curve.Y[0]);
			// Index 5 is the middle point, x = 0.
			Assert.Equal(0, curve.XValue(5));
			Assert.Equal(0, curve.Y[5]);
			Assert.Equal(5, curve.XValue(10));
			Assert.Equal(25, curve.Y[10]);
			ctrl.FindForm().Close();
		}

		internal static void Annotate(CalteBexCtrl ctrl, string kind, Point from, Point to)
		{
			// Action 15 opens the annotation dialog; the radio button whose text matches the kind
			// is chosen before OK.
			Ui.Run(() => ctrl.Action(15), f =>
			{
				Ui.Find<RadioButton>(f, r => r.Text == kind).Checked = true;
				Ui.Press(f, "OK");
			});
			Ui.Drag(ctrl, from, to);
		}

		[Fact]
		public void StripShowsAsABandBetweenItsEdges()
		{
			CalteBexCtrl ctrl = Ui.NewChart();
			// The strip is dragged from x = 80 back to 60, so the band must cover 60..80 whichever
			// way it was drawn.
			Annotate(ctrl, "Vertical Strip", Ui.At(ctrl, 80, 15), Ui.At(ctrl, 60, 20));
			Color inside = ctrl.Scene.MemoryBitmap.GetPixel(ctrl.hAxis.WorldToScreen(70), ctrl.vAxis.WorldToScreen(18));
			Color outside = ctrl.Scene.MemoryBitmap.GetPixel(ctrl.hAxis.WorldToScreen(90), ctrl.vAxis.WorldToScreen(18));
			// At y = 18 no curve passes x = 70 or 90, so any colour there comes from the strip.
			Assert.Equal(Color.White.ToArgb(), outside.ToArgb());
			Assert.NotEqual(Color.White.ToArgb(), inside.ToArgb());
			ctrl.FindForm().Close();
		}

		[Fact]
		public void SaveThenOpenBringsBackCurvesGeneratedCurvesAndAnnotations()
		{
			CalteBexCtrl ctrl = Ui.NewChart();
			// Function is set on a generated curve so the test can check that this text survives
			// the file.
			ctrl.Scene.CreateCurveFunc("gen", 0, 1, new double[] {1, 2, 3}).Function = "x+1";
			ctrl.GetObject("sine").Description = "a wave";
			Ui.Paint(ctrl);
			Annotate(ctrl, "Region", Ui.At(ctrl, 20, 70), Ui.At(ctrl, 40, 30));
			string file = Path.Combine(Path.GetTempPath(), "caltebex-" + Guid.NewGuid().ToString("N") + ".DAT");
			Ui.Run(() => ctrl.Action(4), Ui.File(file));
			// The .memo file holds the object count: two curves, the generated one and the region.
			Assert.Equal("4", File.ReadAllText(file + ".memo").Trim());

			ctrl.Scene.Objects.Clear();
			// The Ok answer closes the dialog that follows the file dialog.
			Ui.Run(() => ctrl.Action(3), Ui.File(file), Ui.Ok);
			Assert.Equal(new[] {"sine", "points", "gen", "Region"}.Length, ctrl.Scene.Objects.Count);
			Assert.Equal("x+1", ((CurveEx)ctrl.GetObject("gen")).Function);
			Assert.Equal("a wave", ctrl.GetObject("sine").Description);
			CDrawItem item = (CDrawItem)ctrl.Scene.Objects[3];
			Assert.Equal(BYDrawItemType.RectangleArea, item.Type);
			// Index 0 is expected at the left edge, 20, and index 3 at the top edge, 70, although
			// the drag started at the top left.
			Assert.InRange(item.m_nPosition[0], 19, 21);
			Assert.InRange(item.m_nPosition[3], 69, 71);
			Ui.Paint(ctrl);
			// (50, 40) is a sample of the reopened "points" curve, so it must be drawn again.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 50, 40)));
			ctrl.FindForm().Close();
		}
	}
}
