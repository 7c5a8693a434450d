/*
 * Implements the tag and data type list of the IOIEntryList form: importing tags from a file,
 * filling the list box, drawing its items and their tooltips, enabling buttons for the current
 * selection, and switching PLC version. In tag mode the form keeps m_ListTag in step with
 * lbEntryList.Items, one key per row at the same position. A tag row's key is the scope index as
 * four hex digits, "!", then the upper-cased tag name, and a scope header row's key is the decimal
 * scope index followed by "!!!". UpdateList rebuilds both collections together, and drawing,
 * selection counts, tooltips and double-click read a row's meaning from m_ListTag at the row's
 * index. Most events end by calling UpdateList, AdjustAfterSelection and UpdateStatus in that
 * order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using BradeVel.BaseClasses;

namespace BradeVel.Drivers.ROC_ETIP
{
	public partial class IOIEntryList : Form
	{
        private void btImport_Click(object sender, EventArgs e)
		{
			// Nothing is imported when CheckTagCount returns false.
			if ( !m_DriverStorage.CheckTagCount() ) return;

			OFDPanelEx panelEx = new OFDPanelEx(true);
			OFDPanelEx_CSVSeparator panelSep = new OFDPanelEx_CSVSeparator(false);	
			OpenFileDialog ofd;
			// Model index 5 takes a different file filter string from the resources. Both branches
			// otherwise build the dialog with the same arguments and the same option panels.
			if ( m_MachineLANControl.ModelIndex == 5 )
				ofd = new OpenFileDialog(this, 
					"", "", 
					m_RM.GetString("ImportFileDialog.Micro800Filter"), 
					m_RM.GetString("ImportFileDialog.Title"),
				    panelEx, panelSep, 0);
			else
				ofd = new OpenFileDialog(this, 
					"", "", 
					m_RM.GetString("ImportFileDialog.Filter"), 
					m_RM.GetString("ImportFileDialog.Title"),
					panelEx, panelSep, 0);
			                       
			// A false result from Show ends the import with nothing changed.
			if (!ofd.Show()) return;

			// The range, controller-only, string-struct and force-update options come from the
			// option panel after the dialog closes. The separator index comes from the dialog's
			// chosen filter.
			if (ImportFile(ofd.SelectedPath, panelEx.Range, panelEx.ImportControllerOnly, 
				panelEx.CreateStringStruct, panelEx.ForceUpdate, 
				ofd.FilterSeparatorIndex, m_MachineLANControl.ModelIndex) )
			{
				// After a successful import the storage's byte length is recalculated and checked
				// against the EXT file for the current file index, and the form is marked as
				// changed.
				m_EXTFile.CheckEXTFileSize(m_DriverStorage.FILEIndex,
						m_DriverStorage.CalculateByteLength());
				m_Changed = IOI_CHANGED_VALUE.CHANGED;
			}	        
		}

		/// <summary>
		/// Adds one tag, or replaces one, in m_DriverStorage and returns true when the tag is
		/// stored or is left alone on purpose. On every rejection it appends three entries to
		/// tagFailedList (tag name, reason, scope index as a decimal string) and returns false.
		/// range decides whether the tag must be new, must already exist, or may be either.
		/// </summary>
		private bool ImportTag(string strTagName, string strDataType, ushort scopeIndex, ArrayList tagFailedList, ArrayList tagReplacedList, 
			Hashtable renamedDTList, IMPORT_DATA_RANGE range, bool bFromRSLogix, bool bForceUpdate, bool bIsAlias)
		{
			// Create new Tag
			TagEntry newTagEntry = new TagEntry();
			// The name keeps the case it had in the file. Only the lookup key below is
			// upper-cased.
			newTagEntry.Name = strTagName;
			newTagEntry.ScopeIndex = scopeIndex;
			if (bIsAlias == true)
				newTagEntry.IsAlias = true;

			// Check if Tag name is already taken
			string strCheckTagName = scopeIndex.ToString("X4") + "!" + newTagEntry.Name.ToUpper();
			// The lookup key matches the m_ListTag format, so the search ignores case. For
			// example, scope 1 and name "Motor" give "0001!MOTOR". The result is -1 when no tag
			// has that key.
			int GetTagInDT = m_DriverStorage.GetTagIndex(strCheckTagName);
					
			// Parse and set Data Type
			string strFailReason;
			// When parsing succeeds, strFailReason is not a failure text. From here on it holds
			// the data type name that is checked, remapped, confirmed and compared below.
			if ( !newTagEntry.ParseDataTypeArray(strDataType, out strFailReason) )
			{
				tagFailedList.Add(newTagEntry.Name); // Invalid Data Type
                tagFailedList.Add(strFailReason); // fail reason
                tagFailedList.Add(scopeIndex.ToString());
				return false;
			}		

			// IMPORT_DATA_RANGE.NEW rejects tags that already exist and EXISTING rejects tags that
			// do not. Any other range accepts both cases.
			if (GetTagInDT != -1)
			{
				// Tag Already Exists
				if (range == IMPORT_DATA_RANGE.NEW)
				{
					tagFailedList.Add(newTagEntry.Name);
                    tagFailedList.Add(strFailReason); // fail reason
                    tagFailedList.Add(scopeIndex.ToString());
					return false;
				}
			}
			else
			{
				// Tag Does not Exist
				if (range == IMPORT_DATA_RANGE.EXISTING)
				{
					tagFailedList.Add(newTagEntry.Name);
                    tagFailedList.Add(strFailReason); // fail reason
                    tagFailedList.Add(scopeIndex.ToString());
					return false;
				}
			}

			// Only non-alias tags from RSLogix are checked against the internal type names listed
			// in CheckInternalDTName.
			if (bFromRSLogix) // RSLogix import
			{
				if (!bIsAlias)
				{
					// Check if Internal DT is used
					if (CheckInternalDTName(strFailReason))
					{
						tagFailedList.Add(newTagEntry.Name);
                        tagFailedList.Add(strFailReason); // fail reason
						tagFailedList.Add(scopeIndex.ToString());
						return false;
					}
				}
			}

            // The name is validated after the existence checks. Those checks therefore run even on
            // names that fail here.
            if (DriverStorage.IsValidName(strTagName, true) == false)
            {
                tagFailedList.Add(newTagEntry.Name);
                tagFailedList.Add(strFailReason);// fail reason
			    tagFailedList.Add(scopeIndex.ToString());
                return false;
            }
            
            // renamedDTList maps an imported data type name to the name to use instead. Names not
            // in the map go through unchanged.
            if (renamedDTList != null)
            {
                if (renamedDTList.ContainsKey(strFailReason))
                    strFailReason = (string)renamedDTList[strFailReason];
            }

			uint uiDTIndex;
			// ConfirmDataType returns the storage index of the data type. A false result rejects
			// the tag, and nothing has been stored at that point.
			if ( !m_DriverStorage.ConfirmDataType(strFailReason, out uiDTIndex))
			{
				tagFailedList.Add(strTagName); // Data Type couldn't be setup
                tagFailedList.Add(strFailReason); // fail reason
                tagFailedList.Add(scopeIndex.ToString());
				return false;
			}

			// This rename happens after ConfirmDataType, so it only changes the type-name
			// comparison made when a tag is replaced.
			if (bFromRSLogix)
			{
				if (strFailReason == "LINT"){
					strFailReason = "LINT_TC";
				}
			}

			// The ushort cast assumes the confirmed data type index fits into 16 bits.
			newTagEntry.DataType = (ushort)uiDTIndex;
			// Replacing an existing tag: the old entry is deleted and the new one added, which
			// moves the tag to wherever AddTag places it.
			if (GetTagInDT != -1)
			{
				TagEntry tagToBeReplaced = m_DriverStorage.GetTag(GetTagInDT);
				// Without force update, an in-use tag is left unchanged and the import still
				// counts it as successful.
				if ( (!bForceUpdate) && (tagToBeReplaced.IsInUse) )
					return true;

                DataTypeEntry dtInUse = m_DriverStorage.GetDataType(tagToBeReplaced.DataType);
                // A replacement is reported only when the array dimensions or the data type name
                // differ. An identical re-import is not reported.
                if (newTagEntry.NameWithArray != tagToBeReplaced.NameWithArray || strFailReason != dtInUse.Name)
				{
					// tagReplacedList holds pairs of name and scope index string. The Contains
					// check looks at every element of the list, scope strings included.
					if (!tagReplacedList.Contains(tagToBeReplaced.Name)) 
					{
						// A tag that is to be replaced should be listed only in the first occurrence 
						tagReplacedList.Add(tagToBeReplaced.Name);
						tagReplacedList.Add(scopeIndex.ToString());
					}
				}

				string strOldTagName = tagToBeReplaced.Name;

                // This handles an in-use tag whose new name differs from the old one only in
                // letter case, for example "motor" becoming "Motor". The key lookup matched it, so
                // the used-tag reference list is updated to the new spelling.
                if (m_bStopTrackInUseTag == false && tagToBeReplaced.IsInUse == true && strTagName != strOldTagName && strTagName.ToUpper() == strOldTagName.ToUpper())
                {
				    string strFullOldName = "";
				    string strFullNewName = "";
				    if (scopeIndex == 0)
				    {
					    strFullOldName = strOldTagName;
					    strFullNewName = strTagName;
				    }
				    else
				    {
					    strFullOldName = m_DriverStorage.GetScopeNameWithPrefix(scopeIndex) + "." + strOldTagName;
					    strFullNewName = m_DriverStorage.GetScopeNameWithPrefix(scopeIndex) + "." + strTagName;
				    }

				    // Program-scope tags are listed in m_UsedTagList as the scope name with
				    // prefix, a dot, then the tag name. Controller-scope tags (scope 0) are listed
				    // by name alone.
				    int nRefIndex = m_UsedTagList.IndexOf(strFullOldName);
				    if (nRefIndex != -1)
				    {
					    m_bInUseTagChanged = true;
					    m_UsedTagList[nRefIndex] = strFullNewName;
				    }
                }

				// The new entry takes over the disabled and in-use flags, so a replacement keeps
				// the tag's state.
				newTagEntry.IsDisabled = tagToBeReplaced.IsDisabled;
				newTagEntry.IsInUse = tagToBeReplaced.IsInUse;
				// The ushort cast relies on the index from GetTagIndex fitting into 16 bits.
				m_DriverStorage.DeleteTag((ushort)GetTagInDT);			
			}

			// add tag
			m_DriverStorage.AddTag(newTagEntry);
						
			// A tag that was replaced and a brand-new tag both end with the AddTag call above.
			return true;
		}

		/// <summary>
		/// Selects the first combo item whose ListBoxItem.Index equals dataTypeIndex. If no item
		/// matches, the selection is left as it was. Every item in the combo must be a ListBoxItem,
		/// or the cast throws.
		/// </summary>
		public static void SelectDataTypeInCombo(int dataTypeIndex, ComboBox combo)
		{
			ListBoxItem item = null;

			for (int i = 0; i < combo.Items.Count; i++)
			{
				item = (ListBoxItem) combo.Items[i];
				if (dataTypeIndex == item.Index)
				{
					combo.SelectedIndex = i;
					return;
				}
			}
		}

        /// <summary>
        /// Builds the indented display rows for the tags of one scope and appends their keys to
        /// m_ListTag in the same order. The caller adds the returned rows to the list box right
        /// after the scope header, which keeps rows and keys aligned.
        /// </summary>
        private ArrayList CreateTagNode(ushort scopeIndex, string strFilter)
        {
            ArrayList nodeList = new ArrayList();

            // nFilterIndex stays -1 (no data type filter) when a custom text filter is active or
            // no combo item is selected.
            int nFilterIndex = -1;
            string strPrefix;
            if (m_bCustomFilter == false)
            {
                ListBoxItem item = (ListBoxItem)cboFilter.SelectedItem;
                if ( item != null)
                {
                    nFilterIndex = item.Index;
                    // The negative filter values select by tag state rather than by data type.
                    // These cases list matching tags even when the scope is collapsed in
                    // m_ScopeExpandList.
                    switch (nFilterIndex)
                    {
                        // -2 lists tags that are not in use and -3 lists tags that are in use.
                        case -2:
                            for (int i = 0 ; i < m_DriverStorage.TagCount; i++)
                            {
                                TagEntry tEntry = m_DriverStorage.GetTag(i);
                                if (tEntry.ScopeIndex == scopeIndex && tEntry.IsInUse == false)
                                {
                                    strPrefix = "    ";
                                    nodeList.Add(strPrefix + tEntry.NameWithArray);
                                    m_ListTag.Add(tEntry.ScopeIndex.ToString("X4") + "!" + tEntry.Name.ToUpper());                                    
                                }
                            }
                            return nodeList;

                        case -3:
                            for (int i = 0 ; i < m_DriverStorage.TagCount; i++)
                            {
                                TagEntry tEntry = m_DriverStorage.GetTag(i);
                                if (tEntry.ScopeIndex == scopeIndex && tEntry.IsInUse == true)
                                {
                                    strPrefix = "    ";
                                    nodeList.Add(strPrefix + tEntry.NameWithArray);
                                    m_ListTag.Add(tEntry.ScopeIndex.ToString("X4") + "!" + tEntry.Name.ToUpper());                                    
                                }
                            }
                            return nodeList;

                        // -4 lists disabled tags and -5 lists enabled tags. These two values are
                        // the ones UpdateFilters adds as combo entries.
                        case -4:
                            for (int i = 0; i < m_DriverStorage.TagCount; i++)
                            {
                                TagEntry tEntry = m_DriverStorage.GetTag(i);
                                if (tEntry.ScopeIndex == scopeIndex && tEntry.IsDisabled == true)
                                {
                                    strPrefix = "    ";
                                    nodeList.Add(strPrefix + tEntry.NameWithArray);
                                    m_ListTag.Add(tEntry.ScopeIndex.ToString("X4") + "!" + tEntry.Name.ToUpper());  
                                }
                            }
                            return nodeList;
                        
                        case -5:
                            for (int i = 0; i < m_DriverStorage.TagCount; i++)
                            {
                                TagEntry tEntry = m_DriverStorage.GetTag(i);
                                if (tEntry.ScopeIndex == scopeIndex && tEntry.IsDisabled == false)
                                {
                                    strPrefix = "    ";
                                    nodeList.Add(strPrefix + tEntry.NameWithArray);
                                    m_ListTag.Add(tEntry.ScopeIndex.ToString("X4") + "!" + tEntry.Name.ToUpper());                                    
                                }
                            }
                            return nodeList;
                    }
                }
            }

            strPrefix = "    ";
            // A collapsed scope gives an empty list, and the caller then shows only its header
            // row. m_ScopeExpandList must hold a bool for every scope index passed in.
            if ((bool)m_ScopeExpandList[scopeIndex])
            {
			    for (int i = 0 ; i < m_DriverStorage.TagCount; i++)
			    {
				    TagEntry newTagEntry = m_DriverStorage.GetTag(i);
                    if (newTagEntry.ScopeIndex == scopeIndex)
                    {
                        // strFilter arrives upper-cased from UpdateList and must be a prefix of
                        // the upper-cased name. For example, "MO" keeps "Motor1" but drops
                        // "AMotor". A null or empty filter keeps every tag.
                        if (m_bCustomFilter)
                        {
                            if (strFilter != null && strFilter != "")
                            {
                                if (newTagEntry.Name.ToUpper().IndexOf(strFilter) != 0)
                                    continue;
                            }
                        }
                        else
                        {
                            // Otherwise a non-negative filter index keeps only tags whose DataType
                            // equals that index. -1 keeps every tag.
                            if (nFilterIndex != -1)
                            {
                                if (newTagEntry.DataType != nFilterIndex)
                                    continue;
                            }
                        }
                        uint tagLeafCount = m_DriverStorage.GetTagLeafCount(newTagEntry);
                        nodeList.Add(strPrefix + newTagEntry.NameWithArray);
                        m_ListTag.Add(newTagEntry.ScopeIndex.ToString("X4") + "!" + newTagEntry.Name.ToUpper());
                    }
			    }
            }
            return nodeList;
        }

        /// <summary>
        /// Rebuilds lbEntryList from storage for the current mode, filter and scope selection,
        /// widens the horizontal scroll extent to fit the widest row, and refreshes the status
        /// text.
        /// </summary>
        private void UpdateList()
        {
            string strFilter = null;
            // The custom filter text is upper-cased once here, because CreateTagNode compares it
            // with upper-cased tag names.
            if (m_bCustomFilter)
                strFilter = cboFilter.Text.ToUpper();

            // In data type mode the rows are ListBoxItems filled by PopulateControlWithDataTypes,
            // and m_ListTag is not rebuilt.
            if (m_bDataTypeMode)
            {
                this.lbEntryList.DataSource = null;
                ArrayList nodeList = new ArrayList();
                lbEntryList.Items.Clear();                
                // populate grid (list box) with data types
                ListBoxItem item = (ListBoxItem)cboFilter.SelectedItem;
                int nFilterIndex = -1;
                if (item != null)
                {
                    nFilterIndex = item.Index;
                }
                m_DriverStorage.PopulateControlWithDataTypes(this.lbEntryList.Items, strFilter, nFilterIndex);
                lbEntryList.SelectedIndex = -1;
            }
            else 
            {
                // Clearing both collections together keeps row indices and m_ListTag positions
                // matching.
                m_ListTag.Clear();
                lbEntryList.Items.Clear();
                ArrayList nodeList;

                // Scope combo index 0 or 1 includes the controller scope, whose header key is
                // "0!!!".
                if (cmbScope.SelectedIndex <= 1)
                {
                    // Header keys use the decimal scope index, which is what the double-click
                    // handler parses back with Int32.Parse.
                    string szRoot = string.Format("{0}!!!", 0);
                    m_ListTag.Add(szRoot);
                    lbEntryList.Items.Add("Controller");

                    nodeList = CreateTagNode(0, strFilter);
                    if(nodeList.Count > 0)
                        this.lbEntryList.Items.AddRange(nodeList.ToArray());                
                }

                // Program scopes are numbered from 1 in the order of ScopeList[0].Names.
                if (m_DriverStorage.ScopeCount > 0)
                {
				    ushort nIndex = 1;
				    Scope scope = m_DriverStorage.ScopeList[0] as Scope;
				    // Combo index 0 or the last combo index shows every program. Otherwise only
				    // the program whose number equals the combo index minus one is shown. For
				    // example, index 3 shows program 2, the second name.
				    bool bAll = (cmbScope.SelectedIndex == 0 || cmbScope.SelectedIndex == cmbScope.Items.Count - 1);
				    foreach(string strName in scope.Names)
				    {
					    // nIndex goes up for every name, including skipped ones, so each program
					    // keeps its number whichever one is shown.
					    if (bAll || ((cmbScope.SelectedIndex - 1) == nIndex))
					    {
						    string szRoot = string.Format("{0}!!!", nIndex);
						    m_ListTag.Add(szRoot);
						    lbEntryList.Items.Add("PRG:" + strName);
						    nodeList = CreateTagNode(nIndex, strFilter);
						    if(nodeList.Count > 0)
							    this.lbEntryList.Items.AddRange(nodeList.ToArray());                
					    }
					    nIndex++;
				    }
                }
            }

            // Rows are measured with the list box font. The horizontal extent is set only when the
            // widest row plus 10 pixels is wider than the box, so a narrower list leaves the
            // previous extent in place.
            int nWidth = this.lbEntryList.Width;
			int nMaxWidth = 0;
			Graphics g = lbEntryList.CreateGraphics();
			for (int i = 0; i < lbEntryList.Items.Count ; i++)
			{
				int nCurWidth = (int) (g.MeasureString(lbEntryList.Items[i].ToString(), 
					lbEntryList.Font).Width);
				if (nMaxWidth < nCurWidth)
					nMaxWidth = nCurWidth;
			}
			g.Dispose();
			nMaxWidth += (10);
			if (nMaxWidth > nWidth)
				lbEntryList.HorizontalExtent = nMaxWidth;

			UpdateStatus();
        }

		/// <summary>
		/// Writes the status line and the tag statistics line, formatting resource strings with
		/// counts taken from the list and from storage.
		/// </summary>
		private void UpdateStatus()
		{
			if (m_bDataTypeMode)
			{
				lblStatus.Text = String.Format(m_RM.GetString("DATA_TYPES_STATUS"), lbEntryList.Items.Count.ToString(), 
					lbEntryList.SelectedItems.Count);
			}
			else
			{
				ListBoxItem item = (ListBoxItem) cboFilter.SelectedItem;
				// With the "All" filter (index -1) or a custom text filter, the status shows the
				// total tag count in storage. A state or type filter shows the number of tag rows
				// currently listed instead.
				if ((item != null && item.Index == -1) || m_bCustomFilter)
				{
					lblStatus.Text = String.Format(m_RM.GetString("ALL_TAGS_STATUS"), m_DriverStorage.TagCount, GetNonRootSelectedItemCount());
				}
				else
				{
					lblStatus.Text = String.Format(m_RM.GetString("FILTER_STATUS"), GetNonRootItemCount(), cboFilter.Text, GetNonRootSelectedItemCount());
				}
			}
			// This line shows the storage tag count against MaxTagCount in both modes.
			lblStats.Text = String.Format(m_RM.GetString("TAG_DATA_STATS_MSG"), 
				m_DriverStorage.GetTagCount(), m_DriverStorage.MaxTagCount);
		}

		/// <summary>
		/// Counts the selected rows that are tags rather than scope headers. It relies on m_ListTag
		/// matching the list rows, so it is only valid in tag mode.
		/// </summary>
		private int GetNonRootSelectedItemCount()
		{
			int nCount = 0;
			foreach(int nIndex in lbEntryList.SelectedIndices)
			{				
				if ((m_ListTag[nIndex] as string).IndexOf("!!!") == -1)
					nCount ++;
			}
			return nCount;
		}

		/// <summary>
		/// Works out the "enabled" checkbox state for the selected tags: Checked when all of them
		/// are enabled, Unchecked when all are disabled, and Indeterminate when they are mixed. In
		/// the mixed case it keeps each selected row's disabled flag in m_BTagDisableStates, and
		/// otherwise sets that array to null.
		/// </summary>
		private CheckState GetSelectedItemEnableState()
		{
			// The initial Indeterminate is returned unchanged when no tag rows are selected.
			CheckState retVal = CheckState.Indeterminate;
			// The array has one slot per selected index in selection order, header rows included.
			m_bTagDisableStates = new bool[lbEntryList.SelectedIndices.Count];
			bool bSet = false;
			int i = 0;
			foreach(int nIndex in lbEntryList.SelectedIndices)
			{				
				string strKey = m_ListTag[nIndex] as string;
				// Header rows store false and do not affect the result.
				if (strKey.IndexOf("!!!") != -1)
				{
					m_bTagDisableStates[i++] = false;
					continue;
				}
				TagEntry tEntry = m_DriverStorage.GetTag(strKey);
				// A disabled tag moves the state toward Unchecked. It turns a Checked state into
				// Indeterminate. Once Indeterminate, the state stays that way.
				if (tEntry.IsDisabled)
				{
					if (bSet == false)
					{
						retVal = CheckState.Unchecked;
						bSet = true;
					}
					else 
					{
						if (retVal == CheckState.Checked)
						{
							retVal = CheckState.Indeterminate;
						}
					}
				}
				else
				{
					// An enabled tag moves the state toward Checked. For example, an enabled tag
					// and then a disabled one give Checked, then Indeterminate.
					if (bSet == false)
					{
						bSet = true;
						retVal = CheckState.Checked;
					}
					else if (retVal == CheckState.Unchecked)
					{
						retVal = CheckState.Indeterminate;
					}
				}
				// The slot for each tag row records IsDisabled at its position in the selection.
				m_bTagDisableStates[i++] = tEntry.IsDisabled;
			}

			// The per-tag flags are kept only in the mixed case.
			if (retVal != CheckState.Indeterminate)
				m_bTagDisableStates = null;

			return retVal;
		}

		/// <summary>
		/// Counts the listed tag rows by skipping keys that contain "!!!". It is used only for the
		/// filtered status text.
		/// </summary>
		private int GetNonRootItemCount()
		{
			int nCount = 0;
			foreach( string key in this.m_ListTag )
			{				
				if ( key.IndexOf("!!!") == -1 )
					nCount ++;
			}
			return nCount;
		}		

		/// <summary>
		/// Rebuilds the filter combo for the current mode and resets it to "All" (index -1),
		/// clearing the list selection.
		/// </summary>
		private void UpdateFilters()
		{
			// Create filter combobox
			cboFilter.Items.Clear();

			// The "All" entry at index -1 is added in both modes. The other code treats -1 as "no
			// filter".
			cboFilter.Items.Add(new ListBoxItem(m_RM.GetString("IOILIST_CMB_ALL"), -1));
							
			// These values are passed to the combo's SetSeparator after the state entries and
			// after the data types. nSepTag 3 follows the three fixed entries "All", "Disable" and
			// "Enable".
			int nSepTag = 3, nSepDT = 9;
			if (!m_bDataTypeMode)
			{					
				cboFilter.DrawMode = DrawMode .OwnerDrawVariable;

				cboFilter.Items.Add(new ListBoxItem(m_RM.GetString("IOILIST_CMB_DISABLE"), -4)) ;
				cboFilter.Items.Add(new ListBoxItem(m_RM.GetString("IOILIST_CMB_ENABLE"), -5)) ;
				// Tag mode draws the combo owner-drawn with separators, and data type mode draws
				// it normally.
				cboFilter.SetSeparator(nSepTag);

				// The data type entries that follow carry their storage index, which CreateTagNode
				// compares with TagEntry.DataType.
				m_DriverStorage.PopulateControlWithDataTypes(cboFilter.Items, null, -1);				
				cboFilter.SetSeparator(nSepDT);
			
				DriverStorage.AdjustComboBoxWidth(cboFilter);   
			}
			else
			{
				cboFilter.DrawMode = DrawMode.Normal;
			}

			// Clearing the list selection here means the next AdjustAfterSelection starts with no
			// buttons enabled.
			lbEntryList.SelectedIndex = -1;
			SelectDataTypeInCombo(-1, cboFilter);			
		}
		
		private void lbEntryList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			AdjustAfterSelection();
		}
		
		/// <summary>
		/// Sets the Edit, Delete, View and enable-checkbox controls to match the current selection
		/// and mode, then refreshes the status text. m_bEnableEdit false turns off every editing
		/// control in both modes.
		/// </summary>
		private void AdjustAfterSelection()
		{
			SELECTION_MODE nSelect = SELECTION_MODE.NONE;
			if (lbEntryList.SelectedItems.Count == 1)
			{
				nSelect = SELECTION_MODE.SINGLE;
			}
			else if(lbEntryList.SelectedItems.Count > 1)
			{
				nSelect = SELECTION_MODE.MULTI;
			}

			// m_bChangeEnable stays true while this method sets chkEnable, and is cleared before
			// returning.
			m_bChangeEnable = true;
			// With nothing selected, all buttons and the checkbox are turned off.
			if (lbEntryList.SelectedIndex == -1)
			{
				btEdit.Enabled = false;
				btDelete.Enabled = false;
				btView.Enabled = false;
				chkEnable.Enabled = false;
				chkEnable.Checked = false;
			}
			else 
			{
				// Setting Edit/Delete Buttons
				if (m_bDataTypeMode)
				{
                    // The data type index is read from the row at SelectedIndex, which in a
                    // multiple selection is only one of the selected rows.
                    ushort usDT = (ushort)((ListBoxItem)lbEntryList.Items[lbEntryList.SelectedIndex]).Index;
                    btEdit.Enabled = m_bEnableEdit && (nSelect == SELECTION_MODE.SINGLE && usDT >= m_DriverStorage.BaseTypeCount);
					btDelete.Enabled = m_bEnableEdit && nSelect != SELECTION_MODE.NONE;
                    // Built-in base types, whose indices are below BaseTypeCount, cannot be
                    // deleted when they are the only selection.
                    if (m_bEnableEdit == false || (nSelect == SELECTION_MODE.SINGLE && usDT < m_DriverStorage.BaseTypeCount) )
					{
						btDelete.Enabled = false;
					}

					btView.Enabled = nSelect == SELECTION_MODE.SINGLE;
				    // Predefined types cannot be edited even when their index is at or above
				    // BaseTypeCount.
				    if (m_bEnableEdit == false || nSelect == SELECTION_MODE.SINGLE && m_DriverStorage.IsPredefined(lbEntryList.SelectedItem.ToString()))
					{
						btEdit.Enabled = false;
					}
					 
					// View needs a type that has content: a custom string size or at least one sub
					// item.
					ListBoxItem item = (ListBoxItem) lbEntryList.SelectedItem;
					if (item == null)
						btView.Enabled = false;
					else
					{
						DataTypeEntry dtEntry = m_DriverStorage.GetDataType(item.Index);
						if (dtEntry.CustomStringSize == 0 && dtEntry.SubItems.Count == 0)
							btView.Enabled = false;
					}

					chkEnable.Enabled = false;
					chkEnable.Checked = false;
					// The per-tag disable flags have no meaning in data type mode, so they are
					// dropped here.
					if (m_bTagDisableStates != null)
						m_bTagDisableStates = null;
				}
                else 
				{
					// Selected scope header rows do not count, so selecting only headers leaves
					// Edit, Delete and the checkbox off.
					int nSelCount = GetNonRootSelectedItemCount();

					btEdit.Enabled = m_bEnableEdit && nSelCount == 1;
					btDelete.Enabled = m_bEnableEdit && nSelCount != 0;
					btView.Enabled = (nSelCount == 1);
					chkEnable.Enabled = m_bEnableEdit && nSelCount != 0;
					if (chkEnable.Enabled == false)
					{
						chkEnable.Checked = false;
						m_OrigCheckState = CheckState.Unchecked;
					}
					else
					{
						// GetSelectedItemEnableState also keeps or clears m_bTagDisableStates.
						// m_OrigCheckState records the starting state so that later changes can be
						// compared with it.
						chkEnable.CheckState = GetSelectedItemEnableState();
						m_OrigCheckState = chkEnable.CheckState;
						// Three-state mode is turned on only for a mixed selection. The user can
						// then only move between checked and unchecked unless the selection is
						// mixed again.
						chkEnable.ThreeState = chkEnable.CheckState == CheckState.Indeterminate ? true : false;
					}
                }

				if (m_bEnableEdit == false)
					chkEnable.Enabled = false;
			}
			m_bChangeEnable = false;

			// Update Order Status
  			UpdateStatus() ;			
		}

		/// <summary>
		/// A selected combo item keeps the current mode and only resets the title. A null selection
		/// forces tag mode. In both cases the text filter is dropped and the list is rebuilt.
		/// </summary>
		private void cboFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if ((ListBoxItem)cboFilter.SelectedItem != null)
            {
                if (m_bDataTypeMode)
                {
                    //If it is currently DataType mode, don't change
                    m_bDataTypeMode = true;
                    this.Text = m_RM.GetString("STRUCTURE_TITLE");
                }
                else
                {
                    // If it is currently Tag mode, don't change
                    m_bDataTypeMode = false;
                    this.Text = m_RM.GetString("TAG_TITLE");
                }
            }
            else
            {
                m_bDataTypeMode = false;
                this.Text = m_RM.GetString("TAG_TITLE");
            }
			// Picking a combo entry replaces any typed text filter, so UpdateList uses the entry's
			// index instead.
			m_bCustomFilter = false;
            lblFilter.Text = m_RM.GetString("FILTER_LABEL");
			UpdateList();
			AdjustAfterSelection();
		}

		/// <summary>
		/// Marks the next text change as typed. cboFilter_TextChanged then treats the combo text as
		/// a name prefix filter.
		/// </summary>
		private void cboFilter_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            m_bCustomFilter = true;
		}

		/// <summary>
		/// Only typed changes rebuild the list. Text changes caused by selecting an entry just
		/// refresh the button states.
		/// </summary>
		private void cboFilter_TextChanged(object sender, System.EventArgs e)
		{
            if (m_bCustomFilter)
            {
                UpdateList();
                // In data type mode the first matching row is selected after each typed change.
                if (m_bDataTypeMode && lbEntryList.Items.Count > 0)
                    lbEntryList.SelectedIndex = 0;
                m_bCustomFilter = false;
            }
            AdjustAfterSelection();
		}		
		
		/// <summary>
		/// Draws list rows. Tag mode draws scope headers in bold and disabled tags in a dimmed
		/// color. Data type mode dims base types and draws in-use types darker.
		/// </summary>
		private void lbEntryList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			e.DrawBackground() ;
			e.DrawFocusRectangle();
   			// The background and focus are drawn first, so an out-of-range index still gets a
   			// cleared row.
   			if (e.Index < 0 || e.Index >= lbEntryList.Items.Count)
				return;

			Brush foreBrush = SystemBrushes.WindowText;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				foreBrush = SystemBrushes.HighlightText;
			Font drawFont = lbEntryList.Font;

			// In data type mode the in-use color changes again for selected rows, so the text
			// stays readable on the highlight.
			if (m_bDataTypeMode)
			{
                ushort usDT = (ushort)((ListBoxItem)lbEntryList.Items[e.Index]).Index;
                if (usDT < m_DriverStorage.BaseTypeCount )
                    foreBrush = SystemBrushes.ControlDark;
                else if (m_DriverStorage.IsDataTypeInUse(usDT))
				{
					foreBrush = SystemBrushes.ControlDarkDark;
					if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						foreBrush = SystemBrushes.ControlDark;
				}
			}
			else
			{
				// The row's meaning comes from m_ListTag at the same index. A tag key must resolve
				// through GetTag, or IsDisabled is read from a missing entry.
				string strKey = m_ListTag[e.Index] as string;
				int nIndex;
				if ((nIndex = strKey.IndexOf("!!!")) != -1)
					drawFont = new Font(drawFont, FontStyle.Bold);
				else if (m_DriverStorage.GetTag(strKey).IsDisabled)
				{
					foreBrush = SystemBrushes.ControlDark;
				}
			}

			e.Graphics.DrawString(lbEntryList.Items[e.Index].ToString(), 
				drawFont, foreBrush, (RectangleF) e.Bounds);
			// The bold font is created for each header row and disposed here. The list box's own
			// font is never disposed.
			if (drawFont != lbEntryList.Font)
				drawFont.Dispose();
		}

		/// <summary>
		/// Double-click opens the editor for a row, with two exceptions. Protected data types
		/// (predefined, base or in use) only open the viewer, and only when they have sub items.
		/// Scope headers toggle expand or collapse.
		/// </summary>
		private void lbEntryList_DoubleClick(object sender, System.EventArgs e)
		{
			if (m_bDataTypeMode)
			{
				ListBoxItem item = (ListBoxItem) lbEntryList.SelectedItem;				
                // A null item, or an editable user type, falls through to btEditClick.
                if (item != null && (m_DriverStorage.IsPredefined(item.ToString() ) ||
                        item.Index < m_DriverStorage.BaseTypeCount ||
                        m_DriverStorage.IsDataTypeInUse((ushort)item.Index)) )
				{
                    if (m_DriverStorage.GetDataType((ushort)item.Index).SubItems.Count > 0)
						btViewClick(sender, e);
					return;
				}
			}
			else
			{
				// The header key's text before "!!!" is the decimal scope index. For example,
				// "2!!!" gives scope 2.
				if (lbEntryList.SelectedIndex == -1)
					return;
				string strKey = m_ListTag[lbEntryList.SelectedIndex] as string;
				int nIndex;
				if ((nIndex = strKey.IndexOf("!!!")) != -1)
				{
					// double clicked root node (program name), expand it.
					int nScopeIndex = Int32.Parse(strKey.Substring(0, nIndex));
                    // A scope with no tags in m_ScopeTagCountList is not toggled.
                    if ((int)m_ScopeTagCountList[nScopeIndex] == 0)
                        return;
					bool bExpand = (bool)m_ScopeExpandList[nScopeIndex];
					m_ScopeExpandList[nScopeIndex] = !bExpand;
					// The list is rebuilt after toggling, which changes row positions. The header
					// is selected again by searching for its displayed text.
					string strSelectedItem = lbEntryList.SelectedItem.ToString();
					UpdateList();
					lbEntryList.SelectedIndex = lbEntryList.FindString(strSelectedItem);
					return;
				}
			}
			btEditClick(sender, e);
		}		

		/// <summary>
		/// Switches to tag mode only when the form is in data type mode, turning the scope controls
		/// on and rebuilding filters, list and buttons in that order.
		/// </summary>
		private void radioTag_Click(object sender, System.EventArgs e)
		{
			if (!m_bDataTypeMode)
				return;
			m_bDataTypeMode = false;
			lblScope.Enabled = true;
			cmbScope.Enabled = true;
			this.Text = m_RM.GetString("TAG_TITLE");
			UpdateFilters();
			UpdateList();
			AdjustAfterSelection();
		}

		/// <summary>
		/// Switches to data type mode only when the form is in tag mode. The scope controls are
		/// turned off because data types are not listed per scope.
		/// </summary>
		private void radioDataType_Click(object sender, System.EventArgs e)
		{
			if (m_bDataTypeMode)
				return;
			m_bDataTypeMode = true;
			lblScope.Enabled = false;
			cmbScope.Enabled = false;
			this.Text = m_RM.GetString("STRUCTURE_TITLE");
			UpdateFilters();
			UpdateList();
			AdjustAfterSelection();
		}

        /// <summary>
        /// Maps the version combo index to its PLC_VERSION value. An index outside 0..16, including
        /// -1, gives 0. SetVersionCombo does the reverse mapping, so the two switches must list the
        /// same pairs.
        /// </summary>
        private ushort GetVersionValue()
        {
            ushort usValue = 0;
            switch (cmbVer.SelectedIndex)
            {
                case 0:         // 1.00
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER100;
                    break;
                case 1:         // 1.13
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER113;
                    break;
                case 2:         // 1.14
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER114;
                    break;
                case 3:         // 1.15
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER115;
                    break;
                case 4:         // 1.16
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER116;
                    break;
                case 5:         // 1.17
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER117;
                    break;
                case 6:         // 1.18
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER118;
                    break;
                case 7:         //2.0
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER200;
                    break;
                case 8:         //2.10
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER210;
                    break;
                case 9:         //2.11
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER211;
                    break;
                case 10:        // 2.12
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER212;
                    break;
                case 11:        // 2.13
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER213;
                    break;
                case 12:        // 2.14
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER214;
                    break;
                case 13:        // 2.15
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER215;
                    break;
                case 14:        // 2.16
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER216;
                    break;
                case 15:        // 2.17
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER217;
                    break;
                case 16:        // 2.18
                    usValue = (ushort)DriverStorage.PLC_VERSION.VER218;
                    break;
            }
            return usValue;
        }

        /// <summary>
        /// Returns true for the internal type names LINT_D, LINT_TC, STRING_LEGACY and
        /// MESSAGE_LEGACY, compared without regard to case.
        /// </summary>
        private bool CheckInternalDTName(string strDTName)
        {
            string strName = strDTName.ToUpper();
            if (strName == "LINT_D" || strName == "LINT_TC" || strName == "STRING_LEGACY" ||
                    strName == "MESSAGE_LEGACY")
                return true;
            return false;
        }

        /// <summary>
        /// Selects the combo entry for a PLC_VERSION value. An unmatched value selects index 0.
        /// Setting SelectedIndex can raise cmbVer_SelectedIndexChanged again, which is why that
        /// handler checks bInChanging.
        /// </summary>
        private void SetVersionCombo(ushort usValue)
        {
            int nIndex = 0;
            switch (usValue)
            {
                case (ushort)DriverStorage.PLC_VERSION.VER100:          // 1.00
                    nIndex = 0;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER113:          // 1.13
                    nIndex = 1;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER114:          // 1.14
                    nIndex = 2;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER115:          // 1.15
                    nIndex = 3;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER116:          // 1.16
                    nIndex = 4;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER117:          // 1.17
                    nIndex = 5;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER118:          // 1.18
                    nIndex = 6;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER210:          // 2.10
                    nIndex = 8;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER211:          // 2.11
                    nIndex = 9;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER200:          // 2.00
                    nIndex = 7;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER212:          // 2.12
                    nIndex = 10;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER213:          // 2.13
                    nIndex = 11;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER214:          // 2.14
                    nIndex = 12;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER215:          // 2.15
                    nIndex = 13;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER216:          // 2.16
                    nIndex = 14;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER217:          // 2.17
                    nIndex = 15;
                    break;
                case (ushort)DriverStorage.PLC_VERSION.VER218:          // 2.18
                    nIndex = 16;
                    break;
            }
            cmbVer.SelectedIndex = nIndex;
        }

        /// <summary>
        /// Applies a new PLC version to the storage after the user confirms it. It then rebuilds
        /// the predefined data types and refreshes filters, list and buttons.
        /// </summary>
        private void cmbVer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // bInChanging blocks the handler from running again while SetVersionCombo resets the
            // combo below.
            if (bInChanging == true)
                return;
            
            bInChanging = true;

            // get new version value
            ushort usNewVersion = GetVersionValue();
            ushort usOldPLCVer = 0;
            // Choosing the version already stored does nothing. The flag is cleared first, because
            // every exit path must reset it.
            if (usNewVersion == m_DriverStorage.PLCVersion)
            {
                bInChanging = false;
                return;
            }

            // Confirmation is asked only when the storage already holds tags or more than 7 data
            // types. Declining puts the combo back to the stored version.
            if (m_DriverStorage.TagCount != 0 || m_DriverStorage.DataTypeCount > 7)
            {
                if (usNewVersion > m_DriverStorage.PLCVersion)
                {
                    if (MessageBox.Show(m_RM.GetString("IOI_MSG_SWITCH_TO_HIGH"),
                            m_RM.GetString("IOI_TITLE_SWITCH_PLCVERSION"),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        SetVersionCombo(m_DriverStorage.PLCVersion);
                        bInChanging = false;
                        return;
                    }
                }
                else if (usNewVersion < m_DriverStorage.PLCVersion)
                {
                    if (MessageBox.Show(m_RM.GetString("IOI_MSG_SWITCH_TO_LOW"),
                            m_RM.GetString("IOI_TITLE_SWITCH_PLCVERSION"),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        SetVersionCombo(m_DriverStorage.PLCVersion);
                        bInChanging = false;
                        return;
                    }
                }
            }

            // On an upgrade, the predefined structure list is captured before the switch, so that
            // entries new in the higher version can be found afterwards.
            Hashtable oldPDS = new Hashtable();
            Hashtable newPDS = new Hashtable();
            usOldPLCVer = m_DriverStorage.PLCVersion;
            if (usOldPLCVer < usNewVersion)
            {
                // version upgraded
                m_DriverStorage.GetPDSList(oldPDS);
            }
            // The order matters: the new version is stored, the predefined types for that version
            // are rebuilt, and then the existing predefines are adjusted against the old version.
            m_DriverStorage.PLCVersion = usNewVersion;
            DriverStorage.BuildPredefinedDT(usNewVersion);
            m_DriverStorage.AdjustPreDefines(usOldPLCVer, true);
            if (usOldPLCVer < usNewVersion)
            {
                // show the new imported DT
                m_DriverStorage.GetPDSList(newPDS);
                string strOldName;
                if (newPDS.Count > 0)
                {
                    foreach (DictionaryEntry de in newPDS)
                    {
                        // Only keys that were absent before the upgrade are processed. The
                        // matching data type is renamed to the name GetAlteredDTName gives, and
                        // UpdateDataTypeIndex is called first with the current and altered names.
                        if (oldPDS.ContainsKey(de.Key.ToString()) == false)
                        {
                            DataTypeEntry dtEntry = m_DriverStorage.GetDataType(de.Value.ToString());
                            if (dtEntry != null)
                            {
                                strOldName = m_DriverStorage.GetAlteredDTName(dtEntry.Name);
                                m_DriverStorage.UpdateDataTypeIndex(dtEntry.Name, strOldName);
                                dtEntry.Name = strOldName;
                            }
                        }
                    }
                }            
            }

            // The filter combo lists data types, so it is rebuilt after the data type set changes.
            UpdateFilters();
            UpdateList();

            btOK.Focus();
            // The flag is cleared before AdjustAfterSelection so that later version selections are
            // handled again.
            bInChanging = false;
            AdjustAfterSelection();
        }

        /// <summary>
        /// Shows the scope chosen in the scope combo by rebuilding the list, then refreshes the
        /// status and button states.
        /// </summary>
        private void cmbScope_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateList();
            UpdateStatus();
            AdjustAfterSelection();
        }

        /// <summary>
        /// Handle mouse moving over listbox. Update the tooltip based on mouse position
        /// </summary>
        private void lbEntryList_MouseMove(object sender, MouseEventArgs e)
        {
            // An empty tooltip is used when the pointer is not over a row or the row has nothing
            // to show.
            string strToolTip = "";
            ListBoxItem item = (ListBoxItem)cboFilter.SelectedItem;
            if (item != null && lbEntryList.Items.Count > 0)
            {
                // IndexFromPoint returns the nearest row even below the last item. The bottom
                // check against the last row's rectangle keeps empty space from showing a tooltip.
                int nIndex = lbEntryList.IndexFromPoint(e.X, e.Y);
                if (nIndex != -1)
                {
                    // Need to check for exact mously positioned on top of item.
                    // IndexsFromPoint still return the closest index
                    Rectangle rectLast = lbEntryList.GetItemRectangle(lbEntryList.Items.Count - 1);
                    if (e.Y < rectLast.Bottom)
                    {
                        // Data type rows show either a base-type text or the custom string size.
                        // Types without a custom string size show their sub item count.
                        if (m_bDataTypeMode)
                        {
                            ushort usDT = (ushort)((ListBoxItem)lbEntryList.Items[nIndex]).Index;
                            if (usDT < m_DriverStorage.BaseTypeCount)
                            {
                                // Basic Type
                                strToolTip = m_RM.GetString("TIP_BASICTYPE");
                            }
                            else
                            {
                                DataTypeEntry dtEntry = m_DriverStorage.GetDataType(usDT);
                                if (dtEntry.CustomStringSize > 0)
                                    strToolTip = String.Format(m_RM.GetString("TIP_CSTYPE"), dtEntry.CustomStringSize);
                                else
                                    strToolTip = String.Format(m_RM.GetString("TIP_DTTYPE"), dtEntry.SubItems.Count);
                            }
                        }
                        else 
                        {   
                            // Scope header rows have no tooltip. Tag rows look up the tag through
                            // their m_ListTag key.
                            string strKey = m_ListTag[nIndex] as string;
                            if (strKey.IndexOf("!!!") == -1)
                            {
                                TagEntry tEntry = m_DriverStorage.GetTag(strKey);
                                uint itemCount = m_DriverStorage.GetTagLeafCount(tEntry);
                                // tag
                                if (item.Index == -1)
                                {
                                    // With the "All" filter the tooltip shows the data type name,
                                    // plus the leaf count when it is above 1. Under any other
                                    // filter only a leaf count above 1 is shown.
                                    strToolTip = m_RM.GetString("TIP_DATATYPE") + m_DriverStorage.DataTypeName(tEntry.DataType);
                                    if (itemCount > 1)
                                        strToolTip += "; " + m_RM.GetString("TIP_TAGSIZE") + itemCount.ToString();
                                }
                                else if (itemCount > 1)
                                    strToolTip = m_RM.GetString("TIP_TAGSIZE") + itemCount.ToString();                             
                            }
                        }
                    }
                }
                // The tooltip is not set again while the pointer stays on the same row with the
                // same text. Empty text is never treated as unchanged, so it is set again on every
                // move.
                if (strToolTip != "" && strToolTip == m_StrToolTip && nIndex == m_ToolTipIndex)
                    return;
                m_StrToolTip = strToolTip;
                m_ToolTipIndex = nIndex;
                ttTagInformation.SetToolTip(lbEntryList, strToolTip);                    
            }
            else
                ttTagInformation.SetToolTip(lbEntryList, "");
        }
    }
}
