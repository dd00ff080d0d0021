using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CalteBex;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalteBex.Tests
{
	// Drives the chart as a user does: the host form of the example, mouse events, and answers to modal dialogs.
	static class Ui
	{
		// Mono's file dialog starts in the desktop folder and complains where there is none
		static Ui()
		{
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
		}

		// the example's host: a form filled by one chart with an evenly sampled curve and an x-y curve
		public static CalteBexCtrl NewChart(bool withCurves = true)
		{
			Form form = new Form();
			form.Size = new Size(800, 600);
			CalteBexCtrl ctrl = new CalteBexCtrl();
			ctrl.Dock = DockStyle.Fill;
			ctrl.Title = "Test chart";
			form.Controls.Add(ctrl);
			if (withCurves)
			{
				double[] y = new double[101];
				for (int i = 0; i < y.Length; i++)
					y[i] = 50 + 40 * Math.Sin(i / 10.0);
				ctrl.Scene.CreateCurve("sine", 0, 1, y);
				ctrl.Scene.CreateCurve("points", new double[] {10, 30, 50, 70, 90}, new double[] {20, 60, 40, 80, 30});
			}
			form.Show();
			Paint(ctrl);
			return ctrl;
		}

		public static void Paint(CalteBexCtrl ctrl)
		{
			// Update paints at once what Invalidate marked; DoEvents then drains the messages
			// queued so far.
			ctrl.Invalidate();
			ctrl.Update();
			Application.DoEvents();
		}

		// runs the action while each modal form that shows is handed, in turn, to the next answer;
		// message boxes are closed; returns the title of each form and the text of each message box that showed
		public static List<string> Run(Action action, params Action<Form>[] answers)
		{
			List<string> messages = new List<string>();
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			// A modal dialog runs its own message loop, so this timer keeps ticking while the
			// action waits on it.
			Timer timer = new Timer();
			timer.Interval = 50;
			Form last = null;
			// an error in an answer, or in the dialog's handler it calls, closes the open dialogs and fails the run
			Exception error = null;
			timer.Tick += delegate
			{
				ArrayList forms = new ArrayList(Application.OpenForms);
				// Open forms are listed oldest first; reversing them handles the topmost modal
				// form, such as a message box over its dialog, before the form beneath.
				forms.Reverse();
				foreach (Form f in forms)
				{
					// The form last handled is skipped, so a dialog still closing after its answer
					// is not answered twice.
					if (!f.Modal || f == last || !f.Visible)
						continue;
					last = f;
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
					// A message box takes no answer from the queue and is only closed, so the
					// answers line up with the dialogs alone.
					Action<Form> answer = text == null && queue.Count > 0 ? queue.Dequeue() : (Action<Form>)(g => g.Close());
					// The answer runs after the tick returns, inside the dialog's own modal loop,
					// so a dialog it opens is found by a later tick.
					f.BeginInvoke(new Action(() =>
					{
						try
						{
							answer(f);
						}
						catch (Exception e)
						{
							error = error ?? e;
							// Closing every modal form ends the modal loops, so the action returns
							// and the error can be thrown.
							foreach (Form open in new ArrayList(Application.OpenForms))
								if (open.Modal)
									open.Close();
						}
					}));
					// One form per tick: each answer runs before the next open form is looked at.
					break;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
			}
			if (error != null)
				throw new InvalidOperationException("A dialog failed", error);
			return messages;
		}

		// presses the button with this text on a form
		public static void Press(Control form, string text)
		{
			Button b = Find<Button>(form, c => c.Text == text);
			b.PerformClick();
		}

		// answers a file dialog with this file name
		public static Action<Form> File(string name)
		{
			return f =>
			{
				Label label = Find<Label>(f, c => c.Text == "File name:");
				// The name box is the combo box level with the "File name:" label, within 10
				// pixels.
				Find<ComboBox>(f, c => Math.Abs(c.Top - label.Top) < 10).Text = name;
				Press(f, f.Text == "Save" || f.Text.StartsWith("Save") ? "Save" : "Open");
			};
		}

		public static Action<Form> Ok = f => Press(f, "OK");

		public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T t = c as T;
				if (t != null && match(t))
					return t;
				// Depth first: the first match in control order wins, and null comes back when
				// nothing matches.
				T inner = Find(c, match);
				if (inner != null)
					return inner;
			}
			return null;
		}

		// clicks an item of the control's context menu
		public static void Menu(CalteBexCtrl ctrl, string text)
		{
			// An item that is missing is not an error; nothing is clicked.
			foreach (MenuItem m in ctrl.ContextMenu.MenuItems)
				if (m.Text == text)
					m.PerformClick();
		}

		// holds the Ctrl key down in Mono's keyboard state, or lets it go
		public static void HoldCtrl(bool down)
		{
			Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			object driver = xplat.GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(driver);
			byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
			// The high bit marks a key as down, and Ctrl alone is pressed this way, so
			// Control.ModifierKeys reports Ctrl for the clicks and drags that follow.
			state[(int)Keys.ControlKey] = (byte)(down ? 0x80 : 0);
		}

		public static void Mouse(CalteBexCtrl ctrl, string what, MouseButtons button, int x, int y)
		{
			MethodInfo m = typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance);
			// The protected handler is called directly, so the event skips the message queue and
			// is handled before this returns. The click count is always 1.
			m.Invoke(ctrl, new object[] {new MouseEventArgs(button, 1, x, y, 0)});
		}

		public static void Drag(CalteBexCtrl ctrl, Point from, Point to)
		{
			// Capture is held so the moves and the release reach the control as one drag. One move
			// halfway comes before the move to the end.
			ctrl.Capture = true;
			Mouse(ctrl, "MouseDown", MouseButtons.Left, from.X, from.Y);
			Mouse(ctrl, "MouseMove", MouseButtons.Left, (from.X + to.X) / 2, (from.Y + to.Y) / 2);
			Mouse(ctrl, "MouseMove", MouseButtons.Left, to.X, to.Y);
			Mouse(ctrl, "MouseUp", MouseButtons.Left, to.X, to.Y);
			ctrl.Capture = false;
			Paint(ctrl);
		}

		// the screen point of a world point on the primary axes
		public static Point At(CalteBexCtrl ctrl, double x, double y)
		{
			return new Point(ctrl.hAxis.WorldToScreen(x), ctrl.vAxis.WorldToScreen(y));
		}

		// whether the chart's bitmap holds a dark pixel within a pixel of this point
		public static bool Dark(CalteBexCtrl ctrl, Point p)
		{
			Bitmap bmp = ctrl.Scene.MemoryBitmap;
			// The 3 by 3 block allows a one-pixel rounding between world and screen. The point
			// must be at least a pixel inside the bitmap.
			for (int dx = -1; dx <= 1; dx++)
				for (int dy = -1; dy <= 1; dy++)
				{
					Color c = bmp.GetPixel(p.X + dx, p.Y + dy);
					// White sums to 765 and pure red to 255, so any strongly coloured or dark line
					// counts.
					if (c.R + c.G + c.B < 300)
						return true;
				}
			return false;
		}
	}
}
