/*
 * Edit logic for the IO Import entry form: Initialize loads m_DriverStorage for one IO file and
 * can import an L5K or CSV/TXT file, then either saves straight away or sets up the form. The
 * button handlers work in tag or structure mode and open DataType or TagEdit dialogs that change
 * m_DriverStorage. After each change the per-scope lists, the filters and lbEntryList are rebuilt
 * from storage, and m_ListTag holds one key per list row. OnOK checks the name and saves the data
 * back to the EXT file. The helpers at the end read L5K text with a StreamReader, where each
 * helper consumes lines until a closing mark.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.IO;
using BradeVel.BaseClasses;

namespace BradeVel.Drivers.ROC_ETIP
{
    /// <summary>
	/// Class used to display the list of IO Import entries
	/// and perform edits.
	/// </summary>
	public partial class IOIEntryList : System.Windows.Forms.Form
	{
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base call always
            // runs so the form's own handles are freed in both cases.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// This function cell DriverStorage to update dataType count and show.
        /// </summary>
        private void UpdateDataTypeCount()
        {
            // The count itself is kept by m_DriverStorage; the form only asks for a refresh.
            m_DriverStorage.UpdateDataTypeCount();
        }

        /// <summary>
        /// This function update tag count and show
        /// </summary>
        private void UpdateTagCount()
        {
            // Index 0 is the controller scope, so the count starts at 1, and each name in each
            // Scope adds one program scope; e.g. one Scope with three names gives 4 entries,
            // indexes 0 to 3.
            int scopeCount = 1;
            foreach (Scope scope in m_DriverStorage.ScopeList)
            {
                scopeCount += scope.Names.Count;
            }

            // Both lists are rebuilt on every call, so every scope comes back expanded and any
            // collapsed state set before is lost.
            m_ScopeExpandList = new ArrayList();
            m_ScopeTagCountList = new ArrayList();
            for(int i = 0; i < scopeCount; i++)
            {
                m_ScopeExpandList.Add(true);
                // The loop index is passed as the ushort scope index, so entry i of
                // m_ScopeTagCountList is the tag count of scope i in the same order as
                // m_ScopeExpandList.
                m_ScopeTagCountList.Add(m_DriverStorage.GetScopeTagCount((ushort)i));
            }
        }

        /// <summary>
        /// This function update the combo box which is used for filtering of user-defined structure.
        /// </summary>
        private void UpdateScope()
        {
            // The combo layout is fixed: item 0 is the "all" text, item 1 is Controller, then one
            // "PRG:" item for each name of the first Scope, then "All Programs"; e.g. names A and
            // B give All, Controller, PRG:A, PRG:B, All Programs.
            cmbScope.Items.Clear();
            cmbScope.Items.Add(m_RM.GetString("IOILIST_CMB_ALL"));
            cmbScope.Items.Add("Controller");

            // With no scopes only the first two items exist, and "All Programs" is not added.
            if (m_DriverStorage.ScopeCount > 0)
            {
                foreach (string name in (m_DriverStorage.ScopeList[0] as Scope).Names)
                {
                    cmbScope.Items.Add("PRG:"+name);
                }
                cmbScope.Items.Add("All Programs");
            }
            // The filter always returns to item 0 after a rebuild, and the width is then fitted to
            // the longest item.
            cmbScope.SelectedIndex = 0;
            DriverStorage.AdjustComboBoxWidth(cmbScope);
        }

        /// <summary>
		/// Initialize the dialog
		/// </summary>
		/// <param name="ExtFile">The EXT file object</param>
		/// <param name="XMLSettings">The XML settings object</param>
		/// <param name="IOFILEIndex">The index of the IO file to load</param>
		/// <param name="strName">The name of the entry</param>
		/// <param name="bEnableEdit">flag to indicate that we are editing and not viewing data</param>
		/// <param name="bSupportRenameVariable">flag to indicate that tags may be renamed</param>
		/// <param name="bNewEntry">flag to indicate that we are adding entirely new entry/model</param>
		/// <param name="strFileName">The L5K/CSV file to import <default = null></param>
		/// <param name="importRange">The range of data to import from the file</param>
		/// <param name="bControllerScopeOnly">flag to import the controller scope only</param>
		/// <param name="bCreateStringStruct">flag to create string structures on import</param>
		/// <param name="lSeparator">The separator used in CSV files</param>
		/// <param name="usModel">The PLC model</param>
		/// <returns>One of the INIT_RET_VALUE values, see type for details.</returns>
        public INIT_RET_VALUE Initialize(EXTFile ExtFile, XMLFile XMLSettings, ushort IOFILEIndex, string strName, bool bEnableEdit,
                                         bool  bSupportRenameVariable, bool bNewEntry, string strFileName, IMPORT_DATA_RANGE importRange,
                                         bool bControllerScopeOnly, bool bCreateStringStruct, int lSeparator, ushort usModel)
		{
            // Order matters here: storage must load before in-use info is applied and before the
            // counts and filters are built from it. A load failure returns FAILED before any
            // control is set up.
            m_EXTFile = ExtFile;
            m_XMLSettings = XMLSettings;

            txtName.Text = strName;
            if (!m_DriverStorage.Load(m_EXTFile, IOFILEIndex))
            {
                return INIT_RET_VALUE.FAILED;
            }

            // Marks the tags in m_UsedTagList as in use inside storage, so the dialogs can see
            // which tags are referenced.
            m_DriverStorage.ApplyTagInUseInfo(m_UsedTagList);

            UpdateTagCount();
            UpdateFilters();
            
			// With a file name the data is imported, and then a silent save is tried. If it
			// succeeds the caller gets VALID_NO_DLG and does not need to show the form. If the
			// save fails, setup falls through and the form opens with the imported data.
			if (strFileName != null)
			{
				if (!ImportFile(strFileName, importRange, bControllerScopeOnly, bCreateStringStruct, true, lSeparator, usModel))
                {
                    return INIT_RET_VALUE.FAILED;
                }

				// OnOK(true) gives no message on zero enabled tags and keeps saving under the old
				// name when the name is invalid.
				if (OnOK(true))
				{
					m_Changed = IOI_CHANGED_VALUE.CHANGED;
					return INIT_RET_VALUE.VALID_NO_DLG;
				}
			}

            //remember the settings that we need throughout the dialog
            m_bEnableEdit = bEnableEdit;

            //if it's (only) in view mode, then disable the controls and update the buttons
            btAddTag.Enabled = m_bEnableEdit;
            txtName.Enabled = m_bEnableEdit;
            btImport.Enabled = m_bEnableEdit;
            cmbVer.Enabled = m_bEnableEdit;

            //save these for later use
            m_bNewEntry = bNewEntry;
            m_bSupportRenameVariable = bSupportRenameVariable;

            // For model 5 the version label and combo are hidden and disabled. Any other model
            // fills the combo from the loaded PLCVersion.
            if(usModel == 5)
            {
                lblVer.Visible = false;
                cmbVer.Visible = false;
                cmbVer.Enabled = false;
            }
            else
            {
                SetVersionCombo(m_DriverStorage.PLCVersion);
            }

            // The scope combo is filled last, after storage holds all loaded and imported scopes.
            UpdateScope();
			return INIT_RET_VALUE.VALID;
		}

        /// <summary>
        /// This function is the handler response for click on the add button.
        /// It adds a structure or a tag according to if current state is dataType mode or not.
        /// </summary>
        private void btAddClick(object sender, System.EventArgs e)
        {
            // m_bDataTypeMode selects which kind of entry the list shows, so the same button adds
            // a structure or a tag.
            if (m_bDataTypeMode)
            {
                AddStructure();
            }
            else
            {
                AddTag();
            }
        }

        /// <summary>
        /// This function show AddDataType dialog and wait for input.
        /// </summary>
        private void AddStructure()
        {
            OperatingSystem os = Environment.OSVersion; 
            DataTypeDlg addStructure;      

            if((os.Version.Major >= 6) && (os.Version.Minor >= 1))
            {
                addStructure = new DataType();
            }
            else
            {
                addStructure = new DataType();
            }            

            // On OK the filters are rebuilt so the new structure appears. It is then selected by
            // name through FindString, which matches the first item that begins with that text.
            addStructure.Initialize(m_DriverStorage);
            if (addStructure.ShowDialog() == DialogResult.OK)
            {
                UpdateFilters();
                lbEntryList.SetSelected(lbEntryList.FindString(addStructure.DataTypeName), true);
            }
        }

        /// <summary>
        /// This function shows TagEdit dialog and wait for input to add tag.
        /// </summary>
        private void AddTag()
        {
            // When the filter combo shows a specific data type (Index 0 or above), the new tag
            // starts with that type; a negative Index leaves the dialog default.
            TagEdit tagDlg = new TagEdit(m_DriverStorage);

            ListBoxItem item = (ListBoxItem)cboFilter.SelectedItem;
            if (item != null && item.Index >= 0)
            {
                tagDlg.DataType = (ushort)item.Index;
            }
            if (tagDlg.ShowDialog() == DialogResult.OK)
            {
                m_DriverStorage.AddTag(tagDlg.TagEntry);

                // When a type filter is active and the new tag has a different type, the filter
                // combo is reset with -1 rather than the list being rebuilt here. Otherwise the
                // tag's scope is marked expanded and counts and list are rebuilt.
                if (item != null && item.Index != -1 && tagDlg.TagEntry.DataType != item.Index)
                {
                    SelectDataTypeInCombo(-1, cboFilter);
                }
                else
                {
                    m_ScopeExpandList[tagDlg.TagEntry.ScopeIndex] = true;
                    UpdateTagCount();
                    UpdateList();
                }

                // SelectTagItem finds the new row by its scope-and-name key, whichever branch
                // rebuilt the list.
                SelectTagItem(tagDlg.TagEntry);
            }
        }

        /// <summary>
        /// This function is the handler response for click on the delete button.
        /// It's according to if current state is dataType mode or not.
        /// </summary>
        private void btDeleteClick(object sender, System.EventArgs e)
        {
            // As with adding, the mode flag decides whether the selection holds structures or
            // tags.
            if (m_bDataTypeMode)
            {
                DeleteStructure();
            }
            else
            {
                DeleteTag();
            }
        }

        /// <summary>
        /// This function note user to confirm to delete selected user-defined structure.
        /// </summary>
        private void DeleteStructure()
        {
            // With one selected structure, its storage index comes from the ListBoxItem, not from
            // the row position. A confirmed delete is passed to DeleteDataType with its flag set
            // to false.
            if (lbEntryList.SelectedItems.Count == 1)
            {
                ushort index = (ushort)((ListBoxItem)lbEntryList.Items[lbEntryList.SelectedIndex]).Index;

                if (MessageBox.Show(this, m_RM.GetString("IOI_MSG_DELETE_STRUCTURE") +
                        lbEntryList.SelectedItem.ToString() + ".",
                    m_RM.GetString("IOI_TITLE_DELETE_STRUCTURE"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                string firstUsedTagName;
                DATATYPE_ERR res = m_DriverStorage.DeleteDataType(index, out firstUsedTagName, false);
                switch (res)
                {
                    // A structure used by tags is not deleted. If the user agrees, the form
                    // switches to tag mode and filters by this type so the tags using it are
                    // shown.
                    case DATATYPE_ERR.ERR_IN_USE:
                        if (MessageBox.Show(m_RM.GetString("STRUCTURE_USED_TAG"),
                            m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (m_bDataTypeMode)
                            {
                                m_bDataTypeMode = false;
                                radioTag.Checked = true;
                                radioDataType.Checked = false;
                                UpdateFilters();
                            }

                            SelectDataTypeInCombo(index, cboFilter);
                            return;
                        }

                        return;
                    // ERR_SUB_DT means another structure uses this one; firstUsedTagName fills the
                    // message.
                    case DATATYPE_ERR.ERR_SUB_DT:
                        MessageBox.Show(string.Format(m_RM.GetString("STRUCTURE_USED_STRUCTURE"), firstUsedTagName),
                            m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    case DATATYPE_ERR.VALID:
                        UpdateFilters();
                        SelectDataTypeInCombo(-1, cboFilter);
                        return;
                }

                // Reached only when DeleteDataType returns a value none of the cases above handle,
                // since each of those cases returns.
                UpdateList();
                AdjustAfterSelection();
            }
            else if (lbEntryList.SelectedItems.Count > 1)
            {
                if (MessageBox.Show(this, m_RM.GetString("DELETE_ALL_STRUCTURES"),
                    m_RM.GetString("IOI_TITLE_DELETE_STRUCTURE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                ArrayList deletedStructList = new ArrayList();
                // DeleteDataTypes gets an enumerator over the selected items and fills
                // deletedStructList. A non-empty list gives the error message with its count, so
                // it holds the structures left in place.
                m_DriverStorage.DeleteDataTypes(lbEntryList.SelectedItems.GetEnumerator(), deletedStructList);
                if (deletedStructList.Count > 0)
                {
                    MessageBox.Show(string.Format(m_RM.GetString("DELETE_ALL_STRUCTURES_ERROR"), deletedStructList.Count),
                        m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // SelectedItems still holds the selection from before the delete. If not every
                // selected item is in the list, some were removed, so the list is rebuilt and the
                // remaining names are selected again.
                if (deletedStructList.Count != lbEntryList.SelectedItems.Count)
                {
                    UpdateList();
                    foreach (string deleteStruct in deletedStructList)
                    {
                        lbEntryList.SetSelected(lbEntryList.FindString(deleteStruct), true);
                    }
                    AdjustAfterSelection();
                }
            }
        }

        /// <summary>
        /// The function is used to process the delete tag function
        /// </summary>
        private void DeleteTag()
        {
            // First pass: rows whose key contains "!!!" are not tags and are not counted, and
            // lastSelIndex keeps the last real tag row; e.g. three selected rows, one of them
            // marked, give iSelected 2 and the multi-delete path.
            int iSelected = lbEntryList.SelectedItems.Count;
            int lastSelIndex = 0;
            foreach (int index in lbEntryList.SelectedIndices)
            {
                if ((m_ListTag[index] as string).IndexOf("!!!") != -1)
                {
                    iSelected--;
                    continue;
                }
                lastSelIndex = index;
            }
            if (iSelected == 0) return;

            TagEntry tag = null;

            // For one tag the message uses array wording when NameWithArray contains '['. For an
            // entry that already exists the user must confirm and m_Changed becomes CHANGED; a new
            // entry is deleted without asking.
            if (iSelected == 1)
            {
                string tagName = m_ListTag[lastSelIndex] as string;
                TagEntry tagEntry = m_DriverStorage.GetTag(tagName);

                string warningTag;
                if (tagEntry.NameWithArray.IndexOf('[') != -1)
                {
                    warningTag = m_RM.GetString("IOI_MSG_DELETE_ARRAY") + tagEntry.Name + ".";     
                }
                else
                {
                    warningTag = m_RM.GetString("IOI_MSG_DELETE_TAG") + tagEntry.NameWithArray + ".";
                }
                if (!m_bNewEntry)
                {
                    if (MessageBox.Show(this, m_RM.GetString("IOI_MSG_WARN_PLC_TAG") + warningTag,
                        m_RM.GetString("IOI_TITLE_DELETE_TAG"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)               
                    {
                        return;
                    }

                    m_Changed = IOI_CHANGED_VALUE.CHANGED;                    
                }

                tag = m_DriverStorage.DeleteTag(tagName);
            }
            else
            {
                // The multi-delete confirmation and change marking follow the same rule: only
                // existing entries ask and mark CHANGED.
                if (!m_bNewEntry)
                {
                    if (MessageBox.Show(this, m_RM.GetString("IOI_MSG_WARN_PLC_TAG") + m_RM.GetString("DELETE_ALL_TAGS"),
                        m_RM.GetString("IOI_TITLE_DELETE_TAG"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }

                    m_Changed = IOI_CHANGED_VALUE.CHANGED;
                }

                // The marked rows are skipped again, so only real tag keys reach DeleteTags.
                ArrayList deleteTags = new ArrayList();
                foreach (int index in lbEntryList.SelectedIndices)
                {
                    string tagName = m_ListTag[index] as string;
                    if (tagName.IndexOf("!!!") != -1)
                    {
                        continue;
                    }
                    deleteTags.Add(tagName);
                }
                // sort ignore case
                deleteTags.Sort(new UpperCompare());

                // DeleteTags returns a TagEntry that is selected after the rebuild when it is not
                // null; with none returned, no row is selected here.
                tag = m_DriverStorage.DeleteTags(deleteTags.GetEnumerator());
            }
            UpdateTagCount();
            UpdateList();
            if (tag != null)
            {
                SelectTagItem(tag);
            }
            AdjustAfterSelection();
        }

        /// <summary>
        /// m_ListTag runs parallel to lbEntryList rows and uses keys of the scope index as four hex
        /// digits, "!", and the upper-cased name; e.g. scope 2 and name Motor1 give "0002!MOTOR1".
        /// When no key matches, the selection is left unchanged.
        /// </summary>
        private void SelectTagItem(TagEntry tag)
        {
            string itemText;

            itemText = tag.ScopeIndex.ToString("X4") + "!" + tag.Name.ToUpper();
            
            int index = m_ListTag.IndexOf(itemText);
            if (index != -1)
            {
                lbEntryList.SelectedIndex = index;
            }
        }

        /// <summary>
        /// The handler response for click in the edit button.
        /// According to if current state is dataType mode
        /// </summary>
        private void btEditClick(object sender, System.EventArgs e)
        {
            // In structure mode only items with Index at or above BaseTypeCount are edited; base
            // types and an empty selection do nothing.
            if (m_bDataTypeMode)
            {
                ListBoxItem item = (ListBoxItem)lbEntryList.SelectedItem;
                if (item != null && item.Index >= m_DriverStorage.BaseTypeCount)
                {
                    EditStructure();
                }
                else
                {
                    return;
                }
            }
            else
            {
                EditTag();
            }
        }

        /// <summary>
        /// This function shows AddDataType dialog and wait for input to edit a user-defined structure
        /// </summary>
        private void EditStructure()
        {
			// In view-only mode the structure opens read-only (third argument true), and no in-use
			// checks are made.
			if (!m_bEnableEdit)
			{
				DataType viewStructure = new DataType();
                viewStructure.Initialize(m_DriverStorage, lbEntryList.Text, true);
                viewStructure.ShowDialog();
				return;
			}

            // Before any edit the structure must be unused. A use by another structure only warns,
            // and a use by tags only offers to switch to tag mode filtered by this type. In both
            // cases the editor is never opened.
            ushort index = (ushort)((ListBoxItem)lbEntryList.Items[lbEntryList.SelectedIndex]).Index;
            string firstUsedTagName;
            DATATYPE_ERR res = m_DriverStorage.IsDataTypeInUse(index, out firstUsedTagName);
            if(res == DATATYPE_ERR.ERR_SUB_DT)
            {
                MessageBox.Show(string.Format(m_RM.GetString("STRUCTURE_USED_STRUCTURE"), firstUsedTagName),
                    m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (res == DATATYPE_ERR.ERR_IN_USE)
            {
                if (MessageBox.Show(m_RM.GetString("STRUCTURE_USED_TAG"),
                    m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    m_bDataTypeMode = false;
                    radioTag.Checked = true;
                    radioDataType.Checked = false;
                    UpdateFilters();

                    SelectDataTypeInCombo(index, cboFilter);
                }
                return;
            }

            OperatingSystem os = Environment.OSVersion;
            DataTypeDlg editStructure;

            if((os.Version.Major >= 6) && (os.Version.Minor >= 1))
            {
                editStructure = new DataType();
            }
            else
            {
                editStructure = new DataType();
            }            

			// Only an unused structure reaches here, and it opens editable (third argument false);
			// on OK the filters are rebuilt and the edited name is selected again.
			editStructure.Initialize(m_DriverStorage, lbEntryList.Text, false);
			if (editStructure.ShowDialog() == DialogResult.OK)
			{
				UpdateFilters();
	            lbEntryList.SetSelected(lbEntryList.FindString(editStructure.DataTypeName), true);
			}
		}

        /// <summary>
        /// This function shows TagEdit dialog and wait for input to edit a tag.
        /// </summary>
        private void EditTag()
        {
            // The first selected row without "!!!" is taken. The hex digits before its first '!'
            // are parsed into dataType; e.g. "000A!PUMP" gives 10.
            string strTag = null;
            ushort dataType = 0;
            foreach (int index in lbEntryList.SelectedIndices)
            {
                strTag = m_ListTag[index] as string;
                if (strTag.IndexOf("!!!") != -1)
                {
                    strTag = null;
                    continue;
                }
                dataType = ushort.Parse(strTag.Substring(0, strTag.IndexOf("!")), NumberStyles.AllowHexSpecifier);
                break;
            }
            if (strTag == null) return;

			if (!m_bEnableEdit)
			{
				// In view-only mode TagEdit opens with its edit flag false and nothing is written
				// back.
				TagEdit viewTag = new TagEdit(m_DriverStorage, strTag, dataType, false, m_bStopTrackInUseTag, m_bSupportRenameVariable, m_Changed);
				viewTag.ShowDialog();
				return;
			}

			TagEntry tag = m_DriverStorage.GetTag(strTag);
			if (tag == null) return;
			// This is the form of the name held in m_UsedTagList: the bare name for controller
			// scope 0, otherwise the prefixed scope name, a dot and the tag name.
			string tagName = tag.ScopeIndex == 0 ? tag.Name : m_DriverStorage.GetScopeNameWithPrefix(tag.ScopeIndex) + "." + tag.Name;
            TagEdit tagDlg = new TagEdit(m_DriverStorage, strTag, dataType, true, m_bStopTrackInUseTag, m_bSupportRenameVariable, m_Changed);
			if (tagDlg.ShowDialog() == DialogResult.OK)
			{
				// When the dialog changed the in-use state and the tag is in m_UsedTagList,
				// m_bInUseTagChanged is set and that entry is rewritten in the same scope-prefixed
				// form.
				if (tagDlg.InUseChanged)
				{
					int index = m_UsedTagList.IndexOf(tagName);
					if (index != -1)
					{
						m_bInUseTagChanged = true;
						string usedTagName = tag.ScopeIndex == 0 ? tag.Name : m_DriverStorage.GetScopeNameWithPrefix(tag.ScopeIndex) + "." + tag.Name;
						m_UsedTagList[index] = usedTagName;
					}
				}

				// The dialog's change value replaces m_Changed. A rename is applied in place with
				// EditTag. Any other result replaces the tag by deleting the old key and adding
				// the dialog's entry.
				m_Changed = tagDlg.Changed;
				if (m_Changed == IOI_CHANGED_VALUE.RENAMED)
				{
					m_DriverStorage.EditTag(strTag, tagDlg.TagEntry);
				}
				else
				{
					m_DriverStorage.DeleteTag(strTag);
					m_DriverStorage.AddTag(tagDlg.TagEntry);
				}

				UpdateTagCount();
				UpdateList();
				SelectTagItem(tagDlg.TagEntry);
			}
        }

        /// <summary>
        /// This function is the response to view(->edit) button, used for displaying the structure.
        /// </summary>
        private void btViewClick(object sender, System.EventArgs e)
        {
            // In structure mode exactly one selection is needed. A structure opened read-only can
            // report ReadOnly false after OK, and then the filters are rebuilt and the filter
            // combo is reset.
            if (m_bDataTypeMode)
            {
                if (lbEntryList.SelectedItems.Count != 1) return;
                DataType viewStructure = new DataType();
                viewStructure.Initialize(m_DriverStorage, lbEntryList.Text, true);
                if (viewStructure.ShowDialog() == DialogResult.OK)
                {
                    if (!viewStructure.ReadOnly)
                    {
                        UpdateFilters();

                        SelectDataTypeInCombo(-1, cboFilter);
                    }
                }
            }
            else
            {
                // In tag mode the first selected row without "!!!" is read the same way as in
                // EditTag, but TagEdit always opens with its edit flag false.
                string strTag = null;
                ushort dataType = 0;
                foreach (int index in lbEntryList.SelectedIndices)
                {
                    strTag = m_ListTag[index] as string;
                    if (strTag.IndexOf("!!!") != -1)
                    {
                        continue;
                    }
                    dataType = ushort.Parse(strTag.Substring(0, strTag.IndexOf("!")), NumberStyles.AllowHexSpecifier);
                    break;
                }
                if (strTag == null) return;

                TagEdit viewTag = new TagEdit(m_DriverStorage, strTag, dataType, false, m_bStopTrackInUseTag, m_bSupportRenameVariable, m_Changed);
                viewTag.ShowDialog();
            }
        }

        /// <summary>
        /// This function checks if the user editor is fully filled and listed components 
        /// are valid and store their values, then close the dialog.
        /// </summary>
        private void btOKClick(object sender, System.EventArgs e)
        {
			// In view-only mode the form closes with Cancel so the caller treats nothing as
			// changed.
			if (!m_bEnableEdit)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			// A failed check or save keeps the form open.
			if (!OnOK(false)) return;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// This function checks if the user editor is fully filled and listed components 
        /// are valid and store their values
        /// </summary>
        /// <param name="bImport">A flag to identify calling from import</param>
		/// <returns>true = everything went OK</returns>
        private bool OnOK(bool bImport)
        {
            // At least one enabled tag is required. From an import this fails without a message.
            if (m_DriverStorage.GetEnableTagCount() == 0)
            {
                if (!bImport)
                {
                    MessageBox.Show(string.Format(m_RM.GetString("TAG_DATA_ONE"), txtName.Text), m_RM.GetString("TAG_DATA_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

				return false;
            }

            // The current model name is the baseline for the checks below. When it is empty, the
            // EXT file's next generated name is used instead.
            string strOriginal = m_EXTFile.GetModelName(m_DriverStorage.FILEIndex);
            if (strOriginal == null || strOriginal.Length == 0)
            {
                string strName;
                m_EXTFile.GetNextName(out strName);
                strOriginal = strName;
            }
            //check name
            if (txtName.Text != strOriginal && m_EXTFile.IsNameInUse(txtName.Text))
            {
                // A name held by another model is refused and reset to the baseline; keeping the
                // baseline itself is always allowed.
                MessageBox.Show(string.Format(m_RM.GetString("IOI_MSG_FILE_NAME_EXISTS"), txtName.Text), m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtName.Text = strOriginal;
                txtName.Select();
                return false;
            }

            // An invalid name is reset to the baseline. An interactive save stops here, but an
            // import keeps saving under the baseline name.
            if (!m_EXTFile.IsNameValid(txtName.Text, bImport))
            {
                txtName.Text = strOriginal;
                txtName.Select();
                if (!bImport)
                {
                    return false;
                }
            }

            //save the data
            m_DriverStorage.Name = txtName.Text;
            // The name is written to storage and to the EXT model entry before Save, so it stays
            // set even when Save returns false.
            m_EXTFile.SetModelName(m_DriverStorage.FILEIndex, m_DriverStorage.Name);

            if (!m_DriverStorage.Save(m_EXTFile))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function returns the short form of the given path, or null if it can't be obtained
        /// </summary>
        private string GetShortPath(string path)
        {
            // Asks the Windows GetShortPathName function for the 8.3 form in a 1024-character
            // buffer; a zero return means failure and gives null.
            StringBuilder shortPath = new StringBuilder(1024);
            if (NativeMethods.GetShortPathName(path, shortPath, (uint)shortPath.Capacity) == 0)
            {
                return null;
            }
            return shortPath.ToString();
        }

        /// <summary>
        /// The function is the entry to all of the import processors.
        /// It processes the import request for L5K/CSV formats files
        /// </summary>
        /// <param name="strFileName">The L5K/CSV/TXT file to import</param>
        /// <returns>
        /// A flag is used to indicate if everything went OK(true), return false.
        /// </returns>
        private bool ImportFile(string strFileName, IMPORT_DATA_RANGE range, bool bImportControllerOnly,
                                bool bCreateStringStruct, bool bForceUpdate, int lSeparator, ushort usModel)
        {
            // The file type is the text after the last '.', and it is compared without regard to
            // case below; e.g. "C:\data\Line1.csv" gives "csv".
            string strLongFileName = strFileName;
            string strFileType = strLongFileName.Substring(strLongFileName.LastIndexOf(".") + 1);
            bool bRet;

            // set default name if it is not selected
            if (m_DriverStorage.TagCount == 0)
            {
                // Only an entry with no tags gets a default name, taken from the file name without
                // folder or extension; e.g. "C:\data\Line1.csv" gives pos 8 and len 13-8=5, so
                // "Line1". It is applied only if valid and not in use.
                int pos = strLongFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                int len = strLongFileName.LastIndexOf(".") - pos;
                string strName = strLongFileName.Substring(pos, len);
                if (m_EXTFile.IsNameValid(strName, true) && !m_EXTFile.IsNameInUse(strName))
                {
                    txtName.Text = strName;
                }
            }

            // Layout is suspended during the import so control updates are batched until
            // ResumeLayout.
            SuspendLayout();

            bRet = true;
            if (string.Compare(strFileType, "L5K", true) == 0)
            {
                if (File.Exists(strLongFileName))
                {
                    bRet = ImportL5K(strLongFileName, range, bImportControllerOnly, bCreateStringStruct, bForceUpdate);
                }
                else
                {
                    MessageBox.Show(string.Format(m_RM.GetString("IOI_CSV_EXPORT_OPEN_READ_ERROR"), strLongFileName),
                        m_RM.GetString("TAG_DATA_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    bRet = false;
                }
            }
            else if (string.Compare(strFileType, "CSV", true) == 0 || string.Compare(strFileType, "TXT", true) == 0)
            {
                // CSV and TXT files are opened through their short path. It is split at the last
                // separator into a folder and a file part, and ImportCSV also gets the original
                // long name. When no short path can be had, the open-error message is shown.
                string shortPath = GetShortPath(strLongFileName);
                if (shortPath != null)
                {
                    string strOrigFile = strLongFileName;
                    strLongFileName = shortPath;
                    int pathSep = strLongFileName.LastIndexOf(Path.DirectorySeparatorChar);
                    string strPath = strLongFileName.Substring(0, pathSep);
                    string strPart = strLongFileName.Substring(pathSep + 1);
                    bRet = ImportCSV(strPart, strPath, range, strOrigFile, bImportControllerOnly, bForceUpdate, lSeparator, usModel);
                }
                else
                {
                    MessageBox.Show(string.Format(m_RM.GetString("IOI_CSV_EXPORT_OPEN_READ_ERROR"), strLongFileName),
                        m_RM.GetString("TAG_DATA_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    bRet = false;
                }
            }
            else
            {
                // Any extension other than L5K, CSV or TXT is refused.
                MessageBox.Show(m_RM.GetString("TAG_DATA_FILE_TYPE_ERROR"), m_RM.GetString("TAG_DATA_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                bRet = false;
            }

            ResumeLayout();

            // The form is rebuilt whatever the result, since a failed import may already have
            // changed storage; the scope combo also returns to "All".
            UpdateTagCount();
            UpdateFilters();
            UpdateList();
            UpdateScope();
            AdjustAfterSelection();

            return bRet;
        }

        /// <summary>
        /// Each failed item is an ArrayList whose element 0 is the structure name. Names flagged by
        /// CheckInternalDTName (only when bFromRSLogix) and predefined names are kept as failed,
        /// and so is an ERR_SUB_DT result. Any other AddDataType result counts as added and raises
        /// addCount.
        /// </summary>
        private ArrayList RetryFailedDataType(ArrayList failedStructList, bool bFromRSLogix, ref int addCount)
        {
            int failedDTCount = failedStructList.Count;
            ArrayList failedList = new ArrayList();
            for (int i = 0; i < failedDTCount; i++)
            {
                if (bFromRSLogix)
                {                         
                    if(CheckInternalDTName((string)((ArrayList)failedStructList[i])[0]))
                    {
                        failedList.Add(failedStructList[i]);
                        continue;
                    }
                }

                if (DriverStorage.IsAnyPredefined((string)((ArrayList)failedStructList[i])[0]))
                {			                
                    failedList.Add(failedStructList[i]);			
                    continue;		        
                }

                bool bUpdated;
                if(m_DriverStorage.AddDataType((ArrayList)failedStructList[i], out bUpdated) == DATATYPE_ERR.ERR_SUB_DT)
                {
                    failedList.Add(failedStructList[i]);
                    continue;
                }

                if (bUpdated)
                {
                    m_bInUseTagChanged = true;
                }

                addCount = addCount + 1;
            }
            // The method calls itself again only when this pass added at least one item, so each
            // call has a shorter list. It stops at the first pass that adds nothing; e.g. with [B,
            // A] where B needs A, pass one adds A, pass two adds B, and pass three gets an empty
            // list.
            if (failedDTCount != failedList.Count)
            {
                // Adding dt which is dependent on other dt maybe failed by its dependency which is failed before.
                // If retry to add these kind of failed dt using last failed dt information,
                // It will be successful to add similar to arithmetic progression
                failedList = RetryFailedDataType(failedList, bFromRSLogix, ref addCount);
            }
            return failedList;
        }

        /// <summary>
        /// Trimmed next lines are appended directly, with no separator, until the joined text ends
        /// with endMark or the reader runs out. An empty curLine counts as ending, because both
        /// LastIndexOf and Length-1 are -1.
        /// </summary>
        private string InsureLineEndsWith(StreamReader sr, string curLine, char endMark)
        {
            if (curLine.LastIndexOf(endMark) != (curLine.Length - 1))
            {
                string nextLine;
                while ((nextLine = sr.ReadLine()) != null)
                {
                    curLine += nextLine.Trim();
                    if (curLine.LastIndexOf(endMark) == (curLine.Length - 1))
                    {
                        break;
                    }
                }
            }
            return curLine;
        }

        /// <summary>
        /// Only advances the reader past the line ending with endMark; nothing is returned. A blank
        /// trimmed line also satisfies the check.
        /// </summary>
        private void ReadUntilLineEndsWith(StreamReader sr, string curLine, char endMark)
        {
            if (curLine.LastIndexOf(endMark) != (curLine.Length - 1))
            {
                while ((curLine = sr.ReadLine()?.Trim()) != null)
                {
                    if (curLine.LastIndexOf(endMark) == (curLine.Length - 1))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The text before " := " must equal attrName exactly. The value runs from after " := " to
        /// the end of the line minus its last character; e.g. "Usage := Input," gives "Input".
        /// After a match, lines are still read until one ends with ')' or ';', so the reader is
        /// left after the attribute block.
        /// </summary>
        private string ReadAttribute(StreamReader sr, string curLine, string attrName)
        {            
            int pos;

            string strValue = null;
            while (true)
            {
                if (strValue == null)
                {
                    pos = curLine.IndexOf(" := ");
                    if (pos != -1)
                    {
                        string name =curLine.Substring(0, pos);
                        if(name == attrName)
                        {
                            strValue = curLine.Substring(pos + 4, curLine.Length - pos - 5);
                        }
                        else
                        {
                            strValue = null;
                        }
                    }
                }

                
                if (curLine.LastIndexOf(')') == (curLine.Length - 1) || curLine.LastIndexOf(';') == (curLine.Length - 1))
                {
                    break;
                }

                curLine = sr.ReadLine();
                if (curLine == null)
                {
                    break;
                }
                curLine = curLine.Trim();
            }
            return strValue;
        }

        /// <summary>
        /// Expects "name : type (attributes", as in "Speed : REAL (Usage := Input,". name and
        /// dataType are set before Usage is checked, but only Input or Output returns true. The
        /// reader is moved past the attribute block either way.
        /// </summary>
        private bool ReadAOIDTParam(StreamReader sr, string curLine, out string name, out string dataType)
        {            
            name = null;
            dataType = null;
            int pos = curLine.IndexOf(" : ");
            if (pos == -1)
            {
                return false;
            }
            name = curLine.Substring(0, pos);
            curLine = curLine.Substring(pos + 3);

            pos = curLine.IndexOf(" (");
            if (pos == -1)
            {
                return false;
            }
            dataType = curLine.Substring(0, pos);
            curLine = curLine.Substring(pos + 2);

            string strValue = ReadAttribute(sr, curLine, "Usage");
            if (strValue != null)
            {
                if (strValue == "Input" || strValue == "Output")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same "name : type (" split as a parameter. Any matching line returns true, and
        /// the rest of the declaration is read up to its ';' so the next loop step starts on a new
        /// declaration.
        /// </summary>
        private bool ReadAOILocalTag(StreamReader sr, string curLine, out string name, out string dataType)
        {            
            name = null;
            dataType = null;
            int pos = curLine.IndexOf(" : ");
            if (pos == -1)
            {
                return false;
            }
            name = curLine.Substring(0, pos);
            curLine = curLine.Substring(pos + 3);

            pos = curLine.IndexOf(" (");
            if (pos == -1)
            {
                return false;
            }
            dataType = curLine.Substring(0, pos);
            curLine = curLine.Substring(pos + 2);

            curLine = InsureLineEndsWith(sr, curLine, ';');

            return true;
        }

        /// <summary>
        /// Builds the same list shape as ReadDataType: the name, then member name and type pairs.
        /// bFromV16 puts EnableIn and EnableOut as BOOL first. A header that is neither form
        /// returns null.
        /// </summary>
        private ArrayList ReadAOIDataType(StreamReader sr, string curLine, bool bFromV16, ArrayList invalidDTList)
        {
            ArrayList userStructure = null;

            if (curLine.IndexOf("ADD_ON_INSTRUCTION_DEFINITION ") == 0)
            {
                // The name lies between the keyword and the next space; e.g.
                // "ADD_ON_INSTRUCTION_DEFINITION Valve (Revision := 1.0," gives "Valve". An
                // invalid name goes to invalidDTList and returns null without reading the body.
                string structName = curLine.Substring("ADD_ON_INSTRUCTION_DEFINITION ".Length,
                    curLine.IndexOf(" ", "ADD_ON_INSTRUCTION_DEFINITION ".Length) - "ADD_ON_INSTRUCTION_DEFINITION ".Length);

                if (!DriverStorage.IsValidEditName(structName))
                {
                    invalidDTList.Add(structName);
                    return null;
                }

                userStructure = new ArrayList();
                userStructure.Add(structName);

                if (bFromV16)
                {
                    userStructure.Add("EnableIn");
                    userStructure.Add("BOOL");
                    userStructure.Add("EnableOut");
                    userStructure.Add("BOOL");
                }

                // run through the structure contents
                bool bParamEntry = false;
                bool bLocalTag = false;
                while ((curLine = sr.ReadLine()) != null)
                {
                    curLine = curLine.Trim();

                    if (curLine.IndexOf("END_ADD_ON_INSTRUCTION_DEFINITION") == 0)
                    {
                        break;
                    }

                    // The section markers switch the flags, so members are taken only inside
                    // LOCAL_TAGS (all local tags) or PARAMETERS (only Input or Output usage).
                    if (curLine == "PARAMETERS")
                    {
                        bParamEntry = true;
                        continue;
                    }

                    if (curLine == "END_PARAMETERS")
                    {
                        bParamEntry = false;
                        continue;
                    }

                    if (curLine == "LOCAL_TAGS")
                    {
                        bLocalTag = true;
                        continue;
                    }

                    if (curLine == "END_LOCAL_TAGS")
                    {
                        bLocalTag = false;
                        continue;
                    }

                    string name;
                    string dataType;

                    //check for local tag
                    if (bLocalTag && ReadAOILocalTag(sr, curLine, out name, out dataType))
                    {
                        userStructure.Add(name);
                        userStructure.Add(dataType);                        
                    }

                    //check for parameters
                    if (!bParamEntry || !ReadAOIDTParam(sr, curLine, out name, out dataType))
                    {
                        continue;
                    }
                    userStructure.Add(name);
                    userStructure.Add(dataType);
                }
            }
            else if (curLine.IndexOf("ENCODED_DATA ") == 0 && curLine.IndexOf("ADD_ON_INSTRUCTION_DEFINITION") != -1)
            {
                // In the encoded form the structure starts at the line beginning with Name := "…",
                // and lines before it are ignored; e.g. Name := "Valve", gives Valve. Only
                // PARAMETERS entries are collected, up to END_ENCODED_DATA.
                bool bParamEntry = false;
                while ((curLine = sr.ReadLine()) != null)
                {
                    curLine = curLine.Trim();

                    if (curLine.IndexOf("END_ENCODED_DATA") == 0)
                    {
                        break;
                    }

                    if (curLine.IndexOf("Name := \"") == 0)
                    {
                        string structName = curLine.Substring("Name := \"".Length,
                            curLine.IndexOf("\",") - "Name := \"".Length);

                        userStructure = new ArrayList();
                        userStructure.Add(structName);

                        if (bFromV16)
                        {
                            userStructure.Add("EnableIn");
                            userStructure.Add("BOOL");
                            userStructure.Add("EnableOut");
                            userStructure.Add("BOOL");
                        }
                    }
                    if (userStructure == null)
                    {
                        continue;
                    }


                    if (curLine == "PARAMETERS")
                    {
                        bParamEntry = true;
                        continue;
                    }

                    if (curLine == "END_PARAMETERS")
                    {
                        bParamEntry = false;
                        continue;
                    }

                    string name;
                    string dataType;
                    if (!bParamEntry || !ReadAOIDTParam(sr, curLine, out name, out dataType))
                    {
                        continue;
                    }
                    userStructure.Add(name);
                    userStructure.Add(dataType);
                }
            }
            else
            {
                return null;
            }

            return userStructure;
        }

        /// <summary>
        /// The header must start with "DATATYPE ". The name is taken up to the next space and
        /// checked like an add-on name, and the list holds the name first, then member name and
        /// type pairs.
        /// </summary>
        private ArrayList ReadDataType(StreamReader sr, string curLine, ArrayList customStringList, ArrayList invalidDTList)
        {
            ArrayList userStructure;

            if (curLine.IndexOf("DATATYPE ") != 0)
            {
                return null;
            }

            string tagType;
            int pos = 0;

            //add the name
            string structName = curLine.Substring("DATATYPE ".Length,
                curLine.IndexOf(" ", "DATATYPE ".Length) - "DATATYPE ".Length);

            if (!DriverStorage.IsValidEditName(structName))
            {
                invalidDTList.Add(structName);
                return null;
            }

            userStructure = new ArrayList();
            userStructure.Add(structName);

            // Skips the name and the following " (" so ReadAttribute starts on the attributes;
            // e.g. "DATATYPE MyStr (FamilyType := StringFamily)" leaves "FamilyType :=
            // StringFamily)", whose value is "StringFamily". The variable structName is reused to
            // hold that value.
            pos = curLine.IndexOf(structName);
            curLine = curLine.Substring(pos + structName.Length + 2);
            bool stringDT = false;
            structName = ReadAttribute(sr, curLine, "FamilyType");
            if (structName != null)
            {
                if (structName == "StringFamily")
                {
                    stringDT = true;
                }
            }

            // run through the structure contents
            while ((curLine = sr.ReadLine()) != null)
            {
                curLine = curLine.Trim();
                if (curLine.IndexOf("END_DATATYPE") == 0)
                {
                    break;
                }

                // Members can span lines, so each is joined up to its ';' before being parsed.
                curLine = InsureLineEndsWith(sr, curLine, ';');

                //workaround for array string  issue
                //array string entry contains "Hidden := 1", this item need be skipped.
                if (curLine.IndexOf("Hidden := 1") != -1)
                {
                    continue;
                }

                // For a string family structure only the "SINT DATA[n]" member is used. Text from
                // index 10 to ']' must parse as a ushort, or the whole structure is dropped with
                // null. For "SINT DATA[82] (...)" the list gets "!!!" and "82", customStringList
                // gets "MYSTR!!!82", and reading stops.
                if (stringDT)
                {
                    if (curLine.IndexOf("SINT DATA[") != 0)
                    {
                        continue;
                    }

                    curLine = curLine.Substring(10);
                    pos = curLine.IndexOf(']');
                    curLine = curLine.Substring(0, pos);
                    try
                    {
                        ushort.Parse(curLine);
                    }
                    catch
                    {
                        return null;
                    }

                    userStructure.Add("!!!");
                    userStructure.Add(curLine);

                    customStringList.Add(userStructure[0].ToString() + "!!!" + curLine);
                    break;
                }

                //get the type of the tag
                pos = curLine.IndexOf(" ");
                tagType = curLine.Substring(0, pos);
                if (tagType == "BIT") tagType = "BOOL";
                curLine = curLine.Remove(0, pos + 1);

                pos = curLine.IndexOf(" ");
                if (pos == -1)
                {
                    pos = curLine.IndexOf(";");
                }
                structName = curLine.Substring(0, pos);
                pos = structName.IndexOf("[");
                if (pos != -1)
                {
                    tagType += structName.Substring(pos);
                    structName = structName.Remove(pos, structName.Length - pos);
                }
                userStructure.Add(structName);
                userStructure.Add(tagType);
            }

            return userStructure;
        }

        /// <summary>
        /// strItem is searched anywhere in the line, and the value starts right after it. A quoted
        /// value runs to the last '"' of the line and then loses its outer quotes; e.g. Name :=
        /// "Pump 1", gives Pump 1.
        /// </summary>
        private bool ReadItem(string curLine, string strItem, out string strValue)
        {
            strValue = null;
            int pos = curLine.IndexOf(strItem);
            if (pos != -1)
            {
                pos += strItem.Length;
                int end;
                if (curLine[pos] == '\"')
                {
                    end = curLine.LastIndexOf('\"');
                    if (end != -1) end++;
                }
                else if (curLine[pos] == '[')
                {
                    end = curLine.IndexOf("<ConfigID>", pos);
                    if (end != -1)
                    {
                        end += "<ConfigID>".Length;
                        int end1 = curLine.IndexOf("</ConfigID>", end);
                        strValue = curLine.Substring(end, end1 - end);
                        return true;
                    }
                    return false;
                }
                else
                {
                    // An unquoted value ends at the next space, or at the last ',' when no space
                    // follows; e.g. "Radix := Decimal," with item "Radix := " gives Decimal. No
                    // end found returns false.
                    end = curLine.IndexOf(' ', pos);
                    if (end == -1)
                    {
                        end = curLine.LastIndexOf(',');
                    }
                }
                if (end == -1) return false;

                strValue = curLine.Substring(pos, end - pos);
                if (strValue[0] == '\"' && strValue[strValue.Length - 1] == '\"')
                {
                    strValue = strValue.Substring(1, strValue.Length - 2);
                }

                return true;
            }
            return false;
        }
    }
}
