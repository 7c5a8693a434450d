// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the HMI editor supplies the real one.
// It keeps the node's properties and the 36 ext-file slots that the driver reads and writes.
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverAPIs : IDriverAPIs
	{
		private readonly Hashtable m_Properties = new Hashtable();
		private readonly byte[][] m_ExtFiles = new byte[36][];
		private const int EmptyExtFileSize = 512;

		public DriverAPIs()
		{
		}

		public object this[string key]
		{
			get { return m_Properties[key]; }
			set
			{
				// An int is a notice, not a value: -1 the node's tag data changed, -2 it was renamed.
				if (!(value is int))
					m_Properties[key] = value;
			}
		}

		public void GetExtFileData(ushort index, ref ulong size, ref byte[] data)
		{
			// a slot never written reads as the host's empty, zero-filled ext file
			data = m_ExtFiles[index] ?? new byte[EmptyExtFileSize];
			size = (ulong)data.Length;
		}

		public void SetExtFileData(ushort index, ref ulong size, byte[] data)
		{
			m_ExtFiles[index] = data;
			size = data == null ? 0UL : (ulong)data.Length;
		}

		public void GetDefaultProperty(string key, ref string value)
		{
			switch (key)
			{
				case "[node],model": value = "000"; break;
				case "[node],IPAddress": value = "0.0.0.0"; break;
				case "[node],SlotNumber":
				case "[node],EnableSlot":
				case "[node],CompactLogixDirect":
				case "[node],CompSet": value = "0"; break;
			}
		}

		public virtual bool NeedExtraSoftPLCInfo(ushort Model) { return false; }
		public virtual uint ObtainExtraSoftPLCInfo(ushort Model, string[] AddressList, out byte[] Data) { Data = null; return 0; }
		public virtual uint MergeExtraSoftPLCInfo(ushort Model, string[] AddressList, byte[] Data) { return 0; }

		public uint StringToDeviceItem(ushort model, string address, ref byte[] item, bool bit)
		{
			return DeviceAddress.Parse(model, address, ref item, bit);
		}

		public uint DeviceItemToString(ushort model, byte[] item, ref string address, bool bit)
		{
			return DeviceAddress.Format(model, item, ref address, bit);
		}

		public void GetDefaultAddress(ushort model, byte kind, ref byte[] item)
		{
			DeviceAddress.Default(model, kind, ref item);
		}
	}
}
