/*
 * Reads, edits and writes the IOI tag-and-data-type image that an EXTFile object stores for one
 * model. Initialize copies the raw bytes from the EXTFile, decodes the header, data type records,
 * sub-items and tag entries, and rejects images whose sizes do not fit or whose types reference
 * each other in a cycle. AddDataType, DeleteDataType and GetSubItemEntryList then work on the
 * decoded list m_stDataTypeList and the name-to-index table m_TblDataTypes, which must stay in
 * step. SaveIOIFile writes that list plus a caller-supplied entry list back to the EXTFile.
 * CreateIOIFile builds a fresh image holding only the built-in types and no entries.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  /// <summary>
  /// IOIファイル操作クラス
  /// </summary>
  public class IOIFile
  {
    /// <summary>
    /// The header is 0x50 (80) bytes, the same value as IOI_DATA_TYPE_BASE, so the data type
    /// records begin directly after it.
    /// </summary>
    private const int IOI_HEADER_SIZE				= 0x5 * 16;		// IOIファイルヘッダサイズ
    private const int IOI_HEADER_BASE				= 0x00;			// IOIファイルベース

    /// <summary>
    /// Header layout: model (u16) at 0x00, counter (u16) at 0x02, file name as 32 UTF-16 units from
    /// 0x04 to 0x43, size (u32) at 0x44, entry count (u16) at 0x48, data type count (u16) at 0x4A
    /// and data type area size (u32) at 0x4C to 0x4F.
    /// </summary>
    private const int IOI_HEADER_MODEL_OFFSET		=0x00;		// EXTヘッダモデルオフセット
    private const int IOI_HEADER_COUNTER_OFFSET		=0x02;		// EXTヘッダカウンタオフセット
    private const int IOI_HEADER_NAME_OFFSET		=0x04;		// EXTヘッダファイル名オフセット
    private const int IOI_HEADER_SIZE_OFFSET		=0x44;		// EXTヘッダサイズオフセット
    private const int IOI_HEADER_ENTRY_COUNT_OFFSET	=0x48;		// EXTヘッダエントリ数オフセット
    private const int IOI_HEADER_DATA_COUNT_OFFSET	=0x4A;		// EXTヘッダデータ数オフセット
    private const int IOI_HEADER_DATA_SIZE_OFFSET	=0x4C;		// EXTヘッダデータサイズオフセット

    /// <summary>
    /// Each data type record is 44 bytes: two u16 sub-item counts and then a 40-byte single-byte
    /// name. All records sit together, and the sub-item records for every type follow them.
    /// </summary>
    private const int IOI_DATA_TYPE_BASE			= 0x05 * 16;	// IOIファイルデータタイプ情報ベース
    private const int IOI_DATA_TYPE_SIZE			= 0x2C;		// IOIファイルデータタイプ情報サイズ

    private const int IOI_DATA_THIS_SUB_ITEM_COUNT_OFFSET	= 0x00;
    private const int IOI_DATA_TOTAL_SUB_ITEM_COUNT_OFFSET	= 0x02;
    private const int IOI_DATA_TYPE_NAME_OFFSET		= 0x04;

    /// <summary>
    /// A sub-item record is 56 bytes: type index (u16) at 0x00, three u32 dimensions from 0x04, and
    /// a 40-byte name from 0x10, so 16 + 40 = 56.
    /// </summary>
    private const int IOI_DATA_TYPE_SUB_ITEM_SIZE	= 56;	// IOIファイルデータタイプ情報サブアイテムサイズ

    private const int IOI_SUB_ITEM_DATA_TYPE_OFFSET	= 0x00;
    private const int IOI_SUB_ITEM_DIM0_OFFSET		= 0x04;
    private const int IOI_SUB_ITEM_DIM1_OFFSET		= 0x08;
    private const int IOI_SUB_ITEM_DIM2_OFFSET		= 0x0C;
    private const int IOI_SUB_ITEM_NAME_OFFSET		= 0x10;

    public IOIEntry[] m_stDataTypeEntryListImage;
    public int m_StandardDataTypesCount;
    /// <summary>
    /// Raw image as returned by the EXTFile in Initialize; GetIOIEntry and GetDataType read
    /// straight from it, not from the decoded lists.
    /// </summary>
    private byte[] m_IOIData;

    /// <summary>
    /// Byte offset of the first 24-byte tag entry: IOI_DATA_TYPE_BASE plus the data type area size
    /// read from the header.
    /// </summary>
    private int m_IOIEntryBase;
    private EXTFile m_EXTFile;

    private ushort m_usModel;
    private ushort m_usCounter;
    /// <summary>
    /// Always 32 characters after construction and Initialize; the Name setter can replace it with
    /// an array of any length.
    /// </summary>
    private char[] m_chIOIFileName;
    private string[] m_strDataTypeList;
    /// <summary>
    /// Built-in type definitions. Element 0 is the type name, followed by member name and member
    /// type pairs; a type may carry a "[n]" array suffix. The array order gives the type indexes,
    /// so INT to BOOL land on indexes 0 to 4, matching the IOI_DATA_TYPE_* constants below.
    /// </summary>
    private string[][] m_strStandardDataTypes =
    {
      new string[]{"INT"},
      new string[]{"REAL"},
      new string[]{"DINT"},
      new string[]{"SINT"},
      new string[]{"BOOL"},
      new string[]{
        "TIMER",
        "PRE", "DINT",
        "ACC", "DINT",
        "EN", "BOOL",
        "TT", "BOOL",
        "DN", "BOOL",
        "FS", "BOOL",
        "LS", "BOOL",
        "OV", "BOOL",
        "ER", "BOOL"
        },
      new string[]{
        "COUNTER",
        "PRE", "DINT",
        "ACC", "DINT",
        "CU", "BOOL",
        "CD", "BOOL",
        "DN", "BOOL",
        "OV", "BOOL",
        "UN", "BOOL",
        },
      new string[]{
        "STRING",
        "LEN", "DINT",
        "DATA", "SINT[82]",
        },
      new string[]{
        "CONTROL",
        "LEN", "DINT",
        "POS", "DINT",
        "EN", "BOOL",
        "EU", "BOOL",
        "DN", "BOOL",
        "EM", "BOOL",
        "ER", "BOOL",
        "UL", "BOOL",
        "IN", "BOOL",
        "FD", "BOOL"
        },
      new string[]{
        "ALARM",
        "EnableIn", "BOOL",
        "In", "REAL",
        "HHLimit", "REAL",
        "HLimit", "REAL",
        "LLimit", "REAL",
        "LLLimit", "REAL",
        "Deadband", "REAL",
        "ROCPosLimit", "REAL",
        "ROCNegLimit", "REAL",
        "ROCPeriod", "REAL",
        "EnableOut", "BOOL",
        "HHAlarm", "BOOL",
        "HAlarm", "BOOL",
        "LAlarm", "BOOL",
        "LLAlarm", "BOOL",
        "ROCPosAlarm", "BOOL",
        "ROCNegAlarm", "BOOL",
        "ROC", "REAL",
        "Status", "DINT",
        "InstructFault", "BOOL",
        "DeadbandInv", "BOOL",
        "ROCPosLimitInv", "BOOL",
        "ROCNegLimitInv", "BOOL",
        "ROCPeriodInv", "BOOL"
        },
      new string[]{
        "MESSAGE",
        "Flags", "INT",
        "EW", "BOOL",
        "ER", "BOOL",
        "DN", "BOOL",
        "ST", "BOOL",
        "EN", "BOOL",
        "TO", "BOOL",
        "EN_CC", "BOOL",
        "ERR", "INT",
        "EXERR", "DINT",
        "ERR_SRC", "SINT",
        "DN_LEN", "INT",
        "REQ_LEN", "INT",
        "DestinationLink", "INT",
        "DestinationNode", "INT",
        "SourceLink", "INT",
        "Class", "INT",
        "Attribute", "INT",
        "Instance", "DINT",
        "LocalIndex", "DINT",
        "Channel", "SINT",
        "Rack", "SINT",
        "Group", "SINT",
        "Slot", "SINT",
        "Path", "STRING",
        "LEN", "DINT",
        "DATA", "SINT[82]",
        "RemoteIndex", "DINT",
        "RemoteElement", "STRING",
        "UnconnectedTimeout", "DINT",
        "ConnectionRate", "DINT",
        "TimeoutMultiplier", "SINT"
        },
    };

    public const int IOI_DATA_TYPE_INT = 0;		// デフォルトデータタイプ - INT
    public const int IOI_DATA_TYPE_REAL = 1;		// デフォルトデータタイプ - REAL
    public const int IOI_DATA_TYPE_DINT = 2;		// デフォルトデータタイプ - DINT
    public const int IOI_DATA_TYPE_SINT = 3;		// デフォルトデータタイプ - SINT
    public const int IOI_DATA_TYPE_BOOL = 4;		// デフォルトデータタイプ - BOOL

    /// <summary>
    /// 24 bytes per entry: four u16 fields (device code, layer, data type, tag name length), three
    /// u32 dimensions and a u32 offset into the tag name area.
    /// </summary>
    public const int IOI_ENTRY_SIZE					= 24;						// IOIエントリサイズ

    private const int IOI_ENTRY_DEVICE_CODE_OFFSET	= 0x00;			// IOIエントリデバイスコードオフセット
    private const int IOI_ENTRY_LAYER_OFFSET		= 0x02;			// IOIエントリレイヤオフセット
    private const int IOI_ENTRY_DATA_TYPE_OFFSET	= 0x04;			// IOIエントリデータタイプオフセット
    private const int IOI_ENTRY_TAG_LENGTH_OFFSET	= 0x06;			// IOIエントリタグ名称長オフセット
    private const int IOI_ENTRY_DIM0_OFFSET			= 0x08;			// IOIエントリ配列数オフセット（0）
    private const int IOI_ENTRY_DIM1_OFFSET			= 0x0C;			// IOIエントリ配列数オフセット（1）
    private const int IOI_ENTRY_DIM2_OFFSET			= 0x10;			// IOIエントリ配列数オフセット（2）
    private const int IOI_ENTRY_TAG_POINTER_OFFSET	= 0x14;			// IOIエントリタグ文字列ポインタオフセット

    /// <summary>
    /// The same 40-byte limit bounds both data type and sub-item names in the file and the length
    /// IsValidTagName accepts.
    /// </summary>
    public const int IOI_DATA_TYPE_NAME_MAX		= 40;			// IOIファイルデータタイプ名称の長さ
    public const int IOI_FILENAME_MAX				= 32;			// IOIファイル名の長さ

    public int m_IOIEntryCount;
    public IOIEntry[] m_IOIEntryList;

    /// <summary>
    /// Number of valid records in m_stDataTypeList; AddDataType raises it and DeleteDataType lowers
    /// it.
    /// </summary>
    public int m_DataTypeCount;
    public IOIDataType[] m_stDataTypeList;
    private ResourceManager m_rmString;
    /// <summary>
    /// Maps each data type name to its index in m_stDataTypeList. Every add, delete and lookup by
    /// name goes through it, so it must be rebuilt whenever indexes shift.
    /// </summary>
    public Hashtable m_TblDataTypes;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public IOIFile()
    {
      // The resource manager reads the "<namespace>.String" string table from this assembly; only
      // the message boxes in AddDataType(string[], ...) use it.
      m_IOIEntryCount		= 0;
      m_IOIEntryBase			= 0;
      m_EXTFile	= null;
      m_TblDataTypes			= new Hashtable();
      m_stDataTypeList				= null;

      m_chIOIFileName = new char[IOI_FILENAME_MAX];

      //リソースマネージャを作成する
      //文字列テーブルのリソースクラス名
      string rscName = string.Format("{0}.String", GetType().Namespace);
      //このアセンブリから文字列テーブルを作成する
      m_rmString = new ResourceManager(rscName,
          System.Reflection.Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// IOIデータ初期化
    /// </summary>
    /// <param name="ExtFile"></param>
    /// <param name="usModel"></param>
    /// <returns></returns>
    public bool Initialize(EXTFile ExtFile, ushort usModel)
    {
      // The EXTFile and model are kept for SaveIOIFile, which checks capacity and writes back
      // through the same object.
      m_EXTFile = ExtFile;
      m_usModel = usModel;

      // IOIデータ取得
      m_EXTFile.GetTagDataBytes(usModel, out m_IOIData);

      // A missing image or one shorter than the 80-byte header cannot be decoded, so loading stops
      // before any field is read.
      if (m_IOIData == null || m_IOIData.Length < IOI_HEADER_SIZE)
      {
        return false;
      }

      m_usCounter = BitConverter.ToUInt16(m_IOIData, IOI_HEADER_COUNTER_OFFSET);
      for (int cnt = 0; cnt < IOI_FILENAME_MAX; cnt++)
      {
        // Each name character is two bytes, so unit cnt sits at 0x04 + cnt*2; unit 31 ends at
        // 0x43, just before the size field.
        m_chIOIFileName[cnt] = BitConverter.ToChar(m_IOIData, (IOI_HEADER_NAME_OFFSET + (cnt * 2)));
      }

      m_IOIEntryCount = BitConverter.ToUInt16(m_IOIData, IOI_HEADER_ENTRY_COUNT_OFFSET);
      m_DataTypeCount = BitConverter.ToUInt16(m_IOIData, IOI_HEADER_DATA_COUNT_OFFSET);
      uint DataSize = BitConverter.ToUInt32(m_IOIData, IOI_HEADER_DATA_SIZE_OFFSET);
      // Computed in long so large header values cannot overflow. The first test requires header +
      // data type area + entries to fit in the buffer; for example, with 3 entries and DataSize
      // 0x100 the buffer must hold at least 0x50 + 0x100 + 72 bytes. The second test requires all
      // 44-byte type records to fit inside DataSize.
      if (((long)IOI_DATA_TYPE_BASE + DataSize + (long)IOI_ENTRY_SIZE * m_IOIEntryCount > m_IOIData.Length)
          || ((long)IOI_DATA_TYPE_SIZE * m_DataTypeCount > DataSize))
      {
        return false;
      }
      m_IOIEntryBase = IOI_DATA_TYPE_BASE + (int)DataSize;

      int EntryBase = IOI_DATA_TYPE_BASE;
      // Sub-item records follow the last data type record, so their cursor starts at count * 44
      // bytes past the first record and advances once per sub-item across all types in order.
      int EntrySubItemBase = EntryBase + (IOI_DATA_TYPE_SIZE * m_DataTypeCount);

      m_stDataTypeList = new IOIDataType[m_DataTypeCount];

      for (int cnt0 = 0; cnt0 < m_DataTypeCount; cnt0++)
      {
        char chName;
        // Names are single bytes widened to char, ending at the first zero byte or after 40 bytes.
        string strName = "";
        int cnt1;
        for (cnt1 = 0; cnt1 < IOI_DATA_TYPE_NAME_MAX; cnt1++)
        {
          chName = (char)m_IOIData[(EntryBase + IOI_DATA_TYPE_NAME_OFFSET) + cnt1];
          if (chName == '\0')
          {
            break;
          }
          strName += chName.ToString();
        }

        // If two records share a name, the later index replaces the earlier one in the table.
        m_TblDataTypes[strName] = cnt0;

        ushort ThisNoOfSubItems = BitConverter.ToUInt16(m_IOIData, EntryBase + IOI_DATA_THIS_SUB_ITEM_COUNT_OFFSET);
        ushort TotalNoOfSubItems = BitConverter.ToUInt16(m_IOIData, EntryBase + IOI_DATA_TOTAL_SUB_ITEM_COUNT_OFFSET);
        m_stDataTypeList[cnt0].m_strName = strName;
        m_stDataTypeList[cnt0].m_usThisNoOfSubItems = ThisNoOfSubItems;
        m_stDataTypeList[cnt0].m_usTotalNoOfSubItems = TotalNoOfSubItems;
        // Only the direct sub-items (the "this" count) are stored as records; the total count,
        // which includes nested members, is kept as a plain number.
        m_stDataTypeList[cnt0].m_stSubItems = new IOISubItem[ThisNoOfSubItems];

        for (cnt1 = 0; cnt1 < ThisNoOfSubItems; cnt1++)
        {
          char chSubItemName;
          string strSubItemName = "";

          // The sub-item area was checked only as a whole, so each 56-byte record is
          // bounds-checked before it is read.
          if (EntrySubItemBase + IOI_DATA_TYPE_SUB_ITEM_SIZE > m_IOIData.Length)
          {
            return false;
          }

          m_stDataTypeList[cnt0].m_stSubItems[cnt1].m_usDataType = BitConverter.ToUInt16(m_IOIData, (EntrySubItemBase + IOI_SUB_ITEM_DATA_TYPE_OFFSET));
          // A member type index outside the type list would make later lookups such as
          // HasDataTypeCycle and GetSubItemEntryList index past the array, so the load fails here.
          if (m_stDataTypeList[cnt0].m_stSubItems[cnt1].m_usDataType >= m_DataTypeCount)
          {
            return false;
          }
          m_stDataTypeList[cnt0].m_stSubItems[cnt1].m_ulDimension0 = BitConverter.ToUInt32(m_IOIData, (EntrySubItemBase + IOI_SUB_ITEM_DIM0_OFFSET));
          m_stDataTypeList[cnt0].m_stSubItems[cnt1].m_ulDimension1 = BitConverter.ToUInt32(m_IOIData, (EntrySubItemBase + IOI_SUB_ITEM_DIM1_OFFSET));
          m_stDataTypeList[cnt0].m_stSubItems[cnt1].m_ulDimension2 = BitConverter.ToUInt32(m_IOIData, (EntrySubItemBase + IOI_SUB_ITEM_DIM2_OFFSET));

          // Same zero-terminated, 40-byte-maximum single-byte name rule as the type names, read
          // from offset 0x10 of the record.
          for (int cnt2 = 0; cnt2 < IOI_DATA_TYPE_NAME_MAX; cnt2++)
          {
            chSubItemName = (char)m_IOIData[(EntrySubItemBase + IOI_SUB_ITEM_NAME_OFFSET) + cnt2];
            if (chSubItemName == '\0')
            {
              break;
            }
            strSubItemName += chSubItemName.ToString();
          }
          m_stDataTypeList[cnt0].m_stSubItems[cnt1].m_strName = strSubItemName;

          EntrySubItemBase += IOI_DATA_TYPE_SUB_ITEM_SIZE;
        }
        EntryBase += IOI_DATA_TYPE_SIZE;
      }

      // Done after all types are decoded because the cycle test needs every sub-item's type index.
      if (HasDataTypeCycle())
      {
        return false;
      }

      // IOI entry entry get
      m_IOIEntryList = new IOIEntry[m_IOIEntryCount];
      for (int i=0; i<m_IOIEntryCount; i++)
      {
        IOIEntry stIOIEntry;
        // An entry whose tag name runs past the buffer makes GetIOIEntry return false; its slot is
        // then left at default values instead of failing the whole load.
        if (GetIOIEntry(i, out stIOIEntry))
        {
          m_IOIEntryList[i].m_strTagName				= stIOIEntry.m_strTagName;
          m_IOIEntryList[i].m_ulDimension0			= stIOIEntry.m_ulDimension0;
          m_IOIEntryList[i].m_ulDimension1			= stIOIEntry.m_ulDimension1;
          m_IOIEntryList[i].m_ulDimension2			= stIOIEntry.m_ulDimension2;
          m_IOIEntryList[i].m_ulTagNameOffset			= stIOIEntry.m_ulTagNameOffset;
          m_IOIEntryList[i].m_usDataType				= stIOIEntry.m_usDataType;
          m_IOIEntryList[i].m_usDeviceCode				= stIOIEntry.m_usDeviceCode;
          m_IOIEntryList[i].m_usLayer					= stIOIEntry.m_usLayer;
          m_IOIEntryList[i].m_usTagNameLength			= stIOIEntry.m_usTagNameLength;
        }
      }

      // Set after decoding; DeleteDataType treats every index below this count as a built-in type.
      m_StandardDataTypesCount = this.m_strStandardDataTypes.Length;

      return true;
    }

    /// <summary>
    /// IOIエントリ取得
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="stIOIEntry"></param>
    /// <returns></returns>
    public bool GetIOIEntry(int Index, out IOIEntry stIOIEntry)
    {
      // The out parameter is filled with empty values first so that every early return hands back
      // defined fields.
      stIOIEntry.m_strTagName = "";
      stIOIEntry.m_ulDimension0 = 0;
      stIOIEntry.m_ulDimension1 = 0; 
      stIOIEntry.m_ulDimension2 = 0;        // 配列の数
      stIOIEntry.m_ulTagNameOffset = 0;      
      stIOIEntry.m_usDataType = 0;                  // データタイプ
      stIOIEntry.m_usDeviceCode = 0;               // デバイスコード
      stIOIEntry.m_usLayer = 0;                    // レイヤ
      stIOIEntry.m_usTagNameLength = 0;



      // 入力インデックスはIOIエントリ総数から受け入れられない
      if (Index >= m_IOIEntryCount)
      {
        return false;
      }

      // Reset to a fresh value before the fields are read.
      stIOIEntry = new IOIEntry();

      // Entry Index starts Index * 24 bytes after m_IOIEntryBase; the tag name area starts right
      // after the last entry.
      int EntryBase = m_IOIEntryBase + (Index * IOI_ENTRY_SIZE);
      int EntryTagBase  = m_IOIEntryBase + (IOI_ENTRY_SIZE * m_IOIEntryCount);

      // A negative Index is rejected here, and the entry table must end inside the buffer, which
      // covers the 24 bytes read for any Index below the count.
      if ((Index < 0) || ((long)EntryTagBase > m_IOIData.Length))
      {
        return false;
      }

      stIOIEntry.m_usDeviceCode	= BitConverter.ToUInt16(m_IOIData, EntryBase + IOI_ENTRY_DEVICE_CODE_OFFSET);
      stIOIEntry.m_usLayer		= BitConverter.ToUInt16(m_IOIData, EntryBase + IOI_ENTRY_LAYER_OFFSET);
      stIOIEntry.m_usDataType		= BitConverter.ToUInt16(m_IOIData, EntryBase + IOI_ENTRY_DATA_TYPE_OFFSET);
      stIOIEntry.m_usTagNameLength = BitConverter.ToUInt16(m_IOIData, EntryBase + IOI_ENTRY_TAG_LENGTH_OFFSET);
      stIOIEntry.m_ulDimension0	= BitConverter.ToUInt32(m_IOIData, EntryBase + IOI_ENTRY_DIM0_OFFSET);
      stIOIEntry.m_ulDimension1	= BitConverter.ToUInt32(m_IOIData, EntryBase + IOI_ENTRY_DIM1_OFFSET);
      stIOIEntry.m_ulDimension2	= BitConverter.ToUInt32(m_IOIData, EntryBase + IOI_ENTRY_DIM2_OFFSET);
      stIOIEntry.m_ulTagNameOffset	= BitConverter.ToUInt32(m_IOIData, EntryBase + IOI_ENTRY_TAG_POINTER_OFFSET);
      stIOIEntry.m_strTagName			= "";

      // The tag name offset is relative to the start of the tag area. For example, offset 10 and
      // length 5 read bytes EntryTagBase+10 to EntryTagBase+14, and that range must lie inside the
      // buffer.
      if ((long)EntryTagBase + stIOIEntry.m_ulTagNameOffset + stIOIEntry.m_usTagNameLength > m_IOIData.Length)
      {
        return false;
      }

      // Tag names are not zero-terminated; exactly m_usTagNameLength single bytes are taken, each
      // widened to char.
      for (int cnt = 0; cnt < stIOIEntry.m_usTagNameLength; cnt++)
      {
        char ch = (char)m_IOIData[(EntryTagBase + (int)stIOIEntry.m_ulTagNameOffset) + cnt];
        stIOIEntry.m_strTagName += ch.ToString();
      }

      return true;
    }

    /// <summary>
    /// IOIファイルデータタイプ名称取得
    /// </summary>
    /// <param name="DataTypeIndex"></param>
    /// <param name="strDataType"></param>
    /// <returns></returns>
    public bool GetDataType(int DataTypeIndex, out string strDataType)
    {
      // Reads the name from the raw image loaded by Initialize, not from m_stDataTypeList, so it
      // reflects the type records as they were in the file.
      strDataType = "";

      // データタイプインデックスはIOIファイルデータタイプ総数から受け入れられない
      if (DataTypeIndex >= m_DataTypeCount)
      {
        return false;
      }

      // The name begins 4 bytes into record DataTypeIndex; for index 2 that is 0x50 + 2*44 + 4 =
      // 0xB0.
      int DataTypeBase = IOI_DATA_TYPE_BASE + (DataTypeIndex * IOI_DATA_TYPE_SIZE) + IOI_DATA_TYPE_NAME_OFFSET;

      for (int i = 0; i < IOI_DATA_TYPE_NAME_MAX; i++)
      {
        char ch = (char)m_IOIData[DataTypeBase + i];
        if (ch == 0)
        {
          break;
        }
        strDataType += ch.ToString();
      }
      return true;
    }

    /// <summary>
    /// IOIファイル作成
    /// </summary>
    /// <param name="usModel"></param>
    /// <param name="strName"></param>
    /// <param name="usCounter"></param>
    /// <param name="byFileData"></param>
    /// <returns></returns>
    public bool CreateIOIFile(ushort usModel, string strName, ushort usCounter, out byte[] byFileData)
    {
      // The image is built only from the built-in definitions and holds no tag entries, so the
      // entry count written to the header is zero.
      ushort NoOfDataType = (ushort)this.m_strStandardDataTypes.Length;
      ushort NoOfSubItems = 0;
      ushort NoOfIOIEntry = 0;

      // Sums each built-in type's total member count. Every member counts one, and a STRING member
      // adds two more for STRING's own LEN and DATA members; MESSAGE, with 32 direct members of
      // which 2 are STRING, counts 36.
      for (int dtcnt = 0; dtcnt< NoOfDataType; dtcnt++)
      {
        for (int cnt = 2; cnt < this.m_strStandardDataTypes[dtcnt].Length; cnt += 2)
        {
          if (this.m_strStandardDataTypes[dtcnt][cnt] == "STRING")
          {
            NoOfSubItems += 2;
          }
          NoOfSubItems++;
        }
      }

      // The data type area is sized as 44 bytes per type plus 56 bytes per counted sub-item, and
      // the file ends there because it has no entries or tag names.
      uint DataTypeSize = NoOfDataType * (uint)IOI_DATA_TYPE_SIZE + NoOfSubItems * (uint)IOI_DATA_TYPE_SUB_ITEM_SIZE;
      uint FileSize = IOI_DATA_TYPE_BASE + DataTypeSize;

      byFileData = new byte[FileSize];

      // IOIヘッダ作成 ---->
      BitConverter.GetBytes(usModel).CopyTo(byFileData, IOI_HEADER_MODEL_OFFSET);
      // Values are written with BitConverter, so they use the platform byte order, the same order
      // Initialize reads them back with.
      BitConverter.GetBytes(usCounter).CopyTo(byFileData, IOI_HEADER_COUNTER_OFFSET);
      char[] tempBuf = strName.ToCharArray();

      // Clears the 64-byte name field from 0x04 to 0x43 so unused name units read as zero.
      for (int cnt = IOI_HEADER_NAME_OFFSET; cnt < IOI_HEADER_SIZE_OFFSET; cnt++)
      {
        byFileData[cnt] = 0x00;
      }
      // Each name character is stored as a two-byte unit starting at 0x04.
      for (int i = 0; i < tempBuf.Length; i++)
      {
        ushort temp = tempBuf[i];
        BitConverter.GetBytes(temp).CopyTo(byFileData, IOI_HEADER_NAME_OFFSET + i * 2);
      }

      // The size field holds the byte count after itself, FileSize - 0x48; SaveIOIFile uses the
      // same rule.
      BitConverter.GetBytes(FileSize - (IOI_HEADER_SIZE_OFFSET + 4)).CopyTo(byFileData, IOI_HEADER_SIZE_OFFSET);
      BitConverter.GetBytes(NoOfIOIEntry).CopyTo(byFileData, IOI_HEADER_ENTRY_COUNT_OFFSET);
      BitConverter.GetBytes(NoOfDataType).CopyTo(byFileData, IOI_HEADER_DATA_COUNT_OFFSET);
      BitConverter.GetBytes(DataTypeSize).CopyTo(byFileData, IOI_HEADER_DATA_SIZE_OFFSET);
      // IOIヘッダ作成 <----

      int EntryPos = IOI_DATA_TYPE_BASE;
      m_strDataTypeList = new string[NoOfDataType];

      for (int i = 0; i < NoOfDataType; i++)
      {
        // Direct member count is (array length - 1) / 2; TIMER has 17 elements, giving 8.
        NoOfSubItems = (ushort)((this.m_strStandardDataTypes[i].Length - 1) / 2);
        BitConverter.GetBytes(NoOfSubItems).CopyTo(byFileData, EntryPos + IOI_DATA_THIS_SUB_ITEM_COUNT_OFFSET);

        NoOfSubItems = 0;
        // The total count uses the same STRING rule as the first loop, so STRING members
        // contribute their two nested members.
        for (int cnt = 2; cnt < this.m_strStandardDataTypes[i].Length; cnt += 2)
        {
          if (this.m_strStandardDataTypes[i][cnt] == "STRING")
          {
            NoOfSubItems += 2;
          }
          NoOfSubItems++;
        }

        BitConverter.GetBytes(NoOfSubItems).CopyTo(byFileData, EntryPos + IOI_DATA_TOTAL_SUB_ITEM_COUNT_OFFSET);

        m_strDataTypeList[i] = this.m_strStandardDataTypes[i][0];
        // Names are entered in the table in index order during this pass; the sub-item pass below
        // resolves member type names through it, which is why all types must be registered before
        // any sub-item is written.
        m_TblDataTypes[this.m_strStandardDataTypes[i][0]] = i;

        tempBuf = this.m_strStandardDataTypes[i][0].ToCharArray();
        for (int cnt=0; cnt<tempBuf.Length; cnt++)
        {
          // Type names are written as the low byte of each character; unwritten name bytes stay
          // zero and act as the terminator.
          byFileData[(EntryPos + IOI_DATA_TYPE_NAME_OFFSET) + cnt] = (byte)(tempBuf[cnt]);
        }
        EntryPos += IOI_DATA_TYPE_SIZE;
      }

      // EntryPos now points just past the last type record, where the first sub-item record goes.
      for (int i = 0; i < NoOfDataType; i++)
      {
        NoOfSubItems = (ushort)((this.m_strStandardDataTypes[i].Length - 1) / 2);

        for (int j = 0; j < NoOfSubItems; j++)
        {
          uint ulDim0 = 0;
          uint ulDim1 = 0;
          uint ulDim2 = 0;
          char[] subItemName = this.m_strStandardDataTypes[i][1 + j * 2].ToCharArray();
          string dataStr = this.m_strStandardDataTypes[i][2 + j * 2];
          // A "[...]" suffix is split into the base type and up to three comma-separated
          // dimensions, as in SplitDataType; "SINT[82]" becomes SINT with dimension 0 set to 82.
          int start_index = this.m_strStandardDataTypes[i][2 + j * 2].IndexOf('[');
          if (start_index != -1)
          {
            dataStr = this.m_strStandardDataTypes[i][2 + j * 2].Substring(0, start_index);
            string dimStr = this.m_strStandardDataTypes[i][2 + j * 2].Substring(start_index + 1);
            start_index = dimStr.IndexOf(',');
            if (start_index == -1)
            {
              start_index = dimStr.IndexOf(']');
              if (start_index == -1)
              {
                // Without a closing bracket the member is skipped and no sub-item record is
                // written for it.
                continue;
              }
              ulDim0 = uint.Parse(dimStr.Substring(0, start_index));
            }
            else
            {
              ulDim0 = uint.Parse(dimStr.Substring(0, start_index));
              dimStr = dimStr.Substring(start_index + 1);
              start_index = dimStr.IndexOf(',');
              if (start_index == -1)
              {
                start_index = dimStr.IndexOf(']');
                if (start_index == -1)
                {
                  continue;
                }
                ulDim1 = uint.Parse(dimStr.Substring(0, start_index));
              }
              else
              {
                ulDim1 = uint.Parse(dimStr.Substring(0, start_index));
                dimStr = dimStr.Substring(start_index + 1);
                start_index = dimStr.IndexOf(']');
                if (start_index == -1)
                {
                  continue;
                }
                ulDim2 = uint.Parse(dimStr.Substring(0, start_index));
              }
            }
          }
          else
          {
            dataStr = this.m_strStandardDataTypes[i][2 + j * 2];
          }

          tempBuf = dataStr.ToCharArray();
          // Only members whose base type is already in the table are written; EntryPos moves on
          // only when a record is written, so records stay contiguous.
          if (this.m_TblDataTypes.ContainsKey(dataStr))
          {
            int dataIndex = (int)this.m_TblDataTypes[dataStr];
            BitConverter.GetBytes((ushort)dataIndex).CopyTo(byFileData, (EntryPos + IOI_SUB_ITEM_DATA_TYPE_OFFSET));
            BitConverter.GetBytes(ulDim0).CopyTo(byFileData, (EntryPos + IOI_SUB_ITEM_DIM0_OFFSET));
            BitConverter.GetBytes(ulDim1).CopyTo(byFileData, (EntryPos + IOI_SUB_ITEM_DIM1_OFFSET));
            BitConverter.GetBytes(ulDim2).CopyTo(byFileData, (EntryPos + IOI_SUB_ITEM_DIM2_OFFSET));
            for (int cnt = 0; cnt < subItemName.Length; cnt++)
            {
              byFileData[(EntryPos + IOI_SUB_ITEM_NAME_OFFSET) + cnt] = (byte)(subItemName[cnt]);
            }
            EntryPos += IOI_DATA_TYPE_SUB_ITEM_SIZE;
          }
        }
      }

      // Leaves m_TblDataTypes null, so any later call on this instance that indexes the table,
      // Initialize included, needs a new IOIFile.
      this.m_TblDataTypes = null;

      return true;
    }

    /// <summary>
    /// IOIファイル保存
    /// </summary>
    /// <param name="IOIEntryList"></param>
    /// <returns></returns>
    public bool SaveIOIFile(IOIEntry[] IOIEntryList)
    {
      // Set before the capacity check, so the count changes even when saving is refused.
      m_IOIEntryCount = IOIEntryList.Length;

      byte[] ExtFileData;
      int EntryPos;
      int TagPos;

      ushort NoOfDataType = (ushort)this.m_stDataTypeList.Length; // 数
      ushort NoOfSubItems = 0;  // 数
      ushort NoOfIOIEntry = 0;  // 数

      // The sub-item area holds only direct sub-items, so the direct counts of all types are
      // summed.
      for (int dtcnt = 0; dtcnt < NoOfDataType; dtcnt++)
      {
        NoOfSubItems += this.m_stDataTypeList[dtcnt].m_usThisNoOfSubItems;
      }

      ushort[] TagNameLengthList = new ushort[m_IOIEntryCount];
      uint TagNameDataLength = 0;
      // Tag names are stored as one byte per character, so the tag area size is the sum of the
      // name lengths.
      for (int tagcnt = 0; tagcnt < m_IOIEntryCount; tagcnt++)
      {
        TagNameLengthList[tagcnt] = (ushort)IOIEntryList[tagcnt].m_strTagName.Length;
        TagNameDataLength += TagNameLengthList[tagcnt];
      }

      // add padding byte for EXTFile traps
      if (TagNameDataLength % 4 != 0) TagNameDataLength += (4 - (TagNameDataLength % 4));

      // The area sizes match the read layout: 44 bytes per type and 56 per sub-item, 24 per entry,
      // then the padded tag bytes; for example, tag lengths 3 and 6 give 9, which is padded to 12.
      uint ulDataTypeSize = (uint)(NoOfDataType * IOI_DATA_TYPE_SIZE + NoOfSubItems * IOI_DATA_TYPE_SUB_ITEM_SIZE); // サイズ
      uint ulEntrySize = (uint)(IOI_ENTRY_SIZE * m_IOIEntryCount);
      uint ulFileSize = IOI_DATA_TYPE_BASE + ulDataTypeSize + ulEntrySize + TagNameDataLength;

      // EXTファイル容量の超過
      if (m_EXTFile.CheckEXTFileSize(m_usModel, ulFileSize) == false)
      {
        // The EXTFile decides whether an image of ulFileSize fits for this model; on refusal
        // nothing is written.
        return false;
      }

      // IOIフィル作成
      ExtFileData = new byte[ulFileSize];

      BitConverter.GetBytes(m_usModel).CopyTo(ExtFileData, IOI_HEADER_MODEL_OFFSET);
      BitConverter.GetBytes(m_usCounter).CopyTo(ExtFileData, IOI_HEADER_COUNTER_OFFSET);
      // The whole name array is written as two-byte units; any part of the 64-byte field it does
      // not cover stays zero from the new buffer.
      for (int cnt = 0; cnt < m_chIOIFileName.Length; cnt++)
      {
        ushort temp = m_chIOIFileName[cnt];
        BitConverter.GetBytes(temp).CopyTo(ExtFileData, IOI_HEADER_NAME_OFFSET + (cnt * 2));
      }

      BitConverter.GetBytes(ulFileSize - (IOI_HEADER_SIZE_OFFSET + 4)).CopyTo(ExtFileData, IOI_HEADER_SIZE_OFFSET);
      // m_IOIEntryCount is an int, so four bytes go to 0x48 to 0x4B; the data type count must be
      // written after it so its two bytes at 0x4A replace the upper half of that int.
      BitConverter.GetBytes(m_IOIEntryCount).CopyTo(ExtFileData, IOI_HEADER_ENTRY_COUNT_OFFSET);
      BitConverter.GetBytes(NoOfDataType).CopyTo(ExtFileData, IOI_HEADER_DATA_COUNT_OFFSET);
      BitConverter.GetBytes(ulDataTypeSize).CopyTo(ExtFileData, IOI_HEADER_DATA_SIZE_OFFSET);

      // Type records are written first, then all sub-item records in type order, in the same
      // layout Initialize decodes.
      EntryPos = IOI_DATA_TYPE_BASE;
      for (int dtcnt = 0; dtcnt < NoOfDataType; dtcnt++)
      {
        NoOfSubItems = this.m_stDataTypeList[dtcnt].m_usThisNoOfSubItems;
        BitConverter.GetBytes(NoOfSubItems).CopyTo(ExtFileData, EntryPos + IOI_DATA_THIS_SUB_ITEM_COUNT_OFFSET);
        NoOfIOIEntry = this.m_stDataTypeList[dtcnt].m_usTotalNoOfSubItems;
        BitConverter.GetBytes(NoOfIOIEntry).CopyTo(ExtFileData, EntryPos + IOI_DATA_TOTAL_SUB_ITEM_COUNT_OFFSET);

        char[] tempBuf = this.m_stDataTypeList[dtcnt].m_strName.ToCharArray();
        for (int cnt=0; cnt<tempBuf.Length; cnt++)
        {
          ExtFileData[(EntryPos + IOI_DATA_TYPE_NAME_OFFSET) + cnt] = (byte)(tempBuf[cnt]);
        }

        EntryPos += IOI_DATA_TYPE_SIZE;
      }

      // Every direct sub-item of every type gets a 56-byte record, with its name as single bytes
      // from offset 0x10.
      for (int dtcnt = 0; dtcnt < NoOfDataType; dtcnt++)
      {
        uint ulDim0 = 0;  // 配列の数
        uint ulDim1 = 0;
        uint ulDim2 = 0;
        NoOfSubItems = this.m_stDataTypeList[dtcnt].m_usThisNoOfSubItems;

        for (int sicnt = 0; sicnt < NoOfSubItems; sicnt++)
        {
          char[] tempBuf = this.m_stDataTypeList[dtcnt].m_stSubItems[sicnt].m_strName.ToCharArray();

          ushort usDataType = this.m_stDataTypeList[dtcnt].m_stSubItems[sicnt].m_usDataType;
          ulDim0 = this.m_stDataTypeList[dtcnt].m_stSubItems[sicnt].m_ulDimension0;
          ulDim1 = this.m_stDataTypeList[dtcnt].m_stSubItems[sicnt].m_ulDimension1;
          ulDim2 = this.m_stDataTypeList[dtcnt].m_stSubItems[sicnt].m_ulDimension2;
          BitConverter.GetBytes(usDataType).CopyTo(ExtFileData, (EntryPos + IOI_SUB_ITEM_DATA_TYPE_OFFSET));
          BitConverter.GetBytes(ulDim0).CopyTo(ExtFileData, (EntryPos + IOI_SUB_ITEM_DIM0_OFFSET));
          BitConverter.GetBytes(ulDim1).CopyTo(ExtFileData, (EntryPos + IOI_SUB_ITEM_DIM1_OFFSET));
          BitConverter.GetBytes(ulDim2).CopyTo(ExtFileData, (EntryPos + IOI_SUB_ITEM_DIM2_OFFSET));
          for (int cnt = 0; cnt < tempBuf.Length; cnt++)
          {
            ExtFileData[(EntryPos + IOI_SUB_ITEM_NAME_OFFSET) + cnt] = (byte)(tempBuf[cnt]);
          }

          EntryPos += IOI_DATA_TYPE_SUB_ITEM_SIZE;
        }
      }

      // Entries follow the sub-items directly, and the tag name bytes follow the last entry.
      TagPos = EntryPos + (m_IOIEntryCount * IOI_ENTRY_SIZE);

      // TagPosOffset is each entry's offset inside the tag area, and RealDevice numbers entries
      // that are not structure members.
      uint TagPosOffset = 0;
      ushort RealDevice = 0;

      for (int IOIEntCnt = 0; IOIEntCnt < m_IOIEntryCount; IOIEntCnt++)
      {
        // 0xFFFF marks a structure member entry, as GetSubItemEntryList sets it, and is written
        // unchanged.
        if (IOIEntryList[IOIEntCnt].m_usDeviceCode == 0xFFFF)
        {
          BitConverter.GetBytes(IOIEntryList[IOIEntCnt].m_usDeviceCode).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_DEVICE_CODE_OFFSET);
        }
        else
        {
          // Any other code is replaced by the next sequential number in list order; device codes
          // 5, 0xFFFF and 9 are written as 0, 0xFFFF and 1.
          BitConverter.GetBytes(RealDevice++).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_DEVICE_CODE_OFFSET);
        }

        BitConverter.GetBytes(IOIEntryList[IOIEntCnt].m_usLayer).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_LAYER_OFFSET);
        BitConverter.GetBytes(IOIEntryList[IOIEntCnt].m_usDataType).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_DATA_TYPE_OFFSET);
        BitConverter.GetBytes(IOIEntryList[IOIEntCnt].m_ulDimension0).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_DIM0_OFFSET);
        BitConverter.GetBytes(IOIEntryList[IOIEntCnt].m_ulDimension1).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_DIM1_OFFSET);
        BitConverter.GetBytes(IOIEntryList[IOIEntCnt].m_ulDimension2).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_DIM2_OFFSET);
        BitConverter.GetBytes(TagNameLengthList[IOIEntCnt]).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_TAG_LENGTH_OFFSET);
        // The offset equals the total length of all earlier tag names, because names are packed
        // back to back without terminators.
        BitConverter.GetBytes(TagPosOffset).CopyTo(ExtFileData, EntryPos + IOI_ENTRY_TAG_POINTER_OFFSET);

        char[] tempBuf = IOIEntryList[IOIEntCnt].m_strTagName.ToCharArray();
        for (int cnt = 0; cnt < tempBuf.Length; cnt++)
        {
          // Each character is stored as its low byte; TagPos and TagPosOffset advance together.
          ExtFileData[TagPos++] = (byte)(tempBuf[cnt]);
          TagPosOffset++;
        }
        EntryPos += IOI_ENTRY_SIZE;
      }

      // IOIファイル作成
      m_EXTFile.SetTagDataBytes(m_usModel, ExtFileData);

      // The image is handed to the EXTFile; the method does not check for a failure there.
      return true;
    }

    /// <summary>
    /// Builds a data type from a list holding the name followed by member name and type pairs,
    /// reporting failures through the returned code and the invalidDataTypes table instead of
    /// message boxes. Hashtable.Add throws if the type name already has an error recorded there.
    /// </summary>
    public DATATYPE_ERR AddDataType(ArrayList dtMembersList, Hashtable invalidDataTypes)
    {
      // By default the new type is appended at index m_DataTypeCount; an existing name switches to
      // overwriting in place.
      int InsIndex = m_DataTypeCount;
      int NewDataTypeCount = m_DataTypeCount + 1;

      //先頭要素はデータタイプ名称
      string strTYPE_NAME = dtMembersList[0].ToString(); 

      if (this.IsValidTagName(strTYPE_NAME) == false)                        //タグ名称が不正
      {
          invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_NAME);
          return DATATYPE_ERR.ERR_NAME;
      }

      // The list must be the name plus whole pairs, so its count is odd; ["T", "A", "DINT", "B",
      // "BOOL[32]"] has 5 elements and 2 sub-items.
      if (dtMembersList.Count % 2 != 1)
      {
          invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_NUM_SUB_ITEM);  //エントリ数が異常
          return DATATYPE_ERR.ERR_NUM_SUB_ITEM;
      }

      // 既存のデータタイプは上書きする
      if (m_TblDataTypes.ContainsKey(strTYPE_NAME))
      {
        // Redefining a type keeps its index, so sub-items of other types that refer to it stay
        // valid.
        InsIndex = (int)m_TblDataTypes[strTYPE_NAME];
        NewDataTypeCount = m_DataTypeCount;
      }

      int NoOfSubItem = (dtMembersList.Count - 1) / 2;
      int TotalNoOfSubItems = NoOfSubItem;     

      // All work is done on a copy; m_stDataTypeList and the table change only after every member
      // passes, so an error return leaves the type list as it was.
      IOIDataType[] NewDataType = new IOIDataType[NewDataTypeCount];
      m_stDataTypeList.CopyTo(NewDataType, 0);

      NewDataType[InsIndex].m_strName = strTYPE_NAME;
      NewDataType[InsIndex].m_stSubItems = new IOISubItem[NoOfSubItem];

      for (int cnt = 0; cnt < NoOfSubItem; cnt++)
      {
        string strSubItemDataTypeName = dtMembersList[cnt * 2 + 2].ToString();
        if (this.IsValidTagName(dtMembersList[cnt * 2 + 1].ToString()) == false)
        {
            invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_SUB_NAME);  //サブアイテム名称が不正
            return DATATYPE_ERR.ERR_SUB_NAME;
        }

        // Member names must be unique within the type, compared against the members already
        // accepted.
        for (int scnt = 0; scnt < cnt; scnt++)
        {
          if (NewDataType[InsIndex].m_stSubItems[scnt].m_strName == (string)dtMembersList[cnt * 2 + 1])
          {
              invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_SUB_NAME);  //サブアイテム名称が重複
              return DATATYPE_ERR.ERR_SUB_NAME;
          }
        }

        uint ulDim0;
        uint ulDim1;
        uint ulDim2;
        try
        {
          // SplitDataType throws FormatException for a non-numeric dimension such as "DINT[x]" or
          // "DINT[]"; that becomes ERR_ARRAY_DIM.
          strSubItemDataTypeName = this.SplitDataType(strSubItemDataTypeName, out ulDim0, out ulDim1, out ulDim2);
        }
        catch (FormatException)
        {
          invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_ARRAY_DIM);  //配列数が不正
          return DATATYPE_ERR.ERR_ARRAY_DIM;
        }

        if (this.m_TblDataTypes.ContainsKey(strSubItemDataTypeName) == false)
        {
            // An unknown member type is returned without an entry in invalidDataTypes, unlike the
            // other failures.
            return DATATYPE_ERR.ERR_SUB_DT;
        }

        // Only one dimension is allowed, and a BOOL array length must be a multiple of 32:
        // BOOL[32] and plain BOOL (length 0) pass, BOOL[10] fails.
        if ((ulDim1 != 0) || (ulDim2 != 0) || (((ushort)(int)m_TblDataTypes[strSubItemDataTypeName] == IOI_DATA_TYPE_BOOL) && ((ulDim0 % 32) != 0)))
        {
            invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_ARRAY_DIM);  //配列数が不正
            return DATATYPE_ERR.ERR_ARRAY_DIM;
        }

        // Rejects a member whose type is, or contains at any depth, the type being defined, which
        // would make the structure contain itself.
        if (IsValidSubElementDataType(strTYPE_NAME, strSubItemDataTypeName) == false)
        {
            invalidDataTypes.Add(strTYPE_NAME, DATATYPE_ERR.ERR_RECURSION);  //再帰定義
            return DATATYPE_ERR.ERR_RECURSION;
        }

        NewDataType[InsIndex].m_stSubItems[cnt].m_usDataType = (ushort)(int)m_TblDataTypes[strSubItemDataTypeName];
        NewDataType[InsIndex].m_stSubItems[cnt].m_strName = (string)dtMembersList[cnt * 2 + 1];
        NewDataType[InsIndex].m_stSubItems[cnt].m_ulDimension0 = ulDim0;
        NewDataType[InsIndex].m_stSubItems[cnt].m_ulDimension1 = ulDim1;
        NewDataType[InsIndex].m_stSubItems[cnt].m_ulDimension2 = ulDim2;

        // The total count is the direct members plus each member type's own total; a TIMER member
        // and a DINT member give 2 + 8 + 0 = 10.
        TotalNoOfSubItems += m_stDataTypeList[(int)m_TblDataTypes[strSubItemDataTypeName]].m_usTotalNoOfSubItems;
      }

      NewDataType[InsIndex].m_usTotalNoOfSubItems = (ushort)TotalNoOfSubItems;
      NewDataType[InsIndex].m_usThisNoOfSubItems = (ushort)NoOfSubItem;

      // The table entry and the list copy are committed together, so name and index stay in step.
      m_TblDataTypes[dtMembersList[0]] = InsIndex;
      m_stDataTypeList = null;
      m_stDataTypeList = (IOIDataType[])NewDataType.Clone();
      m_DataTypeCount = NewDataTypeCount;
      return DATATYPE_ERR.VALID;  
    }

    /// <summary>
    /// データタイプ追加処理
    /// </summary>
    /// <param name="strDataType"></param>
    /// <param name="NewDataTypeIndex"></param>
    /// <returns></returns>
    public bool AddDataType(string[] strDataType, bool bNoPrompt, out int NewDataTypeIndex)
    {
      // Same checks and results as the list-based overload, but each failure shows a message box
      // from the resource table and returns false.
      NewDataTypeIndex = m_DataTypeCount;

      int NewDataTypeCount = m_DataTypeCount + 1;

      //エントリ数が2個以下
      if (strDataType.Length < 3)
      {
		  // At least a name and one member pair are needed.
		  MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_FORMAT"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      //先頭要素はデータタイプ名称
      string strTYPE_NAME = strDataType[0]; 

      if (this.IsValidTagName(strTYPE_NAME) == false)                        //タグ名称が不正
      {
		  MessageBox.Show(m_rmString.GetString("IOI_MSG_ILLEGAL_TAG_NAME"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      if (m_TblDataTypes.ContainsKey(strDataType[0]))
      {
        // Overwriting an existing type asks the user first unless bNoPrompt is true; any answer
        // other than Yes cancels.
        if (!bNoPrompt && 
            MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_EXISTS"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question)!=DialogResult.Yes)
        {
          return false;
        }

        NewDataTypeIndex = (int)m_TblDataTypes[strDataType[0]];
        NewDataTypeCount = m_DataTypeCount;
      }

      // The element count is not checked for oddness; a length of 4 gives 1 sub-item and the last
      // element is ignored.
      int NoOfSubItem = (strDataType.Length - 1) / 2;
      int TotalNoOfSubItems = NoOfSubItem;     

      // As in the other overload, all changes go to a copy that is committed only after every
      // member is accepted.
      IOIDataType[] NewDataType = new IOIDataType[NewDataTypeCount];
      m_stDataTypeList.CopyTo(NewDataType, 0);

      NewDataType[NewDataTypeIndex].m_strName = strTYPE_NAME;
      NewDataType[NewDataTypeIndex].m_stSubItems = new IOISubItem[NoOfSubItem];

      for (int cnt = 0; cnt < NoOfSubItem; cnt++)
      {
          string strSubItemDataTypeName = strDataType[cnt * 2 + 2];
          if (this.IsValidTagName(strDataType[cnt * 2 + 1]) == false)
          {
              MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_NAME"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
          }

          for (int scnt = 0; scnt < cnt; scnt++)
          {
              if (NewDataType[NewDataTypeIndex].m_stSubItems[scnt].m_strName == strDataType[cnt * 2 + 1])
              {
                  MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_NAME"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return false;
              }
          }

          uint ulDim0;
          uint ulDim1;
          uint ulDim2;
          try
          {
            strSubItemDataTypeName = this.SplitDataType(strSubItemDataTypeName, out ulDim0, out ulDim1, out ulDim2);
          }
          catch (FormatException)
          {
              MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_DIMENSION"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return false;
          }

          if (this.m_TblDataTypes.ContainsKey(strSubItemDataTypeName) == false)
          {
              MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_DATA_TYPE"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return false;
          }

          // One dimension only, and BOOL array lengths must be multiples of 32.
          if ((ulDim1 != 0) || (ulDim2 != 0) || (((ushort)(int)m_TblDataTypes[strSubItemDataTypeName] == IOI_DATA_TYPE_BOOL) && ((ulDim0 % 32) != 0)))
          {
              MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_DIMENSION"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return false;
          }

          if (IsValidSubElementDataType(strDataType[0], strSubItemDataTypeName) == false)
          {
              MessageBox.Show(m_rmString.GetString("IOI_MSG_STRUCTURE_RECURSION"), m_rmString.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return false;
          }

          NewDataType[NewDataTypeIndex].m_stSubItems[cnt].m_usDataType = (ushort)(int)m_TblDataTypes[strSubItemDataTypeName];
          NewDataType[NewDataTypeIndex].m_stSubItems[cnt].m_strName = strDataType[cnt * 2 + 1];
          NewDataType[NewDataTypeIndex].m_stSubItems[cnt].m_ulDimension0 = ulDim0;
          NewDataType[NewDataTypeIndex].m_stSubItems[cnt].m_ulDimension1 = ulDim1;
          NewDataType[NewDataTypeIndex].m_stSubItems[cnt].m_ulDimension2 = ulDim2;

          // Adds the member type's nested total, read from the list as it was before this change.
          TotalNoOfSubItems += m_stDataTypeList[(int)m_TblDataTypes[strSubItemDataTypeName]].m_usTotalNoOfSubItems;
      }

      NewDataType[NewDataTypeIndex].m_usTotalNoOfSubItems = (ushort)TotalNoOfSubItems;
      NewDataType[NewDataTypeIndex].m_usThisNoOfSubItems = (ushort)NoOfSubItem;

      // Registers the name and swaps in the new list and count together.
      m_TblDataTypes[strDataType[0]] = NewDataTypeIndex;
      m_stDataTypeList = null;
      m_stDataTypeList = (IOIDataType[])NewDataType.Clone();
      m_DataTypeCount = NewDataTypeCount;
      return true;  
    }

    /// <summary>
    /// データタイプ分解処理
    /// </summary>
    /// <param name="strDataType"></param>
    /// <param name="ulDim0"></param>
    /// <param name="ulDim1"></param>
    /// <param name="ulDim2"></param>
    /// <returns></returns>
    public string SplitDataType(string strDataType, out uint ulDim0, out uint ulDim1, out uint ulDim2)
    {
      // Dimensions not present in the text stay zero, which callers treat as not an array.
      ulDim0 = 0;
      ulDim1 = 0;
      ulDim2 = 0;

      string strMainDataType = strDataType;
      // Without '[' the whole string is the type name; "DINT" returns "DINT" with all dimensions
      // zero.
      int StartIndex = strDataType.IndexOf('[');

      if (StartIndex != -1)
      {
        strMainDataType = strDataType.Substring(0, StartIndex);

        string DimensionDataType = strDataType.Substring(StartIndex+1);

        // A comma before the bracket closes means more than one dimension; "DINT[2,3]" gives 2 and
        // 3, and "X[1,2,3]" gives 1, 2 and 3.
        StartIndex = DimensionDataType.IndexOf(',');
        if (StartIndex == -1)
        {
          StartIndex = DimensionDataType.IndexOf(']');
          if (StartIndex == -1)
          {
            return strMainDataType;
          }
          // uint.Parse throws FormatException for an empty or non-numeric part and
          // OverflowException for a value above uint.MaxValue; callers catch only the first.
          ulDim0 = uint.Parse(DimensionDataType.Substring(0, StartIndex));
        }
        else
        {
          // Text between '[' and the first comma is dimension 0.
          ulDim0 = uint.Parse(DimensionDataType.Substring(0, StartIndex));

          DimensionDataType = DimensionDataType.Substring(StartIndex+1);
          StartIndex = DimensionDataType.IndexOf(',');

          if (StartIndex == -1)
          {
            StartIndex = DimensionDataType.IndexOf(']');
            if (StartIndex == -1)
            {
              return strMainDataType;
            }
            ulDim1 = uint.Parse(DimensionDataType.Substring(0, StartIndex));
          }
          else
          {
            ulDim1 = uint.Parse(DimensionDataType.Substring(0, StartIndex));

            DimensionDataType = DimensionDataType.Substring(StartIndex+1);
            StartIndex = DimensionDataType.IndexOf(']');
            if (StartIndex == -1)
            {
              return strMainDataType;
            }
            // Any text after the third dimension's closing bracket is ignored.
            ulDim2 = uint.Parse(DimensionDataType.Substring(0, StartIndex));
          }
        }
      }
      // Without a closing bracket the base name is returned with only the dimensions parsed before
      // that point.
      return strMainDataType;
    }

    /// <summary>
    /// サブアイテムIOIエントリ情報生成処理
    /// </summary>
    /// <param name="stIOIEntry"></param>
    /// <returns></returns>
    public IOIEntry[] GetSubItemEntryList(IOIEntry stIOIEntry)
    {
      // Sized by the type's total count, so the recursive copies below fill it exactly only when
      // each total equals its flattened member count.
      int EntryCnt = m_stDataTypeList[stIOIEntry.m_usDataType].m_usTotalNoOfSubItems;
      IOIEntry[] DataTypeEntryList = new IOIEntry[EntryCnt];
      int SubItemCnt = 0;
      int EntryIndex = 0;

      for (SubItemCnt = 0; SubItemCnt < m_stDataTypeList[stIOIEntry.m_usDataType].m_usThisNoOfSubItems; SubItemCnt++)
      {
        DataTypeEntryList[EntryIndex].m_strTagName = m_stDataTypeList[stIOIEntry.m_usDataType].m_stSubItems[SubItemCnt].m_strName;
        DataTypeEntryList[EntryIndex].m_ulDimension0 = m_stDataTypeList[stIOIEntry.m_usDataType].m_stSubItems[SubItemCnt].m_ulDimension0;
        DataTypeEntryList[EntryIndex].m_ulDimension1 = m_stDataTypeList[stIOIEntry.m_usDataType].m_stSubItems[SubItemCnt].m_ulDimension1;
        DataTypeEntryList[EntryIndex].m_ulDimension2 = m_stDataTypeList[stIOIEntry.m_usDataType].m_stSubItems[SubItemCnt].m_ulDimension2;
        DataTypeEntryList[EntryIndex].m_usDataType = m_stDataTypeList[stIOIEntry.m_usDataType].m_stSubItems[SubItemCnt].m_usDataType;
        // Each member sits one layer below its parent, so nesting depth is kept in m_usLayer.
        DataTypeEntryList[EntryIndex].m_usLayer = (ushort)(stIOIEntry.m_usLayer + 1);

        // A member whose type has sub-items gets device code 0xFFFF and is followed at once by its
        // own flattened members, depth first.
        if ((int)m_stDataTypeList[DataTypeEntryList[EntryIndex].m_usDataType].m_usThisNoOfSubItems != 0)
        {
          DataTypeEntryList[EntryIndex].m_usDeviceCode = 0xFFFF;
          // For a structure with a TIMER member T and a DINT member X, the result is T (0xFFFF),
          // its 8 members at the next layer, then X, 10 entries in all.
          IOIEntry[] DataTypeSubItem = GetSubItemEntryList(DataTypeEntryList[EntryIndex]);
          EntryIndex++;
          DataTypeSubItem.CopyTo(DataTypeEntryList, EntryIndex);
          EntryIndex += DataTypeSubItem.Length;
        }
        else
        {
          // Leaf members get device code 0; SaveIOIFile later renumbers every code that is not
          // 0xFFFF.
          DataTypeEntryList[EntryIndex].m_usDeviceCode = 0;
          EntryIndex++;
        }
      }

      return DataTypeEntryList;
    }

    /// <summary>
    /// タグ名称(データタイプ名称)妥当性チェック処理
    /// ・英数字と_と:と[と]以外を不許可にして、先頭文字に数値と:を指定していない事の確認を追加した。
    /// </summary>
    /// <param name="strTagName"></param>
    /// <returns></returns>
    private bool IsValidTagName(string strTagName)
    {
      // An empty name is rejected before checkChar[0] is read below.
      if (strTagName.Length <= 0)
      {
        return false;
      }

      // bvalidTag is set to true when any character lies outside ASCII letters, digits, '_', ':',
      // '[' and ']'.
      bool bvalidTag = false;
      char[] checkChar = strTagName.ToCharArray();

      for (int i = 0; i < checkChar.Length; i++)
      {
        if ((IsAsciiLetter(checkChar[i]) == false) && (IsAsciiDigit(checkChar[i]) == false) && (checkChar[i] != '_')
			  && (checkChar[i] != ':') && (checkChar[i] != '[') && (checkChar[i] != ']'))
        {
          bvalidTag = true;
        }
      }

      // Also rejects a leading digit or ':' and names longer than 40 characters; "Tank_1" passes,
      // while "1Tank" and "a-b" fail.
      if ((bvalidTag == true) || (char.IsNumber(checkChar[0])) || (checkChar[0] == ':') || (checkChar.Length > IOI_DATA_TYPE_NAME_MAX))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// ASCIIアルファベット存在チェック処理
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    private bool IsAsciiLetter(char c)
    {
      // Limited to ASCII, unlike char.IsLetter, which also accepts non-Latin letters.
      return ((('A' <= c) && (c <= 'Z')) || (('a' <= c) && (c <= 'z')));
    }

    /// <summary>
    /// ASCII数字存在チェック処理
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    private bool IsAsciiDigit(char c)
    {
      // Limited to '0' to '9', unlike char.IsDigit, which also accepts other Unicode digits.
      return (('0' <= c) && (c <= '9'));
    }

    /// <summary>
    /// サブアイテム再帰チェック処理
    /// </summary>
    /// <param name="strStructureName"></param>
    /// <param name="strDataTypeName"></param>
    /// <returns></returns>
    private bool IsValidSubElementDataType(string strStructureName, string strDataTypeName)
    {
      // Returns false when the candidate member type is the structure itself or contains it
      // anywhere below.
      if (strStructureName == strDataTypeName)
      {
        return false;
      }

      // Walks the member type's sub-items depth first. It ends because the existing types have no
      // cycles, and strDataTypeName must be in the table.
      for (int cnt = 0; cnt < m_stDataTypeList[(int)m_TblDataTypes[strDataTypeName]].m_usThisNoOfSubItems; cnt++)
      {
        ushort SubItemTypeIndex = m_stDataTypeList[(int)m_TblDataTypes[strDataTypeName]].m_stSubItems[cnt].m_usDataType;
        if (IsValidSubElementDataType(strStructureName, m_stDataTypeList[(int)SubItemTypeIndex].m_strName) == false)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// データタイプ循環参照チェック処理
    /// </summary>
    /// <returns></returns>
    private bool HasDataTypeCycle()
    {
      // Counts how many sub-item references point at each type, its in-degree in the type graph.
      int[] RefCount = new int[m_DataTypeCount];
      for (int cnt = 0; cnt < m_DataTypeCount; cnt++)
      {
        for (int scnt = 0; scnt < m_stDataTypeList[cnt].m_stSubItems.Length; scnt++)
        {
          RefCount[m_stDataTypeList[cnt].m_stSubItems[scnt].m_usDataType]++;
        }
      }

      // Types no other type refers to are ready to be removed first.
      Queue Pending = new Queue();
      for (int cnt = 0; cnt < m_DataTypeCount; cnt++)
      {
        if (RefCount[cnt] == 0)
        {
          Pending.Enqueue(cnt);
        }
      }

      int Resolved = 0;
      // Removing a type lowers the counts of the types it uses; a type is queued once its count
      // reaches zero.
      while (Pending.Count > 0)
      {
        int Current = (int)Pending.Dequeue();
        Resolved++;
        for (int scnt = 0; scnt < m_stDataTypeList[Current].m_stSubItems.Length; scnt++)
        {
          int SubType = m_stDataTypeList[Current].m_stSubItems[scnt].m_usDataType;
          if (--RefCount[SubType] == 0)
          {
            Pending.Enqueue(SubType);
          }
        }
      }
      // Types left in a cycle never reach zero; if A holds B and B holds A, both start at 1,
      // nothing is queued, and 0 of 2 are resolved.
      return Resolved != m_DataTypeCount;
    }

    /// <summary>
    /// データタイプ削除処理
    /// </summary>
    /// <param name="DataTypeIndex"></param>
    /// <returns></returns>
    public bool DeleteDataType(int DataTypeIndex)
    {
      // データタイプIndexはm_TblDataTypesにないとき
      if (m_TblDataTypes.ContainsValue(DataTypeIndex) == false)
      {
        // ContainsValue scans all table values to confirm the index belongs to a named type.
        return false;
      }

      // データタイプIndexはm_StandardDataTypesCountより少ないとき
      if (DataTypeIndex < m_StandardDataTypesCount)
      {
        // The built-in types occupy the lowest indexes and cannot be removed.
        return false;
      }

      // 他のデータタイプのサブアイテムが参照しているとき
      for (int cnt = 0; cnt < m_DataTypeCount; cnt++)
      {
        // A type still used as a member elsewhere is kept, since deleting it would leave that
        // member's index pointing at another type.
        for (int scnt = 0; scnt < m_stDataTypeList[cnt].m_usThisNoOfSubItems; scnt++)
        {
          if (m_stDataTypeList[cnt].m_stSubItems[scnt].m_usDataType == DataTypeIndex)
          {
            return false;
          }
        }
      }

      // データタイプを削除する
      m_DataTypeCount--;
      // The name is removed while the old list still holds it at DataTypeIndex.
      m_TblDataTypes.Remove(m_stDataTypeList[DataTypeIndex].m_strName);

      IOIDataType[] NewDataTypeList = new IOIDataType[m_DataTypeCount];
      int OldDataTypeIndex = 0;
      for( int cnt=0; cnt<m_DataTypeCount; cnt++ )
      {
        // Skips the deleted slot, so every later type moves down one index.
        if( OldDataTypeIndex == DataTypeIndex )
        {
          OldDataTypeIndex++;
        }

        NewDataTypeList[cnt].m_strName = m_stDataTypeList[OldDataTypeIndex].m_strName;
        NewDataTypeList[cnt].m_usThisNoOfSubItems = m_stDataTypeList[OldDataTypeIndex].m_usThisNoOfSubItems;
        NewDataTypeList[cnt].m_usTotalNoOfSubItems = m_stDataTypeList[OldDataTypeIndex].m_usTotalNoOfSubItems;
        NewDataTypeList[cnt].m_stSubItems = (IOISubItem[])m_stDataTypeList[OldDataTypeIndex].m_stSubItems.Clone();

        // The table is rewritten with each type's new position so lookups by name match the
        // compacted list.
        m_TblDataTypes[NewDataTypeList[cnt].m_strName] = cnt;

        for( int scnt=0; scnt<NewDataTypeList[cnt].m_usThisNoOfSubItems; scnt++ )
        {
          // Member references above the deleted index move down with their types; deleting index
          // 12 turns a reference to 13 into 12.
          if( NewDataTypeList[cnt].m_stSubItems[scnt].m_usDataType > DataTypeIndex )
          {
            NewDataTypeList[cnt].m_stSubItems[scnt].m_usDataType--;
          }
        }
        OldDataTypeIndex++;
      }
      m_stDataTypeList = null;
      // The compacted list replaces the old one; the count was already lowered before the copy.
      m_stDataTypeList = (IOIDataType[])NewDataTypeList.Clone();
      return true;
    }

    /// <summary>
    /// IOIファイル名称参照／変更
    /// </summary>
    public string Name
    {
      // Trailing zero characters from the fixed 32-character buffer are dropped.
      get { return new string(m_chIOIFileName).TrimEnd('\0'); }
      // The array takes exactly the value's characters; SaveIOIFile writes that many two-byte
      // units starting at 0x04.
      set { m_chIOIFileName = value.ToCharArray(); }
    }
  }
}
