/*
 * Tests importing tag files into a new block from the node page, and exporting from the block
 * editor and importing the result back. Each test imports through the fixture's ImportIntoNewBlock
 * and answers the dialogs that follow. It then saves the node and reads the block back to compare
 * tags, structures and the IOIFile name, which takes the imported file's name without its
 * extension. Tags flattens a block into sorted "scope:name:type" strings, with ":alias" added for
 * aliases, so two blocks can be compared as arrays.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.ROC_ETIP;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class ImportTests : NodeFixture
	{
		[Fact]
		public void L5KFileBecomesANewBlock()
		{
			DriverControl page = OpenNode(4);
			var texts = ImportIntoNewBlock(page, DataFile("Plant.L5K"), Ui.Press("OK"));

			DriverStorage storage = Saved(page);
			Assert.Equal("Plant", m_Api["[node],IOIFile"]);
			Assert.StartsWith(Ui.Text("TAG_DATA_IMPORT_SUCCSES"), texts.Last());
			Assert.Equal(20, storage.PLCVersion);
			Assert.Equal(2, storage.GetDataType("Motor").SubItems.Count);
			Assert.Equal(20, storage.GetDataType("Label").CustomStringSize);
			Assert.Equal("Motor", storage.DataTypeName(storage.GetTag("0000!M1").DataType));
			Assert.True(storage.GetTag("0000!ALIAS1").IsAlias);
			Assert.NotNull(storage.GetTag("0000!DI1:I"));
			// LOCAL1 is program-scoped, so it is keyed under scope 0001 rather than the controller
			// scope 0000.
			Assert.NotNull(storage.GetTag("0001!LOCAL1"));
		}
	
		[Fact]
		public void TruncatedL5KFileIsReadToItsEnd()
		{
			DriverControl page = OpenNode(4);
			string path = Path.Combine(Path.GetTempPath(), "Cut.L5K");
			string text = File.ReadAllText(DataFile("Plant.L5K"));
			// The cut falls 13 characters into the M1 line, right after "M1 : Motor :=", so the
			// file ends in the middle of a declaration; the import still succeeds and keeps M1.
			File.WriteAllText(path, text.Substring(0, text.IndexOf("M1 : Motor := [0,0]") + 13));
			var texts = ImportIntoNewBlock(page, path, Ui.Press("OK"));

			Assert.StartsWith(Ui.Text("TAG_DATA_IMPORT_SUCCSES"), texts.Last());
			Assert.Contains("0:M1:Motor", Tags(Saved(page)));
		}

		// Yes to a new block in place of the selected one; no log.
		static void ReplaceBlock(Form form)
		{
			string text = Ui.MessageText(form);
			// The warning about replacing the selected block is answered Yes, the question about
			// writing a log No, and any other message OK.
			Ui.Click(form, text.StartsWith(Ui.Text("IOI_MSG_WARN_IMP_DATA_BLOCK")) ? "Yes" : text.EndsWith(Ui.Text("TAG_DATA_ASK_LOG")) ? "No" : "OK");
		}

		// Export in the editor: the project's file dialog in save mode, with the kind of CSV chosen.
		void Export(DriverControl page, string path, int kind)
		{
			// EditBlock opens the editor and clicks Export, which raises the file dialog; cbKind
			// picks the format before the path is entered (1 writes ENTRY rows, 0 writes the
			// RSLogix 5000 remark line, as the tests below check).
			EditBlock(page, editor => Ui.Click(editor, "Export..."), dialog =>
			{
				Ui.Find<ComboBox>(dialog, "cbKind").SelectedIndex = kind;
				ChooseFile(dialog, path);
			});
		}

		static string[] Tags(DriverStorage storage)
		{
			// TagCount is unsigned, so it is cast for Enumerable.Range; the tags are read by
			// position and sorted so that the order of storage does not matter.
			return Enumerable.Range(0, (int)storage.TagCount).Select(i => storage.GetTag(i))
				.Select(t => t.ScopeIndex + ":" + t.Name + ":" + storage.DataTypeName(t.DataType) + (t.IsAlias ? ":alias" : "")).OrderBy(t => t).ToArray();
		}

		[Fact]
		public void ExportInTheDriversFormatIsReadBackByTheImport()
		{
			DriverControl page = OpenNode(4);
			ImportIntoNewBlock(page, DataFile("Plant.L5K"), Ui.Press("OK"));
			string[] tags = Tags(Saved(page));
			string path = Path.Combine(Path.GetTempPath(), "PlantCopy.csv");
			Export(page, path, 1);
			Assert.Contains("ENTRY,Motor,Run,BOOL", File.ReadAllLines(path));

			// The second import replaces the selected block, and the copy is read back from index
			// 5 with series 4.
			ImportIntoNewBlock(page, path, ReplaceBlock);

			DriverStorage copy = Saved(page, 4, 5);
			Assert.Equal("PlantCopy", m_Api["[node],IOIFile"]);
			// The round trip must reproduce every tag and alias flag, the Motor members and the
			// Label string size.
			Assert.Equal(tags, Tags(copy));
			Assert.Equal(2, copy.GetDataType("Motor").SubItems.Count);
			Assert.Equal(20, copy.GetDataType("Label").CustomStringSize);
		}

		[Fact]
		public void RSLogixCsvExportIsReadBackByTheImport()
		{
			DriverControl page = NodeWithBlock();
			string path = Path.Combine(Path.GetTempPath(), "Rs.csv");
			Export(page, path, 0);
			Assert.Contains("remark,\"Version = RSLogix 5000 v37.00\"", File.ReadAllLines(path));
			// fields past the table's columns on the first tag's row, and no line break after the last row
			string[] lines = File.ReadAllLines(path);
			int first = Array.FindIndex(lines, line => line.StartsWith("TAG,"));
			lines[first] += ",a,b,c,d,e,f,g,h";
			File.WriteAllText(path, string.Join("\r\n", lines));

			ImportIntoNewBlock(page, path, ReplaceBlock);

			// The re-imported block holds only the two tags that NodeWithBlock created, with their
			// types kept.
			Assert.Equal(new[] { "0:Motor1:BOOL", "0:Speed:DINT" }, Tags(Saved(page, 4, 5)));
		}

		[Fact]
		public void Micro800VariablesBecomeANewBlock()
		{
			DriverControl page = OpenNode(5);
			// Series index 5 takes a variables CSV; the block is read back with series 5 at the
			// default index 4.
			ImportIntoNewBlock(page, DataFile("Variables.csv"), Ui.Press("OK"));

			DriverStorage storage = Saved(page, 5);
			Assert.Equal(new[] { "0:Count1:DINT", "0:Flags:BOOL", "0:Level:REAL" }, Tags(storage));
			// The array variable keeps its size in NameWithArray, while its key and its Tags entry
			// use the bare name.
			Assert.Equal("Flags[32]", storage.GetTag("0000!FLAGS").NameWithArray);
		}

		[Fact]
		public void FileOfAnotherTypeIsRefused()
		{
			DriverControl page = OpenNode(4);
			string path = Path.Combine(Path.GetTempPath(), "Plant.xml");
			File.WriteAllText(path, "<tags/>");

			// A file with an unknown extension is refused with TAG_DATA_FILE_TYPE_ERROR, and no
			// block appears in cbIOIFile.
			var texts = ImportIntoNewBlock(page, path, Ui.Press("OK"));

			Assert.Contains(Ui.Text("TAG_DATA_FILE_TYPE_ERROR"), texts);
			Assert.Equal(0, Ui.Find<ComboBox>(page, "cbIOIFile").Items.Count);
		}

		[Fact]
		public void LogIsWrittenForATagThatFailed()
		{
			DriverControl page = OpenNode(4);
			string dir = Path.Combine(Path.GetTempPath(), "roc_etip_log");
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "Broken.L5K");
			// A tag of an unknown type is inserted before Station, so exactly that tag fails
			// during the import.
			File.WriteAllText(path, File.ReadAllText(DataFile("Plant.L5K")).Replace("\t\tStation :", "\t\tPump : NOSUCHTYPE := 0;\r\n\t\tStation :"));
			string log = Path.Combine(dir, "Broken.log");
			// The log is deleted first so that the assertions read a log written by this run.
			File.Delete(log);

			// The save dialog is recognised by its Save button, and its editable file combo gets
			// the log path; other forms are message boxes, answered Yes to the log question and OK
			// otherwise.
			ImportIntoNewBlock(page, path, form =>
			{
				if (form.Controls.Count > 0 && Ui.All(form).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Save"))
				{
					Ui.All(form).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = log;
					Ui.Click(form, "Save");
				}
				else
					Ui.Click(form, Ui.MessageText(form).EndsWith(Ui.Text("TAG_DATA_ASK_LOG")) ? "Yes" : "OK");
			});

			string text = File.ReadAllText(log);
			Assert.Contains(Ui.Text("LOG_MSG_FAILEDTAG"), text);
			Assert.Contains("Pump", text);
		}
	}
}
