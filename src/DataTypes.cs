/*
 * Holds the data-type, tag-condition and rack records of the driver and moves them between byte
 * buffers and a line-based text definition. SubEntry and DataTypeEntry write their fields to a
 * byte buffer with Save and read them back in the same order with Load, both advancing a shared
 * cursor, while SizeOf reports how many bytes Save writes. Module reads a text stream section by
 * section: a VDAT_DEFINE block of DATATYPE sections into DataTypesVar, a DT_DEFINE block of lines
 * into DataTypes, and METHOD blocks into tag lists keyed by condition, which GetTags looks up
 * later.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  // ETIP Data type item in .dat file.
  public class SubEntry
  {
    private ushort m_DataType = 2;
    private string m_Name = "";
    /// <summary>
    /// Array size of the member; 0 means not an array, which also keeps the brackets out of
    /// NameWithArray.
    /// </summary>
    private ushort m_Dim = 0;

    public ushort DataType
    {
      get
      {
        return m_DataType;
      }
      set
      {
        m_DataType = value;
      }
    }
    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }
    public string NameWithArray
    {
      get
      {
        // The size is appended only for arrays: Name "Speed" with ArrayDim 4 gives "Speed[4]", and
        // with ArrayDim 0 gives plain "Speed".
        string retString = Name;

        if(m_Dim > 0)
        {
          retString += "["+m_Dim.ToString()+"]";
        }

        return retString;
      }
    }
    public ushort ArrayDim
    {
      get
      {
        return m_Dim;
      }
      set
      {
        m_Dim = value;
      }
    }

    public override string ToString()
    {
      return NameWithArray;
    }

    /// <summary>
    /// Splits type text such as "INT[10]" into the bare type ("INT" through dataTypeOnly) and a
    /// single array size (10 into ArrayDim). Text without '[' resets ArrayDim to 0 and passes
    /// through unchanged.
    /// </summary>
    public bool ParseDataTypeArray(string strData, out string dataTypeOnly)
    {
      int index = strData.IndexOf('[');

      if(index == -1)
      {
        m_Dim = 0;
        dataTypeOnly = strData;
        return true;
      }

      // From here on dataTypeOnly is already set even if a later check returns false, and every
      // false return leaves ArrayDim as it was.
      dataTypeOnly = strData.Substring(0, index);
      string strDim = strData.Substring(index+1);

      // A member holds only one dimension, so text such as "INT[2,3]" is rejected.
      index = strDim.IndexOf(',');
      if(index != -1)
      {
        return false;
      }

      index = strDim.IndexOf(']');
      if(index == -1)
      {
        return false;
      }

      // Int32.Parse throws on non-numeric text such as "INT[x]" instead of returning false;
      // "INT[-1]" and "INT[70000]" do parse, but the range check below rejects them.
      int tmpDim = Int32.Parse(strDim.Substring(0, index));
      if( tmpDim > ushort.MaxValue || tmpDim < 0)
      {
        return false;
      }

      m_Dim = (ushort)tmpDim;

      return true;
    }

    /// <summary>
    /// Byte count that Save writes: two ushorts of 2 bytes each plus the encoded name. It must
    /// change whenever the Load/Save layout changes.
    /// </summary>
    public uint SizeOf()
    {
      return (uint)(Marshal.SizeOf(m_DataType)+Marshal.SizeOf(m_Dim) + DriverStorage.GetStringWriteLength(Name.Length));
    }

    /// <summary>
    /// Reads the name, the type code and then the array size starting at curPos, and leaves curPos
    /// just past the record, ready for the next record in the same buffer.
    /// </summary>
    public void Load(ref int curPos, byte[] tagDataBytes)
    {
      DriverStorage.ReadString(out m_Name, ref curPos, ref tagDataBytes);
      m_DataType = BitConverter.ToUInt16(tagDataBytes, curPos);
      curPos += Marshal.SizeOf(m_DataType);
      m_Dim = BitConverter.ToUInt16(tagDataBytes, curPos);
      curPos += Marshal.SizeOf(m_Dim);
    }

    /// <summary>
    /// Writes the same three fields in Load's order; the BitConverter parts are copied with CopyTo,
    /// which throws if the buffer lacks room at curPos.
    /// </summary>
    public void Save(ref int curPos, ref byte[] tagDataBytes)
    {
      DriverStorage.WriteString(m_Name, ref curPos, ref tagDataBytes);
      byte[] bytes = BitConverter.GetBytes(m_DataType);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;

      bytes = BitConverter.GetBytes(m_Dim);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;
    }
  }

  // ETIP Data Type in .dat
  public class DataTypeEntry
  {
    private ushort m_LeafCount = 0;
    private ushort m_usConvertTblIndex = 0;
    private ushort m_usAttribute = 0;
    /// <summary>
    /// Runtime flag only; neither Load nor Save reads or writes it.
    /// </summary>
    private bool m_IsInUse = false;
    private string m_Name = "";
    /// <summary>
    /// Holds SubEntry objects; the foreach casts in GetSubItem, SizeOf and Save expect nothing else
    /// in it.
    /// </summary>
    ArrayList m_SubItemsArray = new ArrayList();
    /// <summary>
    /// Used only when bit 0 of the attribute is set; the record then stores this value in the slot
    /// that otherwise holds the member count.
    /// </summary>
    private ushort m_CustomStringSize = 0;

    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }
    public ushort LeafCount
    {
      get
      {
        return m_LeafCount;
      }
      set
      {
        m_LeafCount = value;
      }
    }

    public ushort ConvertTblIndex
    {
      get
      {
        return m_usConvertTblIndex;
      }
      set
      {
        m_usConvertTblIndex = value;
      }
    }
    public bool IsInUse
    {
      get
      {
        return m_IsInUse;
      }
      set
      {
        m_IsInUse = value;
      }
    }

    public ArrayList SubItems
    {
      get
      {
        return m_SubItemsArray;
      }
      set
      {
        m_SubItemsArray = value;
      }
    }

    public ushort CustomStringSize
    {
      get
      {
        return m_CustomStringSize;
      }
      set
      {
        m_CustomStringSize = value;
      }
    }

    public ushort Attribute
    {
      get
      {
        return m_usAttribute;
      }
      set
      {
        m_usAttribute = value;
      }
    }

    /// <summary>
    /// Returns through dataTypeIndex the type code of the first member whose name matches exactly
    /// (case-sensitive). When no member matches it leaves dataTypeIndex untouched and returns
    /// false.
    /// </summary>
    public bool GetSubItem(string name, ref ushort dataTypeIndex)
    {
      foreach(SubEntry entry in m_SubItemsArray)
      {
        if(entry.Name == name)
        {
          dataTypeIndex = entry.DataType;
          return true;
        }
      }

      return false;
    }
    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// The fixed part is the encoded name plus four ushorts (leaf count, count or string size,
    /// conversion index, attribute), 8 bytes in all, and each member's own SizeOf is added on top.
    /// </summary>
    public uint SizeOf()
    {
      // Add lengths for each subItem
      uint retSize = (uint)(DriverStorage.GetStringWriteLength(Name.Length) +
        Marshal.SizeOf(m_LeafCount) + Marshal.SizeOf((ushort)SubItems.Count)
        + Marshal.SizeOf(m_usConvertTblIndex) + Marshal.SizeOf(m_usAttribute));

      foreach(SubEntry entry in m_SubItemsArray)
      {
        retSize += entry.SizeOf();
      }

      return retSize;
    }

    /// <summary>
    /// Reads the name, leaf count, count field, conversion index and attribute, then as many
    /// SubEntry records as the count field gives.
    /// </summary>
    public void Load(ref int curPos, byte[] dataBytes)
    {
      DriverStorage.ReadString(out m_Name, ref curPos, ref dataBytes);
      m_LeafCount = BitConverter.ToUInt16(dataBytes, curPos);
      curPos += Marshal.SizeOf(m_LeafCount);
      ushort subItemCount = BitConverter.ToUInt16(dataBytes, curPos);
      curPos += Marshal.SizeOf(subItemCount);

      m_usConvertTblIndex = BitConverter.ToUInt16(dataBytes, curPos);
      curPos += Marshal.SizeOf(m_usConvertTblIndex);
      m_usAttribute = BitConverter.ToUInt16(dataBytes, curPos);
      curPos += Marshal.SizeOf(m_usAttribute);

      // Bit 0 of the attribute turns the count field into a custom string size, so no member
      // records follow. A record read with count 12 and attribute 1 yields CustomStringSize 12 and
      // an empty SubItems.
      if( (m_usAttribute & 1 ) != 0)
      {
        m_CustomStringSize = subItemCount;
        subItemCount = 0;
      }

      // Clearing first makes a reload replace the members instead of appending to them.
      SubItems.Clear();
      for(int i=0; i<subItemCount; ++i)
      {
        SubEntry newSubEntry = new SubEntry();
        newSubEntry.Load(ref curPos, dataBytes);
        SubItems.Add(newSubEntry);
      }
    }

    /// <summary>
    /// Mirrors Load field by field. Keep SubItems empty while attribute bit 0 is set, because Load
    /// reads no members then and any written here would not be read back.
    /// </summary>
    public void Save(ref int curPos, ref byte[] tagDataBytes)
    {
      DriverStorage.WriteString(m_Name, ref curPos, ref tagDataBytes);
      byte[] bytes = BitConverter.GetBytes(m_LeafCount);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;

      if( (m_usAttribute & 1 ) != 0)
      {
        bytes = BitConverter.GetBytes(m_CustomStringSize);
      }
      else
      {
        bytes = BitConverter.GetBytes((ushort)SubItems.Count);
      }
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;

      bytes = BitConverter.GetBytes(m_usConvertTblIndex);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;

      bytes = BitConverter.GetBytes(m_usAttribute);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;

      foreach(SubEntry entry in SubItems)
      {
        entry.Save(ref curPos, ref tagDataBytes);
      }
    }
  }

  /// <summary>
  /// Header values and raw body lines of one DATATYPE section from a VDAT_DEFINE block. The values
  /// are fixed at construction, and only SubEntries grows, holding one trimmed text line per entry.
  /// </summary>
  public class VarDataType
  {
    private int m_iSizeOffset;
    private bool m_bIsRackOpt;
    private bool m_bIsByte;
    private bool m_bIsRIO;
    private string m_strName;
    private ArrayList m_subEntries;

    public VarDataType(string name, int sizeOffset, bool rackOpt, bool byteOpt, bool rioOpt)
    {
      m_strName = name;
      m_iSizeOffset = sizeOffset;
      m_bIsRackOpt = rackOpt;
      m_bIsByte = byteOpt;
      m_bIsRIO  = rioOpt;
      m_subEntries = new ArrayList();
    }

    /// <summary>
    /// Offset parsed from the third token of the DATATYPE header.
    /// </summary>
    public int iSizeOffset
    {
      get
      {
        return m_iSizeOffset;
      }
    }
    public bool IsRackOpt
    {
      get
      {
        return m_bIsRackOpt;
      }
    }
    public bool IsRIOOpt
    {
      get
      {
        return m_bIsRIO;
      }
    }
    public bool IsByteOpt
    {
      get
      {
        return m_bIsByte;
      }
    }

    public ArrayList SubEntries
    {
      get
      {
        return m_subEntries;
      }
    }
  }

  /// <summary>
  /// Plain field holder. The constructor zeroes the numbers and leaves memberList and name null, so
  /// memberList must be assigned before use.
  /// </summary>
  public class PredefinedDataType
  {
    public ushort versionMin;
    public ushort versionMax;
    public uint attribute;
    public ushort familytype;
    public uint conversionIndex;
    public ArrayList memberList;
    public string name;
    
    public PredefinedDataType()
    {
      versionMin = 0;
      versionMax = 0;
      attribute = 0;
      familytype = 0;
      conversionIndex = 0;
      memberList = null;
      name = null;
    }
  }

  /// <summary>
  /// Pair of prefix strings; the parameterless constructor leaves both null.
  /// </summary>
  public class RackInfo
  {
    private string m_strConfigPrefix;
    private string m_strIOPrefix;

    public RackInfo()
    {
      m_strConfigPrefix = null;
      m_strIOPrefix = null;
    }

    public RackInfo(string configPre, string ioPre)
    {
      m_strConfigPrefix = configPre;
      m_strIOPrefix = ioPre;
    }

    public string ConfigPrefix
    {
      get
      {
        return m_strConfigPrefix;
      }
      set
      {
        m_strConfigPrefix = value;
      }
    }

    public string IOPrefix
    {
      get
      {
        return m_strIOPrefix;
      }
      set
      {
        m_strIOPrefix = value;
      }
    }
  }

  /// <summary>
  /// Filled by passing a text stream to the reader methods in order. Each Have flag turns on when
  /// its section or METHOD kind is met, and no reader turns one off again; only the HaveRack and
  /// HaveRevision setters can clear them.
  /// </summary>
  public class Module
  {
    #region Private Data
    /// <summary>
    /// Condition key for METHOD blocks that name no condition, and the fallback that GetTags uses
    /// when bTryAll is set.
    /// </summary>
    private const string ALWAYS = "ALWAYS";

    /// <summary>
    /// Trimmed lines of the DT_DEFINE block, kept as text in file order.
    /// </summary>
    private ArrayList m_DataTypes;
    /// <summary>
    /// VarDataType objects keyed by section name; a repeated name replaces the earlier entry.
    /// </summary>
    private Hashtable m_DataTypesVar;
    /// <summary>
    /// Lists of tag lines keyed by condition string, filled by ReadConn.
    /// </summary>
    private Hashtable m_TagConditions;
    private Hashtable m_RackInfos;
    /// <summary>
    /// Follows the most recent METHOD header: COMM sets it, the CONN family and CONM clear it, and
    /// EXP leaves it alone.
    /// </summary>
    private bool m_bIgnoreCONN;
    private bool m_bHaveCONM;
    private bool m_bHaveVDT;
    private bool m_bHaveRack;
    private bool m_bHaveDNet;
    private bool m_bHaveGeneric;
    private bool m_bHaveRevision;
    private bool m_bHaveRIO;
    private bool m_bHaveExProp;
    #endregion Private Data

    public Module()
    {
      m_DataTypes = new ArrayList();
      m_DataTypesVar = new Hashtable();
      m_TagConditions = new Hashtable();
      m_RackInfos = new Hashtable();
      m_bIgnoreCONN = false;
      m_bHaveCONM = false;
      m_bHaveVDT = false;
      m_bHaveRack = false;
      m_bHaveDNet = false;
      m_bHaveGeneric = false;
      m_bHaveRevision = false;
      m_bHaveRIO = false;
      m_bHaveExProp = false;

    }
    public bool IgnoreCONN
    {
      get
      {
        return m_bIgnoreCONN;
      }
    }

    public bool HaveCONM
    {
      get
      {
        return m_bHaveCONM;
      }
    }

    public bool HaveVDT
    {
      get
      {
        return m_bHaveVDT;
      }
    }

    public bool HaveRack
    {
      get
      {
        return m_bHaveRack;
      }
      set
      {
        m_bHaveRack = value;
      }
    }

    public bool HaveDNet
    {
      get
      {
        return m_bHaveDNet;
      }
    }

    public bool HaveGeneric
    {
      get
      {
        return m_bHaveGeneric;
      }
    }

    public bool HaveRIO
    {
      get
      {
        return m_bHaveRIO;
      }
    }
    public bool HaveExProp
    {
      get
      {
        return m_bHaveExProp;
      }
    }

    public bool HaveRevision
    {
      get
      {
        return m_bHaveRevision;
      }
      set
      {
        m_bHaveRevision = value;
      }
    }

    public ArrayList DataTypes
    {
      get
      {
        return m_DataTypes;
      }
    }

    public Hashtable DataTypesVar
    {
      get
      {
        return m_DataTypesVar;
      }
    }

    public Hashtable RackInfos
    {
      get
      {
        return m_RackInfos;
      }
    }
    /// <summary>
    /// Splits the header on single spaces and needs at least four tokens: keyword, kind, offset and
    /// name. For "DATATYPE RACK 4 Slot" it builds a rack type with offset 4, collects body lines
    /// until END_DATATYPE, then stores the type under "Slot".
    /// </summary>
    private bool ReadVDTSection(StreamReader sr, string headerStr)
    {
       string curLine;

       string[] headerSplitStr = headerStr.Split(' ');
       if( headerSplitStr.Length < 4)
       {
         return false;
       }

    
       bool bRack = headerSplitStr[1] == "RACK"? true:false;
       bool bByte = headerSplitStr[1] == "BYTE" ? true : false;
       bool bRIO = headerSplitStr[1] == "RIO" ? true : false;

       // The Have flags are set before the body is read, so they stay on even if the section fails
       // later.
       if(bRack)
       {
         m_bHaveRack = true;
       }

       if(bRIO)
       {
         m_bHaveRIO = true;
       }

       // int.Parse throws on a non-numeric offset instead of returning false.
       int offset = int.Parse(headerSplitStr[2]);

       VarDataType dt = new VarDataType(headerSplitStr[3], offset, bRack, bByte, bRIO);

       while( (curLine = sr.ReadLine()) != null)
       {
         curLine = curLine.Trim();

         if(curLine.IndexOf("END_DATATYPE") != -1)
         {
            m_DataTypesVar[headerSplitStr[3]] = dt;
            return true;
         }
         dt.SubEntries.Add(curLine);
       }

       // The stream ended before END_DATATYPE, so the type is not stored.
       return false;
    }

    /// <summary>
    /// Reads DATATYPE sections back to back until END_VDAT_DEFINE. Any other line, including a
    /// blank one, or a failed section ends the whole read with false.
    /// </summary>
    private bool ReadVDATDefine(StreamReader sr)
    {
      string curLine;

       while( (curLine = sr.ReadLine()) != null)
       {
         curLine = curLine.Trim();
         if(curLine.IndexOf("END_VDAT_DEFINE") != -1)
         {
           return true;
         }

         if(curLine.IndexOf("DATATYPE") != -1)
         {
           if(!ReadVDTSection(sr, curLine))
           {
             return false;
           }
         }
         else
         {
           return false;
         }
       }

       return false;
    }


    /// <summary>
    /// Entry point for the definition text. The first line must hold DT_DEFINE, or VDAT_DEFINE
    /// followed by a complete VDAT block and then a DT_DEFINE line. Every later line up to
    /// END_DT_DEFINE is trimmed and kept in DataTypes.
    /// </summary>
    public bool ReadDTDefine(StreamReader sr)
    {
      string curLine = sr.ReadLine();

      if(curLine == null)
      {
        return false;
      }

      if(curLine.IndexOf("DT_DEFINE") == -1)
      {
        if(curLine.IndexOf("VDAT_DEFINE") != -1)
        {
          if(!ReadVDATDefine(sr))
          {
              return false;
          }

          curLine = sr.ReadLine();
          if(curLine == null || curLine.IndexOf("DT_DEFINE") == -1)
          {
            return false;
          }
        }
        else
        {
          return false;
        }

      }

      while( (curLine = sr.ReadLine()) != null)
      {
        curLine = curLine.Trim();
        // Checked before adding, so the end marker itself is not stored.
        if(curLine.IndexOf("END_DT_DEFINE") != -1)
        {
          return true;
        }

        m_DataTypes.Add(curLine);
      }
      // Reached only when the stream ends without END_DT_DEFINE.
      MessageBox.Show(curLine);
      return false;
    }

    /// <summary>
    /// Takes a METHOD header line that the caller has already read. It then reads the block body
    /// from sr up to END_METHOD and stores the body lines under the condition named in the header.
    /// </summary>
    public bool ReadConn(StreamReader sr, string curLine)
    {
      if(curLine == null)
      {
        return false;
      }

      curLine = curLine.Trim();

      string[] strs = curLine.Split(' ');

      if(strs[0] != "METHOD" || strs.Length < 2)
      {
        return false;
      }

      string strCond;

      // There are two types of conditions: 
      // 1. METHOD COMM - this is to not use CONN before reading the directory
      // 2. METHOD CONN ALWAYS, METHOD CONN LO
      //     METHOD CONN DNET AB
      if(strs[1] == "CONN" || strs[1] == "DNET" || strs[1] == "GENERIC" || 
        strs[1] == "RACK" || strs[1] == "RIO")
      {
        if(strs[1] == "DNET")
        {
          m_bHaveVDT = true;
          m_bHaveDNet = true;
        }
        else if(strs[1] == "GENERIC")
        {
          m_bHaveVDT = true;
          m_bHaveGeneric = true;
        }
        else if(strs[1] == "RACK")
        {
          m_bHaveVDT = true;
          m_bHaveRack = true;
        }
        else if(strs[1] == "RIO")
        {
          m_bHaveVDT = true;
          m_bHaveRIO = true;
        }

        m_bIgnoreCONN = false;
        // A header with no condition, such as "METHOD DNET", files its block under ALWAYS.
        if(strs.Length == 2)          
        {
          strCond = ALWAYS;
        }
        else
        {
          strCond = strs[2];
        }
      }
      else if(strs[1] == "COMM")
      {
        m_bIgnoreCONN = true;
        // COMM needs exactly one condition token. The flag above is set before this check, so it
        // stays set even when the header is rejected.
        if(strs.Length != 3)
        {
          return false;
        }
        strCond = strs[2];
      }
      else if(strs[1] == "CONM")
      {
        m_bHaveCONM = true;
        m_bIgnoreCONN = false;
        if(strs.Length != 4)
        {
          return false;
        }
        // CONM takes two condition tokens joined by one space, so "METHOD CONM A B" is stored
        // under "A B".
        strCond = strs[2] + " " + strs[3];
      }
      else if(strs[1] == "EXP")
      {
        m_bHaveExProp = true;
        if(strs.Length != 3)
        {
          return false;
        }
        strCond = strs[2];
      }
      else
      {
        return false;
      }

      ArrayList curTagsArrays = new ArrayList();

      while( (curLine = sr.ReadLine()) != null)
      {
        curLine = curLine.Trim();
        if(curLine.IndexOf("END_METHOD") != -1)
        {
          // A condition starting with LO is also stored under the ListenOnly spelling, and the
          // reverse, so both keys share one list. Hashtable.Add throws when a key is already
          // present, so each condition may appear in only one METHOD block.
          if(strCond.StartsWith("LO"))
          {
            m_TagConditions.Add(strCond, curTagsArrays);
            m_TagConditions.Add(strCond.Replace("LO", "ListenOnly"), curTagsArrays);
          }
          else if(strCond.StartsWith("ListenOnly"))
          {
            m_TagConditions.Add(strCond, curTagsArrays);
            m_TagConditions.Add(strCond.Replace("ListenOnly", "LO"), curTagsArrays);
          }
          else
          {
            m_TagConditions.Add(strCond, curTagsArrays);
          }
          return true;
        }

        curTagsArrays.Add(curLine);
      }

      MessageBox.Show(curLine);
      return false;
    }

    /// <summary>
    /// An exact match on strConn wins; otherwise, with bTryAll set, the ALWAYS list is returned;
    /// otherwise the result is null with bFound false. The stored list instance itself is returned,
    /// so changes to it show up in later lookups.
    /// </summary>
    public ArrayList GetTags(string strConn, bool bTryAll, out bool bFound)
    {
      bFound = false;

      if(strConn != null)
      {
        if(m_TagConditions.ContainsKey(strConn))
        {
          bFound = true;
          return (ArrayList)m_TagConditions[strConn];
        }
      }

      if(bTryAll == true && m_TagConditions.ContainsKey(ALWAYS))
      {
        bFound = true;
        return (ArrayList)m_TagConditions[ALWAYS];
      }

      return null;
    }
  }
}
