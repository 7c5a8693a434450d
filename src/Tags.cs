/*
 * Represents one tag record: it parses type text and legacy bracketed names into the ArrayType
 * held in ArrayData, and reads and writes the record in a byte buffer. Load reads the name, the
 * array data, the type code and a packed flags word, then strips any legacy indices from the name.
 * Save therefore writes the bare name, with the dimensions kept in ArrayData.
 */
using System;
using System.Runtime.InteropServices;

namespace BradeVel.Drivers.ROC_ETIP
{
  public class TagEntry
  {
    private ushort m_DataType = 2;
    private ushort m_ScopeIndex = 0;
    private string m_Name = "";
    private ArrayType m_ArrayData = new ArrayType();
    private bool m_IsAlias = false;
    private bool m_IsInUse = false;
    private bool m_IsDisabled = false;

    public ushort DataType
    {
      get
      {
        return  m_DataType;
      }
      set
      {
        m_DataType = value;
      }
    }

    public ushort ScopeIndex
    {
      get
      {
        return m_ScopeIndex;
      }
      set
      {
        m_ScopeIndex = value;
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
        // Name stays bare after parsing, and ArrayData supplies the bracket text.
        return m_Name + m_ArrayData.InfoString;
      }
    }

    public  ArrayType ArrayData
    {
      get
      {
        return  m_ArrayData;
      }
      set
      {
        m_ArrayData = value;
      }
    }

    public bool IsAlias
    {
      get
      {
        return m_IsAlias;
      }
      set
      {
        m_IsAlias = value;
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
    public bool IsDisabled
    {
      get
      {
        return m_IsDisabled;
      }
      set
      {
        m_IsDisabled = value;
      }
    }

    public override string ToString()
    {
      return NameWithArray;
    }

    // Parse the new format of
    // NAME
    // or NAME[1]
    // or NAME[1,2]
    // or NAME[1,2,3]
    public bool ParseDataTypeArray(string strData, out string dataType)
    {
      // "DINT[2,3]" gives dataType "DINT", Dim0 2 and Dim1 3; these numbers are sizes and are
      // stored as written. uint.Parse throws on bad numbers, and a false return can leave earlier
      // dimensions already set.
      int index = strData.IndexOf('[');

      if(index == -1)
      {
        // This path sets NumOfDim directly, while the bracket paths set only the Dim values.
        ArrayData.NumOfDim = 0;
        dataType = strData;
        return true;
      }

      dataType = strData.Substring(0, index);
      string strDim = strData.Substring(index+1);

      index = strDim.IndexOf(',');
      if(index == -1)
      {
        index = strDim.IndexOf(']');
        if(index == -1)
        {
          return false;
        }
        ArrayData.Dim0 = uint.Parse(strDim.Substring(0, index));
      }
      else
      {
        ArrayData.Dim0 = uint.Parse(strDim.Substring(0, index));
        strDim = strDim.Substring(index + 1);
        index = strDim.IndexOf(',');
        if(index == -1)
        {
          index = strDim.IndexOf(']');
          if(index == -1)
          {
            return false;
          }
          ArrayData.Dim1 = uint.Parse(strDim.Substring(0, index));
        }
        else
        {
          // String should end with ]
          ArrayData.Dim1 = uint.Parse(strDim.Substring(0, index));
          strDim = strDim.Substring(index + 1);
          index = strDim.IndexOf(']');
          if(index == -1)
          {
            return false;
          }
          ArrayData.Dim2 = uint.Parse(strDim.Substring(0, index));
        }
      }

      return true;
    }

    /// <summary>
    /// Strips the index brackets from Name and turns them into sizes. "Motor[2][3]" becomes Name
    /// "Motor" with Dim0 3 and Dim1 4, since each value is taken as a highest index and 1 is added
    /// to get a count.
    /// </summary>
    public bool ParseLegacyName()
    {
      int index = m_Name.IndexOf('[');

      // This is old format (e.g. NAME[2][2][3])
      if(index == -1)
      {
        return true;
      }

      // Name is cut back before the index text is checked, so a false return still leaves Name
      // without its brackets.
      string strName = m_Name;
      m_Name = m_Name.Substring(0, index);
      strName = strName.Substring(index + 1);
      index = strName.IndexOf('[');

      // This is one dimension array [x]
      if(index == -1)
      {
        index = strName.IndexOf(']');
        if(index == -1)
        {
          return false;
        }
        ArrayData.Dim0 = uint.Parse(strName.Substring(0, index)) + 1;
        // We are done because x is 0, 1, ...
      }
      else
      {
        // This is string should be [x][y]...
        ArrayData.Dim0 = uint.Parse(strName.Substring(0, index)) + 1;
        strName = strName.Substring(index + 1);
        index = strName.IndexOf('[');

        // We have [x][y], we are done here
        if(index == -1)
        { // End of string should be ]
          index = strName.IndexOf(']');
          if(index == -1)
          {
            return false;
          }
          ArrayData.Dim1 = uint.Parse(strName.Substring(0, index)) + 1;
        }
        else
        {
          ArrayData.Dim1 = uint.Parse(strName.Substring(0, index)) + 1;
          // String should be [x] now
          strName = strName.Substring(index + 1);
          index = strName.IndexOf(']');
          if(index == -1)
          {
            return false;
          }
          ArrayData.Dim2 = uint.Parse(strName.Substring(0, index)) + 1;
        }
      }

      return true;
    }

    public uint SizeOf()
    {
      // Two bytes for the type, the encoded name, ArrayData's own size, and two bytes for the
      // packed scope and flags word.
      return (uint)(Marshal.SizeOf(m_DataType) + DriverStorage.GetStringWriteLength(Name.Length)
        + ArrayData.SizeOf() + Marshal.SizeOf(m_ScopeIndex));
    }

    /// <summary>
    /// Load and Save must keep this field order; curPos ends just past the record.
    /// </summary>
    public void Load(ref int curPos, byte[] tagDataBytes)
    {
      DriverStorage.ReadString(out m_Name, ref curPos, ref tagDataBytes);
      ArrayData.Load(ref curPos, tagDataBytes);
      m_DataType = BitConverter.ToUInt16(tagDataBytes, curPos);
      curPos += Marshal.SizeOf(m_DataType);
      ushort tmp = BitConverter.ToUInt16(tagDataBytes, curPos);
      curPos += Marshal.SizeOf(tmp);
      // The last word packs bit 15 as alias, bit 14 as disabled and the low 14 bits as scope
      // index, so 0xC005 reads as alias, disabled, scope 5.
      m_IsDisabled = (tmp & 0x4000) > 0;
      m_IsAlias = (tmp & 0x8000) > 0;
      m_ScopeIndex = (ushort)(tmp & 0x3FFF);
      // Parse the name
      ParseLegacyName();
    }

    public void Save(ref int curPos, ref byte[] tagDataBytes)
    {
      // Writes Name as currently held, which after Load no longer carries legacy brackets.
      DriverStorage.WriteString(Name, ref curPos, ref tagDataBytes);
      ArrayData.Save(ref curPos, ref tagDataBytes);

      byte[] bytes = BitConverter.GetBytes(m_DataType);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;

      // ScopeIndex must stay below 0x4000 (16384), or its high bits would merge into the disabled
      // and alias flags packed here.
      ushort tmp = m_ScopeIndex;

      if(m_IsDisabled)
      {
        tmp |= 0x4000;
      }

      if(m_IsAlias)
      {
        tmp |= 0x8000;
      }

      bytes = BitConverter.GetBytes(tmp);
      bytes.CopyTo(tagDataBytes, curPos);
      curPos += bytes.Length;      
    }
  }


}
