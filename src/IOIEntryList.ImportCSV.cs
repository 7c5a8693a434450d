/*
 * Imports a separator-delimited tag file into m_DriverStorage and reports the outcome to the user.
 * ImportCSV loads the file into a DataTable and reads a version from remark or header rows, then
 * takes one of two paths. With bFromRSLogix set, it finds columns by header names and imports TAG
 * rows through ImportTag and ALIAS rows through ImportAliasList. Otherwise it groups ENTRY rows
 * into data type lists for ImportDataType, retries failed types once, then imports TAG and ALIAS
 * rows. Both paths fill shared failure and replacement ArrayLists whose flat layouts
 * AnalyzeImportResult and LogFailedData rely on.
 */
namespace BradeVel.Drivers.ROC_ETIP
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Windows.Forms;
  using System.IO;
  using System.Text;
  using System.Resources;


  public partial class IOIEntryList : System.Windows.Forms.Form
  {
    #region Methods
    /// <summary>
    /// Builds a summary from the import counts and lists and shows it. The list layouts decide the
    /// counts: tagFailedList and aliasFailedList hold three items per entry, moduleFailedList and
    /// tagReplacedList hold two, and dataTypeFailedList, invalidDTList and dataTypeReplacedList
    /// hold one. A log is offered when anything failed, when anything was replaced, or when
    /// lastScopeImported is set.
    /// </summary>
    private void AnalyzeImportResult(ArrayList dataTypeFailedList, ArrayList tagFailedList, ArrayList aliasFailedList,
      ArrayList moduleFailedList, ArrayList dataTypeReplacedList, ArrayList tagReplacedList, ArrayList invalidDTList,
      int dataTypeAddCount, int tagCount, int aliasCount, int moduleCount, string strFile, bool bFromCSV,
      string lastScopeImported)
    {
      string strMsg = "";
      bool saveLog = false;

      if (lastScopeImported != null)
      {
        saveLog = true; //success, but need to save log, due to scopes not being imported
      }

      // Each section is added only when it has something to report, and a zero count adds no line.
      // When every count is zero, this section adds nothing, so strMsg can stay empty.
      if (dataTypeAddCount != 0 || tagCount != 0 || aliasCount != 0 || moduleCount != 0)
      {
        strMsg += m_RM.GetString("TAG_DATA_IMPORT_SUCCSES");
        if (dataTypeAddCount != 0)
        {
          strMsg += "\r\n\t" + dataTypeAddCount.ToString() + m_RM.GetString("TAG_DATA_STRUCTURE");
        }
        if (tagCount != 0)
        {
          strMsg += "\r\n\t" + tagCount.ToString() + m_RM.GetString("TAG_DATA_TAGS");
        }
        if (aliasCount != 0)
        {
          strMsg += "\r\n\t" + aliasCount.ToString() + m_RM.GetString("TAG_DATA_ALIASES");
        }
        if (moduleCount != 0)
        {
          strMsg += "\r\n\t" + moduleCount.ToString() + m_RM.GetString("TAG_DATA_MODULES");
        }
        strMsg += "\r\n\r\n";
      }
      if (dataTypeFailedList.Count != 0 || tagFailedList.Count != 0 || aliasFailedList.Count != 0
        || invalidDTList.Count != 0 || moduleFailedList.Count != 0)
      {
        strMsg += m_RM.GetString("TAG_DATA_IMPORT_FAILURE");
        saveLog = true;

        if (dataTypeFailedList.Count != 0 || invalidDTList.Count != 0)
        {
          // Data types that could not be added and those reported as invalid are shown as one
          // number, e.g. 2 failed plus 1 invalid prints 3.
          int dataTypeFailedCount = dataTypeFailedList.Count + invalidDTList.Count;
          strMsg += "\r\n\t" + dataTypeFailedCount.ToString() + m_RM.GetString("TAG_DATA_STRUCTURE");
        }
        if (tagFailedList.Count != 0)
        {
          // tagFailedList stores a name, a second text and a scope index for each tag, so 9 items
          // mean 3 failed tags; aliasFailedList below uses the same triple layout.
          strMsg += "\r\n\t" + (tagFailedList.Count / 3).ToString() + m_RM.GetString("TAG_DATA_TAGS");
        }
        if (aliasFailedList.Count != 0)
        {
          strMsg += "\r\n\t" + (aliasFailedList.Count / 3).ToString() + m_RM.GetString("TAG_DATA_ALIASES");
        }
        if (moduleFailedList.Count != 0)
        {
          // Modules are stored as two items each, so the item count is halved.
          strMsg += "\r\n\t" + (moduleFailedList.Count / 2).ToString() + m_RM.GetString("TAG_DATA_MODULES");
        }
        strMsg += "\r\n\r\n";
      }
      if (tagReplacedList.Count != 0 || dataTypeReplacedList.Count != 0)
      {
        strMsg += m_RM.GetString("TAG_DATA_IMPORT_CHANGED");
        saveLog = true;
        if (dataTypeReplacedList.Count != 0)
        {
          strMsg += "\r\n\t" + dataTypeReplacedList.Count.ToString() + m_RM.GetString("TAG_DATA_STRUCTURE");
        }
        if (tagReplacedList.Count != 0)
        {
          // tagReplacedList pairs each name with its scope index, hence the halving; this one line
          // covers both tags and aliases.
          strMsg += "\r\n\t" + (tagReplacedList.Count / 2).ToString() + m_RM.GetString("TAG_DATA_TAG_ALIASS");
        }
        strMsg += "\r\n\r\n";
      }
      // strMsg stays empty only when every count is zero and every list is empty. Then only the
      // no-import notice appears and no log is offered, even if lastScopeImported is set.
      if (strMsg == "")
      {
        MessageBox.Show(m_RM.GetString("TAG_DATA_NO_IMPORT"), m_RM.GetString("TAG_DATA_IMPORT_TITLE"),
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      // Appended whenever neither a tag nor an alias went in, even if data types were added.
      if ((tagCount == 0) && (aliasCount == 0))
      {
        strMsg += m_RM.GetString("TAG_DATA_NO_TAG_IMPORT");
        strMsg += "\r\n\r\n";
      }
      // With saveLog set, a Yes/No question is appended to the summary and only Yes leads to
      // LogFailedData; otherwise the summary is shown as plain information with an OK button.
      if (saveLog == true)
      {
        if (MessageBox.Show(strMsg + m_RM.GetString("TAG_DATA_ASK_LOG"), m_RM.GetString("TAG_DATA_IMPORT_TITLE"),
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
          LogFailedData(strMsg, dataTypeFailedList, tagFailedList, aliasFailedList, moduleFailedList,
            dataTypeReplacedList, tagReplacedList, invalidDTList, strFile, bFromCSV, lastScopeImported);
        }
      }
      else
      {
        MessageBox.Show(strMsg, m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Writes a plain-text log of the import to a file the user picks. It contains the source file,
    /// the current storage size and tag count, the summary text, a section for each non-empty list,
    /// then optional closing notes. Cancelling the dialog writes nothing.
    /// </summary>
    private void LogFailedData(string strMsg, ArrayList dataTypeFailedList, ArrayList tagFailedList, ArrayList aliasFailedList,
      ArrayList moduleFailedList, ArrayList dataTypeReplacedList, ArrayList tagReplacedList, ArrayList invalidDTList,
      string strFile, bool bFromCSV, string lastScopeImported)
    {
      bool bWarnMDT = false;
      // Proposes the source name minus its last extension, e.g. "plant.tags.csv" becomes
      // "plant.tags"; strFile must contain a '.' for this Substring to succeed.
      saveFileDialog.FileName = strFile.Substring(0, strFile.LastIndexOf('.'));
      if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
      {
        return;
      }
      StreamWriter sw = new StreamWriter(saveFileDialog.FileName);
      //logging import file info
      sw.WriteLine(m_RM.GetString("LOG_MSG_FILENAME"));
      sw.WriteLine(string.Format("\t{0}", strFile));
      sw.WriteLine("");
      //logging current storage info
      sw.WriteLine(m_RM.GetString("LOG_MSG_STORAGE"));
      uint byteCount = m_DriverStorage.CalculateByteLength();
      // Sizes above 1024 bytes are written in whole kilobytes using integer division, e.g. 5000
      // bytes logs as 4. Sizes of 1024 bytes or fewer are logged in bytes with the other format
      // string.
      if (byteCount > 1024)
      {
        byteCount = byteCount / 1024;
        sw.WriteLine("\t" + string.Format(m_RM.GetString("LOG_MSG_SIZE1"), byteCount));
      }
      else
      {
        sw.WriteLine("\t" + string.Format(m_RM.GetString("LOG_MSG_SIZE2"), byteCount));
      }
      sw.WriteLine("\t" + string.Format(m_RM.GetString("LOG_MSG_TAGCOUNT"), m_DriverStorage.GetTagCount()));
      sw.WriteLine("");
      sw.WriteLine(strMsg);
      //export data type fail
      if (dataTypeFailedList.Count != 0 || invalidDTList.Count != 0)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_FAILEDDATATYPE"));
        for (int i = 0; i < dataTypeFailedList.Count; i++)
        {
          // Each failed data type is its own list. Index 0 holds the name, followed either by
          // "!!!" and a string length for a custom string type, or by field and type text pairs
          // from index 1.
          ArrayList tmpList = (ArrayList)dataTypeFailedList[i];
          sw.WriteLine("\t" + tmpList[0].ToString());
          if (tmpList[1].ToString() == "!!!")
          {
            sw.WriteLine("\t\t" + m_RM.GetString("LOG_MSG_FAILEDSTRING") + tmpList[2].ToString());
          }
          else
          {
            // Walks the pairs at odd and even indexes, e.g. ["MOTOR","Speed","DINT"] prints "Speed
            // - DINT".
            for (int j = 1; j < tmpList.Count; j += 2)
            {
              sw.WriteLine(string.Format("\t\t{0} - {1}", tmpList[j], tmpList[j + 1]));
            }
          }
          sw.WriteLine("");
        }
        for (int i = 0; i < invalidDTList.Count; i++)
        {
          sw.WriteLine("\t" + (string)invalidDTList[i]);
        }
      }
      //export tag fail
      int scopeIndex = -1;
      if (tagFailedList.Count != 0)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_FAILEDTAG"));
        // Steps through the triples. A scope heading is written only when the scope index differs
        // from the previous entry, so entries of one scope share a heading only if they are
        // adjacent in the list. scopeIndex starts at -1, so the first entry always gets a heading.
        for (int i = 0; i < tagFailedList.Count; i += 3)
        {
          ushort newScopeIndex = ushort.Parse(tagFailedList[i + 2].ToString());
          if (scopeIndex != newScopeIndex)
          {
            scopeIndex = newScopeIndex;
            sw.WriteLine("");
            sw.WriteLine("\t" + string.Format(m_RM.GetString("LOG_MSG_FAILEDSCOPE"),
              m_DriverStorage.GetScopeNameWithPrefix(newScopeIndex)));
          }
          // For CSV imports, a failed tag whose second item contains ':' switches on the note
          // written near the end of the log; the flag is set at most once.
          if (bFromCSV && !bWarnMDT && (tagFailedList[i + 1] as string).IndexOf(":") != -1)
          {
            bWarnMDT = true;
          }
          sw.WriteLine(string.Format("\t\t{0} - {1}", tagFailedList[i], tagFailedList[i + 1]));
        }
        sw.WriteLine("");
      }
      //export alias fail
      scopeIndex = -1;
      if (aliasFailedList.Count != 0)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_FAILEDALIAS"));
        for (int i = 0; i < aliasFailedList.Count; i += 3)
        {
          ushort newScopeIndex = ushort.Parse(aliasFailedList[i + 2].ToString());
          if (scopeIndex != newScopeIndex)
          {
            scopeIndex = newScopeIndex;
            sw.WriteLine("");
            sw.WriteLine("\t" + string.Format(m_RM.GetString("LOG_MSG_FAILEDSCOPE"),
              m_DriverStorage.GetScopeNameWithPrefix(newScopeIndex)));
          }
          sw.WriteLine("\t\t" + string.Format(m_RM.GetString("LOG_MSG_FAILEDALIAS_DETAIL"),
            aliasFailedList[i], aliasFailedList[i + 1]));
        }
        sw.WriteLine("");
      }
      //export module fail
      if (moduleFailedList.Count != 0)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_FAILEDMODULE"));
        // Module failures are pairs with no scope, so they are printed without headings.
        for (int i = 0; i < moduleFailedList.Count; i += 2)
        {
          sw.WriteLine(string.Format("\t{0} - {1}", moduleFailedList[i], moduleFailedList[i + 1]));
        }
        sw.WriteLine("");
      }
      //export data type name changed
      if (dataTypeReplacedList.Count != 0)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_CHANGEDDATATYPE"));
        for (int i = 0; i < dataTypeReplacedList.Count; i++)
        {
          sw.WriteLine(string.Format("\t{0}", dataTypeReplacedList[i]));
        }
        sw.WriteLine("");
      }
      //export tag/alias name changed
      scopeIndex = -1;
      if (tagReplacedList.Count != 0)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_CHANGEDTAG"));
        for (int i = 0; i < tagReplacedList.Count; i += 2)
        {
          ushort newScopeIndex = ushort.Parse(tagReplacedList[i + 1].ToString());
          if (scopeIndex != newScopeIndex)
          {
            scopeIndex = newScopeIndex;
            sw.WriteLine("");
            sw.WriteLine("\t" + string.Format(m_RM.GetString("LOG_MSG_FAILEDSCOPE"),
              m_DriverStorage.GetScopeNameWithPrefix(newScopeIndex)));
          }
          sw.WriteLine(string.Format("\t\t{0}", tagReplacedList[i]));
        }
        sw.WriteLine("");
      }
      // The closing notes come after every section: first the colon warning from the tag loop,
      // then the scope limit note with Define.MaxProgramNumber and the last scope that was
      // imported.
      if (bWarnMDT)
      {
        sw.WriteLine(m_RM.GetString("LOG_MSG_WARN_MDT"));
      }
      if (lastScopeImported != null)
      {
        sw.WriteLine(string.Format(m_RM.GetString("TOO_MANY_SCOPES_LOG"), Define.MaxProgramNumber, lastScopeImported));
      }
      sw.Close();
    }

    /// <summary>
    /// Adds a custom string struct type for each entry of the form name!!!length, e.g. "TEXT!!!40"
    /// asks for a type built from "TEXT" with the "_Struct" suffix and 40 characters. Lengths above
    /// Define.MaxCharacter are skipped without a report. Each entry needs the "!!!" marker followed
    /// by a numeric length, otherwise Substring or Parse throws.
    /// </summary>
    private void CreateStringStruct(ArrayList customStringList)
    {
      for (int i = 0; i < customStringList.Count; i++)
      {
        string strStr = (string)customStringList[i];
        int index2 = strStr.IndexOf("!!!");
        string strStrName = strStr.Substring(0, index2);
        strStrName = m_DriverStorage.GetDTNameWithSuffix(strStrName, "_Struct");
        System.UInt16 strLen = System.UInt16.Parse(strStr.Substring(index2 + 3));
        if (strLen <= Define.MaxCharacter)
        {
          m_DriverStorage.AddCustomStringStruct(strStrName, true, strLen);
        }
      }
    }

    /// <summary>
    /// Imports one data type list into storage: [0] is the name, followed by field and type text
    /// pairs, or by "!!!" and a length for a custom string. Depending on range and on whether the
    /// name already exists, it skips the type, adds it, or records what it replaces and then adds
    /// it. Failures go to failedStructList, names needing a rename go to needRenameList, and
    /// dataTypeImportCount grows by one per successful add.
    /// </summary>
    private void ImportDataType(ArrayList dataTypeList, ArrayList dataTypeReplacedList, ArrayList failedStructList,
      ArrayList oldDTNames, ArrayList needRenameList, Hashtable renamedDTList, IMPORT_DATA_RANGE range,
      bool bFromRSLogix, bool bForceUpdate, ref int dataTypeImportCount)
    {
      // A list holding only a name carries no fields, so it is ignored without counting as a
      // failure.
      if (dataTypeList.Count <= 1)
      {
        return;
      }
      // Only for bFromRSLogix input: names that CheckInternalDTName matches are deferred for
      // renaming instead of being added.
      if (bFromRSLogix && CheckInternalDTName((string)dataTypeList[0]))
      {
        needRenameList.Add(dataTypeList);
        return;
      }
      // Names of predefined types are never added as new types. If storage accepts the list as the
      // predefined type, the name is mapped to its upper-case form in renamedDTList; otherwise the
      // list is queued for renaming.
      if (DriverStorage.IsAnyPredefined((string)dataTypeList[0]))
      {
        if (m_DriverStorage.TryAddAsPredefined(dataTypeList))
        {
          renamedDTList.Add(((string)dataTypeList[0]), dataTypeList[0].ToString().ToUpper());
        }
        else
        {
          needRenameList.Add(dataTypeList);
        }
        return;
      }
      System.UInt16 customStringSize = 0;
      // Custom string lists carry "!!!" at index 1 and their length at index 2. A length above
      // Define.MaxCharacter fails the whole type, and a non-numeric length makes Parse throw.
      if ((string)dataTypeList[1] == "!!!")
      {
        customStringSize = System.UInt16.Parse((string)dataTypeList[2]);
        if (customStringSize > Define.MaxCharacter)
        {
          failedStructList.Add(dataTypeList);
          return;
        }
      }
      DataTypeEntry dtEntry = m_DriverStorage.GetDataType((string)dataTypeList[0]);
      bool bAdd = true;
      if (dtEntry != null)
      {
        // Unless bForceUpdate is set, a type already used by tags is left untouched and not
        // counted.
        if (!bForceUpdate && dtEntry.IsInUse)
        {
          return;
        }
        // range NEW imports only types not yet in storage, and EXISTING (below) only types already
        // there; any other range adds in both cases.
        if (range == IMPORT_DATA_RANGE.NEW)
        {
          bAdd = false;
        }
        else
        {
          // Compares the incoming list with the stored type: a different field count or custom
          // string size marks it as replaced. For example, 5 items give (5 - 1) / 2 = 2 fields.
          int strCount = ((dataTypeList.Count - 1) / 2);
          bool bReplace = false;
          if (strCount != dtEntry.SubItems.Count || customStringSize != dtEntry.CustomStringSize)
          {
            bReplace = true;
          }
          // Field types are compared one by one only for non-string types. Each stored field is
          // rendered as its type name, with "[dim]" added when ArrayDim is non-zero, and checked
          // against the type text at index (i + 1) * 2, i.e. 2, 4, 6.
          if (!bReplace && dtEntry.CustomStringSize == 0)
          {
            for (int i = 0; i < strCount; i++)
            {
              SubEntry tmpSubEntry = (SubEntry)dtEntry.SubItems[i];
              DataTypeEntry tmpDTEntry = m_DriverStorage.GetDataType((int)tmpSubEntry.DataType);
              string subEntryNameText;
              if (tmpSubEntry.ArrayDim != 0)
              {
                subEntryNameText = string.Format("{0}[{1}]", tmpDTEntry.Name, tmpSubEntry.ArrayDim);
              }
              else
              {
                subEntryNameText = tmpDTEntry.Name;
              }
              if (subEntryNameText != (string)dataTypeList[(i + 1) * 2])
              {
                bReplace = true;
                break;
              }
            }
          }
          // A changed type records itself, together with what CollectRelatedDT collects for it, in
          // dataTypeReplacedList. bAdd stays true either way, so an unchanged type is still passed
          // to AddDataType and counted.
          if (bReplace)
          {
            m_DriverStorage.CollectRelatedDT(dataTypeReplacedList, dtEntry.Name, oldDTNames);
          }
        }
      }
      else
      {
        if (range == IMPORT_DATA_RANGE.EXISTING)
        {
          bAdd = false;
        }
      }
      if (bAdd)
      {
        bool updateTag;
        // A result of ERR_SUB_DT fails the type and leaves the count alone; any other result
        // counts as imported. updateTag raises m_bInUseTagChanged.
        if (m_DriverStorage.AddDataType(dataTypeList, out updateTag) == DATATYPE_ERR.ERR_SUB_DT)
        {
          failedStructList.Add(dataTypeList);
          return;
        }
        if (updateTag)
        {
          m_bInUseTagChanged = true;
        }
        dataTypeImportCount++;
      }
    }

    /// <summary>
    /// Searches one row from left to right for the first cell containing strKeyValue and parses
    /// what follows as an en-US number, e.g. "Version=2.5" sets fverValue to 2.5 and usVersion to
    /// 2. The scan stops at the first empty cell, so a key after a gap is not found. The text is
    /// cut at strKeyValue.Length, which assumes the key starts the cell. Returns whether a value
    /// was found.
    /// </summary>
    private bool GetVersionFromCSV(DataRow dtRow, string strKeyValue, ref ushort usVersion, ref float fverValue)
    {
      // en-US parsing keeps '.' as the decimal point whatever the user's locale.
      System.Globalization.CultureInfo en_US = new System.Globalization.CultureInfo("en-US", false);
      string strTmp;
      int columnIndex = 0;
      bool bret = false;
      while (columnIndex < dtRow.ItemArray.Length && "" != (strTmp = dtRow.ItemArray[columnIndex++].ToString()))
      {
        if (strTmp.IndexOf(strKeyValue) != -1)
        {

          strTmp = strTmp.Substring(strKeyValue.Length);
          fverValue = float.Parse(strTmp, en_US.NumberFormat);
          usVersion = (ushort)fverValue;
          bret = true;
          break;
        }
      }
      return bret;
    }

    /// <summary>
    /// Returns false when the file cannot be read or parsed, when no version is found, when the
    /// format version is 3 or higher, or when VersionValidation rejects the version. Otherwise it
    /// returns true after showing the result, including when required header columns are missing.
    /// </summary>
    private bool ImportCSV(string strFile, string strFilePath, IMPORT_DATA_RANGE range, string strFileOrg,
      bool bImportControllerOnly, bool bForceUpdate, int lSeparator, ushort usModel)
    {
      try
      {
        // The whole file is loaded into a DataTable first; every later pass scans its rows and
        // treats column 0 as the row kind.
        char ch = GetSeparator(lSeparator);
        DataTable DataTable;
        using (StreamReader sr = new StreamReader(Path.Combine(strFilePath, strFile)))
        {
          DataTable = CSV.SetDataTable(sr, ch, usModel);
          sr.Close();
        }
        String strVersionValue = "Version = RSLogix 5000 v";
        String strControllerVersionValue = "PLCVersion = v";
        String strROCETIPFormatVersionKeyValue = "Version = ROC_ETIP Format v";
        String strROCETIPCSVImportKeyValue = "Version=";
        float fVersionValue = 0;
        ushort phVersion = 0;
        bool bFromRSLogix = false;
        string lastScopeImported = null;
        
        System.Globalization.CultureInfo en_US = new System.Globalization.CultureInfo("en-US", false);

        //get RSLogix version
        if (usModel != (ushort)MachineLANControl.ROC_ETIP_SERIES.MICRO_800_NATIVE)
        {
          for (int i = 0; i < DataTable.Rows.Count; i++)
          {
            if (DataTable.Rows[i].ItemArray[0].ToString() == "remark")
            {
              string remarkText = DataTable.Rows[i].ItemArray[1].ToString();
              if (remarkText.IndexOf(strVersionValue) != -1)
              {
                remarkText = remarkText.Substring(strVersionValue.Length);
                // The float is truncated, e.g. "20.04" gives 20; a version below 1 truncates to 0
                // and is rejected below as a format error.
                phVersion = (ushort)float.Parse(remarkText, en_US.NumberFormat);
                bFromRSLogix = true;
                break;
              }
              else if (remarkText.IndexOf(strControllerVersionValue) != -1)
              {
                remarkText = remarkText.Substring(strControllerVersionValue.Length);
                phVersion = (ushort)float.Parse(remarkText, en_US.NumberFormat);
                bFromRSLogix = false;
              }
              // This check reads the remark text as left by the branches above. A format version
              // of 3 or higher, e.g. "v3.0", stops the import, while "v2.1" passes.
              if (remarkText.IndexOf(strROCETIPFormatVersionKeyValue) != -1)
              {
                remarkText = remarkText.Substring(strROCETIPFormatVersionKeyValue.Length);
                if (float.Parse(remarkText, en_US.NumberFormat) >= 3)
                {
                  MessageBox.Show(m_RM.GetString("IOI_MSG_IMPORT_UNSUPPORTED_FORMAT"), m_RM.GetString("IOI_TITLE_CSV_IMPORT_ERROR"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return false;
                }
              }
            }
          }
          // Zero means either that no version remark was found or that the value was below 1.
          if (phVersion == 0)
          {
            MessageBox.Show(m_RM.GetString("IOI_MSG_CSV_FORMAT_ERROR"), m_RM.GetString("IOI_TITLE_CSV_IMPORT_ERROR"),
              MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
          if (!VersionValidation(phVersion))
          {
            return false;
          }
        }
        else
        {
          // For MICRO_800_NATIVE, the version sits either in a header row starting with "Name"
          // (key "Version=", which sets bFromRSLogix) or in a "remark" row (controller key). The
          // first hit ends the scan.
          for (int i = 0; i < DataTable.Rows.Count; i++)
          {
            if (DataTable.Rows[i].ItemArray[0].ToString() == "Name")
            {
              if (GetVersionFromCSV(DataTable.Rows[i], strROCETIPCSVImportKeyValue, ref phVersion, ref fVersionValue))
              {
                bFromRSLogix = true;
                break;
              }
            }
            if (DataTable.Rows[i].ItemArray[0].ToString() == "remark")
            {
              if (GetVersionFromCSV(DataTable.Rows[i], strControllerVersionValue, ref phVersion, ref fVersionValue))
              {
                bFromRSLogix = false;
                break;
              }
            }
          }
          if (phVersion == 0)
          {
            MessageBox.Show(m_RM.GetString("IOI_MSG_CSV_FORMAT_ERROR"), m_RM.GetString("IOI_TITLE_CSV_IMPORT_ERROR"),
              MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
          // This model skips VersionValidation and sets the storage PLC version to
          // Define.DefPLCVerMax instead.
          m_DriverStorage.PLCVersion = Define.DefPLCVerMax;
        }

        // Result lists handed to AnalyzeImportResult at the end. Nothing in this method adds to
        // moduleFailedList or invalidDTList, and the module count passed is always 0.
        ArrayList aliasList = new ArrayList();
        ArrayList failedTagList = new ArrayList();
        ArrayList failedAliasList = new ArrayList();
        ArrayList failedDataTypeList = new ArrayList();
        ArrayList moduleFailedList = new ArrayList();
        ArrayList replaceDataTypeList = new ArrayList();
        ArrayList replaceTagList = new ArrayList();
        ArrayList invalidDTList = new ArrayList();

        int tagImportedCount = 0;
        int aliasImportCount = 0;
        int datatypeImportCount = 0;

        ArrayList allScopes;
        // Tag names are fetched before anything is imported; allScopes is used at the end, when
        // replaced data types are traced to tags.
        m_DriverStorage.GetTagNames(out allScopes);

        if (bFromRSLogix)
        {
          bool bTypeColumnFound = false;
          bool bNameColumnFound = false;
          bool bDataType1ColumnFound = false;
          bool bScopeColumnFound = false;
          bool bSpecifierColumnFound = false;
          bool bDimensionColumnFound = false;
          bool bAttributeColumnFound = false;
          int nameIndex = 0;
          int dataTypeIndex = 0;
          int scopeIndex = 0;
          int specifierIndex = 0;
          int dimensionIndex = 0;
          int attributeIndex = 0;
          int maxColumnIndex = 0;
          //find which column that we need
          if (usModel != (ushort)MachineLANControl.ROC_ETIP_SERIES.MICRO_800_NATIVE)
          {
            for (int i = 0; i < DataTable.Rows.Count; i++)
            {
              if (DataTable.Rows[i].ItemArray[0].ToString() == "TYPE")
              {
                bTypeColumnFound = true;
                for (int j = 0; j < DataTable.Rows[i].ItemArray.Length; j++)
                {
                  string columnName = DataTable.Rows[i].ItemArray[j].ToString();
                  if (columnName == "NAME")
                  {
                    bNameColumnFound = true;
                    nameIndex = j;
                    if (maxColumnIndex < nameIndex)
                    {
                      maxColumnIndex = nameIndex;
                    }
                  }
                  else
                    if (columnName == "DATATYPE")
                    {
                      bDataType1ColumnFound = true;
                      dataTypeIndex = j;
                      if (maxColumnIndex < dataTypeIndex)
                      {
                        maxColumnIndex = dataTypeIndex;
                      }
                    }
                    else
                      if (columnName == "SCOPE")
                      {
                        bScopeColumnFound = true;
                        scopeIndex = j;
                        if (maxColumnIndex < scopeIndex)
                        {
                          maxColumnIndex = scopeIndex;
                        }
                      }
                      else
                        if (columnName == "SPECIFIER")
                        {
                          bSpecifierColumnFound = true;
                          specifierIndex = j;
                          if (maxColumnIndex < specifierIndex)
                          {
                            maxColumnIndex = specifierIndex;
                          }
                        }
                }
                break;
              }
            }
            // Without all the required columns nothing is imported. Every list is empty and every
            // count zero, so AnalyzeImportResult shows only the no-import notice, and the method
            // still returns true.
            if ((!bTypeColumnFound) || (!bNameColumnFound) || (!bDataType1ColumnFound)
              || (!bScopeColumnFound) || (!bSpecifierColumnFound))
            {
              AnalyzeImportResult(failedDataTypeList, failedTagList, failedAliasList, moduleFailedList,
                replaceDataTypeList, replaceTagList, invalidDTList, 0, tagImportedCount,
                aliasImportCount, 0, strFileOrg, true, lastScopeImported);
              return (true);
            }
          }
          else
          {
            // For MICRO_800_NATIVE, the header is the first row starting with "Name", and its
            // columns are Name, Data Type, Dimension and Attribute.
            for (int i = 0; i < DataTable.Rows.Count; i++)
            {
              if (DataTable.Rows[i].ItemArray[0].ToString() == "Name")
              {
                bTypeColumnFound = true;
                for (int j = 0; j < DataTable.Rows[i].ItemArray.Length; j++)
                {
                  string columnName = DataTable.Rows[i].ItemArray[j].ToString();
                  if (columnName == "Name")
                  {
                    bNameColumnFound = true;
                    nameIndex = j;
                    if (maxColumnIndex < nameIndex)
                    {
                      maxColumnIndex = nameIndex;
                    }
                  }
                  else
                    if (columnName == "Data Type")
                    {
                      bDataType1ColumnFound = true;
                      dataTypeIndex = j;
                      if (maxColumnIndex < dataTypeIndex)
                      {
                        maxColumnIndex = dataTypeIndex;
                      }
                    }
                    else
                      if (columnName == "Dimension")
                      {
                        bDimensionColumnFound = true;
                        dimensionIndex = j;
                        if (maxColumnIndex < dimensionIndex)
                        {
                          maxColumnIndex = dimensionIndex;
                        }
                      }
                      else
                        if (columnName == "Attribute")
                        {
                          bAttributeColumnFound = true;
                          attributeIndex = j;
                          if (maxColumnIndex < specifierIndex)
                          {
                            maxColumnIndex = specifierIndex;
                          }
                        }
                }
                break;
              }
            }
            if ((!bTypeColumnFound) || (!bNameColumnFound) || (!bDataType1ColumnFound)
              || (!bDimensionColumnFound) || (!bAttributeColumnFound))
            {
              AnalyzeImportResult(failedDataTypeList, failedTagList, failedAliasList, moduleFailedList,
                replaceDataTypeList, replaceTagList, invalidDTList, 0, tagImportedCount,
                aliasImportCount, 0, strFileOrg, true, lastScopeImported);
              return (true);
            }
          }
          //import tags
          for (int i = 0; i < DataTable.Rows.Count; i++)
          {
            if (usModel != (ushort)MachineLANControl.ROC_ETIP_SERIES.MICRO_800_NATIVE)
            {
              // Rows need a cell at every header index found; only TAG rows are imported in this
              // pass.
              if (DataTable.Rows[i].ItemArray.Length > maxColumnIndex)
              {
                if (DataTable.Rows[i].ItemArray[0].ToString() == "TAG")
                {
                  //import tag
                  ushort progIndex = 0;
                  Object scopeColumn = DataTable.Rows[i].ItemArray[scopeIndex];
                  bool bValid = true;
                  // An empty scope cell means controller scope, index 0. A named scope is skipped
                  // for controller-only imports or when it contains ':'. Otherwise it is resolved
                  // to a program index, which may set lastScopeImported, and an index of 0 drops
                  // the row without reporting it as failed.
                  if (!(scopeColumn is DBNull))
                  {
                    if (bImportControllerOnly)
                    {
                      continue;
                    }
                    string scopeName = scopeColumn.ToString();
                    if (scopeName.IndexOf(':') != -1)
                    {
                      continue;
                    }
                    progIndex = (ushort)m_DriverStorage.GetProgramScopeIndex(scopeName, ref lastScopeImported);
                    if (progIndex == 0)
                    {
                      bValid = false;
                    }
                  }
                  if (bValid)
                    if (ImportTag(DataTable.Rows[i].ItemArray[nameIndex].ToString(),
                      DataTable.Rows[i].ItemArray[dataTypeIndex].ToString(), progIndex, failedTagList, replaceTagList, null,
                      range, bFromRSLogix, bForceUpdate, false))
                    {
                      tagImportedCount++;
                    }
                }
              }
            }
            else
            {
              // Header rows and rows with an empty Attribute cell are skipped; every tag in this
              // layout goes to controller scope, since progIndex stays 0.
              if ((DataTable.Rows[i].ItemArray.Length > maxColumnIndex)
                && (DataTable.Rows[i].ItemArray[0].ToString() != "Name")
                && (DataTable.Rows[i].ItemArray[0].ToString() != "(Name)")
                && (DataTable.Rows[i].ItemArray[attributeIndex].ToString() != ""))
              {
                ushort progIndex = 0;
                ushort dimensions = 0;
                bool bValid = true;
                string strDataType = DataTable.Rows[i].ItemArray[dataTypeIndex].ToString();
                // A Dimension cell is rewritten as upper bound plus one for each dimension, using
                // the text after the last '.' of each part. For example, "[0..9,0..4]" yields
                // "[10,5]", 2 dimensions and 50 elements, and the type becomes e.g. "DINT[10,5]".
                if ("" != DataTable.Rows[i].ItemArray[dimensionIndex].ToString())
                {
                  int commaPos;
                  string dimensionInfo = "[";
                  string dimensionValue = DataTable.Rows[i].ItemArray[dimensionIndex].ToString();
                  ulong tagArrayCount = 1;
                  while ((commaPos = dimensionValue.IndexOf(',')) != -1)
                  {
                    // have more than 1 dimension
                    string checkString = dimensionValue.Substring(0, commaPos);
                    dimensionValue = dimensionValue.Substring(commaPos + 1);
                    while ((commaPos = checkString.IndexOf('.')) != -1)
                      checkString = checkString.Substring(commaPos + 1, checkString.Length - commaPos - 1);
                    int dimension = int.Parse(checkString) + 1;
                    dimensionInfo = dimensionInfo + dimension.ToString() + ",";
                    dimensions++;
                    tagArrayCount *= (ulong)dimension;
                  }
                  if ((commaPos = dimensionValue.IndexOf(']')) != -1)
                  {
                    string checkString = dimensionValue.Substring(0, commaPos);
                    while ((commaPos = checkString.IndexOf('.')) != -1)
                      checkString = checkString.Substring(commaPos + 1, checkString.Length - commaPos - 1);
                    int dimension = int.Parse(checkString) + 1;
                    dimensionInfo = dimensionInfo + dimension.ToString() + "]";
                    dimensions++;
                    tagArrayCount *= (ulong)dimension;
                  }
                  // BOOL tags allow one dimension and other types allow three. More dimensions, or
                  // an element product above uint.MaxValue (e.g. 70000 by 70000), marks the row
                  // invalid, so it is skipped without a failure entry.
                  if (strDataType == "BOOL")
                  {
                    if (dimensions > 1)
                    {
                      bValid = false;
                    }
                  }
                  else
                  {
                    if (dimensions > 3)
                    {
                      bValid = false;
                    }
                  }
                  if (tagArrayCount > uint.MaxValue)
                  {
                    bValid = false;
                  }
                  strDataType = strDataType + dimensionInfo;
                }
                if (bValid &&
                  ImportTag(DataTable.Rows[i].ItemArray[nameIndex].ToString(), strDataType,
                  progIndex, failedTagList, replaceTagList, null, range, bFromRSLogix, bForceUpdate, false))
                {
                  tagImportedCount++;
                }
              }
            }
          }
          // Aliases are gathered in a second pass, only for layouts other than MICRO_800_NATIVE.
          // Each is stored as a triple of name, SPECIFIER text and program index, and all are
          // imported after every TAG row has been handled.
          for (int i = 0; i < DataTable.Rows.Count; i++)
          {
            //check the need import alias
            if ((usModel != (ushort)MachineLANControl.ROC_ETIP_SERIES.MICRO_800_NATIVE) &&
              (DataTable.Rows[i].ItemArray.Length > maxColumnIndex))
            {
              if (DataTable.Rows[i].ItemArray[0].ToString() == "ALIAS")
              {
                ushort progIndex = 0;
                //here, get the program name, and find the program index
                Object scopeColumn = DataTable.Rows[i].ItemArray[scopeIndex];
                bool bValid = true;
                if (!(scopeColumn is DBNull))
                {
                  if (bImportControllerOnly || scopeColumn.ToString().IndexOf(':') != -1)
                  {
                    continue;
                  }
                  string scopeName = scopeColumn.ToString();
                  progIndex = (ushort)m_DriverStorage.GetProgramScopeIndex(scopeName, ref lastScopeImported);
                  if (progIndex == 0)
                  {
                    bValid = false;
                  }
                }
                if (bValid)
                {
                  aliasList.Add(DataTable.Rows[i].ItemArray[nameIndex].ToString());
                  aliasList.Add(DataTable.Rows[i].ItemArray[specifierIndex].ToString());
                  aliasList.Add(progIndex.ToString());
                }
              }
            }
          }
        }
        else
        {
          //read as ROC_ETIP exported .csv
          ArrayList dataTypeElemList = null;
          // ROC_ETIP path: ENTRY rows describe data types and are grouped into one list per name
          // before import. needRenameDTNames collects types to rename, and tempAlteredNameList
          // maps old names to new ones.
          ArrayList needRenameDTNames = new ArrayList();
          Hashtable tempAlteredNameList = new Hashtable();
          bool bDataTypeCreateStart = true;
          ArrayList dtNames;
          m_DriverStorage.GetDataTypeNames(out dtNames);
          for (int i = 0; i < DataTable.Rows.Count; i++)
          {
            if (DataTable.Rows[i].ItemArray[0].ToString() == "ENTRY")
            {
              string dtName = DataTable.Rows[i].ItemArray[1].ToString();
              string dtField = DataTable.Rows[i].ItemArray[2].ToString();
              string dtFieldDesc = DataTable.Rows[i].ItemArray[3].ToString();
              // A "!CustomString" row flushes any pending type and starts a custom string list:
              // name, "!!!", and the length taken from column 3.
              if (dtField == "!CustomString")
              {
                if (dataTypeElemList != null)
                {
                  ImportDataType(dataTypeElemList, replaceDataTypeList,
                    failedDataTypeList, dtNames, needRenameDTNames, tempAlteredNameList,
                    range, false, bForceUpdate, ref datatypeImportCount);
                }
                dataTypeElemList = new ArrayList();
                dataTypeElemList.Add(dtName);
                dataTypeElemList.Add("!!!");
                dataTypeElemList.Add(dtFieldDesc);
              }
              else
              {
                if (dataTypeElemList != null)
                {
                  // Rows accumulate while the name matches the pending list, and a new name
                  // flushes the pending type first. Only adjacent ENTRY rows with the same name
                  // form one type.
                  if ((dataTypeElemList[0] as String) != dtName)
                  {
                    ImportDataType(dataTypeElemList, replaceDataTypeList,
                      failedDataTypeList, dtNames, needRenameDTNames, tempAlteredNameList,
                      range, false, bForceUpdate, ref datatypeImportCount);
                    dataTypeElemList = new ArrayList();
                    dataTypeElemList.Add(dtName);
                    dataTypeElemList.Add(dtField);
                    dataTypeElemList.Add(dtFieldDesc);
                  }
                  else
                  {
                    dataTypeElemList.Add(dtField);
                    dataTypeElemList.Add(dtFieldDesc);
                  }
                }
                else
                {
                  //new one
                  dataTypeElemList = new ArrayList();
                  dataTypeElemList.Add(dtName);
                  dataTypeElemList.Add(dtField);
                  dataTypeElemList.Add(dtFieldDesc);
                }
              }
            }
            else
            {
              bool bIsAlias;
              if (DataTable.Rows[i].ItemArray[0].ToString() == "TAG")
              {
                bIsAlias = false;
              }
              else if (DataTable.Rows[i].ItemArray[0].ToString() == "ALIAS")
              {
                bIsAlias = true;
              }
              else
              {
                continue;
              }
              // On the first TAG or ALIAS row, the data type phase is closed once. The last
              // pending type is imported, queued types are renamed and added to the failed list,
              // and type references inside failed lists follow the renames. RetryFailedDataType
              // then makes another attempt and returns what still fails.
              if (bDataTypeCreateStart)
              {
                if (dataTypeElemList != null)
                {
                  ImportDataType(dataTypeElemList, replaceDataTypeList,
                    failedDataTypeList, dtNames, needRenameDTNames, tempAlteredNameList,
                    range, false, bForceUpdate, ref datatypeImportCount);
                  dataTypeElemList = null;
                }
                if (needRenameDTNames.Count != 0)
                {
                  for (int index = 0; index < needRenameDTNames.Count; index++)
                  {
                    ArrayList currentList = needRenameDTNames[index] as ArrayList;
                    string orgName = (string)currentList[0];
                    string newName = m_DriverStorage.GetAlteredDTName(orgName);
                    currentList[0] = newName;
                    // Hashtable.Add throws if the name is already mapped, which ends the import
                    // through the catch below.
                    tempAlteredNameList.Add(orgName, newName);
                    failedDataTypeList.Add(currentList);
                  }
                }
                if (tempAlteredNameList.Count != 0)
                {
                  //change sub type names in failed data types to the altered names
                  for (int index = 0; index < failedDataTypeList.Count; index++)
                  {
                    ArrayList subList = failedDataTypeList[index] as ArrayList;
                    // Type text sits at even indexes from 2. RemoveArrayData gives the lookup key,
                    // and Replace swaps only that part inside the original text, so the rest of
                    // the text stays.
                    for (int subIndex = 2; subIndex < subList.Count; subIndex += 2)
                    {
                      string subName = (string)subList[subIndex];
                      subName = DriverStorage.RemoveArrayData(subName);
                      if (tempAlteredNameList.ContainsKey(subName))
                      {
                        subName = subList[subIndex].ToString().Replace(subName, (string)tempAlteredNameList[subName]);
                        subList[subIndex] = subName;
                      }
                    }
                  }
                }
                failedDataTypeList = RetryFailedDataType(failedDataTypeList, false, ref datatypeImportCount);
                bDataTypeCreateStart = false;
              }
              // Column 1 holds the scope, column 2 (kept in scopeName) the tag name, and column 3
              // its type. The name is checked for ':' and passed to ImportTag together with the
              // rename map and whether the row is an alias.
              ushort progIndex = 0;
              //here, get the program name, and find the program index
              Object scopeColumn = DataTable.Rows[i].ItemArray[1];
              bool bValid = true;
              string scopeName = DataTable.Rows[i].ItemArray[2].ToString();
              if (!(scopeColumn is DBNull))
              {
                if (bImportControllerOnly || scopeName.IndexOf(':') != -1)
                {
                  continue;
                }
                progIndex = (ushort)m_DriverStorage.GetProgramScopeIndex(scopeColumn.ToString(), ref lastScopeImported);
                if (progIndex == 0)
                {
                  bValid = false;
                }
              }
              if (bValid &&
                ImportTag(scopeName, DataTable.Rows[i].ItemArray[3].ToString(),
                progIndex, failedTagList, replaceTagList, tempAlteredNameList, range, bFromRSLogix, bForceUpdate, bIsAlias))
              {
                tagImportedCount++;
              }
            }//else -- "TAG" or "ALIAS"
          }
        }
        //processing import alias list
        if (aliasList.Count != 0)
        {
          aliasImportCount += ImportAliasList(aliasList, failedAliasList, failedTagList,
            replaceTagList, bFromRSLogix, bForceUpdate, range);
        }
        // When types were replaced, CollectRelatedTag receives replaceTagList, the replaced types
        // and the tag names read before the import, so affected tags can appear in the summary and
        // log.
        if (replaceDataTypeList.Count != 0)
        {
          if (allScopes != null)
          {
            m_DriverStorage.CollectRelatedTag(replaceTagList, replaceDataTypeList, allScopes);
          }
        }
        AnalyzeImportResult(failedDataTypeList, failedTagList, failedAliasList, moduleFailedList,
          replaceDataTypeList, replaceTagList, invalidDTList, datatypeImportCount, tagImportedCount,
          aliasImportCount, 0, strFileOrg, true, lastScopeImported);
      }
      catch (Exception ee)
      {
        MessageBox.Show(m_RM.GetString("IOI_MSG_CSV_FILE_ERROR") + ee.Message,
          m_RM.GetString("IOI_TITLE_CSV_IMPORT_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return (false);
      }
      return (true);
    }
    #endregion
  }
}
