/*
 * Tests user-defined structures in a block through the block editor's data type mode and the
 * DataType dialog. AddStructures opens the editor once, switches it to data type mode, and clicks
 * Add once for each name-and-members pair. Each DataType dialog is answered in turn by
 * FillStructure, with next tracking the pair; any other form gets OK. Members reach the dialog
 * through the clipboard and the Paste members button. Each test then saves the node and reads the
 * block back to confirm what was kept.
 */
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.ROC_ETIP;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class StructureTests : NodeFixture
	{
		// The structure dialog: name, and members pasted as "name<TAB>type" rows.
		static void FillStructure(Form dialog, string name, string members)
		{
			Ui.Find<ComboBox>(dialog, "comboName").Text = name;
			Clipboard.SetText(members);
			Ui.Click(dialog, "Paste members");
			Ui.Click(dialog, "OK");
		}

		static void DataTypeMode(Form editor, params string[] selected)
		{
			// PerformClick on the radio button switches the list to data types; FindStringExact
			// matches whole names, unlike the prefix search in the fixture's Select.
			Ui.Find<RadioButton>(editor, "radioDataType").PerformClick();
			ListBox list = Ui.Find<ListBox>(editor, "lbEntryList");
			list.ClearSelected();
			foreach (string name in selected)
				list.SetSelected(list.FindStringExact(name), true);
		}

		// Adds the structures to the node's block, each answered by FillStructure with its name and members.
		void AddStructures(DriverControl page, params string[] namesAndMembers)
		{
			// next advances by two for each dialog, so the pairs are used in the order of the Add
			// clicks.
			int next = 0;
			EditBlock(page, editor =>
			{
				DataTypeMode(editor);
				for (int i = 0; i < namesAndMembers.Length; i += 2)
					Ui.Click(editor, "Add...");
			}, form =>
			{
				if (form is DataType)
				{
					FillStructure(form, namesAndMembers[next], namesAndMembers[next + 1]);
					next += 2;
				}
				else
					Ui.Click(form, "OK");
			});
		}

		[Fact]
		public void StructureAndATagOfItAreSavedInTheBlock()
		{
			DriverControl page = NodeWithBlock();
			// Speed is a DINT array of 4, yet it counts as one member, so Motor has 2.
			AddStructures(page, "Motor", "Run\tBOOL\r\nSpeed\tDINT[4]");
			EditBlock(page, editor => Ui.Click(editor, "Add..."), form => FillTag(form, "M1", "Motor", 0));
			DriverStorage storage = Saved(page);
			DataTypeEntry motor = storage.GetDataType("Motor");
			Assert.Equal(2, motor.SubItems.Count);
			Assert.Equal("Motor", storage.DataTypeName(storage.GetTag("0000!M1").DataType));
		}

		[Fact]
		public void StructureDialogRefusesBadNamesAndRecursiveMembers()
		{
			DriverControl page = NodeWithBlock();
			AddStructures(page, "Motor", "Run\tBOOL");
			bool stayedOpen = false;
			// In one editor session, a new structure is filled three times with bad input (an
			// empty name, members a and A, and the size x). Then Motor is opened and given a
			// member of its own type.
			var texts = EditBlock(page, editor =>
			{
				DataTypeMode(editor);
				Ui.Click(editor, "Add...");
				DataTypeMode(editor, "Motor");
				Ui.Click(editor, "Edit...");
			}, form =>
			{
				if (form is DataType)
				{
					if (Ui.Find<ComboBox>(form, "comboName").Text == "Motor")
					{
						FillStructure(form, "Motor", "Inner\tMotor");
						// If the form is still visible after OK, the member of type Motor was
						// refused.
						stayedOpen = form.Visible;
					}
					else
					{
						FillStructure(form, "", "A\tDINT");
						FillStructure(form, "Pump", "A\tDINT\r\na\tINT");
						FillStructure(form, "Pump", "A\tDINT[x]");
					}
					// Cancel closes each dialog without keeping it, so Motor keeps its single
					// member.
					Ui.Click(form, "Cancel");
				}
				else
					Ui.Click(form, "OK");
			});

			Assert.Contains(Ui.Text("STRUCTURE_NAME_LENGTH"), texts);
			Assert.Contains(Ui.Text("SUBENTRY_REDUNDENT") + "a", texts);
			Assert.Contains(Ui.Text("DATATYPE_HAS_NO_MEMBER"), texts);
			Assert.True(stayedOpen);
			Assert.Equal(1, Saved(page).GetDataType("Motor").SubItems.Count);
		}

		[Fact]
		public void DeleteIsRefusedForAStructureInUse()
		{
			DriverControl page = NodeWithBlock();
			// Line has a member of type Motor, and tags of both types are added, so Motor is used
			// by a structure and by a tag, while Line is used by a tag.
			AddStructures(page, "Motor", "Run\tBOOL", "Line", "First\tMotor");
			EditBlock(page, editor => Ui.Click(editor, "Add..."), form => FillTag(form, "L1", "Line", 0));
			EditBlock(page, editor => Ui.Click(editor, "Add..."), form => FillTag(form, "M1", "Motor", 0));
			var texts = EditBlock(page, editor =>
			{
				DataTypeMode(editor, "Motor");
				Ui.Click(editor, "Delete");
				DataTypeMode(editor, "Line");
				Ui.Click(editor, "Delete");
			}, form => Ui.Click(form, Ui.MessageText(form) == Ui.Text("STRUCTURE_USED_TAG") ? "No" : Ui.MessageText(form).StartsWith(Ui.Text("IOI_MSG_DELETE_STRUCTURE")) ? "Yes" : "OK"));

			Assert.Contains(string.Format(Ui.Text("STRUCTURE_USED_STRUCTURE"), "Line"), texts);
			Assert.Contains(Ui.Text("STRUCTURE_USED_TAG"), texts);
			DriverStorage storage = Saved(page);
			Assert.NotNull(storage.GetDataType("Motor"));
			Assert.NotNull(storage.GetDataType("Line"));

			// forced, as a version change does: the structure using it and the tags of both go with it
			Assert.Equal(DATATYPE_ERR.VALID, storage.DeleteDataType("Motor", true));
			Assert.Null(storage.GetDataType("Line"));
			Assert.Null(storage.GetTag("0000!M1"));
			Assert.Null(storage.GetTag("0000!L1"));
		}

		[Fact]
		public void EditThatIsNotAddedKeepsTheStructure()
		{
			DriverControl page = NodeWithBlock();
			AddStructures(page, "Motor", "Run\tBOOL", "Valve", "Open\tBOOL");
			var texts = EditBlock(page, editor =>
			{
				DataTypeMode(editor, "Motor");
				Ui.Click(editor, "Edit...");
			}, form =>
			{
				if (form is DataType)
				{
					// the name of the other structure typed in, then OK
					ComboBox name = Ui.Find<ComboBox>(form, "comboName");
					// The name box is focused and then left for the OK button, as a user's typing
					// would; the IOI_MSG_STRUCTURE_EXISTS question is answered No and the dialog
					// is cancelled, so neither structure changes.
					name.Focus();
					name.Text = "Valve";
					Ui.Find<Button>(form, "btOK").Focus();
					Ui.Click(form, "OK");
					Ui.Click(form, "Cancel");
				}
				else
					Ui.Click(form, Ui.MessageText(form) == Ui.Text("IOI_MSG_STRUCTURE_EXISTS") ? "No" : "OK");
			});

			Assert.Contains(Ui.Text("IOI_MSG_STRUCTURE_EXISTS"), texts);
			DriverStorage storage = Saved(page);
			Assert.Equal("Run", ((SubEntry)storage.GetDataType("Motor").SubItems[0]).Name);
			Assert.Equal("Open", ((SubEntry)storage.GetDataType("Valve").SubItems[0]).Name);
		}

		[Fact]
		public void StringTypeBecomesAStructureOfItsOwn()
		{
			DriverControl page = NodeWithBlock();
			string proposed = null;
			var texts = EditBlock(page, editor =>
			{
				DataTypeMode(editor);
				Ui.Click(editor, "Add...");
				DataTypeMode(editor, "Str20");
				// The menu handler that makes a structure from a string type is not public, so it
				// is invoked by reflection while Str20 is selected.
				typeof(IOIEntryList).GetMethod("menuCreateStr_Click", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(editor, new object[] { null, System.EventArgs.Empty });
			}, form =>
			{
				if (form is DataType)
				{
					Ui.Find<ComboBox>(form, "comboName").Text = "Str20";
					Ui.Find<CheckBox>(form, "chkCustomStr").Checked = true;
					Ui.Find<NumericUpDown>(form, "udMaxChar").Value = 20;
					Ui.Click(form, "OK");
				}
				else if (form is StringStructNameDlg)
				{
					// The proposed name is the string type's name plus "_Struct"; "real" is
					// refused with BUILTIN_TYPE_NOT_CHANGABLE, then the proposal is put back and
					// accepted.
					TextBox name = Ui.Find<TextBox>(form, "tbName");
					proposed = name.Text;
					name.Text = "real";
					Ui.Click(form, "OK");
					name.Text = proposed;
					Ui.Click(form, "OK");
				}
				else
					Ui.Click(form, Ui.MessageText(form) == Ui.Text("IOI_MSG_STRUCTURE_EXISTS") ? "Yes" : "OK");
			});

			Assert.Equal("Str20_Struct", proposed);
			Assert.Contains(Ui.Text("BUILTIN_TYPE_NOT_CHANGABLE"), texts);
			DriverStorage storage = Saved(page);
			Assert.Equal(0, storage.GetDataType("REAL").SubItems.Count);
			Assert.Equal(20, storage.GetDataType("Str20").CustomStringSize);
			// The generated Str20_Struct has two members, and Str20 keeps its custom size of 20.
			Assert.Equal(2, storage.GetDataType("Str20_Struct").SubItems.Count);
		}

		[Fact]
		public void ControllerVersionIsKeptAfterSave()
		{
			DriverControl page = NodeWithBlock();
			// Choosing the first version entry asks IOI_MSG_SWITCH_TO_LOW, which is answered Yes;
			// the saved block then has version 13, and the editor reopens showing v13.
			var texts = EditBlock(page, editor => Ui.Find<ComboBox>(editor, "cmbVer").SelectedIndex = 0, Ui.Press("Yes"));

			Assert.Contains(Ui.Text("IOI_MSG_SWITCH_TO_LOW"), texts);
			Assert.Equal(13, Saved(page).PLCVersion);
			string version = null;
			EditBlock(page, editor => version = Ui.Find<ComboBox>(editor, "cmbVer").Text, Ui.Press("OK"));
			Assert.Equal("v13", version);
		}
	}
}
