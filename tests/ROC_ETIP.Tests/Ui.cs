using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ROC_ETIP.Tests
{
	// Answers the modal message boxes and dialogs that open while a test works, as a user would.
	static class Ui
	{
		// Runs action; each modal form that shows meanwhile is handed to answer. Returns the texts of the message boxes.
		public static List<string> Answering(Action<Form> answer, Action action)
		{
			var texts = new List<string>();
			var done = new HashSet<Form>();
			// The watcher is started before action, so dialogs that open inside action are seen.
			Timer timer = Watch(answer, texts, done);
			try { action(); }
			finally { timer.Dispose(); }
			return texts;
		}

		// A timer does not tick again while its handler waits in a dialog, so each answer gets its own watcher.
		static Timer Watch(Action<Form> answer, List<string> texts, HashSet<Form> done)
		{
			var timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// The forms are copied first, because answering opens and closes forms while the
				// loop runs.
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					// done keeps a form that is still open on a later tick from being answered
					// twice.
					if (!form.Visible || !form.Modal || done.Contains(form))
						continue;
					done.Add(form);
					texts.Add(MessageText(form));
					// The inner watcher answers dialogs that this answer opens, and it stops when
					// the answer returns.
					Timer inner = Watch(answer, texts, done);
					try { answer(form); }
					finally { inner.Dispose(); }
				}
			};
			timer.Start();
			return timer;
		}

		// Shows a driver page in a window, as the host does.
		public static T Shown<T>(T page) where T : Control
		{
			var window = new Form { ClientSize = page.Size };
			window.Controls.Add(page);
			window.Show();
			return page;
		}

		// Answers with the button of that text.
		public static Action<Form> Press(string text)
		{
			return form => Click(form, text);
		}

		public static void Click(Control parent, string text)
		{
			// Mnemonic ampersands are removed so that "&OK" matches "OK". First throws if no
			// button matches.
			Button button = All(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
			button.PerformClick();
		}

		public static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in All(child))
					yield return grandChild;
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants. A missing name throws IndexOutOfRangeException.
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static string MessageText(Form form)
		{
			FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			// Message forms keep their text in the private field msgbox_text. Other forms fall
			// back to their caption.
			return field != null ? (string)field.GetValue(form) : form.Text;
		}

		public static string Text(string key)
		{
			return new System.Resources.ResourceManager("BradeVel.Drivers.ROC_ETIP.String",
				typeof(BradeVel.Drivers.ROC_ETIP.DriverProperty).Assembly).GetString(key);
		}
	}
}
