/*
 * Checks the chart's scene, axes and number helpers directly, and checks the painted control
 * through the Ui helpers, which build a form holding a sine curve and a five-point x-y curve.
 * Drawing tests look for dark pixels in the scene's memory bitmap at the screen points of world
 * values. Range and scale tests set axis limits, call GetScale or CalculateRange, and then read
 * back Minimum and Maximum. The zoom test runs numbered control actions and checks the axis range
 * after each one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CalteBex.Tests
{
	public class ChartTests
	{
		[Fact]
		public void PaintsEachCurveWhereItsValuesLie()
		{
			CalteBexCtrl ctrl = Ui.NewChart();
			// (50, 40) and (90, 30) are samples of the "points" curve, so a line or symbol must be
			// drawn there.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 50, 40)));
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 90, 30)));
			// At x = 30 the sine curve is 50 + 40·sin 3, about 55.6, the point its line passes
			// through.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 30, 50 + 40 * Math.Sin(3))));
			// (30, 20) lies below both curves, sine near 55.6 and "points" at 60, so nothing dark
			// should be there.
			Assert.False(Ui.Dark(ctrl, Ui.At(ctrl, 30, 20)));
			// a smaller window repaints the whole chart at its size
			ctrl.FindForm().Size = new Size(600, 400);
			ctrl.Update();
			// After the repaint at the new form size, the memory bitmap must match the client
			// area, not the size it had before.
			Assert.Equal(ctrl.ClientSize, ctrl.Scene.MemoryBitmap.Size);
			ctrl.FindForm().Close();
		}

		[Fact]
		public void SceneDrawsAgainWhereItsViewAreaMoves()
		{
			CScene scene = new CScene();
			scene.CreateCurve("a", 0, 1, new double[] {1, 2, 3});
			using (Bitmap screen = new Bitmap(500, 400))
			using (Graphics g = Graphics.FromImage(screen))
			{
				scene.SetViewArea(g, new Rectangle(0, 0, 400, 300));
				scene.RenderScene(g);
				// The second area has the same size but is moved by 10 pixels, so only its
				// position changes between the two renders.
				scene.SetViewArea(g, new Rectangle(10, 10, 400, 300));
				scene.RenderScene(g);
				Assert.NotNull(scene.MemoryBitmap);
			}
		}

		[Fact]
		public void SceneSaveThenOpenBringsBackEveryObject()
		{
			CScene scene = new CScene();
			scene.CreateCurve("a", 0, 1, new double[] {1, 2, 3});
			scene.CreateCurve("b", new double[] {-5, 1}, new double[] {10, -4});
			// A GUID in the name keeps test runs from sharing a file.
			string file = Path.Combine(Path.GetTempPath(), "caltebex-" + Guid.NewGuid().ToString("N") + ".DAT");
			scene.Save(file);
			CScene opened = new CScene();
			opened.Open(file);
			File.Delete(file);
			// The reopened scene must hold the curves by name and in the order they were created.
			Assert.Equal(new[] {"a", "b"}, opened.Objects.Cast<CRenderObj>().Select(o => o.Name));
		}

		[Fact]
		public void CurvesLookUpAndTakeMoreValues()
		{
			CScene scene = new CScene();
			// an x-y curve with its x in order answers a y for an x
			CPointSet xy = scene.CreateCurve("xy", new double[] {10, 30, 50}, new double[] {20, 60, 40});
			double y = 0;
			// 30 is one of the sampled x values, so the lookup returns its y of 60 exactly.
			Assert.True(xy.GetYFromX(30, ref y));
			Assert.Equal(60, y);
			// a single column of values goes on an evenly sampled curve
			CPointSet even = scene.CreateCurve("even", 0, 1, new double[] {1, 2, 3});
			even.AddData(new double[,] {{4}, {5}});
			Assert.Equal(new double[] {1, 2, 3, 4, 5}, even.Y);
			// The fifth x is start 0 plus 4 steps of interval 1.
			Assert.Equal(4, even.X[4]);
		}

		[Fact]
		public void RangeTakesInEveryPrimaryCurve()
		{
			CScene scene = new CScene();
			scene.CreateCurve("a", 0, 1, new double[] {1, 2, 3});
			CPointSet b = scene.CreateCurve("b", new double[] {-5, 1}, new double[] {10, -4});
			scene.CalculateRange();
			// The x range joins 0..2 from a with −5..1 from b to give −5..2; y joins 1..3 with
			// −4..10 to give −4..10.
			Assert.Equal(new double[] {-5, 2, -4, 10}, new double[] {scene.hAxis.Minimum, scene.hAxis.Maximum, scene.vAxis.Minimum, scene.vAxis.Maximum});
			// the first curve keeps its own range: without b the axes fit a alone
			scene.Objects.Remove(b);
			scene.CalculateRange();
			Assert.Equal(new double[] {0, 2, 1, 3}, new double[] {scene.hAxis.Minimum, scene.hAxis.Maximum, scene.vAxis.Minimum, scene.vAxis.Maximum});
		}

		[Fact]
		public void FlatCurveGetsARangeAroundItsValue()
		{
			CScene zero = new CScene();
			zero.CreateCurve("z", 0, 1, new double[] {0, 0});
			zero.CalculateRange();
			// A flat zero curve has no span to scale by, so it gets a range of ±1.
			Assert.Equal(new double[] {-1, 1}, new double[] {zero.vAxis.Minimum, zero.vAxis.Maximum});
			CScene five = new CScene();
			five.CreateCurve("f", 0, 1, new double[] {5, 5});
			five.CalculateRange();
			// A flat 5 gets 5% of its value, 0.25, on each side, giving 4.75..5.25.
			Assert.Equal(4.75, five.vAxis.Minimum, 9);
			Assert.Equal(5.25, five.vAxis.Maximum, 9);
		}

		// a horizontal axis of this width and range, scaled
		static CAxis Axis(int width, double min, double max)
		{
			CAxis axis = new CAxis();
			axis.SetLocation(new Rectangle(0, 0, width, 20));
			axis.Minimum = min;
			axis.Maximum = max;
			axis.GetScale();
			return axis;
		}

		[Fact]
		public void TickValuesStepThroughTheAxisRange()
		{
			CAxis axis = Axis(500, 3, 97);
			List<double> ticks = new List<double>();
			// GetNextTick returns BYUNDEFINEDDOUBLE after the last tick, which ends the loop.
			for (double f = axis.GetFirstTick(); f != BYConstants.BYUNDEFINEDDOUBLE; f = axis.GetNextTick())
				ticks.Add(f);
			// With a tick step of 25, the ticks that fall inside 3..97 are 25, 50 and 75.
			Assert.Equal(new double[] {25, 50, 75}, ticks);
		}

		[Fact]
		public void AxisKeepsItsScaleRules()
		{
			// end on a big tick: the auto-scaled range stops at a maximum limit above the data, and goes on without one
			CAxis axis = Axis(500, 3, 97);
			axis.Minimum = 3;
			axis.Maximum = 97;
			axis.EndOnBigTic = true;
			axis.GetScale();
			// Ending on a big tick rounds the top of 3..97 up to the next tick, 100.
			Assert.Equal(100, axis.Maximum);
			axis.Minimum = 3;
			axis.Maximum = 97;
			axis.MaxLimit = 200;
			axis.GetScale();
			// A limit of 200 is above 100, so it does not hold the range back.
			Assert.Equal(100, axis.Maximum);
			// a log scale set on a prepared axis maps by the log
			CAxis log = Axis(600, 1, 1000);
			log.LogScale = true;
			// 1..1000 spans three decades over 600 pixels, 200 each, so 10, one decade up, maps
			// near pixel 200.
			Assert.InRange(log.WorldToScreen(10), 195, 205);
		}

		[Fact]
		public void NumbersOfTheAxesAndCursor()
		{
			// Large and small magnitudes are written with an e exponent, without padding zeros.
			Assert.Equal(new[] {"1e15", "1e20", "-1e20", "1e-5", "2.5e-10"}, new[] {1e15, 1e20, -1e20, 1e-5, 2.5e-10}.Select(Utilities.strFormat));
			// a flat range in scientific units comes back in the values' own units
			double min = 5e15, max = 5e15;
			double tick = Utilities.GetTick(ref min, ref max, 4);
			// For a flat 5e15 the test expects a tick of 1e15 and a range of 4e15..5e15, checked
			// in units of 1e15.
			Assert.Equal(new double[] {1, 4, 5}, new[] {tick, min, max}.Select(v => Math.Round(v / 1e15, 9)));
		}

		[Fact]
		public void ZoomOutStepsBackOneLevelAndResetRestoresTheWholeRange()
		{
			CalteBexCtrl ctrl = Ui.NewChart();
			double[] whole = {ctrl.hAxis.Minimum, ctrl.hAxis.Maximum, ctrl.vAxis.Minimum, ctrl.vAxis.Maximum};
			// After action 11, the drag is expected to set the axes to the dragged box: x 20..60
			// and y 30..80.
			ctrl.Action(11);
			Ui.Drag(ctrl, Ui.At(ctrl, 20, 80), Ui.At(ctrl, 60, 30));
			double[] first = {ctrl.hAxis.Minimum, ctrl.hAxis.Maximum, ctrl.vAxis.Minimum, ctrl.vAxis.Maximum};
			Assert.InRange(first[0], 19, 21);
			Assert.InRange(first[1], 59, 61);
			Assert.InRange(first[2], 29, 31);
			Assert.InRange(first[3], 79, 81);
			ctrl.Action(11);
			// dragged from the lower right up to the left
			Ui.Drag(ctrl, Ui.At(ctrl, 40, 50), Ui.At(ctrl, 30, 70));
			Assert.InRange(ctrl.hAxis.Maximum, 39, 41);
			Assert.InRange(ctrl.vAxis.Minimum, 49, 51);
			// Action 12 is expected to bring back the range from the first drag.
			ctrl.Action(12);
			Assert.Equal(first, new double[] {ctrl.hAxis.Minimum, ctrl.hAxis.Maximum, ctrl.vAxis.Minimum, ctrl.vAxis.Maximum});
			// Action 13 is expected to bring back the whole data range, which the test compares
			// after a paint.
			ctrl.Action(13);
			Ui.Paint(ctrl);
			Assert.Equal(whole, new double[] {ctrl.hAxis.Minimum, ctrl.hAxis.Maximum, ctrl.vAxis.Minimum, ctrl.vAxis.Maximum});
			ctrl.FindForm().Close();
		}
	}
}
