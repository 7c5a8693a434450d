/*
 * Tests that extra tag information obtained from one driver instance for a set of addresses can be
 * merged into a block of a second instance. Obtain imports an L5K file into series 4 of the
 * fixture's node, saves it, and fetches the data for Addresses. TargetBlock writes a fresh block,
 * optionally holding DINT tags, into m_Target's slot. Each test then merges, and Target reads that
 * block back for the checks. The address array is cloned before each merge because the merge can
 * rewrite its entries, and the static array is still needed for later comparisons.
 */
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.ROC_ETIP;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class CopyPasteTests : NodeFixture
	{
		/// <summary>
		/// The first address is a member of a controller tag and the second a program tag; the
		/// second is later found under the scope index of PRG:MainProgram.
		/// </summary>
		static readonly string[] Addresses = { "[PLC1]M1.Run", "[PLC1]PRG:MainProgram.Local1" };

		/// <summary>
		/// A second DriverProperty, apart from the fixture's m_Api, that holds the target project;
		/// its APIs are cast to the concrete type to reach the merge call.
		/// </summary>
		readonly BradeVel.BaseClasses.EditDriver.DriverAPIs m_Target =
			(BradeVel.BaseClasses.EditDriver.DriverAPIs)new BradeVel.Drivers.ROC_ETIP.DriverProperty().DriverAPIs(0);

		// The source project: the L5K file imported into the node's block.
		byte[] Obtain()
		{
			DriverControl page = OpenNode(4);
			ImportIntoNewBlock(page, DataFile("Plant.L5K"), Ui.Press("OK"));
			Saved(page);
			var source = (BradeVel.BaseClasses.EditDriver.DriverAPIs)m_Api;
			// Of the two series indexes checked, only 4 asks for extra information and 2 does not.
			Assert.True(source.NeedExtraSoftPLCInfo(4));
			Assert.False(source.NeedExtraSoftPLCInfo(2));
			byte[] data;
			// Cloned so that the static Addresses keep their values whatever the call does to the
			// array it is given.
			source.ObtainExtraSoftPLCInfo(4, (string[])Addresses.Clone(), out data);
			return data;
		}

		// The target project: a block of the other project, with the given DINT tags.
		void TargetBlock(params string[] dintTags)
		{
			var ext = new EXTFile();
			ext.LoadEXTFile(m_Target, 35);
			var storage = new DriverStorage(4);
			Assert.True(storage.InitNew(ext));
			foreach (string name in dintTags)
			{
				var tag = new TagEntry();
				tag.Name = name;
				tag.DataType = (ushort)storage.DataTypeIndex("DINT");
				storage.AddTag(tag);
			}
			storage.Save(ext);
			// The block's name is registered under its file index before the EXT file is saved,
			// the same steps NodeTests uses to create a block.
			ext.SetModelName(storage.FILEIndex, storage.Name);
			ext.SaveEXTFile();
		}

		DriverStorage Target()
		{
			return Block(m_Target);
		}

		[Fact]
		public void ObtainedTagsAndStructuresAreMergedIntoAnotherBlock()
		{
			byte[] data = Obtain();
			TargetBlock();
			string[] addresses = (string[])Addresses.Clone();

			// The first merge adds the Motor structure and both tags and returns 1; the repeat of
			// the same merge at the end returns 0.
			Assert.Equal(1u, m_Target.MergeExtraSoftPLCInfo(4, addresses, data));

			DriverStorage storage = Target();
			Assert.Equal(2, storage.GetDataType("Motor").SubItems.Count);
			Assert.Equal("Motor", storage.DataTypeName(storage.GetTag("0000!M1").DataType));
			// Program-scoped tags are keyed by the scope index as four hex digits, then "!", then
			// the upper-cased name.
			Assert.NotNull(storage.GetTag(storage.GetScopeIndex("PRG:MainProgram").ToString("X4") + "!LOCAL1"));
			Assert.Equal(0u, m_Target.MergeExtraSoftPLCInfo(4, addresses, data));
		}

		[Fact]
		public void ClashingTagIsRenamedWithTheNameTheUserKeeps()
		{
			byte[] data = Obtain();
			TargetBlock("M1");
			// The target already has M1 as a DINT, so merging the Motor tag M1 clashes and opens
			// the rename dialog.
			string[] addresses = { "[M1PLC]M1.Run", Addresses[1] };
			string proposed = null;
			uint result = 0;

			// The dialog proposes M11 in the first row's NewName cell; the test replaces it with
			// M1Copy, which the merge writes into addresses[0] and uses as the new tag's name.
			Ui.Answering(form =>
			{
				DataGridView names = Ui.Find<DataGridView>(form, "dgNames");
				proposed = (string)names.Rows[0].Cells["NewName"].Value;
				names.Rows[0].Cells["NewName"].Value = "M1Copy";
				Ui.Click(form, "OK");
			}, () => result = m_Target.MergeExtraSoftPLCInfo(4, addresses, data));

			Assert.Equal(1u, result);
			Assert.Equal("M11", proposed);
			Assert.Equal("[M1PLC]M1Copy.Run", addresses[0]);
			DriverStorage storage = Target();
			Assert.Equal("DINT", storage.DataTypeName(storage.GetTag("0000!M1").DataType));
			Assert.Equal("Motor", storage.DataTypeName(storage.GetTag("0000!M1COPY").DataType));
		}

		[Fact]
		public void CancelLeavesTheBlockAsItWas()
		{
			byte[] data = Obtain();
			TargetBlock("M1");
			string[] addresses = (string[])Addresses.Clone();
			uint result = 0;

			// Cancel in the clash dialog makes the merge return 100 and leaves the address array
			// and the block, one DINT tag and no Motor, unchanged.
			Ui.Answering(Ui.Press("Cancel"), () => result = m_Target.MergeExtraSoftPLCInfo(4, addresses, data));

			Assert.Equal(100u, result);
			Assert.Equal(Addresses, addresses);
			DriverStorage storage = Target();
			Assert.Equal(1u, storage.TagCount);
			Assert.Null(storage.GetDataType("Motor"));
		}
	}
}
