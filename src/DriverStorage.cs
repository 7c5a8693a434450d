/*
 * Keeps the tag database of one FILE entry of an EXTFile in memory and converts it to and from a
 * single byte block that starts with a 152-byte header. The database holds a data type list (base
 * types first, then predefined, module and user structures), a tag list keyed by scope and name,
 * and the program scope names. A data type's identity is its position in m_DataTypeList, mirrored
 * in m_DataTypeNameToIndex and stored in TagEntry.DataType and SubEntry.DataType, so every add,
 * replace or delete must keep those indices in step. Predefined and module structures are parsed
 * from .dat files beside the assembly into static tables shared by all instances, and are added to
 * a storage on demand with their member types first. Typical use is to construct, call InitNew or
 * Load, edit through the add and delete methods, then call Save, which first checks file capacity
 * and the leaf-based tag limit.
 */
namespace BradeVel.Drivers.ROC_ETIP
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// One instance per FILE index; several members are static, so constructing an instance for a
	/// different PLC series changes the base type set and predefined tables seen by every other
	/// instance.
	/// </summary>
	public class DriverStorage 
	{
	
		/// <summary>
		/// Base type names for the controller series. Their order fixes the data type indices 0..6,
		/// because InitNew adds them first and in this order; ParseDataTypeString relies on BOOL
		/// being index 4.
		/// </summary>
		static string [] m_BaseDataTypesContrl =  new string [] {"INT", "REAL", "DINT", "SINT", "BOOL", "STRING", "LINT"};

		/// <summary>
		/// Base type names for series 5. The first seven match the controller list, so INT..LINT
		/// keep indices 0..6, and the extra types take 7..14, which is what the numeric cases in
		/// GetDataTypeForAlias test.
		/// </summary>
		static string[] m_BaseDataTypesM800   = new string [] 
			{"INT",
				"REAL",
				"DINT",
				"SINT",
				"BOOL",
				"STRING",
				"LINT",
				"UINT",
				"USINT",
				"UDINT",
				"DATE",
				"TIME",
				"WORD",
				"BYTE",
				"DWORD"};

		/// <summary>
		/// Points at one of the two arrays above, chosen by the constructor; anything below
		/// m_BaseDataTypes.Length is a base type that cannot be deleted.
		/// </summary>
		static string [] m_BaseDataTypes;

		// used for artifically extended 16 and 32 char strings
		private static DataTypeEntry [] m_PrevEntryTypeString16 = new DataTypeEntry[256];
		/// <summary>
		/// Cache of the STRING_16 and STRING_32 entries read from storage, one slot per FILE index,
		/// so a FILE index must be below 256. AddDataType puts the cached entry in place of a
		/// freshly built one with the same name.
		/// </summary>
		private static DataTypeEntry [] m_PrevEntryTypeString32 = new DataTypeEntry[256];
		/// <summary>
		/// FILE index of the last load that met a STRING_16 or STRING_32 entry; AddDataType and
		/// DeleteDataType use it to pick the cache slot.
		/// </summary>
		private static ushort m_PreFILEIndex = 0;
		
		/// <summary>
		/// Set by InitNew, Load and CheckToFixDataTypes, and used by Save to address the EXTFile
		/// block.
		/// </summary>
		ushort m_FILEIndex=0;//the index that user has selected
		string m_Name;
		/// <summary>
		/// Text written into the 32-character time stamp field; Save overwrites it with the current
		/// time.
		/// </summary>
		string m_TimeStamp;
		/// <summary>
		/// Layout version written into the low byte of the header's version word; Load refuses
		/// blocks whose value is higher.
		/// </summary>
		static uint m_CurrentVersion = 5;
		/// <summary>
		/// Kept as read from the header and written back unchanged by Save; GetInitTagDataBytes
		/// writes zero.
		/// </summary>
		uint m_RefCount;
		


		//page 3-4 datatype list=conversion table + user defined list
		ArrayList m_DataTypeList ;
		/// <summary>
		/// Maps each data type name, as stored, to its ushort position in m_DataTypeList. The key
		/// is case-sensitive, so case-insensitive lookups go through DataTypeNameInStorage. The tag
		/// list, declared next, is keyed by four hex digits of the scope index, "!" and the
		/// upper-cased tag name, e.g. scope 10 and tag "Motor" give "000A!MOTOR".
		/// </summary>
		Hashtable m_DataTypeNameToIndex ;
	
		//page 5 and 6
		DriverTagList m_TagList;

		//page 7
		Hashtable m_RackList = null; 
		

		//page 8
		ArrayList m_ScopeList = null; 
		
		/// <summary>
		/// Looks up user message texts in the ".String" resources of this namespace.
		/// </summary>
		ResourceManager m_RM;

		#region count definition

		/// <summary>
		/// Upper limit for GetTagCount, read from XMLFile in the constructor and enforced by
		/// CheckTagCount.
		/// </summary>
		uint m_MaxTagCount;
		/// <summary>
		/// Default version range given to predefined types whose file entry has no VersionMin or
		/// VersionMax; a definition with exactly this range counts as version-independent in
		/// DetectPreDefinedVersionChange.
		/// </summary>
		ushort m_DefVersionMin;
		ushort m_DefVersionMax;
		/// <summary>
		/// Selects which predefined definitions are active; it travels in bits 8..15 of the
		/// header's version word.
		/// </summary>
		ushort m_PLCVersion = 0;
		#endregion

		// RSLogix 5000 major versions of the version combo's items
		public enum PLC_VERSION : ushort
		{
			VER100 = 13, VER113 = 15, VER114 = 16, VER115 = 17, VER116 = 18, VER117 = 19, VER118 = 20,
			VER200 = 28, VER210 = 29, VER211 = 30, VER212 = 31, VER213 = 32, VER214 = 33, VER215 = 34,
			VER216 = 35, VER217 = 36, VER218 = 37
		};

		/// <summary>
		/// Name to member list of the predefined types valid for the current PLC version, built
		/// lazily by BuildPredefinedDT and reset to null by every constructor.
		/// </summary>
		static Hashtable m_PredefinedDT = null;
		/// <summary>
		/// Every predefined definition read from the file, across all versions, so one name may
		/// appear several times with different ranges.
		/// </summary>
		static ArrayList m_PredefinedDTAll = null;
		/// <summary>
		/// Module data type name to member list (name, type pairs), loaded once and only when a
		/// non-5 series is constructed.
		/// </summary>
		static Hashtable m_ModuleDT = null;
		/// <summary>
		/// Module definitions keyed by catalog number or by "catalog!revision", loaded once from
		/// ModuleDefine.dat.
		/// </summary>
		static Hashtable m_ModuleDefine = null;
		/// <summary>
		/// Catalog numbers listed in the file's IGNORE block; AddModuleDefine reports these as
		/// IGNORE rather than FAIL.
		/// </summary>
		static Hashtable m_ModuleIgnore = null;
		/// <summary>
		/// Series code written to bits 16..23 of the header's version word and compared on Load;
		/// the constructor stores the given series minus 4, so series 5 becomes 1.
		/// </summary>
		ushort m_PlcSeries;

		#region native attribute
		public string Name
		{
			get {	return m_Name;}
			set
			{
				// The header holds 32 UTF-16 characters for the name, so a longer value is dropped
				// without notice and the old name stays.
				if (value.Length > 32)
					return;
				m_Name = value;
			}
		}
		public string TimeStamp
		{
			get {	return m_TimeStamp;}
			set
			{
				// Same 32-character limit as Name; the universal sortable text that Save writes is
				// 20 characters and always fits.
				if (value.Length > 32)
					return;
				m_TimeStamp = value;
			}
		}
		public ushort FILEIndex
		{
			get {return m_FILEIndex;}
		}
		public uint BaseTypeCount
		{
			// Read from the static base type array, so it reflects the series of the most recently
			// constructed instance.
			get {return(uint)m_BaseDataTypes.Length;}
		}
		public uint DataTypeCount
		{
			get {return (uint)m_DataTypeList.Count;}
		}
		public uint TagCount
		{
			get {return (uint)m_TagList.Count;}
		}
		public uint ScopeCount
		{
			get {	return (uint)m_ScopeList.Count;}
		}
		public uint RefCount	
		{
			get{return m_RefCount;}
			set {m_RefCount = value;}
		}
		public Hashtable RackList
		{
			get {return m_RackList;}
		}
		public ushort PLCVersion
		{
			get {return m_PLCVersion;}
			set {m_PLCVersion = value;}
		}
		public uint MaxTagCount
		{
			get {return m_MaxTagCount;}
		}
		public ArrayList ScopeList
		{
			get {return m_ScopeList;}
		}
		#endregion

		#region public static methods
		/// <summary>
		/// Writes a length byte and then the low byte of each character, padded with zeros so the
		/// whole item fills GetStringWriteLength bytes; the string must be at most 255 characters
		/// and its characters are truncated to one byte.
		/// </summary>
		static public void WriteString(string strData, ref int curPos, ref byte[] tagDataBytes)
		{
			

			int length = strData.Length;

			tagDataBytes[curPos] = (byte)length;
			
			curPos ++;
			
			// The length byte is already written, so one byte is taken off; for "Main" (4 chars)
			// the total is 8, leaving 7 bytes of which 3 are zero padding.
			length = GetStringWriteLength(length)-1;

			for (int i = 0;i<length; i ++)
			{
				if (i < strData.Length)
					tagDataBytes[curPos] = (byte) strData[i];
				else
					tagDataBytes[curPos] = 0;
				curPos ++;
			}
		}

		/// <summary>
		/// Reads back what WriteString wrote: the length byte, then that many one-byte characters,
		/// and advances curPos by the padded size so the next field starts on the same boundary the
		/// writer used.
		/// </summary>
		static public   void ReadString(out string strData, ref int curPos, ref byte[] tagDataBytes)
		{
			strData = "";
			int tagCounter = curPos;
			byte length = tagDataBytes[tagCounter];
			tagCounter ++;
			for (int i = 0;i < length; i ++)
			{
				strData += ((char) tagDataBytes[tagCounter]).ToString();
				tagCounter ++;
			}

			curPos += GetStringWriteLength(length);
		}

		/// <summary>
		/// Returns the stored size of a string: one length byte plus the characters, rounded up to
		/// a multiple of 4. For 5 characters, 6 becomes 8; for 3 characters, 4 is already aligned.
		/// </summary>
		static public int GetStringWriteLength(int length)
		{
			
			length ++;
			
			byte count = (byte) (length % 4);
			if (count != 0)
				length += (byte) (4-count);
			
			return length;
		}

		/// <summary>
		/// Strips an array suffix, e.g. "SINT[82]" gives "SINT"; a name starting with '[' is
		/// returned unchanged because only a position above 0 is cut.
		/// </summary>
		public static string RemoveArrayData(string name)
		{
			int index = name.IndexOf('[');
			if (index> 0)
				name = name.Substring(0, index);
			return name;
		}
		#endregion
		
		/// <summary>
		/// Creates empty lists, selects the base types and predefined file by series, and makes
		/// sure the module tables are loaded. The PLC version starts at 0 until Load or the
		/// PLCVersion setter changes it.
		/// </summary>
		public DriverStorage(ushort usPLCSeries)
		{
			m_DataTypeList = new System.Collections.ArrayList();
			m_DataTypeNameToIndex = new Hashtable();
			
			m_RackList = new Hashtable();
			m_ScopeList = new ArrayList();
			m_TagList = new DriverTagList(new  UpperCompare());	
			string nsName = string.Format("{0}.String", this.GetType().Namespace);
			m_RM = new ResourceManager(nsName, Assembly.GetExecutingAssembly());

			XMLFile xmlFile = new XMLFile();
			m_MaxTagCount = xmlFile.MaxTagCount;
			m_DefVersionMin = Define.DefPLCVerMin;
			m_DefVersionMax = Define.DefPLCVerMax;
			
			// Discarding the current-version table makes the next lookup rebuild it with this
			// instance's PLC version instead of reusing one built for another instance.
			if (m_PredefinedDT != null)
			{
				m_PredefinedDT.Clear();
				m_PredefinedDT = null;
			}

			if (usPLCSeries == 5) // M800
			{
				// The predefined list is reloaded on every construction, because the two series
				// use different files.
				LoadPreDefinedDataTypes("PreDefineM800.dat",out m_PredefinedDTAll);
				m_BaseDataTypes= m_BaseDataTypesM800;
			}
			else
			{
				LoadPreDefinedDataTypes("PreDefineDT.dat",out m_PredefinedDTAll);
				// Module data types are loaded only once per process and only for non-5 series;
				// series 5 instances use the table left by an earlier controller instance, if any.
				if (m_ModuleDT == null)
					LoadModuleDataTypes("ModuleDT.dat", out m_ModuleDT);
				m_BaseDataTypes = m_BaseDataTypesContrl;
			}
			m_PlcSeries = (ushort)(usPLCSeries - 4);
			LoadModuleDefine();
			
			m_PLCVersion = 0;
		}

		/// <summary>
		/// Starts a new storage for the next model the EXTFile offers: takes its FILE index and
		/// model text as name, adds the base types in array order so each type's index equals its
		/// array position, and saves. Returns false when no model is left or Save fails.
		/// </summary>
		public bool InitNew(EXTFile extFile)
		{
			ushort index;
			string modelInfo;
			if (!extFile.GetNextModelInfo(out index, out modelInfo))
				return false;
			
			m_FILEIndex = index;
			m_Name = modelInfo;
			m_TimeStamp = "";
		
			for (int i = 0; i < m_BaseDataTypes.Length; i ++)
			{
				DataTypeEntry dtEntry = new DataTypeEntry();
				dtEntry.Name = m_BaseDataTypes[i];
				AddDataType(dtEntry, true);
			}
			return Save(extFile);
		}

		/// <summary>
		/// Builds the 152-byte block of an empty storage: 64 bytes name, 64 bytes time stamp, 4
		/// bytes ref count, 4 bytes version and 16 bytes holding the length field and three counts.
		/// Only length, layout version and ref count are filled; the rest stays zero, which reads
		/// as empty name, time stamp and zero types, tags and scopes.
		/// </summary>
		public static byte [] GetInitTagDataBytes()
		{
			const ushort COUNT_LEN = 4;
			const ushort REF_LEN = 4;
			const ushort VERSION_INFO_LEN = 4;
			const ushort NAME_LEN = 32*2;
			const ushort TIME_LEN = 32*2;
   
			byte []tagDataBytes = new byte [ NAME_LEN + TIME_LEN + REF_LEN + VERSION_INFO_LEN + 4*COUNT_LEN];

			byte [] byteData = null;
			int curPos = 0;
			uint uLen = (uint)tagDataBytes.Length;
			byteData = BitConverter.GetBytes(uLen);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;

			// Only the layout version is written here; the series and PLC version bytes of this
			// word stay zero until Save writes them.
			byteData = BitConverter.GetBytes(m_CurrentVersion);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;
			uint ref_count = 0;//to be updated when save
			byteData = BitConverter.GetBytes(ref_count);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;

			return tagDataBytes;
		}
		
		#region predefined/module data types finding .....

		//This function needs to be called whenever PLC version is set.
		//Since PLC version can be changed in the dialog, 
		//Memory Editor driver needs to reset the PLC version then change
		//the pre-defined data type accordingly.
		public static void BuildPredefinedDT(ushort usVersion)
		{
			// When several definitions of one name cover the version, the first one in file order
			// is kept. The table is static, so the rebuild affects every instance.
			if (m_PredefinedDT != null && m_PredefinedDT.Count != 0)
				m_PredefinedDT.Clear();
			m_PredefinedDT = new Hashtable(40);
			for (int i = 0; i < m_PredefinedDTAll.Count; i ++)
			{
				PredefinedDataType pd =  m_PredefinedDTAll[i] as PredefinedDataType;
				if (pd.versionMin <= usVersion && pd.versionMax >= usVersion
						&& !m_PredefinedDT.Contains(pd.name))
					m_PredefinedDT.Add(pd.name, pd.memberList);
			}
		}

		/// <summary>
		/// Matches case-insensitively by upper-casing the argument, against base type names and
		/// predefined names of every version, not only the current one.
		/// </summary>
		public static bool IsAnyPredefined(string dtName)
		{
			for (int i = 0; i < m_BaseDataTypes.Length;i ++)
			{
				if (dtName.ToUpper() == m_BaseDataTypes[i])
					return true;
			}
			
			for (int i = 0; i < m_PredefinedDTAll.Count; i ++)
			{
				PredefinedDataType pd =  m_PredefinedDTAll[i] as PredefinedDataType;
				if (dtName.ToUpper() == pd.name)
					return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Counts the controller scope plus every program scope name, so three program names give
		/// 4; this equals one past the highest scope index in use.
		/// </summary>
		public ushort GetScopeNumber()
		{
			ushort num = 1;//controller scope must be zero value
			
			foreach (Scope scope in ScopeList)
			   num += (ushort)(scope.Names.Count); 

			return num;
		}

		public int GetScopeTagCount(ushort scopeIndex)
		{
			int count = 0;
			for (int i = 0; i < m_TagList.Count; i ++)
			{
				if (((TagEntry)m_TagList.GetByArrayIndex(i)).ScopeIndex == scopeIndex)
					count ++;  
			}

			return count;
		}
		public int GetEnableTagCount()
		{
			int count = 0;
			for (int i = 0; i < m_TagList.Count; i ++)
			{
				if (! ((TagEntry)m_TagList.GetByArrayIndex(i)).IsDisabled)
					count ++;  
			}

			return count;
		}
		/// <summary>
		/// Reads the header and the data type entries of a stored block only to refill the
		/// STRING_16 and STRING_32 caches for that FILE index; the type list, tags and scopes are
		/// left untouched. Name and time stamp are overwritten because ReadName and ReadTimeStamp
		/// store them.
		/// </summary>
		public bool  CheckToFixDataTypes(EXTFile extFile, ushort FILEIndex)
		{
			m_FILEIndex = FILEIndex;
			byte [] tagDataBytes = null;

			extFile.GetTagDataBytes(m_FILEIndex, out tagDataBytes);
	
			int curPos = 0;
			uint uLen = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(uLen);
			uint uVersionInfo = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(m_CurrentVersion);

			// The reference count is skipped, not read, because this pass only needs the data type
			// entries further on.
			curPos += Marshal.SizeOf(m_RefCount);
		
			ReadName(ref curPos, ref tagDataBytes);
			ReadTimeStamp(ref curPos, ref tagDataBytes);

			uint dataTypeCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(dataTypeCount);
			uint tagCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(tagCount);
			
			uint scopeCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(scopeCount);
 
			// Both caches are cleared for every FILE index before the scan, whereas Load clears
			// only its own slot.
			System.Array.Clear(m_PrevEntryTypeString16, 0, m_PrevEntryTypeString16.Length);
			System.Array.Clear(m_PrevEntryTypeString32, 0, m_PrevEntryTypeString32.Length);
			for (int i = 0;i<dataTypeCount; i ++)
			{
				DataTypeEntry dtEntry = new DataTypeEntry();
				dtEntry.Load(ref curPos, tagDataBytes);
				if (dtEntry.Name == "STRING_16")
				{
					m_PrevEntryTypeString16[FILEIndex] = dtEntry;
					m_PreFILEIndex = FILEIndex;
				}
				else if (dtEntry.Name == "STRING_32")
				{
					m_PrevEntryTypeString32[FILEIndex] = dtEntry;
					m_PreFILEIndex = FILEIndex;
				}	
			}		

			return true;
		}

		/// <summary>
		/// Parses the block written by Save. After the series and layout checks it reads the
		/// header, then the data types, tags and scopes in that order. The data type list is
		/// cleared and refilled, while tags and scopes are added to the lists already held. Returns
		/// false on a series mismatch (after a warning box) or a newer layout.
		/// </summary>
		public bool Load(EXTFile extFile, ushort FILEIndex)
		{
			m_FILEIndex = FILEIndex;
			byte [] tagDataBytes = null;

			extFile.GetTagDataBytes(m_FILEIndex, out tagDataBytes);
	
			int curPos = 0;
			uint uLen = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(uLen);
			uint uVersionInfo = BitConverter.ToUInt32(tagDataBytes, curPos);

			ushort usVersion;
			ushort usSeries;
			ushort usPLCVersion;
			// Splits the version word packed by Save, e.g. 0x00011405 gives layout 5, PLC version
			// 0x14 (20) and series 1.
			usVersion = (ushort)(uVersionInfo & 0xFF);
			usPLCVersion = (ushort)((uVersionInfo & 0xFF00)>>8);
			usSeries = (ushort) ((uVersionInfo & 0x00FF0000)>>16);
			


			if (m_PlcSeries != usSeries)
			{
				MessageBox.Show(m_RM.GetString("NOT_AVAILABLE_IOIFILE_MSG"),
						m_RM.GetString("TAG_DATA_ERROR_TITLE"), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				return false;
			}

			if (usVersion > m_CurrentVersion)
				return false;
			
			// Applied before anything else is read, so predefined lookups made afterwards use the
			// stored PLC version.
			m_PLCVersion = usPLCVersion;

			curPos += Marshal.SizeOf(m_CurrentVersion);
			
			m_RefCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(m_RefCount);
		
			ReadName(ref curPos, ref tagDataBytes);
			ReadTimeStamp(ref curPos, ref tagDataBytes);

			uint dataTypeCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(dataTypeCount);
			uint tagCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(tagCount);
			
			uint scopeCount = BitConverter.ToUInt32(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(scopeCount);
 
			

			// Only the list is cleared; the name map is refilled through AddDataType, which
			// overwrites each entry's index by name.
			m_DataTypeList.Clear();
		
			m_PrevEntryTypeString16[FILEIndex] = null;
			m_PrevEntryTypeString32[FILEIndex] = null;

			for (int i = 0;i<dataTypeCount; i ++)
			{
				DataTypeEntry dtEntry = new DataTypeEntry();
				dtEntry.Load(ref curPos, tagDataBytes);
				// Leaf counts are not recomputed here; UpdateDataTypeCount recalculates them for
				// every type.
				AddDataType(dtEntry, false);
				if (dtEntry.Name == "STRING_16")
				{
					m_PrevEntryTypeString16[FILEIndex] = dtEntry;
					m_PreFILEIndex = FILEIndex;
				}
				else if (dtEntry.Name == "STRING_32")
				{
					m_PrevEntryTypeString32[FILEIndex] = dtEntry;
					m_PreFILEIndex = FILEIndex;
				}
			}		

			string tagName;
			
			for (int i = 0; i < tagCount; i ++)
			{
				TagEntry tagEntry = new TagEntry();
				tagEntry.Load(ref curPos, tagDataBytes);
				// Tags are keyed as in AddTag; when the block holds two tags with the same key,
				// the later one replaces the earlier.
				tagName = tagEntry.ScopeIndex.ToString("X4") + "!"+tagEntry.Name.ToUpper();
				if (m_TagList.ContainsKey(tagName))//sometimes tag in driver are not unique
					m_TagList.Remove(tagName);
				m_TagList.Add(tagName, tagEntry);
				
			}	

			// Each scope is stored as a ushort type, a ushort name count and that many strings in
			// WriteString format.
			for (int i = 0; i < scopeCount; i ++)
			{
				Scope scope = new Scope();
				
				ushort subNum;
				ushort usData = BitConverter.ToUInt16(tagDataBytes, curPos);
				curPos += Marshal.SizeOf(usData);
				scope.Type = usData;
				
				usData = BitConverter.ToUInt16(tagDataBytes, curPos);
				curPos += Marshal.SizeOf(usData);
				subNum = usData;
				for( int j = 0; j < subNum; j ++)
				{
					string strData;//the items in scope.names is driver scope names,which haven't "Prg:" appended
					ReadString(out strData, ref curPos, ref tagDataBytes);
					scope.Names.Add(strData);
				}

				m_ScopeList.Add(scope);
			}
			return true;
		}

		/// <summary>
		/// Compares the leaf count of enabled tags with the limit; e.g. a limit of 1000 and a count
		/// of 1030 shows both 1000 and the excess 30, and returns false.
		/// </summary>
		public bool CheckTagCount()
		{
			uint count = GetTagCount();
			if (count > m_MaxTagCount)
			{
				MessageBox.Show(string.Format(m_RM.GetString("IOI_MSG_TAG_COUNT_EXCEED"),
						m_MaxTagCount, count - m_MaxTagCount), m_RM.GetString("TAG_DATA_ERROR_TITLE"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the whole storage into a buffer sized by CalculateByteLength and passes it to the
		/// EXTFile. Nothing is written when the EXTFile has no room for that length or the tag
		/// limit is exceeded. The field order here must stay in step with Load, CheckToFixDataTypes
		/// and the 152-byte header in CalculateByteLength.
		/// </summary>
		public bool Save(EXTFile extFile)
		{
			uint length = CalculateByteLength();
			byte [] tagDataBytes = new byte[length];
			byte [] byteData = null;
			int curPos = 0;

			if (!extFile.CheckEXTFileSize(m_FILEIndex, length))
				return false;

			if (!CheckTagCount())
				return false;
			
			byteData = BitConverter.GetBytes(length);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;

			// Packs series, PLC version and layout version into one word, e.g. series 1, version
			// 20 and layout 5 give 0x00011405; Load reverses this with masks and shifts.
			byteData = BitConverter.GetBytes(
					(uint) (m_PlcSeries<<16) |
					(uint) (m_PLCVersion<<8) |
					 m_CurrentVersion);

			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;

			byteData = BitConverter.GetBytes(m_RefCount);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;

			WriteName(ref curPos, ref tagDataBytes);
			DateTime currentTime = DateTime.Now;
			// The "u" pattern produces "yyyy-MM-dd HH:mm:ssZ", 20 characters, so the setter's
			// 32-character limit never drops it.
			TimeStamp = currentTime.ToString("u", DateTimeFormatInfo.InvariantInfo);
			WriteTimeStamp(ref curPos, ref tagDataBytes);
 
			byteData = BitConverter.GetBytes(DataTypeCount);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;
			byteData = BitConverter.GetBytes(TagCount);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;
			byteData = BitConverter.GetBytes(ScopeCount);
			byteData.CopyTo(tagDataBytes, curPos);
			curPos += byteData.Length;
			

			// Data types are written in list order, because the position of each entry is its
			// index referenced by tags and members.
			foreach (DataTypeEntry dtEntry in m_DataTypeList)
			{
				dtEntry.Save(ref curPos, ref tagDataBytes);
			}

			// Tags are written in the tag list's index order, which is the order Load re-adds them
			// in.
			for (int i = 0; i < TagCount; i ++)
			{
				TagEntry tagEntry = ((TagEntry)m_TagList.GetByArrayIndex(i));
				tagEntry.Save(ref curPos, ref tagDataBytes);
			}

			foreach (Scope scope in m_ScopeList)
			{
				byteData = BitConverter.GetBytes(scope.Type);
				byteData.CopyTo(tagDataBytes, curPos);
				curPos += byteData.Length;
				byteData = BitConverter.GetBytes((ushort)scope.Names.Count);
				byteData.CopyTo(tagDataBytes, curPos);
				curPos += byteData.Length;
				for (int i = 0; i < scope.Names.Count; i ++)
					WriteString(scope.Names[i] as string, ref curPos,ref tagDataBytes);
			}
			extFile.SetTagDataBytes(m_FILEIndex, tagDataBytes);
			return true;
		}

		#region change add delete editing methods

		
		
		/// <summary>
		/// Case-insensitive lookup that returns the key exactly as stored, or null; it scans the
		/// whole map, so its cost grows with the number of types.
		/// </summary>
		public string DataTypeNameInStorage(string strDTName)
		{
			foreach (DictionaryEntry de in m_DataTypeNameToIndex)
			{
				if (de.Key.ToString().ToUpper() == strDTName.ToUpper())
					return de.Key.ToString();
			}
			return null;
		}

		// IsDTInUse to be set after call if not new datatype added
		public DATATYPE_ERR	AddDataType(ArrayList dtMembersList, out bool bInUseChanged)
		{
			// Expects [name, member1 name, member1 type, ...] with an odd count, or [name, "!!!",
			// size] for a string-like type of that buffer size. A new name is appended; an
			// existing name (any case) is replaced at its current index. bInUseChanged is set only
			// when the replaced structure differs and a type containing it is used by an in-use
			// tag.
			bInUseChanged = false;
			DataTypeEntry dtEntry = new DataTypeEntry();
			dtEntry.Name = (string)dtMembersList[0];
			if (! IsValidName(dtEntry.Name, false))
				return DATATYPE_ERR.ERR_NAME;

			if ((string)dtMembersList[1] == "!!!")//it is a artifically enlarged string 
			{
				// The custom size must not exceed Define.MaxCharacter; ushort.Parse throws on a
				// size that is not a number.
				dtEntry.CustomStringSize = ushort.Parse((string)dtMembersList[2]);
				if (dtEntry.CustomStringSize > Define.MaxCharacter)
					return DATATYPE_ERR.ERR_SUB_DT;

				//attribute of string data type is 1
				dtEntry.Attribute = 1;
				
			}
			else
			{
				
				// For example [name, "LEN", "DINT", "DATA", "SINT[82]"] has 5 items and gives 2
				// members; an even count means a name without a type.
				if (dtMembersList.Count % 2 != 1)
					return DATATYPE_ERR.ERR_NUM_SUB_ITEM;

				int count = (dtMembersList.Count-1)/2;
				dtEntry.SubItems = new ArrayList(count);
				
				for (int i = 0; i < count; i ++)
				{
					SubEntry subEntry = new SubEntry();
					subEntry.Name = dtMembersList[i * 2 + 1].ToString();
					if (! IsValidName(subEntry.Name, false))
					{
						MessageBox.Show(m_RM.GetString("SUBENTRY_HAS_INVALID_NAME") + subEntry.Name, m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),  MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return DATATYPE_ERR.ERR_NUM_SUB_ITEM;
					}

					// Duplicate member names are caught case-insensitively against the members
					// already accepted, so the first of two duplicates is kept and the second is
					// reported.
					foreach (SubEntry subEntryTest in dtEntry.SubItems)
					{
						if (subEntry.Name.ToUpper() == subEntryTest.Name.ToUpper())
						{
							MessageBox.Show(m_RM.GetString("SUBENTRY_REDUNDENT") + subEntry.Name, m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return DATATYPE_ERR.ERR_SUB_NAME;
						}
					}
					// Resolves the member type and array suffix, adding a predefined member type
					// if needed, and rejects recursion back to this structure.
					DATATYPE_ERR ret = ParseDataTypeString(dtEntry.Name, dtMembersList[i * 2 + 2].ToString(), ref subEntry);
					if (ret != DATATYPE_ERR.VALID)
						return ret;
					dtEntry.SubItems.Add(subEntry);
				}	
			}
			
			// A cached STRING_16 or STRING_32 entry takes the place of the one just built, so the
			// stored layout of these types is kept.
			if (m_PrevEntryTypeString16[m_PreFILEIndex] != null && dtEntry.Name == "STRING_16")
				dtEntry = m_PrevEntryTypeString16[m_PreFILEIndex];
			if (m_PrevEntryTypeString32[m_PreFILEIndex] != null && dtEntry.Name == "STRING_32")
				dtEntry = m_PrevEntryTypeString32[m_PreFILEIndex];

			string str = DataTypeNameInStorage(dtEntry.Name);		
			if (str != null)
			{
				//if the structure is the same, do not do anything
				//otherwise update the dt with new dtEntry
				bool isSame = true;

				// The structure comparison runs only when the type is in use; for an unused type
				// isSame stays true and the entry is simply replaced.
				if (IsDataTypeInUse((ushort)m_DataTypeNameToIndex[str]))
				{
					DataTypeEntry oldDataType = GetDataType(str);
					
					// Two string-like types of equal nonzero size count as the same; otherwise
					// members are matched by name and must agree in array text and type index.
					if (oldDataType.CustomStringSize != 0 &&
							oldDataType.CustomStringSize == dtEntry.CustomStringSize)
					{
						isSame = true;
					}
					else if (oldDataType.SubItems.Count == dtEntry.SubItems.Count)
					{
						foreach (SubEntry subEntry in dtEntry.SubItems)
						{
							isSame = false;
							foreach (SubEntry oldSubEntry in oldDataType.SubItems)
							{
								if (subEntry.Name == oldSubEntry.Name)
								{
									if (subEntry.NameWithArray != oldSubEntry.NameWithArray ||
											subEntry.DataType != oldSubEntry.DataType)
									{
										isSame= false;
										break;
									}
									else
									{
										isSame = true;
										break;
									}
								}
							}

							if (! isSame)
								break;
						}
					}
					else
						isSame = false;
				}
				
				ushort usIndex = 0; 
				//update the list and indices then return
				usIndex = (ushort) m_DataTypeNameToIndex[str];
				if (! isSame && DataTypeUsedByInUseTag(str, usIndex))
					bInUseChanged = true;
				// Replacing at the same index keeps every tag and member that refers to this type
				// valid; the key is removed and re-added so a change in letter case takes the new
				// spelling.
				m_DataTypeList[usIndex] = dtEntry;
				
				m_DataTypeNameToIndex.Remove(str);
				m_DataTypeNameToIndex.Add(dtEntry.Name, usIndex);


				//Leaf count might be changed.
				SetLeafCount(usIndex);
				return DATATYPE_ERR.VALID;
			}
			else
				AddDataType(dtEntry, true);
	
			return DATATYPE_ERR.VALID;
		}

		/// <summary>
		/// Recomputes the leaf count of every type in index order, e.g. after Load, which adds
		/// entries without computing them.
		/// </summary>
		public void UpdateDataTypeCount()
		{
			for (ushort i = 0;i < m_DataTypeList.Count;i ++)
			{
				SetLeafCount(i);
			}
		}

		// Collect all data types' names related to a data type which is as parameter
		public void CollectRelatedDataType(ArrayList DTList, string DTName)
		{
			// Adds the named type and, depth first, every type it uses, each member type before
			// the type that contains it, so the list is in dependency order; a member type already
			// in the list is not visited again.
			DataTypeEntry dtEntry = GetDataType(DTName);
			
			// collect sub data type first
			for (int i = 0; i < dtEntry.SubItems.Count; i ++)
			{
				SubEntry subEntry = (SubEntry)dtEntry.SubItems[i];
				DataTypeEntry subDataType = GetDataType(subEntry.DataType);
				if (! DTList.Contains(subDataType.Name))
				{
					CollectRelatedDataType(DTList, subDataType.Name);
				}
			}
			// collect itself last
			DTList.Add(DTName);
			
			
		}


		/// <summary>
		/// Collects, keyed by name, the given type and every type that contains it directly or
		/// through other types, walking upward from member to parent; each parent found recurses
		/// once for its own parents.
		/// </summary>
		private void CollectRelatedDataTypes(Hashtable dtList,
				string strDTName, ushort dtIndex)
		{
			if (! dtList.ContainsKey(strDTName))
			{
				dtList.Add(strDTName, dtIndex);
			}

			foreach (DataTypeEntry dtEntry in m_DataTypeList)
			{
				for (int j = 0; j < dtEntry.SubItems.Count; j ++)
				{
					SubEntry subEntry = (SubEntry)dtEntry.SubItems[j];
					
					if (GetDataType(subEntry.DataType).Name == strDTName)
					{
						// 0 is used to be BOOL, but it might be changed later to 
						// other than BOOL, so we sould check it.
						CollectRelatedDataTypes(dtList, 
								dtEntry.Name,
								(ushort)m_DataTypeNameToIndex[dtEntry.Name]);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Tells whether any in-use tag has this type or a type containing it, which is what makes
		/// a structural change matter to the caller of AddDataType.
		/// </summary>
		private bool DataTypeUsedByInUseTag(string dtName, ushort dtValue)
		{
			// collect all data types related the selected one
			// including itself because itself might be changed.
			Hashtable DTList = new Hashtable();
			CollectRelatedDataTypes(DTList, dtName, dtValue);

			for (int i = 0; i < TagCount; i ++)
			{
				TagEntry tagEntry = (TagEntry)m_TagList.GetByIndex(i);
				if (DTList.ContainsValue(tagEntry.DataType) && tagEntry.IsInUse)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Front end for AddDataType that reports the index the type will occupy: the existing
		/// index when the name is already stored and the user agrees to replace it (or bNoPrompt is
		/// set), otherwise DataTypeCount, the next append slot. Returns false if the user declines
		/// or the member list is rejected.
		/// </summary>
		public bool AddDataType(ArrayList dtMembersList, bool bNoPrompt, out uint NewDataTypeIndex)
		{
			NewDataTypeIndex = 0;
			string strDT = DataTypeNameInStorage(dtMembersList[0].ToString());
			if (strDT != null)
			{
				if (bNoPrompt || MessageBox.Show(m_RM.GetString("IOI_MSG_STRUCTURE_EXISTS"),
						m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.Yes)
				{
						NewDataTypeIndex = (ushort) m_DataTypeNameToIndex[strDT];
				}
				else
					return false;
			}
			else
			{
				NewDataTypeIndex =  DataTypeCount;
			}
	
			bool bInUseChanged;
			if (AddDataType(dtMembersList, out bInUseChanged) != DATATYPE_ERR.VALID)
				return false;
			return true;
		}

		/// <summary>
		/// Looks up the module first by "catalog!revision" and then by catalog number alone, adds
		/// every data type it declares, and asks it for the tag list of the given connection.
		/// IGNORE is returned for catalog numbers in the ignore block, FAIL for unknown ones or a
		/// failed data type.
		/// </summary>
		public MODULE_ERR AddModuleDefine(string strCatNum, string strRevision, string strConn, bool bTryAll,
										out ArrayList tagArray)
		{
			tagArray = null;
			Module module = null;

			if (strRevision != null)
			{
				string key = strCatNum + "!" + strRevision;
				module = (Module) m_ModuleDefine[key];
			}

			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
				{
					// Has ignore list of module categories
					if(m_ModuleIgnore != null && m_ModuleIgnore.ContainsKey(strCatNum)) 
					{
						return MODULE_ERR.IGNORE;	// It's a defined but ignoreable module
					}
					return MODULE_ERR.FAIL;
				}
			}
			foreach(string strDT in module.DataTypes)
			{
				if (!AddModuleDT(strDT))
				{
					return MODULE_ERR.FAIL;
				}
			}

			bool bOneMore;
			tagArray = module.GetTags(strConn, bTryAll, out bOneMore);
			// Without a further tag, the result is still VALID when no connection is given and the
			// module declares data types.
			if (!bOneMore)
			{
				//Modify for MODULE Property(Store more one from ST_MODULE, and clear one each item)
				if(strConn == null && module.DataTypes.Count > 0) return MODULE_ERR.VALID;
				return MODULE_ERR.FAIL;
			}
			return MODULE_ERR.VALID;
		}

		/// <summary>
		/// This and the following single-argument queries look only at the catalog number key and
		/// return false for an unknown module.
		/// </summary>
		public bool ModuleIgnoreConn(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.IgnoreCONN;
		}

		public bool ModuleHaveConm(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveCONM;
		}

		public bool ModuleHaveVDT(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveVDT;
		}

		public bool ModuleHaveRack(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveRack;
		}

		public bool ModuleHaveDNet(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveDNet;
		}

		public bool ModuleHaveGeneric(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveGeneric;
		}

		public bool ModuleHaveRIO(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveRIO;
		}

		public bool ModuleHaveExProp(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveExProp;
		}

		public bool ModuleHaveRevision(string strCatNum)
		{
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			return module.HaveRevision;
		}
		
		/// <summary>
		/// This and the following two-argument queries prefer the "catalog!revision" entry and fall
		/// back to the catalog entry, returning false when neither exists.
		/// </summary>
		public bool ModuleIgnoreConn(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.IgnoreCONN;
			}
			// Check ore revision module
			return module.IgnoreCONN;
		}

		public bool ModuleHaveConm(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveCONM;
			}
			// Check ore revision module
			return module.HaveCONM;
		}

		public bool ModuleHaveVDT(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveVDT;
			}
			
			return module.HaveVDT;
		}

		public bool ModuleHaveRack(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveRack;
			}
			// Check ore revision module
			return module.HaveRack;
		}
		
		public bool ModuleHaveDNet(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveDNet;
			}
			// Check ore revision module
			return module.HaveDNet;
		}

		public bool ModuleHaveGeneric(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveGeneric;
			}
			// Check ore revision module
			return module.HaveGeneric;
		}
		public bool ModuleHaveRIO(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveRIO;
			}
			// Check ore revision module
			return module.HaveRIO;
		}

		public bool ModuleHaveExProp(string strCatNum, string strRevision)
		{
			string key = strCatNum + "!" + strRevision;
			Module module = (Module) m_ModuleDefine[key];
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
				return module.HaveExProp;
			}
			// Check ore revision module
			return module.HaveExProp;
		}

		/// <summary>
		/// Returns true whenever the module is found; rackInfo is null if the module has no rack
		/// entry under this catalog number.
		/// </summary>
		public bool GetModuleRackInfo(string strCatNum, out RackInfo rackInfo)
		{
			rackInfo = null;
			Module module = (Module) m_ModuleDefine[strCatNum];
			if (module == null)
				return false;
			rackInfo = (RackInfo)module.RackInfos[strCatNum];
			return true;
		}

		public DATATYPE_ERR DeleteDataType(string dataType, bool bForce)
		{
			if (!m_DataTypeNameToIndex.ContainsKey(dataType))
				return DATATYPE_ERR.ERR_NOT_VALID;
			string strParent;
			return DeleteDataType((ushort) m_DataTypeNameToIndex[dataType], out strParent, bForce);
		}

		/// <summary>
		/// Removes a user-defined type by index and shifts every higher index down by one in tags,
		/// members and the name map. Base types and out-of-range indices give ERR_NOT_VALID.
		/// Without bForce any use returns the error; with bForce the tags using it and, repeatedly,
		/// the types containing it are deleted first.
		/// </summary>
		public DATATYPE_ERR DeleteDataType(ushort dataType, out string strParent, bool bForce)
		{
			strParent = "";
			if (dataType >= DataTypeCount || dataType < m_BaseDataTypes.Length)
				return DATATYPE_ERR.ERR_NOT_VALID;

			// IsDataTypeInUse reports use as a member before use by tags, so with bForce the
			// containing types are removed first and the tag case is handled afterwards.
			DATATYPE_ERR ret = IsDataTypeInUse(dataType, out strParent);
			if (bForce)
			{
				if (ret != DATATYPE_ERR.VALID)
				{
					if (ret == DATATYPE_ERR.ERR_IN_USE)
					{
						// Keys are collected before deleting, because removing tags while walking
						// by position would skip the one after each removal.
						ArrayList tagList = new ArrayList();
						for (int i = 0; i < m_TagList.Count; i++)
						{
							TagEntry tagEntry = (TagEntry)m_TagList.GetByIndex(i);
							if (tagEntry.DataType == dataType)
							{
								ushort usScopeIndex = tagEntry.ScopeIndex;
								string tagName =  usScopeIndex.ToString("X4") + "!" + tagEntry.Name.ToUpper();
								tagList.Add(tagName);
							}
						}
						
						foreach(string strTagName in tagList)
						{
							DeleteTag(strTagName);
						}

					}
					else
					{
						// Each pass deletes one parent type (with its own dependants) and
						// re-checks until none remains; if tags still use the type, the recursive
						// call below deletes them.
						do
						{
							DeleteDataType(strParent, true);
							ret = IsDataTypeInUse(dataType, out strParent);
						} while (ret != DATATYPE_ERR.VALID && ret != DATATYPE_ERR.ERR_IN_USE);
						// used by tags as well: delete them as above
						if (ret == DATATYPE_ERR.ERR_IN_USE)
							return DeleteDataType(dataType, out strParent, true);
					}
					ret = DATATYPE_ERR.VALID;
				}
			}
			else if (ret != DATATYPE_ERR.VALID)
				return ret;
			
			DataTypeEntry dtEntry = (DataTypeEntry)m_DataTypeList[dataType];
			m_DataTypeNameToIndex.Remove(dtEntry.Name);
			m_DataTypeList.RemoveAt(dataType);

			// Removing a cached string type also clears its cache slot, so a later add of that
			// name builds a fresh entry.
			if (dtEntry.Name == "STRING_16")
			{
				m_PrevEntryTypeString16[m_PreFILEIndex] = null;
			}
			else if (dtEntry.Name == "STRING_32")
			{
				m_PrevEntryTypeString32[m_PreFILEIndex] = null;
			}

			// After removal every stored index above the removed one drops by one, e.g. deleting
			// index 9 of 12 makes 10 and 11 into 9 and 10.
			for (int i = 0; i < TagCount; i ++)
			{
				TagEntry tagEntry = (TagEntry)m_TagList.GetByIndex(i);
				if (tagEntry.DataType > dataType)
					tagEntry.DataType --;
			}

			foreach (DataTypeEntry subDataTypeEntry in m_DataTypeList)
			{
				foreach (SubEntry subEntry in subDataTypeEntry.SubItems)
				{
					if (subEntry.DataType > dataType)
						subEntry.DataType --;
				}
			}
			foreach (DataTypeEntry subDataTypeEntry in m_DataTypeList)
			{
				ushort usDT = (ushort)m_DataTypeNameToIndex[subDataTypeEntry.Name];
				if (usDT > dataType)
					m_DataTypeNameToIndex[subDataTypeEntry.Name] = (ushort)(usDT -1);
			}
			
			return DATATYPE_ERR.VALID;
		}

		/// <summary>
		/// Tries every name without force and records the names that could not be deleted because
		/// they are in use, base types or unknown.
		/// </summary>
		public void DeleteDataTypes(IEnumerator er, ArrayList errNames)
		{
			while (er.MoveNext())
			{
				if (DeleteDataType(er.Current.ToString(), false) != (DATATYPE_ERR.VALID))
					errNames.Add(er.Current.ToString());
			}
		}

		public bool IsDataTypeInUse(ushort dataType)
		{
			string strParentDataType;
			if (IsDataTypeInUse(dataType, out strParentDataType) == DATATYPE_ERR.VALID)
				return false;
			return true;
		}

		/// <summary>
		/// Returns ERR_SUB_DT with the first containing type's name when the type is a member of
		/// another type, else ERR_IN_USE when a tag has it, else VALID.
		/// </summary>
		public DATATYPE_ERR IsDataTypeInUse(ushort dataType, out string strParentDataType)
		{
			strParentDataType = "";
			foreach (DataTypeEntry dtEntry in m_DataTypeList)
			{
				foreach(SubEntry subEntry in dtEntry.SubItems)
				{
					if (subEntry.DataType == dataType)
					{
						strParentDataType = dtEntry.Name;
						return DATATYPE_ERR.ERR_SUB_DT;
					}
				}
			}
			for (int i = 0; i < TagCount; i ++)
			{
				
				if (((TagEntry)m_TagList.GetByIndex(i)).DataType == dataType)
					return DATATYPE_ERR.ERR_IN_USE;
			}
			
			return DATATYPE_ERR.VALID;
		}
		
		public string DataTypeName(int index)
		{
			if (index >= DataTypeCount)
				return null;
			// Returns the entry's ToString(), or null for an index at or past the end.
			return m_DataTypeList[index].ToString();
		}

		public int DataTypeIndex(string name)
		{
			if (!m_DataTypeNameToIndex.Contains(name))
				return -1;
			// The name must match the stored spelling exactly; -1 means not found.
			return (ushort) m_DataTypeNameToIndex[name];
		}

		public DataTypeEntry GetDataType(int index)
		{
			if (index >= DataTypeCount)
				return null;
			return (DataTypeEntry)m_DataTypeList[index];
		}
		 
		public DataTypeEntry GetDataType(string strDataType)
		{
			if (!m_DataTypeNameToIndex.ContainsKey(strDataType))
				return null;
			return GetDataType((int)(ushort)m_DataTypeNameToIndex[strDataType]);
		}
																			
		
		//only return the user defined data type names 
		public void GetDataTypeNames(out ArrayList aDTNames)
		{
			// User-defined types are the entries after the base types; null is returned, not an
			// empty list, when there are none.
			int count = m_DataTypeList.Count - m_BaseDataTypes.Length;
			if (count == 0)
			{
				aDTNames = null;
				return;
			}
			aDTNames = new ArrayList(count);
			for (int i = 0; i < count; i ++)
				aDTNames.Add((m_DataTypeList[i+m_BaseDataTypes.Length] as DataTypeEntry).Name);
			return;
		}

		/// <summary>
		/// Moves the index from the old key to the new one; the entry's own Name is not changed
		/// here.
		/// </summary>
		public void UpdateDataTypeIndex(string oName, string nName)
		{
			if (!m_DataTypeNameToIndex.ContainsKey(oName))
				return;
			ushort index = (ushort) m_DataTypeNameToIndex[oName];
			m_DataTypeNameToIndex.Remove(oName);
			m_DataTypeNameToIndex.Add(nName, index);
		}
		public string GetDTNameWithSuffix(string origName, string suffix)
		{
			// DTs made by mapping tags are suffixed w/ "_Target". This can cause DT name collision
			// if orignal name is 40chrs and is longer than 40 w/ suffix.
			// For example, "BrickWallContainerStructure" is 33 char and suffixed name would be  
			// 40 chars, "BrickWallContainerStructure_Target". However, "BrickWallContainerStructure_Data"
			// with same suffix has 43 chars. This function solves DT name collision by checking 
			// the length with suffix..
			string name = origName + suffix;
			// Cuts the end of origName so that origName plus suffix is exactly the limit; for a
			// limit of 40, a 38-character name with "_Target" (7) is cut to 33 characters.
			if (name.Length > Define.MaxNameLength)
				name = origName.Substring(0, origName.Length - (name.Length - Define.MaxNameLength)) + suffix;
			// Check the DT name already exist.
			if (!m_DataTypeNameToIndex.ContainsKey(name))
				return name;
			// If it's exist,
			return GetAlteredDTName(name, suffix.Length);
		}
		
		/// <summary>
		/// Builds a two-member structure, LEN as DINT and DATA as SINT[bufSize], and adds or
		/// replaces it through the prompting AddDataType.
		/// </summary>
		public bool AddCustomStringStruct(string name, bool bNoPrompt, ushort bufSize)
		{
			ArrayList members = new ArrayList();
			members.Add(name);
			members.Add("LEN");
			members.Add("DINT");
			members.Add("DATA");
			members.Add("SINT" + "[" + bufSize.ToString() + "]");
			uint newDataTypeIndex;
			return AddDataType(members, bNoPrompt, out newDataTypeIndex);
		}

		private string GetNameWithinLimit(string origName, int count)
		{
			return GetNameWithinLimit(origName, count, 0);
		}
		/// <summary>
		/// Appends count to origName, shortening it to stay within Define.MaxNameLength. With
		/// keepNum &gt; 0 the last keepNum characters are kept and the cut is made before them,
		/// e.g. "Abcd_Target" with keepNum 7, count 2 and 2 characters over the limit gives
		/// "Ab_Target2".
		/// </summary>
		private string GetNameWithinLimit(string origName, int count, int keepNum)
		{
			string strNameCount = count.ToString();
			if (keepNum == 0)
			{
				if (strNameCount.Length + origName.Length <= Define.MaxNameLength)
					return origName + strNameCount;

				int nExceedLength = (strNameCount.Length + origName.Length) - Define.MaxNameLength;
				return origName.Substring(0, origName.Length - nExceedLength) + strNameCount;
			}
			else
			{
				if (strNameCount.Length + origName.Length <= Define.MaxNameLength)
					return origName.Substring(0, origName.Length - keepNum) 
							+ origName.Substring(origName.Length - keepNum) + strNameCount;

				int nExceedLength = (strNameCount.Length + origName.Length) - Define.MaxNameLength;
				return origName.Substring(0, origName.Length - nExceedLength - keepNum) 
						+ origName.Substring(origName.Length - keepNum) + strNameCount;
			}
		}

		public string GetAlteredDTName(string requestName)
		{
			return GetAlteredDTName(requestName, 0);
		}
		
		/// <summary>
		/// Tries counts 1, 2, 3 ... until the name is not in the name map; the sfxLength characters
		/// at the end survive any shortening.
		/// </summary>
		public string GetAlteredDTName(string requestName, int sfxLength)
		{
			string newName = null;
			
			int count = 1;
			while(true)
			{
				newName = GetNameWithinLimit(requestName, count, sfxLength);
				if (!m_DataTypeNameToIndex.ContainsKey(newName))
					break;
				count ++;
			}	
			return newName;
		}
		
		// For I/O wizard
		public string GetAlternativeDataTypeName(string originName,
							ArrayList addList, ArrayList renamedList, ArrayList readyToAddList)
		{
			// Like GetAlteredDTName, but a candidate must also be absent from the three pending
			// lists, compared with exact case.
			string newName = null;
			
			int count = 1;
			while(true)
			{
				newName = GetNameWithinLimit(originName, count);
				if (!m_DataTypeNameToIndex.ContainsKey(newName) &&
					addList.IndexOf(newName) == -1 &&
					renamedList.IndexOf(newName) == -1 &&
					readyToAddList.IndexOf(newName) == -1)		
					break;
				count ++;
			}	
			return newName;
		}

		// For I/O wizard
		public string GetAlternativeTagName(string originName,
							ArrayList addList, ushort scopeId,
							ArrayList renamedList, ArrayList readyToAddList)
		{
			// Candidates are compared as "scope!NAME" keys, so the pending lists must hold keys in
			// that same form, not bare names.
			string newName = null;
			string strKey;
			int count = 1;
			while(true)
			{
				newName = GetNameWithinLimit(originName, count);
				strKey = scopeId.ToString("X4") + "!" + newName.ToUpper();
				if (!m_TagList.ContainsKey(strKey) &&
					addList.IndexOf(strKey) == -1 &&
					renamedList.IndexOf(scopeId.ToString("X4") + "!" + newName.ToUpper()) == -1 &&
					readyToAddList.IndexOf(scopeId.ToString("X4") + "!" + newName.ToUpper()) == -1)		
					break;
				count ++;
			}	
			return newName;
		}

		/// <summary>
		/// Takes the text after the first ']' and reduces it to the base tag name, keeping a
		/// "PRG:program." prefix. For "X]PRG:Main.Motor[2].Run" the program part is "Main" and the
		/// result is "PRG:Main.Motor"; without ']' it returns "-".
		/// </summary>
		public static string GetTagNameFromAddress(string strAddress)
		{
			int pos = strAddress.IndexOf(']');
			if (pos == -1)
				return "-";
			
			string programName = null;
			string strReturn = strAddress.Substring(pos+1);
			pos = strReturn.IndexOf("PRG:");
			if (pos == 0)
			{
				pos = strReturn.IndexOf('.');
				programName = strReturn.Substring(4, pos-4);
				strReturn = strReturn.Substring(pos+1);
			}
			pos = strReturn.IndexOf('.');
			if (pos != -1)
				strReturn = strReturn.Substring(0, pos);
			
			pos = strReturn.IndexOf('[');
			if (pos != -1)
				strReturn = strReturn.Substring(0, pos);
			
			if (programName != null)
				return "PRG:" + programName + "." + strReturn;
			return strReturn;
		}

		// Return a differnce existing tag names for dialog like below.
		public void GetTagNames(out ArrayList aTagNames)
		{
			// Returns bare tag names without scope, so equal names from different scopes appear
			// more than once; null when there are no tags.
			int count = m_TagList.Count;
			if (count == 0)
			{
				aTagNames = null;
				return;
			}
			aTagNames = new ArrayList(count);
			for (int i = 0; i < count; i ++)
			{
				TagEntry tag = (TagEntry)m_TagList.GetByIndex(i);
				aTagNames.Add(tag.Name);
			}
		}

		/// <summary>
		/// Like CollectRelatedDataTypes, but builds a name list and only climbs through parent
		/// types whose names appear in oldDTNames.
		/// </summary>
		public void CollectRelatedDT(ArrayList relatedDTList, 
			string strDTName, ArrayList oldDTNames)
		{
			if (! relatedDTList.Contains(strDTName))
			{
				relatedDTList.Add(strDTName);
			}

			foreach (DataTypeEntry dtEntry in m_DataTypeList)
			{
				if (! oldDTNames.Contains(dtEntry.Name))
					continue;
				for (int j = 0; j < dtEntry.SubItems.Count; j ++)
				{
					SubEntry subEntry = (SubEntry)dtEntry.SubItems[j];
					
					if (GetDataType(subEntry.DataType).Name == strDTName)
					{
						CollectRelatedDT(relatedDTList, 
								dtEntry.Name,
								oldDTNames);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Appends pairs of tag name and scope index text for tags named in oldTagNames whose type
		/// is in replacedDTList; a name already present is not added again, so only the first scope
		/// met for that name is recorded.
		/// </summary>
		public void CollectRelatedTag(ArrayList replacedTagList, ArrayList replacedDTList,
									ArrayList oldTagNames)
		{
			for (int i = 0; i < TagCount; i ++)
			{
				TagEntry tag = (TagEntry)m_TagList.GetByIndex(i);
				if (! oldTagNames.Contains(tag.Name))
					continue;
				DataTypeEntry dtEntry = GetDataType(tag.DataType);
				if (replacedDTList.Contains(dtEntry.Name))
				{
					if (! replacedTagList.Contains(tag.Name))
					{
						replacedTagList.Add(tag.Name);
						replacedTagList.Add(tag.ScopeIndex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Returns the attribute of the first predefined definition with this exact name, across
		/// all versions, or 0.
		/// </summary>
		private ushort GetPredefinedAttr(string dataType)
		{
			for (int i = 0; i < m_PredefinedDTAll.Count; i ++)
			{
				PredefinedDataType pd =  m_PredefinedDTAll[i] as PredefinedDataType;

				if (pd.name == dataType)
					return (ushort)pd.attribute;
			}
			return 0;
		}
		/// <summary>
		/// Adds a predefined type valid for the current PLC version, adding its member types first,
		/// so each member type already has an index when the structure is parsed. Returns true at
		/// once if the name is stored, false if the current version has no such type.
		/// </summary>
		public bool AddPredefined(string dataType)
		{
			if (m_DataTypeNameToIndex.ContainsKey(dataType))
				return true;
			if (m_PredefinedDT == null)
				BuildPredefinedDT(m_PLCVersion);
			if (! m_PredefinedDT.ContainsKey(dataType))
				return false;

			// The member list is copied because inserting the name at position 0 must not change
			// the shared static table.
			ArrayList memberList = new ArrayList((ArrayList)m_PredefinedDT[dataType]);
			uint newDataType;
			if (memberList[0].ToString() != "!!!" )
			{
				for (int i = 1; i < memberList.Count; i += 2)
				{
					if (! AddPredefined(RemoveArrayData(memberList[i].ToString())))
						return false;
				}
			}
			// The ConvertTblIndex of the type just added is set from the predefined attribute,
			// found at the index AddDataType reported.
			memberList.Insert(0, dataType);
			if (! AddDataType(memberList, false, out newDataType))
				return false;
			(m_DataTypeList[(int)newDataType] as DataTypeEntry).ConvertTblIndex = GetPredefinedAttr(dataType);
			return true;
		}

		/// <summary>
		/// Fills the given table with upper-cased name to stored name for every stored type that
		/// the current version predefines.
		/// </summary>
		public void GetPDSList(Hashtable dtList)
		{
			if (m_PredefinedDT == null)
				BuildPredefinedDT(m_PLCVersion);
			
			foreach (DataTypeEntry dtEntry in m_DataTypeList)
			{
				if (m_PredefinedDT.ContainsKey(dtEntry.Name.ToUpper()))
					dtList.Add(dtEntry.Name.ToUpper(), dtEntry.Name);
			}
		}
		
		/// <summary>
		/// Accepts a user structure as the predefined one of the same name when each of its member
		/// names appears among the predefined member names and each upper-cased type among the
		/// predefined types; names and types are checked separately, not as pairs, and member
		/// counts are not compared.
		/// </summary>
		public bool TryAddAsPredefined(ArrayList dataTypeList)
		{
			if (m_PredefinedDT == null)
				BuildPredefinedDT(m_PLCVersion);
			
			bool bSame = true;
			bool bFind;
			ArrayList memberList = (ArrayList)m_PredefinedDT[dataTypeList[0].ToString().ToUpper()];
			if (memberList == null)
				return false;
			ArrayList predefinedMembers = new ArrayList(memberList);
			for (int i = 1; i < dataTypeList.Count;i += 2)
			{
				bFind = false;
				for (int j = 0; j < predefinedMembers.Count; j += 2)
				{
					if (dataTypeList[i].ToString().ToUpper() == predefinedMembers[j].ToString().ToUpper())
					{
						bFind = true;
						break;
					}
				}

				if (!bFind)
				{
					bSame = false;
					break;
				}
				bFind = false;
				for (int j = 1; j < predefinedMembers.Count; j += 2)
				{
					if ((dataTypeList[i+1].ToString().ToUpper() == 
						predefinedMembers[j].ToString()))
					{
						bFind = true;
						break;
					}
				}

				if (!bFind)
				{
					bSame = false;
					break;
				}

			}
			if (bSame)
			{
				AddPredefined(dataTypeList[0].ToString().ToUpper());
				return true;
			}
			else

				return false;
		}

		/// <summary>
		/// Adds a module data type and, first, each member type either as a predefined type or,
		/// recursively, as a module type. A name already stored succeeds at once.
		/// </summary>
		public bool AddModuleDT(string dataType)
		{
			//One DataType per one Module Define
			if (m_DataTypeNameToIndex.ContainsKey(dataType))
				return true;
			if (!m_ModuleDT.ContainsKey(dataType))
				return false;

			ArrayList memberList = new ArrayList((ArrayList)m_ModuleDT[dataType]);
			uint newDataType;
			for (int i = 1; i < memberList.Count; i += 2)
			{
				string strDataType = RemoveArrayData(memberList[i].ToString());
				
				if (!AddPredefined(strDataType) && !AddModuleDT(strDataType))
					return false;
			}
			memberList.Insert(0, dataType);
			if (!AddDataType(memberList, false, out newDataType))
				return false;				
			return true;
		}

		/// <summary>
		/// Adds a module type whose name and member sizes come from strFormat and iSize. Each
		/// member entry is "TYPE NAME"; a TYPE containing "{0}" gets the element count (iSize minus
		/// the type's iSizeOffset) divided by 4 for 32-bit types, by 2 for 16-bit types, unchanged
		/// otherwise.
		/// </summary>
		public bool AddModuleVDTByte(string strCatNum, string strRevision, 
			string strFormat, int iSize)
		{
			string strDataType = string.Format(strFormat, iSize);

			// 값에 해당하는 DataType이 등록되어 있지 않을 경우에는 신규로 등록해야 함
			if (m_DataTypeNameToIndex.ContainsKey(strDataType))
				return true;

			Module module = null;
			if (strRevision != null)
			{
				string key = strCatNum + "!" + strRevision;
				module = (Module) m_ModuleDefine[key];
			}
			
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
			}
			
			// DataTypesVarにDataType定義があるかを確認
			Hashtable dts = module.DataTypesVar;
			if(!dts.ContainsKey(strFormat))
				return false;
			VarDataType varDataType = dts[strFormat] as VarDataType;
			int count = varDataType.SubEntries.Count * 2 + 1;
			
			ArrayList memberList = new ArrayList(count);
			int i = 1; // {Name
			int j = 0; // index
			while ( i < count)
			{
				// divide to type and name
				string[] strParse = varDataType.SubEntries[j].ToString().Split(new char[]{' '});
				if(strParse.Length != 2)
					return false;

				memberList.Add(strParse[1]); // name

				string format;
				string realDataType;
				if(strParse[0].IndexOf("{0}") == -1)
				{
					format = strParse[0];
					realDataType = RemoveArrayData(format);
				}
				else
				{
					realDataType = RemoveArrayData(strParse[0]);
					// For example iSize 40, offset 8 and "DINT[{0}] Data" give 32 / 4 = 8, so the
					// member becomes "DINT[8]" named Data.
					int realSize = iSize - varDataType.iSizeOffset;
					switch(realDataType)
					{
						case "DINT":
						case "DATE":
						case "REAL":
						case "TIME":
						case "UDINT":
						case "DWORD":
							realSize /= 4;
							break;
						case "UINT":
						case "WORD":
						case "INT":
							realSize /= 2;
							break;
						default:
							break;
					}
					format = string.Format(strParse[0], realSize);
				}

				memberList.Add(format);
				if (!AddPredefined(realDataType) && !AddModuleDT(realDataType))
					return false;				
				i += 2;
				j ++;
			}
			memberList.Insert(0, strDataType);

			uint newDataType;
			if (!AddDataType(memberList, false, out newDataType))
				return false;				
			
			return true;
		}
		public bool AddModuleVDTRIO(string strCatNum, string strRevision, 
			string strFormat, string strChassis, out string strDTName)
		{
			Module module = null;
			strDTName = null;
			
			if (strRevision != null)
			{
				string key = strCatNum + "!" + strRevision;
				module = (Module) m_ModuleDefine[key];
			}
			
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
			}
			
			// The chassis text becomes a size: divided by 4, accepted only between 1 and 4, then
			// doubled, so "12" gives 6 while "2" (0) and "20" (5) are rejected.
			int iSize = int.Parse(strChassis);
			iSize /= 4;
			if(iSize < 1 || iSize > 4)
				return false;

			iSize *= 2;

			strDTName = string.Format(strFormat, iSize);

			// 값에 해당하는 DataType이 등록되어 있지 않을 경우에는 신규로 등록해야 함
			if (m_DataTypeNameToIndex.ContainsKey(strDTName))
				return true;
			
			// DataTypesVarにDataType定義があるかを確認
			Hashtable dts = module.DataTypesVar;
			if(!dts.ContainsKey(strFormat))
				return false;
			VarDataType varDataType = dts[strFormat] as VarDataType;
			int count = varDataType.SubEntries.Count * 2 + 1;
			
			ArrayList memberList = new ArrayList(count);
			int i = 1; // {Name
			int j = 0; // index
			while ( i < count)
			{
				// divide to type and name
				string[] strParse = varDataType.SubEntries[j].ToString().Split(new char[]{' '});
				if(strParse.Length != 2)
					return false;

				memberList.Add(strParse[1]); // name
				
				string format;
				string realDataType;
				if(strParse[0].IndexOf("{0}") == -1)
				{
					format = strParse[0];
					realDataType = RemoveArrayData(format);
				}
				else
				{
					// Every "{0}" member type takes the same doubled size, e.g. 6, with no
					// per-type division.
					format = string.Format(strParse[0], iSize);
					realDataType = RemoveArrayData(strParse[0]);
				}

				memberList.Add(format);
				if (!AddPredefined(realDataType) && !AddModuleDT(realDataType))
					return false;				
				i += 2;
				j ++;

			}
			memberList.Insert(0, strDTName);

			uint newDataType;
			if (!AddDataType(memberList, false, out newDataType))
				return false;				
			
			return true;
		}
		/// <summary>
		/// Builds the type name from the rack's I/O prefix and the chassis text. For "{0}" members
		/// iSizeOffset selects the pattern: 1 fills in the slot number, 2 fills in prefix and slot
		/// and also puts the prefix into the member's type name; any other offset fails.
		/// </summary>
		public bool AddModuleVDTRack(string strCatNum, string strRevision, 
			string strFormat, string strChassis, out string strDTName)
		{
			Module module = null;
			strDTName = null;
			
			if (strRevision != null)
			{
				string key = strCatNum + "!" + strRevision;
				module = (Module) m_ModuleDefine[key];
			}
			
			if (module == null)
			{
				module = (Module) m_ModuleDefine[strCatNum];
				if (module == null)
					return false;
			}
			
			if (!module.RackInfos.ContainsKey(strCatNum))
				return false;
			RackInfo rackInfo = (RackInfo)module.RackInfos[strCatNum];

			strDTName = string.Format(strFormat,
									rackInfo.IOPrefix,
									strChassis);

			// 값에 해당하는 DataType이 등록되어 있지 않을 경우에는 신규로 등록해야 함
			if (m_DataTypeNameToIndex.ContainsKey(strDTName))
				return true;

			// DataTypesVarにDataType定義があるかを確認
			Hashtable dts = module.DataTypesVar;
			if(!dts.ContainsKey(strFormat))
				return false;
			VarDataType varDataType = dts[strFormat] as VarDataType;
			int count = varDataType.SubEntries.Count * 2 + 1;
			
			ArrayList memberList = new ArrayList(count);
			int i = 1; // {Name
			int j = 0; // index
			while ( i < count)
			{
				// divide to type and name
				string[] strParse = varDataType.SubEntries[j].ToString().Split(new char[]{' '});
				if(strParse.Length != 2)
					return false;

				memberList.Add(strParse[1]); // name

				string format;
				string realDataType;
				if(strParse[0].IndexOf("{0}") == -1)
				{
					format = strParse[0];
					realDataType = RemoveArrayData(format);
				}
				else
				{
					int iSlotNumber = int.Parse(strChassis);
					switch (varDataType.iSizeOffset)
					{
						case 1:
							format = string.Format(strParse[0], iSlotNumber);
							realDataType = RemoveArrayData(strParse[0]);
							break;
						case 2:
							format = string.Format(strParse[0], rackInfo.IOPrefix, iSlotNumber);
							realDataType = string.Format(RemoveArrayData(strParse[0]), rackInfo.IOPrefix);
							break;
						default:
							return false;
					}
				}

				memberList.Add(format);
				if (!AddPredefined(realDataType) && !AddModuleDT(realDataType))
					return false;				
				i += 2;
				j ++;

			}
			memberList.Insert(0, strDTName);

			uint newDataType;
			if (!AddDataType(memberList, false, out newDataType))
				return false;				
			
			return true;
		}

		//The AddTag function needs the index to know which data structure is used
		//This function just checks the existence of confirm the corresponding data structure
		public bool ConfirmDataType(string strDataType, out uint dataTypeIndex)
		{
			// Maps LINT to LINT_TC, which is refused below PLC version 16, then makes sure the
			// type is stored and returns its index; stored names, including the base types,
			// succeed through AddPredefined's early return.
			dataTypeIndex = 0;
			if (strDataType == "LINT")
			{
				if (m_PLCVersion < 16)
					return false;
				strDataType = "LINT_TC";
			}
			if (!AddPredefined(strDataType))
			{
				return false;
			}
			dataTypeIndex = (ushort) m_DataTypeNameToIndex[strDataType];
			return true;
		}
		
		/// <summary>
		/// Removes each bracket group from the first '[' to the first ']', e.g. "Tag[3].Arr[1,2].B"
		/// becomes "Tag.Arr.B".
		/// </summary>
		private string RemoveBrackets(string str)
		{
			int j = -1;
			for(;(j = str.IndexOf("[")) != -1;) str = str.Remove(j, str.IndexOf("]")-j+1);
			return str;
		}

		//this function is used to get the datatype of single value tag created by using alias
		//another usage is for the "add aliase as tag" function
		public bool GetDataTypeForAlias(string tagName, ushort scopeIndex, out string dataType)
		{
			// Finds the type an alias path resolves to by walking its dot-separated parts through
			// the tag's structure. The tag is looked up in the given scope, then in the controller
			// scope. A final numeric part that names no member is a bit and gives BOOL when the
			// parent type is wide enough.
			dataType = "";
			char [] chars = new char[] {'.'};
			// Because bracket groups are removed before splitting, only a trailing dot-separated
			// number, such as the 5 in "Tag.Member.5", reaches the bit parse below.
			string [] subNames = RemoveBrackets(tagName).Split(chars);
			
			TagEntry tagEntry;
			string strKey = scopeIndex.ToString("X4") + "!" + subNames[0].ToUpper();
			tagEntry = GetTag(strKey);

			// Workaround for alias w/ conroller scoped tag name, but application has program scoped tag.
			if (tagEntry == null && scopeIndex != 0)
			{
				scopeIndex = 0;
				strKey = scopeIndex.ToString("X4") + "!" + subNames[0].ToUpper();
				tagEntry = GetTag(strKey);
			}
			if (tagEntry == null)
				return false;

			int iActualBit = -1;

			// Get last character as integer.
			// For example, XXX[10] and in this case iActualBit will be 10.
   			// We use this to check out the case of array element's bit number
			// If last character can not be parsed as integer, it will be -1.
			try
			{
				iActualBit = int.Parse(subNames[subNames.Length - 1]);
			}
			catch
			{
				iActualBit = -1;
			}

			ushort currentDataType = tagEntry.DataType;
			DataTypeEntry dtEntry = GetDataType(currentDataType);

			// You can't make alias w/ bit of REAL or DOUBLE.
			// You can make alias w/ bit only of Well-known IEC data types or DWORD.
		
			if (dtEntry.Name == "LINT_TC")
			{
				if (iActualBit >= 0 && iActualBit < 64)
					dataType = "BOOL";
				else
					dataType = dtEntry.Name;
				return true;
			}

			// String-like types: a bit number gives BOOL, LEN gives DINT, DATA gives SINT,
			// anything else the string type itself.
			if (dtEntry.CustomStringSize != 0)
			{
				if (iActualBit != -1)
					dataType = "BOOL";
				else if (subNames[subNames.Length - 1] == "LEN")
					dataType = "DINT";
				else if (subNames[subNames.Length - 1] == "DATA")
					dataType = "SINT";
				else
					dataType = dtEntry.Name;
				return true;
			}

			for (int i = 1; i < subNames.Length; i ++)
			{
				
				if(dtEntry.GetSubItem(subNames[i], ref currentDataType))
				{
					dtEntry =  GetDataType(currentDataType);

					// You can't make alias w/ bit of REAL or DOUBLE.
					// You can make alias w/ bit only of Well-known IEC data types or DWORD.

					if (dtEntry.Name == "LINT_TC")
					{
						if (iActualBit >= 0 && iActualBit < 64)
							dataType = "BOOL";
						else
							dataType = dtEntry.Name;
						return true;
					}

				}
				else
				{
					if (dtEntry.CustomStringSize != 0)
					{
						if (iActualBit != -1)
							dataType = "BOOL";
						else if (subNames[subNames.Length - 1] == "LEN")
							dataType = "DINT";
						else if (subNames[subNames.Length - 1] == "DATA")
							dataType = "SINT";
						else
							dataType = dtEntry.Name;
						return true;
					}
					 
					bool bParentRange = false;
					// The numeric cases are base type indices from the base type arrays; a bit is
					// accepted when it is below the type's width, e.g. bit 20 of a DINT (index 2)
					// but not of an INT (index 0).
					switch (currentDataType)
					{
						//Is Parent data type SINT or USINT
						case 3:  //SINT
						case 8:  //USINT
						case 13:  //BYTE
							if (iActualBit >= 0 && iActualBit < 8)
								bParentRange = true;
							break;
						//Is Parent data type INT or UINT
						case 0: //INT
						case 7: //UINT
						case 12: //WORD
							if (iActualBit >= 0 && iActualBit < 16)
								bParentRange = true;
							break;
						//Is Parent data type DINT, UDINT, DATE, TIME or DWORD
						case 2: //DINT
						case 9: //UDINT
						case 10:  //DATE
						case 11:  //TIME
						case 14:  //DWORD
							if (iActualBit >= 0 && iActualBit < 32)
								bParentRange = true;
							break;
						//Is Parent data type LINT
						case 6: //LINT
							if (iActualBit >= 0 && iActualBit < 64)
								bParentRange = true;
							break;
						//Is Parent data type STRING
						case 5: //STRING
							// A STRING part is resolved through the members of the STRING_LEGACY
							// predefined type, which is added if missing.
							AddPredefined("STRING_LEGACY");
							currentDataType = (ushort)m_DataTypeNameToIndex["STRING_LEGACY"];
							dtEntry = GetDataType(currentDataType);
							if(dtEntry.GetSubItem(subNames[i], ref currentDataType))
							{
								dtEntry =  GetDataType(currentDataType);
						
								dataType = dtEntry.Name;
								return true;
							}
							break;
						//Is Parent data type BOOL or REAL
						case 4: 
						case 1: 
						default:
							break;
					}
					if (bParentRange)
						dataType = "BOOL";
					else
						return false;
					return true;
				}
			}
			// All parts were members, so the type of the last member is the result.
			dataType = dtEntry.Name;
			return true;
		}

		#endregion

		#region Tag management methods
		//key is ScopeIndex + "!" + TagName
		public bool AddTag(TagEntry tagEntry)
		{	
			// The key uses the hex scope index and upper-cased name, so names differing only in
			// case collide within a scope.
			string str = tagEntry.ScopeIndex.ToString("X4") + "!" + tagEntry.Name.ToUpper();
			m_TagList.Add(str, tagEntry);
			return true;	
		}
		
		//name without "PRG:"
		public string GetProgramScopeNameByIndex(ushort scopeIndex)
		{
			// Only the first scope in the list is used; scope index n maps to its (n-1)th name.
			Scope scope = null;
			foreach (Scope scopeTest in m_ScopeList)
			{
				//only one scope is allowd
				scope = scopeTest;
				break;
			}
			if (scope == null)
				return null;
			
			if (scopeIndex - 1 >= scope.Names.Count)
				return null;
			return scope.Names[scopeIndex - 1] as string;
		}
		
		//name without "PRG:"
		public ushort GetProgramScopeIndex(string progName, ref string lastScopeImported)
		{
			// Returns the 1-based position of the program name in the first scope, creating that
			// scope if none exists and appending the name when new. For names ["Main","Aux"],
			// "Aux" gives 2 and a new "Init" is appended and gets 3. At 0x1fff names a new name is
			// refused and 0 is returned.
			Scope scope = null;
			foreach (Scope scopeTest in m_ScopeList)
			{
				//only one scope is allowd
				scope = scopeTest;
				break;
			}
			if (scope == null)
			{
				scope = new Scope();
				m_ScopeList.Add(scope);
			}
			ushort index = 1; //controller scope index is 0
			bool bFind = false;
			foreach (string name in scope.Names)
			{
				if (name == progName)
				{
					bFind = true;
					break;
				}
				index ++;
			}
			
			//if scope not  found, we will add this scope name
			if(!bFind)
			{
				if (scope.Names.Count == 0x1fff)
				{
					//if lastScopeImported is not already set, set it to skipped Scope
					if (lastScopeImported == null)
						lastScopeImported = progName;

					return 0; //don't add scope if scope count has reached 0x1fff
				}
				else
				{
					scope.Names.Add(progName);
				}
			}
			return index;
		}

		/// <summary>
		/// Returns the tag now at the removed position, or the one before it when the last tag was
		/// removed, or null when the list is empty, which gives the caller a tag to select next.
		/// </summary>
		public TagEntry DeleteTag(string name)
		{
			int origTagIndex = m_TagList.IndexOfKey(name);
			m_TagList.Remove(name);
			if (origTagIndex == m_TagList.Count)
				origTagIndex --;
			if (origTagIndex < 0)
				return null;
			return m_TagList.GetByIndex(origTagIndex) as TagEntry;
		}
		//name here should be the same as the key name in m_tagName...
		//which is generated by using tagEntry.ScopeIndex + "!" + tagEntry.Name.ToUpper()
		public void EditTag(string name, TagEntry tagEntry)
		{
			// Passes the old key and the key rebuilt from the edited entry, so a changed name or
			// scope moves the entry to its new key.
			string key = tagEntry.ScopeIndex.ToString("X4") + "!" + tagEntry.Name.ToUpper();
			m_TagList.Edit(name, key, tagEntry);
		}
				
		public void DeleteTag(ushort tagIndex)
		{
			m_TagList.RemoveAt(tagIndex);
		}

		//on return, the key to get the first remained tag
		//if no tag remains the return is null
		public TagEntry DeleteTags(IEnumerator er)
		{
			// Rebuilds the tag list in one pass, dropping tags whose keys the enumerator yields.
			// The scan only compares against the current key, so keys must come in the tag list's
			// order and at least one must be given.
			TagEntry firstRemained = null;
			
			DriverTagList newTagList = new DriverTagList(new UpperCompare());

			er.MoveNext();
			string strKeyName = er.Current.ToString();
			
			string newKeyName;
			TagEntry newTag;
			bool bFirst = false;
			for (int i = 0; i < TagCount; i ++)
			{
				newTag = (TagEntry)m_TagList.GetByIndex(i);
				newKeyName = newTag.ScopeIndex.ToString("X4") + "!" + newTag.Name.ToUpper();
				if (newKeyName != strKeyName)
				{
					newTagList.Add(newKeyName, newTag);
					if (bFirst)
					{
						bFirst = false;
						firstRemained = newTag;
					}
				}
				else
				{		
					// move to next though "strKeyName" should be deleted.
					if (er.MoveNext())
					{
						strKeyName = er.Current.ToString();
						bFirst = true;
					}
					else
					{
						i ++;								
						for (;i < TagCount; i ++)
						{
							newTag = (TagEntry)m_TagList.GetByIndex(i);
							newKeyName = newTag.ScopeIndex.ToString("X4") + "!" + newTag.Name.ToUpper();
							newTagList.Add(newKeyName, newTag);
							if (bFirst)
							{
								bFirst = false;
								firstRemained = newTag;
							}
						}
					}
				}

			}
			// The old list object is replaced, not modified, so references to it taken earlier no
			// longer see changes.
			m_TagList = newTagList;
			return firstRemained;
		}

		public int GetTagIndex(string tagName)
		{
			return m_TagList.IndexOfKey(tagName);
		}

		public TagEntry GetTag(string name)	 
		{
			return (TagEntry) m_TagList[name];
		}

		public TagEntry GetTag(int tagIndex)	 
		{
			return (TagEntry) m_TagList.GetByIndex(tagIndex);
		}
		#endregion

		#region populate listbox/combobox
		 /// <summary>
		 /// Returns the table's own member list, so changes made by the caller change the shared
		 /// predefined definition.
		 /// </summary>
		 public bool GetPredefined(string dataType, out ArrayList arrayList)
		{
			arrayList = null;
			if (m_PredefinedDT == null)
				BuildPredefinedDT(m_PLCVersion);
			if (! m_PredefinedDT.ContainsKey(dataType))
				return false;

			arrayList = (ArrayList)m_PredefinedDT[dataType];

			return true;
		}
	
		public bool IsPredefined(string dataType)
		{
			if (m_PredefinedDT == null)
				BuildPredefinedDT(m_PLCVersion);

			if (! m_PredefinedDT.ContainsKey(dataType))
				return false;

			return true;
		}

		/// <summary>
		/// Fills list with base types (without LINT) unless option is -2, then with user types from
		/// index BaseTypeCount onward. Option -2 lists only types not in use and -3 only types in
		/// use; other options list all. Items are sorted per group and filtered by prefix.
		/// </summary>
		public void PopulateControlWithDataTypes(IList list, string strFilter, int option)
		{
			uint dataTypeCount = DataTypeCount;
			bool bControl = true;
			if (bControl)
				dataTypeCount -= 1;
			ArrayList sortList = new ArrayList((int)dataTypeCount);
			
			uint i = 0;
			uint loopLength = BaseTypeCount;

			// option -2 skips the base data types.
			// -1 is used for alias Mapping and STAR Editors 
			// (BOOL, INT, DINT, LINT, STRING, USER_DEFINED_DT)
			if (option != -2)
			{
				for (i = 0; i < loopLength; i ++)
				{
					if (bControl == true && (DataTypeName((int)i) == "LINT"))
						continue;
					sortList.Add(new ListBoxItem(DataTypeName((int)i), (int)i));
				}
				SortAndAddArrayToCollection(sortList, list, strFilter);
				sortList.Clear();
			}
			if (bControl)
				loopLength -= 1;
			
			if (bControl)
			{
				for (i = loopLength; i < dataTypeCount; i ++)
				{
					bool bInUse = IsDataTypeInUse((ushort)(i+1));
					if (option == -2 && bInUse)
						continue;
					if (option == -3 && ! bInUse)
						continue;
					sortList.Add(new ListBoxItem(DataTypeName((int)i+1), (int)i+1));
				}
			}
			else
			{
				for (i = loopLength; i < dataTypeCount; i ++)
				{
					bool bInUse = IsDataTypeInUse((ushort)i);
					if (option == -2 && ! bInUse)
						continue;
					if (option == -3 && ! bInUse)
						continue;
					sortList.Add(new ListBoxItem(DataTypeName((int)i), (int)i));
				}
			}			
			SortAndAddArrayToCollection(sortList, list, strFilter);

		}

		/// <summary>
		/// Lists predefined names not yet stored that the current version defines, plus names that
		/// only other versions define. enabledList gets true only for current-version names, and it
		/// is indexed from 0, so list must start empty; it is left unchanged when nothing is added.
		/// </summary>
		public void PopulateControlWithPredefines(IList list, ref bool[] enabledList)
		{
			if (m_PredefinedDT == null)
				BuildPredefinedDT(m_PLCVersion);

			ArrayList sortList = new ArrayList(m_PredefinedDT.Count);

			IEnumerator er = m_PredefinedDT.Keys.GetEnumerator();
			
			while (er.MoveNext())
			{
				string strDT = er.Current.ToString();
				if(!m_DataTypeNameToIndex.ContainsKey(strDT))
				{
					sortList.Add(strDT);
				}
			}

			foreach (PredefinedDataType pd in m_PredefinedDTAll)
			{
				if (!m_PredefinedDT.Contains(pd.name)
						&& !sortList.Contains(pd.name))
					sortList.Add(pd.name);
			}

			SortAndAddArrayToCollection(sortList, list, null);

			if (list.Count > 0)
			{
				enabledList = new bool[list.Count];
				for (int i = 0; i < enabledList.Length; i ++)
				{
					if (m_PredefinedDT.Contains(list[i] as string))
						enabledList[i] = true;
					else
						enabledList[i] = false;
				}

			}
		}

		#endregion

		#region byte length and other calculation

		/// <summary>
		/// The 152-byte header is 4 + 4 + 4 + 64 + 64 + 12 bytes as written by Save; the total is
		/// rounded up to a multiple of 4, e.g. 162 becomes 164.
		/// </summary>
		public uint CalculateByteLength()
		{
			const ushort HEADER_LEN = 152;
			uint length = HEADER_LEN;
			foreach (DataTypeEntry dtEntry in m_DataTypeList)
			{
				length += dtEntry.SizeOf();
			}

			for (int i = 0; i < TagCount; i ++)
			{
				length += ((TagEntry)m_TagList.GetByIndex(i)).SizeOf();
			}
			foreach (Scope scope in m_ScopeList)
			{
				length += scope.SizeOf();
			}
			
			uint mod = length%4;
			if (mod != 0)
				length += 4-mod;
			return length;
		}

		//Caution: This function is not be the same as the tag count in the EDS file
		//only those tage can be used in the customer program will be counted here.
		//as a result, the primitive elements of data structure will be count separately

		public uint GetTagCount()
		{
			// Disabled tags are not counted; each enabled tag adds the leaf count of its type.
			uint tagCount = 0;

			for (int i = 0; i < TagCount; i ++)
			{
				TagEntry tagEntry = (TagEntry) m_TagList.GetByIndex(i);
				if (tagEntry.IsDisabled)
					continue;
				tagCount += GetTagLeafCount(tagEntry);
			}
			return tagCount;
		}

		/// <summary>
		/// A structured array multiplies its leaf count by the element count, e.g. 3 leaves times
		/// 10 elements gives 30, while an array of a base type counts as 1.
		/// </summary>
		public uint GetTagLeafCount(TagEntry tagEntry)
		{
			ushort leafCount = 0;
			GetDataTypeLeafCount(ref leafCount, tagEntry.DataType);
			uint arrayCount = tagEntry.ArrayData.GetArrayCount();
			if ((arrayCount > 0) && (GetDataType(tagEntry.DataType).SubItems.Count > 0))
			{
				return (uint)(leafCount * arrayCount);
			}
			else
				return leafCount;

		}

		public uint GetTagLeafCount(int tagIndex)
		{
			TagEntry tagEntry = (TagEntry) m_TagList.GetByIndex(tagIndex);
			ushort leafCount = 0;
			GetDataTypeLeafCount(ref leafCount, tagEntry.DataType);
			uint arrayCount = tagEntry.ArrayData.GetArrayCount();
			if ((arrayCount > 0) && (GetDataType(tagEntry.DataType).SubItems.Count > 0))
				return (uint)(leafCount * arrayCount);
			else
				return leafCount;

		}

		#endregion 

		#region  ECN1167 200AB RM05705/RM05669

		/// <summary>
		/// For each non-base type, compares the predefined definitions for the old and current PLC
		/// version: a changed one is replaced in place with the new members, a removed one is
		/// deleted with its tags when bUpdateTag is set. m_PredefinedDT must already be built for
		/// the current version.
		/// </summary>
		public void AdjustPreDefines(ushort usOldVersion, bool bUpdateTag)
		{
			DataTypeEntry dt;
			PREDEFINED_VERSION_STATUS status;
			ArrayList toBeDeleted = new ArrayList();
			
			// ignore the base data type
			for (int i = m_BaseDataTypes.Length; i < m_DataTypeList.Count; i ++)
			{
				dt = (DataTypeEntry)m_DataTypeList[i];
				status = DetectPreDefinedVersionChange(dt, usOldVersion);
				if (status == PREDEFINED_VERSION_STATUS.CHANGED)
				{
					ArrayList members = new ArrayList((ArrayList)m_PredefinedDT[dt.Name]);
					members.Insert(0, dt.Name);
					bool bInUseChanged = false;
					AddDataType(members, out bInUseChanged);
				}
				else if (status == PREDEFINED_VERSION_STATUS.REMOVED)
				{
					//delete tags
					if (bUpdateTag)
					{
						toBeDeleted.Add(dt.Name);
					}
				}

			}
			// Deletions wait until the scan is over, because removing a type shifts the indices
			// the loop walks.
			for (int i = 0; i < toBeDeleted.Count; i ++)
			{
				DeleteDataType((string)toBeDeleted[i], true);
			}
		}

		#endregion
		
		#region ECN 1174 scope related functions

		/// <summary>
		/// Maps a scope index across all scopes in order, e.g. with scopes of 2 and 3 names, index
		/// 4 is the second name of the second scope.
		/// </summary>
		public string GetScopeNameWithPrefix(ushort index)
		{
			if (index == 0)
				return "Controller";
			ushort startIndex = 1;
			foreach (Scope scope in m_ScopeList)
			{
				if ((ushort)(startIndex+scope.Names.Count) > index)
					return "PRG:" + (scope.Names[index-startIndex] as string);
				else
					startIndex += (ushort)scope.Names.Count;
			}
			return null;
		}

		/// <summary>
		/// Builds names in scope index order, so list position equals scope index and position 0 is
		/// the controller.
		/// </summary>
		public void GetScopeNameList(out ArrayList scopeList)
		{
			scopeList = new ArrayList();
			scopeList.Add("Controller");
			foreach (Scope scope in m_ScopeList)
			{
				foreach (string s in scope.Names)
					scopeList.Add("PRG:" + s);
			}
		}

		//input name is with PRG
		public ushort GetScopeIndex(string nameWithPrefix)
		{
			// Searches only the first scope of type 0, counting the names of scopes before it; an
			// unknown name returns 0, the same as the controller scope. Matching is
			// case-sensitive.
			if (nameWithPrefix == "Controller")
				return 0;
			
			if (nameWithPrefix.IndexOf("PRG:") == 0)
			{
				string subName = nameWithPrefix.Substring(4);
				
				ushort index = 1;
				foreach (Scope scope in m_ScopeList)
				{
					if (scope.Type == 0)
					{
						foreach (string s in scope.Names)
						{
							if (s == subName)
								return index;

							index ++;
						}
						return 0;
					}
					else
						index += (ushort)scope.Names.Count;
				}
			}
			return 0;
		}

		//input name is with PRG
		public ushort GetScopeIndex(string nameWithPrefix, out string origName)
		{
			// Case-insensitive variant that also returns the stored spelling with "PRG:" added;
			// origName stays "Controller" when nothing matches.
			origName = "Controller";
			if (nameWithPrefix == "Controller")
			{
				origName = "Controller";
				return 0;
			}
			if (nameWithPrefix.IndexOf("PRG:") == 0)
			{
				string subName = nameWithPrefix.Substring(4);
				
				ushort index = 1;
				foreach (Scope scope in m_ScopeList)
				{
					if (scope.Type == 0)
					{
						foreach (string s in scope.Names)
						{
							if (s.ToUpper() == subName.ToUpper())
							{	
								origName = "PRG:" + s;
								return index;
							}
							index ++;
						}
						return 0;
					}
					else
						index += (ushort)scope.Names.Count;
				}
			}
			return 0;
		}


		#endregion
		
		#region  export function ECN1205
		//the string will be the form of PRG1.TAG3
		//when the tag is created by using aliase, things are a little bit more complicated
		//for, example, PRG1.TAG4.0, bit in addition
		public void ApplyTagInUseInfo(ArrayList tagInUseList)
		{
			// The text before the first '.' is resolved with GetScopeIndex (0 when unresolved) and
			// the rest, upper-cased, forms the tag key; a matching tag and its user type are
			// marked in use.
			if (tagInUseList.Count == 0)
				return;
			
			string str;
			int pos;
			ushort scopeIndex;
			for (int i = 0; i < tagInUseList.Count; i ++)
			{
				str = (string)tagInUseList[i];
				pos = str.IndexOf('.');
				if (pos == -1)
					scopeIndex = 0;
				else
				{
					scopeIndex = GetScopeIndex(str.Substring(0, pos));
					str = str.Substring(pos+1);
				}

				str = scopeIndex.ToString("X4") + "!" + str.ToUpper();
				TagEntry tag = GetTag(str);
				if (tag != null)
				{
					tag.IsInUse = true;
					ApplyDataTypeInUse(tag.DataType);
				}

			}

		}

		#endregion
		
		#region ECN 1231 combo box width
		//from http://support.microsoft.com/default.aspx?scid=kb;en-us;320334
		public static void AdjustComboBoxWidth(ComboBox cmb)
		{
			// The scroll bar width is added to each item only when there are more items than
			// MaxDropDownItems; the drop-down is never narrower than the control.
			int width = 0;

			//because combobox has probably more than  8 items, scroll bar will be shown
			//so we should consider the width of scroll bar
			int nScroll = 0;
			if (cmb.Items.Count >= 1)
			{
				using (Graphics g = cmb.CreateGraphics())
					{
						if (cmb.Items.Count > cmb.MaxDropDownItems)
							nScroll = SystemInformation.VerticalScrollBarWidth;
						for (int i=0; i<cmb.Items.Count; i++)
						{
							int newWidth = (int) g.MeasureString(cmb.Items[i].ToString(), cmb.Font).Width + nScroll;
							if (width < newWidth)
							{
								width = newWidth;
							}
						}
				}
				if (width > cmb.Width)
				{
					cmb.DropDownWidth = width;
				}
				else
					cmb.DropDownWidth = cmb.Width;
            }
        }

		#endregion
		#region functions used internally

		/// <summary>
		/// A type without members is one leaf; a member array multiplies only when the member type
		/// is structured. E.g. {DINT x; B b[4]} with B of 2 leaves gives 1 + 2 * 4 = 9. The count
		/// is a ushort, so totals above 65535 wrap.
		/// </summary>
		void GetDataTypeLeafCount(ref ushort count, ushort dataTypeIndex)
		{
			DataTypeEntry dataType = (DataTypeEntry)m_DataTypeList[dataTypeIndex];
			if (dataType.SubItems.Count == 0)
			{
				count ++;
				return;
			}
			
			foreach (SubEntry subEntry in dataType.SubItems)
			{
				ushort subCount = 0;
				GetDataTypeLeafCount(ref subCount, subEntry.DataType);
				if ((subEntry.ArrayDim > 0) && (GetDataType(subEntry.DataType).SubItems.Count > 0))
				{
					count += (ushort)(subCount * subEntry.ArrayDim);
				}
				else
					count += subCount;
			}
		}

		//ONLY AddDataType() can call this function directly!
		void AddDataType(DataTypeEntry dtEntry, bool bLeafCount)
		{
			// Appends at the end, so the new index is the old count; the map indexer adds or
			// overwrites the name without throwing on an existing key.
			ushort usIndex = (ushort)DataTypeCount; 
			m_DataTypeNameToIndex[dtEntry.Name] = usIndex;
			m_DataTypeList.Add(dtEntry);

			if (bLeafCount)
				SetLeafCount(usIndex);
		}

		/// <summary>
		/// Recomputes and stores the leaf count of one entry from its current members.
		/// </summary>
		void SetLeafCount(ushort dataTypeIndex)
		{
			ushort count = 0;
			//Set leaf count
			GetDataTypeLeafCount(ref count, dataTypeIndex);
			((DataTypeEntry)m_DataTypeList[dataTypeIndex]).LeafCount = count;
		}

		//here we are trying to figure out whether the string can be used as data structure reference
		//or directly used as string attribute
		public DATATYPE_ERR ParseDataTypeString(string strName, string strDataType, ref SubEntry subEntry)
		{
			// Splits the member type text into type name and array data, makes sure the type is
			// stored, and rejects a BOOL array whose dimension is not a multiple of 32 (0, 32 and
			// 64 pass, 10 does not). Recursion back to strName gives ERR_RECURSION.
			string str;
			if (!subEntry.ParseDataTypeArray(strDataType, out str))
				return DATATYPE_ERR.ERR_SUB_DT;
			uint dataTypeIndex;
			
			//find the data type
			if (! ConfirmDataType(str, out dataTypeIndex))
				return DATATYPE_ERR.ERR_SUB_DT;
			if (4 == (ushort)m_DataTypeNameToIndex[str])//BOOL 
			{
				if ((subEntry.ArrayDim % 32) != 0)
				{
					MessageBox.Show(m_RM.GetString("BOOL_TAG_DIMENSION"), 
						m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					return DATATYPE_ERR.ERR_ARRAY_DIM;
				}
			}
			if (! IsValidSubElementDataType(strName, str))
				return DATATYPE_ERR.ERR_RECURSION;
			subEntry.DataType = (ushort)dataTypeIndex;
			return DATATYPE_ERR.VALID;
		}
	
		/// <summary>
		/// Accepts 1 to Define.MaxNameLength ASCII letters, digits and underscores, not starting
		/// with a digit nor ending with '_'; "Motor_1" passes, "1Motor" and "Motor_" fail.
		/// </summary>
		public static bool IsValidEditName(string strName)
		{
			if (strName.Length <= 0 || strName.Length > Define.MaxNameLength)
				return false;
			char [] chars = strName.ToCharArray();
			if (chars[0]>0x7f || char.IsDigit(chars[0]) || chars[chars.Length-1] == '_')
				return false;
			foreach (char ch in chars)
			{
				if (ch>0x7f || ! (char.IsLetterOrDigit(ch) || ch == '_'))
					return false;
			}
			return true;
		}
		// Check name with ':' at once
		public static bool IsValidName(string strName, bool isTag)
		{
			// Names with ':' are checked segment by segment, e.g. "Local:1:I" gives "Local", "1"
			// and "I"; only the first character of the whole name must not be a digit. "__" and
			// "::" are rejected anywhere, and the whole length is limited by Define.MaxNameLimit.
			if (strName.Length <= 0 || strName.Length > Define.MaxNameLimit || 
				strName.IndexOf("__") !=-1 || strName.IndexOf("::") != -1)
				return false;
			if (strName.IndexOf(':') == -1)
				return IsValidEditName(strName);
		
#region tag cannot start with Program prefix.
			if (isTag)
			{
				// A tag name must not start with "PRG:" or "Program:",
				// because these prefixes define tags in program scope.
				if (strName.ToUpper().IndexOf("PRG:") == 0|| 
					strName.ToUpper().IndexOf("PROGRAM:") == 0 ) 
				{
					return false;
				}
			}
#endregion


			char [] chars = strName.ToCharArray();
			if (chars[0]>0x7f || char.IsDigit(chars[0]) || chars[0]==':' || chars[chars.Length-1] == '_')
				return false;
			string [] subs = strName.Split(new char[] {':'});
			foreach (string subName in subs)
			{
				if (subName.Length > Define.MaxNameLength)
					return false;
				chars = subName.ToCharArray();
				foreach (char ch in chars)
				{
					if (ch>0x7f || ! (char.IsLetterOrDigit(ch) || ch == '_'))
						return false;
				}
			}
			return true;
		}

		// check the recursive naming
		private bool IsValidSubElementDataType(string strStructureName, string strDataType)
		{
			// Fails when the member type equals the structure's name (case-insensitive) or
			// contains it at any depth, walking member types recursively; an unknown member type
			// also fails.
			if (strStructureName.ToUpper() == strDataType.ToUpper())
				return false;
			if (!m_DataTypeNameToIndex.ContainsKey(strDataType))
				return false;
			ushort index = (ushort)m_DataTypeNameToIndex[strDataType];
			foreach(SubEntry subEntry in ((DataTypeEntry)m_DataTypeList[index]).SubItems)
			{
				if (!IsValidSubElementDataType(strStructureName, ((DataTypeEntry)m_DataTypeList[subEntry.DataType]).Name))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Writes exactly 32 UTF-16 characters, 2 bytes each, 64 bytes in all, padding with NUL; a
		/// longer name set directly through m_Name is cut to 32.
		/// </summary>
		private void WriteName(ref int curPos, ref byte[] tagDataBytes)
		{
			char data = '\0' ;

			for (int i = 0; i < 32; i ++)
			{
				if (i < Name.Length)
					data = Name[i];
				else
					data = '\0';
				byte[] byteData = BitConverter.GetBytes(data);
				byteData.CopyTo(tagDataBytes, curPos);
				curPos += byteData.Length;
			}		
		}


		private void WriteTimeStamp(ref int curPos, ref byte[] tagDataBytes)
		{
			char data = '\0' ;
			for (int i = 0; i < 32; i ++)
			{
				if (i < TimeStamp.Length)
					data = TimeStamp[i];
				else
					data = '\0';
				byte[] byteData = BitConverter.GetBytes(data);
				byteData.CopyTo(tagDataBytes, curPos);
				curPos += byteData.Length;
			}		
			
		}

		/// <summary>
		/// Reads all 32 characters, padding included, so after Load the name is 32 characters long
		/// with trailing NUL characters.
		/// </summary>
		private void ReadName(ref int curPos,
			ref byte[] tagDataBytes)
		{
			char data ;
			char [] chars = new char [32];
			for (int i = 0; i < 32; i ++)
			{
				data = BitConverter.ToChar(tagDataBytes, curPos);
				//cannot use mod to calculcate rest count as there could be crap on rest chars
				curPos += 2; 
				chars[i] += data;
			}		
			m_Name = new string (chars);
		}

		private void ReadTimeStamp(ref int curPos,
			ref byte[] tagDataBytes)
		{
			char data ;
			char [] chars = new char [32];
			for (int i = 0; i < 32; i ++)
			{
				data = BitConverter.ToChar(tagDataBytes, curPos);
				//cannot use mod to calculcate rest count as there could be crap on rest chars
				curPos += 2; 
				chars[i] += data;
			}		
			m_TimeStamp = new string (chars);
		}


		/// <summary>
		/// Sorts with CompareClass and adds items whose text starts with strFilter; the item text
		/// is upper-cased before comparing, so the filter must be upper-case to match.
		/// </summary>
		private void SortAndAddArrayToCollection(ArrayList sortList, IList list, string strFilter)
		{
			sortList.Sort(new CompareClass());
			for (int i = 0; i < sortList.Count; i ++)
			{
				//add no null items
				if (sortList[i].ToString() != null)
				{
					if (strFilter == null || sortList[i].ToString().ToUpper().IndexOf(strFilter)==0)
					list.Add(sortList[i]);
				}
			}
		}
		
		/// <summary>
		/// Parses each "DATATYPE name" block of the file next to the assembly into a member list
		/// keyed by name. An exception, including a duplicate name, shows its message and leaves
		/// the table with the entries read so far.
		/// </summary>
		private void LoadModuleDataTypes(string fileName, out Hashtable dtHash)
		{
			dtHash = new Hashtable(83);
			Assembly myAssembly = Assembly.GetAssembly(this.GetType());
			using (StreamReader sr = new StreamReader(string.Format("{0}{1}{2}",
											Path.GetDirectoryName(myAssembly.Location),
											Path.DirectorySeparatorChar,
											fileName)))
			{
				try
				{
					ArrayList dtMembersList = new ArrayList();
					string curLine;
					while ((curLine = sr.ReadLine()) != null)
					{
						ArrayList ret;
						if ((ret = ReadModuleDataType(sr, curLine)) != null)
						{
							string dtName = (string)ret[0];
							ret.RemoveAt(0);
							dtHash.Add(dtName, ret);
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}

		}
		private void LoadPreDefinedDataTypes(string fileName,
					out ArrayList dtArray)
		{
			dtArray = new ArrayList(83);
			
			Assembly myAssembly = Assembly.GetAssembly(this.GetType());
			using (StreamReader sr = new StreamReader(string.Format("{0}{1}{2}",
											Path.GetDirectoryName(myAssembly.Location),
											Path.DirectorySeparatorChar,
											fileName)))
			{
				try
				{
					ArrayList dtMembersList = new ArrayList();
					string curLine;
					while ((curLine = sr.ReadLine()) != null)
					{
						PredefinedDataType pd;
						if ((pd = ReadPredefinedDataType(sr, curLine)) != null)
						{
							// A zero VersionMin or VersionMax means the file gave none, so the
							// default range is used.
							if (pd.versionMin == 0)
								pd.versionMin = m_DefVersionMin;
							if (pd.versionMax == 0)
								pd.versionMax = m_DefVersionMax;

							ushort usMax = pd.versionMax;
							ushort usMin = pd.versionMin;
							dtArray.Add(pd);
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		//ok like "STRING_ARRAY_16 :=($040000FF)", finish Parameter matching and exit
		private static void ParseDTHeaderInfo(string info, PredefinedDataType dt)
		{
			// Handles one "Key:=Value" item: FamilyType:=StringFamily sets family 1, VersionMin,
			// VersionMax and Attribute take integers, and other keys are ignored after parsing. A
			// non-integer value throws, which the loader reports.
			string name = null;
			int nValue = 0;
			int pos = info.IndexOf(":=");
			if (pos == -1)
				return;
			name = info.Substring(0, pos);
			if (name == "FamilyType")// FamilyType is a string, so it must to be compare.
			{
				if (info.Substring(pos+2) == "StringFamily")
				{
					dt.familytype = 1;
				}
				return;
			}
			nValue = int.Parse(info.Substring(pos+2));
			if (name == "VersionMin")
				dt.versionMin = (ushort)nValue;
			else if (name == "VersionMax")
				dt.versionMax = (ushort)nValue;
			else if (name == "Attribute")
				dt.attribute = (ushort)nValue;
		}
		/// <summary>
		/// Reads a header such as "DATATYPE NAME (Attribute:=0, VersionMin:=13, VersionMax:=37)"
		/// and then its members; the line must begin with "DATATYPE " for the name to be cut
		/// correctly.
		/// </summary>
		private static PredefinedDataType ReadPredefinedDataType(StreamReader sr, string curLine)
		{
			if (curLine.IndexOf("DATATYPE ")==-1)
				return null;
			
			PredefinedDataType dt = new PredefinedDataType();
			int pos = 0;

			pos =curLine.IndexOf(" ", "DATATYPE ".Length);
			if (pos==-1)
				pos = curLine.Length;
			dt.name =curLine.Substring("DATATYPE ".Length, pos-"DATATYPE ".Length);
			
#region datatype info parse(like, dt(Attribute:=0, VersionMin:=13, VersionMax:=37, FamilyType:=StringFamily)).
			// If there is "(", you can assume there is datatype info.
			// Otherwise, there is no datatype info.
			pos = curLine.IndexOf("(");
			if (pos != -1)
			{
				
				int nEnd = curLine.IndexOf(")");
				if (nEnd != -1 && pos < nEnd)
				{
					// If there is ")", you can assume there is end of datatype info.
					// if there is only "(", it is atomic datatype with no datatype info.  
					string strHeaderInfo =curLine.Substring(pos+1, nEnd-pos-1);
			
					// space can be included everywhere 
					strHeaderInfo = strHeaderInfo.Replace(" ", "");

					// Data Type info divider is ','.
					char [] cDividers = new char[] {','};
					// With "Attribute:=0,VersionMin:=13,VersionMax:=37" the first pass takes
					// "Attribute:=0" and leaves ",VersionMin:=13,VersionMax:=37"; the next takes
					// "VersionMin:=13"; then the leading comma is dropped and "VersionMax:=37" is
					// parsed after the loop.
					int nIndex = strHeaderInfo.IndexOfAny(cDividers);

					// Repeat findind divider like below.
					//  1 Attribute:=0,  VersionMin:=13, ...
					//  2	Attribute:=0  VersionMin:=13,...
					while(nIndex != -1)
					{
						//  1	Attribute:=0				
						string strTargetInfo;
						// First divider is processed like above. 
						// After that, divider is in the next to preceding position except end.
						if (strHeaderInfo[0] == ',')
							strTargetInfo = strHeaderInfo.Substring(1, nIndex-1);
						else
							strTargetInfo = strHeaderInfo.Substring(0, nIndex);
						// A target info is passed parameter by parameter
						ParseDTHeaderInfo(strTargetInfo, dt);

						// After a target is processed, this loop's content is deleted and "strHeaderInfo" becomes like below.
						//  ,VersionMin:=13,...
						strHeaderInfo = strHeaderInfo.Remove(0, nIndex);
	
						// Now processing target is changed to next one between second divider and next divider.
						nIndex = strHeaderInfo.IndexOfAny(cDividers, 1);				
					
						// In the last parameter, divider is not there and Only divider remains at first position.
						// So we remove it.
						if (nIndex == -1 && strHeaderInfo[0] == ',')
							strHeaderInfo = strHeaderInfo.Remove(0, 1);

					}
					ParseDTHeaderInfo(strHeaderInfo, dt);
					
				}
		
			}
#endregion

			dt.memberList = new ArrayList();
			ReadDTMembers(sr, dt.memberList, dt.familytype);
			return dt;
		}

		/// <summary>
		/// Reads member lines up to END_DATATYPE, skipping hidden ones. For the string family only
		/// the first "SINT DATA[n]" line matters and yields ["!!!", "n"]. Other lines become name
		/// and type pairs, so "INT Overflow[1];" gives "Overflow" and "INT[1]"; every such line
		/// must contain a space after its type.
		/// </summary>
		private static void ReadDTMembers(StreamReader sr, ArrayList dtMembersList, ushort familytype)
		{
			int pos = 0;
			string curLine;
			while ((curLine = sr.ReadLine()) != null)
			{
				curLine = curLine.Trim();
				
				if (curLine.IndexOf("END_DATATYPE")!= -1)
					break;
				if (curLine.IndexOf("Hidden := 1") != -1)
					continue;
				if (familytype == 1)
				{
					const string strListString = "SINT DATA[";
					if (curLine.IndexOf(strListString) == 0) // buffer string member
					{
						// The buffer size of a string is taken from its SINT data member.
						// ex SINT DATA[82] --> 82.  
						curLine = curLine.Substring(strListString.Length);
						pos = curLine.IndexOf(']');
						curLine = curLine.Substring(0, pos);
						try
						{
							// A buffer size that is not a number ends reading with nothing added,
							// leaving an empty member list.
							ushort.Parse(curLine);
						}
						catch
						{
							return;
						}
						dtMembersList.Add("!!!");
						dtMembersList.Add(curLine);
						return; // Only one member exists.
					}	
				}	
				else // Normal case.
				{
					// "BIT" member data type is replaced to "BOOL".
					// CPS_OK BIT = 1 --> CPS_OK BOOL = 1
					pos = curLine.IndexOf(" ");
					string strDataType = curLine.Substring(0, pos);
					if (strDataType == "BIT")
						strDataType = "BOOL";
					curLine = curLine.Remove(0, pos+1);
					// ex "Origin :=0" --> name is Origin.
					pos = curLine.IndexOf(" ");
					if (pos == -1) // See below (* temporary fix)
						pos = curLine.IndexOf(";");
					// (* temporary fix)
					//	BOOL Overflow;
					//	a member can end with ';' without a space before it.
					if (pos == -1)
						pos = curLine.Length;
					string strName = curLine.Substring(0, pos);

					// If there is "[", array attribute is added in the member's data type.
					// INT Overflow[1]; --> INT[1] Overflow;
					pos = strName.IndexOf("[");
					if (pos != -1)
					{
						strDataType += strName.Substring(pos);
						strName = strName.Remove(pos, strName.Length - pos);
					}

					dtMembersList.Add(strName);
					dtMembersList.Add(strDataType);
				}

			}
		}

		//No custom defined string is defined here
		private static ArrayList ReadModuleDataType(StreamReader sr, string curLine)
		{
			// Same header handling as ReadPredefinedDataType without the info part; the name goes
			// to position 0 and the members follow.
			if (curLine.IndexOf("DATATYPE ")==-1)
				return null;
			
			ArrayList dtMembersList = new ArrayList();
			int pos = 0;

			pos =curLine.IndexOf(" ", "DATATYPE ".Length);
			if (pos==-1)
				pos = curLine.Length;
			dtMembersList.Add(curLine.Substring("DATATYPE ".Length, pos-"DATATYPE ".Length));
			
			ReadDTMembers(sr, dtMembersList, 0);
			return dtMembersList;
		}

		/// <summary>
		/// Runs once per process: the IGNORE block is read first, then MODULE blocks until a block
		/// fails. Errors end loading quietly, while exceptions, such as a duplicate key, show their
		/// message.
		/// </summary>
		private void LoadModuleDefine()
		{
			if (m_ModuleDefine != null)
				return;
			m_ModuleDefine = new Hashtable(83);
			Assembly myAssembly = Assembly.GetAssembly(this.GetType());
			using (StreamReader sr = new StreamReader(string.Format("{0}{1}{2}",
									Path.GetDirectoryName(myAssembly.Location),
									Path.DirectorySeparatorChar,
									"ModuleDefine.dat")))
			{
				try
				{
					ArrayList dtMembersList = new ArrayList();
					ReadModuleIgnore(sr);

					string curLine;
					while ((curLine = sr.ReadLine()) != null)
					{
						if (! ReadModule(sr, curLine))
							return;// if error, stop
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// The first line is consumed either way, so if it is not the IGNORE header it is not seen
		/// by the module loop.
		/// </summary>
		private void ReadModuleIgnore(StreamReader sr)
		{
			string curLine = sr.ReadLine();
			if (curLine == null || curLine.IndexOf("IGNORE") == -1)
				return;
				 
			m_ModuleIgnore = new Hashtable();
			while ((curLine = sr.ReadLine()) != null)
			{
				curLine = curLine.Trim();				
				if (curLine.IndexOf("END_IGNORE") != -1)
					break;
				m_ModuleIgnore.Add(curLine, null);
			}
		}
	
		/// <summary>
		/// Reads a MODULE block: catalog numbers, data type definitions and connection lines up to
		/// END_MODULE. Each catalog number is registered under its own key, or, with a revision
		/// list, under "catalog!revision" keys. The plain catalog entry must already exist from an
		/// earlier block; it is then marked as having revisions.
		/// </summary>
		private bool ReadModule(StreamReader sr, string curLine)
		{
			if (curLine.IndexOf("MODULE")==-1)
				return true;

			ArrayList catNumList = new ArrayList();
			ArrayList revisionList = null;
			if (! ReadCatNumber(sr, catNumList, out revisionList))
				return false;
			Module module = new Module();
			if (! module.ReadDTDefine(sr))
				return false;
			while ((curLine = sr.ReadLine()) != null)
			{
				if (curLine.IndexOf("END_MODULE") != -1)
				{
					foreach (string strCatNum in catNumList)
					{
						string catalogNumber = null;
						// Three tokens mean catalog number, rack prefix and a second rack value;
						// one token is a catalog number in which "\s" stands for a space, e.g.
						// "A\sB" becomes "A B".
						string [] strCatParse = strCatNum.Split(' ');
						if (strCatParse.Length == 3)// USE_RACK exist
						{
							catalogNumber = strCatParse[0];
							RackInfo rackInfo = new RackInfo(strCatParse[1], strCatParse[2]);
							module.RackInfos.Add(catalogNumber, rackInfo);
							module.HaveRack = true;
						}
						else if (strCatParse.Length == 1)
						{
							catalogNumber = strCatNum.Replace("\\s", " ");
						}
						else
							return false;

						if (revisionList != null)
						{
							Module m = (Module)m_ModuleDefine[catalogNumber];
							if (m == null)
								return false;
							m.HaveRevision = true;
							foreach (string strRevision in revisionList)
							{
								string strRevCat = catalogNumber + "!" + strRevision;
								m_ModuleDefine.Add(strRevCat, module);
							}
						}
						else
						{
							m_ModuleDefine.Add(catalogNumber, module);
						}
					}
					break;// wait for MODULE
				}

				module.ReadConn(sr, curLine);

			}
			if (curLine == null)
			{
				MessageBox.Show(curLine);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Expects a CAT_NUMBER line, then catalog lines up to END_CAT_NUMBER, with an optional
		/// REVISION ... END_REVISION block inside; reaching the end of the file first returns
		/// false.
		/// </summary>
		private bool ReadCatNumber(StreamReader sr, ArrayList catNumList, out ArrayList revisionList)
		{
			string curLine = sr.ReadLine();
			revisionList = null;
			if (curLine == null || curLine.IndexOf("CAT_NUMBER")==-1)
			{

				MessageBox.Show(curLine);
				return false;
			}

			while ((curLine = sr.ReadLine()) != null)
			{
				curLine = curLine.Trim();
				if (curLine.IndexOf("END_CAT_NUMBER") != -1)
					break;
				if (curLine.IndexOf("REVISION") != -1)
				{
					revisionList = new ArrayList();
					while ((curLine = sr.ReadLine()) != null)
					{
						curLine = curLine.Trim();
						if (curLine.IndexOf("END_REVISION") != -1)
							break;
						revisionList.Add(curLine);
					}
				}
				else
					catNumList.Add(curLine);
			}
			if (curLine == null)
			{
				MessageBox.Show(curLine);
				return false;
			}
			return true;
		}



		/// <summary>
		/// Finds the definitions covering the old and the current PLC version. A definition
		/// spanning the default range makes the type UNCHANGED, none at all makes it NOT_PREDEFINE,
		/// the same one UNCHANGED, no current one REMOVED, and different ones, including a new one
		/// where none existed, CHANGED.
		/// </summary>
		PREDEFINED_VERSION_STATUS DetectPreDefinedVersionChange(DataTypeEntry dt, ushort usOldVersion)
		{			//get predefined old and new data type members
			//compare them
			PredefinedDataType pdOld = null;
			PredefinedDataType pdNew = null;
			for (int i = 0; i < m_PredefinedDTAll.Count; i ++)
			{
				PredefinedDataType pd = (PredefinedDataType)m_PredefinedDTAll[i];
				if (pd.name == dt.Name)
				{
					if (pd.versionMin == m_DefVersionMin && 
						pd.versionMax == m_DefVersionMax)
						return PREDEFINED_VERSION_STATUS.UNCHANGED;
					if (pd.versionMin <= usOldVersion && 
						pd.versionMax >= usOldVersion)
						pdOld = pd;
					if (pd.versionMin <= m_PLCVersion && 
						pd.versionMax >= m_PLCVersion)
						pdNew = pd;
				}
			}
			if (pdOld == null && pdNew == null)
				return PREDEFINED_VERSION_STATUS.NOT_PREDEFINE;
			if (pdOld == pdNew)
				return PREDEFINED_VERSION_STATUS.UNCHANGED;

			if (pdNew == null)
				return PREDEFINED_VERSION_STATUS.REMOVED;
			if (pdOld != pdNew)
				return PREDEFINED_VERSION_STATUS.CHANGED;
			return PREDEFINED_VERSION_STATUS.REMOVED;
		}

		/// <summary>
		/// Marks only a user type itself; base types, predefined types and its member types are
		/// left as they are.
		/// </summary>
		void ApplyDataTypeInUse(ushort usDataType)
		{
			if (usDataType < m_BaseDataTypes.Length)
				return;
			//if not base data type, get data type and apply
			DataTypeEntry dataType = GetDataType(usDataType);
			if (dataType == null)
				return;
			if (dataType.IsInUse || IsPredefined(dataType.Name))
				return;
			dataType.IsInUse= true;
		}




#endregion


	}
}
