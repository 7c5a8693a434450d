/*
 * Implements a WinForms settings page for a ROC ETIP network node, exchanging the PLC series, IP
 * address, slot, CompactLogix-direct flag and compatible mode with node properties in m_api under
 * "[node],<name>" keys. The "model" property packs either a plain series number or, for series
 * from CONTROL_LOGIX_NATIVE up, the series plus an EXT file slot index, and DoDataExchange encodes
 * and decodes it. Loading fills m_CurModel, m_EXTFileIndex and the m_Init* fields, and the
 * selection, button and save logic later reads them. Buttons create, import or edit tag data
 * through IOIEntryList, while switching files moves a per-series reference from one EXT slot to
 * another via m_EXTFile.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace BradeVel.Drivers.ROC_ETIP
{
    /// <summary>
    /// Summary description for MachineLANControl.
    /// </summary>
    public class MachineLANControl : BradeVel.BaseClasses.EditDriver.DriverControl
    {
        private BradeVel.BaseClasses.EditDriver.IPControl ipControl;
        private System.Windows.Forms.Label lbIPAddress;
        private System.Windows.Forms.NumericUpDown udSlotNumber;
        private System.Windows.Forms.Label lbSlotNumber;
        private System.Windows.Forms.Label lbChangeSeriesWarning;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbPlcSeries;
        private System.Windows.Forms.Label lbSeries;
        private System.Windows.Forms.CheckBox chEnableSlot;
        private System.Windows.Forms.Button btImport;
        private System.Windows.Forms.Button btNew;
        private System.Windows.Forms.Button btEdit;
        private System.Windows.Forms.ComboBox cbIOIFile;
        private System.Windows.Forms.Label lbIOIFile;
        private System.ComponentModel.IContainer components;

        #region Definitions

        // ROC ETIP device series type
        public enum ROC_ETIP_SERIES : ushort
        {
            SLC500 = 0,
            PLC5,
            CONTROL_LOGIX,
            MICRO_LOGIX,
            CONTROL_LOGIX_NATIVE,
            MICRO_800_NATIVE
        };

        /// <summary>
        /// Resolves the page's own texts from the "&lt;namespace&gt;.String" resource, for example
        /// "BradeVel.Drivers.ROC_ETIP.String".
        /// </summary>
        private ResourceManager m_rmString;

        /// <summary>
        /// Model value parsed from the "model" property on the last load, still in its packed form;
        /// later handlers decode it with the mask and a shift by 8.
        /// </summary>
        private ushort m_CurModel;
        /// <summary>
        /// EXT slot (4 to 35) the node currently holds a reference to, or 0 when none is chosen.
        /// </summary>
        private ushort m_EXTFileIndex;
        private EXTFile m_EXTFile;
        private XMLFile m_XMLSettings;
        private bool m_bShowedMessage;
        /// <summary>
        /// Series index at load time, used on save to warn when a changed tag file now belongs to a
        /// different series.
        /// </summary>
        private ushort m_InitModel;
        /// <summary>
        /// EXT slot at load time; tag changes are tracked in m_ChangedModel only while the same
        /// slot is still selected.
        /// </summary>
        private ushort m_InitFileIndex;
        /// <summary>
        /// Strongest change made in the edit dialog for the initial slot; once it is CHANGED it
        /// stays CHANGED, and on save it replaces the "model" property.
        /// </summary>
        private IOI_CHANGED_VALUE m_ChangedModel;

        #endregion

        #region Constants

        // ROC ETIP device series type
        public const ushort ROC_ETIP_COMPATIBLE_BIT_MASK = 0x7F;
        /// <summary>
        /// Flag ORed into the stored series for compatible mode, e.g. SLC500 (0) becomes 0x80 =
        /// 128, saved as "128"; masking with 0x7F gives 0 back.
        /// </summary>
        public const ushort ROC_ETIP_PB3_COMPATIBLE_MODE = 0x80;
        /// <summary>
        /// Doubles as the first IOI series index: code compares cbPlcSeries.SelectedIndex against
        /// this value, and CONTROL_LOGIX_NATIVE is 4.
        /// </summary>
        public const ushort ROC_ETIP_IOIFILEINDEX_MIN = 4;
        /// <summary>
        /// Exclusive upper bound, so the scanning loops visit the 32 EXT slots 4 to 35.
        /// </summary>
        public const ushort ROC_ETIP_IOIFILEINDEX_MAX = 36;

        // ROC ETIP Comsys Keys
        private const string ROC_ETIP_COMSYS_KEY_COMPATIBLE = "CompSet";

        #endregion

        #region	Private Variable

        private System.Windows.Forms.CheckBox chCompactLogixDirect;
        private System.Windows.Forms.TabControl tcDeviceSettings;
        private System.Windows.Forms.TabPage tbDeviceSettings;
        private System.Windows.Forms.TabPage tbCompatibleSetting;
        private System.Windows.Forms.RadioButton rbCompatibleMode;
        private System.Windows.Forms.Panel plCompatibleMode;
        private System.Windows.Forms.Label lbDeviceNothing;
        private System.Windows.Forms.Label lbDeviceB;
        private System.Windows.Forms.Label lbDeviceA;
        private System.Windows.Forms.Label lbCmptModeMsgB;
        private System.Windows.Forms.Label lbDeviceO;
        private System.Windows.Forms.Label lbDeviceI;
        private System.Windows.Forms.Label lbDeviceN;
        private System.Windows.Forms.Label lbDeviceD;
        private System.Windows.Forms.Label lbCmptModeMsgA;
        private System.Windows.Forms.RadioButton rbStandardMode;
        private System.Windows.Forms.Label lbStdModeMsg;
        /// <summary>
        /// Whether EXT files may be changed; starts true and is replaced from
        /// DriverProperty.IsEditableExtFile in SetExtEdit once m_api is set.
        /// </summary>
        private bool m_bEnableEdit = true;
        /// <summary>
        /// When btNew or btImport find this false, they set it to true and set it back to false
        /// only if creating or importing fails or is cancelled.
        /// </summary>
        private bool m_bStopTrackingInUseTagList = true;

        #endregion

        /// <summary>
        /// Reads the combo directly; with no selection the -1 index becomes 65535 in the default
        /// unchecked context.
        /// </summary>
        public ushort ModelIndex
        {
            get { return (ushort)cbPlcSeries.SelectedIndex; }
        }

        public MachineLANControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Setting Group goes through the override below, which only reloads the IOI list and
            // edit mode once m_api is set.
            Group = "guimachinesio";

            string strResourceBase = string.Format("{0}.String", GetType().Namespace);
            m_rmString = new ResourceManager(strResourceBase, Assembly.GetExecutingAssembly());

            // initialize tag - title list
            m_TitleTbl[string.Format("[node],{0}", "model")] = lbSeries.Text;
            // m_TitleTbl maps each property key to the caption shown for it; the EnableSlot title
            // comes from the resource because the checkbox caption is kept empty outside
            // DoDataExchange.
            m_TitleTbl[string.Format("[node],{0}", "IPAddress")] = lbIPAddress.Text;
            m_TitleTbl[string.Format("[node],{0}", "EnableSlot")] = m_rmString.GetString("LABEL_TEXT_ENABLE_SLOT");
            m_TitleTbl[string.Format("[node],{0}", "SlotNumber")] = lbSlotNumber.Text;
            m_TitleTbl[string.Format("[node],{0}", "IOIFile")] = lbIOIFile.Text;
            m_TitleTbl[string.Format("[node],{0}", ROC_ETIP_COMSYS_KEY_COMPATIBLE)] = tbCompatibleSetting.Text;

            // The EXT file takes its size limit from the XML settings, so m_XMLSettings must be
            // created first.
            m_XMLSettings = new XMLFile();
            m_EXTFile = new EXTFile();
            m_EXTFile.m_ulMaxEXTFileSize = m_XMLSettings.MaxEXTFileSize;
            m_bStopTrackingInUseTagList = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            // The closed notification is raised after base disposal, whether or not disposing is
            // true.
            PerformClosed(this, new EventArgs());
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MachineLANControl));
            this.udSlotNumber = new System.Windows.Forms.NumericUpDown();
            this.lbSlotNumber = new System.Windows.Forms.Label();
            this.lbIPAddress = new System.Windows.Forms.Label();
            this.ipControl = new BradeVel.BaseClasses.EditDriver.IPControl();
            this.lbChangeSeriesWarning = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbPlcSeries = new System.Windows.Forms.ComboBox();
            this.lbSeries = new System.Windows.Forms.Label();
            this.chEnableSlot = new System.Windows.Forms.CheckBox();
            this.btNew = new System.Windows.Forms.Button();
            this.btEdit = new System.Windows.Forms.Button();
            this.cbIOIFile = new System.Windows.Forms.ComboBox();
            this.lbIOIFile = new System.Windows.Forms.Label();
            this.btImport = new System.Windows.Forms.Button();
            this.chCompactLogixDirect = new System.Windows.Forms.CheckBox();
            this.tcDeviceSettings = new System.Windows.Forms.TabControl();
            this.tbDeviceSettings = new System.Windows.Forms.TabPage();
            this.tbCompatibleSetting = new System.Windows.Forms.TabPage();
            this.rbCompatibleMode = new System.Windows.Forms.RadioButton();
            this.plCompatibleMode = new System.Windows.Forms.Panel();
            this.lbDeviceNothing = new System.Windows.Forms.Label();
            this.lbDeviceB = new System.Windows.Forms.Label();
            this.lbDeviceA = new System.Windows.Forms.Label();
            this.lbCmptModeMsgB = new System.Windows.Forms.Label();
            this.lbDeviceO = new System.Windows.Forms.Label();
            this.lbDeviceI = new System.Windows.Forms.Label();
            this.lbDeviceN = new System.Windows.Forms.Label();
            this.lbDeviceD = new System.Windows.Forms.Label();
            this.lbCmptModeMsgA = new System.Windows.Forms.Label();
            this.rbStandardMode = new System.Windows.Forms.RadioButton();
            this.lbStdModeMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udSlotNumber)).BeginInit();
            this.panel2.SuspendLayout();
            this.tcDeviceSettings.SuspendLayout();
            this.tbDeviceSettings.SuspendLayout();
            this.tbCompatibleSetting.SuspendLayout();
            this.plCompatibleMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // udSlotNumber
            // 
            resources.ApplyResources(this.udSlotNumber, "udSlotNumber");
            this.udSlotNumber.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.udSlotNumber.Name = "udSlotNumber";
            // 
            // lbSlotNumber
            // 
            resources.ApplyResources(this.lbSlotNumber, "lbSlotNumber");
            this.lbSlotNumber.Name = "lbSlotNumber";
            // 
            // lbIPAddress
            // 
            resources.ApplyResources(this.lbIPAddress, "lbIPAddress");
            this.lbIPAddress.Name = "lbIPAddress";
            // 
            // ipControl
            // 
            resources.ApplyResources(this.ipControl, "ipControl");
            this.ipControl.Name = "ipControl";
            // 
            // lbChangeSeriesWarning
            // 
            resources.ApplyResources(this.lbChangeSeriesWarning, "lbChangeSeriesWarning");
            this.lbChangeSeriesWarning.Name = "lbChangeSeriesWarning";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbPlcSeries);
            this.panel2.Controls.Add(this.lbSeries);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cbPlcSeries
            // 
            resources.ApplyResources(this.cbPlcSeries, "cbPlcSeries");
            this.cbPlcSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPlcSeries.Items.AddRange(new object[] {
            resources.GetString("cbPlcSeries.Items"),
            resources.GetString("cbPlcSeries.Items1"),
            resources.GetString("cbPlcSeries.Items2"),
            resources.GetString("cbPlcSeries.Items3"),
            resources.GetString("cbPlcSeries.Items4"),
            resources.GetString("cbPlcSeries.Items5")});
            this.cbPlcSeries.Name = "cbPlcSeries";
            this.cbPlcSeries.SelectedIndexChanged += new System.EventHandler(this.cbPlcSeries_SelectedIndexChanged);
            // 
            // lbSeries
            // 
            resources.ApplyResources(this.lbSeries, "lbSeries");
            this.lbSeries.Name = "lbSeries";
            // 
            // chEnableSlot
            // 
            resources.ApplyResources(this.chEnableSlot, "chEnableSlot");
            this.chEnableSlot.Name = "chEnableSlot";
            this.chEnableSlot.CheckedChanged += new System.EventHandler(this.chEnableSlot_CheckedChanged);
            // 
            // btNew
            // 
            resources.ApplyResources(this.btNew, "btNew");
            this.btNew.Name = "btNew";
            this.btNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // btEdit
            // 
            resources.ApplyResources(this.btEdit, "btEdit");
            this.btEdit.Name = "btEdit";
            this.btEdit.Click += new System.EventHandler(this.btEdit_Click);
            // 
            // cbIOIFile
            // 
            resources.ApplyResources(this.cbIOIFile, "cbIOIFile");
            this.cbIOIFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIOIFile.Name = "cbIOIFile";
            this.cbIOIFile.SelectedValueChanged += new System.EventHandler(this.cbIOIFile_SelectedValueChanged);
            // 
            // lbIOIFile
            // 
            resources.ApplyResources(this.lbIOIFile, "lbIOIFile");
            this.lbIOIFile.Name = "lbIOIFile";
            // 
            // btImport
            // 
            resources.ApplyResources(this.btImport, "btImport");
            this.btImport.Name = "btImport";
            this.btImport.Click += new System.EventHandler(this.btImport_Click);
            // 
            // chCompactLogixDirect
            // 
            resources.ApplyResources(this.chCompactLogixDirect, "chCompactLogixDirect");
            this.chCompactLogixDirect.Name = "chCompactLogixDirect";
            this.chCompactLogixDirect.CheckedChanged += new System.EventHandler(this.chCompactLogixDirect_CheckedChanged);
            // 
            // tcDeviceSettings
            // 
            resources.ApplyResources(this.tcDeviceSettings, "tcDeviceSettings");
            this.tcDeviceSettings.Controls.Add(this.tbDeviceSettings);
            this.tcDeviceSettings.Controls.Add(this.tbCompatibleSetting);
            this.tcDeviceSettings.Name = "tcDeviceSettings";
            this.tcDeviceSettings.SelectedIndex = 0;
            // 
            // tbDeviceSettings
            // 
            this.tbDeviceSettings.Controls.Add(this.chCompactLogixDirect);
            this.tbDeviceSettings.Controls.Add(this.lbChangeSeriesWarning);
            this.tbDeviceSettings.Controls.Add(this.lbIOIFile);
            this.tbDeviceSettings.Controls.Add(this.panel2);
            this.tbDeviceSettings.Controls.Add(this.chEnableSlot);
            this.tbDeviceSettings.Controls.Add(this.btNew);
            this.tbDeviceSettings.Controls.Add(this.udSlotNumber);
            this.tbDeviceSettings.Controls.Add(this.btEdit);
            this.tbDeviceSettings.Controls.Add(this.cbIOIFile);
            this.tbDeviceSettings.Controls.Add(this.lbSlotNumber);
            this.tbDeviceSettings.Controls.Add(this.lbIPAddress);
            this.tbDeviceSettings.Controls.Add(this.ipControl);
            this.tbDeviceSettings.Controls.Add(this.btImport);
            resources.ApplyResources(this.tbDeviceSettings, "tbDeviceSettings");
            this.tbDeviceSettings.Name = "tbDeviceSettings";
            // 
            // tbCompatibleSetting
            // 
            this.tbCompatibleSetting.Controls.Add(this.rbCompatibleMode);
            this.tbCompatibleSetting.Controls.Add(this.plCompatibleMode);
            this.tbCompatibleSetting.Controls.Add(this.rbStandardMode);
            this.tbCompatibleSetting.Controls.Add(this.lbStdModeMsg);
            resources.ApplyResources(this.tbCompatibleSetting, "tbCompatibleSetting");
            this.tbCompatibleSetting.Name = "tbCompatibleSetting";
            // 
            // rbCompatibleMode
            // 
            resources.ApplyResources(this.rbCompatibleMode, "rbCompatibleMode");
            this.rbCompatibleMode.Name = "rbCompatibleMode";
            this.rbCompatibleMode.CheckedChanged += new System.EventHandler(this.rbCompatibleMode_CheckedChanged);
            // 
            // plCompatibleMode
            // 
            this.plCompatibleMode.Controls.Add(this.lbDeviceNothing);
            this.plCompatibleMode.Controls.Add(this.lbDeviceB);
            this.plCompatibleMode.Controls.Add(this.lbDeviceA);
            this.plCompatibleMode.Controls.Add(this.lbCmptModeMsgB);
            this.plCompatibleMode.Controls.Add(this.lbDeviceO);
            this.plCompatibleMode.Controls.Add(this.lbDeviceI);
            this.plCompatibleMode.Controls.Add(this.lbDeviceN);
            this.plCompatibleMode.Controls.Add(this.lbDeviceD);
            this.plCompatibleMode.Controls.Add(this.lbCmptModeMsgA);
            resources.ApplyResources(this.plCompatibleMode, "plCompatibleMode");
            this.plCompatibleMode.Name = "plCompatibleMode";
            // 
            // lbDeviceNothing
            // 
            resources.ApplyResources(this.lbDeviceNothing, "lbDeviceNothing");
            this.lbDeviceNothing.Name = "lbDeviceNothing";
            // 
            // lbDeviceB
            // 
            resources.ApplyResources(this.lbDeviceB, "lbDeviceB");
            this.lbDeviceB.Name = "lbDeviceB";
            // 
            // lbDeviceA
            // 
            resources.ApplyResources(this.lbDeviceA, "lbDeviceA");
            this.lbDeviceA.Name = "lbDeviceA";
            // 
            // lbCmptModeMsgB
            // 
            resources.ApplyResources(this.lbCmptModeMsgB, "lbCmptModeMsgB");
            this.lbCmptModeMsgB.Name = "lbCmptModeMsgB";
            // 
            // lbDeviceO
            // 
            resources.ApplyResources(this.lbDeviceO, "lbDeviceO");
            this.lbDeviceO.Name = "lbDeviceO";
            // 
            // lbDeviceI
            // 
            resources.ApplyResources(this.lbDeviceI, "lbDeviceI");
            this.lbDeviceI.Name = "lbDeviceI";
            // 
            // lbDeviceN
            // 
            resources.ApplyResources(this.lbDeviceN, "lbDeviceN");
            this.lbDeviceN.Name = "lbDeviceN";
            // 
            // lbDeviceD
            // 
            resources.ApplyResources(this.lbDeviceD, "lbDeviceD");
            this.lbDeviceD.Name = "lbDeviceD";
            // 
            // lbCmptModeMsgA
            // 
            resources.ApplyResources(this.lbCmptModeMsgA, "lbCmptModeMsgA");
            this.lbCmptModeMsgA.Name = "lbCmptModeMsgA";
            // 
            // rbStandardMode
            // 
            resources.ApplyResources(this.rbStandardMode, "rbStandardMode");
            this.rbStandardMode.Checked = true;
            this.rbStandardMode.Name = "rbStandardMode";
            this.rbStandardMode.TabStop = true;
            this.rbStandardMode.CheckedChanged += new System.EventHandler(this.rbStandardMode_CheckedChanged);
            // 
            // lbStdModeMsg
            // 
            resources.ApplyResources(this.lbStdModeMsg, "lbStdModeMsg");
            this.lbStdModeMsg.Name = "lbStdModeMsg";
            // 
            // MachineLANControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tcDeviceSettings);
            this.Name = "MachineLANControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MachineLANControl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.udSlotNumber)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tcDeviceSettings.ResumeLayout(false);
            this.tbDeviceSettings.ResumeLayout(false);
            this.tbCompatibleSetting.ResumeLayout(false);
            this.plCompatibleMode.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Overridden DriverControl Methods

        public override string Group
        {
            get
            {
                return base.Group;
            }
            set
            {
                // The IOI list and edit mode depend on m_api, so both refresh only once it is
                // available; the base value is stored afterwards either way.
                if (m_api != null)
                {
                    LoadIOIFileList();
                    SetExtEdit();
                }
                base.Group = value;
            }
        }

        /// <summary>
        /// Transfer controls data
        /// </summary>
        /// <param name="bSave">if true, send it; otherwise get it</param>
        /// <returns></returns>
        public override uint DoDataExchange(bool bSave)
        {
            if (bSave)	// save data
            {
                // Indexes below 4 are standard series; for these, every slot whose name matches
                // the stored IOIFile property gives up this series' reference, because the node no
                // longer uses a tag file.
                if (cbPlcSeries.SelectedIndex < 4)
                {
                    // if the ioi file is in the model that is not belong to ioi serise
                    if (m_api[string.Format("[node],{0}", "IOIFile")] != null)
                    {
                        string tmpModelName;
                        int tmpRefCount;
                        for (ushort i = ROC_ETIP_IOIFILEINDEX_MIN; i < ROC_ETIP_IOIFILEINDEX_MAX; i++)
                        {
                            m_EXTFile.GetEXTModelInfo(i, out tmpModelName, out tmpRefCount);
                            if (tmpModelName == m_api[string.Format("[node],{0}", "IOIFile")].ToString())
                                m_EXTFile.ReleaseModel(i, (ushort)cbPlcSeries.SelectedIndex);
                        }
                    }
                }

                // check if the ioi file should be deleted?
                if (m_bEnableEdit == true)
                {
                    string tmpModelName;
                    string strUnlockFileList = null;
                    int nUserN;
                    for (ushort i = ROC_ETIP_IOIFILEINDEX_MIN; i < ROC_ETIP_IOIFILEINDEX_MAX; i++)
                    {
                        m_EXTFile.GetEXTModelInfo(i, out tmpModelName, out nUserN);
                        // A named slot with fewer than one user is unreferenced; all such names
                        // are gathered into one prompt asking whether to delete them.
                        if (tmpModelName != null && tmpModelName.Length > 0 && nUserN < 1)
                        {
                            if (strUnlockFileList == null)
                                strUnlockFileList = m_rmString.GetString("IOI_MSG_DELETE_FILE");
                            strUnlockFileList += "\r\n\t" + tmpModelName;
                        }
                    }
                    if (strUnlockFileList != null)
                    {
                        if (System.Windows.Forms.MessageBox.Show(strUnlockFileList, m_rmString.GetString("IOI_TITLE_DELETE_FILE"),
                                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                            == DialogResult.Yes)
                        {
                            for (ushort i = ROC_ETIP_IOIFILEINDEX_MIN; i < ROC_ETIP_IOIFILEINDEX_MAX; i++)
                            {
                                m_EXTFile.GetEXTModelInfo(i, out tmpModelName, out nUserN);
                                if (tmpModelName != null && tmpModelName.Length > 0 && nUserN < 1)
                                {
                                    // After each deletion the combo is rebuilt and the current
                                    // file's name is selected again, so the selection keeps
                                    // following m_EXTFileIndex.
                                    m_EXTFile.DeleteModel(i);
                                    LoadIOIFileList();
                                    if (m_EXTFileIndex != i) tmpModelName = m_EXTFile.GetModelName(m_EXTFileIndex);
                                    cbIOIFile.SelectedItem = tmpModelName;
                                }
                            }
                        }
                    }
                }

                if (cbPlcSeries.SelectedIndex < 4)
                {
                    // standard PLC
                    DDX_PLCModel(bSave, string.Format("[node],{0}", "model"));
                    // Standard series store no tag file, so IOIFile is cleared.
                    m_api[string.Format("[node],{0}", "IOIFile")] = "";
                }
                else
                {
                    // IOI series
                    if (DDX_IOIFileList(bSave) != 0 )
                        return 0xffffffff;

                    if (m_bEnableEdit == true)
                    {
                        // if ioi text file is changed and its been modified, let device regenerate ioi basemap table
                        if (m_InitFileIndex == m_EXTFileIndex && m_EXTFile.GetExtFileChanged(m_EXTFileIndex) == true)
                        {
                            // DDX_IOIFileList has just written the packed model, so shifting by 8
                            // and adding 4 gives the selected series; e.g. "00263" gives 263 >> 8
                            // = 1, plus 4 = 5.
                            ushort iCat = ushort.Parse((string)m_api[string.Format("[node],{0}", "model")]);
                            iCat >>= 8;
                            iCat += ROC_ETIP_IOIFILEINDEX_MIN;
                            if (m_InitModel != iCat)
                                System.Windows.Forms.MessageBox.Show(m_rmString.GetString("RETRY_SERIES_CHANGE"), m_rmString.GetString("RETRY_CHANGE"),
                                                                      MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            // After the series check, the model property holds the change marker
                            // instead of the packed value: RENAMED only when renaming is supported
                            // and the dialog reported just a rename, otherwise CHANGED.
                            if (DriverProperty.IsSupportRenameVariable(m_api) == true && m_ChangedModel == IOI_CHANGED_VALUE.RENAMED)
                                m_api[string.Format("[node],{0}", "model")] = (int)IOI_CHANGED_VALUE.RENAMED;
                            else
                                m_api[string.Format("[node],{0}", "model")] = (int)IOI_CHANGED_VALUE.CHANGED;
                        }
                    }
                    else
                    {
                        // Read-only files keep the value exactly as loaded, re-padded to five
                        // digits.
                        string tmpModel = string.Format("{0:D5}", m_CurModel);
                        m_api[string.Format("[node],{0}", "model")] = tmpModel;
                    }

                    DDX_Text(bSave, cbIOIFile, string.Format("[node],{0}", "IOIFile"));
                }
                // EXT changes from this page, including deletions and reference moves, are written
                // out only here.
                m_EXTFile.SaveEXTFile();
            }
            else
            {
                // load EXT file, if a ext file is too big, it shows an error message
                m_EXTFile.LoadEXTFile(m_api, DriverProperty.ROC_ETIP_MAX_PLC_MODEL);

                string tmp = (string)m_api[string.Format("[node],{0}", "model")];

                // Standard series keep their index, with the 0x80 flag, in the low byte; IOI
                // series keep the slot there. Slots start at 4, so masking with 0x7F separates the
                // two cases.
                m_CurModel = ushort.Parse(tmp);
                // Standard PLC data check
                ushort plcSeries = (ushort)(m_CurModel & ROC_ETIP_COMPATIBLE_BIT_MASK);

                if (plcSeries < ROC_ETIP_IOIFILEINDEX_MIN)
                {
                    m_InitModel = plcSeries;
                    DDX_PLCModel(bSave, string.Format("[node],{0}", "model"));
                    cbPlcSeries.SelectedIndex = plcSeries;
                }
                else
                {   // IOI Series EXT Check    for tag agent
                    // The high byte holds the series offset from 4, e.g. 263 gives 1 + 4 = 5 with
                    // slot 263 & 0x7F = 7.
                    m_InitModel = (ushort)(m_CurModel >> 8);
                    m_InitModel += ROC_ETIP_IOIFILEINDEX_MIN;
                    DDX_IOIFileList(bSave);		// Load ioi file list 
                    
                    // This is mitigation for cbioifile change event after load data
                    cbIOIFile.SelectedValueChanged -= cbIOIFile_SelectedValueChanged;
                    DDX_Text(bSave, cbIOIFile, string.Format("[node],{0}", "IOIFile"));

                    m_EXTFileIndex = (ushort)(m_CurModel & ROC_ETIP_COMPATIBLE_BIT_MASK);
                    m_InitFileIndex = m_EXTFileIndex;
                    cbIOIFile.SelectedValueChanged += new EventHandler(cbIOIFile_SelectedValueChanged);
                }
            }

            DDX_Text(bSave, ipControl, string.Format("[node],{0}", "IPAddress"));
            DDX_Check(bSave, chCompactLogixDirect, string.Format("[node],{0}", "CompactLogixDirect"));

            // DDX_Check runs while the checkbox carries the resource label, and the caption is
            // emptied again right after.
            chEnableSlot.Text = m_rmString.GetString("LABEL_TEXT_ENABLE_SLOT");
            DDX_Check(bSave, chEnableSlot, string.Format("[node],{0}", "EnableSlot"));
            chEnableSlot.Text = "";

            NumericUpDown slotNumber = (NumericUpDown)this.ControlGet("udSlotNumber");
            // On save, values outside 0 to 20, the same range as the designer's Maximum, are left
            // unsaved; loading always goes through.
            if (!bSave || (slotNumber.Value >= 0 && slotNumber.Value <= 20))
                DDX_Text(bSave, slotNumber, string.Format("[node],{0}", "SlotNumber"));

            // save the current compatible mode
            DDX_Radio(bSave, rbStandardMode, string.Format("[node],{0}", ROC_ETIP_COMSYS_KEY_COMPATIBLE), "0");
            DDX_Radio(bSave, rbCompatibleMode, string.Format("[node],{0}", ROC_ETIP_COMSYS_KEY_COMPATIBLE), "1");

            return 0;
        }

        /// <summary>
        /// Returns the selected series index, adding the 0x80 compatible flag when compatible mode
        /// is checked, except for CONTROL_LOGIX and CONTROL_LOGIX_NATIVE, which are never flagged.
        /// </summary>
        private ushort GetPLCModel()
        {
            ushort PlcSeries = (ushort)cbPlcSeries.SelectedIndex;

            if (rbCompatibleMode.Checked == true)
            {
                // for Compatible mode
                if (PlcSeries != (ushort)ROC_ETIP_SERIES.CONTROL_LOGIX && PlcSeries != (ushort)ROC_ETIP_SERIES.CONTROL_LOGIX_NATIVE)
                    PlcSeries |= ROC_ETIP_PB3_COMPATIBLE_MODE;
            }
            return PlcSeries;
        }

        private void DDX_PLCModel(bool bSave, string strPropertyName)
        {
            if (bSave == true)   // Gui to Property
            {
                ushort PlcSeries = GetPLCModel();

                // Values whose low seven bits name a standard series are written with three digits
                // (e.g. "128"); others with five, matching the IOI form.
                if ((PlcSeries & ROC_ETIP_COMPATIBLE_BIT_MASK) < ROC_ETIP_IOIFILEINDEX_MIN)
                    m_api[strPropertyName] = string.Format("{0:D3}", PlcSeries);
                else
                    m_api[strPropertyName] = string.Format("{0:D5}", PlcSeries);
            }
            else // Property to Gui
            {
                // if the driver property is null, use default
                if (m_api[strPropertyName] == null)
                {
                    // With no stored model, the default from m_api is written back so that later
                    // reads find a value.
                    string defVal = default;
                    m_api.GetDefaultProperty(strPropertyName, ref defVal);
                    m_api[strPropertyName] = string.Format("{0:D3}", defVal);
                }
            }

            // In summary mode the visible series text is added under the model key.
            if (m_IsSummary == true && cbPlcSeries.Visible == true) // series
                AddSummary(string.Format("[node],{0}", "model"), cbPlcSeries.SelectedItem.ToString());
        }

        #endregion

        #region  RadioButton Event

        private void rbStandardMode_CheckedChanged(object sender, EventArgs e)
        {
            // The two radios keep each other opposite; each assignment raises the other's handler,
            // which settles because the values then already agree. Here the compatible panel is
            // enabled only in compatible mode.
            plCompatibleMode.Enabled = rbCompatibleMode.Checked = !rbStandardMode.Checked;
        }

        private void rbCompatibleMode_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the standard handler: the standard message label is enabled only while
            // standard mode is selected.
            lbStdModeMsg.Enabled = rbStandardMode.Checked = !rbCompatibleMode.Checked;
        }

        #endregion

        #region Events

        /// <summary>
        /// Returns null when m_api is not yet set, otherwise the default m_api reports for the
        /// property.
        /// </summary>
        private string GetDefaultPropertyLocal(string strPropertyName)
        {
            // Default Property of Model is not in api.xml
            if (m_api == null)
                return null;

            string strDefVal = default;
            m_api.GetDefaultProperty(strPropertyName, ref strDefVal);
            return strDefVal;
        }

        private void txDestIpAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits 0x30 to 0x39, '.' (0x2E) and backspace (8); any other key
            // is marked handled so it is dropped.
            if (e.KeyChar < 0x30 || e.KeyChar > 0x39)
                if (e.KeyChar != 0x2E && e.KeyChar != 8)
                    e.Handled = true;
        }

        private void cbPlcSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All device letter labels start hidden; only SLC 500 shows B and N, while the other
            // series show the "nothing" label and are forced to standard mode with compatible mode
            // disabled.
            lbDeviceB.Visible = lbDeviceN.Visible = lbDeviceD.Visible = lbDeviceA.Visible = false;
            lbDeviceNothing.Visible = lbDeviceI.Visible = lbDeviceO.Visible = false;

            rbCompatibleMode.Enabled = true;

            switch (cbPlcSeries.SelectedIndex)
            {
                case 0: 					//SLC 500
                    lbDeviceB.Visible = lbDeviceN.Visible = true;
                    break;
                case 1: 					//PLC/5
                case 2:						//Control Logix
                case 3: 					//Micro Logix
                case 4: 					//Control Logix Native
                case 5: 					//Micro 800 Native
                    lbDeviceNothing.Visible = true;
                    rbStandardMode.Checked = true;
                    rbCompatibleMode.Checked = rbCompatibleMode.Enabled = false;
                    break;
                default:
                    break;
            }

            // Low bits of the loaded model: a standard series index below 4, or an EXT slot from 4
            // up.
            ushort tmpIOIFile = (ushort)(m_CurModel & ROC_ETIP_COMPATIBLE_BIT_MASK);

            // When files cannot be edited, a node loaded as a standard series may not switch to an
            // IOI series; the combo is reset to the loaded series, which raises this handler again
            // for that index.
            if (m_bEnableEdit == false && cbPlcSeries.SelectedIndex >= ROC_ETIP_IOIFILEINDEX_MIN
                && tmpIOIFile < ROC_ETIP_IOIFILEINDEX_MIN)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(m_rmString.GetString("IOI_MSG_CANNOT_CREATE_IOI"), cbPlcSeries.SelectedItem.ToString()),
                                                    m_rmString.GetString("Name") + " : " + ((string)m_api["@string@appname"]).ToString(),
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbPlcSeries.SelectedIndex = tmpIOIFile;
                return;
            }

            m_bStopTrackingInUseTagList = true;
            // ControlLogix offers CompactLogix direct and an enabled, checked slot; unchecking
            // CompactLogix direct first raises its handler, which unlocks the slot controls.
            if (cbPlcSeries.SelectedIndex == (ushort)ROC_ETIP_SERIES.CONTROL_LOGIX)
            {
                chCompactLogixDirect.Visible = true;
                chCompactLogixDirect.Checked = false;

                chEnableSlot.Visible = true;
                udSlotNumber.Visible = true;
                lbSlotNumber.Visible = true;

                chEnableSlot.Enabled = true;
                chEnableSlot.Checked = true;

                if (chEnableSlot.Checked == true)
                    udSlotNumber.Enabled = true;
                else
                    udSlotNumber.Enabled = false;

                lbIOIFile.Visible = false;
                cbIOIFile.Visible = false;

                cbIOIFile.Enabled = false;
                btNew.Visible = false;
                btNew.Enabled = false;
                btEdit.Visible = false;
                btEdit.Enabled = false;
                btImport.Visible = false;
                btImport.Enabled = false;
            }
            else if (cbPlcSeries.SelectedIndex >= ROC_ETIP_IOIFILEINDEX_MIN
                     && cbPlcSeries.SelectedIndex < ROC_ETIP_IOIFILEINDEX_MAX)
            {
                chCompactLogixDirect.Visible = false;

                chEnableSlot.Visible = udSlotNumber.Visible = lbSlotNumber.Visible = false;
                chCompactLogixDirect.Checked = false;
                chEnableSlot.Checked = chEnableSlot.Enabled = false;

                // CONTROL_LOGIX_NATIVE is the one IOI series that shows the CompactLogix and slot
                // controls again.
                if (cbPlcSeries.SelectedIndex == (ushort)ROC_ETIP_SERIES.CONTROL_LOGIX_NATIVE)
                {
                    chCompactLogixDirect.Visible = true;

                    chEnableSlot.Visible = udSlotNumber.Visible = lbSlotNumber.Visible = true;
                    chCompactLogixDirect.Checked = false;
                    chEnableSlot.Checked = chEnableSlot.Enabled = true;
                }

                if (chEnableSlot.Checked == true)
                    udSlotNumber.Enabled = true;
                else
                    udSlotNumber.Enabled = false;

                // Series, import and new controls follow the edit flag; Edit stays enabled so
                // read-only files can still be viewed.
                cbPlcSeries.Enabled = m_bEnableEdit;
                lbIOIFile.Visible = true;
                cbIOIFile.Visible = true;
                btImport.Visible = m_bEnableEdit;
                btImport.Enabled = m_bEnableEdit;
                btNew.Visible = true;
                btNew.Enabled = m_bEnableEdit;
                btEdit.Visible = true;
                btEdit.Enabled = true;

                LoadIOIFileList();

                // With no files, or a node that was a standard series, no file is selected and
                // focus moves to Import.
                if (cbIOIFile.Items.Count == 0)
                {
                    btEdit.Enabled = false;
                    btImport.Focus();
                }
                else if (tmpIOIFile < ROC_ETIP_IOIFILEINDEX_MIN)
                {
                    cbIOIFile.SelectedIndex = -1;
                    btImport.Focus();
                    btEdit.Enabled = false;
                }

                if (tmpIOIFile >= ROC_ETIP_IOIFILEINDEX_MIN)
                {
                    // The loaded file is reselected only if the loaded series matches the one now
                    // selected; e.g. model 263 matches index 5 and selects slot 7. Otherwise the
                    // slot index is cleared to 0.
                    if ((m_CurModel >> 8) + ROC_ETIP_IOIFILEINDEX_MIN == cbPlcSeries.SelectedIndex)
                    {
                        m_EXTFileIndex = tmpIOIFile;
                        cbIOIFile.SelectedItem = m_EXTFile.GetModelName(m_EXTFileIndex);
                    }
                    else
                    {
                        m_EXTFileIndex = 0;
                        btImport.Focus();
                        btEdit.Enabled = false;
                    }
                }
            }
            else
            {
                // Remaining series (SLC 500, PLC/5, Micro Logix) have no CompactLogix, slot or IOI
                // file controls.
                chCompactLogixDirect.Checked = false;
                chCompactLogixDirect.Visible = false;
                chEnableSlot.Checked = false;
                chEnableSlot.Enabled = false;
                udSlotNumber.Enabled = false;
                chEnableSlot.Visible = udSlotNumber.Visible = lbSlotNumber.Visible = false;
                lbIOIFile.Visible = false;
                cbIOIFile.Visible = false;                
                btNew.Visible = btEdit.Visible = btImport.Visible = false;
            }
        }

        private void chEnableSlot_CheckedChanged(object sender, EventArgs e)
        {
            if (chEnableSlot.Checked == true)
                udSlotNumber.Enabled = true;
            else
                udSlotNumber.Enabled = false;
        }

        #endregion

        #region IOI

        /// <summary>
        /// Returns 0 on success and 0xffffffff when saving without any file selected. On save it
        /// packs ((series - 4) &lt;&lt; 8) | slot into "model"; e.g. series 5 with slot 7 gives
        /// 263, stored as "00263".
        /// </summary>
        private uint DDX_IOIFileList(bool bSave)
        {
            int count = cbIOIFile.Items.Count;
            if (bSave)	// save data
            {
                if (count == 0 || cbIOIFile.SelectedIndex == -1)
                {
                    System.Windows.Forms.MessageBox.Show(m_rmString.GetString("NO_TAG_DATA_ERROR"), m_rmString.GetString("TAG_DATA_ERROR_TITLE"),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btImport.Focus();
                    return 0xffffffff;
                }
            }

            if (bSave)
            {
                // default plcseries for ioi series is 4(control logix) ~ 35
                ushort tmp = (ushort)cbPlcSeries.SelectedIndex;
                tmp = (ushort)(tmp - ROC_ETIP_IOIFILEINDEX_MIN);
                tmp = (ushort)(tmp << 8);
                tmp |= m_EXTFileIndex;
                m_api[string.Format("[node],{0}", "model")] = string.Format("{0:D5}", tmp);
            }
            else
            {
                // On load, the property briefly holds the unpacked series index (e.g. "00263"
                // becomes "5") so DDX_Combo can match it against the values "0" to "5"; the
                // original string is then put back.
                string init = ((string)m_api[string.Format("[node],{0}", "model")]).ToString();
                ushort itmp = ushort.Parse(init);
                init = string.Format("{0:D5}", itmp);

                itmp >>= 8;
                itmp = (ushort)(itmp + ROC_ETIP_IOIFILEINDEX_MIN);

                m_api[string.Format("[node],{0}", "model")] = itmp.ToString();
                DDX_Combo(bSave, cbPlcSeries, string.Format("[node],{0}", "model"),
                   new string[] { "0", "1", "2", "3", "4", "5" });

                m_api[string.Format("[node],{0}", "model")] = init;
            }

            return 0;
        }

        private void LoadIOIFileList()
        {
            // Rebuilds the list from slots 4 to 35 in index order, skipping empty names; the combo
            // is enabled only when at least one file exists.
            cbIOIFile.Items.Clear();

            string strModelName;
            for (ushort i = ROC_ETIP_IOIFILEINDEX_MIN; i < ROC_ETIP_IOIFILEINDEX_MAX; i++)
            {
                strModelName = m_EXTFile.GetModelName(i);
                if (strModelName != null && strModelName.Length > 0)
                {
                    cbIOIFile.Items.Add(strModelName);
                }
            }

            if (cbIOIFile.Items.Count > 0)
                cbIOIFile.Enabled = true;
            else
                cbIOIFile.Enabled = false;
        }

        private void btNew_Click(object sender, EventArgs e)
        {
            // Replacing an existing selection needs confirmation; choosing No leaves everything
            // unchanged.
            if (cbIOIFile.SelectedIndex != -1)  // exists model data
            {
                if (System.Windows.Forms.MessageBox.Show(m_rmString.GetString("IOI_MSG_WARN_NEW_DATA_BLOCK"), m_rmString.GetString("IOI_TITLE_NEW_TAG_BLOCK"),
                                                         MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            bool bFreeDevItemToTA = false;
            if (m_bStopTrackingInUseTagList == false)
            {
                m_bStopTrackingInUseTagList = true;
                bFreeDevItemToTA = true;
            }
            if (NewTagData(null, false, false, 0) == false && bFreeDevItemToTA == true)
                m_bStopTrackingInUseTagList = false;
        }

        /// <summary>
        /// Creates tag data in a new EXT slot for the selected series, optionally importing
        /// strFileName. Returns true when the dialog succeeds, with the new file selected; on any
        /// later failure or cancel the new slot is deleted again.
        /// </summary>
        private bool NewTagData(string strFileName, bool bImportControllerOnly, bool bCreateStringStruct, int lSeparator)
        {
            DriverStorage driverStorage = new DriverStorage((ushort)cbPlcSeries.SelectedIndex);

            // fix error string data type index equal a array index
            driverStorage.CheckToFixDataTypes(m_EXTFile, m_EXTFileIndex);

            if (strFileName == null)
            {
                // If user does not select any file, set as default version.
                ushort uPLCVersion = (ushort)m_XMLSettings.DefaultPLCVersion;
                driverStorage.PLCVersion = uPLCVersion;
            }

            if (driverStorage.InitNew(m_EXTFile) == false)
                return false;

            IOIEntryList dlg = new IOIEntryList(new ArrayList(), this);
            bool bEXVariable = DriverProperty.IsSupportRenameVariable(m_api);
            INIT_RET_VALUE ret = dlg.Initialize(m_EXTFile, m_XMLSettings, driverStorage.FILEIndex, driverStorage.Name,
                                                true, bEXVariable,
                                                true, strFileName, IMPORT_DATA_RANGE.ALL, bImportControllerOnly,
                                                bCreateStringStruct, lSeparator, (ushort)cbPlcSeries.SelectedIndex);

            // Short-circuiting means the dialog is shown only when Initialize reports neither
            // FAILED nor VALID_NO_DLG.
            if (ret != INIT_RET_VALUE.FAILED && 
			           (ret == INIT_RET_VALUE.VALID_NO_DLG || dlg.ShowDialog(FindForm()) == DialogResult.OK))
            {
                LoadIOIFileList();
                cbIOIFile.SelectedItem = m_EXTFile.GetModelName(driverStorage.FILEIndex);
                return true;
            }

            m_EXTFile.DeleteModel(driverStorage.FILEIndex);
            return false;
        }

        private void btImport_Click(object sender, System.EventArgs e)
        {
            bool bFreeDevItemToTA = false;

            // Only when a file is already selected is confirmation asked and the tracking flag
            // taken over, so only then can a cancel or failure give it back.
            if (cbIOIFile.SelectedIndex != -1)  // exists model data
            {
                if (System.Windows.Forms.MessageBox.Show(m_rmString.GetString("IOI_MSG_WARN_IMP_DATA_BLOCK"), m_rmString.GetString("IOI_TITLE_IMP_TAG_BLOCK"),
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
                if (m_bStopTrackingInUseTagList == false)
                {
                    m_bStopTrackingInUseTagList = true;
                    bFreeDevItemToTA = true;
                }
            }

            OpenFileDialog importFileDlg = null;
            OFDPanelEx OFDPanel = new OFDPanelEx(false);
            OFDPanelEx_CSVSeparator OFDCSVSeparatorPanel = new OFDPanelEx_CSVSeparator(false);

            // Micro 800 Native uses its own file filter; every other series uses the common one.
            if (cbPlcSeries.SelectedIndex == (ushort)ROC_ETIP_SERIES.MICRO_800_NATIVE)
                importFileDlg = new OpenFileDialog(this, "", "", m_rmString.GetString("ImportFileDialog.Micro800Filter"),
                                                    m_rmString.GetString("ImportFileDialog.Title"), OFDPanel, OFDCSVSeparatorPanel, 0);
            else
                importFileDlg = new OpenFileDialog(this, "", "", m_rmString.GetString("ImportFileDialog.Filter"),
                                                    m_rmString.GetString("ImportFileDialog.Title"), OFDPanel, OFDCSVSeparatorPanel, 0);

            if (importFileDlg.Show() == false)
            {
                if (bFreeDevItemToTA == true)
                    m_bStopTrackingInUseTagList = false;
                return;
            }

            // The panel's controller-only and string-structure options and the chosen separator
            // index are handed to NewTagData.
            if (NewTagData(importFileDlg.SelectedPath, OFDPanel.ImportControllerOnly, OFDPanel.CreateStringStruct, importFileDlg.FilterSeparatorIndex) == false && bFreeDevItemToTA == true)
                m_bStopTrackingInUseTagList = false;
        }

        /// <summary>
        /// Opens the entry dialog on the current slot, in view-only mode when files cannot be
        /// edited. After success the list and selection are refreshed, and for the slot loaded
        /// initially the dialog's change state is taken unless CHANGED is already recorded.
        /// </summary>
        private void EditTagData(string strFileName, IMPORT_DATA_RANGE range)
        {
            ArrayList arTagDataList = new ArrayList();

            ArrayList arOldTagList = new ArrayList();
            arOldTagList.AddRange(arTagDataList);

            IOIEntryList dlg = new IOIEntryList(arTagDataList, this);
            dlg.Changed = m_ChangedModel;

            bool bEXVariable = DriverProperty.IsSupportRenameVariable(m_api);
            INIT_RET_VALUE ret = dlg.Initialize(m_EXTFile, m_XMLSettings, m_EXTFileIndex, m_EXTFile.GetModelName(m_EXTFileIndex),
                                                m_bEnableEdit, bEXVariable, false, strFileName, range,
                                                false, false, 0, (ushort)cbPlcSeries.SelectedIndex);

            if (ret != INIT_RET_VALUE.FAILED &&
                            (ret == INIT_RET_VALUE.VALID_NO_DLG || dlg.ShowDialog(FindForm()) == DialogResult.OK))
            {
                LoadIOIFileList();
                cbIOIFile.SelectedItem = m_EXTFile.GetModelName(m_EXTFileIndex);

                if (m_InitFileIndex == m_EXTFileIndex && m_ChangedModel != IOI_CHANGED_VALUE.CHANGED)
                    m_ChangedModel = dlg.Changed;
            }
        }

        private void btEdit_Click(object sender, System.EventArgs e)
        {
            EditTagData(null, IMPORT_DATA_RANGE.ALL);
        }

        /// <summary>
        /// Finds the slot named by the selection, or 0 when none matches. On a change, the series'
        /// reference moves from the old slot to the new one; if adding fails, the selection goes
        /// back to the old file or is cleared, and the resulting re-entry finds nothing to move.
        /// </summary>
        private void cbIOIFile_SelectedValueChanged(object sender, System.EventArgs e)
        {
            string modelname;
            int nUserN;
            ushort exfileidx = 0;
            for (ushort i = ROC_ETIP_IOIFILEINDEX_MIN; i < ROC_ETIP_IOIFILEINDEX_MAX; i++)
            {
                m_EXTFile.GetEXTModelInfo(i, out modelname, out nUserN);
                if (modelname == (string)cbIOIFile.SelectedItem)
                {
                    exfileidx = i;
                    break;
                }
            }

            if (m_EXTFileIndex != exfileidx)
            {
                if (m_EXTFile.ReleaseModel(m_EXTFileIndex, (ushort)cbPlcSeries.SelectedIndex) == true)
                {
                    if (m_EXTFile.AddRefModel(exfileidx, (ushort)cbPlcSeries.SelectedIndex) == true)
                        m_EXTFileIndex = exfileidx;
                    else if (m_EXTFileIndex != 0)//recovery
                        cbIOIFile.SelectedItem = m_EXTFile.GetModelName(m_EXTFileIndex);
                    else
                        cbIOIFile.SelectedIndex = -1;
                }
            }

            // Edit is usable only while a file is selected.
            if (cbIOIFile.SelectedIndex == -1)
            {
                btEdit.Enabled = false;
            }
            else
            {
                btEdit.Enabled = true;
            }
        }

        private void SetExtEdit()
        {
            // Read-only mode hides Import, disables New and relabels Edit as view; an editable
            // result leaves the buttons as they are.
            m_bEnableEdit = DriverProperty.IsEditableExtFile(m_api);

            if (m_bEnableEdit == false)
            {
                btImport.Visible = false;
                btNew.Enabled = false;
                btEdit.Text = m_rmString.GetString("IOI_EDIT_VIEW");
                cbIOIFile.DropDownStyle = ComboBoxStyle.DropDownList;
            }

        }

        private void MachineLANControl_Paint(object sender, PaintEventArgs e)
        {
            // Shown once per instance on the first paint in read-only mode outside summary view
            // with an IOI series selected; the series, file, import and new controls are locked
            // before the notice appears.
            if (m_bShowedMessage == false && m_bEnableEdit == false && m_IsSummary == false &&
                cbPlcSeries.SelectedIndex >= ROC_ETIP_IOIFILEINDEX_MIN &&
                cbPlcSeries.SelectedIndex < ROC_ETIP_IOIFILEINDEX_MAX)
            {
                m_bShowedMessage = true;
                cbPlcSeries.Enabled = m_bEnableEdit;
                cbIOIFile.Enabled = m_bEnableEdit;
                btImport.Visible = m_bEnableEdit;
                btNew.Enabled = m_bEnableEdit;

                System.Windows.Forms.MessageBox.Show(string.Format(m_rmString.GetString("IOI_MSG_NATIVE_PS"), cbPlcSeries.SelectedItem.ToString(), lbIOIFile.Text),
                                                      m_rmString.GetString("Name") + " : " + ((string)m_api["@string@appname"]).ToString(),
                                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void chCompactLogixDirect_CheckedChanged(object sender, EventArgs e)
        {
            // For ControlLogix, CompactLogix direct forces the slot on with number 0 and locks
            // both controls; unchecking unlocks them.
            if (cbPlcSeries.SelectedIndex == (ushort)ROC_ETIP_SERIES.CONTROL_LOGIX)
            {
                if (chCompactLogixDirect.Checked == true)
                {
                    chEnableSlot.Checked = true;
                    chEnableSlot.Enabled = false;
                    udSlotNumber.Value = 0;
                    udSlotNumber.Enabled = false;
                }
                else
                {
                    chEnableSlot.Enabled = true;
                    udSlotNumber.Enabled = true;
                }
            }
            else
            {
                // For IOI series it instead turns the slot off with number 0; unchecking enables
                // and rechecks the slot, whose own handler then enables the number box.
                if (cbPlcSeries.SelectedIndex >= ROC_ETIP_IOIFILEINDEX_MIN && cbPlcSeries.SelectedIndex < ROC_ETIP_IOIFILEINDEX_MAX)
                {
                    if (chCompactLogixDirect.Checked == true)
                    {
                        chEnableSlot.Checked = false;
                        chEnableSlot.Enabled = false;
                        udSlotNumber.Value = 0;
                    }
                    else
                    {
                        chEnableSlot.Enabled = true;
                        chEnableSlot.Checked = true;
                    }
                }
            }
        }

        #endregion
    }
}
