/*
 * xUnit tests that open the ROC_ETIP node page through NodeFixture and then drive the block editor
 * and its dialogs with the Ui helpers. Scripted answers are given to each form that opens.
 * Afterwards the tests check the node properties and the DriverStorage that was saved.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.ROC_ETIP;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class BlockTests : NodeFixture
	{
		[Fact]
		public void NewBlockWithTwoTagsIsSavedAndStoredByTheNode()
		{
			DriverControl page = NodeWithBlock();
			Assert.Equal(0u, page.UpdateData(true));

			// The model is stored as a five-digit string, and the node's block is recorded under
			// the extfile@model4 key.
			Assert.Equal("00004", m_Api["[node],model"]);
			Assert.Equal("TagData1", m_Api["[node],IOIFile"]);
			Assert.Equal("1,TagData1", m_Api["extfile@model4"]);
			DriverStorage storage = Saved(page);
			Assert.Equal(2u, storage.TagCount);
			// Tag keys are scope 0 in four hex digits and the upper-cased name.
			TagEntry motor = storage.GetTag("0000!MOTOR1");
			Assert.Equal("BOOL", storage.DataTypeName(motor.DataType));
			Assert.Equal(1u, storage.RefCount);
		}
	
		[Fact]
		public void EditChangesATagAndDeleteRemovesOne()
		{
			DriverControl page = NodeWithBlock();
			EditBlock(page, editor =>
			{
				Select(editor, "Speed");
				Ui.Click(editor, "Edit...");
				Select(editor, "Motor1");
				Ui.Click(editor, "Delete");
			}, form =>
			{
				// The Edit click opens a TagEdit, which is given type INT; any other form, such as
				// the delete confirmation, is answered Yes.
				if (form is TagEdit)
					FillTag(form, "Speed", "INT", 0);
				else
					Ui.Click(form, "Yes");
			});
			DriverStorage storage = Saved(page);
			Assert.Equal(1u, storage.TagCount);
			Assert.Null(storage.GetTag("0000!MOTOR1"));
			Assert.Equal("INT", storage.DataTypeName(storage.GetTag("0000!SPEED").DataType));
		}

		[Fact]
		public void EnableCheckBoxDisablesAndEnablesTheSelectedTags()
		{
			DriverControl page = NodeWithBlock();
			int disabled = -1, enabledAgain = -1;
			EditBlock(page, editor =>
			{
				// Reads the editor's private storage by reflection, so the enabled count can be
				// taken while the editor is still open.
				var storage = (DriverStorage)typeof(IOIEntryList).GetField("m_DriverStorage",
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(editor);
				Select(editor, "Motor1", "Speed");
				CheckBox enable = Ui.Find<CheckBox>(editor, "chkEnable");
				enable.Checked = false;
				// Unchecking with both tags selected leaves none enabled; rechecking with only
				// Speed selected enables exactly one.
				disabled = (int)storage.GetEnableTagCount();
				Select(editor, "Speed");
				enable.Checked = true;
				enabledAgain = (int)storage.GetEnableTagCount();
			}, Ui.Press("Yes"));

			Assert.Equal(0, disabled);
			Assert.Equal(1, enabledAgain);
		}

		[Fact]
		public void BlockWithoutEnabledTagIsRefused()
		{
			DriverControl page = OpenNode(4);
			var texts = Ui.Answering(form =>
			{
				if (form is IOIEntryList)
				{
					Ui.Click(form, "OK");
					Ui.Click(form, "Cancel");
				}
				else
					Ui.Click(form, "OK");
			}, () => Ui.Click(page, "New..."));

			Assert.Contains(string.Format(Ui.Text("TAG_DATA_ONE"), "TagData1"), texts);
			Assert.Null(m_Api["extfile@model4"]);
		}

		[Fact]
		public void TagEditRefusesANameAlreadyInTheScope()
		{
			DriverControl page = OpenNode(4);
			// "SPEED" differs from "Speed" only in case, so the second tag must be refused as a
			// duplicate.
			var texts = NewBlock(page, new[] { "Speed", "DINT", "0" }, new[] { "SPEED", "INT", "0" });

			Assert.Contains(Ui.Text("CONTROLLER_TAG_NAME_DUPLICATE"), texts);
		}

		[Fact]
		public void NodeDeletedReleasesTheBlockAndOffersToDeleteItForTheLastUser()
		{
			DriverControl page = NodeWithBlock();
			Assert.Equal(0u, page.UpdateData(true));

			// NodeDeleted for model 4 asks whether to delete the block, and the test answers Yes.
			var texts = Ui.Answering(Ui.Press("Yes"), () => m_Property.NodeDeleted(0, 4));

			Assert.Contains(Ui.Text("IOI_MSG_DELETE_FILE") + "\r\n\tTagData1", texts);
			Assert.Equal("0,", m_Api["extfile@model4"]);
		}
	}
}
