/*
 * Checks that NodeAdded, called with a block's file index, counts one more user of that block. A
 * new series-4 block is written to the host's EXT file, NodeAdded is called, and then both the
 * model entry, which reads as "1,TagData1", and a freshly loaded DriverStorage must show a count
 * of 1.
 */
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.ROC_ETIP;
using Xunit;

namespace ROC_ETIP.Tests
{
	public class NodeTests
	{
		[Fact]
		public void NodeAddedCountsOneMoreUserOfTheBlock()
		{
			var property = new BradeVel.Drivers.ROC_ETIP.DriverProperty();
			IDriverAPIs api = property.DriverAPIs(0);
			var ext = new EXTFile();
			Assert.True(ext.LoadEXTFile(api, 35));
			var storage = new DriverStorage(4);
			Assert.True(storage.InitNew(ext));
			ext.SetModelName(storage.FILEIndex, storage.Name);
			ext.SaveEXTFile();

			Assert.Equal(0u, property.NodeAdded(0, storage.FILEIndex));

			Assert.Equal("1,TagData1", api["extfile@model" + storage.FILEIndex]);
			var reloaded = new EXTFile();
			reloaded.LoadEXTFile(api, 35);
			var saved = new DriverStorage(4);
			Assert.True(saved.Load(reloaded, storage.FILEIndex));
			Assert.Equal(1u, saved.RefCount);
		}
	}
}
