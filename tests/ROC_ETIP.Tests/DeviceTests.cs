/*
 * Tests the device pages that edit a single address. The host's dev,model and dev,address values
 * are set before NewGUI builds the page, and UpdateData(false) loads them into the controls.
 * Clicking ENT or ENTER writes the composed address back to dev,address. Shown joins the texts of
 * the visible, non-empty address controls with spaces, so only the parts actually on screen are
 * compared.
 */
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class DeviceTests : NodeFixture
	{
		// The host opens the device page with the node's model and the address to edit.
		DriverControl OpenDevice(string group, string model, string address)
		{
			m_Api["dev,model"] = model;
			m_Api["dev,address"] = address;
			var page = Ui.Shown((DriverControl)m_Property.NewGUI(0, group));
			page.UpdateData(false);
			return page;
		}

		static string Shown(DriverControl page)
		{
			var names = new[] { "ComboDeviceType", "ComboFileNum", "ComboSlotNum", "EditAddress", "ComboSubElementNum" };
			return string.Join(" ", names.Select(n => Ui.Find<Control>(page, n)).Where(c => c.Visible && c.Text.Length > 0).Select(c => c.Text));
		}

		[Fact]
		public void Slc500AddressesAreComposedAndReadBack()
		{
			DriverControl bit = OpenDevice("guibitdevice", "000", null);
			Ui.Find<ComboBox>(bit, "ComboDeviceType").Text = "T";
			Ui.Find<ComboBox>(bit, "ComboFileNum").Text = "4";
			Ui.Find<TextBox>(bit, "EditAddress").Text = "";
			// The keypad buttons append digits to the cleared EditAddress box, giving element 12.
			Ui.Click(bit, "1");
			Ui.Click(bit, "2");
			Ui.Find<ComboBox>(bit, "ComboSubElementNum").Text = "DN";
			Ui.Click(bit, "ENT");
			Assert.Equal("T4:12/DN", m_Api["dev,address"]);
			Assert.Equal("T 4 12 DN", Shown(OpenDevice("guibitdevice", "000", "T4:12/DN")));

			// The input address I1:0.2/3 shows as four parts, with no 1 among them.
			Assert.Equal("I 0 2 3", Shown(OpenDevice("guibitdevice", "000", "I1:0.2/3")));

			DriverControl word = OpenDevice("guiworddevice", "000", "N7:10");
			Assert.Equal("N 7 10", Shown(word));
			Ui.Find<TextBox>(word, "EditAddress").Text = "";
			Ui.Click(word, "3");
			Ui.Click(word, ".");
			// The word page's keypad also accepts a decimal point.
			Assert.Equal("3.", Ui.Find<TextBox>(word, "EditAddress").Text);
		}

		[Fact]
		public void AddressThatDoesNotParseFallsBackToTheDefault()
		{
			// The unparsable address Q7:x1 is replaced by N7:0, both in dev,address and on the
			// page.
			DriverControl page = OpenDevice("guiworddevice", "000", "Q7:x1");

			Assert.Equal("N7:0", m_Api["dev,address"]);
			Assert.Equal("N 7 0", Shown(page));
		}

		[Fact]
		public void NativeTagIsPickedFromTheTreeOfTheBlock()
		{
			Saved(NodeWithBlock());
			// With model 00004, the page lists the block saved just before as a tree of tags;
			// selecting Speed and pressing ENTER stores the bare tag name as the address.
			DriverControl page = OpenDevice("guiworddevice", "00004", null);
			TreeView tree = Ui.Find<TreeView>(page, "tvEntryList");

			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Text == "Speed");
			Ui.Click(page, "ENTER");

			Assert.Equal("Speed", m_Api["dev,address"]);
		}
	}
}
