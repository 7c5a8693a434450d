/*
 * Tests the node settings page that NewGUI builds for "guimachinelan". UpdateData(false) loads the
 * controls from the host's [node] values, and UpdateData(true) checks them and writes them back,
 * returning 0 on success. Open builds the page without placing it in a window.
 */
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class NodePageTests : NodeFixture
	{
		DriverControl Open()
		{
			var page = (DriverControl)m_Property.NewGUI(0, "guimachinelan");
			page.UpdateData(false);
			return page;
		}

		[Fact]
		public void NodeSettingsAreSavedAndLoadedBack()
		{
			DriverControl page = Open();
			Ui.Find<ComboBox>(page, "cbPlcSeries").SelectedIndex = 2;
			Ui.Find<Control>(page, "ipControl").Text = "127.0.0.1";
			Ui.Find<NumericUpDown>(page, "udSlotNumber").Value = 3;
			// Series index 2 is stored as model "002"; giving a slot number also stores EnableSlot
			// as 1.
			Assert.Equal(0u, page.UpdateData(true));

			Assert.Equal("002", m_Api["[node],model"]);
			Assert.Equal("127.0.0.1", m_Api["[node],IPAddress"]);
			Assert.Equal("1", m_Api["[node],EnableSlot"]);
			Assert.Equal("3", m_Api["[node],SlotNumber"]);

			// A second page reads the stored values back into the same controls.
			DriverControl again = Open();
			Assert.Equal(2, Ui.Find<ComboBox>(again, "cbPlcSeries").SelectedIndex);
			Assert.Equal("127.0.0.1", Ui.Find<Control>(again, "ipControl").Text);
			Assert.Equal(3, Ui.Find<NumericUpDown>(again, "udSlotNumber").Value);
		}

		[Fact]
		public void CompatibleModeSetsTheCompatibleBitOfTheModel()
		{
			DriverControl page = Open();
			Ui.Find<RadioButton>(page, "rbCompatibleMode").Checked = true;
			Assert.Equal(0u, page.UpdateData(true));

			// Starting from the default model 000, compatible mode gives model 128 and CompSet 1.
			Assert.Equal("128", m_Api["[node],model"]);
			Assert.Equal("1", m_Api["[node],CompSet"]);
		}

		[Fact]
		public void NodeSummaryListsTheSeriesAndTheSettings()
		{
			m_Api["[node],model"] = "002";
			m_Api["[node],IPAddress"] = "127.0.0.1";

			// The summary is built from the host values alone, and model 002 is listed as
			// ControlLogix.
			string summary = (string)m_Property.GetPropertySummary(0, "[node,summary]");

			Assert.Contains("Series: ControlLogix", summary);
			Assert.Contains("IP Address: 127.0.0.1", summary);
		}

		[Fact]
		public void NativeSeriesWithoutTagDataIsRefused()
		{
			DriverControl page = Open();
			Ui.Find<ComboBox>(page, "cbPlcSeries").SelectedIndex = 4;
			uint result = 0;

			// Series 4 needs a tag data block, so without one UpdateData shows NO_TAG_DATA_ERROR,
			// returns 0xffffffff and leaves the model at 000.
			var texts = Ui.Answering(Ui.Press("OK"), () => result = page.UpdateData(true));

			Assert.Equal(0xffffffffu, result);
			Assert.Contains(Ui.Text("NO_TAG_DATA_ERROR"), texts);
			Assert.Equal("000", m_Api["[node],model"]);
		}
	}
}
