/*
 * Runs a dialog that adds a new controller tag or edits an existing one held in DriverStorage. A
 * constructor loads the entry, then InitializeEx fills the scope list and reads the tag limit, and
 * the Load handler fills the data types and the three array dimensions. The dimension and data
 * type handlers keep the rule that a dimension stays zero and disabled while the one before it is
 * zero, and that BOOL uses only the first dimension. btOK_Click runs the checks in order, sets the
 * change state, writes the values into m_TagEntry and closes with OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using BradeVel.Drivers.ROC_ETIP;

/** @brief Namespace to keep the classes of the ROC ETIP tag communication DLL in*/
namespace BradeVel.Drivers.ROC_ETIP {
	/// <summary>
	/// Dialog for adding or editing a controller tag.
	/// </summary>
	
	public class TagEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbTagName;
		private System.Windows.Forms.Label lbTagName;
		private System.Windows.Forms.Label lbDataType;
		private System.Windows.Forms.ComboBox cbDataType;
		private System.Windows.Forms.GroupBox gbArray;
		private MyNumUpDown udDim0;
		private System.Windows.Forms.NumericUpDown udDim1;
		private System.Windows.Forms.NumericUpDown udDim2;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label lblScope;
		private System.Windows.Forms.ComboBox cmbScope;

        /// <summary>The tag entry</summary>
		public TagEntry TagEntry { get {return m_TagEntry;} }
        /// <summary>Data type</summary>
		public ushort DataType { set {m_TagEntry.DataType = value;} }

		private System.ComponentModel.Container components = null;
		private System.Resources.ResourceManager m_RM;
		/// <summary>
		/// Limit read from XMLFile in InitializeEx and compared with the summed leaf count of all
		/// enabled tags when OK is pressed.
		/// </summary>
		private uint   m_MaxTagCount;
		private TagEntry m_TagEntry;
		private DriverStorage m_DriverStorage;
		/// <summary>
		/// Set only by the edit constructor; OK then closes with Cancel and skips every check.
		/// </summary>
		private bool m_bViewOnly;
		private ushort m_ScopeIndex;
		private System.Windows.Forms.CheckBox chkEnable;
		/// <summary>
		/// Starts as NONE for a new tag or as the caller's value for an edit; btOK_Click may raise
		/// it to RENAMED or CHANGED.
		/// </summary>
		private IOI_CHANGED_VALUE m_Changed;
		private bool m_bInUseChanged;
		private bool m_bSupportRename;
		/// <summary>
		/// Stays -1 for a new tag, which btOK_Click uses to tell adding from editing.
		/// </summary>
		private int m_TagIndex = -1;
		/// <summary>
		/// When true, InUseChanged stays false whatever the tag's in-use state.
		/// </summary>
		private bool m_bStopTrackInUse = true;

		/// <summary>
		/// indicated that the IOI is changed and in use
		/// </summary>
		public IOI_CHANGED_VALUE Changed {get { return m_Changed;}}

		/// <summary>
		/// indicates if the IOI in use has changed
		/// </summary>
		public bool InUseChanged{get { return m_bInUseChanged;}}

        /// <summary>
        /// Must run after m_DriverStorage and m_ScopeIndex are set, since it reads both; both
        /// constructors call it last for that reason.
        /// </summary>
        void InitializeEx()
        {
            // data type list
            udDim0.SetDTCombo(cbDataType);

            // Base name is the namespace plus ".String", a different resource set from the form
            // layout resources read in InitializeComponent.
            string resourceFilename = string.Format("{0}.String", GetType().Namespace);
            m_RM = new System.Resources.ResourceManager(resourceFilename, System.Reflection.Assembly.GetExecutingAssembly());

            XMLFile xmlFile = new XMLFile();
            m_MaxTagCount = xmlFile.MaxTagCount;

            ArrayList scopeList;
            m_DriverStorage.GetScopeNameList(out scopeList);
            cmbScope.DataSource = scopeList;

            // Applied after DataSource is bound, so the index must lie within the scope list
            // returned by storage.
            cmbScope.SelectedIndex = m_ScopeIndex;

            DriverStorage.AdjustComboBoxWidth(cmbScope);
        }

        /// <param name="driverStorage">Driver storage</param>
        public TagEdit(DriverStorage driverStorage)
			{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// A new tag starts from a fresh TagEntry and leaves m_TagIndex at -1, so OK treats it
			// as an add.
			m_DriverStorage = driverStorage;
			m_TagEntry = new TagEntry();
			m_ScopeIndex = 0;
			m_Changed = IOI_CHANGED_VALUE.NONE;
			m_bStopTrackInUse = true;
				chkEnable.Checked = true;
			InitializeEx();
			}

        /// <param name="driverStorage">Driver storage</param>
        /// <param name="tagName">Tag name</param>
        /// <param name="scopeIndex">Scope index</param>
        /// <param name="bEnableEdit">Indicates whether edit is enabled</param>
        /// <param name="bStopTrackInUse">Indicates that we stop tracking the in use change behind this dialog</param>
        /// <param name="bSupportRename">Indicates if the driver supports tag renaming</param>
        /// <param name="Changed">Initial change state of the tag</param>
        public TagEdit(DriverStorage driverStorage, string tagName, ushort scopeIndex, bool bEnableEdit, bool bStopTrackInUse, bool bSupportRename, IOI_CHANGED_VALUE Changed)
			{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// View-only mode disables every input, but OK still works and closes with Cancel.
			m_bViewOnly = !bEnableEdit;
			if(m_bViewOnly)
				{
				tbTagName.Enabled = false;
				cbDataType.Enabled = false;
				udDim0.Enabled = false;
				udDim1.Enabled = false;
				udDim2.Enabled = false;
				cmbScope.Enabled = false;
				chkEnable.Enabled = false;
				}
			m_DriverStorage = driverStorage;
			// The same name is used for both calls, so m_TagIndex is -1 only if storage has no tag
			// of that name.
			m_TagEntry = m_DriverStorage.GetTag(tagName);
			m_TagIndex = m_DriverStorage.GetTagIndex(tagName);
			// The box shows the inverse of the stored disabled flag.
			chkEnable.Checked = !m_TagEntry.IsDisabled;
			m_ScopeIndex = scopeIndex;
			m_Changed = Changed;
			m_bStopTrackInUse = bStopTrackInUse;
			m_bSupportRename = bSupportRename;
			InitializeEx();
			}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				{components.Dispose();}
			base.Dispose( disposing );
		}

        #region ComponentDesigner generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new
                System.Resources.ResourceManager(typeof(TagEdit));
            this.tbTagName = new System.Windows.Forms.TextBox();
            this.lbTagName = new System.Windows.Forms.Label();
            this.lbDataType = new System.Windows.Forms.Label();
            this.cbDataType = new System.Windows.Forms.ComboBox();
            this.gbArray = new System.Windows.Forms.GroupBox();
            this.udDim2 = new System.Windows.Forms.NumericUpDown();
            this.udDim1 = new System.Windows.Forms.NumericUpDown();
            this.udDim0 = new BradeVel.Drivers.ROC_ETIP.MyNumUpDown();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lblScope = new System.Windows.Forms.Label();
            this.cmbScope = new System.Windows.Forms.ComboBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.gbArray.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDim2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udDim1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udDim0)).BeginInit();
            this.SuspendLayout();
            // 
            // tbTagName
            // 
            this.tbTagName.AccessibleDescription = resources.GetString("tbTagName.AccessibleDescription");
            this.tbTagName.AccessibleName = resources.GetString("tbTagName.AccessibleName");
            this.tbTagName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbTagName.Anchor")));
            this.tbTagName.AutoSize = ((bool)(resources.GetObject("tbTagName.AutoSize")));
            this.tbTagName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbTagName.BackgroundImage")));
            this.tbTagName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbTagName.Dock")));
            this.tbTagName.Enabled = ((bool)(resources.GetObject("tbTagName.Enabled")));
            this.tbTagName.Font = ((System.Drawing.Font)(resources.GetObject("tbTagName.Font")));
            this.tbTagName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbTagName.ImeMode")));
            this.tbTagName.Location = ((System.Drawing.Point)(resources.GetObject("tbTagName.Location")));
            this.tbTagName.MaxLength = ((int)(resources.GetObject("tbTagName.MaxLength")));
            this.tbTagName.Multiline = ((bool)(resources.GetObject("tbTagName.Multiline")));
            this.tbTagName.Name = "tbTagName";
            this.tbTagName.PasswordChar = ((char)(resources.GetObject("tbTagName.PasswordChar")));
            this.tbTagName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbTagName.RightToLeft")));
            this.tbTagName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbTagName.ScrollBars")));
            this.tbTagName.Size = ((System.Drawing.Size)(resources.GetObject("tbTagName.Size")));
            this.tbTagName.TabIndex = ((int)(resources.GetObject("tbTagName.TabIndex")));
            this.tbTagName.Text = resources.GetString("tbTagName.Text");
            this.tbTagName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbTagName.TextAlign")));
            this.tbTagName.Visible = ((bool)(resources.GetObject("tbTagName.Visible")));
            this.tbTagName.WordWrap = ((bool)(resources.GetObject("tbTagName.WordWrap")));
            this.tbTagName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTagName_KeyPress);
            // 
            // lbTagName
            // 
            this.lbTagName.AccessibleDescription = resources.GetString("lbTagName.AccessibleDescription");
            this.lbTagName.AccessibleName = resources.GetString("lbTagName.AccessibleName");
            this.lbTagName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbTagName.Anchor")));
            this.lbTagName.AutoSize = ((bool)(resources.GetObject("lbTagName.AutoSize")));
            this.lbTagName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbTagName.Dock")));
            this.lbTagName.Enabled = ((bool)(resources.GetObject("lbTagName.Enabled")));
            this.lbTagName.Font = ((System.Drawing.Font)(resources.GetObject("lbTagName.Font")));
            this.lbTagName.Image = ((System.Drawing.Image)(resources.GetObject("lbTagName.Image")));
            this.lbTagName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTagName.ImageAlign")));
            this.lbTagName.ImageIndex = ((int)(resources.GetObject("lbTagName.ImageIndex")));
            this.lbTagName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbTagName.ImeMode")));
            this.lbTagName.Location = ((System.Drawing.Point)(resources.GetObject("lbTagName.Location")));
            this.lbTagName.Name = "lbTagName";
            this.lbTagName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbTagName.RightToLeft")));
            this.lbTagName.Size = ((System.Drawing.Size)(resources.GetObject("lbTagName.Size")));
            this.lbTagName.TabIndex = ((int)(resources.GetObject("lbTagName.TabIndex")));
            this.lbTagName.Text = resources.GetString("lbTagName.Text");
            this.lbTagName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTagName.TextAlign")));
            this.lbTagName.Visible = ((bool)(resources.GetObject("lbTagName.Visible")));
            // 
            // lbDataType
            // 
            this.lbDataType.AccessibleDescription = resources.GetString("lbDataType.AccessibleDescription");
            this.lbDataType.AccessibleName = resources.GetString("lbDataType.AccessibleName");
            this.lbDataType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbDataType.Anchor")));
            this.lbDataType.AutoSize = ((bool)(resources.GetObject("lbDataType.AutoSize")));
            this.lbDataType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbDataType.Dock")));
            this.lbDataType.Enabled = ((bool)(resources.GetObject("lbDataType.Enabled")));
            this.lbDataType.Font = ((System.Drawing.Font)(resources.GetObject("lbDataType.Font")));
            this.lbDataType.Image = ((System.Drawing.Image)(resources.GetObject("lbDataType.Image")));
            this.lbDataType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDataType.ImageAlign")));
            this.lbDataType.ImageIndex = ((int)(resources.GetObject("lbDataType.ImageIndex")));
            this.lbDataType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbDataType.ImeMode")));
            this.lbDataType.Location = ((System.Drawing.Point)(resources.GetObject("lbDataType.Location")));
            this.lbDataType.Name = "lbDataType";
            this.lbDataType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbDataType.RightToLeft")));
            this.lbDataType.Size = ((System.Drawing.Size)(resources.GetObject("lbDataType.Size")));
            this.lbDataType.TabIndex = ((int)(resources.GetObject("lbDataType.TabIndex")));
            this.lbDataType.Text = resources.GetString("lbDataType.Text");
            this.lbDataType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDataType.TextAlign")));
            this.lbDataType.Visible = ((bool)(resources.GetObject("lbDataType.Visible")));
            // 
            // cbDataType
            // 
            this.cbDataType.AccessibleDescription = resources.GetString("cbDataType.AccessibleDescription");
            this.cbDataType.AccessibleName = resources.GetString("cbDataType.AccessibleName");
            this.cbDataType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbDataType.Anchor")));
            this.cbDataType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbDataType.BackgroundImage")));
            this.cbDataType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbDataType.Dock")));
            this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataType.Enabled = ((bool)(resources.GetObject("cbDataType.Enabled")));
            this.cbDataType.Font = ((System.Drawing.Font)(resources.GetObject("cbDataType.Font")));
            this.cbDataType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbDataType.ImeMode")));
            this.cbDataType.IntegralHeight = ((bool)(resources.GetObject("cbDataType.IntegralHeight")));
            this.cbDataType.ItemHeight = ((int)(resources.GetObject("cbDataType.ItemHeight")));
            this.cbDataType.Location = ((System.Drawing.Point)(resources.GetObject("cbDataType.Location")));
            this.cbDataType.MaxDropDownItems = ((int)(resources.GetObject("cbDataType.MaxDropDownItems")));
            this.cbDataType.MaxLength = ((int)(resources.GetObject("cbDataType.MaxLength")));
            this.cbDataType.Name = "cbDataType";
            this.cbDataType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbDataType.RightToLeft")));
            this.cbDataType.Size = ((System.Drawing.Size)(resources.GetObject("cbDataType.Size")));
            this.cbDataType.TabIndex = ((int)(resources.GetObject("cbDataType.TabIndex")));
            this.cbDataType.Text = resources.GetString("cbDataType.Text");
            this.cbDataType.Visible = ((bool)(resources.GetObject("cbDataType.Visible")));
            this.cbDataType.SelectedIndexChanged += new System.EventHandler(this.cbDataType_SelectedIndexChanged);
            // 
            // gbArray
            // 
            this.gbArray.AccessibleDescription = resources.GetString("gbArray.AccessibleDescription");
            this.gbArray.AccessibleName = resources.GetString("gbArray.AccessibleName");
            this.gbArray.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbArray.Anchor")));
            this.gbArray.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbArray.BackgroundImage")));
            this.gbArray.Controls.Add(this.udDim2);
            this.gbArray.Controls.Add(this.udDim1);
            this.gbArray.Controls.Add(this.udDim0);
            this.gbArray.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbArray.Dock")));
            this.gbArray.Enabled = ((bool)(resources.GetObject("gbArray.Enabled")));
            this.gbArray.Font = ((System.Drawing.Font)(resources.GetObject("gbArray.Font")));
            this.gbArray.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbArray.ImeMode")));
            this.gbArray.Location = ((System.Drawing.Point)(resources.GetObject("gbArray.Location")));
            this.gbArray.Name = "gbArray";
            this.gbArray.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbArray.RightToLeft")));
            this.gbArray.Size = ((System.Drawing.Size)(resources.GetObject("gbArray.Size")));
            this.gbArray.TabIndex = ((int)(resources.GetObject("gbArray.TabIndex")));
            this.gbArray.TabStop = false;
            this.gbArray.Text = resources.GetString("gbArray.Text");
            this.gbArray.Visible = ((bool)(resources.GetObject("gbArray.Visible")));
            // 
            // udDim2
            // 
            this.udDim2.AccessibleDescription = resources.GetString("udDim2.AccessibleDescription");
            this.udDim2.AccessibleName = resources.GetString("udDim2.AccessibleName");
            this.udDim2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udDim2.Anchor")));
            this.udDim2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udDim2.Dock")));
            this.udDim2.Enabled = ((bool)(resources.GetObject("udDim2.Enabled")));
            this.udDim2.Font = ((System.Drawing.Font)(resources.GetObject("udDim2.Font")));
            this.udDim2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udDim2.ImeMode")));
            this.udDim2.Location = ((System.Drawing.Point)(resources.GetObject("udDim2.Location")));
            this.udDim2.Maximum = new decimal(new int[] {
				2147483647,
				0,
				0,
				0});
            this.udDim2.Name = "udDim2";
            this.udDim2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udDim2.RightToLeft")));
            this.udDim2.Size = ((System.Drawing.Size)(resources.GetObject("udDim2.Size")));
            this.udDim2.TabIndex = ((int)(resources.GetObject("udDim2.TabIndex")));
            this.udDim2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udDim2.TextAlign")));
            this.udDim2.ThousandsSeparator = ((bool)(resources.GetObject("udDim2.ThousandsSeparator")));
            this.udDim2.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDim2.UpDownAlign")));
            this.udDim2.Visible = ((bool)(resources.GetObject("udDim2.Visible")));
            // 
            // udDim1
            // 
            this.udDim1.AccessibleDescription = resources.GetString("udDim1.AccessibleDescription");
            this.udDim1.AccessibleName = resources.GetString("udDim1.AccessibleName");
            this.udDim1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udDim1.Anchor")));
            this.udDim1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udDim1.Dock")));
            this.udDim1.Enabled = ((bool)(resources.GetObject("udDim1.Enabled")));
            this.udDim1.Font = ((System.Drawing.Font)(resources.GetObject("udDim1.Font")));
            this.udDim1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udDim1.ImeMode")));
            this.udDim1.Location = ((System.Drawing.Point)(resources.GetObject("udDim1.Location")));
            this.udDim1.Maximum = new decimal(new int[] {
				2147483647,
				0,
				0,
				0});
            this.udDim1.Name = "udDim1";
            this.udDim1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udDim1.RightToLeft")));
            this.udDim1.Size = ((System.Drawing.Size)(resources.GetObject("udDim1.Size")));
            this.udDim1.TabIndex = ((int)(resources.GetObject("udDim1.TabIndex")));
            this.udDim1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udDim1.TextAlign")));
            this.udDim1.ThousandsSeparator = ((bool)(resources.GetObject("udDim1.ThousandsSeparator")));
            this.udDim1.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDim1.UpDownAlign")));
            this.udDim1.Visible = ((bool)(resources.GetObject("udDim1.Visible")));
            this.udDim1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.udDim1_KeyUp);
            this.udDim1.ValueChanged += new System.EventHandler(this.udDim1_ValueChanged);
            this.udDim1.Leave += new System.EventHandler(this.udDim1_Leave);
            // 
            // udDim0
            // 
            this.udDim0.AccessibleDescription = resources.GetString("udDim0.AccessibleDescription");
            this.udDim0.AccessibleName = resources.GetString("udDim0.AccessibleName");
            this.udDim0.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udDim0.Anchor")));
            this.udDim0.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udDim0.Dock")));
            this.udDim0.Enabled = ((bool)(resources.GetObject("udDim0.Enabled")));
            this.udDim0.Font = ((System.Drawing.Font)(resources.GetObject("udDim0.Font")));
            this.udDim0.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udDim0.ImeMode")));
            this.udDim0.Location = ((System.Drawing.Point)(resources.GetObject("udDim0.Location")));
            this.udDim0.Maximum = new decimal(new int[] {
				2147483647,
				0,
				0,
				0});
            this.udDim0.Name = "udDim0";
            this.udDim0.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udDim0.RightToLeft")));
            this.udDim0.Size = ((System.Drawing.Size)(resources.GetObject("udDim0.Size")));
            this.udDim0.TabIndex = ((int)(resources.GetObject("udDim0.TabIndex")));
            this.udDim0.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udDim0.TextAlign")));
            this.udDim0.ThousandsSeparator = ((bool)(resources.GetObject("udDim0.ThousandsSeparator")));
            this.udDim0.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDim0.UpDownAlign")));
            this.udDim0.Visible = ((bool)(resources.GetObject("udDim0.Visible")));
            this.udDim0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.udDim0_KeyUp);
            this.udDim0.Leave += new System.EventHandler(this.udDim0_Leave);
            this.udDim0.ValueChanged += new System.EventHandler(this.udDim0_ValueChanged);
            // 
            // btOK
            // 
            this.btOK.AccessibleDescription = resources.GetString("btOK.AccessibleDescription");
            this.btOK.AccessibleName = resources.GetString("btOK.AccessibleName");
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btOK.Anchor")));
            this.btOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btOK.BackgroundImage")));
            this.btOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btOK.Dock")));
            this.btOK.Enabled = ((bool)(resources.GetObject("btOK.Enabled")));
            this.btOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btOK.FlatStyle")));
            this.btOK.Font = ((System.Drawing.Font)(resources.GetObject("btOK.Font")));
            this.btOK.Image = ((System.Drawing.Image)(resources.GetObject("btOK.Image")));
            this.btOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btOK.ImageAlign")));
            this.btOK.ImageIndex = ((int)(resources.GetObject("btOK.ImageIndex")));
            this.btOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btOK.ImeMode")));
            this.btOK.Location = ((System.Drawing.Point)(resources.GetObject("btOK.Location")));
            this.btOK.Name = "btOK";
            this.btOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btOK.RightToLeft")));
            this.btOK.Size = ((System.Drawing.Size)(resources.GetObject("btOK.Size")));
            this.btOK.TabIndex = ((int)(resources.GetObject("btOK.TabIndex")));
            this.btOK.Text = resources.GetString("btOK.Text");
            this.btOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btOK.TextAlign")));
            this.btOK.Visible = ((bool)(resources.GetObject("btOK.Visible")));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleDescription = resources.GetString("btCancel.AccessibleDescription");
            this.btCancel.AccessibleName = resources.GetString("btCancel.AccessibleName");
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancel.Anchor")));
            this.btCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancel.BackgroundImage")));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancel.Dock")));
            this.btCancel.Enabled = ((bool)(resources.GetObject("btCancel.Enabled")));
            this.btCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancel.FlatStyle")));
            this.btCancel.Font = ((System.Drawing.Font)(resources.GetObject("btCancel.Font")));
            this.btCancel.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.Image")));
            this.btCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.ImageAlign")));
            this.btCancel.ImageIndex = ((int)(resources.GetObject("btCancel.ImageIndex")));
            this.btCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancel.ImeMode")));
            this.btCancel.Location = ((System.Drawing.Point)(resources.GetObject("btCancel.Location")));
            this.btCancel.Name = "btCancel";
            this.btCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancel.RightToLeft")));
            this.btCancel.Size = ((System.Drawing.Size)(resources.GetObject("btCancel.Size")));
            this.btCancel.TabIndex = ((int)(resources.GetObject("btCancel.TabIndex")));
            this.btCancel.Text = resources.GetString("btCancel.Text");
            this.btCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.TextAlign")));
            this.btCancel.Visible = ((bool)(resources.GetObject("btCancel.Visible")));
            // 
            // lblScope
            // 
            this.lblScope.AccessibleDescription = resources.GetString("lblScope.AccessibleDescription");
            this.lblScope.AccessibleName = resources.GetString("lblScope.AccessibleName");
            this.lblScope.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblScope.Anchor")));
            this.lblScope.AutoSize = ((bool)(resources.GetObject("lblScope.AutoSize")));
            this.lblScope.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblScope.Dock")));
            this.lblScope.Enabled = ((bool)(resources.GetObject("lblScope.Enabled")));
            this.lblScope.Font = ((System.Drawing.Font)(resources.GetObject("lblScope.Font")));
            this.lblScope.Image = ((System.Drawing.Image)(resources.GetObject("lblScope.Image")));
            this.lblScope.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScope.ImageAlign")));
            this.lblScope.ImageIndex = ((int)(resources.GetObject("lblScope.ImageIndex")));
            this.lblScope.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblScope.ImeMode")));
            this.lblScope.Location = ((System.Drawing.Point)(resources.GetObject("lblScope.Location")));
            this.lblScope.Name = "lblScope";
            this.lblScope.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblScope.RightToLeft")));
            this.lblScope.Size = ((System.Drawing.Size)(resources.GetObject("lblScope.Size")));
            this.lblScope.TabIndex = ((int)(resources.GetObject("lblScope.TabIndex")));
            this.lblScope.Text = resources.GetString("lblScope.Text");
            this.lblScope.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScope.TextAlign")));
            this.lblScope.Visible = ((bool)(resources.GetObject("lblScope.Visible")));
            // 
            // cmbScope
            // 
            this.cmbScope.AccessibleDescription = resources.GetString("cmbScope.AccessibleDescription");
            this.cmbScope.AccessibleName = resources.GetString("cmbScope.AccessibleName");
            this.cmbScope.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbScope.Anchor")));
            this.cmbScope.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbScope.BackgroundImage")));
            this.cmbScope.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbScope.Dock")));
            this.cmbScope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScope.Enabled = ((bool)(resources.GetObject("cmbScope.Enabled")));
            this.cmbScope.Font = ((System.Drawing.Font)(resources.GetObject("cmbScope.Font")));
            this.cmbScope.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbScope.ImeMode")));
            this.cmbScope.IntegralHeight = ((bool)(resources.GetObject("cmbScope.IntegralHeight")));
            this.cmbScope.ItemHeight = ((int)(resources.GetObject("cmbScope.ItemHeight")));
            this.cmbScope.Location = ((System.Drawing.Point)(resources.GetObject("cmbScope.Location")));
            this.cmbScope.MaxDropDownItems = ((int)(resources.GetObject("cmbScope.MaxDropDownItems")));
            this.cmbScope.MaxLength = ((int)(resources.GetObject("cmbScope.MaxLength")));
            this.cmbScope.Name = "cmbScope";
            this.cmbScope.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbScope.RightToLeft")));
            this.cmbScope.Size = ((System.Drawing.Size)(resources.GetObject("cmbScope.Size")));
            this.cmbScope.TabIndex = ((int)(resources.GetObject("cmbScope.TabIndex")));
            this.cmbScope.Text = resources.GetString("cmbScope.Text");
            this.cmbScope.Visible = ((bool)(resources.GetObject("cmbScope.Visible")));
            // 
            // chkEnable
            // 
            this.chkEnable.AccessibleDescription = resources.GetString("chkEnable.AccessibleDescription");
            this.chkEnable.AccessibleName = resources.GetString("chkEnable.AccessibleName");
            this.chkEnable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkEnable.Anchor")));
            this.chkEnable.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkEnable.Appearance")));
            this.chkEnable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkEnable.BackgroundImage")));
            this.chkEnable.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkEnable.CheckAlign")));
            this.chkEnable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkEnable.Dock")));
            this.chkEnable.Enabled = ((bool)(resources.GetObject("chkEnable.Enabled")));
            this.chkEnable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkEnable.FlatStyle")));
            this.chkEnable.Font = ((System.Drawing.Font)(resources.GetObject("chkEnable.Font")));
            this.chkEnable.Image = ((System.Drawing.Image)(resources.GetObject("chkEnable.Image")));
            this.chkEnable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkEnable.ImageAlign")));
            this.chkEnable.ImageIndex = ((int)(resources.GetObject("chkEnable.ImageIndex")));
            this.chkEnable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkEnable.ImeMode")));
            this.chkEnable.Location = ((System.Drawing.Point)(resources.GetObject("chkEnable.Location")));
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkEnable.RightToLeft")));
            this.chkEnable.Size = ((System.Drawing.Size)(resources.GetObject("chkEnable.Size")));
            this.chkEnable.TabIndex = ((int)(resources.GetObject("chkEnable.TabIndex")));
            this.chkEnable.Text = resources.GetString("chkEnable.Text");
            this.chkEnable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkEnable.TextAlign")));
            this.chkEnable.Visible = ((bool)(resources.GetObject("chkEnable.Visible")));
            // 
            // TagEdit
            // 
            this.AcceptButton = this.btOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.chkEnable);
            this.Controls.Add(this.cmbScope);
            this.Controls.Add(this.lblScope);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.gbArray);
            this.Controls.Add(this.cbDataType);
            this.Controls.Add(this.lbDataType);
            this.Controls.Add(this.lbTagName);
            this.Controls.Add(this.tbTagName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "TagEdit";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.TagEdit_Load);
            this.gbArray.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udDim2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udDim1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udDim0)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Rebuilds the data type list on every load, then copies name and dimensions from the
		/// entry; a zero dimension disables the ones after it.
		/// </summary>
		private void TagEdit_Load(object sender, System.EventArgs e)
			{
			cbDataType.Items.Clear();
			m_DriverStorage.PopulateControlWithDataTypes(cbDataType.Items, null, -1);

			tbTagName.Text = m_TagEntry.Name;
			udDim0.Value = m_TagEntry.ArrayData.Dim0;
			if(udDim0.Value == 0)
				{
				udDim1.Enabled = false;
				udDim2.Enabled = false;
				}

			udDim1.Value = m_TagEntry.ArrayData.Dim1;
			if(udDim1.Value == 0)
				{
				udDim2.Enabled = false;
				}

			udDim2.Value = m_TagEntry.ArrayData.Dim2;
			// Selecting the data type last lets its SelectedIndexChanged handler see the loaded
			// dimensions and apply the BOOL limits over them.
			IOIEntryList.SelectDataTypeInCombo(m_TagEntry.DataType, cbDataType);
			DriverStorage.AdjustComboBoxWidth(cbDataType);
			}

		/// <summary>
		/// Each check below shows a warning and returns without closing, so the user can correct
		/// the input; only the final branch closes with OK.
		/// </summary>
		private void btOK_Click(object sender, System.EventArgs e)
			{
			if(m_bViewOnly)
				{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
				Close();
				return;
				}
			if(tbTagName.Text.Length == 0)
				{
				MessageBox.Show(m_RM.GetString("CONTROLLER_TAG_NAME_LENGTH"),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbTagName.Text = m_TagEntry.Name;
				tbTagName.Focus();
				return;
				}

			// Checked case-insensitively and only at the start of the name; for example "prg:x" is
			// rejected, but "x:prg" is not rejected here.
			if(tbTagName.Text.ToUpper().IndexOf("PRG:") == 0 
				|| tbTagName.Text.ToUpper().IndexOf("PROGRAM:") == 0)
				{
				MessageBox.Show(m_RM.GetString("IOI_MSG_NO_PROG_TAG_NAME"),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbTagName.Focus();
				return;
				}

			// For an edited tag, asks for confirmation when a colon is added to or removed from
			// the name; answering No keeps the dialog open.
			if(m_TagIndex != -1)// If the tag is editted
				{
				// Check for ud to md or md to ud change
				int colonIndexNew = tbTagName.Text.IndexOf(':');    // in the input being entered
				int colonIndexOld = m_TagEntry.Name.IndexOf(':');
				string strMsgToDisplay = null;
				if ((colonIndexNew != -1) && (colonIndexOld == -1))
					strMsgToDisplay = m_RM.GetString("UD2MD_NAME_EXCHANGE");
				else if ((colonIndexNew == -1) && (colonIndexOld != -1))
					strMsgToDisplay = m_RM.GetString("MD2UD_NAME_EXCHANGE");
				if (strMsgToDisplay != null)  
				{
					if (MessageBox.Show(strMsgToDisplay,
						m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning) == DialogResult.No)
					{
						tbTagName.Focus();
						return;
					}
				}
			}

			if(!DriverStorage.IsValidName(tbTagName.Text, true))
			{
				MessageBox.Show(m_RM.GetString("CONTROLLER_TAG_NAME_FORMAT"),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbTagName.Focus();
				return;
			}

			// Any scope other than index 0 also needs IsValidEditName to pass.
			if(cmbScope.SelectedIndex != 0 && !DriverStorage.IsValidEditName(tbTagName.Text))
			{
				MessageBox.Show(m_RM.GetString("CONTROLLER_TAG_NAME_FORMAT"),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbTagName.Focus();
				return;
			}


			// Builds the storage key as the scope index in four hex digits, "!", and the
			// upper-case name; for example, scope 2 with "motor" gives "0002!MOTOR". A match at
			// m_TagIndex is the tag itself, not a duplicate.
			string scopedName = cmbScope.SelectedIndex.ToString("X4") + "!" + tbTagName.Text.ToUpper();
			int existing_tag_index = m_DriverStorage.GetTagIndex(scopedName);
			if(existing_tag_index != -1 && (existing_tag_index != m_TagIndex))
				{
				MessageBox.Show(m_RM.GetString("CONTROLLER_TAG_NAME_DUPLICATE"),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbTagName.Text = m_TagEntry.Name;
				tbTagName.Focus();
				return;
				}

			// Clears the higher dimensions before validation, so a value left in a disabled box
			// cannot reach IsValidArray.
			if(udDim0.Value == 0)
			{
				udDim1.Value = 0;
				udDim2.Value = 0;
			}

			if(udDim1.Value == 0)
			{
				udDim2.Value = 0;
			}

			// Any non-zero result from IsValidArray is treated as invalid.
			if((int)m_TagEntry.ArrayData.IsValidArray((uint)udDim0.Value, (uint)udDim1.Value, (uint)udDim2.Value) != 0)
				{
				MessageBox.Show(m_RM.GetString("IOI_MSG_STRUCTURE_DIMENSION"),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				udDim0.Focus();
				return;
				}

			if(cbDataType.Text == "BOOL")
			{
				// BOOL allows one dimension that is a multiple of 32; 64 passes, 40 fails because
				// 40 % 32 is 8, and 0 passes.
				if(udDim1.Value != 0 || udDim2.Value != 0 || udDim0.Value%32 != 0)
				{
					MessageBox.Show(m_RM.GetString("BOOL_TAG_DIMENSION"),
						m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					udDim0.Focus();
					return;
				}
			}

			string orgName = m_TagEntry.Name; 
			uint orgDim0 = m_TagEntry.ArrayData.Dim0; 
			uint orgDim1 = m_TagEntry.ArrayData.Dim1; 
			uint orgDim2 = m_TagEntry.ArrayData.Dim2;
			uint orgScope = m_TagEntry.ScopeIndex;
			bool orgEnable = !m_TagEntry.IsDisabled;
			ushort orgDataType = m_TagEntry.DataType;
			// With no data type selected, the dialog returns silently and shows no message.
			ListBoxItem itemSelected = (ListBoxItem) cbDataType.SelectedItem;
			if(itemSelected == null)
				{return;}

			if(m_TagIndex != -1) // If the tag is editted
			{
				// Nothing differs from the stored values, so the dialog closes as Cancel.
				if(orgName == tbTagName.Text 
					&& orgScope == cmbScope.SelectedIndex
					&& orgEnable == chkEnable.Checked
					&& orgDim0 == udDim0.Value
					&& orgDim1 == udDim1.Value
					&& orgDim2 == udDim2.Value
					&& orgDataType == itemSelected.Index)
				{
					DialogResult = System.Windows.Forms.DialogResult.Cancel;
					Close();
					return;
				}
				else if(orgDim0 == udDim0.Value
						&& orgScope == cmbScope.SelectedIndex
						&& orgEnable == chkEnable.Checked
						&& orgDim1 == udDim1.Value
						&& orgDim2 == udDim2.Value
						&& orgDataType == itemSelected.Index
						&& m_Changed != IOI_CHANGED_VALUE.CHANGED)
					{
					if(m_bSupportRename)
						{
						m_Changed = IOI_CHANGED_VALUE.RENAMED;
						}
					else
						{
						if (MessageBox.Show(m_RM.GetString("IOI_MSG_WARN_ALT_TAG")
							+ m_RM.GetString("IOI_MSG_EDIT_TAG")
							+ tbTagName.Text
							+ m_RM.GetString("IOI_MSG_WARN_CONTINUE"),
							m_RM.GetString("IOI_TITLE_EDIT_TAG"),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning) == DialogResult.No)
							{return;}
						m_Changed = IOI_CHANGED_VALUE.CHANGED;
						}
					}
				else
					{
					// Any other difference needs confirmation; answering No keeps the dialog open
					// with nothing written.
					if (MessageBox.Show(m_RM.GetString("IOI_MSG_WARN_ALT_TAG")
						+ m_RM.GetString("IOI_MSG_EDIT_TAG")
						+ tbTagName.Text
						+ m_RM.GetString("IOI_MSG_WARN_CONTINUE"),
						m_RM.GetString("IOI_TITLE_EDIT_TAG"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning) == DialogResult.No)
						{return;}
					m_Changed = IOI_CHANGED_VALUE.CHANGED;
					}
			}

			// From here the entry is updated; for a new tag m_Changed keeps its starting value.
			m_TagEntry.ArrayData.AssignDimensions((uint)udDim0.Value, (uint)udDim1.Value, (uint)udDim2.Value);
			m_TagEntry.DataType = (ushort)itemSelected.Index;
			m_TagEntry.Name = tbTagName.Text;
			m_TagEntry.IsDisabled = !chkEnable.Checked;
			// Reports an in-use change only when tracking is on and the edited tag is in use.
			m_bInUseChanged = !m_bStopTrackInUse && m_TagEntry.IsInUse;
			
			// Sums the leaf counts of enabled tags in storage; a new tag is not in storage yet, so
			// its own count is added separately below.
			uint tag_leaf_count = 0;
			for(int tagIndex = 0; tagIndex < m_DriverStorage.TagCount; ++tagIndex)
				{
				TagEntry tmpTag = m_DriverStorage.GetTag(tagIndex);
				if(tmpTag.IsDisabled)
					{continue;}
				tag_leaf_count += m_DriverStorage.GetTagLeafCount(tagIndex);
				}
			if(m_TagIndex == -1)
				{
				if(!m_TagEntry.IsDisabled)
					{
					tag_leaf_count += m_DriverStorage.GetTagLeafCount(m_TagEntry);
					}
				}
			

			// Overflow only warns and the dialog still closes with OK; the message gets the limit
			// and the excess, for example limit 1000 and total 1040 give 40.
			if(tag_leaf_count > m_MaxTagCount)
				{
				MessageBox.Show(string.Format(m_RM.GetString("TAG_SIZE_OVERFLOW"), m_MaxTagCount, tag_leaf_count - m_MaxTagCount),
					m_RM.GetString("CONTROLLER_TAG_ERROR_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

			m_TagEntry.ScopeIndex = (ushort)cmbScope.SelectedIndex;
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
			}

        #region Event procedures

        /// <summary>
        /// Lets through control keys, ASCII letters, digits, '_' and ':' when typed; any other
        /// typed character is discarded.
        /// </summary>
        private void tbTagName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !IsAsciiLetter(e.KeyChar)
            && !IsAsciiDigit(e.KeyChar)
            && e.KeyChar != '_' && e.KeyChar != ':')
                e.Handled = true;
        }
        
		/// <summary>
		/// BOOL steps the first dimension by 32 and zeroes and disables the other two; other types
		/// step by 1 and re-enable the boxes by the zero rule, unless the dialog is view-only.
		/// </summary>
		private void cbDataType_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			if(cbDataType.Text == "BOOL")
				{
				udDim0.Increment = 32;
				udDim1.Value = 0;
				udDim1.Enabled = false;
				udDim2.Value = 0;
				udDim2.Enabled = false;
				}
			else
				{
				udDim0.Increment = 1;
				udDim1.Enabled = (udDim0.Value > 0 && !m_bViewOnly);
				udDim2.Enabled = (udDim1.Enabled && udDim1.Value > 0);
			}
			}

		private bool IsAsciiLetter(char c)
			{
			return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
			}

		private bool IsAsciiDigit(char c)
			{
			return (c >= '0' && c <= '9');
			}

		/// <summary>
		/// A zero second dimension forces the third to zero and disables it.
		/// </summary>
		private void udDim1_ValueChanged(object sender, System.EventArgs e)
			{
			if(udDim1.Value == 0)
				{
				udDim2.Text = "0";
				udDim2.Value = 0;
				udDim2.Enabled = false;
				}
			else
				{
				udDim2.Enabled = !m_bViewOnly;
				}
			}

		/// <summary>
		/// Applies the same rule as udDim1_ValueChanged as the user types; empty text returns early
		/// so a box being retyped is not treated as zero.
		/// </summary>
		private void udDim1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			if(udDim1.Text == "")
				{return;}
			if(udDim1.Value == 0)
				{
				udDim2.Text = "0";
				udDim2.Value = 0;
				udDim2.Enabled = false;
				}
			else
				{
				udDim2.Enabled = !m_bViewOnly;
				}
			}

		/// <summary>
		/// Skipped for BOOL, where cbDataType_SelectedIndexChanged already keeps the higher
		/// dimensions at zero and disabled.
		/// </summary>
		private void udDim0_ValueChanged(object sender, System.EventArgs e)
			{
			if(cbDataType.Text != "BOOL")
				{
				if(udDim0.Value == 0)
					{
					udDim1.Text = "0";
					udDim1.Value = 0;
					udDim2.Text = "0";
					udDim2.Value = 0;
					udDim1.Enabled = false;
					udDim2.Enabled = false;
					}
				else
					{
					udDim1.Enabled = !m_bViewOnly;
					udDim2.Enabled = (udDim1.Value > 0 && !m_bViewOnly);
					}
				}
			}

		/// <summary>
		/// Typing counterpart of udDim0_ValueChanged; empty text is left until udDim0_Leave fills
		/// it in.
		/// </summary>
		private void udDim0_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			if(udDim0.Text == "")
				{return;}
			if(cbDataType.Text != "BOOL")
				{
				if(udDim0.Value == 0)
					{
					udDim1.Text = "0";
					udDim1.Value = 0;
					udDim1.Enabled = false;
					udDim2.Text = "0";
					udDim2.Value = 0;
					udDim2.Enabled = false;
					}
				else
					{
					udDim1.Enabled = !m_bViewOnly;
					udDim2.Enabled = (udDim1.Value > 0 && !m_bViewOnly);
					}
				}
			}

		/// <summary>
		/// An emptied box becomes 0 on leaving, so the dimension checks in btOK_Click compare a
		/// real value.
		/// </summary>
		private void udDim0_Leave(object sender, System.EventArgs e)
			{
			if (udDim0.Text == "")
				{
				udDim0.Text = "0";
				udDim0.Value = 0;
				}
			}

		/// <summary>
		/// Same as udDim0_Leave, for the second dimension.
		/// </summary>
		private void udDim1_Leave(object sender, System.EventArgs e)
			{
			if (udDim1.Text == "")
				{
				udDim1.Text = "0";
				udDim1.Value = 0;
				}
			}
		#endregion
		}
	}
