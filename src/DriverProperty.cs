/*
 * Supplies this driver's property hooks. It builds settings controls by group name, returns
 * summaries and display names from resources, and keeps extension-file reference counts in step
 * when nodes are added or deleted. NodeAdded and NodeDeleted both split the incoming model word
 * into a slot number (the low seven bits) and a series value (the high byte plus 4). Each then
 * loads an EXTFile for the node's driver APIs, updates that slot and saves. Models below 4 never
 * touch extension data. IsEditableExtFile is also called by EXTFile at load, where it decides
 * whether saving is allowed at all.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using System.Security.Cryptography;

namespace BradeVel.Drivers.ROC_ETIP
{
    public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
    {
        #region 変数cnversion移載用

        /// <summary>
        /// Result codes that NodeAdded returns cast to uint. Zero is success, and every other value
        /// names the check that stopped the add.
        /// </summary>
        public enum NODE_MODIFY_RESULT
        {
            SUCCESS                 =0,
            OUT_OF_MODEL_RANGE      =1,
            UNKNOWN_DRIVER_ID       =2,
            FAILURE_LOAD_EXT_FILE   =3,
            FAILURE_GET_EXT_FILE_INFO    =4,
            OUT_OF_REF_COUNT_RANGE  =5,
            FAILURE_SET_EXT_FILE_INFO    =6
        };

        //共通クラス移動
        private const ushort ROC_ETIP_COMPATIBLE_BIT_MASK = 0x007F;
        /// <summary>
        /// Highest slot number that may own extension data. NodeAdded rejects larger masked models,
        /// and both node methods pass this value to LoadEXTFile, which then keeps slots 0 through
        /// 35.
        /// </summary>
        public const int ROC_ETIP_MAX_PLC_MODEL = 35;

        #endregion

        public DriverProperty()
            : base()
        {

        }

        /// <summary>
        /// Maps a group name to a new control. The three device groups share DeviceControl and
        /// differ only in the Group value stored on it below. Any other name, null included,
        /// returns null before DriverAPIs is called.
        /// </summary>
        public override IDriverControl NewGUI(uint DriverID, string Group)
        {
            IDriverControl drvctrl = null;

            if (Group == "guiportlan")
            {
                drvctrl = new PortLANControl();
            }
            else if (Group == "guimachinelan")
            {
                drvctrl = new MachineLANControl();
            }
            else if (Group == "guibitdevice")
            {
                drvctrl = new DeviceControl();
            }
            else if (Group == "guiworddevice")
            {
                drvctrl = new DeviceControl();
            }
            else if (Group == "guidsystemdevice")
            {
                drvctrl = new DeviceControl();
            }

            if (drvctrl == null)
            {
                return (null);
            }

            (drvctrl as BradeVel.BaseClasses.EditDriver.DriverControl).DriverAPIs = DriverAPIs(DriverID);
            (drvctrl as BradeVel.BaseClasses.EditDriver.DriverControl).Group = Group;

            return (drvctrl);
        }

        public override uint InQuiry(uint DriverID, string Key)
        {
            return base.InQuiry(DriverID, Key);
        }

        /// <summary>
        /// Builds a throwaway control only to ask for its summary. "[node,summary]" uses the
        /// machine LAN control and "[lan,summary]" the port LAN control. Any other key returns
        /// null.
        /// </summary>
        public override object GetPropertySummary(uint DriverID, string strKey)
        {
            BradeVel.BaseClasses.EditDriver.DriverControl drvctrl = null;

            switch (strKey)
            {
                case "[node,summary]":
                    drvctrl = NewGUI(DriverID, "guimachinelan") as BradeVel.BaseClasses.EditDriver.DriverControl;
                    break;
                case "[lan,summary]":
                    drvctrl = NewGUI(DriverID, "guiportlan") as BradeVel.BaseClasses.EditDriver.DriverControl;
                    break;

            }

            if (drvctrl == null)
            {
                return (null);
            }

            return (drvctrl.GetSummary());
        }

        public override object GetPropertyName(uint DriverID)
        {
            // The resource base name is the namespace plus ".String", read from this assembly. The
            // same lookup supplies the message texts shown here and in EXTFile.
            return (new System.Resources.ResourceManager(string.Format("{0}.String",
                this.GetType().Namespace), System.Reflection.Assembly.GetExecutingAssembly())).GetString("Name");
        }

        #region 各種表示名
        public override object GetPropertyMakerName(uint DriverID)
        {
            return (new System.Resources.ResourceManager(string.Format("{0}.String",
                this.GetType().Namespace), System.Reflection.Assembly.GetExecutingAssembly())).GetString("MakerName");
        }

        #endregion

        #region ドライバをインストール/デリート
        public override ushort DeviceStringSize()
        {
            return 255;
        }

        //ドライバをデリートしたときに呼ばれるメソッド
        public override uint NodeDeleted(uint DriverID, ushort Model)
        {
            //ドライバーのAPIを取得
            BradeVel.BaseClasses.EditDriver.IDriverAPIs api = DriverAPIs(DriverID);

            //機種番号を分離
            ushort usModel = (ushort)(Model & ROC_ETIP_COMPATIBLE_BIT_MASK);
            ushort usPLCSeries;

            //エクステンジョンファイルの保存に使用する
            usPLCSeries = (ushort)(Model >> 8);
            // The series is the high byte plus 4, so it is always at least 4 and ReleaseModel
            // always adjusts the stored RefCount as well. For Model 0x0305 the slot is 5 and the
            // series 3 + 4 = 7.
            usPLCSeries += 4;

            //有効なエクステンジョンファイルか？
            //エクステンジョンファイルが使用できるのはモデル番号が4以上だから
            if (usModel >= 4)
            {
                // Only slots 4 and up reach this branch. Every path through the method returns 0,
                // load and lookup failures included.
                EXTFile extFileClass = new EXTFile();
                //拡張データ読み込み時
                if (extFileClass.LoadEXTFile(api, ROC_ETIP_MAX_PLC_MODEL) == false)
                {
                    //拡張データ読み込みに失敗
                    return 0;
                }

                string fileName;
                int refCount;
                //ファイル情報を取得する
                if (extFileClass.GetEXTModelInfo(usModel, out fileName, out refCount) == false)
                {
                    // A slot with no name or a negative counter is left as it was, and nothing is
                    // saved.
                    return 0;
                }

                // refCount was read before this release, so a value of 1 below means this node
                // held the last reference to the file.
                extFileClass.ReleaseModel(usModel, usPLCSeries);

                if (1 == refCount && IsEditableExtFile(api))
                {
                    ResourceManager RM = new ResourceManager(string.Format("{0}.String",
                        this.GetType().Namespace), Assembly.GetExecutingAssembly());

                    // The user decides whether the now unreferenced file is wiped. The prompt is
                    // skipped when editing is disabled, because SaveEXTFile would write nothing
                    // anyway.
                    if (MessageBox.Show(RM.GetString("IOI_MSG_DELETE_FILE") + "\r\n\t" + fileName, RM.GetString("IOI_TITLE_DELETE_FILE"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        //拡張データを削除する
                        extFileClass.DeleteModel(usModel);
                    }
                }
                //拡張データ保存
                extFileClass.SaveEXTFile();

                return 0;
            }
            return 0;
        }
        /// <summary>
        /// パブリックにエクステンジョンファイル関連のデータが編集不可が設定されている
        /// か判定を相談
        /// </summary>
        /// <returns></returns>
        public static bool IsEditableExtFile( BradeVel.BaseClasses.EditDriver.IDriverAPIs api)
        {
            bool flag=true;

            //保持しているデータがFALSEの場合は編集不可、取得できない場合は編集可
            try
            {
                // The stored text goes through Convert.ToBoolean. A missing entry (null ToString)
                // or text other than true/false throws into the catch and counts as editable, so
                // only an explicit false disables editing.
                flag = Convert.ToBoolean(api["@bool@editextfile"].ToString());
            }
            catch
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 変数名を動的に書き換えられるか判定を相談
        /// </summary>
        /// <returns></returns>
        public static bool IsSupportRenameVariable(BradeVel.BaseClasses.EditDriver.IDriverAPIs api)
        {
            // Support is bit 0 of "supportexpansion": a value of 3 enables renaming, 2 does not. A
            // missing or non-numeric value falls into the catch and means no support.
            bool flag=false;

            //保持しているデータが取得できない場合は、書き換え不可
            try
            {
                //拡張機能の有無を検査
                uint supportExpansion = Convert.ToUInt32(api["supportexpansion"].ToString());

                //ビットチェック
                if ((supportExpansion & 0x00000001u) == 0x00000001u)
                {
                    //動的書き換え可
                    flag = true;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }

        //ドライバをインストールしたときに呼ばれるメソッド
        public override uint NodeAdded(uint DriverID, ushort Model)
        {
            //機種番号を分離
            ushort usModel = (ushort)(Model & ROC_ETIP_COMPATIBLE_BIT_MASK);

            //エクステンジョンファイルの保存に使用する
            //予約領域を使用するため、4に合わせる
            ushort usPLCSeries = (ushort)(Model >> 8);
            usPLCSeries += 4;

            // Models 0 to 3 report success without loading any extension data.
            if (usModel < 4)
            {
                return ( (uint)NODE_MODIFY_RESULT.SUCCESS);
            }

            // The mask allows up to 127, so masked models 36 to 127 stop here.
            if (ROC_ETIP_MAX_PLC_MODEL < (usModel))
            {
                return ((uint)NODE_MODIFY_RESULT.OUT_OF_MODEL_RANGE);
            }

            BradeVel.BaseClasses.EditDriver.IDriverAPIs api = DriverAPIs(DriverID);
            if ( api == null) 
            {
                return ((uint)NODE_MODIFY_RESULT.UNKNOWN_DRIVER_ID);
            }

            EXTFile extFileClass = new EXTFile();
            if (extFileClass.LoadEXTFile(api, ROC_ETIP_MAX_PLC_MODEL) == false)
            {
                //拡張データ読み込みに失敗
                return ((uint)NODE_MODIFY_RESULT.FAILURE_LOAD_EXT_FILE);
            }

            string strName;
            int counter;
            // The slot must already carry a name and a non-negative counter. Adding a node for an
            // unnamed slot fails here.
            if (extFileClass.GetEXTModelInfo(usModel,
                     out strName, out counter) == false)
            {
                return ((uint)NODE_MODIFY_RESULT.FAILURE_GET_EXT_FILE_INFO);
            }

            // Stopping at Int32.MaxValue keeps the counter increment inside AddRefModel from
            // overflowing.
            if (Int32.MaxValue == counter)
            { //これ以上増やせない
                return ((uint)NODE_MODIFY_RESULT.OUT_OF_REF_COUNT_RANGE);
            }

            // AddRefModel raises both the slot counter and the RefCount held in the slot data.
            // SaveEXTFile then writes changed slots, or nothing if editing was disabled at load.
            extFileClass.AddRefModel(usModel, usPLCSeries);
            extFileClass.SaveEXTFile();

            return ((uint)NODE_MODIFY_RESULT.SUCCESS);
        }
        #endregion
    }
}
