// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the host's conversion between the
// address strings of the ROC_ETIP driver's pages and the host's device items.
// Item bytes: [0] & 0x1F sub-element or bit, [2..3] device code, [4..5] element (slot << 8 | element
// for the I/O of series 0 and 3), [6..7] file. Native series (4, 5) keep the tag path itself.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BradeVel.BaseClasses.EditDriver
{
	internal static class DeviceAddress
	{
		private const ushort COMPATIBLE_BIT_MASK = 0x7F;

		// device types of each series (0 SLC500, 1 PLC5, 2 ControlLogix, 3 MicroLogix), bit and word
		private static readonly string[][] BitTypes = {
			new[] { "I", "O", "B", "S", "T", "C", "R", "N", "A" },
			new[] { "I", "O", "B", "S", "T", "C", "R", "N", "A", "D" },
			new[] { "BOOL", "INT", "DINT", "SINT" },
			new[] { "I", "O", "B", "S", "T", "C", "R", "N", "L" } };
		private static readonly string[][] WordTypes = {
			new[] { "I", "O", "B", "S", "T", "C", "R", "N", "F", "ST", "A" },
			new[] { "I", "O", "B", "S", "T", "C", "R", "N", "F", "ST", "A", "D" },
			new[] { "BOOL", "INT", "REAL", "DINT", "SINT" },
			new[] { "I", "O", "B", "S", "T", "C", "R", "N", "F", "ST", "A", "L" } };

		private static readonly Dictionary<string, int> Codes = new Dictionary<string, int> {
			{ "N", 0x00 }, { "F", 0x01 }, { "ST", 0x02 }, { "A", 0x03 }, { "D", 0x04 }, { "L", 0x05 },
			{ "INT", 0x10 }, { "REAL", 0x11 }, { "DINT", 0x12 }, { "SINT", 0x13 },
			{ "I", 0x80 }, { "O", 0x81 }, { "B", 0x82 }, { "S", 0x83 }, { "BOOL", 0x90 } };

		// the members of timers, counters and controls: the first code and the names in order
		private static readonly Dictionary<string, KeyValuePair<int, string[]>> BitMembers = new Dictionary<string, KeyValuePair<int, string[]>> {
			{ "T", new KeyValuePair<int, string[]>(0xE0, new[] { "EN", "TT", "DN" }) },
			{ "C", new KeyValuePair<int, string[]>(0xE3, new[] { "CU", "CD", "DN", "OV", "UN", "UA" }) },
			{ "R", new KeyValuePair<int, string[]>(0xF0, new[] { "EN", "EU", "DN", "EM", "ER", "UL", "IN", "FD" }) } };
		private static readonly Dictionary<string, KeyValuePair<int, string[]>> WordMembers = new Dictionary<string, KeyValuePair<int, string[]>> {
			{ "T", new KeyValuePair<int, string[]>(0x60, new[] { "PRE", "ACC" }) },
			{ "C", new KeyValuePair<int, string[]>(0x62, new[] { "PRE", "ACC" }) },
			{ "R", new KeyValuePair<int, string[]>(0x64, new[] { "LEN", "POS" }) } };

		private static readonly Regex FileAddress = new Regex(
			@"^(?<type>[A-Z]+)(?<file>\d{1,3}):(?:(?<slot>\d{1,2})\.)?(?<elem>\d{1,5})(?:(?<sep>[./])(?<sub>[A-Z]+|\d{1,2}))?$");
		private const string Name = @"[A-Za-z_][A-Za-z0-9_:]*(?:\[\d+(?:,\d+){0,2}\])?";
		private static readonly Regex TagPath = new Regex(@"^(?:PRG:[A-Za-z_][A-Za-z0-9_]*\.)?" + Name + @"(?:\." + Name + @")*(?:\.\d{1,2})?$");

		private static int Series(ushort model)
		{
			return model & COMPATIBLE_BIT_MASK;
		}

		private static bool HasSlot(int series, string type)
		{
			return (type == "I" || type == "O") && (series == 0 || series == 3);
		}

		// I/O elements and bits of the PLC5 are octal
		private static int Radix(int series, string type)
		{
			return (type == "I" || type == "O") && series == 1 ? 8 : 10;
		}

		public static uint Parse(ushort model, string address, ref byte[] item, bool bit)
		{
			if (address == null)
				return 1;
			int series = Series(model);
			if (series >= 4)
			{
				if (!TagPath.IsMatch(address))
					return 1;
				item = Encoding.UTF8.GetBytes(address);
				return 0;
			}
			Match match = FileAddress.Match(address);
			if (!match.Success)
				return 1;
			string type = match.Groups["type"].Value;
			if (Array.IndexOf((bit ? BitTypes : WordTypes)[series], type) < 0)
				return 1;
			if (match.Groups["slot"].Success != HasSlot(series, type))
				return 1;
			try
			{
				int radix = Radix(series, type);
				int file = int.Parse(match.Groups["file"].Value);
				int elem = Convert.ToInt32(match.Groups["elem"].Value, radix);
				int sub = 0, code;
				string sep = match.Groups["sep"].Value, subText = match.Groups["sub"].Value;
				KeyValuePair<int, string[]> members;
				if ((bit ? BitMembers : WordMembers).TryGetValue(type, out members))
				{
					int index = Array.IndexOf(members.Value, subText);
					if (sep != (bit ? "/" : ".") || index < 0)
						return 1;
					code = members.Key + index;
				}
				else
				{
					if (bit != (sep == "/") || (!bit && subText.Length > 0) || (bit && !char.IsDigit(subText[0])))
						return 1;
					code = Codes[type];
					if (bit)
						sub = Convert.ToInt32(subText, radix);
				}
				if (bit && sub >= (type == "SINT" ? 8 : type == "L" || type == "BOOL" || type == "DINT" ? 32 : 16))
					return 1;
				if (type == "SINT" && bit)
				{
					sub += (elem % 2) * 8;
					elem /= 2;
				}
				else if (type == "ST")
					elem *= 64;
				if (match.Groups["slot"].Success)
				{
					int slot = int.Parse(match.Groups["slot"].Value);
					if (slot > 63 || elem > 0xFF)
						return 1;
					elem |= slot << 8;
				}
				if (elem > 0xFFFF)
					return 1;
				item = new byte[8];
				item[0] = (byte)sub;
				BitConverter.GetBytes((ushort)code).CopyTo(item, 2);
				BitConverter.GetBytes((ushort)elem).CopyTo(item, 4);
				BitConverter.GetBytes((ushort)file).CopyTo(item, 6);
				return 0;
			}
			catch (OverflowException)
			{
				return 1;
			}
			catch (FormatException)
			{
				return 1;
			}
		}

		public static uint Format(ushort model, byte[] item, ref string address, bool bit)
		{
			if (item == null)
				return 1;
			int series = Series(model);
			if (series >= 4)
			{
				address = Encoding.UTF8.GetString(item);
				return 0;
			}
			if (item.Length < 8)
				return 1;
			int sub = item[0] & 0x1F;
			int code = BitConverter.ToUInt16(item, 2);
			int elem = BitConverter.ToUInt16(item, 4);
			int file = BitConverter.ToUInt16(item, 6);
			string type = null, member = null;
			foreach (KeyValuePair<string, KeyValuePair<int, string[]>> members in bit ? BitMembers : WordMembers)
				if (code >= members.Value.Key && code < members.Value.Key + members.Value.Value.Length)
				{
					type = members.Key;
					member = members.Value.Value[code - members.Value.Key];
				}
			foreach (KeyValuePair<string, int> entry in Codes)
				if (entry.Value == code)
					type = entry.Key;
			if (type == null || Array.IndexOf((bit ? BitTypes : WordTypes)[series], type) < 0)
				return 1;
			int radix = Radix(series, type);
			StringBuilder text = new StringBuilder(type + file + ":");
			if (HasSlot(series, type))
			{
				text.Append(elem >> 8).Append('.');
				elem &= 0xFF;
			}
			if (type == "SINT" && bit)
			{
				elem = elem * 2 + (sub > 7 ? 1 : 0);
				sub &= 7;
			}
			else if (type == "ST")
				elem /= 64;
			text.Append(Convert.ToString(elem, radix));
			if (member != null)
				text.Append(bit ? "/" : ".").Append(member);
			else if (bit)
				text.Append('/').Append(Convert.ToString(sub, radix));
			address = text.ToString();
			return 0;
		}

		// kind: 0 the system data address, 1 a bit, 2 a word
		public static void Default(ushort model, byte kind, ref byte[] item)
		{
			bool logix = Series(model) == 2;
			string address = kind == 1 ? (logix ? "BOOL0:0/0" : "B3:0/0") : (logix ? "INT0:0" : "N7:0");
			Parse(model, address, ref item, kind == 1);
		}
	}
}
