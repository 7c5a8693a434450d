// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the HMI editor supplies the real one.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverAPIs
	{
		object this[string key] { get; set; }
		void GetExtFileData(ushort index, ref ulong size, ref byte[] data);
		void SetExtFileData(ushort index, ref ulong size, byte[] data);
		void GetDefaultProperty(string key, ref string value);
		uint StringToDeviceItem(ushort model, string address, ref byte[] item, bool bit);
		uint DeviceItemToString(ushort model, byte[] item, ref string address, bool bit);
		void GetDefaultAddress(ushort model, byte kind, ref byte[] item);
	}
}
