/*
 * Keeps one slot of extension data per model number, from 0 up to the maximum given at load. Each
 * slot holds a name, a reference counter, a changed flag and a byte buffer. LoadEXTFile must run
 * first: it fills every slot's bytes through GetExtFileData and its counter and name from an
 * "extfile@modelN" entry stored as "counter,name", and records whether editing is allowed.
 * Mutators change only memory and set the slot's changed flag. SaveEXTFile writes back just the
 * changed slots, and nothing when editing is disabled. GetNextModelInfo never hands out slots
 * below 4, and the reference-count methods leave them alone.
 */
using System;
using System.Reflection;
using System.Text;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
    public class EXTFile
    {
        #region ファイル情報構造体
        /// <summary>
        /// State of one slot. m_bChanged is the only thing SaveEXTFile checks when choosing which
        /// slots to write back.
        /// </summary>
        private struct EXTFileInfo
        {
            public string m_strName;
            public int m_Counter;
            public bool m_bChanged;
            public byte[] m_FileData;
        }
        /// <summary>
        /// Indexed directly by model number and sized max + 1 at load, so it stays null until
        /// LoadEXTFile succeeds.
        /// </summary>
        private EXTFileInfo[] m_ExtFileInfo;
        #endregion

        #region 変数群
        //モデル通番の最大値
        private int m_ModelNo_Max;
        BradeVel.BaseClasses.EditDriver.IDriverAPIs m_api;
        /// <summary>
        /// Set at the end of LoadEXTFile. Later loads return early, and most accessors refuse to
        /// act while it is false.
        /// </summary>
        private bool m_bEXTFileLoaded;
        private ResourceManager m_RM;
        /// <summary>
        /// Copied from DriverProperty.IsEditableExtFile at load. When false, SaveEXTFile writes
        /// nothing.
        /// </summary>
        private bool m_bEnableEdit = true;
        #endregion

        #region 関数群
        #region ファイル操作
        /// <summary>
        /// Size constants are in kilobytes. The constructor turns the default into a byte limit of
        /// 512 × 1024 = 524288.
        /// </summary>
        public const int EXT_FILE_SIZE_DEFAULT = 512;
        public const int EXT_FILE_SIZE_MIN = 5;
        public const int EXT_FILE_SIZE_MAX = 1024;
        public UInt32 m_ulMaxEXTFileSize;
        #endregion
        #region ファイルデータ
        /// <summary>
        /// Cap on occupied slots that GetNextModelInfo counts before it gives up.
        /// </summary>
        public const int EXT_FILE_NUMBER_MAX = 18;
        const ushort ROC_ETIP_COMPATIBLE_BIT_MASK = 0x007F;
        #endregion

        

        #region コンストラクタ・デストラクタ
        public EXTFile()
        {
            m_ModelNo_Max = 0;
            m_api = null;
            m_ExtFileInfo = null;
            m_bEXTFileLoaded = false;
            string FullName = string.Format("{0}.String", this.GetType().Namespace);
            m_RM = new ResourceManager(FullName, Assembly.GetExecutingAssembly());
            m_ulMaxEXTFileSize = EXT_FILE_SIZE_DEFAULT * 1024;
        }
        #endregion
        #region ロード、セーブ
        /// <summary>
        /// Fails on a null API or a maximum below 1. A second call returns true without reloading,
        /// even when given a different API or maximum.
        /// </summary>
        public bool LoadEXTFile(BradeVel.BaseClasses.EditDriver.IDriverAPIs api, int MaxModelNumber)
        {
            if ((api == null) || (MaxModelNumber < 1))
            {
                return false;
            }
            if (m_bEXTFileLoaded)
            {
                return true;
            }
            m_ModelNo_Max = MaxModelNumber;
            m_api = api;
            m_ExtFileInfo = new EXTFileInfo[m_ModelNo_Max + 1];

            int i;
            UInt64 ulMemorySize = 0;
            // The bound is inclusive, so slot MaxModelNumber is read too: a maximum of 35 means 36
            // slots.
            for (i = 0; i <= m_ModelNo_Max; i++)
            {
                m_api.GetExtFileData((UInt16)i, ref ulMemorySize, 
                    ref m_ExtFileInfo[i].m_FileData);
                GetEXTModelIndexerInfo(i, out m_ExtFileInfo[i].m_strName, out m_ExtFileInfo[i].m_Counter);
                m_ExtFileInfo[i].m_bChanged = false;
            }

            // Edit permission is fixed at load time. Changing the setting later does not affect
            // this instance.
            m_bEnableEdit = DriverProperty.IsEditableExtFile(m_api);

            m_bEXTFileLoaded = true;

            return true;
        }
        public void SaveEXTFile()
        {
            if (!m_bEXTFileLoaded)
            {
                return;
            }
            if (m_api == null)
            {
                return;
            }
            //編集不可ならリターン
            if (!m_bEnableEdit)
            {
                return;
            }

            int i;
            // For each changed slot, "counter,name" is stored under "extfile@modelN" before the
            // buffer goes to SetExtFileData. For example, counter 2 and name "File1" in slot 5
            // becomes "2,File1" under "extfile@model5". Flags are not cleared, so another call
            // writes the same slots again.
            for (i = 0; i <= m_ModelNo_Max; i++)
            {
                if (m_ExtFileInfo[i].m_bChanged)
                {
                    m_api["extfile@model" + i.ToString()] =
                        m_ExtFileInfo[i].m_Counter.ToString() + ","
                        + m_ExtFileInfo[i].m_strName;
                    ulong ulMemorySize = (ulong)m_ExtFileInfo[i].m_FileData.Length;
                    //ファイルデータ更新通知
                    m_api.SetExtFileData((UInt16)i, ref ulMemorySize, 
                        m_ExtFileInfo[i].m_FileData);
                }
            }
        }
        public void GetTagDataBytes(int FILEIndex, out byte[] tagDataBytes)
        {
            // Hands out the slot's own array, not a copy. Changes made through it are not flagged;
            // SetTagDataBytes is the call that marks the slot changed.
            tagDataBytes = m_ExtFileInfo[FILEIndex].m_FileData;
        }

        public void SetTagDataBytes(int FILEIndex, byte[] tagDataBytes)
        {
            m_ExtFileInfo[FILEIndex].m_FileData = tagDataBytes;
            m_ExtFileInfo[FILEIndex].m_bChanged = true;
        }
        #endregion
        #region 削除、名称取得など
        /// <summary>
        /// Resets the slot to DriverStorage's initial bytes with counter 0 and an empty name.
        /// GetEXTModelInfo and IsValidModel then reject it, and GetNextModelInfo can reuse it.
        /// Neither the load state nor the index is checked.
        /// </summary>
        public void DeleteModel(UInt16 FILEIndex)
        {
            m_ExtFileInfo[FILEIndex].m_FileData = DriverStorage.GetInitTagDataBytes();
            m_ExtFileInfo[FILEIndex].m_Counter = 0;
            m_ExtFileInfo[FILEIndex].m_strName = "";
            m_ExtFileInfo[FILEIndex].m_bChanged = true;
        }
        /// <summary>
        /// Model情報を取得
        /// </summary>
        /// <param name="FILEIndex"></param>
        /// <param name="FileName"></param>
        /// <param name="Counter"></param>
        /// <returns></returns>
        private void GetEXTModelIndexerInfo(int FILEIndex, out string FileName, out int Counter)
        {
            // These defaults are what a missing key, or a value without a comma, leaves behind: a
            // null name and counter 0.
            FileName = null;
            Counter = 0;
            string strKey = "extfile@model" + FILEIndex.ToString();
            if ((m_api == null) || (m_api[strKey] == null))
            {
                return;
            }

            string strParam = m_api[strKey].ToString();
            // Splits at the first comma, so the name may itself hold commas: "2,A,B" gives counter
            // 2 and name "A,B". A non-numeric counter part makes int.Parse throw out of
            // LoadEXTFile.
            int iPos = strParam.IndexOf(',');
            if (iPos == -1)
            {
                return;
            }
            string strCounter = strParam.Substring(0, iPos);
            Counter = int.Parse(strCounter);
            FileName = strParam.Substring(iPos + 1);
        }
        /// <summary>
        /// メモリ上のModel情報を取得
        /// </summary>
        /// <param name="FILEIndex"></param>
        /// <param name="FileName"></param>
        /// <param name="Counter"></param>
        /// <returns></returns>
        public bool GetEXTModelInfo(int FILEIndex, out string FileName, out int Counter)
        {
            FileName = null;
            Counter = 0;
            if (!m_bEXTFileLoaded)
            {
                return false;
            }
            Counter = m_ExtFileInfo[FILEIndex].m_Counter;
            FileName = m_ExtFileInfo[FILEIndex].m_strName;
            // A slot is valid only with a non-negative counter and a non-empty name. Counter 0
            // with a name still passes.
            if ((Counter < 0) || (FileName == null) || (FileName.Length == 0))
            {
                return false;
            }
            return true;
        }
        public bool IsValidModel(int FILEIndex)
        {
            if (!m_bEXTFileLoaded)
            {
                return false;
            }
            // Same validity rule as GetEXTModelInfo, without returning the values.
            if (m_ExtFileInfo[FILEIndex].m_Counter < 0)
            {
                return false;
            }
            if ((m_ExtFileInfo[FILEIndex].m_strName == null) ||
                (m_ExtFileInfo[FILEIndex].m_strName.Length == 0))
            {
                return false;
            }
            return true;
        }
        public bool SetModelName(int FILEIndex, string name)
        {
            if (!m_bEXTFileLoaded)
            {
                return false;
            }
            // The name is stored as given. IsNameValid is a separate check and is not applied
            // here.
            m_ExtFileInfo[FILEIndex].m_strName = name;
            m_ExtFileInfo[FILEIndex].m_bChanged = true;
            return true;
        }
        public string GetModelName(int FILEIndex)
        {
            // Only the upper bound is checked, and the array must already exist from LoadEXTFile.
            if (FILEIndex >= m_ExtFileInfo.Length)
            {
                return null;
            }
            return m_ExtFileInfo[FILEIndex].m_strName;
        }
        #endregion
        #region サイズ管理
        public bool CheckEXTFileSize(int FILEIndex, UInt32 NewSize)
        {
            // The total starts at the header size and adds every other slot's buffer. The slot
            // being replaced is left out so that NewSize stands in for its old size.
            UInt32 ExistSize = Define.EXTFileHeaderSize;
            for (int i = 0; i <= m_ModelNo_Max; i++)
            {
                if ((m_ExtFileInfo[i].m_FileData != null) && (i != FILEIndex))
                {
                    ExistSize += (UInt32)m_ExtFileInfo[i].m_FileData.Length;
                }
            }
            if ((ExistSize + NewSize) > m_ulMaxEXTFileSize)
            {
                UInt32 LargestMaximumSize = (m_ulMaxEXTFileSize / 1024);
                // Suppose the header plus other slots come to 520000 bytes and NewSize is 10000.
                // The 530000 total exceeds 524288 by 5712 bytes, reported as 5 KB against a 512 KB
                // limit. An excess under 1024 bytes divides to 0 and is raised to 1.
                UInt32 StillShort = (ExistSize + NewSize - m_ulMaxEXTFileSize) / 1024;
                if (StillShort < 1)
                {
                    StillShort = 1;
                }

                MessageBox.Show(string.Format(m_RM.GetString("IOI_MSG_FILE_SIZE"), LargestMaximumSize, StillShort), 
                    m_RM.GetString("TAG_DATA_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }
        #endregion
        #region ファイル名管理
        public void GetNextName(out string strName)
        {
            int nSeq = 1;
            string strFormat = m_RM.GetString("IOI_FILENAME");

            strName = string.Format(strFormat, nSeq);
            while (IsNameInUse(strName))
            {
                // nSeq++ is a post-increment, so when the first name is taken the loop tries
                // sequence 1 again, then 2, 3 and so on. With names 1 and 2 taken, the result uses
                // 3.
                strName = string.Format(strFormat, nSeq++);
            }
        }
        public bool IsNameInUse(string strName)
        {
            for (int i = 0; i < m_ExtFileInfo.Length; i++)
            {
                // The comparison ignores case and covers slots 0 to 3 as well. A null slot name
                // never matches a non-null name.
                if (0 == String.Compare(m_ExtFileInfo[i].m_strName, strName, true))
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsValidFirstChar(string strName)
        {
            // Accepts only ASCII letters. An empty string throws, because index 0 does not exist.
            char ch = strName[0];
            if (((ch < 'A') || (ch > 'Z')) && ((ch < 'a') || (ch > 'z')))
            {
                return false;
            }
            return true;
        }
        public bool IsNameValid(string strName, bool bSilent)
        {
            // Rejects names with leading or trailing whitespace, empty names, and names longer
            // than Define.MaxDSNameLength. bSilent only suppresses the warning dialog.
            if( (0 != string.Compare(strName,strName.Trim())) || (0 == strName.Length) ||
                (strName.Length > Define.MaxDSNameLength ) )
            {
                if (!bSilent)
                {
                    MessageBox.Show(m_RM.GetString("IOI_MSG_FILE_NAME_ERROR"), m_RM.GetString("IOI_TITLE_FILE_NAME_ERROR"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// 空いている通番と次のファイル名を取得
        /// 上限に達して割り当てが不可能の場合はfalse
        /// </summary>
        /// <param name="FILEIndex"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public bool GetNextModelInfo(out UInt16 FILEIndex, out string strName)
        {
            int nCount = 0;
            FILEIndex = 4;
            // Starting at slot 4, the first slot with counter 0 or less and no name is returned
            // with a fresh name from GetNextName.
            while (FILEIndex < (m_ModelNo_Max + 1))
            {
                if ((m_ExtFileInfo[FILEIndex].m_Counter > 0) ||
                    ((m_ExtFileInfo[FILEIndex].m_strName != null) &&
                     (m_ExtFileInfo[FILEIndex].m_strName.Length > 0)))
                {
                    nCount++;
                    // Occupied slots are counted, and the search stops at 18 of them. If slots 4
                    // to 21 are all in use, slots 22 to 35 are never examined.
                    if (nCount >= EXT_FILE_NUMBER_MAX)
                    {
                        break;
                    }
                }
                else
                {
                    GetNextName(out strName);
                    return true;
                }
                FILEIndex++;
            }
            MessageBox.Show(m_RM.GetString("TAG_DATA_LIMIT"), m_RM.GetString("TAG_DATA_ERROR_TITLE"), 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // On failure the index is 0, which AddRefModel rejects, and the name is empty.
            FILEIndex = 0;
            strName = "";
            return false;
        }
        /// <summary>
        /// 参照カウンタを更新
        /// 
        /// </summary>
        /// <param name="FILEIndex"></param>
        /// <param name="usPLCSeries">
        /// 
        ///    </param>
        /// <returns></returns>
        public bool AddRefModel(UInt16 FILEIndex, UInt16 usPLCSeries)
        {
            // Slots below 4 and indices past the array are refused without changing anything.
            if ((FILEIndex < 4) || (FILEIndex >= m_ExtFileInfo.Length))
            {
                return false;
            }
            m_ExtFileInfo[FILEIndex].m_Counter++;

            //ドライバデータ
            DriverStorage drvStorage = new DriverStorage(usPLCSeries);

            // A DriverStorage for the given series loads from this object's slot. Its RefCount is
            // raised and it is handed back through Save(this) before the slot is flagged changed.
            if (drvStorage.Load(this, FILEIndex) == false)
            {
                return false;
            }

            drvStorage.RefCount++;

            drvStorage.Save(this);

            m_ExtFileInfo[FILEIndex].m_bChanged = true;

            return true;
        }
        /// <summary>
        /// モデル解放処理
        /// </summary>
        /// <param name="FILEIndex"></param>
        /// <param name="usPLCSeries"></param>
        /// <returns></returns>
        public bool ReleaseModel(UInt16 FILEIndex, UInt16 usPLCSeries)
        {
            // Slots below 4 count as released without any change.
            if (FILEIndex < 4)
            {
                return true;
            }
            if (FILEIndex >= m_ExtFileInfo.Length)
            {
                return false;
            }
            // A counter already at zero or below is not lowered further; the slot is only flagged.
            if (m_ExtFileInfo[FILEIndex].m_Counter <= 0)
            {
                m_ExtFileInfo[FILEIndex].m_bChanged = true;
                return true;
            }
            m_ExtFileInfo[FILEIndex].m_Counter--;

            // DriverProperty always passes a series of at least 4, so from there the stored
            // RefCount is lowered too.
            if (usPLCSeries >= 4)
            {
                DriverStorage drvStorage = new DriverStorage(usPLCSeries);

                if (drvStorage.Load(this, FILEIndex) == false)
                {
                    return true;
                }

                drvStorage.RefCount--;

                drvStorage.Save(this);
            }
            m_ExtFileInfo[FILEIndex].m_bChanged = true; 

            return true;
        }
        /// <summary>
        /// 変更フラグを取得
        /// </summary>
        /// <param name="FILEIndex"></param>
        /// <returns></returns>
        public bool GetExtFileChanged(int FILEIndex)
        {
            return m_ExtFileInfo[FILEIndex].m_bChanged;
        }
        #endregion
    }
}
