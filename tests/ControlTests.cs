/*
 * Runs each menu, dialog and mouse action of the chart control the way a user does. Ui.Run hands
 * each modal dialog, in turn, to the answers given, and collects window titles and message texts
 * so the tests can compare them with the expected text. Most tests start from Ui.NewChart, which
 * holds the "sine" curve and the "points" curve (10,20), (30,60), (50,40), (70,80), (90,30).
 * Import tests start from an empty chart and read files from the data folder next to the test
 * assembly. Each test gets its own temporary folder, which Dispose deletes after closing the
 * chart's form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace CalteBex.Tests
{
	// each menu and mouse action of the control, run as a user runs it
	public class ControlTests : IDisposable
	{
		/// <summary>
		/// Dispose closes this control's form, so each test must store the chart it makes here.
		/// </summary>
		CalteBexCtrl ctrl;
		/// <summary>
		/// A GUID in the name gives each test instance its own folder.
		/// </summary>
		string dir = Path.Combine(Path.GetTempPath(), "caltebex.control-" + Guid.NewGuid().ToString("N"));

		public ControlTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			if (ctrl != null && ctrl.FindForm() != null)
				ctrl.FindForm().Close();
			// Deleting recursively also removes files the tests wrote, such as the LF copy of
			// weather.txt.
			Directory.Delete(dir, true);
		}

		static string Data(string name)
		{
			// Data files are looked up next to the test assembly, so they must be copied to an
			// output folder named data.
			return Path.Combine(Path.GetDirectoryName(typeof(ControlTests).Assembly.Location), "data", name);
		}

		void Import(Action<ImportDlg> choose, string file = "curves.csv")
		{
			// The import starts from a chart with no curves, so every curve that is checked comes
			// from the file.
			ctrl = Ui.NewChart(false);
			// Ui.Run answers the file dialog with the data file, then passes the ImportDlg to
			// choose and presses OK.
			Ui.Run(() => ctrl.Action(1), Ui.File(Data(file)), f =>
			{
				choose((ImportDlg)f);
				Ui.Press(f, "OK");
			});
			Ui.Paint(ctrl);
		}

		[Fact]
		public void ImportMakesAnEvenlySampledCurveOfEachChosenColumn()
		{
			Import(dlg =>
			{
				// Items 1 and 2 are a and b; item 0 stays unchecked, so exactly two curves are
				// expected.
				dlg.listYCol.SetItemChecked(1, true);
				dlg.listYCol.SetItemChecked(2, true);
			});
			CPointSet a = (CPointSet)ctrl.GetObject("a");
			CPointSet b = (CPointSet)ctrl.GetObject("b");
			Assert.Equal(2, ctrl.Scene.CurvesList.Count);
			Assert.Equal(new double[] {1, 2, 4, 8}, a.Y);
			Assert.Equal(new double[] {10, 20, 15, 5}, b.Y);
			// Without an x column, x runs 0, 1, 2, 3 from the default start and an interval of 1.
			Assert.Equal(new double[] {0, 1, 2, 3}, b.X);
			Assert.Equal(1, b.SampleInterval);
			// b's third sample is 15 at x = 2.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 2, 15)));
		}

		[Fact]
		public void ImportWithAnXColumnMakesXyCurves()
		{
			Import(dlg =>
			{
				// The column at combo index 2 gives the x values, a's 1, 2, 4, 8, and b is plotted
				// against them.
				dlg.comboXCol.SelectedIndex = 2;
				dlg.listYCol.SetItemChecked(2, true);
			});
			CPointSet b = (CPointSet)ctrl.GetObject("b");
			Assert.Single(ctrl.Scene.CurvesList);
			Assert.Equal(new double[] {1, 2, 4, 8}, b.X);
			Assert.Equal(new double[] {10, 20, 15, 5}, b.Y);
			// A sample interval of 0 marks a curve that keeps its own x values.
			Assert.Equal(0, b.SampleInterval);
		}

		[Fact]
		public void ImportReadsTabSeparatedColumns()
		{
			// With no column chosen, the tests expect a curve for every column of the file.
			Import(dlg => {}, "weather.txt");
			Assert.Equal(3, ctrl.Scene.CurvesList.Count);
			Assert.Equal(new double[] {0, 2.5, 7}, ((CPointSet)ctrl.GetObject("rain")).Y);
			// the same file with line ends of one byte
			string lf = Path.Combine(dir, "weather.txt");
			// The copy is the same data with CRLF line ends turned into LF.
			File.WriteAllText(lf, File.ReadAllText(Data("weather.txt")).Replace("\r\n", "\n"));
			Import(dlg => {}, lf);
			Assert.Equal(new double[] {12, 15, 11}, ((CPointSet)ctrl.GetObject("temp")).Y);
		}

		[Fact]
		public void ImportSkipsBlankLinesAndTakesNothingFromAFileWithoutColumnNames()
		{
			string blank = Path.Combine(dir, "blank.csv");
			File.WriteAllText(blank, "time, a, b\r\n0,1,10\r\n1,2,20\r\n\r\n");
			ctrl = Ui.NewChart(false);
			// The recorded texts are the file dialog, the import dialog, the message box and the
			// import dialog again; the message box becomes the last form seen, so the reopened
			// dialog gets the second answer.
			List<string> shown = Ui.Run(() => ctrl.Action(1), Ui.File(blank), f =>
			{
				((ImportDlg)f).txtFirstRow.Text = "first";
				Ui.Press(f, "OK");
			}, f =>
			{
				((ImportDlg)f).txtFirstRow.Text = "0";
				Ui.Press(f, "OK");
			});
			Assert.Equal("Please enter a number of rows to skip!", shown[2]);
			// The trailing blank line adds no row, so a keeps only the two data rows.
			Assert.Equal(new double[] {1, 2}, ((CPointSet)ctrl.GetObject("a")).Y);
			// An empty file and a file holding only a # line both have no header, so no curves are
			// made.
			foreach (string text in new[] {"", "# only a note\r\n"})
			{
				string empty = Path.Combine(dir, "empty.csv");
				File.WriteAllText(empty, text);
				Import(dlg => {}, empty);
				Assert.Empty(ctrl.Scene.CurvesList);
			}
		}

		[Fact]
		public void ExportInTheTrialPromptsForALicenceAndWritesNothing()
		{
			ctrl = Ui.NewChart();
			string file = Path.Combine(dir, "out.csv");
			// shown[0] is the file dialog title and shown[1] the licence prompt that follows it.
			List<string> shown = Ui.Run(() => ctrl.Action(2), Ui.File(file));
			Assert.StartsWith("Please get a license", shown[1]);
			Assert.False(File.Exists(file));
			ctrl.Scene.Objects.Clear();
			// With no objects left, the export shows no window at all.
			Assert.Empty(Ui.Run(() => ctrl.Action(2)));
		}

		[Fact]
		public void OpenWithoutItsMemoSaysTheDependentFileIsMissing()
		{
			ctrl = Ui.NewChart();
			string file = Path.Combine(dir, "lone.DAT");
			// The file exists but has no .memo file next to it, so the open stops before reading
			// anything.
			File.WriteAllText(file, "");
			List<string> shown = Ui.Run(() => ctrl.Action(3), Ui.File(file));
			Assert.Equal("The dependent file is missing.", shown.Last());
			// The two curves of the chart are still there after the failed open.
			Assert.Equal(2, ctrl.Scene.Objects.Count);
		}

		[Fact]
		public void OpenRefusesAFileThatHoldsOtherThanChartObjects()
		{
			ctrl = Ui.NewChart();
			string file = Path.Combine(dir, "list.DAT");
			using (FileStream fs = File.Create(file))
				new BinaryFormatter().Serialize(fs, new ArrayList {"not a curve"});
			File.WriteAllText(file + ".memo", "1");
			List<string> shown = Ui.Run(() => ctrl.Action(3), Ui.File(file), Ui.Ok);
			Assert.Equal("A scene file does not hold System.Collections.ArrayList.", shown.Last());
			Assert.DoesNotContain(ctrl.Scene.Objects.Cast<object>(), o => o is ArrayList);
			// the file is closed again
			File.Delete(file);
		}

		[Fact]
		public void SaveImageWritesTheFormatItsExtensionNames()
		{
			ctrl = Ui.NewChart();
			var formats = new Dictionary<string, ImageFormat> {{"png", ImageFormat.Png}, {"bmp", ImageFormat.Bmp}, {"jpg", ImageFormat.Jpeg}, {"gif", ImageFormat.Gif}, {"tif", ImageFormat.Tiff}};
			foreach (var format in formats)
			{
				string file = Path.Combine(dir, "chart." + format.Key);
				// Each round saves with a different extension, and the written format must follow
				// that extension.
				Ui.Run(() => ctrl.Action(7), Ui.File(file));
				using (Image image = Image.FromFile(file))
				{
					Assert.Equal(format.Value.Guid, image.RawFormat.Guid);
					// The image is the chart at its on-screen size.
					Assert.Equal(ctrl.ClientSize, image.Size);
				}
			}
		}

		[Fact]
		public void PrintPutsTheChartOnThePage()
		{
			ctrl = Ui.NewChart();
			// The PrintDocument is a private field, so reflection is needed to give it a preview
			// controller that records pages in memory instead of sending them to a printer.
			PrintDocument doc = (PrintDocument)typeof(CalteBexCtrl).GetField("printDocument1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
			PreviewPrintController preview = new PreviewPrintController();
			doc.PrintController = preview;
			Ui.Run(() => ctrl.Action(8), Ui.Ok);
			PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
			Assert.Single(pages);
			Bitmap page = new Bitmap(pages[0].Image);
			Point p = Ui.At(ctrl, 50, 40);
			// The test expects the chart at the same pixel offsets on the page as on screen, so a
			// sample of "points" must be dark there too.
			Assert.True(page.GetPixel(p.X, p.Y).GetBrightness() < 0.5);
		}

		[Fact]
		public void PropertyChangesShowOnTheChart()
		{
			ctrl = Ui.NewChart();
			// The right edge of the data area before the change is kept so a wider data area can
			// be detected once the legend is turned off.
			int right = ctrl.Scene.Geom.m_nDataRect.Right;
			List<string> shown = Ui.Run(() => ctrl.Action(10), f =>
			{
				((ConfigDlg)f).txtSampleInterval.Text = "";
				Ui.Press(f, "OK");
			}, f =>
			{
				ConfigDlg dlg = (ConfigDlg)f;
				dlg.checkBoxLegend.Checked = false;
				dlg.comboCursor.SelectedIndex = (int)CursorType.BY_CURSOR_VLINE;
				dlg.txtSampleInterval.Text = "0.5";
				dlg.txtStartValue.Text = "2";
				dlg.m_nForeGround = Color.Red;
				Ui.Press(f, "OK");
			});
			Ui.Paint(ctrl);
			// The blank sample interval is refused with a message, and the dialog opens again for
			// the second answer.
			Assert.Equal("Please enter numbers for the sample interval and the start value!", shown[1]);
			// A legend that is switched off is expected to report position −1.
			Assert.Equal(-1, ctrl.Scene.Geom.LegendPos);
			Assert.True(ctrl.Scene.Geom.m_nDataRect.Right > right);
			Assert.Equal(CursorType.BY_CURSOR_VLINE, ctrl.Scene.Cursor.m_nCursor);
			Assert.Equal(0.5, ctrl.Scene.SampleInterval);
			Assert.Equal(2, ctrl.Scene.StartValue);
			Assert.Equal(Color.Red, ctrl.Scene.RenderSetting.FontColor);

			Ui.Run(() => ctrl.Action(10), f =>
			{
				ConfigDlg dlg = (ConfigDlg)f;
				dlg.checkBoxLegend.Checked = true;
				dlg.comboLegend.SelectedIndex = 3;
				Ui.Press(f, "OK");
			});
			Ui.Paint(ctrl);
			// The legend position is expected to be one more than the combo index: index 3 gives
			// 4, which puts the legend below the data area.
			Assert.Equal(4, ctrl.Scene.Geom.LegendPos);
			Rectangle legend = ctrl.Scene.Geom.m_nLegendRect;
			Assert.True(legend.Y > ctrl.Scene.Geom.m_nDataRect.Bottom);
			// the legend's names show inside its box
			Assert.Contains(true, Enumerable.Range(legend.X + 3, legend.Width - 6).SelectMany(x => Enumerable.Range(legend.Y + 3, Math.Max(legend.Height - 6, 0)).Select(y => Ui.Dark(ctrl, new Point(x, y)))));
		}

		[Fact]
		public void PanDragsTheZoomedRangeAlong()
		{
			ctrl = Ui.NewChart();
			ctrl.Action(11);
			Ui.Drag(ctrl, Ui.At(ctrl, 20, 80), Ui.At(ctrl, 60, 30));
			double xMin = ctrl.hAxis.Minimum, yMin = ctrl.vAxis.Minimum;
			// After action 17, dragging 10 units left and 5 units down is expected to move the
			// range the other way: the minimums rise by about 10 and 5.
			ctrl.Action(17);
			Ui.Drag(ctrl, Ui.At(ctrl, 40, 50), Ui.At(ctrl, 30, 45));
			Assert.InRange(ctrl.hAxis.Minimum - xMin, 9, 11);
			Assert.InRange(ctrl.vAxis.Minimum - yMin, 4, 6);
		}

		[Fact]
		public void AxisDialogSetsRangeReverseAndGrid()
		{
			ctrl = Ui.NewChart();
			Rectangle axis = ctrl.Scene.Geom.m_nHAxisRect;
			// A right press in the middle of the horizontal axis opens the AxisDlg for that axis.
			Ui.Run(() => Ui.Mouse(ctrl, "MouseDown", MouseButtons.Right, axis.X + axis.Width / 2, axis.Y + axis.Height / 2), f =>
			{
				AxisDlg dlg = (AxisDlg)f;
				dlg.txtMin.Text = "10";
				dlg.txtMax.Text = "60";
				dlg.txtTickInterval.Text = "10";
				dlg.checkBoxRevDir.Checked = true;
				dlg.checkBoxMajorGrid.Checked = true;
				Ui.Press(f, "OK");
			});
			Ui.Paint(ctrl);
			Assert.Equal(10, ctrl.hAxis.Minimum);
			Assert.Equal(60, ctrl.hAxis.Maximum);
			// With the direction reversed, the smaller value 10 is drawn to the right of 60.
			Assert.True(ctrl.hAxis.WorldToScreen(10) > ctrl.hAxis.WorldToScreen(60));
			// x = 30 is on a major grid line for a tick of 10, and at y = 25 neither curve passes,
			// so a colour other than white can only come from the grid.
			Color grid = ctrl.Scene.MemoryBitmap.GetPixel(ctrl.hAxis.WorldToScreen(30), ctrl.vAxis.WorldToScreen(25));
			Assert.NotEqual(Color.White.ToArgb(), grid.ToArgb());
		}

		[Fact]
		public void ArrowAnnotationGoesFromPressToRelease()
		{
			ctrl = Ui.NewChart();
			FunctionAndAnnotationTests.Annotate(ctrl, "Point", Ui.At(ctrl, 20, 30), Ui.At(ctrl, 40, 70));
			// Index 2 follows the two curves, so the arrow is the first object added after them.
			CDrawItem arrow = (CDrawItem)ctrl.Scene.Objects[2];
			Assert.Equal(BYDrawItemType.ArrowMarker, arrow.Type);
			// Index 0 is expected to hold the press x (20) and index 3 the release y (70).
			Assert.InRange(arrow.m_nPosition[0], 19, 21);
			Assert.InRange(arrow.m_nPosition[3], 69, 71);
			// (30, 50) is halfway from (20, 30) to (40, 70), so the arrow line crosses it.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 30, 50)));
		}

		void Pick(params string[] names)
		{
			// Holding Ctrl makes each click add one curve to the pick, clicking each curve at its
			// second sample; the double-click at (0, 0) ends picking.
			ctrl.Action(16);
			Ui.HoldCtrl(true);
			foreach (string name in names)
			{
				CPointSet curve = (CPointSet)ctrl.GetObject(name);
				Click(Ui.At(ctrl, curve.X[1], curve.Y[1]));
			}
			Ui.HoldCtrl(false);
			Ui.Mouse(ctrl, "DoubleClick", MouseButtons.Left, 0, 0);
		}

		[Fact]
		public void GenerateCurveFromPickedCurves()
		{
			Import(dlg => {});
			Pick("a", "b");
			Ui.Run(() => ctrl.Action(22), f =>
			{
				FuncXDlg dlg = (FuncXDlg)f;
				dlg.chkBoxCurve.Checked = true;
				dlg.txtFuncX.Text = "a+b";
				dlg.txtName.Text = "sum";
				dlg.txtStart.Text = "0";
				dlg.txtEnd.Text = "3";
				dlg.txtInterval.Text = "1";
				Ui.Press(f, "OK");
			});
			// The sum of a and b at x = 0..3 is 1+10, 2+20, 4+15, 8+5.
			Assert.Equal(new double[] {11, 22, 19, 13}, ((CPointSet)ctrl.GetObject("sum")).Y);
		}

		[Fact]
		public void PickingCurveMovesItAndUndoesTheVerticalMoveUnlessCtrlIsHeld()
		{
			ctrl = Ui.NewChart();
			CPointSet sine = (CPointSet)ctrl.GetObject("sine");
			double y0 = sine.Y[0];
			ctrl.Action(19);
			// a press on the line between two samples picks the point of the line under it
			Point between = Ui.At(ctrl, 35.5, (sine.Y[35] + sine.Y[36]) / 2);
			Ui.Mouse(ctrl, "MouseDown", MouseButtons.Left, between.X, between.Y);
			Ui.Mouse(ctrl, "MouseUp", MouseButtons.Left, between.X, between.Y);
			Assert.InRange(ctrl.Scene.Cursor.CursorPoint.X, 35.3, 35.7);
			Assert.InRange(ctrl.Scene.Cursor.CursorPoint.Y, sine.Y[36] - 1, sine.Y[35] + 1);
			Ui.HoldCtrl(true);
			// With Ctrl held, the drag moves the curve 10 right and 10 up, and both moves stay
			// after the release.
			Ui.Drag(ctrl, Ui.At(ctrl, 45, sine.Y[45]), Ui.At(ctrl, 55, sine.Y[45] + 10));
			Ui.HoldCtrl(false);
			Assert.InRange(sine.X[0], 9, 11);
			Assert.InRange(sine.Y[0] - y0, 9, 11);
			// the chart is painted during the drag, then shows the curve back in place after the release
			Point from = Ui.At(ctrl, 55, sine.Y[45]), to = Ui.At(ctrl, 65, sine.Y[45] + 10);
			ctrl.Capture = true;
			Ui.Mouse(ctrl, "MouseDown", MouseButtons.Left, from.X, from.Y);
			Ui.Mouse(ctrl, "MouseMove", MouseButtons.Left, to.X, to.Y);
			ctrl.Update();
			Ui.Mouse(ctrl, "MouseUp", MouseButtons.Left, to.X, to.Y);
			ctrl.Capture = false;
			ctrl.Update();
			// Without Ctrl, the curve keeps a second 10 to the right, but the upward move is taken
			// back, so the total rise stays at about 10.
			Assert.InRange(sine.X[0], 19, 21);
			Assert.InRange(sine.Y[0] - y0, 9, 11);
			// The pixel check uses the curve's current sample, so it passes only if the curve is
			// drawn where it now lies.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, sine.X[16], sine.Y[16])));
		}

		void RightClickOn(string name, int index)
		{
			CPointSet curve = (CPointSet)ctrl.GetObject(name);
			Point p = Ui.At(ctrl, curve.X[index], curve.Y[index]);
			// A right press on a sample picks that curve for the context menu items used below.
			Ui.Mouse(ctrl, "MouseDown", MouseButtons.Right, p.X, p.Y);
		}

		[Fact]
		public void CurvePropertyShowsStatisticsAndChangesTheCurve()
		{
			ctrl = Ui.NewChart();
			RightClickOn("points", 2);
			string info = null, nameAtRetry = null;
			List<string> shown = Ui.Run(() => Ui.Menu(ctrl, "Curve Property"), f =>
			{
				CurveDlg dlg = (CurveDlg)f;
				dlg.txtLabel.Text = "renamed";
				dlg.txtLineWidth.Text = "wide";
				Ui.Press(f, "OK");
			}, f =>
			{
				CurveDlg dlg = (CurveDlg)f;
				nameAtRetry = dlg.m_pCurve.Name;
				dlg.txtLineWidth.Text = "1";
				info = dlg.richTxtInfo.Text;
				dlg.txtLabel.Text = "renamed";
				dlg.comboSymbol.SelectedIndex = (int)BYSymbol.FILLEDSQUARE;
				Ui.Find<RadioButton>(f, r => r.Text == "Secondary").Checked = true;
				Ui.Press(f, "OK");
			});
			Assert.Equal("Please enter numbers for the symbol size and the line width!", shown[1]);
			// nothing was taken from the refused entries
			Assert.Equal("points", nameAtRetry);
			// The mean of 20, 60, 40, 80, 30 is 230 / 5 = 46.
			Assert.Contains("Mean:  46", info);
			CPointSet curve = (CPointSet)ctrl.GetObject("renamed");
			CCurveProperty prop = (CCurveProperty)curve.Property;
			Assert.Equal(BYSymbol.FILLEDSQUARE, prop.Symbol);
			Assert.True(prop.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY));
		}

		[Fact]
		public void AddMarkerRefusesANameAlreadyUsed()
		{
			ctrl = Ui.NewChart();
			// A GUID makes the marker name new, so only the second attempt can clash with it.
			string name = "m" + Guid.NewGuid().ToString("N");
			RightClickOn("points", 2);
			List<string> shown = Ui.Run(() => Ui.Menu(ctrl, "Add Marker"), f =>
			{
				((CurveMarkerDlg)f).txtLabel.Text = name;
				Ui.Find<TextBox>(f, t => t.Name == "txtSize").Text = "";
				Ui.Press(f, "OK");
			}, f =>
			{
				Ui.Find<TextBox>(f, t => t.Name == "txtSize").Text = "5";
				Ui.Press(f, "OK");
			});
			Assert.Equal("Please enter a number for the size!", shown[1]);
			CPointSet curve = (CPointSet)ctrl.GetObject("points");
			Assert.Equal(name, curve.GetMarker(0).Name);
			Assert.Equal(2, curve.GetMarker(0).Index);
			RightClickOn("points", 3);
			shown = Ui.Run(() => Ui.Menu(ctrl, "Add Marker"), f =>
			{
				((CurveMarkerDlg)f).comboLabel.Text = name;
				Ui.Press(f, "OK");
			});
			Assert.Contains("Please try another name.", shown);
			Assert.Null(curve.GetMarker(1));
		}

		[Fact]
		public void EditPointDragsOnePointToANewValue()
		{
			ctrl = Ui.NewChart();
			RightClickOn("points", 2);
			Ui.Menu(ctrl, "Edit Point");
			// The drag starts on the third sample (50, 40) and moves it to y = 70, while x stays
			// the same.
			Ui.Drag(ctrl, Ui.At(ctrl, 50, 40), Ui.At(ctrl, 50, 70));
			CPointSet curve = (CPointSet)ctrl.GetObject("points");
			Assert.InRange(curve.Y[2], 69, 71);
			// The neighbouring samples keep 60 and 80, so only the dragged point changes.
			Assert.Equal(60, curve.Y[1]);
			Assert.Equal(80, curve.Y[3]);
		}

		[Fact]
		public void ModifyCurveReplacesYByAFunctionOfXAndY()
		{
			ctrl = Ui.NewChart();
			// a Reset before any zoom leaves the axes following the data
			ctrl.Action(13);
			RightClickOn("points", 2);
			Ui.Run(() => Ui.Menu(ctrl, "Modify Curve"), f =>
			{
				((FuncXDlg)f).txtFuncX.Text = "x+y";
				Ui.Press(f, "OK");
			});
			// x + y for x 10, 30, 50, 70, 90 and y 20, 60, 40, 80, 30 gives 30, 90, 90, 150, 120.
			Assert.Equal(new double[] {30, 90, 90, 150, 120}, ((CPointSet)ctrl.GetObject("points")).Y);
			Ui.Paint(ctrl);
			// The axis must grow to fit the new top value of 150.
			Assert.True(ctrl.vAxis.Maximum >= 150);
			// a function that can't be read leaves the curve as it is
			RightClickOn("points", 2);
			List<string> shown = Ui.Run(() => Ui.Menu(ctrl, "Modify Curve"), f =>
			{
				((FuncXDlg)f).txtFuncX.Text = "(x+y";
				Ui.Press(f, "OK");
			});
			Assert.Equal("The function could not be read.", shown.Last());
			Assert.Equal(new double[] {30, 90, 90, 150, 120}, ((CPointSet)ctrl.GetObject("points")).Y);
		}

		[Fact]
		public void DeleteCurveRemovesIt()
		{
			ctrl = Ui.NewChart();
			RightClickOn("points", 2);
			Ui.Menu(ctrl, "Delete Curve");
			Assert.Null(ctrl.GetObject("points"));
			// Only "sine" remains in the curve list.
			Assert.Single(ctrl.Scene.CurvesList);
		}

		[Fact]
		public void LeftClickShowsTheCrossCursorAtTheClickedValues()
		{
			ctrl = Ui.NewChart();
			Point p = Ui.At(ctrl, 25, 35);
			Ui.Mouse(ctrl, "MouseDown", MouseButtons.Left, p.X, p.Y);
			ctrl.Update();
			// A plain left press is expected to show the cross cursor at the pressed world point.
			Assert.Equal(CursorType.BY_CURSOR_CROSS, ctrl.Scene.CurCursor);
			Assert.InRange(ctrl.Scene.CursorPoint.X, 24, 26);
			Assert.InRange(ctrl.Scene.CursorPoint.Y, 34, 36);
			// At x = 25 the curves are near y = 50 and y = 74, so a dark pixel at y = 20 must come
			// from the cursor's vertical line.
			Assert.True(Ui.Dark(ctrl, Ui.At(ctrl, 25, 20)));
		}

		void Click(Point p)
		{
			Ui.Mouse(ctrl, "MouseDown", MouseButtons.Left, p.X, p.Y);
			Ui.Mouse(ctrl, "MouseUp", MouseButtons.Left, p.X, p.Y);
		}

		// a double-click presses twice, then reports the double-click
		void DoubleClick(Point p)
		{
			Click(p);
			Click(p);
			Ui.Mouse(ctrl, "DoubleClick", MouseButtons.Left, p.X, p.Y);
		}

		[Fact]
		public void IntegrateTakesWholeCurvesOrThePickedArea()
		{
			Import(dlg => {});
			// Trapezoids over x 0..3: time 0.5+1.5+2.5 = 4.5, a 1.5+3+6 = 10.5, b 15+17.5+10 =
			// 42.5.
			Assert.Equal(new[] {"time: 4.5\na: 10.5\nb: 42.5\n"}, Ui.Run(() => ctrl.Action(18)));
			ctrl.Action(14);
			// After action 14, two clicks at x = 0.9 and 2.1 are expected to bound a region that
			// contains only the samples at 1 and 2.
			Click(Ui.At(ctrl, 0.9, 5));
			Click(Ui.At(ctrl, 2.1, 12));
			DoubleClick(Ui.At(ctrl, 2, 3));
			Assert.Equal(pickingFlags.pickingNothing, ctrl.Scene.m_nPickingMode);
			// Between x = 1 and 2: time (1+2)/2 = 1.5, a (2+4)/2 = 3, b (20+15)/2 = 17.5.
			Assert.Equal(new[] {"time: 1.5\na: 3\nb: 17.5\n"}, Ui.Run(() => ctrl.Action(18)));
		}

		[Fact]
		public void CorrelationOfTheTwoPickedCurves()
		{
			Import(dlg => {});
			// Action 6 needs two picked curves and only shows a message until it has them.
			Assert.Equal(new[] {"Please pick two curves as data first."}, Ui.Run(() => ctrl.Action(6)));
			Pick("a", "b");
			Assert.Equal(new[] {"a and b: -0.625543"}, Ui.Run(() => ctrl.Action(6)));
			// a new pick starts empty
			Pick("b");
			// Picking only b starts a new, empty pick, so a is no longer counted.
			Assert.Equal(new[] {"Please pick two curves as data first."}, Ui.Run(() => ctrl.Action(6)));
		}

		[Fact]
		public void AddGradientMakesADerivativeCurveOfEachCurve()
		{
			Import(dlg => {});
			ctrl.Action(5);
			CPointSet gradient = (CPointSet)ctrl.GetObject("a gradient");
			Assert.Equal(new double[] {0, 1, 2, 3}, gradient.X);
			// End points use one-sided differences (2−1 = 1, 8−4 = 4) and inner points centred
			// ones ((4−1)/2 = 1.5, (8−2)/2 = 3).
			Assert.Equal(new double[] {1, 1.5, 3, 4}, gradient.Y);
			Assert.NotNull(ctrl.GetObject("b gradient"));
		}

		[Fact]
		public void AddNoiseStaysWithinFivePercentOfTheRange()
		{
			ctrl = Ui.NewChart();
			RightClickOn("points", 2);
			Ui.Menu(ctrl, "Add Noise");
			double[] y = ((CPointSet)ctrl.GetObject("points")).Y;
			double[] before = {20, 60, 40, 80, 30};
			// The y range of points is 80 − 20 = 60, and 5% of that is 3, so each change must stay
			// within ±3.
			Assert.All(Enumerable.Range(0, 5), i => Assert.InRange(y[i] - before[i], -3, 3));
			Assert.NotEqual(before, y);
		}

		[Fact]
		public void SmoothAveragesEachInnerPointWithItsNeighbours()
		{
			ctrl = Ui.NewChart();
			RightClickOn("points", 2);
			Ui.Menu(ctrl, "Smooth");
			// The inner points become 3-point means: (20+60+40)/3 = 40, (60+40+80)/3 = 60,
			// (40+80+30)/3 = 50; the end points stay.
			Assert.Equal(new double[] {20, 40, 60, 50, 30}, ((CPointSet)ctrl.GetObject("points")).Y);
		}

		void GenerateFromPoints(string name, bool xy)
		{
			Ui.Run(() => ctrl.Action(22), f =>
			{
				FuncXDlg dlg = (FuncXDlg)f;
				// Choosing the pick option means the curve's points come from clicks on the chart
				// after the dialog closes.
				dlg.radioBtnPick.Checked = true;
				dlg.radioBtnXY.Checked = xy;
				dlg.radioBtnSample.Checked = !xy;
				dlg.txtName.Text = name;
				Ui.Press(f, "OK");
			});
			// a double-click outside the data area before any point picks nothing
			DoubleClick(new Point(2, 2));
			Click(Ui.At(ctrl, 10, 20));
			Click(Ui.At(ctrl, 50, 60));
			// The double-click ends the pick; with the two clicks before it, three points are
			// expected.
			DoubleClick(Ui.At(ctrl, 90, 30));
		}

		[Fact]
		public void GenerateCurveFromPickedPoints()
		{
			ctrl = Ui.NewChart();
			GenerateFromPoints("xy", true);
			CPointSet xy = (CPointSet)ctrl.GetObject("xy");
			Assert.Equal(new double[] {10, 50, 90}, xy.X.Select(v => Math.Round(v)));
			Assert.Equal(new double[] {20, 60, 30}, xy.Y.Select(v => Math.Round(v)));
			// The list of picked points is emptied once the curve is made.
			Assert.Empty(ctrl.Scene.m_SelPts);
			GenerateFromPoints("sampled", false);
			CPointSet sampled = (CPointSet)ctrl.GetObject("sampled");
			// An evenly sampled curve starts at the first picked x, 10, and steps 1 per point, so
			// only the y values keep the clicked positions.
			Assert.Equal(new double[] {10, 11, 12}, sampled.X.Select(v => Math.Round(v)));
			Assert.Equal(new double[] {20, 60, 30}, sampled.Y.Select(v => Math.Round(v)));
		}
	}
}
