/*
 * Describes a scope record, a type code plus a list of name strings, and reports its serialized
 * size.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace BradeVel.Drivers.ROC_ETIP
{
  public class Scope
  {
    private ushort m_Type = 0;
    private ArrayList m_Names = null;

    public ushort Type
    {
      get
      {
        return  m_Type;
      }
      set
      {
        m_Type = value;
      }
    }

    public ArrayList Names
    {
      get
      {
        return m_Names;
      }
    }

    public Scope()
    {
      m_Type = 0;
      m_Names = new ArrayList();
    }

    /// <summary>
    /// Two bytes for the type and two for the name count, plus each name's encoded length. For
    /// example, two three-character names add two GetStringWriteLength(3) terms to the 4 fixed
    /// bytes.
    /// </summary>
    public uint SizeOf()
    {
      uint sizeOfScope = (uint)(Marshal.SizeOf(m_Type) + Marshal.SizeOf((ushort)m_Names.Count));

      for(int i=0; i<m_Names.Count; ++i)
      {
        sizeOfScope += (uint)DriverStorage.GetStringWriteLength((m_Names[i] as string).Length);
      }

      return sizeOfScope;
    }
  }
}
