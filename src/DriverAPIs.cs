/*
 * Copies tag and data-type definitions between projects as one byte block. ObtainExtraSoftPLCInfo
 * loads the driver storage for a model, collects the tags named by an address list and every data
 * type they depend on, and packs them into a buffer. MergeExtraSoftPLCInfo reads such a buffer
 * back against the target storage and gives every data type and tag a DataProcessState. It
 * resolves name clashes through RenameConflict and a dialog, rewrites the caller's addresses, adds
 * what is new and saves the EXT file. The buffer layout is shared by the Save, Load and SizeOf
 * methods of the nested copy classes, so each writer, reader and size count must stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.ROC_ETIP
{
    #region APIs
    /// <summary>
    /// Driver-specific override of the base edit-driver API that adds copy and paste of extra
    /// SoftPLC information for this driver's models.
    /// </summary>
    public class DriverAPIs : BradeVel.BaseClasses.EditDriver.DriverAPIs
    {
        /// <summary>
        /// Mask for the low seven bits of a model code, which hold the model version checked by
        /// every entry point; the high byte is used separately as a driver id.
        /// </summary>
        private const UInt16 ROC_ETIP_COMPATIBLE_BIT_MASK = 0x007f;

        /// <summary>
        /// Reports whether a model carries extra SoftPLC information. For example, Model 0x0205
        /// masks to version 5 and returns true, while 0x0283 masks to 3 and returns false.
        /// </summary>
        public override bool NeedExtraSoftPLCInfo(UInt16 Model)
        {
            UInt16 nModelVersion = (UInt16)(Model & ROC_ETIP_COMPATIBLE_BIT_MASK);
            //The first four models use MICON cluster.
            if (nModelVersion < 4)
                return false;
            return true;
        }

        /// <summary>
        /// Builds the clipboard buffer for the tags in AddressList. Data stays null and 0 is
        /// returned when the model version is below 4 or the storage fails to load. Otherwise Data
        /// holds an Int32 data-type count, an Int32 tag count, each DataTypeForCopy, then each
        /// TagForCopy. The result is always 0.
        /// </summary>
        public override UInt32 ObtainExtraSoftPLCInfo(
            UInt16 Model,
            string[] AddressList,
            out byte[] Data)
        {
            UInt16 nModelVersion = (UInt16)(Model & ROC_ETIP_COMPATIBLE_BIT_MASK);
            // Data is set before the early returns so that callers see null whenever nothing was
            // collected.
            Data = null;
            //The first four models use MICON cluster.
            if (nModelVersion < 4)
                return 0;

            //Use the high byte as driver id.
            UInt16 nDriverID = (UInt16)(Model >> 8);
            nDriverID += 4;          //Since the new driver id is 4, we need to increase it.

            //Load the EXT file if any.
            EXTFile extFile = new EXTFile();
            // The EXT file must be loaded before DriverStorage.Load, which reads from it.
            extFile.LoadEXTFile(this, DriverProperty.ROC_ETIP_MAX_PLC_MODEL);
            //Load data storage structure.
            DriverStorage storage = new DriverStorage(nDriverID);
            // A failed load ends the copy with Data still null.
            if (!storage.Load(extFile, nModelVersion))
                return 0;

            //Compile the tags and their data types.
            Hashtable tagTable = new Hashtable();
            ArrayList dataTypeList = new ArrayList();
            // The running size starts with room for the two Int32 counts written at the front of
            // the buffer, 4 + 4 = 8 bytes; each tag and data type then adds its own SizeOf.
            UInt32 nTotalSize = (UInt32)(Marshal.SizeOf(tagTable.Count) +
                                Marshal.SizeOf(dataTypeList.Count));
            for (int i = 0; i < AddressList.Length; i++)
            {
                string tagName = DriverStorage.GetTagNameFromAddress(AddressList[i]);
                // An address whose tag name comes back as "-" names no tag and adds nothing.
                if (tagName == "-")
                    continue;
                string scopeName = "";
                // A dotted name is split at its first dot into scope and tag, and the scope is
                // turned into its storage index; unscoped tags keep index 0 and an empty scope
                // name.
                int pos = tagName.IndexOf('.');
                int scopeIndex = 0;
                if (pos != -1)
                {     //The tag belongs to a scope.
                    scopeName = tagName.Substring(0, pos);
                    scopeIndex = storage.GetScopeIndex(scopeName);
                    tagName = tagName.Substring(pos + 1);
                }
                // The lookup key joins a four-digit hex scope index and the upper-cased tag name.
                // For example, scope index 3 and tag "Motor" give "0003!MOTOR", so tags differing
                // only in case are copied once.
                tagName = scopeIndex.ToString("X4") + "!" + tagName.ToUpper();
                if (!tagTable.ContainsKey(tagName))
                {
                    TagEntry tagEntry = storage.GetTag(tagName);
                    // The copy keeps the data type by name rather than by index, because indexes
                    // need not match in the storage the buffer is later merged into.
                    TagForCopy copiedTag = new TagForCopy(tagEntry,
                            storage.DataTypeName(tagEntry.DataType), scopeName);
                    tagTable.Add(tagName, copiedTag);
                    // The size grows only for tags that are new to the table, matching what is
                    // written later.
                    nTotalSize += copiedTag.SizeOf();
                }
            }
            IDictionaryEnumerator tagEnum = tagTable.GetEnumerator();
            while (tagEnum.MoveNext())
            {
                TagForCopy tag = (TagForCopy)tagEnum.Value;
                ArrayList typeList = new ArrayList();
                // CollectRelatedDataType fills typeList with the names of the data types this
                // tag's type needs. Each name is then added to dataTypeList once, found by a
                // linear search on Name.
                storage.CollectRelatedDataType(typeList, tag.DataTypeName);
                for (int i = 0; i < typeList.Count; i++)
                {
                    string dataTypeName = typeList[i] as string;
                    bool bExistIn = false;
                    for (int j = 0; j < dataTypeList.Count; j++)
                    {
                        DataTypeForCopy typeItem = dataTypeList[j] as DataTypeForCopy;
                        if (typeItem.Name == dataTypeName)
                        {
                            bExistIn = true;
                            break;
                        }
                    }
                    if (!bExistIn)
                    {
                        DataTypeEntry dtEntry = storage.GetDataType(dataTypeName);
                        DataTypeForCopy dataTypeItem;
                        // A non-zero CustomStringSize marks a custom string type, which is copied
                        // as its buffer size alone. Any other type is copied member by member,
                        // with each member's type also held by name.
                        if (dtEntry.CustomStringSize != 0)
                        {
                            dataTypeItem = new DataTypeForCopy(dataTypeName,
                                dtEntry.CustomStringSize);
                        }
                        else
                        {
                            ArrayList arMemItems = new ArrayList();
                            for (int k = 0; k < dtEntry.SubItems.Count; k++)
                            {
                                SubEntry subEntry = (SubEntry)dtEntry.SubItems[k];
                                SubMemberForCopy memberItem = new SubMemberForCopy(
                                    subEntry.Name, storage.DataTypeName(subEntry.DataType),
                                    subEntry.ArrayDim);
                                arMemItems.Add(memberItem);
                            }
                            dataTypeItem = new DataTypeForCopy(dataTypeName, arMemItems);
                        }
                        dataTypeList.Add(dataTypeItem);
                        // Only newly listed types add to the size, so the buffer allocated below
                        // holds exactly what the Save calls write.
                        nTotalSize += dataTypeItem.SizeOf();
                    }
                }
            }
        //Store the information to byte array.
			  Data = new byte[nTotalSize];
			  int bufPos = 0;
            // The data-type count is written first and the tag count second, the order in which
            // MergeExtraSoftPLCInfo reads them back.
            byte[] tmpBytes = BitConverter.GetBytes( dataTypeList.Count);
            tmpBytes.CopyTo(Data, bufPos);
            bufPos += tmpBytes.Length;
            tmpBytes = BitConverter.GetBytes(tagTable.Count);
            tmpBytes.CopyTo(Data, bufPos);
            bufPos += tmpBytes.Length;
            for (int i = 0; i < dataTypeList.Count; i++)
            {
                DataTypeForCopy item = dataTypeList[i] as DataTypeForCopy;
                // Each Save writes at bufPos and advances it; data types go before tags.
                item.Save(ref bufPos, ref Data);
            }
            tagEnum = tagTable.GetEnumerator();
            while (tagEnum.MoveNext())
            {
                TagForCopy item = (TagForCopy)tagEnum.Value;
                item.Save(ref bufPos, ref Data);
            }
            return 0;
        }

        /// <summary>
        /// Chooses new names for data types and tags marked RENAME, lets the user confirm them in
        /// RenameConflictDlg, and then applies them. It returns false with renamedTags null if the
        /// dialog ends with anything but OK. On success renamedTags maps each renamed tag's old
        /// address name (Name, or Scope.Name for scoped tags) to its new one.
        /// </summary>
        private bool RenameConflict(
            ArrayList tagList,
            ArrayList dtList,
            DriverStorage storage,
            ArrayList readyAddTagList,
            ArrayList readyAddDTList,
            out Hashtable renamedTags)
        {
            // existNames holds every incoming name and usedNames the alternatives already handed
            // out, so two renamed items cannot be given the same new name.
            ArrayList existNames = new ArrayList();
            ArrayList usedNames = new ArrayList();
            for (int i = 0; i < dtList.Count; i++)
            {
                DataTypeForCopy dtItem = (DataTypeForCopy)dtList[i];
                existNames.Add(dtItem.Name);
            }
            ArrayList renameDTList = new ArrayList();
            for (int i = 0; i < dtList.Count; i++)
            {
                DataTypeForCopy dtItem = (DataTypeForCopy)dtList[i];
                if (dtItem.State == DataProcessState.RENAME)
                {
                    // Data-type alternatives are also checked against readyAddDTList, the names
                    // that are about to be added as new types.
                    string altName = storage.GetAlternativeDataTypeName(dtItem.Name,
                        existNames, usedNames, readyAddDTList);
                    dtItem.AlterName = altName;
                    renameDTList.Add(dtItem);
                    usedNames.Add(altName);
                }
            }

            // The two lists are reused for tags, whose names are keyed like storage keys, scope
            // index in hex plus "!" plus the upper-cased name.
            existNames.Clear();
            usedNames.Clear();
            for (int i = 0; i < tagList.Count; i++)
            {
                TagForCopy tagItem = (TagForCopy)tagList[i];
                existNames.Add(tagItem.ScopeID.ToString("X4") + "!" + tagItem.Name.ToUpper());
            }
            ArrayList renameTagList = new ArrayList();
            for (int i = 0; i < tagList.Count; i++)
            {
                TagForCopy tagItem = (TagForCopy)tagList[i];
                if (tagItem.State == DataProcessState.RENAME)
                {
                    string altName = storage.GetAlternativeTagName(tagItem.Name,
                        existNames, tagItem.ScopeID, usedNames, readyAddTagList);
                    tagItem.AlterName = altName;
                    renameTagList.Add(tagItem);
                    // The alternative is recorded in the same key form, so later tags in the same
                    // scope avoid it regardless of case.
                    usedNames.Add(tagItem.ScopeID.ToString("X4") + "!" + altName.ToUpper());
                }
            }

            // The dialog is shown only when something needs renaming; with no conflicts the method
            // goes straight on to apply states.
            if (renameDTList.Count > 0 || renameTagList.Count > 0)
            {
                RenameConflictDlg dlg = new RenameConflictDlg(renameTagList, renameDTList,
                    storage, readyAddTagList, readyAddDTList);
                DialogResult result = dlg.ShowDialog();
                // The dialog is disposed before its result is checked, so it is released on both
                // the OK and the cancel path.
                dlg.Dispose();
                if (result != DialogResult.OK)
                {
                    renamedTags = null;
                    return false;
                }
            }

            //Apply the new data type names to members and tags that refer to them.
            for (int i = 0; i < dtList.Count; i++)
            {
                DataTypeForCopy dtItem = (DataTypeForCopy)dtList[i];
                // Both RENAME and RNONLY data types take their AlterName.
                if (dtItem.State == DataProcessState.RENAME ||
                    dtItem.State == DataProcessState.RNONLY)
                {
                    // Member types and tag types that refer to this data type are found by its old
                    // Name, so they must be rewritten before dtItem.Name is overwritten further
                    // down.
                    string newName = dtItem.AlterName;
                    for (int j = 0; j < dtList.Count; j++)
                    {
                        if (j == i)
                            continue;
                        DataTypeForCopy otherItem = (DataTypeForCopy)dtList[j];
                        for (int k = 0; k < otherItem.Members.Count; k++)
                        {
                            SubMemberForCopy memberItem = (SubMemberForCopy)otherItem.Members[k];
                            if (memberItem.DataType == dtItem.Name)
                                memberItem.DataType = newName;
                        }
                    }
                    for (int j = 0; j < tagList.Count; j++)
                    {
                        TagForCopy tagItem = (TagForCopy)tagList[j];
                        if (tagItem.DataTypeName == dtItem.Name)
                            tagItem.DataTypeName = newName;
                    }
                    dtItem.Name = newName;
                    // An RNONLY data type becomes EXIST after the rename, so the add loop in
                    // MergeExtraSoftPLCInfo skips it; RENAME types stay RENAME and are added under
                    // their new name.
                    if (dtItem.State == DataProcessState.RNONLY)
                        dtItem.State = DataProcessState.EXIST;
                }
            }

            renamedTags = new Hashtable();
            for (int i = 0; i < tagList.Count; i++)
            {
                TagForCopy tagItem = (TagForCopy)tagList[i];
                if (tagItem.State == DataProcessState.RENAME ||
                    tagItem.State == DataProcessState.RNONLY)
                {
                    // Scoped tags are keyed with their scope prefix because that is how the tag
                    // part of an address is spelled.
                    if (tagItem.ScopeID == 0)
                        renamedTags.Add(tagItem.Name, tagItem.AlterName);
                    else
                        renamedTags.Add(tagItem.Scope + "." + tagItem.Name,
                            tagItem.Scope + "." + tagItem.AlterName);
                    // The tag takes its new name only after the map entry is made from the old
                    // one.
                    tagItem.Name = tagItem.AlterName;
                    if (tagItem.State == DataProcessState.RNONLY)
                        tagItem.State = DataProcessState.EXIST;
                }
            }
            return true;
        }

        /// <summary>
        /// Merges a buffer made by ObtainExtraSoftPLCInfo into this model's storage and may rewrite
        /// entries of AddressList in place. It returns 0 when nothing changed or the model or
        /// storage is skipped, 1 when the storage was saved, 2 when only addresses changed, and 100
        /// when the rename dialog is cancelled or the storage fails to save.
        /// </summary>
        public override UInt32 MergeExtraSoftPLCInfo(
            UInt16 Model,
            string[] AddressList,
            byte[] Data)
        {
            UInt16 nModelVersion = (UInt16)(Model & ROC_ETIP_COMPATIBLE_BIT_MASK);
            if (nModelVersion < 4)
                return 0;

            // The driver id comes from the model's high byte plus 4, as in ObtainExtraSoftPLCInfo;
            // for example 0x0205 gives 2 + 4 = 6.
            UInt16 nDriverID = (UInt16)(Model >> 8);
            nDriverID += 4;

            EXTFile extFile = new EXTFile();
            extFile.LoadEXTFile(this, DriverProperty.ROC_ETIP_MAX_PLC_MODEL);
            DriverStorage storage = new DriverStorage(nDriverID);
            if (!storage.Load(extFile, nModelVersion))
                return 0;

            bool bStorageChanged = false;
            bool bAddressChanged = false;
            int curPos = 0;
            // The two counts are read in the order they were written: data types first, then tags.
            int nDataTypeCount = BitConverter.ToInt32(Data, curPos);
            curPos += Marshal.SizeOf(nDataTypeCount);
            int nTagCount = BitConverter.ToInt32(Data, curPos);
            curPos += Marshal.SizeOf(nTagCount);

            //Read the data types and decide how each one is merged.
            ArrayList dataTypeList = new ArrayList();
            ArrayList readyAddDTList = new ArrayList();
            // Each incoming data type gets a state. RENAME means a clash; READY means new and to
            // be added; PREDEF means a predefined type not yet in storage; EXIST means the stored
            // type can be used as it is.
            for (int i = 0; i < nDataTypeCount; i++)
            {
                DataTypeForCopy dtItem = new DataTypeForCopy();
                dtItem.Load(ref curPos, Data);
                // A null storedName means no stored type matches this name.
                string storedName = storage.DataTypeNameInStorage(dtItem.Name);
                if (storedName == null)
                {
                    // A predefined name is checked in upper case. If the incoming spelling differs
                    // from the upper-case form the type is renamed, otherwise it is added as
                    // predefined.
                    if (storage.IsPredefined(dtItem.Name.ToUpper()))
                    {
                        if (dtItem.Name != dtItem.Name.ToUpper())
                            dtItem.State = DataProcessState.RENAME;
                        else
                            dtItem.State = DataProcessState.PREDEF;
                    }
                    else
                    {
                        // A type that IsAnyPredefined reports as predefined is dropped without a
                        // state and never enters dataTypeList.
                        if (DriverStorage.IsAnyPredefined(dtItem.Name))
                            continue;
                        dtItem.State = DataProcessState.READY;
                        // New type names are recorded so that RenameConflict will not hand out one
                        // of them as an alternative.
                        readyAddDTList.Add(dtItem.Name);
                    }
                }
                else if (dtItem.Name != storedName)
                    dtItem.State = DataProcessState.RENAME;
                else if (storage.IsPredefined(dtItem.Name))
                    dtItem.State = DataProcessState.EXIST;
                else
                {
                    DataTypeEntry dtEntry = storage.GetDataType(storedName);
                    // A stored entry with neither a string size nor members is accepted as it is.
                    if (dtEntry.CustomStringSize == 0 && dtEntry.SubItems.Count == 0)
                        dtItem.State = DataProcessState.EXIST;
                    else if (dtItem.CompareWith(dtEntry))
                        dtItem.State = DataProcessState.EXIST;
                    else
                        dtItem.State = DataProcessState.RENAME;
                }
                dataTypeList.Add(dtItem);
            }

            //An existing data type must be renamed if one of its members conflicts.
            for (int i = 0; i < dataTypeList.Count; i++)
            {
                DataTypeForCopy dtItem = dataTypeList[i] as DataTypeForCopy;
                if (dtItem.State != DataProcessState.EXIST)
                    continue;
                DataTypeEntry dtEntry = storage.GetDataType(dtItem.Name);
                for (int j = 0; j < dtItem.Members.Count; j++)
                {
                    SubMemberForCopy memberItem = dtItem.Members[j] as SubMemberForCopy;
                    for (int k = 0; k < dataTypeList.Count; k++)
                    {
                        if (i == k)
                            continue;
                        DataTypeForCopy otherItem = dataTypeList[k] as DataTypeForCopy;
                        // Only the first listed type with a matching name is checked, and the
                        // search stops there.
                        if (otherItem.Name == memberItem.DataType)
                        {
                            if (otherItem.State == DataProcessState.RENAME)
                                dtItem.State = DataProcessState.RENAME;
                            break;
                        }
                    }
                    if (dtItem.State == DataProcessState.RENAME)
                        break;
                    ArrayList subItems = dtEntry.SubItems;
                    for (int k = 0; k < subItems.Count; k++)
                    {
                        SubEntry subEntry = subItems[k] as SubEntry;
                        if (subEntry.Name == memberItem.Name)
                        {
                            UInt16 existType = subEntry.DataType;
                            // A member type unknown to storage gives -1, which the cast turns into
                            // 65535; that matches none of the accepted indexes, so such a member
                            // forces RENAME.
                            UInt16 newType = (UInt16)storage.DataTypeIndex(memberItem.DataType);
                            if (existType == newType)
                                break;
                            // These index pairs are accepted although they differ. For example, a
                            // new member of index 3 over a stored index 0 is kept, while a new
                            // index 0 over a stored 3 falls through to RENAME.
                            if ((newType == 3 || newType == 13 || newType == 8) &&
                                (existType == 0 ||
                                existType == 7 ||
                                existType == 12 ||
                                existType == 2 ||
                                existType == 9 ||
                                existType == 10 ||
                                existType == 11 ||
                                existType == 14))
                                break;
                            if ((newType == 0 || newType == 7 || newType == 12) &&
                                (existType == 2 ||
                                existType == 9 ||
                                existType == 10 ||
                                existType == 11 ||
                                existType == 14))
                                break;
                            // Any other type difference on a member with the same name forces a
                            // rename.
                            dtItem.State = DataProcessState.RENAME;
                            break;
                        }
                    }
                    if (dtItem.State == DataProcessState.RENAME)
                        break;
                }
            }

            //Read the tags and decide how each one is merged.
            ArrayList tagList = new ArrayList();
            ArrayList readyAddTagList = new ArrayList();
            Hashtable renamedScopes = new Hashtable();
            // Each tag's scope is resolved and its storage key built. A tag missing from storage
            // becomes READY; a stored tag that CompareWith accepts becomes EXIST, unless its data
            // type is being renamed, in which case it becomes RENAME; otherwise it becomes RENAME.
            for (int i = 0; i < nTagCount; i++)
            {
                TagForCopy tagItem = new TagForCopy();
                tagItem.Load(ref curPos, Data);
                tagList.Add(tagItem);
                int scopeIndex = 0;
                if (tagItem.Scope != null && tagItem.Scope != "")
                {
                    string storedScope;
                    // GetScopeIndex returns 0 when the scope is not in storage and sets
                    // storedScope to the stored spelling when it is.
                    scopeIndex = storage.GetScopeIndex(tagItem.Scope, out storedScope);
                    if (scopeIndex == 0)
                    {
                        Scope targetScope = null;
                        // The index of a new scope is built by counting the names of every scope
                        // listed before the first Type 0 scope, plus that scope's names, plus one.
                        // Index 0 stays reserved for unscoped tags.
                        foreach (Scope scope in storage.ScopeList)
                        {
                            if (scope.Type == 0)
                            {
                                targetScope = scope;
                                break;
                            }
                            scopeIndex += scope.Names.Count;
                        }
                        if (targetScope == null)
                        {
                            // When there is no Type 0 scope one is created at the end of
                            // ScopeList, so the count taken above already covers all earlier
                            // names.
                            targetScope = new Scope();
                            targetScope.Type = 0;
                            storage.ScopeList.Add(targetScope);
                        }
                        else
                        {
                            foreach (string scopeName in targetScope.Names)
                            {
                                if (scopeName == tagItem.Scope)
                                    break;
                                scopeIndex++;
                            }
                        }
                        scopeIndex++;
                        targetScope.Names.Add(tagItem.Scope.Substring(4));
                        // A new scope changes storage, so the EXT file will be saved even if no
                        // tag or type is added.
                        bStorageChanged = true;
                    }
                    else if (storedScope != tagItem.Scope)
                    {
                        // A scope stored under another spelling takes the stored spelling. The old
                        // spelling is remembered so the caller's addresses can be rewritten below.
                        renamedScopes[tagItem.Scope] = storedScope;
                        tagItem.Scope = storedScope;
                    }
                }
                tagItem.ScopeID = (UInt16)scopeIndex;
                // The key has the same form as in ObtainExtraSoftPLCInfo, so a case-only
                // difference in a tag name still finds the stored tag.
                string tagKey = scopeIndex.ToString("X4") + "!" + tagItem.Name.ToUpper();
                TagEntry tagEntry = storage.GetTag(tagKey);
                if (tagEntry == null)
                {
                    tagItem.State = DataProcessState.READY;
                    // New tag keys are recorded so that RenameConflict does not propose one of
                    // them as an alternative name.
                    readyAddTagList.Add(tagKey);
                }
                else
                {
                    // DataTypeIndex is looked up before any renames are applied, so a type
                    // arriving under a new name gives -1, and CompareWith then returns false
                    // unless the stored index happens to be 65535.
                    UInt16 usDataType = (UInt16)storage.DataTypeIndex(tagItem.DataTypeName);
                    if (tagItem.CompareWith(tagEntry, usDataType))
                    {
                        DataTypeForCopy dtItem = null;
                        for (int j = 0; j < dataTypeList.Count; j++)
                        {
                            DataTypeForCopy typeItem = dataTypeList[j] as DataTypeForCopy;
                            if (typeItem.Name == tagItem.DataTypeName)
                            {
                                dtItem = typeItem;
                                break;
                            }
                        }
                        // A matching tag is still renamed when its data type is being renamed,
                        // because it will refer to that new type.
                        if (dtItem != null && dtItem.State == DataProcessState.RENAME)
                            tagItem.State = DataProcessState.RENAME;
                        else
                            tagItem.State = DataProcessState.EXIST;
                    }
                    else
                        tagItem.State = DataProcessState.RENAME;
                }
            }

            //Update the addresses whose scope name is spelled differently.
            if (renamedScopes.Count != 0)
            {
                IDictionaryEnumerator scopeEnum = renamedScopes.GetEnumerator();
                while (scopeEnum.MoveNext())
                {
                    // The leading "]" limits the replacement to the part of an address after the
                    // bracket, where the scope name starts.
                    string oldText = "]" + (scopeEnum.Key as string);
                    string newText = "]" + (scopeEnum.Value as string);
                    for (int i = 0; i < AddressList.Length; i++)
                    {
                        if (AddressList[i].IndexOf(oldText) != -1)
                        {
                            AddressList[i] = AddressList[i].Replace(oldText, newText);
                            bAddressChanged = true;
                        }
                    }
                }
            }

            Hashtable renamedTags;
            // A cancelled rename dialog ends the merge with 100 before anything is added or saved.
            if (!RenameConflict(tagList, dataTypeList, storage, readyAddTagList,
                readyAddDTList, out renamedTags))
                return 100;

            //Update the addresses of the renamed tags.
            if (renamedTags.Count > 0)
            {
                // Tag names are taken from the addresses once, after the scope rewrite and before
                // any tag rename, so each address is compared against its name as it stood before
                // renaming.
                ArrayList tagNames = new ArrayList();
                for (int i = 0; i < AddressList.Length; i++)
                    tagNames.Add(DriverStorage.GetTagNameFromAddress(AddressList[i]));
                IDictionaryEnumerator renameEnum = renamedTags.GetEnumerator();
                while (renameEnum.MoveNext())
                {
                    for (int i = 0; i < AddressList.Length; i++)
                    {
                        if ((string)tagNames[i] == (string)renameEnum.Key)
                        {
                            // The tag text starts right after the first "]". Exactly the old
                            // name's length is cut there and the new name is put in its place.
                            int tagStart = AddressList[i].IndexOf(']') + 1;
                            AddressList[i] = AddressList[i].Remove(tagStart, ((string)renameEnum.Key).Length)
                                .Insert(tagStart, (string)renameEnum.Value);
                            bAddressChanged = true;
                        }
                    }
                }
            }

            //Add the new data types.
            for (int i = 0; i < dataTypeList.Count; i++)
            {
                DataTypeForCopy dtItem = (DataTypeForCopy)dataTypeList[i];
                if (dtItem.State == DataProcessState.EXIST)
                    continue;
                if (dtItem.State == DataProcessState.PREDEF)
                {
                    storage.AddPredefined(dtItem.Name);
                    bStorageChanged = true;
                }
                else
                {
                    // READY and RENAME types go through ToArrayList, the list form AddDataType
                    // takes; a RENAME type carries the alternative name set in RenameConflict.
                    ArrayList dtInfo = dtItem.ToArrayList(dataTypeList);
                    if (dtInfo != null)
                    {
                        UInt32 nResult;
                        storage.AddDataType(dtInfo, true, out nResult);
                        bStorageChanged = true;
                    }
                }
            }

            //Add the new tags.
            for (int i = 0; i < tagList.Count; i++)
            {
                TagForCopy tagItem = (TagForCopy)tagList[i];
                if (tagItem.State == DataProcessState.EXIST)
                    continue;
                TagEntry newTag = new TagEntry();
                newTag.Name = tagItem.Name;
                newTag.ArrayData.Dim0 = tagItem.Dim0;
                newTag.ArrayData.Dim1 = tagItem.Dim1;
                newTag.ArrayData.Dim2 = tagItem.Dim2;
                // Attr 1 is the alias flag written by TagForCopy from TagEntry.IsAlias.
                newTag.IsAlias = tagItem.Attr == 1;
                newTag.ScopeIndex = tagItem.ScopeID;
                int nTypeIndex = storage.DataTypeIndex(tagItem.DataTypeName);
                // A tag whose data type still cannot be found gets an index of -1 and is left out
                // without an error.
                if (nTypeIndex != -1)
                {
                    newTag.DataType = (UInt16)nTypeIndex;
                    storage.AddTag(newTag);
                    bStorageChanged = true;
                }
            }

            // The storage is written into the EXT file object before the file itself is saved. A
            // save failure returns 100 and leaves the EXT file unsaved.
            if (bStorageChanged)
            {
                if (!storage.Save(extFile))
                    return 100;
                extFile.SaveEXTFile();
                return 1;
            }
            // Address edits alone return 2 so the caller knows to take the rewritten AddressList
            // without a storage save.
            if (bAddressChanged)
                return 2;
            return 0;
        }

        #region Inner classes
        /// <summary>
        /// Merge outcome for one data type or tag. INIT is the state before classification and the
        /// default for a new instance. RENAME and RNONLY items take their AlterName in
        /// RenameConflict. READY and PREDEF items are added, and EXIST items are skipped when
        /// adding.
        /// </summary>
        public enum DataProcessState
        {
            INIT, RENAME, READY, PREDEF, EXIST, RNONLY
        }
        /// <summary>
        /// Serialized form of one data-type member: a name string, a type-name string and a UInt16
        /// array size. SizeOf, Load and Save must agree on this order.
        /// </summary>
        private class SubMemberForCopy
        {
            #region Private data
            private string _name;
            private string _dataType;
            private UInt16 _dim;
            #endregion

            #region Constructors
            public SubMemberForCopy()
            {
                _name = null;
                _dataType = null;
                _dim = 0;
            }
            public SubMemberForCopy(string Name, string DataType, UInt16 Dim)
            {
                _name = Name;
                _dataType = DataType;
                _dim = Dim;
            }
            #endregion

            #region APIs
            public UInt32 SizeOf()
            {
                // Both strings must be non-null here and in Save. GetStringWriteLength gives the
                // bytes WriteString uses for each, and Marshal.SizeOf of the UInt16 adds 2.
                return (UInt32)(DriverStorage.GetStringWriteLength(_name.Length) +
                            DriverStorage.GetStringWriteLength(_dataType.Length) +
                            Marshal.SizeOf(_dim));
            }
            public void Load(ref int curPos, byte[] dataBytes)
            {
                // Fields are read in the order Save writes them, each call advancing curPos.
                DriverStorage.ReadString(out _name, ref curPos, ref dataBytes);
                DriverStorage.ReadString(out _dataType, ref curPos, ref dataBytes);
                _dim = BitConverter.ToUInt16(dataBytes, curPos);
                curPos += Marshal.SizeOf(_dim);
            }
            public void Save(ref int curPos, ref byte[] dataBytes)
            {
                DriverStorage.WriteString(_name, ref curPos, ref dataBytes);
                DriverStorage.WriteString(_dataType, ref curPos, ref dataBytes);
                byte[] tmpBytes = BitConverter.GetBytes(_dim);
                tmpBytes.CopyTo(dataBytes, curPos);
                curPos += tmpBytes.Length;
            }
            #endregion
            #region Property
            public string Name 
            { 
                get 
                { 
                    return _name; 
                }
            }
            public string DataType
            {
                get
                {
                    return _dataType;
                }
                set
                {
                    _dataType = value;
                }
            }
            public UInt16 Dim 
            { 
                get 
                { 
                    return _dim; 
                } 
            }
            #endregion
        }
        /// <summary>
        /// Serialized form of a data type, carrying merge state and a proposed new name. The layout
        /// is the name string, a UInt16 custom string size and a UInt32 member count, followed by
        /// the members.
        /// </summary>
        public class DataTypeForCopy
        {
            #region  Private data
            private string _name;
            private ArrayList _members;
            private DataProcessState _state;
            private string _altName;
            private UInt16 _customStrBufSz;
            #endregion

            #region Constructors
            public DataTypeForCopy()
            {
                _name = null;
                _members = new ArrayList();
                _state = DataProcessState.INIT;
                _altName = null;
                _customStrBufSz = 0;
            }
            /// <summary>
            /// _state is not set here, so it keeps the enum default INIT.
            /// </summary>
            public DataTypeForCopy(string strName, ArrayList MemberList)
            {
                _name = strName;
                _members = MemberList;
                _altName = null;
                _customStrBufSz = 0;
            }
            public DataTypeForCopy(string strName, UInt16 customStrBufSz)
            {
                _name = strName;
                _members = new ArrayList();
                _altName = null;
                _customStrBufSz = customStrBufSz;
            }
            #endregion

            #region APIs
            public UInt32 SizeOf()
            {
                // The member count is sized as an Int32, 4 bytes, matching the UInt32 that Save
                // writes; the custom string size adds 2.
                UInt32 nFullSize = (UInt32)Marshal.SizeOf(_members.Count);
                nFullSize += (UInt32)Marshal.SizeOf(_customStrBufSz);
                for (int i = 0; i < _members.Count; i++)
                    nFullSize += (_members[i] as SubMemberForCopy).SizeOf();
                nFullSize += (UInt32)DriverStorage.GetStringWriteLength(_name.Length);
                return nFullSize;
            }
            public void Load(ref int curPos, byte[] dataBytes)
            {
                DriverStorage.ReadString(out _name, ref curPos, ref dataBytes);
                _customStrBufSz = BitConverter.ToUInt16(dataBytes, curPos);
                curPos += Marshal.SizeOf(_customStrBufSz);
                // The member count is read as UInt32 and each member is appended to _members,
                // which the default constructor has already created.
                UInt32 nItemCount = BitConverter.ToUInt32(dataBytes, curPos);
                curPos += Marshal.SizeOf(nItemCount);
                for (UInt32 i = 0; i < nItemCount; i++)
                {
                    SubMemberForCopy item = new SubMemberForCopy();
                    item.Load(ref curPos, dataBytes);
                    _members.Add(item);
                }
            }
            public void Save(ref int curPos, ref byte[] dataBytes)
            {
                DriverStorage.WriteString(_name, ref curPos, ref dataBytes);
                byte[] tmpBytes = BitConverter.GetBytes(_customStrBufSz);
                tmpBytes.CopyTo(dataBytes, curPos);
                curPos += tmpBytes.Length;
                tmpBytes = BitConverter.GetBytes((UInt32)_members.Count);
                tmpBytes.CopyTo(dataBytes, curPos);
                curPos += tmpBytes.Length;
                for (int i = 0; i < _members.Count; i++)
                    (_members[i] as SubMemberForCopy).Save(ref curPos, ref dataBytes);
            }
            /// <summary>
            /// Produces the list AddDataType takes: the name, then either "!!!" and the string size
            /// for a custom string type, or name/type pairs for each member. For example, member
            /// "Speed" of type "DINT" with Dim 10 adds "Speed" and "DINT[10]".
            /// </summary>
            public ArrayList ToArrayList(ArrayList dataTypeList)
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(_name);
                if (_customStrBufSz != 0)
                {
                    arrayList.Add("!!!");
                    arrayList.Add(_customStrBufSz.ToString());
                }
                else
                {
                    for (int i = 0; i < _members.Count; i++)
                    {
                        SubMemberForCopy memberItem = (SubMemberForCopy)_members[i];
                        arrayList.Add(memberItem.Name);
                        if (memberItem.Dim != 0)
                        {
                            arrayList.Add(memberItem.DataType + "[" + memberItem.Dim + "]");
                        }
                        else
                            arrayList.Add(memberItem.DataType);
                    }
                }
                return arrayList;
            }
            /// <summary>
            /// Decides whether a stored type can take this incoming definition. Both must be
            /// strings or both must not be. For strings the incoming size must fit, so 40 against a
            /// stored 82 passes and 90 fails. Otherwise each incoming member must exist in the
            /// stored type by exact name with an array size no larger than the stored one. Extra
            /// stored members do not matter, and member types are not compared here.
            /// </summary>
            public bool CompareWith(DataTypeEntry dtEntry)
            {
                // if one is string and the other is not
                if ((dtEntry.CustomStringSize == 0 && _customStrBufSz > 0) ||
                  (dtEntry.CustomStringSize > 0 && _customStrBufSz == 0))
                  return false;
                // the case of all the members deal with string
                if (dtEntry.CustomStringSize > 0 && _customStrBufSz > 0)
                {
                  return (_customStrBufSz <= dtEntry.CustomStringSize);
                }
                for (int i = 0; i < _members.Count; i++)
                {
                    SubMemberForCopy mem = (SubMemberForCopy)_members[i];
                    bool bExistIn = false;
                    for (int j = 0; j < dtEntry.SubItems.Count; j++)
                    {
                        SubEntry subEntry = dtEntry.SubItems[j] as SubEntry;
                        if (mem.Name == subEntry.Name)
                        {
                            // Any stored member with the same name and a smaller array size
                            // rejects the match at once.
                            if (mem.Dim > subEntry.ArrayDim)
                                return false;
                            bExistIn = true;
                        }
                    }
                    if (!bExistIn)
                        return false;
                }
                return true;
            }
            #endregion

            #region Properties
            public string Name 
            { 
                get 
                { 
                    return _name; 
                } 
                set 
                { 
                    _name = value; 
                } 
            }
            public string AlterName
            {
                get
                {
                    return _altName;
                }
                set
                {
                    _altName = value;
                }
            }
            public DataProcessState State 
            { 
                get 
                { 
                    return _state; 
                } 
                set 
                { 
                    _state = value; 
                } 
            }
            public ArrayList Members 
            { 
                get 
                { 
                    return _members; 
                } 
            }
            public UInt16 CustomStrBufSz
            {
                get
                {
                    return _customStrBufSz;
                }
                set
                {
                    _customStrBufSz = value;
                }
            }
            #endregion
        }
        /// <summary>
        /// Serialized form of a tag, with merge state, resolved scope index and proposed new name.
        /// The layout is the name, data-type name and scope strings, three UInt32 array dimensions,
        /// then a UInt32 attribute.
        /// </summary>
        public class TagForCopy
        {
            #region Private data
            private string _name;
            private string _dataType;
            private string _scope;
            private UInt16 _scopeId;
            private UInt32[] _dims;
            private string _altName;
            private UInt32 _attr;
            private DataProcessState _state;
            #endregion

            #region Constructors
            public TagForCopy()
            {
                _name = null;
                _dataType = null;
                _scope = null;
                // The dimensions array is created here because Load fills it in place.
                _dims = new UInt32[3];
                _attr = 0;
                _state = DataProcessState.INIT;
                _scopeId = 0;
                _altName = null;
            }
            public TagForCopy(TagEntry srcTag, string dataTypeName, string scopeName)
            {
                _name = srcTag.Name;
                _dims = new UInt32[3];
                _dims[0] = srcTag.ArrayData.Dim0;
                _dims[1] = srcTag.ArrayData.Dim1;
                _dims[2] = srcTag.ArrayData.Dim2;
                // The alias flag is stored as 1 or 0, the value MergeExtraSoftPLCInfo tests when
                // rebuilding the tag.
                _attr = srcTag.IsAlias ? (UInt32)1 : (UInt32)0;
                _dataType = dataTypeName;
                // scopeName must not be null, because SizeOf and Save measure and write it;
                // unscoped tags get an empty string.
                _scope = scopeName;
                _state = DataProcessState.INIT;
                _scopeId = 0;
                _altName = null;
            }
            #endregion
            #region Properties
            /// <summary>
            /// Set during merge to the target storage's scope index and used in rename keys; it is
            /// not part of the serialized data.
            /// </summary>
            public UInt16 ScopeID
            {
                get
                {
                    return _scopeId;
                }
                set
                {
                    _scopeId = value;
                }
            }
            public uint Dim0
            {
                get
                {
                    return _dims[0];
                }
            }
            public uint Dim1
            {
                get
                {
                    return _dims[1];
                }
            }
            public uint Dim2
            {
                get
                {
                    return _dims[2];
                }
            }
            public string DataTypeName
            {
                get
                {
                    return _dataType;
                }
                set
                {
                    _dataType = value;
                }
            }
            public UInt32 Attr
            {
                get
                {
                    return _attr;
                }
            }
            public string Scope
            {
                get
                {
                    return _scope;
                }
                set
                {
                    _scope = value;
                }
            }
            public DataProcessState State
            {
                get
                {
                    return _state;
                }
                set
                {
                    _state = value;
                }
            }
            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }
            public string AlterName
            {
                get
                {
                    return _altName;
                }
                set
                {
                    _altName = value;
                }
            }
            #endregion
            #region APIs
            /// <summary>
            /// Three strings plus four 4-byte values, 16 bytes in all; this must match what Save
            /// writes, because the buffer is allocated from these sums.
            /// </summary>
            public UInt32 SizeOf()
            {
                return (UInt32)(DriverStorage.GetStringWriteLength(_name.Length) +
                            DriverStorage.GetStringWriteLength(_dataType.Length) +
                            DriverStorage.GetStringWriteLength(_scope.Length) +
                            Marshal.SizeOf(_dims[0]) +
                            Marshal.SizeOf(_dims[1]) +
                            Marshal.SizeOf(_dims[2]) +
                            Marshal.SizeOf(_attr));
            }
            public void Load(ref int curPos, byte[] dataBytes)
            {
                DriverStorage.ReadString(out _name, ref curPos, ref dataBytes);
                DriverStorage.ReadString(out _dataType, ref curPos, ref dataBytes);
                DriverStorage.ReadString(out _scope, ref curPos, ref dataBytes);
                for (int i = 0; i < 3; i++)
                {
                    _dims[i] = BitConverter.ToUInt32(dataBytes, curPos);
                    curPos += Marshal.SizeOf(_dims[i]);
                }
                _attr = BitConverter.ToUInt32(dataBytes, curPos);
                curPos += Marshal.SizeOf(_attr);
            }
            public void Save(ref int curPos, ref byte[] dataBytes)
            {
                DriverStorage.WriteString(_name, ref curPos, ref dataBytes);
                DriverStorage.WriteString(_dataType, ref curPos, ref dataBytes);
                DriverStorage.WriteString(_scope, ref curPos, ref dataBytes);
                byte[] tmpBytes;
                for (int i = 0; i < 3; i++)
                {
                    tmpBytes = BitConverter.GetBytes(_dims[i]);
                    tmpBytes.CopyTo(dataBytes, curPos);
                    curPos += tmpBytes.Length;
                }
                tmpBytes = BitConverter.GetBytes(_attr);
                tmpBytes.CopyTo(dataBytes, curPos);
                curPos += tmpBytes.Length;
            }
            /// <summary>
            /// Decides whether an incoming tag can use a stored tag as it is. Names must match
            /// exactly, including case, and each incoming dimension must not exceed the stored one.
            /// The type indexes must be equal or one of the listed pairs.
            /// </summary>
            public bool CompareWith(TagEntry tagEntry, UInt16 usDataType)
            {
                if (this._name != tagEntry.Name)
                    return false;
                if (_dims[0] > tagEntry.ArrayData.Dim0 ||
                    _dims[1] > tagEntry.ArrayData.Dim1 ||
                    _dims[2] > tagEntry.ArrayData.Dim2)
                    return false;
                if (tagEntry.DataType == usDataType)
                    return true;
                // A stored index of 2, 9, 14, 10 or 11 accepts incoming indexes 0, 7, 12, 3, 13 or
                // 8. For example, stored 9 and incoming 12 return true.
                if (tagEntry.DataType == 2 &&
                    (usDataType == 0 ||
                    usDataType == 7 ||
                    usDataType == 12 ||
                    usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                if (tagEntry.DataType == 9 &&
                    (usDataType == 0 ||
                    usDataType == 7 ||
                    usDataType == 12 ||
                    usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                if (tagEntry.DataType == 14 &&
                    (usDataType == 0 ||
                    usDataType == 7 ||
                    usDataType == 12 ||
                    usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                if (tagEntry.DataType == 10 &&
                    (usDataType == 0 ||
                    usDataType == 7 ||
                    usDataType == 12 ||
                    usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                if (tagEntry.DataType == 11 &&
                    (usDataType == 0 ||
                    usDataType == 7 ||
                    usDataType == 12 ||
                    usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                // A stored index of 0, 7 or 12 accepts only incoming 3, 13 or 8, so stored 0 with
                // incoming 7 falls through to false.
                if (tagEntry.DataType == 0 &&
                    (usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                if (tagEntry.DataType == 7 &&
                    (usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                if (tagEntry.DataType == 12 &&
                    (usDataType == 3 ||
                    usDataType == 13 ||
                    usDataType == 8))
                    return true;
                return false;
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
