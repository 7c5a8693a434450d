// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the HMI editor supplies the real one.
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl, IDriverControl
	{
		protected IDriverAPIs m_api;
		protected Hashtable m_TitleTbl = new Hashtable();
		protected bool m_IsSummary;
		private string m_Group;
		private StringBuilder m_Summary;

		public virtual string Group
		{
			get { return m_Group; }
			set { m_Group = value; }
		}

		// Handing the properties in loads them into the controls.
		public IDriverAPIs DriverAPIs
		{
			get { return m_api; }
			set
			{
				m_api = value;
				if (m_api != null)
					DoDataExchange(false);
			}
		}

		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		// Loads the properties into the controls in summary mode and returns the "title: value" lines.
		public object GetSummary()
		{
			CreateControl();
			m_IsSummary = true;
			m_Summary = new StringBuilder();
			try
			{
				DoDataExchange(false);
			}
			finally
			{
				m_IsSummary = false;
			}
			return m_Summary.ToString();
		}

		public uint UpdateData(bool bSave)
		{
			return DoDataExchange(bSave);
		}

		// Closes the host's window that shows this control, as a finished edit.
		public void PerformClosed(object sender, EventArgs e)
		{
			Form form = FindForm();
			if (form != null && form.Visible && form.Modal)
				form.DialogResult = DialogResult.OK;
		}

		public Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public void AddSummary(string key, string text)
		{
			AddLine(m_TitleTbl[key] as string ?? key, text);
		}

		private void AddLine(string title, string text)
		{
			if (m_Summary != null)
				m_Summary.AppendFormat("{0}: {1}\r\n", title, text);
		}

		private string Property(string key)
		{
			object value = m_api[key];
			string text = value == null ? null : value.ToString();
			if (text == null)
				m_api.GetDefaultProperty(key, ref text);
			return text;
		}

		public void DDX_Text(bool bSave, Control control, string key)
		{
			NumericUpDown number = control as NumericUpDown;
			if (bSave)
			{
				m_api[key] = number != null ? number.Value.ToString() : control.Text;
				return;
			}
			string text = Property(key);
			if (text != null)
			{
				if (number != null)
					number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, decimal.Parse(text)));
				else
					control.Text = text;
			}
			if (m_IsSummary)
				AddSummary(key, text ?? "");
		}

		public void DDX_Check(bool bSave, CheckBox check, string key)
		{
			if (bSave)
			{
				m_api[key] = check.Checked ? "1" : "0";
				return;
			}
			string text = Property(key);
			if (text != null)
				check.Checked = text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
			if (m_IsSummary)
				AddLine(m_TitleTbl[key] as string ?? check.Text, check.Checked.ToString());
		}

		public void DDX_Radio(bool bSave, RadioButton radio, string key, string value)
		{
			if (bSave)
			{
				if (radio.Checked)
					m_api[key] = value;
				return;
			}
			string text = Property(key);
			if (text != null)
				radio.Checked = text == value;
			if (m_IsSummary && radio.Checked)
				AddSummary(key, radio.Text);
		}

		public void DDX_Combo(bool bSave, ComboBox combo, string key, string[] values)
		{
			if (bSave)
			{
				if (combo.SelectedIndex >= 0 && combo.SelectedIndex < values.Length)
					m_api[key] = values[combo.SelectedIndex];
				return;
			}
			int index = Array.IndexOf(values, Property(key));
			if (index >= 0 && index < combo.Items.Count)
				combo.SelectedIndex = index;
			if (m_IsSummary && combo.SelectedItem != null)
				AddSummary(key, combo.SelectedItem.ToString());
		}
	}
}
