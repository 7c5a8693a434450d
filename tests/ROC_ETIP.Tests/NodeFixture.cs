using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.ROC_ETIP;
using Xunit;

namespace ROC_ETIP.Tests
{
	// A node of the host stand-in with its page shown, and the editor driven as a user would.
	public class NodeFixture
	{
		/// <summary>
		/// All tests in a class use driver id 0, so the page, the editor and the asserts share one
		/// set of properties and slots.
		/// </summary>
		protected readonly BradeVel.Drivers.ROC_ETIP.DriverProperty m_Property = new BradeVel.Drivers.ROC_ETIP.DriverProperty();
		protected readonly IDriverAPIs m_Api;

		public NodeFixture()
		{
			m_Api = m_Property.DriverAPIs(0);
			// A node starts at model "000"; OpenNode's series choice is what changes it.
			m_Api["[node],model"] = "000";
			m_Api["@string@appname"] = "Host";
		}

		protected DriverControl OpenNode(int series)
		{
			var page = Ui.Shown((DriverControl)m_Property.NewGUI(0, "guimachinelan"));
			page.UpdateData(false);
			// The series is chosen by its index in the combo; the tests use 4 and 5.
			Ui.Find<ComboBox>(page, "cbPlcSeries").SelectedIndex = series;
			return page;
		}

		// Fills the tag dialog: name, data type, first dimension.
		protected static void FillTag(Form tagEdit, string name, string dataType, int dim0)
		{
			Ui.Find<TextBox>(tagEdit, "tbTagName").Text = name;
			ComboBox types = Ui.Find<ComboBox>(tagEdit, "cbDataType");
			types.SelectedIndex = types.FindStringExact(dataType);
			Ui.Find<NumericUpDown>(tagEdit, "udDim0").Value = dim0;
			Ui.Click(tagEdit, "OK");
		}

		// The node's OK stores the block in the host's slot (blocks no node uses are kept); the block is then read back from there.
		protected DriverStorage Saved(DriverControl page, ushort series = 4, ushort index = 4)
		{
			// The result starts at 1 so that an UpdateData that never ran fails the assert.
			uint result = 1;
			Ui.Answering(Ui.Press("No"), () => result = page.UpdateData(true));
			Assert.Equal(0u, result);
			return Block(m_Api, series, index);
		}

		// The block as a fresh DriverStorage reads it from the host's slot.
		protected static DriverStorage Block(IDriverAPIs api, ushort series = 4, ushort index = 4)
		{
			var ext = new EXTFile();
			// All blocks live in ext-file slot 35; the index picks one of them.
			ext.LoadEXTFile(api, 35);
			var storage = new DriverStorage(series);
			Assert.True(storage.Load(ext, index));
			return storage;
		}

		protected static void Select(Form editor, params string[] tags)
		{
			ListBox list = Ui.Find<ListBox>(editor, "lbEntryList");
			list.ClearSelected();
			foreach (string tag in tags)
				list.SetSelected(list.FindString("    " + tag), true);
		}

		// New on the node page: the editor adds the tags (name, data type, first dimension), then OK.
		protected List<string> NewBlock(DriverControl page, params string[][] tags)
		{
			// Each Add... opens a TagEdit that takes the next tag, in the given order.
			var queue = new Queue<string[]>(tags);
			return Ui.Answering(form =>
			{
				if (form is IOIEntryList)
				{
					// Only the number of tags matters here; one Add... is clicked for each.
					foreach (string[] tag in tags)
						Ui.Click(form, "Add...");
					Ui.Click(form, "OK");
				}
				else if (form is TagEdit)
				{
					string[] tag = queue.Dequeue();
					FillTag(form, tag[0], tag[1], int.Parse(tag[2]));
					// A TagEdit still open after OK means its input was refused; Cancel closes it
					// so the editor can go on.
					if (form.Visible)
						Ui.Click(form, "Cancel");
				}
				else
					Ui.Click(form, "OK");
			}, () => Ui.Click(page, "New..."));
		}

		// Edit on the node page: work is done in the editor, then OK; dialogs are answered by answer.
		protected List<string> EditBlock(DriverControl page, System.Action<Form> work, System.Action<Form> answer)
		{
			return Ui.Answering(form =>
			{
				if (form is IOIEntryList)
				{
					work(form);
					Ui.Click(form, "OK");
				}
				else
					answer(form);
			}, () => Ui.Click(page, "Edit..."));
		}

		protected DriverControl NodeWithBlock()
		{
			DriverControl page = OpenNode(4);
			// Motor1 is a BOOL array with a first dimension of 32; Speed is a scalar DINT.
			NewBlock(page, new[] { "Motor1", "BOOL", "32" }, new[] { "Speed", "DINT", "0" });
			return page;
		}

		protected static string DataFile(string name)
		{
			// The data files are looked for in a Data folder next to the test assembly.
			return Path.Combine(Path.GetDirectoryName(typeof(NodeFixture).Assembly.Location), "Data", name);
		}

		// The project's file dialog: the file name typed in, the CSV separator left at comma.
		protected static void ChooseFile(Form dialog, string path)
		{
			Ui.Find<TextBox>(dialog, "tbFile").Text = path;
			Ui.Click(dialog, "OK");
		}

		// Import on the node page: the file becomes a new block; the summary is answered by answer.
		protected List<string> ImportIntoNewBlock(DriverControl page, string path, System.Action<Form> answer)
		{
			return Ui.Answering(form =>
			{
				// The file dialog is told apart from other forms by its tbFile box.
				if (form.Controls.Find("tbFile", true).Length > 0)
					ChooseFile(form, path);
				else
					answer(form);
			}, () => Ui.Click(page, "Import..."));
		}
	}
}
