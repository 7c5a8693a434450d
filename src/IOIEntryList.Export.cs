/*
 * Part of the tag list editor form: it exports the driver's tags, and in one layout its user data
 * types, to a CSV file, and it handles the list box events. btExport_Click picks one of two
 * writers from the file dialog and the machine model, and both write through GetSeparator. The
 * enable checkbox handlers switch the disabled flag of the selected tags and warn about in-use
 * tags. They share m_bChangeEnable, which is raised while the code itself resets the checkbox so
 * the handlers ignore that change, and m_OrigCheckState, the state to revert to. The optimize
 * button disables or re-enables unused tags, and a right click on a custom string type offers a
 * menu that creates a struct for it.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Globalization;
using BradeVel.Drivers.ROC_ETIP;


namespace BradeVel.Drivers.ROC_ETIP {
    /// <summary>
    /// IOIEntryList class of form of IOI Tag list editor.
    /// </summary>
    public partial class IOIEntryList : System.Windows.Forms.Form {

        #region CSV_SEPARATOR (enum)
        /// <summary>
        /// CSV_SEPARATOR is the enum of CSV separator type.
        /// </summary>
        private enum CSV_SEPARATOR {
            /// <summary>
            /// It means that CSV is divided by comma.
            /// </summary>
            COMMA  =0,
            /// <summary>
            /// It means that CSV is divided by semicolon.
            /// </summary>
            SEMICOLON,
            /// <summary>
            /// It means that CSV is divided by tab.
            /// </summary>
            TAB
        }
        #endregion

        #region Methods to export CSV file for import

        /// <summary>
        /// It makes a CSV file for exporting Tag Data
        /// in the RSLogix 5000 format.
        /// </summary>
        private void exportRSLogix5KCSV(string fileName, int lSeparator)
        {
            char cSeparator;
            string szSeparator;

            // Only IOException is caught, for failures to open or write the file; any other
            // exception leaves the method.
            try {
                // The writer is disposed when the block ends, so the file is flushed and closed
                // even if an exception leaves early.
                using(StreamWriter sw = new StreamWriter(fileName)) {
                    // Every WriteLine ends in \r\n on any platform; CSV.SetDataTable only ends a
                    // row on \r followed by \n, so a file written this way can be read back row by
                    // row.
                    sw.NewLine = "\r\n";
                    // An unknown separator index falls back to comma inside GetSeparator.
                    cSeparator = GetSeparator(lSeparator);
                    szSeparator = cSeparator.ToString();

                    sw.WriteLine("remark" + szSeparator + "\"CSV-Import-Export\"");
                    // The invariant culture keeps day and month names in English whatever the UI
                    // culture is, giving for example a weekday, month, day, 24-hour time and
                    // four-digit year separated by spaces.
                    sw.WriteLine("remark" + szSeparator + "\"Date = " + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", DateTimeFormatInfo.InvariantInfo) + "\"");
                    // The PLC version number gets ".00" appended, so PLCVersion 20 is written as
                    // "v20.00".
                    sw.WriteLine("remark" + szSeparator + "\"Version = RSLogix 5000 v" + m_DriverStorage.PLCVersion.ToString() + ".00\"");

                    // Owner and company remarks are read from the Windows registry under
                    // HKEY_LOCAL_MACHINE.
                    RegistryKey info = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");

                    // GetValue returns an object; if the value is absent it returns null, and
                    // concatenating null adds nothing, leaving empty quotes.
                    sw.WriteLine("remark" + szSeparator + "\"Owner = " + info.GetValue("RegisteredOwner") + "\"");
                    sw.WriteLine("remark" + szSeparator + "\"Company = " + info.GetValue("RegisteredOrganization") + "\"");
                    info.Close();

                    // PLC version 13 gets format marker 0.2 and six header columns; every other
                    // version gets 0.3 and an extra ATTRIBUTES column. The tag rows written below
                    // must keep the same column count.
                    if (m_DriverStorage.PLCVersion == 13) {
                        sw.WriteLine("0.2");
                        sw.WriteLine("TYPE" + szSeparator + "SCOPE" + szSeparator + "NAME" + szSeparator + "DESCRIPTION"
                            + szSeparator + "DATATYPE" + szSeparator + "SPECIFIER");
                    } else {
                        sw.WriteLine("0.3");
                        sw.WriteLine("TYPE" + szSeparator + "SCOPE" + szSeparator + "NAME" + szSeparator + "DESCRIPTION"
                            + szSeparator + "DATATYPE" + szSeparator + "SPECIFIER" + szSeparator + "ATTRIBUTES");
                    }

                    uint tCount = m_DriverStorage.TagCount;
                    TagEntry tag;
                    for(int i = 0; i < tCount; i++) {
                        tag = m_DriverStorage.GetTag(i);
                        // Alias tags are left out entirely in this layout, whereas exportProEXCSV
                        // writes them as ALIAS rows.
                        if(!tag.IsAlias) {
                            // Scope index 0 leaves the SCOPE column empty; any other index is
                            // turned into a program scope name through the driver storage.
                            if(tag.ScopeIndex != 0) {
                                sw.Write("TAG" + szSeparator + m_DriverStorage.GetProgramScopeNameByIndex(tag.ScopeIndex) + szSeparator);
                            } else {
                                sw.Write("TAG" + szSeparator + szSeparator);
                            }
                            string dataTypeName = m_DriverStorage.DataTypeName(tag.DataType);
                            // Internal type names are mapped to plain names in the file: LINT_D
                            // and LINT_TC become LINT, and the two LEGACY names lose that suffix.
                            // Any other name is written as it is.
                            if (dataTypeName == "LINT_D" || dataTypeName == "LINT_TC")
                            {
                                dataTypeName = "LINT";
                            }
                            else if (dataTypeName == "STRING_LEGACY")
                            {
                                dataTypeName = "STRING";
                            }
                            else if ( dataTypeName == "MESSAGE_LEGACY") 
                            {
                                dataTypeName = "MESSAGE";
                            }
                            // InfoString adds the used dimensions, so a DINT tag with dimensions
                            // 2, 3, 0 is written as "DINT[2,3]"; a tag with no dimensions adds an
                            // empty string.
                            dataTypeName += tag.ArrayData.InfoString;
                            // After NAME come an empty quoted description, the quoted data type
                            // and an empty specifier, six columns in all; other versions add an
                            // empty attributes column to make seven, matching the header above.
                            if(m_DriverStorage.PLCVersion == 13) {
                                sw.WriteLine(tag.Name + szSeparator + "\"\"" + szSeparator + "\"" + dataTypeName + "\"" + szSeparator + "\"\"");
                            } else {
                                sw.WriteLine(tag.Name + szSeparator 
                                    + "\"\"" + szSeparator
                                    + "\"" + dataTypeName + "\"" + szSeparator 
                                    + "\"\"" + szSeparator + "\"\"");
                            }
                        }
                    }
                }
            } catch (IOException) {
                // The resource string receives the file name as its format argument.
                MessageBox.Show(String.Format(m_RM.GetString("IOI_CSV_EXPORT_OPEN_ERROR"), fileName),
                    m_RM.GetString("IOI_TITLE_CSV_EXPORT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It makes a CSV file for exporting Data Types and Tag Data
        /// in the driver's own format.
        /// </summary>
        private void exportProEXCSV(string fileName, int lSeparator)
        {
            char cSeparator;
            string szSeparator;
            // The format version written in the remark line comes from Define.PFCSV_CURVER.
            float fCurVer = Define.PFCSV_CURVER;

            try {
                using(StreamWriter sw = new StreamWriter(fileName)) {
                    sw.NewLine = "\r\n";
                    cSeparator = GetSeparator(lSeparator);
                    szSeparator = cSeparator.ToString();

                    sw.WriteLine("remark" + szSeparator + "\"ROC_ETIP-CSV-Import-Export\"");
                    sw.WriteLine("remark" + szSeparator + "\"Date = " + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", DateTimeFormatInfo.InvariantInfo) + "\"");
                    sw.WriteLine("remark" + szSeparator + "\"Version = ROC_ETIP Format v" + fCurVer.ToString() + "\"");
                    sw.WriteLine("remark" + szSeparator + "\"PLCVersion = v" + m_DriverStorage.PLCVersion.ToString() + ".00\"");

                    RegistryKey info = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");

                    sw.WriteLine("remark" + szSeparator + "\"Owner = " + info.GetValue("RegisteredOwner") + "\"");
                    sw.WriteLine("remark" + szSeparator + "\"Company = " + info.GetValue("RegisteredOrganization") + "\"");
                    info.Close();

                    // The data type section comes first; each of its rows starts with ENTRY and
                    // gives type name, member name and member type.
                    sw.WriteLine("DATATYPE" + szSeparator + "NAME" + szSeparator + "MEMBERNAME" + szSeparator + "MEMBERTYPE");

                    uint tCount = m_DriverStorage.DataTypeCount; // tCount means DataTypeCount has base type.
                    DataTypeEntry dType;
                    for(int i = (int)m_DriverStorage.BaseTypeCount; i < tCount; i++) {
                        dType = m_DriverStorage.GetDataType(i);
                        // Predefined types are skipped even when their index lies past the base
                        // types, so only types the user defined are exported.
                        if(!m_DriverStorage.IsPredefined(dType.Name)) {
                            // A custom string type is written as a single row holding the marker
                            // and its size instead of its members.
                            if(dType.CustomStringSize != 0) {
                                sw.WriteLine("ENTRY" + szSeparator + dType.Name + szSeparator + Define.PFCSV_CUSSTR + szSeparator + dType.CustomStringSize.ToString());
                            } else {
                                // Otherwise each member gets its own row, so a type with three
                                // members produces three ENTRY rows.
                                foreach(SubEntry entry in dType.SubItems) {
                                    sw.Write("ENTRY" + szSeparator + dType.Name + szSeparator + entry.Name + szSeparator);
                                    // The member's DataType value is used as the index into the
                                    // data type table to get the member type's name.
                                    DataTypeEntry subType = m_DriverStorage.GetDataType((int)entry.DataType);
                                    // Members carry a single dimension here: ArrayDim 10 on a DINT
                                    // member is written as "DINT[10]", and 0 writes the bare name.
                                    if(entry.ArrayDim > 0) {
                                        sw.WriteLine(subType.Name + "[" + entry.ArrayDim.ToString() + "]");
                                    } else {
                                        sw.WriteLine(subType.Name);
                                    }
                                }
                            }
                        }
                    }

                    // The tag section follows the data types in the same file, with its own
                    // four-column header.
                    sw.WriteLine("TYPE" + szSeparator + "SCOPE" + szSeparator + "NAME" + szSeparator + "DATATYPE");

                    uint tnCount = m_DriverStorage.TagCount;
                    TagEntry tag;
                    for(int i = 0; i < tnCount; i++) {
                        tag = m_DriverStorage.GetTag(i);
                        string szType;
                        // Unlike the RSLogix layout, aliases are included here and marked ALIAS in
                        // the TYPE column.
                        if(tag.IsAlias) {
                            szType = "ALIAS";
                        } else {
                            szType = "TAG";
                        }
                        if(tag.ScopeIndex != 0) {
                            sw.Write(szType + szSeparator + m_DriverStorage.GetProgramScopeNameByIndex(tag.ScopeIndex) + szSeparator);
                        } else {
                            sw.Write(szType + szSeparator + szSeparator);
                        }
                        // The data type name is written as stored, without the LINT or LEGACY
                        // renaming, followed by the array suffix from InfoString; rows have four
                        // columns and no description.
                        string szDataType = m_DriverStorage.DataTypeName(tag.DataType) + tag.ArrayData.InfoString;
                        sw.WriteLine(tag.Name + szSeparator + "\"" + szDataType + "\"");
                    }
                }
            } catch(IOException) {
                MessageBox.Show(String.Format(m_RM.GetString("IOI_CSV_EXPORT_OPEN_ERROR"), fileName), 
                    m_RM.GetString("IOI_TITLE_CSV_EXPORT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns separator character.
        /// </summary>
        /// <param name="lSeparator">lSeparator is the separator index.</param>
        /// <returns>Separator character.</returns>
        private char GetSeparator(int lSeparator) {
            // The index comes from the dialog's separator choice in CSV_SEPARATOR order; any value
            // outside 0 to 2 also yields the comma.
            switch(lSeparator) {
                case (int)CSV_SEPARATOR.COMMA :
                    return cSeparatorComma;
                case (int)CSV_SEPARATOR.SEMICOLON :
                    return cSeparatorSemicolon;
                case (int)CSV_SEPARATOR.TAB :
                    return cSeparatorTab;
                default :
                    return cSeparatorComma;
            }
        }
        #endregion

        private void btExport_Click(object sender, EventArgs e)
        {
            OFDPanelEx_CSVSeparator panel = new OFDPanelEx_CSVSeparator(true);
            OpenFileDialog dlgExportFile;
            // Model index 5 gets its own filter list in the save dialog; CSV.SetDataTable also
            // reads 16 columns instead of 8 for this model.
            if (m_MachineLANControl.ModelIndex == 5)
            {
                dlgExportFile = new OpenFileDialog(this, "", "", m_RM.GetString("ExportFileDialog.Micro800Filter"), m_RM.GetString("ExportFileDialog.Title"), null, panel, OpenFileDialogType.SaveFile);
            }
            else
            {
                dlgExportFile = new OpenFileDialog(this, "", "", m_RM.GetString("ExportFileDialog.Filter"), m_RM.GetString("ExportFileDialog.Title"), null, panel, OpenFileDialogType.SaveFile);
            }
            // If Show returns false, nothing is written.
            if(!dlgExportFile.Show()) {
                return;
            }

            // For model 5 the driver's own layout is always written, whatever filter kind was
            // chosen.
            if (m_MachineLANControl.ModelIndex == 5)
            {
                exportProEXCSV(dlgExportFile.SelectedPath, dlgExportFile.FilterSeparatorIndex);
                return;
            }
            // Filter kind 1 selects the RSLogix 5000 layout; every other kind uses the driver's
            // own layout.
            if (dlgExportFile.FilterKindIndex == 1) {
                exportRSLogix5KCSV(dlgExportFile.SelectedPath, dlgExportFile.FilterSeparatorIndex);
            } else {
                exportProEXCSV(dlgExportFile.SelectedPath, dlgExportFile.FilterSeparatorIndex);
            }
        }

        private void lbEntryList_MeasureItem(object sender, 
            System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Guards against indexes outside the item list, such as -1 on an empty list.
            if (e.Index < 0 || e.Index >= lbEntryList.Items.Count) {
                return;
            }

            // m_LBItemHeight of -1 means not yet measured. The first item measured sets the height
            // using the bold font, rounded up, and every later item reuses that cached value.
            if (m_LBItemHeight == -1) { 
                // Measure text with bold font
                Font m_Fontbold = new System.Drawing.Font(lbEntryList.Font, FontStyle.Bold);
                SizeF mySize = e.Graphics.MeasureString(lbEntryList.Items[e.Index].ToString(), m_Fontbold);
                m_LBItemHeight = (int)System.Math.Ceiling(mySize.Height);
            }
            e.ItemHeight = m_LBItemHeight;
        }

        private void chkEnable_CheckStateChanged(object sender, System.EventArgs e)
        {
            // m_bChangeEnable is raised while the code itself resets the checkbox, so that change
            // does not touch any tags.
            if (m_bChangeEnable) {
                return;
            }
            // Only the indeterminate state is handled here: it restores each selected tag's
            // disabled flag from m_bTagDisableStates.
            if (chkEnable.CheckState == CheckState.Indeterminate) {
                if (m_bTagDisableStates == null || m_bTagDisableStates.Length == 0) {
                    return;
                }
                int cnt = 0;
                string keyName;
                TagEntry tag;
                // cnt advances for every selected index, including entries with "!!!", so position
                // n of the selection always reads element n of m_bTagDisableStates.
                foreach(int index in lbEntryList.SelectedIndices) {
                    keyName = m_ListTag[index] as string;
                    // Entries containing "!!!" are not looked up as tags.
                    if (keyName.IndexOf(@"!!!") == -1) {
                        tag = m_DriverStorage.GetTag(keyName);
                        tag.IsDisabled = m_bTagDisableStates[cnt];
                    }
                    cnt++;
                }
                UpdateTagCount();
                lbEntryList.Refresh();
            }
        }

        private void chkEnable_CheckedChanged(object sender, 
            System.EventArgs e)
        {
            // When the code changes the checkbox, the new state is only recorded as the one to
            // revert to.
            if (m_bChangeEnable) {
                m_OrigCheckState = chkEnable.CheckState;
                return;
            }
            bool bDisable;
            // Unchecking disables the selected tags after the warnings below; checking enables
            // them with no prompt.
            if (chkEnable.Checked == false) {
                // Entries with "!!!" are taken off the count, and posSelItem ends on the last
                // selected real tag, which is the only one when the count is 1.
                int count = lbEntryList.SelectedItems.Count;
                int posSelItem = 0;
                foreach(int index in lbEntryList.SelectedIndices) {
                    if ((m_ListTag[index] as string).IndexOf("!!!") != -1) {
                        count--;
                    } else {
                        posSelItem = index;
                    }
                }
                if (count == 0) {
                    return;
                }
                if (count == 1) {
                    string selItem = m_ListTag[posSelItem] as string;
                    TagEntry tag = m_DriverStorage.GetTag(selItem);
                    string szMessage;
                    // For a name containing '[', the array message with the plain Name is used;
                    // otherwise the tag message with NameWithArray.
                    if (tag.NameWithArray.IndexOf('[') != -1) {
                        szMessage = m_RM.GetString("IOI_MSG_DISABLE_ARRAY") 
                                + tag.Name + ".";
                    } else {
                        szMessage = m_RM.GetString("IOI_MSG_DISABLE_TAG") 
                                + tag.NameWithArray + ".";
                    }
                    // With tracking on, that is m_bStopTrackInUseTag false, a warning appears only
                    // for an in-use tag; with tracking off the alternate warning appears for every
                    // tag. Any answer but Yes cancels.
                    if ((!m_bStopTrackInUseTag && tag.IsInUse
                        && MessageBox.Show(m_RM.GetString("IOI_MSG_WARN_DEL_TAG") 
                            + szMessage + m_RM.GetString("IOI_MSG_WARN_CONTINUE"), 
                        m_RM.GetString("IOI_TITLE_DISABLE_TAG"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) 
                            != DialogResult.Yes)
                        || (m_bStopTrackInUseTag && 
                            MessageBox.Show(m_RM.GetString("IOI_MSG_WARN_ALT_TAG") 
                            + szMessage + m_RM.GetString("IOI_MSG_WARN_CONTINUE"), 
                        m_RM.GetString("IOI_TITLE_DISABLE_TAG"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) 
                        != DialogResult.Yes))
                    { 
                        // The guard makes the handlers triggered by this assignment return early,
                        // so the checkbox goes back to its earlier state without changing tags.
                        m_bChangeEnable = true;
                        chkEnable.CheckState = m_OrigCheckState;
                        m_bChangeEnable = false;
                        return;
                    }
                    // The in-use change flag is set only while in-use tracking is on.
                    m_Changed = IOI_CHANGED_VALUE.CHANGED;
                    if (!m_bStopTrackInUseTag) {
                        m_bInUseTagChanged = true;
                    }
                } else {
                    ArrayList list = new ArrayList();
                    // Starting from m_bStopTrackInUseTag means that with tracking off the warning
                    // is always shown for several tags.
                    bool bIsInUse = m_bStopTrackInUseTag;
                    foreach(int index in lbEntryList.SelectedIndices) {
                        string selItem = m_ListTag[index] as string;
                        if (selItem.IndexOf("!!!") == -1) {
                            // Once one in-use tag is found, the short-circuit skips the remaining
                            // lookups.
                            if (!bIsInUse && m_DriverStorage.GetTag(selItem).IsInUse) {
                                bIsInUse = true;
                            }
                            list.Add(selItem);
                        }
                    }
                    if (bIsInUse) {
                        if ((!m_bStopTrackInUseTag && MessageBox.Show(
                            m_RM.GetString("IOI_MSG_WARN_DEL_TAGS") 
                            + m_RM.GetString("IOI_MSG_WARN_CONTINUE"), m_RM.GetString("IOI_TITLE_DISABLE_TAG"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                            || ( m_bStopTrackInUseTag && MessageBox.Show(
                            m_RM.GetString("IOI_MSG_WARN_ALT_TAG") 
                            + m_RM.GetString("IOI_MSG_WARN_CONTINUE"), m_RM.GetString("IOI_TITLE_DISABLE_TAG"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes))
                        {
                            m_bChangeEnable = true;
                            chkEnable.CheckState = m_OrigCheckState;
                            m_bChangeEnable = false;
                            return;
                        }
                    }
                    // For several tags the change flags are set only when m_bNewEntry is false,
                    // unlike the single-tag path.
                    if (!m_bNewEntry) {
                        m_Changed = IOI_CHANGED_VALUE.CHANGED; // changed
                        m_bInUseTagChanged = true;
                    }
                }
                bDisable = true;
            } else {
                bDisable = false;
            }
            TagEntry tagEntry;
            // The new flag is applied to every selected entry without "!!!", for both disabling
            // and enabling.
            foreach(int index in lbEntryList.SelectedIndices) {
                string selItem = m_ListTag[index] as string;
                if (selItem.IndexOf("!!!") == -1) {
                    tagEntry = m_DriverStorage.GetTag(selItem);
                    tagEntry.IsDisabled = bDisable;
                }
            }
            // The applied state becomes the one a later cancelled prompt returns to.
            m_OrigCheckState = chkEnable.CheckState;
            UpdateTagCount();
            lbEntryList.Refresh();
        }

        private void btOptimize_Click(object sender, System.EventArgs e)
        {
            bool bDisable = false;
            bool bEnable = false;
            uint tCount = m_DriverStorage.TagCount;
            TagEntry tag;
            // The scan stops at the first tag that is unused and enabled; until then it records
            // whether any tag is disabled.
            for (int i = 0; i < tCount; i++)
            {
                tag = m_DriverStorage.GetTag(i);
                if (!tag.IsInUse && !tag.IsDisabled )
                {
                    bDisable = true;
                    break;
                }
                if (tag.IsDisabled)
                {
                    bEnable = true;
                }
            }
            // Disabling takes priority: with tags A in use and B unused, both enabled, only B
            // becomes disabled after Yes.
            if( bDisable ) {
                if (MessageBox.Show(m_RM.GetString("OPTIMIZE_TAG_MSG"),
                        m_RM.GetString("OPTIMIZE_TAG_TITLE"), 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) 
                {
                    return;
                }
                for (int i = 0; i < tCount; i++)
                {
                    tag = m_DriverStorage.GetTag(i);
                    if (!tag.IsInUse && !tag.IsDisabled )
                    {
                        tag.IsDisabled = true;
                    }
                }
            }
            else if (bEnable)
            {
                // Only tags that are both unused and disabled are enabled again; disabled tags
                // that are in use stay disabled.
                if (MessageBox.Show(m_RM.GetString("OPTIMIZE_TAG_MSG_R"),
                        m_RM.GetString("OPTIMIZE_TAG_TITLE"), 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) 
                {
                    return;
                }
                for (int i = 0; i < tCount; i++)
                {
                    tag = m_DriverStorage.GetTag(i);
                    if (!tag.IsInUse && tag.IsDisabled)
                    {
                        tag.IsDisabled = false;
                    }
                }
            }
            else
            {
                // With nothing to change, no prompt is shown and the list is not redrawn.
                return;
            }
            UpdateTagCount();
            lbEntryList.Refresh();
        }

        private void menuCreateStr_Click(object sender, System.EventArgs e) 
        {
            if (!m_bEnableEdit) {
                return;
            }
            if (m_bDataTypeMode) {
                ListBoxItem typeItem = (ListBoxItem)lbEntryList.SelectedItem;
                // Indexes below BaseTypeCount are base types, so only later types can get a
                // struct.
                if (typeItem != null && typeItem.Index >= m_DriverStorage.BaseTypeCount) {
                    DataTypeEntry dataType = m_DriverStorage.GetDataType(typeItem.Index);
                    // The dialog receives the storage, a name built from the type's name and the
                    // "_Struct" suffix, and the custom string size.
                    StringStructNameDlg dlg = new StringStructNameDlg(m_DriverStorage,
                        m_DriverStorage.GetDTNameWithSuffix(dataType.Name, "_Struct"),
                        dataType.CustomStringSize);
                    if (dlg.ShowDialog() == DialogResult.OK) {
                        // After OK the filters are rebuilt first, so the added struct is in the
                        // list before it is searched for and selected.
                        UpdateFilters();
                        lbEntryList.SetSelected(lbEntryList.FindString(dlg.AddedName), true);
                    }
                }
            }
        }

        private void lbEntryList_MouseDown(object sender, 
            System.Windows.Forms.MouseEventArgs e)
        {
            // The popup menu is offered only while editing is enabled and data types are listed.
            if (!m_bEnableEdit || !m_bDataTypeMode) {
                return;
            }
            if (e.Button == MouseButtons.Right) {
                Point point = new Point(e.X, e.Y);
                // IndexFromPoint gives -1 when no item is at the point.
                int index = lbEntryList.IndexFromPoint(point);
                if (index == -1) {
                    return;
                }

                Rectangle itemRect = lbEntryList.GetItemRectangle(
                    lbEntryList.Items.Count - 1);
                // Only clicks above the bottom edge of the last item go on to the menu.
                if (e.Y < itemRect.Bottom)  {
                    // Setting -1 first clears any multiple selection, so only the right-clicked
                    // item stays selected for menuCreateStr_Click to read.
                    lbEntryList.SelectedIndex = -1;
                    lbEntryList.SelectedIndex = index;
                    ListBoxItem typeItem = (ListBoxItem)lbEntryList.SelectedItem;
                    if (typeItem != null && typeItem.Index >= m_DriverStorage.BaseTypeCount) {
                        DataTypeEntry dataType = m_DriverStorage.GetDataType(
                            typeItem.Index);
                        // The menu appears only for a type with a custom string size above 0.
                        if (dataType != null && dataType.CustomStringSize > 0) {
                            ContextMenu popupMenu = new ContextMenu();
                            MenuItem menuCreateStr = new MenuItem();
                            menuCreateStr.Text = m_RM.GetString("IOI_MENU_CREATE_STRUCT");
                            menuCreateStr.Click += 
                                new System.EventHandler(this.menuCreateStr_Click);
                            popupMenu.MenuItems.Add(menuCreateStr);
                            // The menu opens at the click point, in the list box's coordinates.
                            popupMenu.Show(lbEntryList, point);
                        }
                    }
                }
            }
        }
    }
}
