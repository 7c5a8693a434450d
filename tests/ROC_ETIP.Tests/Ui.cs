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
			var timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!form.Visible || !form.Modal || done.Contains(form) || Owned(form))
						continue;
					done.Add(form);
					texts.Add(MessageText(form));
					answer(form);
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return texts;
		}

		// A form whose own modal child is open waits for it.
		static bool Owned(Form form)
		{
			return Application.OpenForms.Cast<Form>().Any(f => f != form && f.Visible && f.Modal && f.Owner == form);
		}

		// Answers with the button of that text.
		public static Action<Form> Press(string text)
		{
			return form => Click(form, text);
		}

		public static void Click(Control parent, string text)
		{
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
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static string MessageText(Form form)
		{
			FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return field != null ? (string)field.GetValue(form) : form.Text;
		}

		public static string Text(string key)
		{
			return new System.Resources.ResourceManager("BradeVel.Drivers.ROC_ETIP.String",
				typeof(BradeVel.Drivers.ROC_ETIP.DriverProperty).Assembly).GetString(key);
		}
	}
}
