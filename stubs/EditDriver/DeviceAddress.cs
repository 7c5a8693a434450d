// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the host's address conversion.
namespace BradeVel.BaseClasses.EditDriver
{
	internal static class DeviceAddress
	{
		public static uint Parse(ushort model, string address, ref byte[] item, bool bit) { return 1; }
		public static uint Format(ushort model, byte[] item, ref string address, bool bit) { return 1; }
		public static void Default(ushort model, byte kind, ref byte[] item) { }
	}
}
