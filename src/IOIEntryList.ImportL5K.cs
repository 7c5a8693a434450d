/*
 * Imports a text controller export (the L5K format) into m_DriverStorage by reading it once, line
 * by line, with a section state machine in ImportL5K. The first section is the version header,
 * checked by VersionValidation. After it come data types, modules, optional add-on data types,
 * controller tags, and then programs with their program tags. Module blocks go through
 * ReadModuleDefineL5K, which gathers their fields, and then ImportModuleDefine, which turns them
 * into name/data-type tag pairs. Alias tags are held back as triplets and resolved at the end by
 * ImportAliasList, and failures gather in lists for AnalyzeImportResult. Modules write RackList
 * and later modules read it, so a rack has to appear in the file before the modules that name it
 * as Parent.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;

namespace BradeVel.Drivers.ROC_ETIP
{
#region Definition constants
    /// <summary>
    /// The members are numbered from 0 in declaration order, so NONE is 0 and OTHERS is 10. Putting
    /// a new member anywhere but the end shifts the numeric value of every member after it, which
    /// matters to any code that stores these values as integers.
    /// </summary>
    public enum IOI_PADDING
    {
        NONE,
        TRAILING_EMPTY,
        TRAILING_ONE,
        TRAILING_ONE_WITH_LENGTH,
        TRAILING_ONE_WITH_LENGTH_STRING_ONLY,
        TRAILING_ZERO,
        TRAILING_ZERO_WITH_LENGTH,
        ULINT_LINT_ONLY_3_PADDING,
        PAD,
        STRING_ALIAS,
        OTHERS     
    }

#endregion
    public partial class IOIEntryList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads one module block that starts at curLine and gives back its fields as strings. Any
        /// key not found stays null, and ImportModuleDefine treats a null field as missing. It
        /// returns false without reading from sr when curLine is not a module header or names an
        /// invalid module. Otherwise it reads lines from the shared reader up to END_MODULE or the
        /// end of the stream, and leaves the reader after the block.
        /// </summary>
        private bool ReadModuleDefineL5K(StreamReader sr, string curLine, out string strName,
            out string strParent, out string strCatNum, out string strConn, out string strComm,
            out string strSlot, out string strPrimInSize, out string strPrimOutSize, 
            out string strSecInSize, out string strRevision, out string strChassis, 
            out string strNode, out string strExprop)
        {
            // Every out value starts as null. Each check in the loop below fills its field only
            // while that field is still null, so the first occurrence of a key wins and later
            // repeats of it are ignored.
            strName = null;
            strParent = null;
            strCatNum = null;
            strConn = null;
            strComm = null;
            strSlot = null;
            strPrimInSize = null;
            strPrimOutSize = null;
            strSecInSize = null;
            strRevision = null;
            strChassis = null;
            strNode = null;
            strExprop = null;

            
                // IndexOf must be exactly 0, so the line has to begin with "MODULE " (with the
                // trailing space). A line such as "END_MODULE" or one that has "MODULE " only in
                // the middle returns false here, before anything is read.
                if (curLine.IndexOf("MODULE ") != 0)
                    return false; // Wrong Module Declaration

                // The header is split on single spaces, so token 1 is the module name. For "MODULE
                // Rack1 (Parent := Local," the name is "Rack1".
                string[] strTokens = curLine.Split(' ');

                //Get the Name.
                strName = strTokens[1];
                // "$NoName" is accepted without the name check. Any other name must pass
                // IsValidEditName, or the block is not read at all and the caller goes on with the
                // next line.
                if (strName != "$NoName" && !DriverStorage.IsValidEditName(strName))
                    return false; //Invalid Name ignore.

                //Check for Parent.
                ReadItem(curLine, "Parent := ", out strParent);


                // This loop reads from the same StreamReader the caller uses. The lines it takes
                // are used up, and the caller's section loop never sees them.
                while ((curLine = sr.ReadLine()) != null)
                {
                    // Trimming removes the indentation, so each key test below can match at the
                    // start of the line.
                    curLine = curLine.Trim();
                    //Get Parent if not there.
                    if (strParent == null && ReadItem(curLine, "Parent := ", out strParent))
                        continue;

                    //Get the catalog number.
                    if (strCatNum == null && ReadItem(curLine, "CatalogNumber := ", out strCatNum))
                        continue;

                    //Get the Revision
                    if (strRevision == null && ReadItem(curLine, "Major := ", out strRevision))
                        continue;

                    //Get the comm method.
                    if (strComm == null && ReadItem(curLine, "CommMethod := ", out strComm))
                        continue;

                    //Get the Connection
                    if (strConn == null && ReadItem(curLine, "CONNECTION ", out strConn))
                        continue;

                    //Get the Chassis size
                    if (strChassis == null && ReadItem(curLine, "ChassisSize := ", out strChassis))
                        continue;

                    //Get the slot number
                    if (strSlot == null && ReadItem(curLine, "Slot := ", out strSlot))
                        continue;

                    //Get the Prim input size
                    if (strPrimInSize == null && ReadItem(curLine, "PrimCxnInputSize := ", out strPrimInSize))
                        continue;

                    //Get the Prim output size
                    if (strPrimOutSize == null && ReadItem(curLine, "PrimCxnOutputSize := ", out strPrimOutSize))
                        continue;

                    //Get the Second input size
                    if (strSecInSize == null && ReadItem(curLine, "SecCxnInputSize := ", out strSecInSize))
                        continue;
                    
                    //Get the node address
                    if (strNode == null && ReadItem(curLine, "NodeAddress := ", out strNode))
                        continue;

                    //Get the Extended Properties
                    if (strExprop == null && ReadItem(curLine, "ExtendedProp := ", out strExprop))
                        continue;

                    //Check for end of module defination.
                    if (curLine.IndexOf("END_MODULE") == 0)
                        break;
                }
                // The result is true even when the stream ended before END_MODULE, or when no key
                // matched. Missing fields are checked by ImportModuleDefine.
                return true;
        }
        /// <summary>
        /// Turns one module's fields into a flat tagArray that alternates tag name and data type. A
        /// name that starts with "!" marks a forced alias. Flags looked up in m_DriverStorage by
        /// catalog number, and by revision where one applies, pick the branch: RIO, connectionless
        /// module in a known rack, rack, extended-property, combined connection/comm, or plain.
        /// Failures are added to failedModules as pairs: the name and then a reason or the catalog
        /// number. It returns true on success and also when the storage answers IGNORE, in which
        /// case tagArray is null.
        /// </summary>
        private bool ImportModuleDefine(out ArrayList tagArray, ArrayList failedModules, string strName,
            string strParent, string strCatNum, string strConn, string strComm,
            string strSlot, string strPrimInSize, string strPrimOutSize, string strSecInSize, string strRevision, 
            string strChassis, string strNode, string strExprop)
        {
            // Setting this first means every early return hands the caller a null tagArray, so no
            // module tags are imported for that module.
            tagArray = null;

            // A module with no CatalogNumber line is recorded with the reason "Unknown Module" and
            // no definition is looked up.
            if (strCatNum == null)
            {
                failedModules.Add(strName);
                failedModules.Add("Unknown Module");
                return false;
            }

            if (strParent == null)
            {
                failedModules.Add(strName);
                failedModules.Add("Parent undefined");
                return false;
            }

            // RackList maps a module name to its catalog number, and the rack branches below add
            // to it. A module whose Parent was already registered as a rack takes the slot-based
            // branch further down.
            bool bRackAvailable = m_DriverStorage.RackList.ContainsKey(strParent);

            //Get the module define.
            bool bIgnoreConn;
            bool bHaveConm;
            bool bParentIsRack;
            bool bHaveDNET;
            bool bHaveGeneric;
            bool bHaveRIO;
            bool bHaveExProp;

            // The revision-specific overloads are used only when the catalog says it has revisions
            // and a Major value was read. If either is missing, the catalog-only overloads are
            // used.
            if (m_DriverStorage.ModuleHaveRevision(strCatNum) && strRevision != null)
            {
                bIgnoreConn = m_DriverStorage.ModuleIgnoreConn(strCatNum, strRevision);
                bHaveConm = m_DriverStorage.ModuleHaveConm(strCatNum, strRevision);
                m_DriverStorage.ModuleHaveVDT(strCatNum, strRevision);
                bParentIsRack = m_DriverStorage.ModuleHaveRack(strCatNum, strRevision);
                bHaveDNET = m_DriverStorage.ModuleHaveDNet(strCatNum, strRevision);
                bHaveGeneric = m_DriverStorage.ModuleHaveGeneric(strCatNum, strRevision);
                bHaveRIO = m_DriverStorage.ModuleHaveRIO(strCatNum, strRevision);
                bHaveExProp = m_DriverStorage.ModuleHaveExProp(strCatNum, strRevision);

                 // A generic module is handled as one that ignores its connection, so its
                 // CommMethod becomes the key for its definition.
                 if (bHaveGeneric == true)
                {
                    bIgnoreConn = true;
                }
            }
            else
            {
                bIgnoreConn = m_DriverStorage.ModuleIgnoreConn(strCatNum);
                bHaveConm = m_DriverStorage.ModuleHaveConm(strCatNum);
                m_DriverStorage.ModuleHaveVDT(strCatNum);
                bParentIsRack = m_DriverStorage.ModuleHaveRack(strCatNum);
                bHaveDNET = m_DriverStorage.ModuleHaveDNet(strCatNum);
                bHaveGeneric = m_DriverStorage.ModuleHaveGeneric(strCatNum);
                bHaveRIO = m_DriverStorage.ModuleHaveRIO(strCatNum);
                bHaveExProp = m_DriverStorage.ModuleHaveExProp(strCatNum);
                // This is the same generic rule as in the revision branch above.
                if (bHaveGeneric == true)
                {
                    bIgnoreConn = true;
                }
            }

            // For these modules the CommMethod value takes the place of the CONNECTION value.
            if (bHaveDNET == true)
                strConn = strComm;

            // When the connection is ignored, CommMethod is required, and a module without it is
            // recorded with the reason "CommMethod not found". If CommMethod is present, it
            // replaces the connection.
            if (bIgnoreConn == true)
            {
                if (strComm == null)
                {
                    failedModules.Add(strName);
                    failedModules.Add("CommMethod not found");
                    return false;
                }
                strConn = strComm;
            }

            MODULE_ERR ret;

            // In the RIO branch, each returned tag string is split on spaces. subs[0] is a name
            // format where {0} is the module name, subs[1] is a data-type key given to
            // AddModuleVDTRIO along with the chassis size, and an optional third token "ALIAS"
            // marks the tag. For example, "{0}:I K ALIAS" for module "Rio1" gives "!Rio1:I"
            // followed by the data type that AddModuleVDTRIO returns.
            if (bHaveRIO == true)
            {
                if (strChassis == null)
                    return true;//Ignore RIO modules as the parent is not in the list.

                // This check is repeated in every branch. FAIL records the name and catalog
                // number. IGNORE returns true with no tags. Any other value that is not VALID
                // returns false and records nothing.
                ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strComm, true, out tagArray); ;
                if (ret != MODULE_ERR.VALID)
                {
                    if (ret == MODULE_ERR.FAIL)
                    {
                        failedModules.Add(strName);
                        failedModules.Add(strCatNum);
                    }
                    tagArray = null;
                    return (ret == MODULE_ERR.IGNORE);
                }

                //Okay We have the tag array.
                ArrayList newTagArray = new ArrayList();

                foreach (string strTag in tagArray)
                {
                    string[] subs = strTag.Split(' ');
                    string strVDT;
                    string tagName = string.Format(subs[0], strName);
                    if (subs.Length > 2 && subs[2] == "ALIAS")
                        tagName = "!" + tagName;
                    newTagArray.Add(tagName);

                    // At this point ret is VALID, so a false result from AddModuleVDTRIO makes
                    // this return false, with no tags and nothing added to failedModules.
                    if (m_DriverStorage.AddModuleVDTRIO(strCatNum, strRevision, subs[1], strChassis, out strVDT) == false)
                    {
                        tagArray = null;
                        return (ret == MODULE_ERR.IGNORE);
                    }
                    newTagArray.Add(strVDT);
                }

                tagArray = newTagArray;
                return true;
            }
            else if (bRackAvailable == true && strComm != null && strConn == null)
            {
                //For the modules which don't have a connection.
                ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strComm, true, out tagArray); ;
                // This is reached when the parent is a registered rack and the module has a
                // CommMethod but no connection. The definition is looked up by CommMethod, and its
                // tags are then named from the parent rack and the slot.
                if (ret != MODULE_ERR.VALID)
                {
                    if (ret == MODULE_ERR.FAIL)
                    {
                        failedModules.Add(strName);
                        failedModules.Add(strCatNum);
                    }
                    tagArray = null;
                    return (ret == MODULE_ERR.IGNORE);
                }


                // Slot-based names need both a slot and a definition that returned a tag list.
                // Without either, the module is recorded as failed.
                if (strSlot == null || tagArray == null)
                {
                    failedModules.Add(strName);
                    failedModules.Add(strCatNum);
                    tagArray = null;
                    return false;
                }

                // The parent's catalog number comes from RackList. GetModuleRackInfo then gives
                // the prefixes that are put into each data-type format below.
                string rackCatNum = (string)m_DriverStorage.RackList[strParent];
                RackInfo slotInfo;

                if (m_DriverStorage.GetModuleRackInfo(rackCatNum, out slotInfo) == false)
                {
                    failedModules.Add(strName);
                    failedModules.Add(strCatNum);
                    tagArray = null;
                    return false;
                }

                ArrayList newTagArray = new ArrayList();

                foreach (string strTag in tagArray)
                {
                    string[] subs = strTag.Split(' ');
                    // Each tag string needs at least a name format and a data-type format.
                    if (subs.Length < 2)
                    {
                        failedModules.Add(strName);
                        failedModules.Add(strCatNum);
                        tagArray = null;
                        return false;
                    }
                    // {0} is the parent rack name and {1} is the slot. With "{0}:{1}:I", parent
                    // "Rack1" and slot "3", the name is "Rack1:3:I".
                    string tagName = string.Format(subs[0], strParent, strSlot);
                    if (subs.Length > 2 && subs[2] == "ALIAS")
                        tagName = "!" + tagName;
                    newTagArray.Add(tagName);
                    // A name format ending in 'C' gets the rack's ConfigPrefix in its data type,
                    // and every other name format gets the IOPrefix.
                    if (subs[0][subs[0].Length - 1] == 'C')
                    {
                        newTagArray.Add(string.Format(subs[1], slotInfo.ConfigPrefix));
                    }
                    else
                    {
                        newTagArray.Add(string.Format(subs[1], slotInfo.IOPrefix));
                    }
                }

                tagArray = newTagArray;
                return true;
            }
            else if (bParentIsRack == true && strChassis != null && strComm != null)
            {
                //For Rack(s).   
                ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strComm, true, out tagArray); ;
                // The rack branch needs ChassisSize and CommMethod, and this catalog must be
                // flagged as having a rack parent. Its tags are named from the module itself, and
                // AddModuleVDTRack builds each data type from the chassis size.
                if (ret != MODULE_ERR.VALID)
                {
                    if (ret == MODULE_ERR.FAIL)
                    {
                        failedModules.Add(strName);
                        failedModules.Add(strCatNum);
                    }
                    tagArray = null;
                    return (ret == MODULE_ERR.IGNORE);
                }


                //Okay We have the tag array.
                ArrayList newTagArray = new ArrayList();

                foreach (string strTag in tagArray)
                {
                    string[] subs = strTag.Split(' ');
                    string strVDT;
                    string tagName = string.Format(subs[0], strName);
                    if (subs.Length > 2 && subs[2] == "ALIAS")
                        tagName = "!" + tagName;
                    newTagArray.Add(tagName);

                    // A false result here returns false without recording the module in
                    // failedModules.
                    if (m_DriverStorage.AddModuleVDTRack(strCatNum, strRevision, subs[1], strChassis, out strVDT) == false)
                    {
                        tagArray = null;
                        return false;
                    }
                    newTagArray.Add(strVDT);
                }

                tagArray = newTagArray;
                // Registering this module as a rack lets later modules whose Parent is this name
                // take the slot-based branch above.
                m_DriverStorage.RackList[strName] = strCatNum;
                return true;
            }
            else if (bHaveExProp == true)
            {
                // An extended-property module without an ExtendedProp line returns false and is
                // not recorded in failedModules. When ExtendedProp is present it becomes the
                // definition key, and control goes on to the shared tag expansion at the end
                // rather than returning.
                if (strExprop == null)
                    return false; // Failed to get Device Definition File 0
                
                ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strExprop, true, out tagArray);
                if (ret != MODULE_ERR.VALID)
                {
                    if (ret == MODULE_ERR.FAIL)
                    {
                        failedModules.Add(strName);
                        failedModules.Add(strCatNum);
                    }
                    tagArray = null;
                    return (ret == MODULE_ERR.IGNORE);
                }
            }
            // Two keys are tried. First the connection and CommMethod joined by a space are looked
            // up with false as the fourth argument, and if that is not VALID, the connection alone
            // is looked up with true. With connection "A" and comm "B" the keys are "A B" and then
            // "A".
            if (bHaveConm == true)
            {
                if (strComm == null || strConn == null)
                    return false; // Failed to get Device Definition File 1

                // The connection value on its own is kept for the fallback lookup, because strConn
                // is overwritten with the combined key on the next line.
                string strCatNumConn = strConn;

                strConn = strConn + " " + strComm;
                ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strConn, false, out tagArray);
                if (ret != MODULE_ERR.VALID)
                {
                    ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strCatNumConn , true, out tagArray);
                     if (ret != MODULE_ERR.VALID)
                    {
                        if (ret == MODULE_ERR.FAIL)
                        {
                            failedModules.Add(strName);
                            failedModules.Add(strCatNum);
                        }
                        tagArray = null;
                        return (ret == MODULE_ERR.IGNORE);
                    }
                }
            }
            else if (bHaveExProp == false)
            {
                // In the plain case the connection is tried first. Only a FAIL result retries with
                // CommMethod, and a failure is recorded only when that retry also gives FAIL, or
                // when there is no CommMethod to retry with.
                ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strConn, true, out tagArray);
                if (ret != MODULE_ERR.VALID)
                {
                    if (ret == MODULE_ERR.FAIL)
                    {
                        if (strComm != null)
                        {
                            ret = m_DriverStorage.AddModuleDefine(strCatNum, strRevision, strComm, true, out tagArray);
                            if (ret == MODULE_ERR.FAIL)
                            {
                                failedModules.Add(strName);
                                failedModules.Add(strCatNum);
                            }
                        }
                        else
                        {
                            failedModules.Add(strName);
                            failedModules.Add(strCatNum);
                        }
                    }
                    // ret now holds the result of the last attempt made, so a CommMethod retry
                    // that succeeded lets the module go on.
                    if (ret != MODULE_ERR.VALID)
                    {
                        tagArray = null;
                        return (ret == MODULE_ERR.IGNORE);
                    }
                }
                // A plain module whose catalog is flagged as having a rack parent is also
                // registered in RackList.
                if (bParentIsRack == true)
                {
                    m_DriverStorage.RackList[strName] = strCatNum;
                }
            }

            // This expands the tag list from the extended-property, combined, or plain lookup into
            // final name/data-type pairs, using the same space-separated layout as the branches
            // above.
            if (tagArray != null)
            {
                if (strParent == null)
                {
                    failedModules.Add(strName);
                    failedModules.Add(strCatNum);
                    tagArray = null;
                    return false;
                }

                ArrayList newTagArray = new ArrayList();

                foreach (string strTag in tagArray)
                {
                    string[] subs = strTag.Split(' ');

                    // A name format without {1} is local and takes only the module name. A format
                    // with {1} takes the parent plus the slot, or the parent plus the node address
                    // if there is no slot, and the slot is chosen when both are present. With
                    // "{0}:{1}:O", parent "Br1" and node "5", the name is "Br1:5:O". If neither a
                    // slot nor a node is known, the whole module fails.
                    if (subs[0].IndexOf("{1}") == -1)
                    {
                        //This is a local tag.
                        string tagName = string.Format(subs[0], strName);
                        if (subs.Length > 2 && subs[2] == "ALIAS")
                            tagName = "!" + tagName;
                        newTagArray.Add(tagName);
                    }
                    else if (strSlot != null)
                    {
                        //This is a tag with parent name and slot number.
                        string tagName = string.Format(subs[0], strParent, strSlot);
                        if (subs.Length > 2 && subs[2] == "ALIAS")
                            tagName = "!" + tagName;
                        newTagArray.Add(tagName);
                    }
                    else if (strNode != null)
                    {
                        //This is a tag with parent name and node number.
                        string tagName = string.Format(subs[0], strParent, strNode);
                        if (subs.Length > 2 && subs[2] == "ALIAS")
                            tagName = "!" + tagName;
                        newTagArray.Add(tagName);
                    }
                    else
                    {
                        failedModules.Add(strName);
                        failedModules.Add(strCatNum);
                        tagArray = null;
                        return false;
                    }

                    //Try to update the memory if the connection was not specified.
                    if (bHaveDNET | bHaveGeneric && subs[1].IndexOf("{0}") != -1)
                    {
                        switch (subs[0][subs[0].Length - 1])
                        {
                            case 'I':   // Input
                                // int.Parse throws on a size that is not a number. The exception
                                // leaves this method and ends in the catch of ImportL5K, which
                                // stops the whole file import.
                                if (strPrimInSize == null || m_DriverStorage.AddModuleVDTByte(strCatNum, strRevision, subs[1], int.Parse(strPrimInSize)) == false)
                                {
                                    failedModules.Add(strName);
                                    failedModules.Add(strCatNum);
                                    tagArray = null;
                                    return false;
                                }
                                newTagArray.Add(string.Format(subs[1], int.Parse(strPrimInSize)));
                                break;
                            case 'O':   // Output
                                if (strPrimOutSize == null || m_DriverStorage.AddModuleVDTByte(strCatNum, strRevision, subs[1], int.Parse(strPrimOutSize)) == false)
                                {
                                    failedModules.Add(strName);
                                    failedModules.Add(strCatNum);
                                    tagArray = null;
                                    return false;
                                }
                                newTagArray.Add(string.Format(subs[1], int.Parse(strPrimOutSize)));
                                break;
                            case 'S':
                                if (strSecInSize == null || m_DriverStorage.AddModuleVDTByte(strCatNum, strRevision, subs[1], int.Parse(strSecInSize)) == false)
                                {
                                    failedModules.Add(strName);
                                    failedModules.Add(strCatNum);
                                    tagArray = null;
                                    return false;
                                }
                                newTagArray.Add(string.Format(subs[1], int.Parse(strSecInSize)));
                                break;
                        }
                    }
                    else
                    {
                        // Data types without a size placeholder, and modules that are not DNet or
                        // generic, keep their data type exactly as the definition gave it.
                        newTagArray.Add(subs[1]);
                    }
                }
                // The expanded list replaces the raw definition list, so the caller always
                // receives name/data-type pairs.
                tagArray = newTagArray;
            }

            return true;
        }

        /// <summary>
        /// Decides whether a file of the given major version may be imported, asking the user where
        /// needed. A stored PLCVersion of 0 means none is set yet, and in that case it is set here.
        /// A version above the maximum or inside the unsupported band is replaced, once the user
        /// agrees, by the stored version or by a default. versionNew is a value parameter, so these
        /// changes stay inside this method, and the version-16 test in ImportL5K uses the unchanged
        /// header value.
        /// </summary>
        private bool VersionValidation(ushort versionNew)
        {
            if (versionNew > Define.DefPLCVerMax)
            {
                if (MessageBox.Show(this.m_RM.GetString("IOI_MSG_IMPORT_UNSUPPORTED_REV"), this.m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
                // With no stored version, a version above the maximum is treated as the maximum.
                // Otherwise the stored version is used, so the mismatch check below finds no
                // difference.
                if (m_DriverStorage.PLCVersion == 0)
                {
                    versionNew = Define.DefPLCVerMax;
                }
                else
                {
                    versionNew = m_DriverStorage.PLCVersion;
                }

            }
            else if (versionNew < Define.DefPLCVerMin)
            {
                // A version below the minimum cannot be imported. The user only gets an error,
                // with no choice to go on.
                MessageBox.Show(this.m_RM.GetString("IOI_MSG_IMPORT_MIN"), this.m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if ((versionNew >= Define.DefUnsupportedPLCVer_L && versionNew <= Define.DefUnsupportedPLCVer_H))
            {
                if (MessageBox.Show(this.m_RM.GetString("IOI_MSG_IMPORT_UNSUPPORTED_REV"), this.m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
                // Inside the unsupported band, the stored version is used if one is set, and
                // otherwise the version-20 constant.
                if (m_DriverStorage.PLCVersion == 0)
                {
                    versionNew = Define.DefPLCVer_20;
                }
                else
                {
                    versionNew = m_DriverStorage.PLCVersion;
                }
            }
            // A mismatch with an already stored version only asks the user and never changes the
            // stored value. The first import sets it, and 14 is stored as 15.
            if (m_DriverStorage.PLCVersion != versionNew)
            {
                if (m_DriverStorage.PLCVersion == 0)
                {
                    if (versionNew == 14) // NO Firmware ver 14 so LINT has twelve bytes. Not thirteen in version 14/15
                        m_DriverStorage.PLCVersion = 15;
                    else
                        m_DriverStorage.PLCVersion = versionNew;
                }
                else if (versionNew > m_DriverStorage.PLCVersion)
                {
                    // Both the higher-version and the lower-version messages let the user cancel
                    // the import.
                    if (MessageBox.Show(this.m_RM.GetString("IOI_MSG_IMPORT_HIGH"), this.m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return false;
                    }
                }
                else
                {
                    if (MessageBox.Show(this.m_RM.GetString("IOI_MSG_IMPORT_LOW"), this.m_RM.GetString("TAG_DATA_IMPORT_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Resolves alias tags given as triplets in aliasList: name, target, and scope number as a
        /// decimal string. It makes repeated passes, and an alias is imported once
        /// GetDataTypeForAlias can give its target's data type, so an alias of an alias resolves on
        /// a later pass. It stops after a pass that resolves nothing, which is at most one more
        /// pass than there are aliases. Unresolved aliases within the import range are added to
        /// aliasFailedList as triplets, and the count resolved is returned.
        /// </summary>
        private int ImportAliasList(ArrayList aliasList, ArrayList aliasFailedList, ArrayList tagFailedList, ArrayList tagReplacedList, 
            bool bFromRSLogix, bool bForceUpdate, IMPORT_DATA_RANGE range)
        {

            string strName;
            string strAlias;
            string strDataType;
            ushort strAddress;
            int success;
            // Integer division leaves out any incomplete triplet at the end of the list.
            int aliasNumber = aliasList.Count / 3;
            bool[] successList = new bool[aliasNumber];

            for (int i = 0; i < aliasNumber; i++)
                successList[i] = false;

            do
            {
                success = 0;
                for (int i = 0; i < aliasNumber; i++)
                {
                    if (successList[i] == false)
                    {
                        strName = aliasList[i * 3].ToString();
                        strAlias = aliasList[i * 3 + 1].ToString();
                        strAddress = ushort.Parse(aliasList[i * 3 + 2].ToString());

                        if (m_DriverStorage.GetDataTypeForAlias(strAlias, strAddress, out strDataType) == true)
                        {
                            // The list length is noted so that a failure ImportTag just added can
                            // be found right after the call.
                            int failCountBefore = tagFailedList.Count;
                            if (ImportTag(strName, strDataType, strAddress, tagFailedList, tagReplacedList, null, range, bFromRSLogix, bForceUpdate, true))
                            {
                                successList[i] = true;
                                success++;
                            }
                            else if (failCountBefore != tagFailedList.Count)
                            {
                                // Failure records in tagFailedList are triplets of name, type and
                                // scope, so three entries are removed. This keeps an alias that
                                // may still resolve on a later pass from also showing up as a
                                // failed tag.
                                tagFailedList.RemoveAt(tagFailedList.Count - 1);
                                tagFailedList.RemoveAt(tagFailedList.Count - 1);
                                tagFailedList.RemoveAt(tagFailedList.Count - 1);
                            }
                        }
                    }
                }
            } while (success != 0);//Repeat until no success.

            success = 0;
            for (int i = 0; i < aliasNumber; i++)
            {
                if (successList[i] == true)
                {
                    success++;
                }
                else
                {
                    // For NEW or EXISTING imports, an unresolved alias is reported only if it
                    // falls inside the range. The key is the scope number as four uppercase hex
                    // digits, then "!", then the uppercased name, so scope 10 and name "Pump" give
                    // "000A!PUMP". NEW skips names that are already stored, and EXISTING skips
                    // names that are not.
                    if (range != IMPORT_DATA_RANGE.ALL)
                    {
                        // We need to add the tag only if it is within the import range.
                        string aliasName = ushort.Parse(aliasList[i * 3 + 2].ToString()).ToString("X4") + "!" + aliasList[i * 3].ToString().ToUpper();
                        int index = m_DriverStorage.GetTagIndex(aliasName);
                        if ((range == IMPORT_DATA_RANGE.NEW && index != -1) || (range == IMPORT_DATA_RANGE.EXISTING &&  index == -1))
                            continue;
                    }

                    aliasFailedList.Add(aliasList[i * 3]);
                    aliasFailedList.Add(aliasList[i * 3 + 1]);
                    aliasFailedList.Add(aliasList[i * 3 + 2]);
                }
            }
            return success;
        }

        /// <summary>
        /// Tells an alias declaration from an ordinary one. It returns true when " OF " is in the
        /// line and not between the first and last double quote. "A OF B" gives true. "A : INT
        /// (Description := \"x OF y\")" gives false. With no quotes both indexes are -1, so any "
        /// OF " counts.
        /// </summary>
        private bool CheckOF(string strline)
        {
            int i = 0;
            int strFirst = 0;
            int strSec = 0;
            if ((i = strline.IndexOf(" OF ")) == -1)
                return false;

            strFirst = strline.IndexOf("\"");
            strSec = strline.LastIndexOf("\"");

            // Only the first " OF " is checked, so a line whose first " OF " is inside quotes
            // counts as not being an alias.
            if (i > strFirst && i < strSec)
                return false;

            return true;
        }

        /// <summary>
        /// Imports a whole file. Each line is checked against the current section by separate if
        /// blocks, not else-if, so a line that switches the section is also handled by the next
        /// block in the same pass. The first line starting with "MODULE" closes the data types and
        /// is then read as a module header right away. The loop ends at a line starting with "TASK"
        /// or at the end of the file, and the gathered results then go to AnalyzeImportResult.
        /// </summary>
        private bool ImportL5K(string strFile, IMPORT_DATA_RANGE range, bool bImportControllerOnly, bool bCreateStringStruct, bool bForceUpdate)
        {
            using (StreamReader sr = new StreamReader(strFile))
            {
                try
                {
                    //Name length.
                    int len;
                    string curLine;

                    //Temporary variable.
                    string strName;
                    string strData;
                    string strMoreInfo = null;

                    //Tag list.
                    ArrayList aliasList = new ArrayList();

                    // controllerTagList holds failed tags as triplets of name, data type and scope
                    // number. moduleList holds failed modules as pairs from ImportModuleDefine.
                    ArrayList unsupportedList = new ArrayList();// This is for failed Data Type
                    ArrayList moduleList = new ArrayList();	// This is for failed modules
                    ArrayList controllerTagList = new ArrayList();// This is for failed Controller Tag

                    ArrayList installedTagList = new ArrayList();// This is for list of installed Tags

                    // failedSolvedList starts with aliases whose names are invalid, and
                    // ImportAliasList later adds the aliases that could not be resolved.
                    ArrayList failedSolvedList = new ArrayList();
                    ArrayList failedDependentNameList = new ArrayList();
                    ArrayList failedStringList = new ArrayList();

                    // reNamedPList maps an original data type name to the altered name it was
                    // stored under. ImportTag receives it to translate the data types of tags.
                    Hashtable reNamedPList = new Hashtable();
                    ArrayList arrayLimitReachedList = new ArrayList();
                    ArrayList failedDependentList = new ArrayList();

                    // The section order is general info, then data types, modules, optional add-on
                    // data types, controller tags, and then programs alternating with their
                    // program tags.
                    FILE_SECTION section = FILE_SECTION.GENERALINFO;
                    int succeedStruct = 0;
                    int succeedTags = 0;
                    int succeedAlias = 0;
                    int succeedModules = 0;
                    Scope scope = null;
                    // Scope number 0 is used for controller tags. Each PROGRAM header sets it
                    // again for the program tags that follow.
                    int tagCount = 0;
                    ArrayList tempList;
                    ArrayList dataTypeNames;

                    this.m_DriverStorage.GetDataTypeNames(out dataTypeNames);

                    ArrayList tagNames;

                    this.m_DriverStorage.GetTagNames(out tagNames);
                    // Importing controller tags only starts with program handling already turned
                    // off. The same flag is set later when the program limit is reached.
                    bool bNewScope = bImportControllerOnly;
                	bool bFromV16 = false; 

                    // A fixed en-US culture makes "20.01" parse with a dot as the decimal
                    // separator whatever the machine's culture is.
                    System.Globalization.CultureInfo invariantinfo = new CultureInfo(@"en-US", false);

                    while ((curLine = sr.ReadLine()) != null)
                    {
                        curLine = curLine.Trim();

                        if (section == FILE_SECTION.GENERALINFO)
                        {
                            strData = "Version   := RSLogix 5000 v";

                            if (curLine.IndexOf(strData) != -1)
                            {
                                curLine = curLine.Substring(strData.Length);
                                // The cast cuts off the fraction, so "20.01" becomes major version
                                // 20.
                                ushort versionNew = (ushort)(float.Parse(curLine, invariantinfo.NumberFormat));
                                if (VersionValidation(versionNew) == false)
                                {
                                    return false;
                                }
                                bFromV16 = (versionNew == 16);
                                section = FILE_SECTION.DATATYPES;
                                continue;
                            }
                        }

                        if (section == FILE_SECTION.DATATYPES)
                        {
                            // ReadDataType is given the reader and may read further lines. A
                            // non-null result is one complete data type to import.
                            if ((tempList = ReadDataType(sr, curLine, failedStringList, arrayLimitReachedList)) != null)
                                ImportDataType(tempList, failedDependentList, unsupportedList, 
                                    dataTypeNames, failedDependentNameList, reNamedPList, range, true, bForceUpdate, ref succeedStruct);
                           
                            // Before modules are handled, each data type that failed on a
                            // dependency gets an altered name, and its entry moves to
                            // unsupportedList. Then every data type reference at the odd indexes
                            // of those entries is renamed. The lookup is done on the
                            // RemoveArrayData form, and Replace swaps only the matched text inside
                            // the original entry.
                            if (curLine.IndexOf("MODULE") == 0)
                            {
                                section = FILE_SECTION.MODULES;
                                UpdateDataTypeCount();
                                if (failedDependentNameList.Count != 0)
                                {
                                    for (int i = 0; i < failedDependentNameList.Count; i++)
                                    {
                                        ArrayList aliasNameList = failedDependentNameList[i] as ArrayList;
                                        string strAliasName = (string)aliasNameList[0];
                                        string strNewName = m_DriverStorage.GetAlteredDTName(strAliasName);
                                        aliasNameList[0] = strNewName;
                                        // Hashtable.Add throws on a key that is already present,
                                        // so the same failed name appearing twice ends the import
                                        // in the catch below.
                                        reNamedPList.Add(strAliasName, strNewName);
                                        unsupportedList.Add(aliasNameList);
                                    }
                                }
                                if (reNamedPList.Count != 0)
                                {
                                    for (int i = 0; i < unsupportedList.Count; i++)
                                    {
                                        ArrayList tagNameList = unsupportedList[i] as ArrayList;
                                        for (int j = 1; j < tagNameList.Count; j += 2)
                                        {
                                            string strTagDataType = (string)tagNameList[j];
                                            strTagDataType = DriverStorage.RemoveArrayData(strTagDataType);
                                            if (reNamedPList.ContainsKey(strTagDataType))
                                            {
                                                strTagDataType = tagNameList[j].ToString().Replace(strTagDataType, (string)reNamedPList[strTagDataType]);
                                                tagNameList[j] = strTagDataType;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (section == FILE_SECTION.MODULES)
                        {
                            //Check for the module define.
                            ArrayList tagArray = null;
                            string strParent;
                            string strCatNum;
                            string strConn;
                            string strComm;
                            string strSlot;
                            string strPrimInSize;
                            string strPrimOutSize;
                            string strSecInSize;
                            string strRevision;
                            string strChassis;
                            string strNode;
                            string strExprop;
                            // Every line in this section is offered as a module header. Lines that
                            // do not start with "MODULE " return false at once and are then tested
                            // for section changes.
                            if (ReadModuleDefineL5K(sr, curLine, out strName, out strParent, out strCatNum, out strConn, out strComm,
                                 out strSlot, out strPrimInSize, out strPrimOutSize, out strSecInSize, out strRevision, out strChassis,
                                 out strNode, out strExprop) == true)
                            {
                                // A module counts as succeeded when ImportModuleDefine returns
                                // true, and that includes modules the storage answered with
                                // IGNORE.
                                if (ImportModuleDefine(out tagArray, moduleList, strName, strParent, strCatNum, strConn, strComm,
                                    strSlot, strPrimInSize, strPrimOutSize, strSecInSize, strRevision, strChassis, strNode, strExprop))
                                    succeedModules++;
                                if (tagArray != null)
                                {
                                    //Okay We have the module tags.
                                    for (int i = 0; i < tagArray.Count; i += 2)
                                    {
                                        string strDT = tagArray[i].ToString();
                                        bool forceAlias;
                                        if (strDT.IndexOf("!") != -1)
                                        {
                                            strDT = strDT.Substring(1);
                                            forceAlias = true;
                                        }
                                        else
                                        {
                                            forceAlias = false;
                                        }

                                        //Try import each tag.
                                        //This is internal Module Define so We will reimport the data and registered it to display.
                                        if (ImportTag(strDT, tagArray[i + 1].ToString(), 0, controllerTagList, installedTagList, reNamedPList, range, true, bForceUpdate, forceAlias))
                                            succeedTags++;
                                    }
                                }
                            }
                            if (curLine.IndexOf("ADD_ON_INSTRUCTION_DEFINITION") == 0 || curLine.IndexOf("ENCODED_DATA") == 0)
                            {
                                section = FILE_SECTION.AOI_DATATYPE;
                            }
                            if (curLine == "TAG")
                            {
                                // There is a possibility that some Data Types are used as undefined tags, i.e F_CHANNEL, PROD_CONS..
                                unsupportedList = RetryFailedDataType(unsupportedList, true, ref succeedStruct);                                  
                                section = FILE_SECTION.TAGS;
                                continue;
                            }
                        }

                        if (section == FILE_SECTION.AOI_DATATYPE)
                        {
                            if ((tempList = ReadAOIDataType(sr, curLine, bFromV16, arrayLimitReachedList)) != null)
                                ImportDataType(tempList, failedDependentList, unsupportedList, dataTypeNames,
                                    failedDependentNameList, reNamedPList, range, true, bForceUpdate, ref succeedStruct);

                            if (curLine == "TAG")
                            {
                                // There is a possibility that some Data Types are used as undefined tags, i.e F_CHANNEL, PROD_CONS..
                                unsupportedList = RetryFailedDataType(unsupportedList, true, ref succeedStruct);
                                section = FILE_SECTION.TAGS;
                                continue;
                            }
                        }

                        if (section == FILE_SECTION.TAGS)
                        {
                            if (curLine == "END_TAG")
                            {
                                section = FILE_SECTION.PROGRAM;
                                continue;
                            }

                            // A tag line starts with the name and a space. Lines without a space
                            // are skipped.
                            len = curLine.IndexOf(" ");
                            if (len == -1)
                                continue;

                            strName = curLine.Substring(0, len);
                            bool IsValidName = DriverStorage.IsValidEditName(strName);
                          
                            // For an alias the target is the word after " OF ", so "Al1 OF Pump1
                            // (" gives "Pump1". For an ordinary tag, 3 characters (" : ") are
                            // skipped and the word after them is the type, so "Pump1 : INT := 0;"
                            // gives "INT". If no space follows that word, Substring throws and the
                            // catch ends the import.
                            if (CheckOF(curLine) == true)
                            {
                                len += 4;
                                strData = curLine.Substring(len, curLine.IndexOf(" ", len) - len);

                                // Aliases are not imported yet, because their targets may appear
                                // later in the file. They are kept as triplets with the current
                                // scope number.
                                if (IsValidName == true)
                                {
                                    aliasList.Add(strName);
                                    aliasList.Add(strData);
                                    aliasList.Add(tagCount.ToString());
                                }
                                else
                                {
                                    failedSolvedList.Add(strName);
                                    failedSolvedList.Add(strData);
                                    failedSolvedList.Add(tagCount.ToString());
                                }
                            }
                            else
                            {
                                len += 3;
                                strData = curLine.Substring(len, curLine.IndexOf(" ", len) - len);

                                if (IsValidName == true)
                                {
                                    if (ImportTag(strName, strData, 0, controllerTagList, installedTagList, reNamedPList, range, true, bForceUpdate, false))
                                        succeedTags++;
                                }
                                else
                                {
                                    // A tag with an invalid name is recorded as a failed
                                    // controller tag with scope number "0" and is not imported.
                                    controllerTagList.Add(strName);
                                    controllerTagList.Add(DriverStorage.RemoveArrayData(strData));
                                    controllerTagList.Add("0");
                                }
                            }
                            // ReadUntilLineEndsWith gets the current line and ';' so the reader
                            // goes past the rest of a declaration that spans more than one line.
                            ReadUntilLineEndsWith(sr, curLine, ';');
                        }

                        if (section == FILE_SECTION.PROGRAM)
                        {
                            // The program section ends at the first line starting with "TASK",
                            // which stops all further reading.
                            if (curLine.IndexOf("TASK") == 0)
                                break;

                            // A program header's name runs from after "PROGRAM " up to " (" if
                            // that is present. The scope number is 1, plus the names in scopes
                            // before the first scope with Type 0, plus the position of the program
                            // within that scope. With 2 names before it and "P2" second in its
                            // scope, the number is 4.
                            len = curLine.IndexOf("PROGRAM ");
                            if (len == 0)
                            {
                                // With program handling off, headers are skipped. Their TAG blocks
                                // are still entered below but not imported.
                                if (bNewScope)
                                    continue;
                                len += 8;
                                strName = curLine.Substring(len, curLine.Length - len);
                                len = strName.IndexOf(" (");
                                if (len != -1)
                                    strName = strName.Substring(0, len);

                                tagCount = 1;

                                if (m_DriverStorage.ScopeCount == 0)
                                {
                                    scope = new Scope();
                                    m_DriverStorage.ScopeList.Add(scope);
                                }
                                else
                                {
                                    bool found = false;
                                    foreach (Scope sc in m_DriverStorage.ScopeList)
                                    {
                                        if (sc.Type == 0)
                                        {
                                            found = true;
                                            scope = sc;
                                            break;
                                        }
                                        else
                                        {
                                            tagCount += sc.Names.Count;
                                        }
                                    }
                                    if (!found)
                                    {
                                        scope = new Scope();
                                        m_DriverStorage.ScopeList.Add(scope);
                                    }
                                }
                                bool scopeFound = false;
                                foreach (string s in scope.Names)
                                {
                                    if (s == strName)
                                    {
                                        scopeFound = true;
                                        break;
                                    }
                                    else
                                    {
                                        tagCount++;
                                    }
                                }

                                // A program already in the scope keeps its existing number and is
                                // not added a second time.
                                if (scopeFound)
                                    continue;

                                // When the scope is full, program handling stops for the rest of
                                // the file. The warning is shown only once, and strMoreInfo is set
                                // to the last name in the scope so it can be passed on to
                                // AnalyzeImportResult.
                                if (scope.Names.Count == Define.MaxProgramNumber)
                                {
                                    bNewScope = true;
                                    if (strMoreInfo == null)
                                    {
                                        strMoreInfo = scope.Names[scope.Names.Count - 1] as string;
                                        MessageBox.Show(string.Format(this.m_RM.GetString("TOO_MANY_SCOPES_MSG"), Define.MaxProgramNumber),
                                            this.m_RM.GetString("TOO_MANY_SCOPES_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    continue;
                                }
                                // A new program is added at the end, so its number counted above
                                // equals its new position.
                                scope.Names.Add(strName);
                                continue;
                            }
                            else if (curLine == "TAG")
                            {
                                section = FILE_SECTION.PROGRAMTAGS;
                                continue;
                            }
                        }

                        if (section == FILE_SECTION.PROGRAMTAGS)
                        {
                            // END_TAG goes back to the program section, so the next PROGRAM header
                            // or TASK line is recognised.
                            if (curLine == "END_TAG")
                            {
                                section = FILE_SECTION.PROGRAM;
                            }
                            else
                            {
                                if (!bNewScope)
                                {
                                    len = curLine.IndexOf(" ");
                                    if (len == -1)
                                        continue;

                                    strName = curLine.Substring(0, len);
                                    bool IsValidName = DriverStorage.IsValidEditName(strName);

                                    if (CheckOF(curLine))
                                    {
                                        len += 4;
                                        strData = curLine.Substring(len, curLine.IndexOf(" ", len) - len);
                                        if (IsValidName == true)
                                        {
                                            aliasList.Add(strName);
                                            aliasList.Add(strData);
                                            aliasList.Add(tagCount.ToString());
                                        }
                                        else
                                        {
                                            failedSolvedList.Add(strName);
                                            failedSolvedList.Add(strData);
                                            failedSolvedList.Add(tagCount.ToString());
                                        }
                                    }
                                    else
                                    {
                                        len += 3;
                                        strData = curLine.Substring(len, curLine.IndexOf(" ", len) - len);
                                        if (IsValidName == true)
                                        {
                                            // Program tags are imported under the scope number of
                                            // the current program, and aliases are kept with that
                                            // same number.
                                            if (ImportTag(strName, strData, (ushort)tagCount, controllerTagList, installedTagList, reNamedPList, range, true, bForceUpdate, false))
                                                succeedTags++;
                                        }
                                        else
                                        {
                                            controllerTagList.Add(strName);
                                            controllerTagList.Add(DriverStorage.RemoveArrayData(strData));
                                            controllerTagList.Add(tagCount.ToString());
                                        }
                                    }
                                }
                                // Declarations are skipped up to their terminating ';' even when
                                // program tags are not being imported, so their lines are not read
                                // as new tags.
                                ReadUntilLineEndsWith(sr, curLine, ';');
                            }
                        }
                    }

                    // String types gathered while data types were read are created here, and each
                    // one is counted as an imported structure.
                    if (bCreateStringStruct)
                    {
                        if (failedStringList.Count > 0)
                        {
                            CreateStringStruct(failedStringList);
                            succeedStruct += failedStringList.Count;
                        }
                    }

                    // Aliases are resolved only after every tag in the file has been imported, so
                    // targets declared later can still be found.
                    if (aliasList.Count > 0)
                    {
                        succeedAlias += ImportAliasList(aliasList, failedSolvedList, controllerTagList, installedTagList, true, bForceUpdate, range);
                    }

                    // Installed tags related to failed dependent types are collected only when the
                    // storage gave back a list of tag names at the start.
                    if (failedDependentList.Count != 0 && tagNames != null)
                    {
                        this.m_DriverStorage.CollectRelatedTag(installedTagList, failedDependentList, tagNames);
                    }

                    AnalyzeImportResult(unsupportedList, controllerTagList, failedSolvedList, moduleList,
                        failedDependentList, installedTagList, arrayLimitReachedList, 
                        succeedStruct, succeedTags, succeedAlias, succeedModules, strFile, false, strMoreInfo);
                
                }
                catch (Exception ex)
                {
                    // Any exception, whether from parsing, Substring or Hashtable.Add, stops the
                    // import with the file-error message. The using statement still disposes the
                    // reader.
                    MessageBox.Show(this.m_RM.GetString("IOI_MSG_L5K_FILE_ERROR") + ex.Message, this.m_RM.GetString("IOI_TITLE_L5K_IMPORT_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // True is returned after a normal pass through the file, whether it stopped at TASK or
            // at the end of the file. Failures of single items are shown through
            // AnalyzeImportResult and not through this return value.
            return true;
           
        }
       
    }

}
