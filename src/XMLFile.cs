using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace BradeVel.Drivers.ROC_ETIP
{
  /// <summary>
  /// Holds product limits read from ROC_ETIP.xml beside the assembly; each value that is absent,
  /// unreadable or out of range keeps its default.
  /// </summary>
  public class XMLFile
  {
    #region Class Constants
    // Product specific numeric limits.

    // Maximum number of tag entries supported by this product.
    private const UInt32 TAG_COUNT_DEFAULT = 65535;
    private const UInt32 TAG_COUNT_MIN = 1;
    private const UInt32 TAG_COUNT_MAX = 65535;

    // PLC code versions supported - min and max.
    private const UInt32 PLC_VERSION_MIN = 13;
    private const UInt32 PLC_VERSION_MAX = 37;

    private const UInt32 DEF_PLC_VERSION = 37;

    private const string XML_FILE_NAME = "ROC_ETIP.xml";

    #endregion

    #region Class Members
    // Product specific parameters that depend on the xml file.

    private UInt32 m_MaxTagCount;
    private UInt32 m_ulMaxEXTFileSize;
    private UInt32 m_ulDefPLCVersion;

    #endregion

    public XMLFile()
    {
      // Set defaults.
      // Initialize the tag limit, extended ascii file size limit, and
      // default PLC code version to default values.
      m_MaxTagCount = TAG_COUNT_DEFAULT;

      // Held in bytes while the settings give kilobytes; a setting of 8 gives 8192.
      m_ulMaxEXTFileSize = EXTFile.EXT_FILE_SIZE_DEFAULT * 1024;

      m_ulDefPLCVersion = DEF_PLC_VERSION;

      // Runs after the defaults are set so that valid file values replace them.
      GetEtherNetIPNativeSettings();
    }

    //  Get the configuration from the xml file.
    private void GetEtherNetIPNativeSettings()
    {
      // Define the path for the XML file.
      Assembly assem = Assembly.GetAssembly(this.GetType());
      // Uses the assembly's folder, not the working directory.
      string fileName = System.IO.Path.GetDirectoryName(assem.Location) + System.IO.Path.DirectorySeparatorChar;
      fileName += XML_FILE_NAME;

      if (File.Exists(fileName))
      {
        // The xml file exists.
        FileStream fs;
        XmlSerializer serializer = new XmlSerializer(typeof(CEtherNetIPNativeSettings));

        fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

        CEtherNetIPNativeSettings settings;
        try
        {
          XmlReaderSettings readerSettings = new XmlReaderSettings();
          // With DTDs prohibited and no resolver, the reader fetches no external entities; a file
          // with a DTD fails and keeps the defaults.
          readerSettings.DtdProcessing = DtdProcessing.Prohibit;
          readerSettings.XmlResolver = null;
          XmlReader reader = XmlReader.Create(fs, readerSettings);

          // Call the Deserialize method and cast to the object type.
          settings = (CEtherNetIPNativeSettings)serializer.Deserialize(reader);
        }
        catch
        {
          // Deserialization failed. Don't do anything here to keep the defaults.
          fs.Close();
          // Any read or parse failure keeps all three defaults.
          return;
        }
        fs.Close();

        // An absent element reads as 0, below the minimum, so the default stays.
        if (settings.MaxTagCount >= TAG_COUNT_MIN &&
            settings.MaxTagCount <= TAG_COUNT_MAX)
        {
          m_MaxTagCount = settings.MaxTagCount;
        }

        if (settings.MaxEXTFileSize >= EXTFile.EXT_FILE_SIZE_MIN &&
            settings.MaxEXTFileSize <= EXTFile.EXT_FILE_SIZE_MAX)
        {
          m_ulMaxEXTFileSize = settings.MaxEXTFileSize * 1024;
        }

        if (settings.DefPLCVersion >= PLC_VERSION_MIN &&
            settings.DefPLCVersion <= PLC_VERSION_MAX)
        {
          m_ulDefPLCVersion = settings.DefPLCVersion;
        }
      }
    }

    public UInt32 MaxTagCount
    {
      get { return m_MaxTagCount; }
    }

    public UInt32 MaxEXTFileSize
    {
      get { return m_ulMaxEXTFileSize; }
    }

    public UInt32 DefaultPLCVersion
    {
      get { return m_ulDefPLCVersion; }
    }

    #region Serialized XML structures

    [XmlRootAttribute("EtherNetIPNativeSettings")]
    public class CEtherNetIPNativeSettings
    {
      [XmlElement("MaxTagCount")]
      public UInt32 MaxTagCount;

      [XmlElement("MaxEXTFileSize")]
      public UInt32 MaxEXTFileSize;

      /// <summary>
      /// The element name differs from the field name; the file must use DefaultPLCVersion.
      /// </summary>
      [XmlElement("DefaultPLCVersion")]
      public UInt32 DefPLCVersion;
    }
    #endregion
  }
}
