/*
 * Implements a device-address editor for the ROC_ETIP driver, with two layouts chosen by the PLC
 * series decoded from the "dev,model" entry. For series below 4, a keypad, a device-type combo and
 * file, slot and sub-element combos build an address string such as "N7:3". DoDataExchange parses
 * that string back into raw bytes and refills the combos from it, using the Hashtables m_Tbl and
 * m_Tbl2 to map device codes to type and sub-element names. For series 4 and above, a tag tree
 * loaded from a DriverStorage database, a tag-name box and array-index and bit controls take their
 * place, and DoDataExchangeNative builds the address from them. Group must be set first: it picks
 * the layout and fills the tables, lists or tree that the exchange methods, keypad and event
 * handlers read later. The tree and the tag-name box keep each other in step through two flags
 * that stop their change events from feeding back into one another.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Text;

namespace BradeVel.Drivers.ROC_ETIP {
	/// <summary>
	/// User control for editing device parameters.
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DriverControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Standard-dialog controls: the device-type combo, the sub-element and delimiter controls,
		/// and a keypad whose buttons edit EditAddress through AddAddressString.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboDeviceType;
		private System.Windows.Forms.ComboBox ComboSubElementNum;
		private System.Windows.Forms.Label lbElementDelimiter;
		private System.Windows.Forms.Label lbSubElementDelimiter;
		private System.Windows.Forms.Button BtnF;
		private System.Windows.Forms.Button BtnE;
		private System.Windows.Forms.Button BtnD;
		private System.Windows.Forms.Button BtnC;
		private System.Windows.Forms.Button BtnB;
		private System.Windows.Forms.Button BtnA;
		private System.Windows.Forms.Button BtnBack;
		private System.Windows.Forms.Button BtnSep;
		private System.Windows.Forms.Button Btn0;
		private System.Windows.Forms.Button Btn3;
		private System.Windows.Forms.Button Btn2;
		private System.Windows.Forms.Button Btn1;
		private System.Windows.Forms.Button Btn6;
		private System.Windows.Forms.Button Btn5;
		private System.Windows.Forms.Button Btn4;
		private System.Windows.Forms.Button Btn9;
		private System.Windows.Forms.Button Btn8;
		private System.Windows.Forms.Button Btn7;
		private System.Windows.Forms.Button BtnClr;
		private System.Windows.Forms.Button BtnEnt;
		private System.Windows.Forms.TextBox EditAddress;

		/// <summary>
		/// Maps a device code (bytes 2–3 of a parsed address) to the device-type text shown in
		/// ComboDeviceType. ControlInitialize fills it, and DoDataExchange treats an empty table as
		/// "not initialised" and fails.
		/// </summary>
		private Hashtable m_Tbl;
		private System.Windows.Forms.ComboBox ComboFileNum;
		private System.Windows.Forms.ComboBox ComboSlotNum;
		private System.Windows.Forms.Label lbSlotDelimiter;
		/// <summary>
		/// Parallel to m_Tbl under the same device-code keys. It holds the sub-element mnemonic
		/// (such as "EN" or "PRE") that each code implies, or "" when the code names no
		/// sub-element.
		/// </summary>
		private Hashtable m_Tbl2;

		//
		// Native Dialog Member
		//
		private System.Windows.Forms.Label lbDim0;
		private Hashtable m_TblIOIEntryIndex;
		private System.Windows.Forms.ComboBox cbNativeBit;
		private System.Windows.Forms.NumericUpDown udDim0;			//  Dim0 (with NumUpDown)
		private System.Windows.Forms.NumericUpDown udDim1;			//  Dim1 (with NumUpDown)
		private System.Windows.Forms.NumericUpDown udDim2;			//  Dim2 (with NumUpDown)
		private System.Windows.Forms.TextBox tbTagName;				//  Tag Name. Textbox.
		private System.Windows.Forms.TreeView tvEntryList;			//  Tag List (with Treeview)
		private System.Windows.Forms.ToolTip ttTagInformation;		//  ToolTip
		private System.Windows.Forms.ComboBox comboBox1;			//  "No Use"
		private System.Windows.Forms.NumericUpDown numericUpDown1;	//  "No Use"

	//  For native dialog only
		private ROC_ETIP.DriverStorage m_DriverStorage;
		/// <summary>
		/// Holds udDim0..udDim2. It is shown and hidden as one unit in ShowNativeDialogControls.
		/// </summary>
		private System.Windows.Forms.GroupBox grpArray;				//  GroupBox for arrays
		/// <summary>
		/// Looks up localized message and tooltip strings under the base name "&lt;this
		/// namespace&gt;.String". The native-dialog error box and the tree tooltips read from it.
		/// </summary>
		private System.Resources.ResourceManager m_RM ;

		/// <summary>
		/// Keeps the low seven bits of the model word. Both FILEidx and usPLCSeries apply this mask
		/// before deciding anything from the model.
		/// </summary>
		private const ushort	ROC_ETIP_COMPATIBLE_BIT_MASK		= 0x007F;		//  To remove no compatible bit.
		//
		// -----------------------------
		// Function
		// -----------------------------
		//

		private bool m_bUpdateText = true;
		/// <summary>
		/// Feedback guards for the native dialog. m_bUpdateSelection is false while
		/// UpdateTagNameBox writes tbTagName, so TextChanged skips searching the tree.
		/// m_bUpdateText is false while TextChanged moves the tree selection, so AfterSelect does
		/// not rewrite the text being typed.
		/// </summary>
		private bool m_bUpdateSelection = true;
		
		/// <summary>
		/// Creates the controls and the three lookup tables, which start empty. No list, table or
		/// tree holds data until the Group setter runs.
		/// </summary>
		public DeviceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//
			// Acquire the manager resource
			//
			string strResourceBase =  System.String.Format("{0}.String", this.GetType().Namespace);
		    // The resource manager reads from the executing assembly. The string resources must
		    // therefore ship in this driver's own assembly.
		    m_RM = new System.Resources.ResourceManager( strResourceBase, System.Reflection.Assembly.GetExecutingAssembly() );

			m_Tbl  = new Hashtable(  );
			m_Tbl2 = new Hashtable(  );

			m_TblIOIEntryIndex = new Hashtable(  );
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BradeVel.Drivers.ROC_ETIP.DeviceControl));
			this.ComboDeviceType = new System.Windows.Forms.ComboBox();
			this.ComboSubElementNum = new System.Windows.Forms.ComboBox();
			this.lbElementDelimiter = new System.Windows.Forms.Label();
			this.lbSubElementDelimiter = new System.Windows.Forms.Label();
			this.BtnF = new System.Windows.Forms.Button();
			this.BtnE = new System.Windows.Forms.Button();
			this.BtnD = new System.Windows.Forms.Button();
			this.BtnC = new System.Windows.Forms.Button();
			this.BtnB = new System.Windows.Forms.Button();
			this.BtnA = new System.Windows.Forms.Button();
			this.BtnBack = new System.Windows.Forms.Button();
			this.BtnSep = new System.Windows.Forms.Button();
			this.Btn0 = new System.Windows.Forms.Button();
			this.Btn3 = new System.Windows.Forms.Button();
			this.Btn2 = new System.Windows.Forms.Button();
			this.Btn1 = new System.Windows.Forms.Button();
			this.Btn6 = new System.Windows.Forms.Button();
			this.Btn5 = new System.Windows.Forms.Button();
			this.Btn4 = new System.Windows.Forms.Button();
			this.Btn9 = new System.Windows.Forms.Button();
			this.Btn8 = new System.Windows.Forms.Button();
			this.Btn7 = new System.Windows.Forms.Button();
			this.BtnClr = new System.Windows.Forms.Button();
			this.BtnEnt = new System.Windows.Forms.Button();
			this.EditAddress = new System.Windows.Forms.TextBox();
			this.ComboFileNum = new System.Windows.Forms.ComboBox();
			this.ComboSlotNum = new System.Windows.Forms.ComboBox();
			this.lbSlotDelimiter = new System.Windows.Forms.Label();
			this.lbDim0 = new System.Windows.Forms.Label();
			this.tbTagName = new System.Windows.Forms.TextBox();
			this.cbNativeBit = new System.Windows.Forms.ComboBox();
			this.udDim0 = new System.Windows.Forms.NumericUpDown();
			this.udDim1 = new System.Windows.Forms.NumericUpDown();
			this.udDim2 = new System.Windows.Forms.NumericUpDown();
			this.tvEntryList = new System.Windows.Forms.TreeView();
			this.ttTagInformation = new System.Windows.Forms.ToolTip(this.components);
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.grpArray = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.udDim0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udDim1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udDim2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.grpArray.SuspendLayout();
			this.SuspendLayout();
			// 
			// ComboDeviceType
			// 
			this.ComboDeviceType.AccessibleDescription = resources.GetString("ComboDeviceType.AccessibleDescription");
			this.ComboDeviceType.AccessibleName = resources.GetString("ComboDeviceType.AccessibleName");
			this.ComboDeviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboDeviceType.Anchor")));
			this.ComboDeviceType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboDeviceType.BackgroundImage")));
			this.ComboDeviceType.DisplayMember = "BOOL";
			this.ComboDeviceType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboDeviceType.Dock")));
			this.ComboDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboDeviceType.Enabled = ((bool)(resources.GetObject("ComboDeviceType.Enabled")));
			this.ComboDeviceType.Font = ((System.Drawing.Font)(resources.GetObject("ComboDeviceType.Font")));
			this.ComboDeviceType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboDeviceType.ImeMode")));
			this.ComboDeviceType.IntegralHeight = ((bool)(resources.GetObject("ComboDeviceType.IntegralHeight")));
			this.ComboDeviceType.ItemHeight = ((int)(resources.GetObject("ComboDeviceType.ItemHeight")));
			this.ComboDeviceType.Location = ((System.Drawing.Point)(resources.GetObject("ComboDeviceType.Location")));
			this.ComboDeviceType.MaxDropDownItems = ((int)(resources.GetObject("ComboDeviceType.MaxDropDownItems")));
			this.ComboDeviceType.MaxLength = ((int)(resources.GetObject("ComboDeviceType.MaxLength")));
			this.ComboDeviceType.Name = "ComboDeviceType";
			this.ComboDeviceType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboDeviceType.RightToLeft")));
			this.ComboDeviceType.Size = ((System.Drawing.Size)(resources.GetObject("ComboDeviceType.Size")));
			this.ComboDeviceType.TabIndex = ((int)(resources.GetObject("ComboDeviceType.TabIndex")));
			this.ComboDeviceType.Text = resources.GetString("ComboDeviceType.Text");
			this.ttTagInformation.SetToolTip(this.ComboDeviceType, resources.GetString("ComboDeviceType.ToolTip"));
			this.ComboDeviceType.Visible = ((bool)(resources.GetObject("ComboDeviceType.Visible")));
			this.ComboDeviceType.SelectedIndexChanged += new System.EventHandler(this.ComboDeviceType_SelectedIndexChanged);
			// 
			// ComboSubElementNum
			// 
			this.ComboSubElementNum.AccessibleDescription = resources.GetString("ComboSubElementNum.AccessibleDescription");
			this.ComboSubElementNum.AccessibleName = resources.GetString("ComboSubElementNum.AccessibleName");
			this.ComboSubElementNum.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboSubElementNum.Anchor")));
			this.ComboSubElementNum.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboSubElementNum.BackgroundImage")));
			this.ComboSubElementNum.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboSubElementNum.Dock")));
			this.ComboSubElementNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboSubElementNum.Enabled = ((bool)(resources.GetObject("ComboSubElementNum.Enabled")));
			this.ComboSubElementNum.Font = ((System.Drawing.Font)(resources.GetObject("ComboSubElementNum.Font")));
			this.ComboSubElementNum.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboSubElementNum.ImeMode")));
			this.ComboSubElementNum.IntegralHeight = ((bool)(resources.GetObject("ComboSubElementNum.IntegralHeight")));
			this.ComboSubElementNum.ItemHeight = ((int)(resources.GetObject("ComboSubElementNum.ItemHeight")));
			this.ComboSubElementNum.Location = ((System.Drawing.Point)(resources.GetObject("ComboSubElementNum.Location")));
			this.ComboSubElementNum.MaxDropDownItems = ((int)(resources.GetObject("ComboSubElementNum.MaxDropDownItems")));
			this.ComboSubElementNum.MaxLength = ((int)(resources.GetObject("ComboSubElementNum.MaxLength")));
			this.ComboSubElementNum.Name = "ComboSubElementNum";
			this.ComboSubElementNum.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboSubElementNum.RightToLeft")));
			this.ComboSubElementNum.Size = ((System.Drawing.Size)(resources.GetObject("ComboSubElementNum.Size")));
			this.ComboSubElementNum.TabIndex = ((int)(resources.GetObject("ComboSubElementNum.TabIndex")));
			this.ComboSubElementNum.Text = resources.GetString("ComboSubElementNum.Text");
			this.ttTagInformation.SetToolTip(this.ComboSubElementNum, resources.GetString("ComboSubElementNum.ToolTip"));
			this.ComboSubElementNum.Visible = ((bool)(resources.GetObject("ComboSubElementNum.Visible")));
			// 
			// lbElementDelimiter
			// 
			this.lbElementDelimiter.AccessibleDescription = resources.GetString("lbElementDelimiter.AccessibleDescription");
			this.lbElementDelimiter.AccessibleName = resources.GetString("lbElementDelimiter.AccessibleName");
			this.lbElementDelimiter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbElementDelimiter.Anchor")));
			this.lbElementDelimiter.AutoSize = ((bool)(resources.GetObject("lbElementDelimiter.AutoSize")));
			this.lbElementDelimiter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbElementDelimiter.Dock")));
			this.lbElementDelimiter.Enabled = ((bool)(resources.GetObject("lbElementDelimiter.Enabled")));
			this.lbElementDelimiter.Font = ((System.Drawing.Font)(resources.GetObject("lbElementDelimiter.Font")));
			this.lbElementDelimiter.Image = ((System.Drawing.Image)(resources.GetObject("lbElementDelimiter.Image")));
			this.lbElementDelimiter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbElementDelimiter.ImageAlign")));
			this.lbElementDelimiter.ImageIndex = ((int)(resources.GetObject("lbElementDelimiter.ImageIndex")));
			this.lbElementDelimiter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbElementDelimiter.ImeMode")));
			this.lbElementDelimiter.Location = ((System.Drawing.Point)(resources.GetObject("lbElementDelimiter.Location")));
			this.lbElementDelimiter.Name = "lbElementDelimiter";
			this.lbElementDelimiter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbElementDelimiter.RightToLeft")));
			this.lbElementDelimiter.Size = ((System.Drawing.Size)(resources.GetObject("lbElementDelimiter.Size")));
			this.lbElementDelimiter.TabIndex = ((int)(resources.GetObject("lbElementDelimiter.TabIndex")));
			this.lbElementDelimiter.Text = resources.GetString("lbElementDelimiter.Text");
			this.lbElementDelimiter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbElementDelimiter.TextAlign")));
			this.ttTagInformation.SetToolTip(this.lbElementDelimiter, resources.GetString("lbElementDelimiter.ToolTip"));
			this.lbElementDelimiter.Visible = ((bool)(resources.GetObject("lbElementDelimiter.Visible")));
			// 
			// lbSubElementDelimiter
			// 
			this.lbSubElementDelimiter.AccessibleDescription = resources.GetString("lbSubElementDelimiter.AccessibleDescription");
			this.lbSubElementDelimiter.AccessibleName = resources.GetString("lbSubElementDelimiter.AccessibleName");
			this.lbSubElementDelimiter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSubElementDelimiter.Anchor")));
			this.lbSubElementDelimiter.AutoSize = ((bool)(resources.GetObject("lbSubElementDelimiter.AutoSize")));
			this.lbSubElementDelimiter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSubElementDelimiter.Dock")));
			this.lbSubElementDelimiter.Enabled = ((bool)(resources.GetObject("lbSubElementDelimiter.Enabled")));
			this.lbSubElementDelimiter.Font = ((System.Drawing.Font)(resources.GetObject("lbSubElementDelimiter.Font")));
			this.lbSubElementDelimiter.Image = ((System.Drawing.Image)(resources.GetObject("lbSubElementDelimiter.Image")));
			this.lbSubElementDelimiter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSubElementDelimiter.ImageAlign")));
			this.lbSubElementDelimiter.ImageIndex = ((int)(resources.GetObject("lbSubElementDelimiter.ImageIndex")));
			this.lbSubElementDelimiter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSubElementDelimiter.ImeMode")));
			this.lbSubElementDelimiter.Location = ((System.Drawing.Point)(resources.GetObject("lbSubElementDelimiter.Location")));
			this.lbSubElementDelimiter.Name = "lbSubElementDelimiter";
			this.lbSubElementDelimiter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSubElementDelimiter.RightToLeft")));
			this.lbSubElementDelimiter.Size = ((System.Drawing.Size)(resources.GetObject("lbSubElementDelimiter.Size")));
			this.lbSubElementDelimiter.TabIndex = ((int)(resources.GetObject("lbSubElementDelimiter.TabIndex")));
			this.lbSubElementDelimiter.Text = resources.GetString("lbSubElementDelimiter.Text");
			this.lbSubElementDelimiter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSubElementDelimiter.TextAlign")));
			this.ttTagInformation.SetToolTip(this.lbSubElementDelimiter, resources.GetString("lbSubElementDelimiter.ToolTip"));
			this.lbSubElementDelimiter.Visible = ((bool)(resources.GetObject("lbSubElementDelimiter.Visible")));
			// 
			// BtnF
			// 
			this.BtnF.AccessibleDescription = resources.GetString("BtnF.AccessibleDescription");
			this.BtnF.AccessibleName = resources.GetString("BtnF.AccessibleName");
			this.BtnF.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnF.Anchor")));
			this.BtnF.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnF.BackgroundImage")));
			this.BtnF.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnF.Dock")));
			this.BtnF.Enabled = ((bool)(resources.GetObject("BtnF.Enabled")));
			this.BtnF.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnF.FlatStyle")));
			this.BtnF.Font = ((System.Drawing.Font)(resources.GetObject("BtnF.Font")));
			this.BtnF.Image = ((System.Drawing.Image)(resources.GetObject("BtnF.Image")));
			this.BtnF.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnF.ImageAlign")));
			this.BtnF.ImageIndex = ((int)(resources.GetObject("BtnF.ImageIndex")));
			this.BtnF.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnF.ImeMode")));
			this.BtnF.Location = ((System.Drawing.Point)(resources.GetObject("BtnF.Location")));
			this.BtnF.Name = "BtnF";
			this.BtnF.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnF.RightToLeft")));
			this.BtnF.Size = ((System.Drawing.Size)(resources.GetObject("BtnF.Size")));
			this.BtnF.TabIndex = ((int)(resources.GetObject("BtnF.TabIndex")));
			this.BtnF.Text = resources.GetString("BtnF.Text");
			this.BtnF.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnF.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnF, resources.GetString("BtnF.ToolTip"));
			this.BtnF.Visible = ((bool)(resources.GetObject("BtnF.Visible")));
			this.BtnF.Click += new System.EventHandler(this.BtnF_Click);
			// 
			// BtnE
			// 
			this.BtnE.AccessibleDescription = resources.GetString("BtnE.AccessibleDescription");
			this.BtnE.AccessibleName = resources.GetString("BtnE.AccessibleName");
			this.BtnE.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnE.Anchor")));
			this.BtnE.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnE.BackgroundImage")));
			this.BtnE.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnE.Dock")));
			this.BtnE.Enabled = ((bool)(resources.GetObject("BtnE.Enabled")));
			this.BtnE.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnE.FlatStyle")));
			this.BtnE.Font = ((System.Drawing.Font)(resources.GetObject("BtnE.Font")));
			this.BtnE.Image = ((System.Drawing.Image)(resources.GetObject("BtnE.Image")));
			this.BtnE.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnE.ImageAlign")));
			this.BtnE.ImageIndex = ((int)(resources.GetObject("BtnE.ImageIndex")));
			this.BtnE.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnE.ImeMode")));
			this.BtnE.Location = ((System.Drawing.Point)(resources.GetObject("BtnE.Location")));
			this.BtnE.Name = "BtnE";
			this.BtnE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnE.RightToLeft")));
			this.BtnE.Size = ((System.Drawing.Size)(resources.GetObject("BtnE.Size")));
			this.BtnE.TabIndex = ((int)(resources.GetObject("BtnE.TabIndex")));
			this.BtnE.Text = resources.GetString("BtnE.Text");
			this.BtnE.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnE.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnE, resources.GetString("BtnE.ToolTip"));
			this.BtnE.Visible = ((bool)(resources.GetObject("BtnE.Visible")));
			this.BtnE.Click += new System.EventHandler(this.BtnE_Click);
			// 
			// BtnD
			// 
			this.BtnD.AccessibleDescription = resources.GetString("BtnD.AccessibleDescription");
			this.BtnD.AccessibleName = resources.GetString("BtnD.AccessibleName");
			this.BtnD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnD.Anchor")));
			this.BtnD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnD.BackgroundImage")));
			this.BtnD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnD.Dock")));
			this.BtnD.Enabled = ((bool)(resources.GetObject("BtnD.Enabled")));
			this.BtnD.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnD.FlatStyle")));
			this.BtnD.Font = ((System.Drawing.Font)(resources.GetObject("BtnD.Font")));
			this.BtnD.Image = ((System.Drawing.Image)(resources.GetObject("BtnD.Image")));
			this.BtnD.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnD.ImageAlign")));
			this.BtnD.ImageIndex = ((int)(resources.GetObject("BtnD.ImageIndex")));
			this.BtnD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnD.ImeMode")));
			this.BtnD.Location = ((System.Drawing.Point)(resources.GetObject("BtnD.Location")));
			this.BtnD.Name = "BtnD";
			this.BtnD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnD.RightToLeft")));
			this.BtnD.Size = ((System.Drawing.Size)(resources.GetObject("BtnD.Size")));
			this.BtnD.TabIndex = ((int)(resources.GetObject("BtnD.TabIndex")));
			this.BtnD.Text = resources.GetString("BtnD.Text");
			this.BtnD.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnD.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnD, resources.GetString("BtnD.ToolTip"));
			this.BtnD.Visible = ((bool)(resources.GetObject("BtnD.Visible")));
			this.BtnD.Click += new System.EventHandler(this.BtnD_Click);
			// 
			// BtnC
			// 
			this.BtnC.AccessibleDescription = resources.GetString("BtnC.AccessibleDescription");
			this.BtnC.AccessibleName = resources.GetString("BtnC.AccessibleName");
			this.BtnC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnC.Anchor")));
			this.BtnC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnC.BackgroundImage")));
			this.BtnC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnC.Dock")));
			this.BtnC.Enabled = ((bool)(resources.GetObject("BtnC.Enabled")));
			this.BtnC.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnC.FlatStyle")));
			this.BtnC.Font = ((System.Drawing.Font)(resources.GetObject("BtnC.Font")));
			this.BtnC.Image = ((System.Drawing.Image)(resources.GetObject("BtnC.Image")));
			this.BtnC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnC.ImageAlign")));
			this.BtnC.ImageIndex = ((int)(resources.GetObject("BtnC.ImageIndex")));
			this.BtnC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnC.ImeMode")));
			this.BtnC.Location = ((System.Drawing.Point)(resources.GetObject("BtnC.Location")));
			this.BtnC.Name = "BtnC";
			this.BtnC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnC.RightToLeft")));
			this.BtnC.Size = ((System.Drawing.Size)(resources.GetObject("BtnC.Size")));
			this.BtnC.TabIndex = ((int)(resources.GetObject("BtnC.TabIndex")));
			this.BtnC.Text = resources.GetString("BtnC.Text");
			this.BtnC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnC.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnC, resources.GetString("BtnC.ToolTip"));
			this.BtnC.Visible = ((bool)(resources.GetObject("BtnC.Visible")));
			this.BtnC.Click += new System.EventHandler(this.BtnC_Click);
			// 
			// BtnB
			// 
			this.BtnB.AccessibleDescription = resources.GetString("BtnB.AccessibleDescription");
			this.BtnB.AccessibleName = resources.GetString("BtnB.AccessibleName");
			this.BtnB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnB.Anchor")));
			this.BtnB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnB.BackgroundImage")));
			this.BtnB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnB.Dock")));
			this.BtnB.Enabled = ((bool)(resources.GetObject("BtnB.Enabled")));
			this.BtnB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnB.FlatStyle")));
			this.BtnB.Font = ((System.Drawing.Font)(resources.GetObject("BtnB.Font")));
			this.BtnB.Image = ((System.Drawing.Image)(resources.GetObject("BtnB.Image")));
			this.BtnB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnB.ImageAlign")));
			this.BtnB.ImageIndex = ((int)(resources.GetObject("BtnB.ImageIndex")));
			this.BtnB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnB.ImeMode")));
			this.BtnB.Location = ((System.Drawing.Point)(resources.GetObject("BtnB.Location")));
			this.BtnB.Name = "BtnB";
			this.BtnB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnB.RightToLeft")));
			this.BtnB.Size = ((System.Drawing.Size)(resources.GetObject("BtnB.Size")));
			this.BtnB.TabIndex = ((int)(resources.GetObject("BtnB.TabIndex")));
			this.BtnB.Text = resources.GetString("BtnB.Text");
			this.BtnB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnB.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnB, resources.GetString("BtnB.ToolTip"));
			this.BtnB.Visible = ((bool)(resources.GetObject("BtnB.Visible")));
			this.BtnB.Click += new System.EventHandler(this.BtnB_Click);
			// 
			// BtnA
			// 
			this.BtnA.AccessibleDescription = resources.GetString("BtnA.AccessibleDescription");
			this.BtnA.AccessibleName = resources.GetString("BtnA.AccessibleName");
			this.BtnA.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnA.Anchor")));
			this.BtnA.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnA.BackgroundImage")));
			this.BtnA.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnA.Dock")));
			this.BtnA.Enabled = ((bool)(resources.GetObject("BtnA.Enabled")));
			this.BtnA.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnA.FlatStyle")));
			this.BtnA.Font = ((System.Drawing.Font)(resources.GetObject("BtnA.Font")));
			this.BtnA.Image = ((System.Drawing.Image)(resources.GetObject("BtnA.Image")));
			this.BtnA.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnA.ImageAlign")));
			this.BtnA.ImageIndex = ((int)(resources.GetObject("BtnA.ImageIndex")));
			this.BtnA.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnA.ImeMode")));
			this.BtnA.Location = ((System.Drawing.Point)(resources.GetObject("BtnA.Location")));
			this.BtnA.Name = "BtnA";
			this.BtnA.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnA.RightToLeft")));
			this.BtnA.Size = ((System.Drawing.Size)(resources.GetObject("BtnA.Size")));
			this.BtnA.TabIndex = ((int)(resources.GetObject("BtnA.TabIndex")));
			this.BtnA.Text = resources.GetString("BtnA.Text");
			this.BtnA.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnA.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnA, resources.GetString("BtnA.ToolTip"));
			this.BtnA.Visible = ((bool)(resources.GetObject("BtnA.Visible")));
			this.BtnA.Click += new System.EventHandler(this.BtnA_Click);
			// 
			// BtnBack
			// 
			this.BtnBack.AccessibleDescription = resources.GetString("BtnBack.AccessibleDescription");
			this.BtnBack.AccessibleName = resources.GetString("BtnBack.AccessibleName");
			this.BtnBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnBack.Anchor")));
			this.BtnBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnBack.BackgroundImage")));
			this.BtnBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnBack.Dock")));
			this.BtnBack.Enabled = ((bool)(resources.GetObject("BtnBack.Enabled")));
			this.BtnBack.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnBack.FlatStyle")));
			this.BtnBack.Font = ((System.Drawing.Font)(resources.GetObject("BtnBack.Font")));
			this.BtnBack.Image = ((System.Drawing.Image)(resources.GetObject("BtnBack.Image")));
			this.BtnBack.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnBack.ImageAlign")));
			this.BtnBack.ImageIndex = ((int)(resources.GetObject("BtnBack.ImageIndex")));
			this.BtnBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnBack.ImeMode")));
			this.BtnBack.Location = ((System.Drawing.Point)(resources.GetObject("BtnBack.Location")));
			this.BtnBack.Name = "BtnBack";
			this.BtnBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnBack.RightToLeft")));
			this.BtnBack.Size = ((System.Drawing.Size)(resources.GetObject("BtnBack.Size")));
			this.BtnBack.TabIndex = ((int)(resources.GetObject("BtnBack.TabIndex")));
			this.BtnBack.Text = resources.GetString("BtnBack.Text");
			this.BtnBack.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnBack.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnBack, resources.GetString("BtnBack.ToolTip"));
			this.BtnBack.Visible = ((bool)(resources.GetObject("BtnBack.Visible")));
			this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
			// 
			// BtnSep
			// 
			this.BtnSep.AccessibleDescription = resources.GetString("BtnSep.AccessibleDescription");
			this.BtnSep.AccessibleName = resources.GetString("BtnSep.AccessibleName");
			this.BtnSep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnSep.Anchor")));
			this.BtnSep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnSep.BackgroundImage")));
			this.BtnSep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnSep.Dock")));
			this.BtnSep.Enabled = ((bool)(resources.GetObject("BtnSep.Enabled")));
			this.BtnSep.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnSep.FlatStyle")));
			this.BtnSep.Font = ((System.Drawing.Font)(resources.GetObject("BtnSep.Font")));
			this.BtnSep.Image = ((System.Drawing.Image)(resources.GetObject("BtnSep.Image")));
			this.BtnSep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSep.ImageAlign")));
			this.BtnSep.ImageIndex = ((int)(resources.GetObject("BtnSep.ImageIndex")));
			this.BtnSep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnSep.ImeMode")));
			this.BtnSep.Location = ((System.Drawing.Point)(resources.GetObject("BtnSep.Location")));
			this.BtnSep.Name = "BtnSep";
			this.BtnSep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnSep.RightToLeft")));
			this.BtnSep.Size = ((System.Drawing.Size)(resources.GetObject("BtnSep.Size")));
			this.BtnSep.TabIndex = ((int)(resources.GetObject("BtnSep.TabIndex")));
			this.BtnSep.Text = resources.GetString("BtnSep.Text");
			this.BtnSep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSep.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnSep, resources.GetString("BtnSep.ToolTip"));
			this.BtnSep.Visible = ((bool)(resources.GetObject("BtnSep.Visible")));
			this.BtnSep.Click += new System.EventHandler(this.BtnSep_Click);
			// 
			// Btn0
			// 
			this.Btn0.AccessibleDescription = resources.GetString("Btn0.AccessibleDescription");
			this.Btn0.AccessibleName = resources.GetString("Btn0.AccessibleName");
			this.Btn0.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn0.Anchor")));
			this.Btn0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn0.BackgroundImage")));
			this.Btn0.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn0.Dock")));
			this.Btn0.Enabled = ((bool)(resources.GetObject("Btn0.Enabled")));
			this.Btn0.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn0.FlatStyle")));
			this.Btn0.Font = ((System.Drawing.Font)(resources.GetObject("Btn0.Font")));
			this.Btn0.Image = ((System.Drawing.Image)(resources.GetObject("Btn0.Image")));
			this.Btn0.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn0.ImageAlign")));
			this.Btn0.ImageIndex = ((int)(resources.GetObject("Btn0.ImageIndex")));
			this.Btn0.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn0.ImeMode")));
			this.Btn0.Location = ((System.Drawing.Point)(resources.GetObject("Btn0.Location")));
			this.Btn0.Name = "Btn0";
			this.Btn0.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn0.RightToLeft")));
			this.Btn0.Size = ((System.Drawing.Size)(resources.GetObject("Btn0.Size")));
			this.Btn0.TabIndex = ((int)(resources.GetObject("Btn0.TabIndex")));
			this.Btn0.Text = resources.GetString("Btn0.Text");
			this.Btn0.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn0.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn0, resources.GetString("Btn0.ToolTip"));
			this.Btn0.Visible = ((bool)(resources.GetObject("Btn0.Visible")));
			this.Btn0.Click += new System.EventHandler(this.Btn0_Click);
			// 
			// Btn3
			// 
			this.Btn3.AccessibleDescription = resources.GetString("Btn3.AccessibleDescription");
			this.Btn3.AccessibleName = resources.GetString("Btn3.AccessibleName");
			this.Btn3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn3.Anchor")));
			this.Btn3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn3.BackgroundImage")));
			this.Btn3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn3.Dock")));
			this.Btn3.Enabled = ((bool)(resources.GetObject("Btn3.Enabled")));
			this.Btn3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn3.FlatStyle")));
			this.Btn3.Font = ((System.Drawing.Font)(resources.GetObject("Btn3.Font")));
			this.Btn3.Image = ((System.Drawing.Image)(resources.GetObject("Btn3.Image")));
			this.Btn3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn3.ImageAlign")));
			this.Btn3.ImageIndex = ((int)(resources.GetObject("Btn3.ImageIndex")));
			this.Btn3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn3.ImeMode")));
			this.Btn3.Location = ((System.Drawing.Point)(resources.GetObject("Btn3.Location")));
			this.Btn3.Name = "Btn3";
			this.Btn3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn3.RightToLeft")));
			this.Btn3.Size = ((System.Drawing.Size)(resources.GetObject("Btn3.Size")));
			this.Btn3.TabIndex = ((int)(resources.GetObject("Btn3.TabIndex")));
			this.Btn3.Text = resources.GetString("Btn3.Text");
			this.Btn3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn3.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn3, resources.GetString("Btn3.ToolTip"));
			this.Btn3.Visible = ((bool)(resources.GetObject("Btn3.Visible")));
			this.Btn3.Click += new System.EventHandler(this.Btn3_Click);
			// 
			// Btn2
			// 
			this.Btn2.AccessibleDescription = resources.GetString("Btn2.AccessibleDescription");
			this.Btn2.AccessibleName = resources.GetString("Btn2.AccessibleName");
			this.Btn2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn2.Anchor")));
			this.Btn2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn2.BackgroundImage")));
			this.Btn2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn2.Dock")));
			this.Btn2.Enabled = ((bool)(resources.GetObject("Btn2.Enabled")));
			this.Btn2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn2.FlatStyle")));
			this.Btn2.Font = ((System.Drawing.Font)(resources.GetObject("Btn2.Font")));
			this.Btn2.Image = ((System.Drawing.Image)(resources.GetObject("Btn2.Image")));
			this.Btn2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn2.ImageAlign")));
			this.Btn2.ImageIndex = ((int)(resources.GetObject("Btn2.ImageIndex")));
			this.Btn2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn2.ImeMode")));
			this.Btn2.Location = ((System.Drawing.Point)(resources.GetObject("Btn2.Location")));
			this.Btn2.Name = "Btn2";
			this.Btn2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn2.RightToLeft")));
			this.Btn2.Size = ((System.Drawing.Size)(resources.GetObject("Btn2.Size")));
			this.Btn2.TabIndex = ((int)(resources.GetObject("Btn2.TabIndex")));
			this.Btn2.Text = resources.GetString("Btn2.Text");
			this.Btn2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn2.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn2, resources.GetString("Btn2.ToolTip"));
			this.Btn2.Visible = ((bool)(resources.GetObject("Btn2.Visible")));
			this.Btn2.Click += new System.EventHandler(this.Btn2_Click);
			// 
			// Btn1
			// 
			this.Btn1.AccessibleDescription = resources.GetString("Btn1.AccessibleDescription");
			this.Btn1.AccessibleName = resources.GetString("Btn1.AccessibleName");
			this.Btn1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn1.Anchor")));
			this.Btn1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn1.BackgroundImage")));
			this.Btn1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn1.Dock")));
			this.Btn1.Enabled = ((bool)(resources.GetObject("Btn1.Enabled")));
			this.Btn1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn1.FlatStyle")));
			this.Btn1.Font = ((System.Drawing.Font)(resources.GetObject("Btn1.Font")));
			this.Btn1.Image = ((System.Drawing.Image)(resources.GetObject("Btn1.Image")));
			this.Btn1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn1.ImageAlign")));
			this.Btn1.ImageIndex = ((int)(resources.GetObject("Btn1.ImageIndex")));
			this.Btn1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn1.ImeMode")));
			this.Btn1.Location = ((System.Drawing.Point)(resources.GetObject("Btn1.Location")));
			this.Btn1.Name = "Btn1";
			this.Btn1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn1.RightToLeft")));
			this.Btn1.Size = ((System.Drawing.Size)(resources.GetObject("Btn1.Size")));
			this.Btn1.TabIndex = ((int)(resources.GetObject("Btn1.TabIndex")));
			this.Btn1.Text = resources.GetString("Btn1.Text");
			this.Btn1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn1.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn1, resources.GetString("Btn1.ToolTip"));
			this.Btn1.Visible = ((bool)(resources.GetObject("Btn1.Visible")));
			this.Btn1.Click += new System.EventHandler(this.Btn1_Click);
			// 
			// Btn6
			// 
			this.Btn6.AccessibleDescription = resources.GetString("Btn6.AccessibleDescription");
			this.Btn6.AccessibleName = resources.GetString("Btn6.AccessibleName");
			this.Btn6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn6.Anchor")));
			this.Btn6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn6.BackgroundImage")));
			this.Btn6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn6.Dock")));
			this.Btn6.Enabled = ((bool)(resources.GetObject("Btn6.Enabled")));
			this.Btn6.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn6.FlatStyle")));
			this.Btn6.Font = ((System.Drawing.Font)(resources.GetObject("Btn6.Font")));
			this.Btn6.Image = ((System.Drawing.Image)(resources.GetObject("Btn6.Image")));
			this.Btn6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn6.ImageAlign")));
			this.Btn6.ImageIndex = ((int)(resources.GetObject("Btn6.ImageIndex")));
			this.Btn6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn6.ImeMode")));
			this.Btn6.Location = ((System.Drawing.Point)(resources.GetObject("Btn6.Location")));
			this.Btn6.Name = "Btn6";
			this.Btn6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn6.RightToLeft")));
			this.Btn6.Size = ((System.Drawing.Size)(resources.GetObject("Btn6.Size")));
			this.Btn6.TabIndex = ((int)(resources.GetObject("Btn6.TabIndex")));
			this.Btn6.Text = resources.GetString("Btn6.Text");
			this.Btn6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn6.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn6, resources.GetString("Btn6.ToolTip"));
			this.Btn6.Visible = ((bool)(resources.GetObject("Btn6.Visible")));
			this.Btn6.Click += new System.EventHandler(this.Btn6_Click);
			// 
			// Btn5
			// 
			this.Btn5.AccessibleDescription = resources.GetString("Btn5.AccessibleDescription");
			this.Btn5.AccessibleName = resources.GetString("Btn5.AccessibleName");
			this.Btn5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn5.Anchor")));
			this.Btn5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn5.BackgroundImage")));
			this.Btn5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn5.Dock")));
			this.Btn5.Enabled = ((bool)(resources.GetObject("Btn5.Enabled")));
			this.Btn5.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn5.FlatStyle")));
			this.Btn5.Font = ((System.Drawing.Font)(resources.GetObject("Btn5.Font")));
			this.Btn5.Image = ((System.Drawing.Image)(resources.GetObject("Btn5.Image")));
			this.Btn5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn5.ImageAlign")));
			this.Btn5.ImageIndex = ((int)(resources.GetObject("Btn5.ImageIndex")));
			this.Btn5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn5.ImeMode")));
			this.Btn5.Location = ((System.Drawing.Point)(resources.GetObject("Btn5.Location")));
			this.Btn5.Name = "Btn5";
			this.Btn5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn5.RightToLeft")));
			this.Btn5.Size = ((System.Drawing.Size)(resources.GetObject("Btn5.Size")));
			this.Btn5.TabIndex = ((int)(resources.GetObject("Btn5.TabIndex")));
			this.Btn5.Text = resources.GetString("Btn5.Text");
			this.Btn5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn5.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn5, resources.GetString("Btn5.ToolTip"));
			this.Btn5.Visible = ((bool)(resources.GetObject("Btn5.Visible")));
			this.Btn5.Click += new System.EventHandler(this.Btn5_Click);
			// 
			// Btn4
			// 
			this.Btn4.AccessibleDescription = resources.GetString("Btn4.AccessibleDescription");
			this.Btn4.AccessibleName = resources.GetString("Btn4.AccessibleName");
			this.Btn4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn4.Anchor")));
			this.Btn4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn4.BackgroundImage")));
			this.Btn4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn4.Dock")));
			this.Btn4.Enabled = ((bool)(resources.GetObject("Btn4.Enabled")));
			this.Btn4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn4.FlatStyle")));
			this.Btn4.Font = ((System.Drawing.Font)(resources.GetObject("Btn4.Font")));
			this.Btn4.Image = ((System.Drawing.Image)(resources.GetObject("Btn4.Image")));
			this.Btn4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn4.ImageAlign")));
			this.Btn4.ImageIndex = ((int)(resources.GetObject("Btn4.ImageIndex")));
			this.Btn4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn4.ImeMode")));
			this.Btn4.Location = ((System.Drawing.Point)(resources.GetObject("Btn4.Location")));
			this.Btn4.Name = "Btn4";
			this.Btn4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn4.RightToLeft")));
			this.Btn4.Size = ((System.Drawing.Size)(resources.GetObject("Btn4.Size")));
			this.Btn4.TabIndex = ((int)(resources.GetObject("Btn4.TabIndex")));
			this.Btn4.Text = resources.GetString("Btn4.Text");
			this.Btn4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn4.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn4, resources.GetString("Btn4.ToolTip"));
			this.Btn4.Visible = ((bool)(resources.GetObject("Btn4.Visible")));
			this.Btn4.Click += new System.EventHandler(this.Btn4_Click);
			// 
			// Btn9
			// 
			this.Btn9.AccessibleDescription = resources.GetString("Btn9.AccessibleDescription");
			this.Btn9.AccessibleName = resources.GetString("Btn9.AccessibleName");
			this.Btn9.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn9.Anchor")));
			this.Btn9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn9.BackgroundImage")));
			this.Btn9.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn9.Dock")));
			this.Btn9.Enabled = ((bool)(resources.GetObject("Btn9.Enabled")));
			this.Btn9.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn9.FlatStyle")));
			this.Btn9.Font = ((System.Drawing.Font)(resources.GetObject("Btn9.Font")));
			this.Btn9.Image = ((System.Drawing.Image)(resources.GetObject("Btn9.Image")));
			this.Btn9.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn9.ImageAlign")));
			this.Btn9.ImageIndex = ((int)(resources.GetObject("Btn9.ImageIndex")));
			this.Btn9.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn9.ImeMode")));
			this.Btn9.Location = ((System.Drawing.Point)(resources.GetObject("Btn9.Location")));
			this.Btn9.Name = "Btn9";
			this.Btn9.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn9.RightToLeft")));
			this.Btn9.Size = ((System.Drawing.Size)(resources.GetObject("Btn9.Size")));
			this.Btn9.TabIndex = ((int)(resources.GetObject("Btn9.TabIndex")));
			this.Btn9.Text = resources.GetString("Btn9.Text");
			this.Btn9.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn9.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn9, resources.GetString("Btn9.ToolTip"));
			this.Btn9.Visible = ((bool)(resources.GetObject("Btn9.Visible")));
			this.Btn9.Click += new System.EventHandler(this.Btn9_Click);
			// 
			// Btn8
			// 
			this.Btn8.AccessibleDescription = resources.GetString("Btn8.AccessibleDescription");
			this.Btn8.AccessibleName = resources.GetString("Btn8.AccessibleName");
			this.Btn8.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn8.Anchor")));
			this.Btn8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn8.BackgroundImage")));
			this.Btn8.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn8.Dock")));
			this.Btn8.Enabled = ((bool)(resources.GetObject("Btn8.Enabled")));
			this.Btn8.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn8.FlatStyle")));
			this.Btn8.Font = ((System.Drawing.Font)(resources.GetObject("Btn8.Font")));
			this.Btn8.Image = ((System.Drawing.Image)(resources.GetObject("Btn8.Image")));
			this.Btn8.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn8.ImageAlign")));
			this.Btn8.ImageIndex = ((int)(resources.GetObject("Btn8.ImageIndex")));
			this.Btn8.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn8.ImeMode")));
			this.Btn8.Location = ((System.Drawing.Point)(resources.GetObject("Btn8.Location")));
			this.Btn8.Name = "Btn8";
			this.Btn8.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn8.RightToLeft")));
			this.Btn8.Size = ((System.Drawing.Size)(resources.GetObject("Btn8.Size")));
			this.Btn8.TabIndex = ((int)(resources.GetObject("Btn8.TabIndex")));
			this.Btn8.Text = resources.GetString("Btn8.Text");
			this.Btn8.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn8.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn8, resources.GetString("Btn8.ToolTip"));
			this.Btn8.Visible = ((bool)(resources.GetObject("Btn8.Visible")));
			this.Btn8.Click += new System.EventHandler(this.Btn8_Click);
			// 
			// Btn7
			// 
			this.Btn7.AccessibleDescription = resources.GetString("Btn7.AccessibleDescription");
			this.Btn7.AccessibleName = resources.GetString("Btn7.AccessibleName");
			this.Btn7.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn7.Anchor")));
			this.Btn7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn7.BackgroundImage")));
			this.Btn7.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn7.Dock")));
			this.Btn7.Enabled = ((bool)(resources.GetObject("Btn7.Enabled")));
			this.Btn7.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn7.FlatStyle")));
			this.Btn7.Font = ((System.Drawing.Font)(resources.GetObject("Btn7.Font")));
			this.Btn7.Image = ((System.Drawing.Image)(resources.GetObject("Btn7.Image")));
			this.Btn7.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn7.ImageAlign")));
			this.Btn7.ImageIndex = ((int)(resources.GetObject("Btn7.ImageIndex")));
			this.Btn7.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn7.ImeMode")));
			this.Btn7.Location = ((System.Drawing.Point)(resources.GetObject("Btn7.Location")));
			this.Btn7.Name = "Btn7";
			this.Btn7.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn7.RightToLeft")));
			this.Btn7.Size = ((System.Drawing.Size)(resources.GetObject("Btn7.Size")));
			this.Btn7.TabIndex = ((int)(resources.GetObject("Btn7.TabIndex")));
			this.Btn7.Text = resources.GetString("Btn7.Text");
			this.Btn7.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn7.TextAlign")));
			this.ttTagInformation.SetToolTip(this.Btn7, resources.GetString("Btn7.ToolTip"));
			this.Btn7.Visible = ((bool)(resources.GetObject("Btn7.Visible")));
			this.Btn7.Click += new System.EventHandler(this.Btn7_Click);
			// 
			// BtnClr
			// 
			this.BtnClr.AccessibleDescription = resources.GetString("BtnClr.AccessibleDescription");
			this.BtnClr.AccessibleName = resources.GetString("BtnClr.AccessibleName");
			this.BtnClr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnClr.Anchor")));
			this.BtnClr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnClr.BackgroundImage")));
			this.BtnClr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnClr.Dock")));
			this.BtnClr.Enabled = ((bool)(resources.GetObject("BtnClr.Enabled")));
			this.BtnClr.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnClr.FlatStyle")));
			this.BtnClr.Font = ((System.Drawing.Font)(resources.GetObject("BtnClr.Font")));
			this.BtnClr.Image = ((System.Drawing.Image)(resources.GetObject("BtnClr.Image")));
			this.BtnClr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnClr.ImageAlign")));
			this.BtnClr.ImageIndex = ((int)(resources.GetObject("BtnClr.ImageIndex")));
			this.BtnClr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnClr.ImeMode")));
			this.BtnClr.Location = ((System.Drawing.Point)(resources.GetObject("BtnClr.Location")));
			this.BtnClr.Name = "BtnClr";
			this.BtnClr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnClr.RightToLeft")));
			this.BtnClr.Size = ((System.Drawing.Size)(resources.GetObject("BtnClr.Size")));
			this.BtnClr.TabIndex = ((int)(resources.GetObject("BtnClr.TabIndex")));
			this.BtnClr.Text = resources.GetString("BtnClr.Text");
			this.BtnClr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnClr.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnClr, resources.GetString("BtnClr.ToolTip"));
			this.BtnClr.Visible = ((bool)(resources.GetObject("BtnClr.Visible")));
			this.BtnClr.Click += new System.EventHandler(this.BtnClr_Click);
			// 
			// BtnEnt
			// 
			this.BtnEnt.AccessibleDescription = resources.GetString("BtnEnt.AccessibleDescription");
			this.BtnEnt.AccessibleName = resources.GetString("BtnEnt.AccessibleName");
			this.BtnEnt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnEnt.Anchor")));
			this.BtnEnt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnEnt.BackgroundImage")));
			this.BtnEnt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnEnt.Dock")));
			this.BtnEnt.Enabled = ((bool)(resources.GetObject("BtnEnt.Enabled")));
			this.BtnEnt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnEnt.FlatStyle")));
			this.BtnEnt.Font = ((System.Drawing.Font)(resources.GetObject("BtnEnt.Font")));
			this.BtnEnt.Image = ((System.Drawing.Image)(resources.GetObject("BtnEnt.Image")));
			this.BtnEnt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnEnt.ImageAlign")));
			this.BtnEnt.ImageIndex = ((int)(resources.GetObject("BtnEnt.ImageIndex")));
			this.BtnEnt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnEnt.ImeMode")));
			this.BtnEnt.Location = ((System.Drawing.Point)(resources.GetObject("BtnEnt.Location")));
			this.BtnEnt.Name = "BtnEnt";
			this.BtnEnt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnEnt.RightToLeft")));
			this.BtnEnt.Size = ((System.Drawing.Size)(resources.GetObject("BtnEnt.Size")));
			this.BtnEnt.TabIndex = ((int)(resources.GetObject("BtnEnt.TabIndex")));
			this.BtnEnt.Text = resources.GetString("BtnEnt.Text");
			this.BtnEnt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnEnt.TextAlign")));
			this.ttTagInformation.SetToolTip(this.BtnEnt, resources.GetString("BtnEnt.ToolTip"));
			this.BtnEnt.Visible = ((bool)(resources.GetObject("BtnEnt.Visible")));
			this.BtnEnt.Click += new System.EventHandler(this.BtnEnt_Click);
			// 
			// EditAddress
			// 
			this.EditAddress.AccessibleDescription = resources.GetString("EditAddress.AccessibleDescription");
			this.EditAddress.AccessibleName = resources.GetString("EditAddress.AccessibleName");
			this.EditAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("EditAddress.Anchor")));
			this.EditAddress.AutoSize = ((bool)(resources.GetObject("EditAddress.AutoSize")));
			this.EditAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("EditAddress.BackgroundImage")));
			this.EditAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("EditAddress.Dock")));
			this.EditAddress.Enabled = ((bool)(resources.GetObject("EditAddress.Enabled")));
			this.EditAddress.Font = ((System.Drawing.Font)(resources.GetObject("EditAddress.Font")));
			this.EditAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("EditAddress.ImeMode")));
			this.EditAddress.Location = ((System.Drawing.Point)(resources.GetObject("EditAddress.Location")));
			this.EditAddress.MaxLength = ((int)(resources.GetObject("EditAddress.MaxLength")));
			this.EditAddress.Multiline = ((bool)(resources.GetObject("EditAddress.Multiline")));
			this.EditAddress.Name = "EditAddress";
			this.EditAddress.PasswordChar = ((char)(resources.GetObject("EditAddress.PasswordChar")));
			this.EditAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("EditAddress.RightToLeft")));
			this.EditAddress.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("EditAddress.ScrollBars")));
			this.EditAddress.Size = ((System.Drawing.Size)(resources.GetObject("EditAddress.Size")));
			this.EditAddress.TabIndex = ((int)(resources.GetObject("EditAddress.TabIndex")));
			this.EditAddress.Text = resources.GetString("EditAddress.Text");
			this.EditAddress.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("EditAddress.TextAlign")));
			this.ttTagInformation.SetToolTip(this.EditAddress, resources.GetString("EditAddress.ToolTip"));
			this.EditAddress.Visible = ((bool)(resources.GetObject("EditAddress.Visible")));
			this.EditAddress.WordWrap = ((bool)(resources.GetObject("EditAddress.WordWrap")));
			// 
			// ComboFileNum
			// 
			this.ComboFileNum.AccessibleDescription = resources.GetString("ComboFileNum.AccessibleDescription");
			this.ComboFileNum.AccessibleName = resources.GetString("ComboFileNum.AccessibleName");
			this.ComboFileNum.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboFileNum.Anchor")));
			this.ComboFileNum.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboFileNum.BackgroundImage")));
			this.ComboFileNum.DisplayMember = "BOOL";
			this.ComboFileNum.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboFileNum.Dock")));
			this.ComboFileNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboFileNum.Enabled = ((bool)(resources.GetObject("ComboFileNum.Enabled")));
			this.ComboFileNum.Font = ((System.Drawing.Font)(resources.GetObject("ComboFileNum.Font")));
			this.ComboFileNum.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboFileNum.ImeMode")));
			this.ComboFileNum.IntegralHeight = ((bool)(resources.GetObject("ComboFileNum.IntegralHeight")));
			this.ComboFileNum.ItemHeight = ((int)(resources.GetObject("ComboFileNum.ItemHeight")));
			this.ComboFileNum.Location = ((System.Drawing.Point)(resources.GetObject("ComboFileNum.Location")));
			this.ComboFileNum.MaxDropDownItems = ((int)(resources.GetObject("ComboFileNum.MaxDropDownItems")));
			this.ComboFileNum.MaxLength = ((int)(resources.GetObject("ComboFileNum.MaxLength")));
			this.ComboFileNum.Name = "ComboFileNum";
			this.ComboFileNum.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboFileNum.RightToLeft")));
			this.ComboFileNum.Size = ((System.Drawing.Size)(resources.GetObject("ComboFileNum.Size")));
			this.ComboFileNum.TabIndex = ((int)(resources.GetObject("ComboFileNum.TabIndex")));
			this.ComboFileNum.Text = resources.GetString("ComboFileNum.Text");
			this.ttTagInformation.SetToolTip(this.ComboFileNum, resources.GetString("ComboFileNum.ToolTip"));
			this.ComboFileNum.Visible = ((bool)(resources.GetObject("ComboFileNum.Visible")));
			// 
			// ComboSlotNum
			// 
			this.ComboSlotNum.AccessibleDescription = resources.GetString("ComboSlotNum.AccessibleDescription");
			this.ComboSlotNum.AccessibleName = resources.GetString("ComboSlotNum.AccessibleName");
			this.ComboSlotNum.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboSlotNum.Anchor")));
			this.ComboSlotNum.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboSlotNum.BackgroundImage")));
			this.ComboSlotNum.DisplayMember = "BOOL";
			this.ComboSlotNum.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboSlotNum.Dock")));
			this.ComboSlotNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboSlotNum.Enabled = ((bool)(resources.GetObject("ComboSlotNum.Enabled")));
			this.ComboSlotNum.Font = ((System.Drawing.Font)(resources.GetObject("ComboSlotNum.Font")));
			this.ComboSlotNum.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboSlotNum.ImeMode")));
			this.ComboSlotNum.IntegralHeight = ((bool)(resources.GetObject("ComboSlotNum.IntegralHeight")));
			this.ComboSlotNum.ItemHeight = ((int)(resources.GetObject("ComboSlotNum.ItemHeight")));
			this.ComboSlotNum.Location = ((System.Drawing.Point)(resources.GetObject("ComboSlotNum.Location")));
			this.ComboSlotNum.MaxDropDownItems = ((int)(resources.GetObject("ComboSlotNum.MaxDropDownItems")));
			this.ComboSlotNum.MaxLength = ((int)(resources.GetObject("ComboSlotNum.MaxLength")));
			this.ComboSlotNum.Name = "ComboSlotNum";
			this.ComboSlotNum.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboSlotNum.RightToLeft")));
			this.ComboSlotNum.Size = ((System.Drawing.Size)(resources.GetObject("ComboSlotNum.Size")));
			this.ComboSlotNum.TabIndex = ((int)(resources.GetObject("ComboSlotNum.TabIndex")));
			this.ComboSlotNum.Text = resources.GetString("ComboSlotNum.Text");
			this.ttTagInformation.SetToolTip(this.ComboSlotNum, resources.GetString("ComboSlotNum.ToolTip"));
			this.ComboSlotNum.Visible = ((bool)(resources.GetObject("ComboSlotNum.Visible")));
			// 
			// lbSlotDelimiter
			// 
			this.lbSlotDelimiter.AccessibleDescription = resources.GetString("lbSlotDelimiter.AccessibleDescription");
			this.lbSlotDelimiter.AccessibleName = resources.GetString("lbSlotDelimiter.AccessibleName");
			this.lbSlotDelimiter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSlotDelimiter.Anchor")));
			this.lbSlotDelimiter.AutoSize = ((bool)(resources.GetObject("lbSlotDelimiter.AutoSize")));
			this.lbSlotDelimiter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSlotDelimiter.Dock")));
			this.lbSlotDelimiter.Enabled = ((bool)(resources.GetObject("lbSlotDelimiter.Enabled")));
			this.lbSlotDelimiter.Font = ((System.Drawing.Font)(resources.GetObject("lbSlotDelimiter.Font")));
			this.lbSlotDelimiter.Image = ((System.Drawing.Image)(resources.GetObject("lbSlotDelimiter.Image")));
			this.lbSlotDelimiter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSlotDelimiter.ImageAlign")));
			this.lbSlotDelimiter.ImageIndex = ((int)(resources.GetObject("lbSlotDelimiter.ImageIndex")));
			this.lbSlotDelimiter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSlotDelimiter.ImeMode")));
			this.lbSlotDelimiter.Location = ((System.Drawing.Point)(resources.GetObject("lbSlotDelimiter.Location")));
			this.lbSlotDelimiter.Name = "lbSlotDelimiter";
			this.lbSlotDelimiter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSlotDelimiter.RightToLeft")));
			this.lbSlotDelimiter.Size = ((System.Drawing.Size)(resources.GetObject("lbSlotDelimiter.Size")));
			this.lbSlotDelimiter.TabIndex = ((int)(resources.GetObject("lbSlotDelimiter.TabIndex")));
			this.lbSlotDelimiter.Text = resources.GetString("lbSlotDelimiter.Text");
			this.lbSlotDelimiter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSlotDelimiter.TextAlign")));
			this.ttTagInformation.SetToolTip(this.lbSlotDelimiter, resources.GetString("lbSlotDelimiter.ToolTip"));
			this.lbSlotDelimiter.Visible = ((bool)(resources.GetObject("lbSlotDelimiter.Visible")));
			// 
			// lbDim0
			// 
			this.lbDim0.AccessibleDescription = resources.GetString("lbDim0.AccessibleDescription");
			this.lbDim0.AccessibleName = resources.GetString("lbDim0.AccessibleName");
			this.lbDim0.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbDim0.Anchor")));
			this.lbDim0.AutoSize = ((bool)(resources.GetObject("lbDim0.AutoSize")));
			this.lbDim0.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbDim0.Dock")));
			this.lbDim0.Enabled = ((bool)(resources.GetObject("lbDim0.Enabled")));
			this.lbDim0.Font = ((System.Drawing.Font)(resources.GetObject("lbDim0.Font")));
			this.lbDim0.Image = ((System.Drawing.Image)(resources.GetObject("lbDim0.Image")));
			this.lbDim0.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDim0.ImageAlign")));
			this.lbDim0.ImageIndex = ((int)(resources.GetObject("lbDim0.ImageIndex")));
			this.lbDim0.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbDim0.ImeMode")));
			this.lbDim0.Location = ((System.Drawing.Point)(resources.GetObject("lbDim0.Location")));
			this.lbDim0.Name = "lbDim0";
			this.lbDim0.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbDim0.RightToLeft")));
			this.lbDim0.Size = ((System.Drawing.Size)(resources.GetObject("lbDim0.Size")));
			this.lbDim0.TabIndex = ((int)(resources.GetObject("lbDim0.TabIndex")));
			this.lbDim0.Text = resources.GetString("lbDim0.Text");
			this.lbDim0.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDim0.TextAlign")));
			this.ttTagInformation.SetToolTip(this.lbDim0, resources.GetString("lbDim0.ToolTip"));
			this.lbDim0.Visible = ((bool)(resources.GetObject("lbDim0.Visible")));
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
			this.ttTagInformation.SetToolTip(this.tbTagName, resources.GetString("tbTagName.ToolTip"));
			this.tbTagName.Visible = ((bool)(resources.GetObject("tbTagName.Visible")));
			this.tbTagName.WordWrap = ((bool)(resources.GetObject("tbTagName.WordWrap")));
			this.tbTagName.TextChanged += new System.EventHandler(this.tbTagName_TextChanged);
			// 
			// cbNativeBit
			// 
			this.cbNativeBit.AccessibleDescription = resources.GetString("cbNativeBit.AccessibleDescription");
			this.cbNativeBit.AccessibleName = resources.GetString("cbNativeBit.AccessibleName");
			this.cbNativeBit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbNativeBit.Anchor")));
			this.cbNativeBit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbNativeBit.BackgroundImage")));
			this.cbNativeBit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbNativeBit.Dock")));
			this.cbNativeBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNativeBit.Enabled = ((bool)(resources.GetObject("cbNativeBit.Enabled")));
			this.cbNativeBit.Font = ((System.Drawing.Font)(resources.GetObject("cbNativeBit.Font")));
			this.cbNativeBit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbNativeBit.ImeMode")));
			this.cbNativeBit.IntegralHeight = ((bool)(resources.GetObject("cbNativeBit.IntegralHeight")));
			this.cbNativeBit.ItemHeight = ((int)(resources.GetObject("cbNativeBit.ItemHeight")));
			this.cbNativeBit.Location = ((System.Drawing.Point)(resources.GetObject("cbNativeBit.Location")));
			this.cbNativeBit.MaxDropDownItems = ((int)(resources.GetObject("cbNativeBit.MaxDropDownItems")));
			this.cbNativeBit.MaxLength = ((int)(resources.GetObject("cbNativeBit.MaxLength")));
			this.cbNativeBit.Name = "cbNativeBit";
			this.cbNativeBit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbNativeBit.RightToLeft")));
			this.cbNativeBit.Size = ((System.Drawing.Size)(resources.GetObject("cbNativeBit.Size")));
			this.cbNativeBit.TabIndex = ((int)(resources.GetObject("cbNativeBit.TabIndex")));
			this.cbNativeBit.Text = resources.GetString("cbNativeBit.Text");
			this.ttTagInformation.SetToolTip(this.cbNativeBit, resources.GetString("cbNativeBit.ToolTip"));
			this.cbNativeBit.Visible = ((bool)(resources.GetObject("cbNativeBit.Visible")));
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
			this.udDim0.Maximum = new System.Decimal(new int[] {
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
			this.ttTagInformation.SetToolTip(this.udDim0, resources.GetString("udDim0.ToolTip"));
			this.udDim0.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDim0.UpDownAlign")));
			this.udDim0.Visible = ((bool)(resources.GetObject("udDim0.Visible")));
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
			this.udDim1.Maximum = new System.Decimal(new int[] {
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
			this.ttTagInformation.SetToolTip(this.udDim1, resources.GetString("udDim1.ToolTip"));
			this.udDim1.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDim1.UpDownAlign")));
			this.udDim1.Visible = ((bool)(resources.GetObject("udDim1.Visible")));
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
			this.udDim2.Maximum = new System.Decimal(new int[] {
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
			this.ttTagInformation.SetToolTip(this.udDim2, resources.GetString("udDim2.ToolTip"));
			this.udDim2.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDim2.UpDownAlign")));
			this.udDim2.Visible = ((bool)(resources.GetObject("udDim2.Visible")));
			// 
			// tvEntryList
			// 
			this.tvEntryList.AccessibleDescription = resources.GetString("tvEntryList.AccessibleDescription");
			this.tvEntryList.AccessibleName = resources.GetString("tvEntryList.AccessibleName");
			this.tvEntryList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tvEntryList.Anchor")));
			this.tvEntryList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tvEntryList.BackgroundImage")));
			this.tvEntryList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tvEntryList.Dock")));
			this.tvEntryList.Enabled = ((bool)(resources.GetObject("tvEntryList.Enabled")));
			this.tvEntryList.Font = ((System.Drawing.Font)(resources.GetObject("tvEntryList.Font")));
			this.tvEntryList.HideSelection = false;
			this.tvEntryList.ImageIndex = ((int)(resources.GetObject("tvEntryList.ImageIndex")));
			this.tvEntryList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tvEntryList.ImeMode")));
			this.tvEntryList.Indent = ((int)(resources.GetObject("tvEntryList.Indent")));
			this.tvEntryList.ItemHeight = ((int)(resources.GetObject("tvEntryList.ItemHeight")));
			this.tvEntryList.Location = ((System.Drawing.Point)(resources.GetObject("tvEntryList.Location")));
			this.tvEntryList.Name = "tvEntryList";
			this.tvEntryList.PathSeparator = ".";
			this.tvEntryList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tvEntryList.RightToLeft")));
			this.tvEntryList.SelectedImageIndex = ((int)(resources.GetObject("tvEntryList.SelectedImageIndex")));
			this.tvEntryList.Size = ((System.Drawing.Size)(resources.GetObject("tvEntryList.Size")));
			this.tvEntryList.TabIndex = ((int)(resources.GetObject("tvEntryList.TabIndex")));
			this.tvEntryList.Text = resources.GetString("tvEntryList.Text");
			this.ttTagInformation.SetToolTip(this.tvEntryList, resources.GetString("tvEntryList.ToolTip"));
			this.tvEntryList.Visible = ((bool)(resources.GetObject("tvEntryList.Visible")));
			this.tvEntryList.DoubleClick += new System.EventHandler(this.tvEntryList_DoubleClick);
			this.tvEntryList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvEntryList_AfterSelect);
			this.tvEntryList.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvEntryList_BeforeExpand);
			this.tvEntryList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvEntryList_MouseMove);
			// 
			// comboBox1
			// 
			this.comboBox1.AccessibleDescription = resources.GetString("comboBox1.AccessibleDescription");
			this.comboBox1.AccessibleName = resources.GetString("comboBox1.AccessibleName");
			this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBox1.Anchor")));
			this.comboBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBox1.BackgroundImage")));
			this.comboBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBox1.Dock")));
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Enabled = ((bool)(resources.GetObject("comboBox1.Enabled")));
			this.comboBox1.Font = ((System.Drawing.Font)(resources.GetObject("comboBox1.Font")));
			this.comboBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBox1.ImeMode")));
			this.comboBox1.IntegralHeight = ((bool)(resources.GetObject("comboBox1.IntegralHeight")));
			this.comboBox1.ItemHeight = ((int)(resources.GetObject("comboBox1.ItemHeight")));
			this.comboBox1.Location = ((System.Drawing.Point)(resources.GetObject("comboBox1.Location")));
			this.comboBox1.MaxDropDownItems = ((int)(resources.GetObject("comboBox1.MaxDropDownItems")));
			this.comboBox1.MaxLength = ((int)(resources.GetObject("comboBox1.MaxLength")));
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBox1.RightToLeft")));
			this.comboBox1.Size = ((System.Drawing.Size)(resources.GetObject("comboBox1.Size")));
			this.comboBox1.TabIndex = ((int)(resources.GetObject("comboBox1.TabIndex")));
			this.comboBox1.Text = resources.GetString("comboBox1.Text");
			this.ttTagInformation.SetToolTip(this.comboBox1, resources.GetString("comboBox1.ToolTip"));
			this.comboBox1.Visible = ((bool)(resources.GetObject("comboBox1.Visible")));
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.AccessibleDescription = resources.GetString("numericUpDown1.AccessibleDescription");
			this.numericUpDown1.AccessibleName = resources.GetString("numericUpDown1.AccessibleName");
			this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDown1.Anchor")));
			this.numericUpDown1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDown1.Dock")));
			this.numericUpDown1.Enabled = ((bool)(resources.GetObject("numericUpDown1.Enabled")));
			this.numericUpDown1.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDown1.Font")));
			this.numericUpDown1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDown1.ImeMode")));
			this.numericUpDown1.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDown1.Location")));
			this.numericUpDown1.Maximum = new System.Decimal(new int[] {
																		   2147483647,
																		   0,
																		   0,
																		   0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDown1.RightToLeft")));
			this.numericUpDown1.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDown1.Size")));
			this.numericUpDown1.TabIndex = ((int)(resources.GetObject("numericUpDown1.TabIndex")));
			this.numericUpDown1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDown1.TextAlign")));
			this.numericUpDown1.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDown1.ThousandsSeparator")));
			this.ttTagInformation.SetToolTip(this.numericUpDown1, resources.GetString("numericUpDown1.ToolTip"));
			this.numericUpDown1.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDown1.UpDownAlign")));
			this.numericUpDown1.Visible = ((bool)(resources.GetObject("numericUpDown1.Visible")));
			// 
			// grpArray
			// 
			this.grpArray.AccessibleDescription = resources.GetString("grpArray.AccessibleDescription");
			this.grpArray.AccessibleName = resources.GetString("grpArray.AccessibleName");
			this.grpArray.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpArray.Anchor")));
			this.grpArray.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpArray.BackgroundImage")));
			this.grpArray.Controls.Add(this.udDim0);
			this.grpArray.Controls.Add(this.udDim1);
			this.grpArray.Controls.Add(this.udDim2);
			this.grpArray.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpArray.Dock")));
			this.grpArray.Enabled = ((bool)(resources.GetObject("grpArray.Enabled")));
			this.grpArray.Font = ((System.Drawing.Font)(resources.GetObject("grpArray.Font")));
			this.grpArray.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpArray.ImeMode")));
			this.grpArray.Location = ((System.Drawing.Point)(resources.GetObject("grpArray.Location")));
			this.grpArray.Name = "grpArray";
			this.grpArray.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpArray.RightToLeft")));
			this.grpArray.Size = ((System.Drawing.Size)(resources.GetObject("grpArray.Size")));
			this.grpArray.TabIndex = ((int)(resources.GetObject("grpArray.TabIndex")));
			this.grpArray.TabStop = false;
			this.grpArray.Text = resources.GetString("grpArray.Text");
			this.ttTagInformation.SetToolTip(this.grpArray, resources.GetString("grpArray.ToolTip"));
			this.grpArray.Visible = ((bool)(resources.GetObject("grpArray.Visible")));
			// 
			// DeviceControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.grpArray,
																		  this.lbSlotDelimiter,
																		  this.ComboSlotNum,
																		  this.ComboFileNum,
																		  this.EditAddress,
																		  this.BtnEnt,
																		  this.BtnSep,
																		  this.Btn0,
																		  this.Btn3,
																		  this.Btn2,
																		  this.Btn1,
																		  this.Btn6,
																		  this.Btn5,
																		  this.Btn4,
																		  this.Btn9,
																		  this.Btn8,
																		  this.Btn7,
																		  this.BtnClr,
																		  this.BtnF,
																		  this.BtnE,
																		  this.BtnD,
																		  this.BtnC,
																		  this.BtnB,
																		  this.BtnA,
																		  this.BtnBack,
																		  this.ComboSubElementNum,
																		  this.lbSubElementDelimiter,
																		  this.ComboDeviceType,
																		  this.lbElementDelimiter,
																		  this.tvEntryList,
																		  this.cbNativeBit,
																		  this.lbDim0,
																		  this.tbTagName,
																		  this.comboBox1,
																		  this.numericUpDown1});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ttTagInformation.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.DeviceControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.udDim0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udDim1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udDim2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.grpArray.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//
		// -----------------------------
		// Property
		// -----------------------------
		//
		public override string Group
		{
			get
			{
				return base.Group;
			}
			// Setting the group is what drives initialisation. The group text ("guidsystemdevice",
			// "guibitdevice" or "guiworddevice") decides which device types, sub-elements and
			// colours are offered.
			set
			{
				base.Group = value;

				// Series 0–3 use the keypad layout, filled from the current "dev,address". Series
				// 4 and above use the tag-tree layout built from the tag database.
				if(usPLCSeries < 4)
				{  
					ShowStandardDialogControls(true);
					ShowNativeDialogControls(false);

					ControlInitialize( (string)m_api[ "dev,address" ] );
				}
				else
					{
					ShowStandardDialogControls(false);
					ShowNativeDialogControls(true);

					ControlInitializeNative();
				}
			}
		}
		/// <summary>
		/// The raw model word from "dev,model", without masking. It is passed unchanged to every
		/// m_api address conversion.
		/// </summary>
		private ushort Model
		{
			get
			{ 
				return ( System.Convert.ToUInt16( m_api[ "dev,model"] ) );
			}
		}
		/// <summary>
		/// The model with only the low seven bits kept. It is passed to DriverStorage.Load as the
		/// index of the file entry to read.
		/// </summary>
		private ushort FILEidx
		{
			get
			{ 
				return ( (ushort)(System.Convert.ToUInt16( m_api[ "dev,model"] ) & ROC_ETIP_COMPATIBLE_BIT_MASK)) ;
			}
		}
		/// <summary>
		/// Decodes the series. Example: model 0x0083 masks to 3, so the series is 3. Model 0x0204
		/// masks to 4, which is at least 4, so the series becomes (0x0204 &gt;&gt; 8) + 4 = 6.
		/// </summary>
		private ushort  usPLCSeries
		{
			get
			{
				object	objTemp;
				ushort	usModel;

				objTemp		= m_api[ "dev,model"];

				usModel		= System.Convert.ToUInt16( objTemp ) ;
				// After masking, values 0–3 are returned as they are and select one of the
				// standard-dialog device sets in ControlInitialize.
				usModel		= (ushort)(usModel & ROC_ETIP_COMPATIBLE_BIT_MASK);		//  Remove compatible
				// Any masked value of 4 or more has its series taken from the high byte instead,
				// offset by 4 so that it never collides with 0–3.
				if(usModel >= 4)
				{
					usModel			= System.Convert.ToUInt16( objTemp ) ;
					usModel >>= 8;          //   Change to upper 8 bits.
					usModel += 4;
				}
				return usModel;
			}
		}
		//
		// -----------------------------
		// Method
		// -----------------------------
		//
		public override uint DoDataExchange( bool bSave )
		{
			// Native layouts hand the whole exchange to DoDataExchangeNative. Everything below
			// applies only to series 0–3.
			if(usPLCSeries >= 4)
				return DoDataExchangeNative( bSave );

			byte[]	pbyAddress = null;
			byte[]	pbyAddressString = null;
			string	rAddress;

			bool		bBitFlag = false;

			ushort	Dev;
			ushort	FILE;
			byte	FILEidx;
			ushort	ELEM;
			byte	SBEL;
			byte	SLOT;
			// An empty m_Tbl means ControlInitialize has not run for this group. The method
			// returns the failure value 0xFFFFFFFF.
			if( m_Tbl.Count == 0 ) return 0xFFFFFFFF;

			// Save path: assemble the text address from the combos and EditAddress, then
			// round-trip it through the driver to check and normalise it.
			if( bSave ) {
				if( this.Group == "guibitdevice" )	bBitFlag = true;

				if( bBitFlag == true )	{
					if( ( ComboDeviceType.Text == "I" || ComboDeviceType.Text == "O" ) && ( usPLCSeries == 0 || usPLCSeries == 3 ) )
						rAddress	= ComboDeviceType.Text + ComboFileNum.Text + ":" + ComboSlotNum.Text + "." + EditAddress.Text + "/" + ComboSubElementNum.Text;
					else
						rAddress	= ComboDeviceType.Text + ComboFileNum.Text + ":" + EditAddress.Text + "/" + ComboSubElementNum.Text;
				}
				else {
					// In word mode, timers, counters and control files add their sub-element after
					// a dot, for example T, file 4, element 0, "PRE" gives "T4:0.PRE".
					if( ComboDeviceType.Text == "T" || ComboDeviceType.Text == "C" || ComboDeviceType.Text == "R" )
						rAddress	= ComboDeviceType.Text + ComboFileNum.Text + ":" + EditAddress.Text + "." + ComboSubElementNum.Text;
					else {
						if( ( ComboDeviceType.Text == "I" || ComboDeviceType.Text == "O" ) && ( usPLCSeries == 0 || usPLCSeries == 3 ) )
							rAddress	= ComboDeviceType.Text + ComboFileNum.Text + ":" + ComboSlotNum.Text + "." + EditAddress.Text;
						else
							rAddress	= ComboDeviceType.Text + ComboFileNum.Text + ":" + EditAddress.Text;
					}
				}

				// The address is stored only if it parses to bytes and those bytes print back to
				// text. The printed form is what gets stored, so the saved string is the driver's
				// canonical spelling. Otherwise 0xFFFFFFFF is returned.
				if( m_api.StringToDeviceItem( Model, rAddress, ref pbyAddress, bBitFlag ) == 0 ) {
					if( m_api.DeviceItemToString( Model, pbyAddress, ref rAddress, bBitFlag ) == 0 ) {
						m_api[ "dev,address" ] = rAddress;
						return 0;
					}
				}
			}
			else {
				// Load path: decode the stored address into bytes and spread its parts over the
				// combos. The bit/word flag must match the group, because it changes how the
				// string is parsed.
				rAddress = (string)m_api[ "dev,address" ];

				if( this.Group == "guibitdevice" )	bBitFlag = true;

				if( m_api.StringToDeviceItem( Model, rAddress, ref pbyAddress, bBitFlag ) == 0 ) {
					// Fields are little-endian 16-bit pairs: bytes 2–3 give the device code, bytes
					// 4–5 the element and bytes 6–7 the file number.
					Dev		= (ushort)pbyAddress[ 2 ];
					Dev    |= (ushort)(pbyAddress[ 3 ] << 8);

					ELEM	= (ushort)pbyAddress[ 4 ];
					ELEM   |= (ushort)(pbyAddress[ 5 ] << 8);

					FILE	= (ushort)pbyAddress[ 6 ];
					FILE   |= (ushort)(pbyAddress[ 7 ] << 8);

					// The sub-element or bit number sits in the low five bits of byte 0, so it
					// ranges over 0–31.
					SBEL	= (byte)(pbyAddress[ 0 ] & 0x1F);

					// Both lookups use the device code. A code not registered for this group and
					// series yields null, which sends control to the default-address fallback
					// below.
					string	strDevice	= (string)m_Tbl[ (int)Dev ];
					string	strSubElement	= (string)m_Tbl2[ (int)Dev ];

					// SINT elements are shown at twice the stored element, with bits above 7 moved
					// into the next one. Example: element 5, bit 10 becomes element 11, bit 2.
					if( strDevice == "SINT" ) {
						ELEM	= (ushort)(ELEM * 2);
						if( SBEL > 7 ) {
							ELEM++;
							SBEL	= (byte)(SBEL-8);
						}
					}
					else if( strDevice == "ST" )	{
						// ST elements are divided by 64 for display. Example: a stored element of
						// 128 is shown as 2.
						ELEM	= (ushort)(ELEM / 64);
					}

					// The type combo is set by text. For DropDownList combos this selects the
					// matching item, which also raises SelectedIndexChanged and rebuilds the
					// dependent lists before they are refilled here.
					if( strDevice != null && strDevice != "" ) {
						ComboDeviceType.Text	= strDevice;

						// Bit mode rebuilds the sub-element list for the decoded type and selects
						// the stored bit or mnemonic. The list length bounds which SBEL values can
						// be selected.
						if( bBitFlag == true ) {
							ComboSubElementNum.Enabled		= true;
							ComboSubElementNum.Items.Clear();

							if( strDevice == "T" ) {
								ComboSubElementNum.Items.Add( "EN" );
								ComboSubElementNum.Items.Add( "TT" );
								ComboSubElementNum.Items.Add( "DN" );
								ComboSubElementNum.Text		= strSubElement;
							}
							else if( strDevice == "C" ) {
								ComboSubElementNum.Items.Add( "CU" );
								ComboSubElementNum.Items.Add( "CD" );
								ComboSubElementNum.Items.Add( "DN" );
								ComboSubElementNum.Items.Add( "OV" );
								ComboSubElementNum.Items.Add( "UN" );
								ComboSubElementNum.Items.Add( "UA" );
								ComboSubElementNum.Text		= strSubElement;
							}
							else if( strDevice == "R" ) {
								ComboSubElementNum.Items.Add( "EN" );
								ComboSubElementNum.Items.Add( "EU" );
								ComboSubElementNum.Items.Add( "DN" );
								ComboSubElementNum.Items.Add( "EM" );
								ComboSubElementNum.Items.Add( "ER" );
								ComboSubElementNum.Items.Add( "UL" );
								ComboSubElementNum.Items.Add( "IN" );
								ComboSubElementNum.Items.Add( "FD" );
								ComboSubElementNum.Text		= strSubElement;
							}
							else if( strDevice == "I" || strDevice == "O" ) {
								// On series 1, I/O bit numbers are listed in octal, so the 16
								// items read "0" to "17".
								if( usPLCSeries == 1 ) {		//  MicroLogix
									for( long no = 0 ; no < 16 ; no++ )
										ComboSubElementNum.Items.Add( System.Convert.ToString( no, 8 ) );
								}
								else {					//  SLC
									for( long no = 0 ; no < 16 ; no++ )
										ComboSubElementNum.Items.Add( System.Convert.ToString( no ) );

									// On SLC series the element word packs the slot in its high
									// byte. Example: 0x0305 gives slot 3 and element 5, and the
									// slot combo is set to index 3.
									SLOT	= (byte)(ELEM >> 8);	//Get slot number for Input/Output
									ELEM	= (ushort)(ELEM & 0xFF);	//Store Element Value for Input/Output
									ComboSlotNum.SelectedIndex	= (int)SLOT;	//Set Slot combobox to appropriate slot for I and O types
								}

								ComboSubElementNum.SelectedIndex	= (int)SBEL;
							}
							else if( strDevice == "BOOL" || strDevice == "DINT"|| strDevice == "L" ) {
								// BOOL, DINT and L offer 32 bits, enough for any five-bit SBEL
								// value.
								for( long no = 0 ; no < 32 ; no++ )
									ComboSubElementNum.Items.Add( System.Convert.ToString( no ) );

								ComboSubElementNum.SelectedIndex	= (int)SBEL;
							}
							else if( strDevice == "SINT" ) {
								// SINT offers 8 bits. The SINT adjustment above has already
								// reduced SBEL to 0–7.
								for( long no = 0 ; no < 8 ; no++ )
									ComboSubElementNum.Items.Add( System.Convert.ToString( no ) );

								ComboSubElementNum.SelectedIndex	= (int)SBEL;
							}
							else {
								for( long no = 0 ; no < 16 ; no++ )
									ComboSubElementNum.Items.Add( System.Convert.ToString( no ) );

								ComboSubElementNum.SelectedIndex	= (int)SBEL;
							}

							ComboSubElementNum.Enabled		= true;
						}
						else {
							// Word mode uses sub-elements only for T, C and R mnemonics. For other
							// types the combo is disabled.
							ComboSubElementNum.Items.Clear();

							if( strDevice == "T" ) {
								ComboSubElementNum.Items.Add( "PRE" );
								ComboSubElementNum.Items.Add( "ACC" );
								ComboSubElementNum.Text		= strSubElement;
								ComboSubElementNum.Enabled		= true;
							}
							else if( strDevice == "C" ) {
								ComboSubElementNum.Items.Add( "PRE" );
								ComboSubElementNum.Items.Add( "ACC" );
								ComboSubElementNum.Text		= strSubElement;
								ComboSubElementNum.Enabled		= true;
							}
							else if( strDevice == "R" ) {
								ComboSubElementNum.Items.Add( "LEN" );
								ComboSubElementNum.Items.Add( "POS" );
								ComboSubElementNum.Text		= strSubElement;
								ComboSubElementNum.Enabled		= true;
							}
							else if( strDevice == "I" || strDevice == "O" ) {
								if(usPLCSeries == 1) {			//  MicroLogix
									for( long no = 0 ; no < 16 ; no++ )
										ComboSubElementNum.Items.Add( System.Convert.ToString( no, 8 ) );
								}
								else {					//  SLC
									// This is the same slot unpacking as in the bit branch, for
									// word addresses on SLC series.
									SLOT	= (byte)(ELEM >> 8);	//Get slot number for Input/Output
									ELEM	= (ushort)(ELEM & 0xFF);	//Get Actual Element Number for Input/Output without slot number
									ComboSlotNum.SelectedIndex	= (int)SLOT;	//Set Slot Number to appropriate slot for Input/Output Type
								}

								ComboSubElementNum.Enabled		= false;
							}
							else
								ComboSubElementNum.Enabled		= false;
						}

						// The file number is shown in decimal. For I, O and S the dependent list
						// holds a single fixed entry that this text selects.
						ComboFileNum.Text	= FILE.ToString();

							// The element is shown in octal for MicroLogix I/O, matching the octal
							// bit list. Example: element 10 is shown as "12".
							if( strDevice == "I" || strDevice == "O" ) {
								if(usPLCSeries == 1)			//  MicroLogix
									EditAddress.Text	= System.Convert.ToString( ELEM, 8 );
								else						//  SLC
									EditAddress.Text	= ELEM.ToString();
							}
							else
								EditAddress.Text	= ELEM.ToString();

						return 0;
					}
				}

				// Fallback when the stored address does not parse or names an unregistered device.
				// A default address is chosen by group: index 0 for system, 1 for bit and 2 for
				// word devices.
				if( this.Group == "guidsystemdevice" )
					FILEidx	= 0;
				else if( this.Group == "guibitdevice" )
					FILEidx	= 1;
				else
					FILEidx	= 2;

				// The default comes back as bytes, is turned into text, is stored as the current
				// address, and then the load is repeated from that stored text.
				m_api.GetDefaultAddress( Model, FILEidx, ref pbyAddressString );
				m_api.DeviceItemToString( Model, pbyAddressString, ref rAddress, bBitFlag );

				m_api[ "dev,address" ] = rAddress;
				return DoDataExchange( bSave );
			}

			// Reached only when the save path fails one of its two conversions.
			return 0xFFFFFFFF;
		}
		/// <summary>
		/// Runs when the control loads. It gives EditAddress focus with all text selected, and
		/// copies the current address into the tag-name box for the native layout.
		/// </summary>
		private void DeviceControl_Load(object sender, System.EventArgs e)
		{
			EditAddress.Select();
			EditAddress.SelectAll();

			// Assigning the text raises tbTagName_TextChanged. In the native layout this selects
			// the matching tree node and sets the array and bit controls. In the standard layout
			// the handler returns at once.
			tbTagName.Text = (string)m_api[ "dev,address" ];

			if(usPLCSeries < 4)
				this.BtnEnt.Text = "ENT";
			else
				this.BtnEnt.Text = "ENTER";
		}
		/// <summary>
		/// Confirms the dialog. It beeps and refocuses the offending input instead of closing when
		/// the input cannot be saved.
		/// </summary>
		private void BtnEnt_Click(object sender, System.EventArgs e)
		{
			string	str	= (string)m_api["dev,address"];

		//  Check whether input is wrong patter.
		//  Standard Dialog
			if(usPLCSeries < 4)
			{
				// With no device type chosen, no address can be built, so the combo is refocused.
				if( ComboDeviceType.SelectedIndex == -1 ) {
					ComboDeviceType.SelectAll();
					ComboDeviceType.Focus();
					System.Media.SystemSounds.Beep.Play();
					return;
				}

				// UpdateData(true) must return 0 for the entry to be accepted. An empty
				// EditAddress is rejected before that call.
				if( EditAddress.Text.Length   <= 0 || this.UpdateData( true ) != 0 ) {
					EditAddress.SelectAll();
					EditAddress.Focus();
					System.Media.SystemSounds.Beep.Play();
					return;
				}
			}
		//  Native Dialog
			else
			{
				// In the native layout the tag-name box must be non-empty and pass the same
				// UpdateData(true) check.
				if( tbTagName.Text.Length <= 0 || this.UpdateData( true ) != 0 ) {
					tbTagName.SelectAll();
					tbTagName.Focus();
					System.Media.SystemSounds.Beep.Play();
					return;
				}
			}
			// Raises the closed notification only after the new address has been accepted.
			PerformClosed( this, new System.EventArgs() );

		}
		/// <summary>
		/// Each keypad button feeds one character into EditAddress at the caret, replacing any
		/// selection.
		/// </summary>
		private void Btn0_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "0" );
		}
		private void Btn1_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "1" );
		}
		private void Btn2_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "2" );
		}
		private void Btn3_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "3" );
		}
		private void Btn4_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "4" );
		}
		private void Btn5_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "5" );
		}
		private void Btn6_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "6" );
		}
		private void Btn7_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "7" );
		}
		private void Btn8_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "8" );
		}
		private void Btn9_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "9" );
		}
		private void BtnA_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "A" );
		}
		private void BtnB_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "B" );
		}
		private void BtnC_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "C" );
		}
		private void BtnD_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "D" );
		}
		private void BtnE_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "E" );
		}
		private void BtnF_Click(object sender, System.EventArgs e)
		{
			AddAddressString( "F" );
		}
		/// <summary>
		/// The separator button inserts its own caption, so changing its text changes the character
		/// it types.
		/// </summary>
		private void BtnSep_Click(object sender, System.EventArgs e)
		{
			AddAddressString( this.BtnSep.Text );
		}
		/// <summary>
		/// Acts like Backspace: it deletes the selection, or the character before the caret when
		/// nothing is selected.
		/// </summary>
		private void BtnBack_Click(object sender, System.EventArgs e)
		{
			int		at		= this.EditAddress.SelectionStart;
			int		len		= this.EditAddress.SelectionLength;
			String	str		= this.EditAddress.Text.ToString();
			// Caret at the start with nothing selected: there is nothing to delete, so only focus
			// and caret are restored.
			if ( len == 0 && at == 0 ) {
				this.EditAddress.Select( 0, 0 );
				this.EditAddress.Focus();
				return;
			}
			// With no selection, step back one character and delete it. Example: "152" with the
			// caret at 2 removes index 1, leaving "12" with the caret at 1.
			if( len <= 0 ) {
				len = 1;
				--at;
			}
			// Rewrites the whole text and places the caret where the deleted text began.
			str		= str.Remove( at, len );
			this.EditAddress.Text	= str;
			this.EditAddress.Select( at, 0 );
			this.EditAddress.Focus();	
		}
		/// <summary>
		/// Empties the address and returns focus so that typing can continue.
		/// </summary>
		private void BtnClr_Click(object sender, System.EventArgs e)
		{
			this.EditAddress.Text	= "";
			this.EditAddress.Focus();	
		}
		/// <summary>
		/// Replaces the selected range with strAdd and places the caret after it. Example: "12"
		/// with the caret at 1 and "5" pressed gives "152" with the caret at 2.
		/// </summary>
		private void AddAddressString( string strAdd )
		{
			int		at		= this.EditAddress.SelectionStart;
			int		len		= this.EditAddress.SelectionLength;
			String	str		= this.EditAddress.Text.ToString();

			// Any selection is removed first, so a typed key overwrites the highlighted
			// characters.
			if ( len > 0 )
				str		= str.Remove( at, len );
			str		= str.Insert( at, strAdd );

			this.EditAddress.Text	= str;
			this.EditAddress.Select( at + strAdd.Length , 0 );
			this.EditAddress.Focus();	
		}
		private void ControlInitialize( string strAddress )
		{
			// Hex digits A–F are hidden. Only decimal and octal addresses are typed in these
			// layouts.
			ShowHexButtons( false );

			// Fills the device-type list and both code tables for this group and series. The codes
			// entered here are the only ones DoDataExchange can display.
			switch( this.Group ) {
				case "guidsystemdevice":
					// System-device groups offer a single integer type: "INT" under code 0x10 on
					// series 2, otherwise "N" under code 0x00.
					if(usPLCSeries == 2) {
						this.ComboDeviceType.Items.Add( "INT" );
						m_Tbl[ 0x10 ] = "INT";
						m_Tbl2[ 0x10 ] = "";
					}
					else {
						this.ComboDeviceType.Items.Add( "N" );
						m_Tbl[ 0x00 ] = "N";
						m_Tbl2[ 0x00 ] = "";
					}

					this.lbSubElementDelimiter.Text = ".";
					this.ComboSubElementNum.Enabled = false;
					break;

				case "guibitdevice":
					// For bit devices each timer, counter and control status bit has its own
					// device code, and m_Tbl2 records which mnemonic that code stands for.
					switch(usPLCSeries)
					{
						case 0:		//  SLC5_00
							ComboDeviceType.Items.Add( "I" );
							ComboDeviceType.Items.Add( "O" );
							ComboDeviceType.Items.Add( "B" );
							ComboDeviceType.Items.Add( "S" );
							ComboDeviceType.Items.Add( "T" );
							ComboDeviceType.Items.Add( "C" );
							ComboDeviceType.Items.Add( "R" );
							ComboDeviceType.Items.Add( "N" );
							ComboDeviceType.Items.Add( "A" );

							// These are the codes shared by series 0, 1 and 3. Series 1 adds "D"
							// and series 3 adds "L".
							m_Tbl[ 0x80 ] = "I"; m_Tbl2[ 0x80 ] = "";
							m_Tbl[ 0x81 ] = "O"; m_Tbl2[ 0x81 ] = "";
							m_Tbl[ 0x82 ] = "B"; m_Tbl2[ 0x82 ] = "";
							m_Tbl[ 0x83 ] = "S"; m_Tbl2[ 0x83 ] = "";
							// Several codes map to the same type name. For example 0xE0–0xE2 are
							// all "T", told apart only by their m_Tbl2 mnemonic.
							m_Tbl[ 0xE0 ] = "T"; m_Tbl2[ 0xE0 ] = "EN";
							m_Tbl[ 0xE1 ] = "T"; m_Tbl2[ 0xE1 ] = "TT";
							m_Tbl[ 0xE2 ] = "T"; m_Tbl2[ 0xE2 ] = "DN";
							m_Tbl[ 0xE3 ] = "C"; m_Tbl2[ 0xE3 ] = "CU";
							m_Tbl[ 0xE4 ] = "C"; m_Tbl2[ 0xE4 ] = "CD";
							m_Tbl[ 0xE5 ] = "C"; m_Tbl2[ 0xE5 ] = "DN";
							m_Tbl[ 0xE6 ] = "C"; m_Tbl2[ 0xE6 ] = "OV";
							m_Tbl[ 0xE7 ] = "C"; m_Tbl2[ 0xE7 ] = "UN";
							m_Tbl[ 0xE8 ] = "C"; m_Tbl2[ 0xE8 ] = "UA";
							m_Tbl[ 0xF0 ] = "R"; m_Tbl2[ 0xF0 ] = "EN";
							m_Tbl[ 0xF1 ] = "R"; m_Tbl2[ 0xF1 ] = "EU";
							m_Tbl[ 0xF2 ] = "R"; m_Tbl2[ 0xF2 ] = "DN";
							m_Tbl[ 0xF3 ] = "R"; m_Tbl2[ 0xF3 ] = "EM";
							m_Tbl[ 0xF4 ] = "R"; m_Tbl2[ 0xF4 ] = "ER";
							m_Tbl[ 0xF5 ] = "R"; m_Tbl2[ 0xF5 ] = "UL";
							m_Tbl[ 0xF6 ] = "R"; m_Tbl2[ 0xF6 ] = "IN";
							m_Tbl[ 0xF7 ] = "R"; m_Tbl2[ 0xF7 ] = "FD";
							m_Tbl[ 0x00 ] = "N"; m_Tbl2[ 0x00 ] = "";
							m_Tbl[ 0x03 ] = "A"; m_Tbl2[ 0x03 ] = "";
							break;

						case 1:		//  SLC5_01
							ComboDeviceType.Items.Add( "I" );
							ComboDeviceType.Items.Add( "O" );
							ComboDeviceType.Items.Add( "B" );
							ComboDeviceType.Items.Add( "S" );
							ComboDeviceType.Items.Add( "T" );
							ComboDeviceType.Items.Add( "C" );
							ComboDeviceType.Items.Add( "R" );
							ComboDeviceType.Items.Add( "N" );
			                                ComboDeviceType.Items.Add( "A" );
			                                ComboDeviceType.Items.Add( "D" );

							m_Tbl[ 0x80 ] = "I"; m_Tbl2[ 0x80 ] = "";
							m_Tbl[ 0x81 ] = "O"; m_Tbl2[ 0x81 ] = "";
							m_Tbl[ 0x82 ] = "B"; m_Tbl2[ 0x82 ] = "";
							m_Tbl[ 0x83 ] = "S"; m_Tbl2[ 0x83 ] = "";
							m_Tbl[ 0xE0 ] = "T"; m_Tbl2[ 0xE0 ] = "EN";
							m_Tbl[ 0xE1 ] = "T"; m_Tbl2[ 0xE1 ] = "TT";
							m_Tbl[ 0xE2 ] = "T"; m_Tbl2[ 0xE2 ] = "DN";
							m_Tbl[ 0xE3 ] = "C"; m_Tbl2[ 0xE3 ] = "CU";
							m_Tbl[ 0xE4 ] = "C"; m_Tbl2[ 0xE4 ] = "CD";
							m_Tbl[ 0xE5 ] = "C"; m_Tbl2[ 0xE5 ] = "DN";
							m_Tbl[ 0xE6 ] = "C"; m_Tbl2[ 0xE6 ] = "OV";
							m_Tbl[ 0xE7 ] = "C"; m_Tbl2[ 0xE7 ] = "UN";
							m_Tbl[ 0xE8 ] = "C"; m_Tbl2[ 0xE8 ] = "UA";
							m_Tbl[ 0xF0 ] = "R"; m_Tbl2[ 0xF0 ] = "EN";
							m_Tbl[ 0xF1 ] = "R"; m_Tbl2[ 0xF1 ] = "EU";
							m_Tbl[ 0xF2 ] = "R"; m_Tbl2[ 0xF2 ] = "DN";
							m_Tbl[ 0xF3 ] = "R"; m_Tbl2[ 0xF3 ] = "EM";
							m_Tbl[ 0xF4 ] = "R"; m_Tbl2[ 0xF4 ] = "ER";
							m_Tbl[ 0xF5 ] = "R"; m_Tbl2[ 0xF5 ] = "UL";
							m_Tbl[ 0xF6 ] = "R"; m_Tbl2[ 0xF6 ] = "IN";
							m_Tbl[ 0xF7 ] = "R"; m_Tbl2[ 0xF7 ] = "FD";
							m_Tbl[ 0x00 ] = "N"; m_Tbl2[ 0x00 ] = "";
							m_Tbl[ 0x03 ] = "A"; m_Tbl2[ 0x03 ] = "";
							m_Tbl[ 0x04 ] = "D"; m_Tbl2[ 0x04 ] = "";
							break;

						// Series 2 uses named data types instead of file letters, each with a
						// single code and no sub-element.
						case 2:		//  LGX or LGX_L5K
							ComboDeviceType.Items.Add( "BOOL" );
							ComboDeviceType.Items.Add( "INT" );
							ComboDeviceType.Items.Add( "DINT" );
							ComboDeviceType.Items.Add( "SINT" );

							m_Tbl[ 0x90 ] = "BOOL"; m_Tbl2[ 0x90 ] = "";
							m_Tbl[ 0x10 ] = "INT"; m_Tbl2[ 0x10 ] = "";
							m_Tbl[ 0x12 ] = "DINT"; m_Tbl2[ 0x12 ] = "";
							m_Tbl[ 0x13 ] = "SINT"; m_Tbl2[ 0x13 ] = "";
							break;

						case 3:		//  SLC5_03
							ComboDeviceType.Items.Add( "I" );
							ComboDeviceType.Items.Add( "O" );
							ComboDeviceType.Items.Add( "B" );
							ComboDeviceType.Items.Add( "S" );
							ComboDeviceType.Items.Add( "T" );
							ComboDeviceType.Items.Add( "C" );
							ComboDeviceType.Items.Add( "R" );
							ComboDeviceType.Items.Add( "N" );
							ComboDeviceType.Items.Add( "L" );

							m_Tbl[ 0x80 ] = "I"; m_Tbl2[ 0x80 ] = "";
							m_Tbl[ 0x81 ] = "O"; m_Tbl2[ 0x81 ] = "";
							m_Tbl[ 0x82 ] = "B"; m_Tbl2[ 0x82 ] = "";
							m_Tbl[ 0x83 ] = "S"; m_Tbl2[ 0x83 ] = "";
							m_Tbl[ 0xE0 ] = "T"; m_Tbl2[ 0xE0 ] = "EN";
							m_Tbl[ 0xE1 ] = "T"; m_Tbl2[ 0xE1 ] = "TT";
							m_Tbl[ 0xE2 ] = "T"; m_Tbl2[ 0xE2 ] = "DN";
							m_Tbl[ 0xE3 ] = "C"; m_Tbl2[ 0xE3 ] = "CU";
							m_Tbl[ 0xE4 ] = "C"; m_Tbl2[ 0xE4 ] = "CD";
							m_Tbl[ 0xE5 ] = "C"; m_Tbl2[ 0xE5 ] = "DN";
							m_Tbl[ 0xE6 ] = "C"; m_Tbl2[ 0xE6 ] = "OV";
							m_Tbl[ 0xE7 ] = "C"; m_Tbl2[ 0xE7 ] = "UN";
							m_Tbl[ 0xE8 ] = "C"; m_Tbl2[ 0xE8 ] = "UA";
							m_Tbl[ 0xF0 ] = "R"; m_Tbl2[ 0xF0 ] = "EN";
							m_Tbl[ 0xF1 ] = "R"; m_Tbl2[ 0xF1 ] = "EU";
							m_Tbl[ 0xF2 ] = "R"; m_Tbl2[ 0xF2 ] = "DN";
							m_Tbl[ 0xF3 ] = "R"; m_Tbl2[ 0xF3 ] = "EM";
							m_Tbl[ 0xF4 ] = "R"; m_Tbl2[ 0xF4 ] = "ER";
							m_Tbl[ 0xF5 ] = "R"; m_Tbl2[ 0xF5 ] = "UL";
							m_Tbl[ 0xF6 ] = "R"; m_Tbl2[ 0xF6 ] = "IN";
							m_Tbl[ 0xF7 ] = "R"; m_Tbl2[ 0xF7 ] = "FD";
							m_Tbl[ 0x00 ] = "N"; m_Tbl2[ 0x00 ] = "";
							m_Tbl[ 0x05 ] = "L"; m_Tbl2[ 0x05 ] = "";
							break;
					}
					// Bit addresses separate the bit with "/" and always enable the sub-element
					// combo.
					this.lbSubElementDelimiter.Text = "/";
					this.ComboSubElementNum.Enabled = true;
					break;
		
				// For word devices each timer, counter and control member word (PRE, ACC, LEN,
				// POS) gets its own code instead of each status bit.
				case "guiworddevice":
					switch(usPLCSeries)
					{
						case 0:		// SLC5/00
							ComboDeviceType.Items.Add( "I" );
							ComboDeviceType.Items.Add( "O" );
							ComboDeviceType.Items.Add( "B" );
							ComboDeviceType.Items.Add( "S" );
							ComboDeviceType.Items.Add( "T" );
							ComboDeviceType.Items.Add( "C" );
							ComboDeviceType.Items.Add( "R" );
							ComboDeviceType.Items.Add( "N" );
							ComboDeviceType.Items.Add( "F" );
							ComboDeviceType.Items.Add( "ST" );
							ComboDeviceType.Items.Add( "A" );
						m_Tbl[ 0x80 ] = "I";m_Tbl2[ 0x80 ] = "";
						m_Tbl[ 0x81 ] = "O";m_Tbl2[ 0x81 ] = "";
						m_Tbl[ 0x82 ] = "B";m_Tbl2[ 0x82 ] = "";
						m_Tbl[ 0x83 ] = "S";m_Tbl2[ 0x83 ] = "";
						// Codes 0x60–0x65 pair a structure type with one member word through
						// m_Tbl2.
						m_Tbl[ 0x60 ] = "T";m_Tbl2[ 0x60 ] = "PRE";
						m_Tbl[ 0x61 ] = "T";m_Tbl2[ 0x61 ] = "ACC";
						m_Tbl[ 0x62 ] = "C";m_Tbl2[ 0x62 ] = "PRE";
						m_Tbl[ 0x63 ] = "C";m_Tbl2[ 0x63 ] = "ACC";
						m_Tbl[ 0x64 ] = "R";m_Tbl2[ 0x64 ] = "LEN";
						m_Tbl[ 0x65 ] = "R";m_Tbl2[ 0x65 ] = "POS";
						m_Tbl[ 0x00 ] = "N";m_Tbl2[ 0x00 ] = "";
						m_Tbl[ 0x01 ] = "F";m_Tbl2[ 0x01 ] = "";
						m_Tbl[ 0x02 ] = "ST";m_Tbl2[ 0x02 ] = "";
						m_Tbl[ 0x03 ] = "A";m_Tbl2[ 0x03 ] = "";
							break;

						case 1:		//  MicroLogix
							ComboDeviceType.Items.Add( "I" );
							ComboDeviceType.Items.Add( "O" );
							ComboDeviceType.Items.Add( "B" );
							ComboDeviceType.Items.Add( "S" );
							ComboDeviceType.Items.Add( "T" );
							ComboDeviceType.Items.Add( "C" );
							ComboDeviceType.Items.Add( "R" );
							ComboDeviceType.Items.Add( "N" );
							ComboDeviceType.Items.Add( "F" );
							ComboDeviceType.Items.Add( "ST" );
							ComboDeviceType.Items.Add( "A" );
							ComboDeviceType.Items.Add( "D" );
						m_Tbl[ 0x80 ] = "I";m_Tbl2[ 0x80 ] = "";
						m_Tbl[ 0x81 ] = "O";m_Tbl2[ 0x81 ] = "";
						m_Tbl[ 0x82 ] = "B";m_Tbl2[ 0x82 ] = "";
						m_Tbl[ 0x83 ] = "S";m_Tbl2[ 0x83 ] = "";
						m_Tbl[ 0x60 ] = "T";m_Tbl2[ 0x60 ] = "PRE";
						m_Tbl[ 0x61 ] = "T";m_Tbl2[ 0x61 ] = "ACC";
						m_Tbl[ 0x62 ] = "C";m_Tbl2[ 0x62 ] = "PRE";
						m_Tbl[ 0x63 ] = "C";m_Tbl2[ 0x63 ] = "ACC";
						m_Tbl[ 0x64 ] = "R";m_Tbl2[ 0x64 ] = "LEN";
						m_Tbl[ 0x65 ] = "R";m_Tbl2[ 0x65 ] = "POS";
						m_Tbl[ 0x00 ] = "N";m_Tbl2[ 0x00 ] = "";
						m_Tbl[ 0x01 ] = "F";m_Tbl2[ 0x01 ] = "";
						m_Tbl[ 0x02 ] = "ST";m_Tbl2[ 0x02 ] = "";
						m_Tbl[ 0x03 ] = "A";m_Tbl2[ 0x03 ] = "";
						m_Tbl[ 0x04 ] = "D";m_Tbl2[ 0x04 ] = "";
							break;

						case 2:		// LGX or LGX_L5K
							ComboDeviceType.Items.Add( "BOOL" );
							ComboDeviceType.Items.Add( "INT" );
							ComboDeviceType.Items.Add( "REAL" );
							ComboDeviceType.Items.Add( "DINT" );
							ComboDeviceType.Items.Add( "SINT" );

							m_Tbl[ 0x90 ] = "BOOL";m_Tbl2[ 0x90 ] = "";
							m_Tbl[ 0x10 ] = "INT";m_Tbl2[ 0x10 ] = "";
							m_Tbl[ 0x11 ] = "REAL";m_Tbl2[ 0x11 ] = "";
							m_Tbl[ 0x12 ] = "DINT";m_Tbl2[ 0x12 ] = "";
							m_Tbl[ 0x13 ] = "SINT";m_Tbl2[ 0x13 ] = "";
							break;

						case 3:		// SLC5/03
							ComboDeviceType.Items.Add( "I" );
							ComboDeviceType.Items.Add( "O" );
							ComboDeviceType.Items.Add( "B" );
							ComboDeviceType.Items.Add( "S" );
							ComboDeviceType.Items.Add( "T" );
							ComboDeviceType.Items.Add( "C" );
							ComboDeviceType.Items.Add( "R" );
							ComboDeviceType.Items.Add( "N" );
							ComboDeviceType.Items.Add( "F" );
							ComboDeviceType.Items.Add( "ST" );
							ComboDeviceType.Items.Add( "L" );

							m_Tbl[ 0x80 ] = "I"; m_Tbl2[ 0x80 ] = "";
							m_Tbl[ 0x81 ] = "O"; m_Tbl2[ 0x81 ] = "";
							m_Tbl[ 0x82 ] = "B"; m_Tbl2[ 0x82 ] = "";
							m_Tbl[ 0x83 ] = "S"; m_Tbl2[ 0x83 ] = "";
							m_Tbl[ 0x60 ] = "T"; m_Tbl2[ 0x60 ] = "PRE";
							m_Tbl[ 0x61 ] = "T"; m_Tbl2[ 0x61 ] = "ACC";
							m_Tbl[ 0x62 ] = "C"; m_Tbl2[ 0x62 ] = "PRE";
							m_Tbl[ 0x63 ] = "C"; m_Tbl2[ 0x63 ] = "ACC";
							m_Tbl[ 0x64 ] = "R"; m_Tbl2[ 0x64 ] = "LEN";
							m_Tbl[ 0x65 ] = "R"; m_Tbl2[ 0x65 ] = "POS";
							m_Tbl[ 0x00 ] = "N"; m_Tbl2[ 0x00 ] = "";
							m_Tbl[ 0x01 ] = "F"; m_Tbl2[ 0x01 ] = "";
							m_Tbl[ 0x02 ] = "ST"; m_Tbl2[ 0x02 ] = "";
							m_Tbl[ 0x03 ] = "A"; m_Tbl2[ 0x03 ] = "";
							m_Tbl[ 0x05 ] = "L"; m_Tbl2[ 0x05 ] = "";
						break;
					}
					// Word addresses use "." before a sub-element and start with that combo
					// disabled. SelectedIndexChanged enables it for T, C and R.
					this.lbSubElementDelimiter.Text = ".";
					this.ComboSubElementNum.Enabled = false;
					break;
			}
		}
		/// <summary>
		/// Rebuilds the file, slot and sub-element choices whenever the device type changes, then
		/// picks a default for each. DoDataExchange's load path relies on this running before it
		/// sets the dependent combos.
		/// </summary>
		private void ComboDeviceType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The layout is reset first. The file combo is shown with ":" as its delimiter and the
			// slot combo is hidden, and only the SLC I/O cases below change this.
			ComboSubElementNum.Items.Clear();
			ComboFileNum.Items.Clear();

			ComboSlotNum.Items.Clear();
			ComboSlotNum.Enabled = false;
			ComboSlotNum.Visible = false;

			ComboFileNum.Visible = true;
			lbElementDelimiter.Text = ":";
			lbSlotDelimiter.Visible = false;

			// Bit devices always list sub-elements, bits or mnemonics, because the "/" part of the
			// address is required in this mode.
			if( this.Group == "guibitdevice" ) {
				switch( ComboDeviceType.Text ) {
					case "L":
     			        for( long no = 0 ; no < 32 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 3 ; no < 256 ; no++ )
         		            ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						// For L the file list runs 3–255, so index 6 preselects file 9.
						ComboFileNum.SelectedIndex	 = 6;
						break;

					case "REAL":
				    case "DINT":
				    case "BOOL":
     			        for( long no = 0 ; no < 32 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 0 ; no < 1000 ; no++ )
         		            ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 0;
						break;

					case "SINT":
				        for( long no = 0 ; no < 8 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 0 ; no < 1000 ; no++ )
                		    ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 0;
                		break;

					case "I":
					if(usPLCSeries == 1)		//  MicroLogix
					{
						for( long no = 0 ; no < 16 ; no++ )
							ComboSubElementNum.Items.Add( System.Convert.ToString( no, 8 ) );
					}
					else						//  SLC
					{	
						for( long no = 0 ; no < 16 ; no++ )
							ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );
						
						// The file combo is hidden but still filled below, because the save path
						// reads its text for the "I1:" prefix.
						ComboFileNum.Visible = false;
						lbElementDelimiter.Text = ".";

                        lbSlotDelimiter.Visible = true;

                        for( long no = 0 ; no < 64 ; no++ )
                             ComboSlotNum.Items.Add( System.Convert.ToString( no, 10 ) );
						
						ComboSlotNum.Enabled = true;
						ComboSlotNum.Visible = true;
						ComboSlotNum.SelectedIndex = 0;
					}

						// Input is always file 1 and output always file 0. The combo is filled
						// with that single entry and locked.
						ComboFileNum.Items.Add( "1" );
						ComboFileNum.Enabled		 = false;
						ComboFileNum.SelectedIndex	 = 0;
						break;

					case "O":
					if(usPLCSeries == 1)		//  MicroLogix
					{
						for( long no = 0 ; no < 16 ; no++ )
							ComboSubElementNum.Items.Add( System.Convert.ToString( no, 8 ) );
					}
					else						//  SLC
					{	
						for( long no = 0 ; no < 16 ; no++ )
							 ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Visible = false;
						lbElementDelimiter.Text = ".";

						lbSlotDelimiter.Visible = true;

						for( long no = 0 ; no < 64 ; no++ )
							 ComboSlotNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboSlotNum.Enabled = true;
						ComboSlotNum.Visible = true;
						ComboSlotNum.SelectedIndex = 0;
					}
						
						ComboFileNum.Items.Add( "0" );
						ComboFileNum.Enabled		 = false;
						ComboFileNum.SelectedIndex	 = 0;
						break;

					case "S":
				        for( long no = 0 ; no < 16 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no ) );

                		ComboFileNum.Items.Add( "2" );
						ComboFileNum.Enabled	   = false;
						ComboFileNum.SelectedIndex = 0;
						break;

					case "T":
			            ComboSubElementNum.Items.Add( "EN" );
			            ComboSubElementNum.Items.Add( "TT" );
			            ComboSubElementNum.Items.Add( "DN" );

	                    // File lists for these types start at 3, so the index picks a default.
	                    // Here index 1 selects "4". C uses index 2 ("5"), R index 3 ("6"), N index
	                    // 4 ("7"), and A and D index 6 ("9").
	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 1;
						break;

					case "C":
				        ComboSubElementNum.Items.Add( "CU" );
				        ComboSubElementNum.Items.Add( "CD" );
				        ComboSubElementNum.Items.Add( "DN" );
				        ComboSubElementNum.Items.Add( "OV" );
				        ComboSubElementNum.Items.Add( "UN" );
				        ComboSubElementNum.Items.Add( "UA" );

	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 2;
						break;

					case "R":
				        ComboSubElementNum.Items.Add( "EN" );
				        ComboSubElementNum.Items.Add( "EU" );
				        ComboSubElementNum.Items.Add( "DN" );
				        ComboSubElementNum.Items.Add( "EM" );
				        ComboSubElementNum.Items.Add( "ER" );
				        ComboSubElementNum.Items.Add( "UL" );
				        ComboSubElementNum.Items.Add( "IN" );
				        ComboSubElementNum.Items.Add( "FD" );

	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 3;
						break;

					case "N":
				        for( long no = 0 ; no < 16 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 4;
						break;

					case "A":
				        for( long no = 0 ; no < 16 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 6;
						break;

					case "D":
				        for( long no = 0 ; no < 16 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 6;
						break;

					case "B":
				        for( long no = 0 ; no < 16 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 3 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 0;
						break;

					case "INT":
				        for( long no = 0 ; no < 16 ; no++ )
				             ComboSubElementNum.Items.Add( System.Convert.ToString( no, 10 ) );

	                    for( long no = 0 ; no < 1000 ; no++ )
	                        ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 0;
						break;
				}
				// Every type the bit lists can offer adds at least one sub-element item, so index
				// 0 is always valid here.
				ComboSubElementNum.SelectedIndex	 = 0;
			}
			else {
				// Word and system devices: sub-elements are enabled only for T, C and R, with
				// PRE/ACC or LEN/POS.
				switch( ComboDeviceType.Text ) {
					case "I":
						ComboSubElementNum.Enabled   = false;
						ComboFileNum.Items.Add( "1" );
						ComboFileNum.Enabled		 = false;
						ComboFileNum.SelectedIndex	 = 0;
						if( usPLCSeries == 0 || usPLCSeries == 3 ) {
							ComboFileNum.Visible		= false;
							lbElementDelimiter.Text		= ".";
							lbSlotDelimiter.Visible		= true;

							for( long no = 0 ; no < 64 ; no++ ) {
								 ComboSlotNum.Items.Add( System.Convert.ToString( no, 10 ) );
							}

							ComboSlotNum.Enabled			= true;
							ComboSlotNum.Visible			= true;
							ComboSlotNum.SelectedIndex		= 0;
						}
						break;

					case "O":
						ComboSubElementNum.Enabled   = false;
						ComboFileNum.Items.Add( "0" );
						ComboFileNum.Enabled		 = false;
						ComboFileNum.SelectedIndex	 = 0;
						if( usPLCSeries == 0 ||usPLCSeries == 3 ) {
							ComboFileNum.Visible		= false;
							lbElementDelimiter.Text		= ".";
							lbSlotDelimiter.Visible		= true;

							for( long no = 0 ; no < 64 ; no++ ) {
								 ComboSlotNum.Items.Add( System.Convert.ToString( no, 10 ) );
							}

							ComboSlotNum.Enabled			= true;
							ComboSlotNum.Visible			= true;
							ComboSlotNum.SelectedIndex		= 0;
						}
						break;

					case "S":
						ComboSubElementNum.Enabled   = false;
						ComboFileNum.Items.Add( "2" );
						ComboFileNum.Enabled		 = false;
						ComboFileNum.SelectedIndex	 = 0;
						break;

					case "B":
						ComboSubElementNum.Enabled		= false;
						for( long no = 3 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 0;
 						break;

					// For timers, file index 1 selects "4" from the list that starts at 3, and PRE
					// is preselected.
					case "T":
				        ComboSubElementNum.Items.Add( "PRE" );
				        ComboSubElementNum.Items.Add( "ACC" );
						ComboSubElementNum.Enabled		= true;
						ComboSubElementNum.SelectedIndex	= 0;
						for( long no = 3 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 1;
						break;

					case "C":
				        ComboSubElementNum.Items.Add( "PRE" );
				        ComboSubElementNum.Items.Add( "ACC" );
						ComboSubElementNum.Enabled		= true;
						ComboSubElementNum.SelectedIndex	= 0;
						for( long no = 3 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 2;
						break;

					case "R":
				        ComboSubElementNum.Items.Add( "LEN" );
				        ComboSubElementNum.Items.Add( "POS" );
						ComboSubElementNum.Enabled		= true;
						ComboSubElementNum.SelectedIndex	= 0;
						for( long no = 3 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 3;
						break;

					case "N":
						ComboSubElementNum.Enabled		= false;
						for( long no = 3 ; no < 1000 ; no++ ) {
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );
						}
						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 4;
						break;

					// F preselects index 5, which is file "8". ST, A, D and L below use index 6,
					// which is "9".
					case "F":
						ComboSubElementNum.Enabled		= false;
						for( long no = 3 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 5;
						break;

					case "ST":
					case "A":
					case "D":
						ComboSubElementNum.Enabled		= false;
						for( long no = 3 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 6;
						break;

					case "L":
						ComboSubElementNum.Enabled		= false;
						for( long no = 3 ; no < 256 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 6;
						break;

					case "BOOL":
					case "REAL":
					case "DINT":
					case "SINT":
					case "INT":
						ComboSubElementNum.Enabled		= false;
						for( long no = 0 ; no < 1000 ; no++ )
							 ComboFileNum.Items.Add( System.Convert.ToString( no, 10 ) );

						ComboFileNum.Enabled		 = true;
						ComboFileNum.SelectedIndex	 = 0;
						break;
				}
			}
		}

		/// <summary>
		/// Shows or hides the six hex-digit buttons as a group.
		/// </summary>
		private void ShowHexButtons( bool Show )
		{
			BtnA.Visible = Show;
			BtnB.Visible = Show;
			BtnC.Visible = Show;
			BtnD.Visible = Show;
			BtnE.Visible = Show;
			BtnF.Visible = Show;
		}

		/// <summary>
		/// Toggles every standard-layout control. BtnEnt is not in the list and stays visible in
		/// both layouts. Only its position, size and tab order change.
		/// </summary>
		private void ShowStandardDialogControls( bool Show )
		{
			if(Show==true)
			{	
				// The standard layout resizes the control to 200×144 and pins ENT at the lower
				// right.
				this.Size = new System.Drawing.Size(200,144);
				BtnEnt.Location		= new Point(152,120);
				BtnEnt.Size			= new Size(48,24);
				BtnEnt.TabIndex		= 25;
			}
			else
			{
				// In the native layout only ENT's tab order is moved, to 36, after the native
				// controls.
				BtnEnt.TabIndex		= 36;
			}
			// ComboSlotNum and lbSlotDelimiter are made visible along with the rest.
			// SelectedIndexChanged hides them again unless the device type uses a slot.
			ComboFileNum.Visible		= Show;
			ComboSlotNum.Visible		= Show;
			ComboSubElementNum.Visible	= Show;
			ComboDeviceType.Visible		= Show;
			Btn0.Visible				= Show;
			Btn1.Visible				= Show;
			Btn2.Visible				= Show;
			Btn3.Visible				= Show;
			Btn4.Visible				= Show;
			Btn5.Visible				= Show;
			Btn6.Visible				= Show;
			Btn7.Visible				= Show;
			Btn8.Visible				= Show;
			Btn9.Visible				= Show;
			BtnBack.Visible				= Show;
			BtnA.Visible				= Show;
			BtnB.Visible				= Show;
			BtnC.Visible				= Show;
			BtnD.Visible				= Show;
			BtnE.Visible				= Show;
			BtnF.Visible				= Show;
			BtnSep.Visible				= Show;
			BtnClr.Visible				= Show;
			ComboSlotNum.Visible		= Show;
			EditAddress.Visible			= Show;
			lbElementDelimiter.Visible	= Show;
			lbSlotDelimiter.Visible		= Show;
			lbSubElementDelimiter.Visible	= Show;
		}

		//
		// *********************************************
		//  Native Dialog
		// *********************************************
		//

		//
		// -----------------------------
		// Function
		// -----------------------------
		//
		private void ControlInitializeNative()
		{
			// Builds the native layout. It loads the EXT file and the tag database, counts enabled
			// tags per scope, and draws the tree. It returns early, leaving the tree empty, if
			// loading fails or there are no tags.
			EXTFile extFile = new EXTFile();

		// Check EXT file
			extFile.LoadEXTFile(m_api , DriverProperty.ROC_ETIP_MAX_PLC_MODEL);

		// Create instance and read tag database.
			m_DriverStorage = new DriverStorage(usPLCSeries);
			// m_DriverStorage is assigned before Load is checked. A failed load still leaves a
			// non-null storage object for DoDataExchangeNative.
			if( !m_DriverStorage.Load( extFile, FILEidx ) ) return;

			if( m_DriverStorage.TagCount == 0 ) return;

			// One counter per scope, indexed by ScopeIndex. Disabled tags are not counted, so a
			// scope with only disabled tags gets no tree node.
			ushort[]	usTagCounts = new ushort[m_DriverStorage.GetScopeNumber()];
			TagEntry	tagEntry;
			for(int i = 0 ; i < m_DriverStorage.TagCount ; i++ )
			{
				tagEntry = m_DriverStorage.GetTag( i );
				if( true == tagEntry.IsDisabled )		continue;
				usTagCounts[tagEntry.ScopeIndex]++;
			}
		// Build Tree.
			DrawTree( usTagCounts );

			// The bit combo starts disabled for system and word groups. UpdateBitCtrls only
			// changes it for bit devices.
			string	strDeviceType = this.Group;

			switch( strDeviceType )
			{
				case "guidsystemdevice":
					cbNativeBit.Enabled		= false;
					break;
          		case "guibitdevice":
					break;
				case "guiworddevice":
					cbNativeBit.Enabled		= false;
					break;
			}
		}
        /// <summary>
        /// Trims a typed tag path down to the array name that the udDim controls will index.
        /// Example: "Prog.Tag[2].5" drops the numeric bit "5" and then the "[2]", giving
        /// "Prog.Tag". A path that is empty or made only of dots returns null.
        /// </summary>
        private string	TrimLastArrayBit( string strAddress )
        {
            string	strLastArray	= null;
            string	strLastElem		= null;
            
            // Trailing dots left by unfinished typing are stripped first, so "Prog.Tag." is
            // handled like "Prog.Tag".
            while( strAddress.Length > 0 && strAddress[strAddress.Length-1] == '.' )
            {
                strAddress			= strAddress.Substring( 0, strAddress.Length-1 );
            };
            // Nothing is left after stripping, so there is no name to return.
            if( strAddress.Length == 0 )
            {
                return strLastArray;
            }
            // The text after the last dot counts as a bit number only if int.Parse accepts it. A
            // member name such as "Val" is kept as part of the path.
            int		nDataTypeBitSep	= strAddress.LastIndexOf( '.' );
            if( nDataTypeBitSep != -1 )
            {
                bool	bIsBit		= true;
                // The parsed value is discarded. Only whether parsing throws matters.
                try
                {
                    int t			= int.Parse( strAddress.Substring( nDataTypeBitSep+1 ) );
                }
                catch
                {
                    bIsBit			= false;
                }

                if( true == bIsBit )
                {
                    strLastArray	= strAddress.Substring( 0, nDataTypeBitSep );
                }
                else
                {
                    strLastArray	= strAddress;
                }
            }
            else
            {
                strLastArray	= strAddress;
            }
            
            // Finds the last path element and its start offset k in strLastArray, so that an index
            // bracket inside that element can be cut off.
            int	r					= strLastArray.LastIndexOf( '.' );
            int	k;
            if( r != -1 )
            {
                strLastElem		= strLastArray.Substring( r+1 );
                k				= r;
            }
            else
            {
                strLastElem		= strLastArray;
                k				= 0;
            }

            // If the last element has "[", the text from that bracket on is removed. The dimension
            // controls supply the index again when the address is built.
            r					= strLastElem.IndexOf( '[' );
            if( r != -1 )
            {
                strLastArray	= strLastArray.Substring( 0, k + r + 1 );
            }
            
            return strLastArray;
        }
		/// <summary>
		/// Native-layout exchange. On save it builds "name[d0,d1,d2].bit" from the tag box and the
		/// enabled controls. On load it only checks that the stored address parses; the tag box is
		/// filled separately in DeviceControl_Load.
		/// </summary>
		private uint DoDataExchangeNative( bool bSave )
		{
			uint	nRet = unchecked((uint)-1);
			// No tag database has been created, which happens when Group has not selected the
			// native layout.
			if( m_DriverStorage == null ) return 0xFFFFFFFF;

			string	rAddress = null;
			bool	bBitFlag;

			byte[]	pbyAddress = null;

			if(bSave == true)
			{
				// Button is disabled when input error.
				if( false == BtnEnt.Enabled ) return nRet;

				// The ENTER button's enabled state is the validity result set by
				// tbTagName_TextChanged, so a gray or unmatched node fails before any text is
				// built.
				string	strEntryString = TrimLastArrayBit(tbTagName.Text);

				bBitFlag	= false;
				if( Group == "guibitdevice" )	bBitFlag = true;

				// Each enabled index control adds one dimension. Example: "Prog.Tag" with udDim0=1
				// and udDim1=2 enabled gives "Prog.Tag[1,2]". With bit "05" selected on a bit
				// device it becomes "Prog.Tag[1,2].05".
				if( udDim0.Enabled == true )	strEntryString	+= "[" + udDim0.Text;
				if( udDim1.Enabled == true )	strEntryString	+= "," + udDim1.Text;
				if( udDim2.Enabled == true )	strEntryString	+= "," + udDim2.Text;
				if( udDim0.Enabled == true )	strEntryString	+= "]";
				if((bBitFlag==true) && (cbNativeBit.Enabled==true))
					strEntryString	+= "." + cbNativeBit.Text;

				// Entries longer than 255 characters are refused with a localized warning instead
				// of being sent to the driver.
				if(strEntryString.Length > 255)
				{
					MessageBox.Show(m_RM.GetString("TAG_ADDR_LENGTH"),
									m_RM.GetString("TAG_ADDR_ERROR"),
									MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return 0xFFFFFFFF;
				}

				// As in the standard save, the string is stored only after a parse and print round
				// trip, and the printed form is what is kept.
				if( m_api.StringToDeviceItem( Model, strEntryString, ref pbyAddress, bBitFlag ) == 0 ) {
					if( m_api.DeviceItemToString( Model, pbyAddress, ref rAddress, bBitFlag ) == 0 ) {
						m_api[ "dev,address" ] = rAddress;
						return 0;
					}
				}
			}
			else		////  Read Parameter from DDL
			{
				// Load only checks that the stored address parses. The result decides the return
				// value, 0 for success.
				rAddress	= (string)m_api[ "dev,address" ];
				bBitFlag	= false;
				if( this.Group == "guibitdevice" )	bBitFlag = true;

				// The parsed bytes are not used further here.
				if( m_api.StringToDeviceItem( Model, rAddress, ref pbyAddress, bBitFlag ) == 0 )
				{
					nRet = 0;
				}
			}
			return nRet;
		}
		/// <summary>
		/// Shows or hides the tag-tree layout. Showing it also resizes the control to 400×400.
		/// </summary>
		private void ShowNativeDialogControls( bool Show )
		{
			if( Show == true ) {
				this.Size = new System.Drawing.Size(400,400);
			}

			tbTagName.Visible		= Show;
			udDim0.Visible			= Show;
			udDim1.Visible			= Show;
			udDim2.Visible			= Show;
			cbNativeBit.Visible		= Show;
			grpArray.Visible		= Show;
			lbDim0.Visible			= Show;
			tvEntryList.Visible		= Show;
		}
		/// <summary>
		/// Rebuilds the tag tree. Scope 0 tags sit at the root, and every other non-empty scope
		/// gets a node holding its tags. Nodes with structured types receive a placeholder child so
		/// they can be expanded, and tvEntryList_BeforeExpand replaces it on demand.
		/// </summary>
		private void DrawTree( ushort[] tagCounts )
		{
			tvEntryList.Nodes.Clear();

			TreeNode	trParentNode;
			TagEntry	tagEntry;
			DataTypeEntry dtEntry;
			int i;
			string		strScope;
			TreeNode	trScopeNode;

		// Base Scope
			if(tagCounts[0] > 0)
			{
				// Tags are walked by storage index so that NodeInfo.Index records each tag's
				// position in m_DriverStorage.
				for( i = 0 ; i < m_DriverStorage.TagCount ; i++ )
				{
					tagEntry = m_DriverStorage.GetTag( i );
					if( 0 != tagEntry.ScopeIndex )	continue;
					if( true == tagEntry.IsDisabled )		continue;
					trParentNode = tvEntryList.Nodes.Add( tagEntry.NameWithArray );

					NodeInfo	infoParentNode = new NodeInfo();
					infoParentNode.Tag			= tagEntry;
					infoParentNode.Index		= i;
					trParentNode.Tag			= infoParentNode;

					dtEntry = m_DriverStorage.GetDataType( (int)tagEntry.DataType );
					SetNodeColor( trParentNode, dtEntry );

					// The placeholder has a null Tag. BeforeExpand uses that null to tell a node
					// that has not been expanded yet from one with real children.
					if( 0 != dtEntry.SubItems.Count )
					{
						if(!((Group == "guibitdevice") && (dtEntry.Name=="LINT_TC")))
							trParentNode.Nodes.Add( "DummyNode" ).Tag = null;	// A dummy node is added.
					}
				}
			}

		// User Scope
			for(i=1;i<tagCounts.Length;i++)
			{
				// Scopes whose count is 0 get no node, so empty scopes do not appear.
				if(tagCounts[i] == 0)	continue;
				// Scope nodes carry a NodeInfo with IsScope set and no entry. TextChanged treats
				// selecting one as "no usable tag".
				strScope		= m_DriverStorage.GetScopeNameWithPrefix((ushort)i);
				trScopeNode		= tvEntryList.Nodes.Add(strScope);

				NodeInfo	infoScopeNode	= new NodeInfo();
				infoScopeNode.IsScope		= true;
				trScopeNode.Tag				= infoScopeNode;

				for( int j = 0 ; j < m_DriverStorage.TagCount ; j++ )
				{
					tagEntry = m_DriverStorage.GetTag( j );
					if( i != tagEntry.ScopeIndex )		continue;
					if( true == tagEntry.IsDisabled )	continue;
					trParentNode = trScopeNode.Nodes.Add( tagEntry.NameWithArray );

					NodeInfo infoParentNode = new NodeInfo();
					infoParentNode.Tag			= tagEntry;
					infoParentNode.Index		= j;
					trParentNode.Tag			= infoParentNode;

					dtEntry = m_DriverStorage.GetDataType( (int)tagEntry.DataType );
					SetNodeColor( trParentNode, dtEntry );

					if( 0 != dtEntry.SubItems.Count )
					{
						if(!((Group == "guibitdevice") && (dtEntry.Name=="LINT_TC")))
							trParentNode.Nodes.Add( "DummyNode" ).Tag = null;	// A dummy node is added.
					}
				}
			}
		}
		/// <summary>
		/// Colours a node by whether it can be chosen for this group. Black nodes can be chosen,
		/// dark slate gray marks structures that can only be expanded, and dark gray marks types
		/// the group excludes. tbTagName_TextChanged enables ENTER only for black nodes.
		/// </summary>
		private void SetNodeColor( TreeNode treeNode, DataTypeEntry dtEntry)
		{
			// LINT_TC is excluded for bit devices. DrawTree, AddDataType and BeforeExpand also
			// give it no children in that group.
			if((this.Group == "guibitdevice") && (dtEntry.Name== "LINT_TC"))
			{
				treeNode.ForeColor	= Color.DarkGray;
				return;
			}

			// The colour starts as Black, and the checks below only ever darken it.
			treeNode.ForeColor	= Color.Black;
			if( 0 != dtEntry.SubItems.Count )
			{
				treeNode.ForeColor	= Color.DarkSlateGray;
				return;
			}

			// The remaining rules use the type's position in the storage's type list, not its
			// name.
			int	idx	= m_DriverStorage.DataTypeIndex( dtEntry.Name );

			switch( this.Group )
			{
				case "guidsystemdevice":
					switch(idx) {
						case 0x00:
						case 0x07:
						case 0x0C:
							break;
						default :
							treeNode.ForeColor	= Color.DarkGray;
							break;
					}
					break;

				case "guibitdevice":
					switch( idx )
					{
						case 0x01:
						case 0x05:
						case 0x0A:
							treeNode.ForeColor	= Color.DarkGray;
							break;

						default :
							// For bit devices, type index 0x0B and any type with a custom string
							// size are grayed out as well.
							if(idx != 0x0B && dtEntry.CustomStringSize == 0 )
								break;
							treeNode.ForeColor	= Color.DarkGray;
							break;
					}
					break;

				case "guiworddevice":
					if(idx == 0x04)
						treeNode.ForeColor	= Color.DarkGray;
					break;
			}
		}
		/// <summary>
		/// Adds one child node for each member of a structured type. Each child records the owning
		/// tag's storage index and its SubEntry, and members that are structures themselves get a
		/// placeholder for lazy expansion.
		/// </summary>
		private void AddDataType(DataTypeEntry dtParentEntry, TreeNode trParentNode)
		{
			TreeNode	trChildNode;
			SubEntry	subEntry;
			DataTypeEntry dtEntry;
			for( int i = 0 ; i < dtParentEntry.SubItems.Count ; i++ )
			{
				subEntry		= (SubEntry)dtParentEntry.SubItems[i];
				trChildNode	= trParentNode.Nodes.Add( subEntry.NameWithArray );

				// The parent's NodeInfo is read to copy its Index. The parent can be a tag node, a
				// member node or an array-element node, and all of them carry a NodeInfo.
				NodeInfo	infoParentNode = (NodeInfo)trParentNode.Tag;
				NodeInfo	infoChildNode = new NodeInfo();
				infoChildNode.Index			= infoParentNode.Index;
				infoChildNode.IsChild		= true;
				infoChildNode.Tag			= subEntry;
				trChildNode.Tag				= infoChildNode;

				dtEntry = m_DriverStorage.GetDataType( (int)subEntry.DataType );

				SetNodeColor( trChildNode, dtEntry );

				if( 0 != dtEntry.SubItems.Count )
				{
					if(!((Group == "guibitdevice") && (dtEntry.Name=="LINT_TC")))
						trChildNode.Nodes.Add( "DummyNode" ).Tag = null;	// A dummy node is added.
				}
			}
		}
		/// <summary>
		/// Splits a typed path into tokens for walking the tree. It breaks before "." and "[",
		/// drops the dots and keeps the brackets. Example: "Prog.Tag[1,2].5" gives "Prog", "Tag",
		/// "[1,2]", "5".
		/// </summary>
		private ArrayList TokenizePath( string strPath )
		{
			ArrayList	pathList = new ArrayList();

			char[]	delimiters = {'.', '[' };
			int		nPos	= strPath.IndexOfAny( delimiters );
			// A path that begins with a delimiter is returned as one token without its first
			// character. Example: ".Tag" gives "Tag". The loop body returns, so it runs at most
			// once.
			while( nPos == 0 )
			{
				pathList.Add( strPath.Substring( 1 ) );
				return pathList;
			}
			// Each pass cuts the next name off the front. The next delimiter is searched from
			// offset 1, so the delimiter now at position 0 is skipped.
			while( nPos != -1 )
			{
				string	strNamePart;
				if( strPath[0] == '.' )		strNamePart = strPath.Substring( 1, nPos - 1 );
				else						strNamePart = strPath.Substring( 0, nPos );
				strPath		= strPath.Remove( 0, nPos );
				nPos		= strPath.IndexOfAny( delimiters, 1 );
				// A final dot is removed, so the last token added after the loop has no leading
				// ".".
				if(nPos == -1  &&  strPath[0] == '.')	strPath = strPath.Remove( 0, 1 );
				if(strNamePart.Length != 0)		pathList.Add( strNamePart );
			}
			// Adds whatever follows the last delimiter, such as a trailing bit number.
			if(strPath.Length != 0)		pathList.Add( strPath );

			return pathList;
		}
		/// <summary>
		/// Parses "[a]", "[a,b]" or "[a,b,c]" into indexVals. indexVals is replaced with a new
		/// array of length dim, so the caller's array ends up that long. On failure all values are
		/// set to 0 and false is returned.
		/// </summary>
		private bool	parseArrayIndexStr( string indexStr, int dim, 
				ref int[] indexVals )
		{
			int	i;
			// Only one to three dimensions are supported, matching udDim0..udDim2.
			if(dim <=0 || dim >3)
				return false;

			indexVals = new int[dim];

			// Text without an opening and a closing bracket is not an index, for example a plain
			// bit number.
			if( indexStr[0] != '[' || indexStr[indexStr.Length - 1] != ']' )
			{
				for(i = 0 ; i < dim ; i++ )
					indexVals[i] = 0;
				return false;
			}
			i = 0;
			try {
				// The brackets are stripped and the rest is split on commas in the same way
				// TokenizePath splits on dots. Example: "[1,2]" with dim 2 gives 1 and 2.
				string	strTempString = indexStr.Substring( 1, indexStr.Length - 2 );
				char[]	delimiters = { ',' };
				int nPos = strTempString.IndexOfAny( delimiters );
				while( nPos != -1 )
				{
					string	strNumPart;
					if( strTempString[0] == ',' )
						strNumPart = strTempString.Substring( 1, nPos - 1 );
					else
						strNumPart = strTempString.Substring( 0, nPos );
					strTempString	= strTempString.Remove( 0, nPos );
					nPos	= strTempString.IndexOfAny( delimiters, 1 );
					if( nPos == -1 && strTempString[0] == ',' )
						strTempString = strTempString.Remove( 0, 1 );
					// More commas than dim allows run past the array, and non-numeric text makes
					// Int32.Parse throw. The catch below handles both.
					indexVals[i++] = Int32.Parse( strNumPart );
				}
				// The part after the last comma is the final index. It is checked below for a
				// negative value.
				indexVals[i] = Int32.Parse( strTempString );
				if( indexVals[i] < 0 )
				{
					for(i = 0 ; i < dim ; i++ )
						indexVals[i] = 0;
					return false;
				};
			}
			catch
			{
				// Any parse failure resets every index to 0.
				for( i = 0 ; i < dim ; i++ )
					indexVals[i] = 0;
				return false;
			};
			return true;
		}
		//
		// -----------------------------
		// method
		// -----------------------------
		//
		private void tbTagName_TextChanged(object sender, System.EventArgs e)
		{
			// Bypass for Standard Dialog.
			if(usPLCSeries < 4)		return;

			// The bit number typed after the last dot. It stays 0 when the text is set from code,
			// because the path is then not parsed.
			int	bitIndex		= 0;
			bool bIsSetBitIndex	= false;
			ArrayList pathList = null;

			// Only typing by the user triggers a tree search. UpdateTagNameBox clears this flag
			// while it writes the box.
			if( m_bUpdateSelection )
			{
				// An empty name cannot be saved, so ENTER is disabled at once.
				if(tbTagName.Text.Length == 0)
				{
					BtnEnt.Enabled = false;
					return;
				}

		// Change tagList selection when user typed.
				m_bUpdateText	= false;
				// The selection is cleared so that a path that matches no node leaves none
				// selected, which disables the controls below.
				tvEntryList.SelectedNode	= null;
				pathList	= TokenizePath( tbTagName.Text );

				TreeNodeCollection nodeCol = tvEntryList.Nodes;
				bool	isMatch		= false;

				foreach( string str in pathList )
				{
					isMatch = false;
					// Each token is matched, ignoring case and array suffixes, against one level
					// of nodes. A hit expands that node, which raises BeforeExpand to build its
					// children, and the search continues among them.
					foreach( TreeNode node in nodeCol )
					{
						if(DriverStorage.RemoveArrayData( node.Text ).ToUpper() == str.ToUpper() )
						{
							node.Expand();
							nodeCol			= node.Nodes;
							tvEntryList.SelectedNode = node;
							isMatch = true;
							break;
						}
					}
				}
				// After a full match the box is rewritten from the tree, which corrects letter
				// case, and the caret moves to the end. Text ending in "." is left alone so the
				// user can keep typing a member name.
				if(isMatch == true  &&  tbTagName.Text[tbTagName.Text.Length-1] != '.' )
				{
					UpdateTagNameBox( tvEntryList.SelectedNode );
					tbTagName.SelectionStart = tbTagName.Text.Length;
					tbTagName.SelectionLength = 0;
				}
				m_bUpdateText	= true;

				// With two or more tokens the last one is taken as the bit number if it parses as
				// an integer. Otherwise the bit stays 0.
				if(pathList.Count > 0)
				{
					try
					{
						if(pathList.Count < 2)
							bitIndex = 0;
						else
							bitIndex = Int32.Parse( pathList[pathList.Count-1] as string );
					}
					catch
					{
						bitIndex	= 0;
					}
				}
			}

		//  If selected node is null.
			if(tvEntryList.SelectedNode == null)
			{
				udDim0.Enabled		= false;
				udDim1.Enabled		= false;
				udDim2.Enabled		= false;
				cbNativeBit.Enabled	= false;
				BtnEnt.Enabled		= false;
				return;
			}

			// ENTER is enabled only for black nodes, the types SetNodeColor allows for this group.
			// DoDataExchangeNative reads this state as its validity check.
			BtnEnt.Enabled	= (tvEntryList.SelectedNode.ForeColor == Color.Black) ? true : false;
			int[] dims			= new int[3];

			// The node's NodeInfo decides which controls apply: structure member, top-level tag,
			// or scope.
			NodeInfo nodeInfo = (NodeInfo)tvEntryList.SelectedNode.Tag;

	//  Sub Data Type
			if( nodeInfo.IsChild )
			{
				SubEntry	subEntry = (SubEntry)nodeInfo.Tag;
				UpdateBitCtrls( subEntry.DataType );
				// Sets up the bit list for the member's type. A parsed bit inside the list's range
				// is selected and marks the index token as the second-to-last token. Example:
				// "Tag[3].5" takes "[3]" and bit 5.
				if( cbNativeBit.Enabled )
				{
					if( bitIndex >=  cbNativeBit.Items.Count )
						bitIndex	= 0;
					else
						bIsSetBitIndex	= true;
					cbNativeBit.SelectedIndex	= bitIndex;
				}
				// Members have at most one dimension. The index control is offered only for arrays
				// of non-structured types, because structure arrays are chosen through element
				// nodes in the tree.
				if(subEntry.ArrayDim > 0  &&
						m_DriverStorage.GetDataType( (int)subEntry.DataType).SubItems.Count == 0 )
				{
					udDim0.Enabled		= true;
					udDim0.Maximum		= subEntry.ArrayDim - 1;
					dims[0]				= 0;
					if(bIsSetBitIndex == true)
					{
						if( pathList != null && pathList.Count > 1
							&& parseArrayIndexStr( (string)pathList[pathList.Count - 2], 1, ref dims ) != true )
						dims[0]			= 0;
					}
					else
					{
						if( pathList != null && parseArrayIndexStr( (string)pathList[pathList.Count-1], 1, ref dims ) != true )
							dims[0]		= 0;
					}
					// Typed indexes above the array bound are clamped. Example: with ArrayDim 10
					// the maximum is 9, so "[12]" is shown as 9.
					if(udDim0.Maximum < dims[0])	dims[0] = (int)udDim0.Maximum;
					udDim0.Value		= dims[0];
				}
				else
				{
					udDim0.Enabled		= false;
					udDim0.Value		= 0;
				}
				udDim1.Enabled			= false;
				udDim2.Enabled			= false;
				udDim1.Value			= 0;
				udDim2.Value			= 0;
				return;
			}
			else if( false == nodeInfo.IsScope )
			{
				TagEntry	tagEntry = (TagEntry)nodeInfo.Tag;
				UpdateBitCtrls( tagEntry.DataType );
				if(cbNativeBit.Enabled)
				{
					if( bitIndex >=  cbNativeBit.Items.Count )
						bitIndex	= 0;
					else
						bIsSetBitIndex	= true;
					cbNativeBit.SelectedIndex	= bitIndex;
				}
				// Top-level tags can have up to three dimensions. Each enabled control gets its
				// maximum from the matching ArrayData bound, less one.
				dims[0]	= dims[1]	= dims[2]	= 0;
				if(tagEntry.ArrayData.NumOfDim > 0  &&
				   m_DriverStorage.GetDataType( (int)tagEntry.DataType ).SubItems.Count == 0 )
				{
					udDim0.Enabled	= true;
					udDim0.Maximum	= tagEntry.ArrayData.Dim0 - 1;
					if( tagEntry.ArrayData.NumOfDim > 1 )
					{
						udDim1.Enabled		= true;
						udDim1.Maximum		= tagEntry.ArrayData.Dim1 - 1;
						if( tagEntry.ArrayData.NumOfDim > 2 )
						{
							udDim2.Enabled		= true;
							udDim2.Maximum		= tagEntry.ArrayData.Dim2 - 1;
							// The index token is parsed with as many dimensions as the tag has, so
							// "[1,2,3]" fills all three controls.
							if(bIsSetBitIndex == true)
							{
								if(pathList != null && pathList.Count > 1
									&& parseArrayIndexStr( (string)pathList[pathList.Count-2], 3, ref dims ) != true )
								dims[0] = dims[1] = dims[2] = 0;
							}
							else
							{
								if(pathList != null && parseArrayIndexStr( (string)pathList[pathList.Count-1], 3, ref dims ) != true )
									dims[0] = dims[1] = dims[2] = 0;
							}
							if(udDim2.Maximum < dims[2])	dims[2] = (int)udDim2.Maximum;
							udDim2.Value		= dims[2];
						}
						else				//  NumOfDim == 2
						{
							udDim2.Enabled		= false;
							udDim2.Value		= 0;
							if(bIsSetBitIndex == true)
							{
								if(pathList != null && pathList.Count > 1
									&& parseArrayIndexStr( (string)pathList[pathList.Count-2], 2, ref dims ) != true )
								dims[1] = dims[0] = 0;
							}
							else
							{
								if(pathList != null && parseArrayIndexStr( (string)pathList[pathList.Count-1], 2, ref dims ) != true )
									dims[1] = dims[0] = 0;
							}
						}
						if(udDim1.Maximum < dims[1])	dims[1] = (int)udDim1.Maximum;
						udDim1.Value		= dims[1];
					}
					else			//  NumOfDim == 1
					{
						udDim1.Enabled		= false;
						udDim2.Enabled		= false;
						udDim1.Value		= 0;
						udDim2.Value		= 0;
						if(bIsSetBitIndex == true)
						{
							if(pathList != null && pathList.Count > 1
								&& parseArrayIndexStr( (string)pathList[pathList.Count-2], 1, ref dims ) != true )
								dims[0] = 0;
						}
						else
						{
							if(pathList != null && parseArrayIndexStr( (string)pathList[pathList.Count-1], 1, ref dims ) != true )
								dims[0] = 0;
						}
					}
					if(udDim0.Maximum < dims[0])	dims[0] = (int)udDim0.Maximum;
					udDim0.Value		= dims[0];
				}
				else
				{
					udDim0.Enabled		= false;
					udDim1.Enabled		= false;
					udDim2.Enabled		= false;
					udDim0.Value		= 0;
					udDim1.Value		= 0;
					udDim2.Value		= 0;
				}
			}
		}
		/// <summary>
		/// Fills the bit combo for bit devices from the data-type code. Types commented as 16-bit
		/// get 16 entries, 32-bit types 32, LINT 64 and 8-bit types 8. Other types disable the
		/// combo. Other groups leave the combo as it is.
		/// </summary>
		private void UpdateBitCtrls( int dataType )
		{
			bool	bBitFlag = false;
			if( Group == "guibitdevice" ) bBitFlag = true;
			if(bBitFlag == true)
			{
                cbNativeBit.Items.Clear();
				switch( dataType )
				{
					case 0x00:		// BOOL
					case 0x07:		// INT
					case 0x0C:		// WORD
						for( long nIndex = 0 ; nIndex < 16 ; nIndex++ )
						{
						    // "D2" pads to two digits ("05"), so the bit text appended in
						    // DoDataExchangeNative has a fixed width for the 16-, 32- and 64-bit
						    // lists.
						    cbNativeBit.Items.Add( nIndex.ToString( "D2" ) );
						}
						cbNativeBit.SelectedIndex = 0;
						cbNativeBit.Enabled = true;
						break;
					case 0x02:		// DINT
					case 0x09:		// REAL
					case 0x0E:		// DWORD
						for( long nIndex = 0 ; nIndex < 32 ; nIndex++ )
						{
						    cbNativeBit.Items.Add( nIndex.ToString( "D2" ) );
						}
						cbNativeBit.SelectedIndex = 0;
						cbNativeBit.Enabled = true;
						break;
					case 0x06:		// LINT
						for( long nIndex = 0 ; nIndex < 64 ; nIndex++ )
						{
						    cbNativeBit.Items.Add( nIndex.ToString( "D2" ) );
						}
						cbNativeBit.SelectedIndex = 0;
						cbNativeBit.Enabled = true;
						break;
					case 0x03:		// SINT
					case 0x08:		// BYTE
					case 0x0D:		// SWORD
						for( long nIndex = 0 ; nIndex < 8 ; nIndex++ )
						{
                            // The 8-bit list uses plain digits without padding.
                            cbNativeBit.Items.Add( nIndex.ToString() );
						}
						cbNativeBit.SelectedIndex = 0;
						cbNativeBit.Enabled = true;
						break;
					// Types without a bit list, such as structures, disable the combo.
					// DoDataExchangeNative then omits the ".bit" part.
					default:
						cbNativeBit.Enabled = false;
						break;
				}
			}
		}
		/// <summary>
		/// Double-clicking a node's label confirms it like ENTER. A double-click elsewhere on the
		/// row only selects the node.
		/// </summary>
		private void tvEntryList_DoubleClick(object sender, System.EventArgs e)
		{
			TreeView tv = (TreeView)sender;
			// Uses the current cursor position converted to tree coordinates, because this event
			// carries no mouse location.
			Point	p		= tv.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
			TreeNode node	= tv.GetNodeAt(p);
			if(node==null)		return;

			Rectangle rect = node.Bounds;
			// GetNodeAt matches anywhere on the row, so the label bounds are checked as well.
			// Clicks on the indent or expander area only select.
			if(!rect.Contains(p))
			{
				tv.SelectedNode = node;
				return;
			}

			// Uses the same acceptance rule as BtnEnt_Click: a non-empty name and a zero
			// UpdateData(true) result, or a beep and refocus.
			if( tbTagName.Text.Length <= 0 || UpdateData( true ) != 0 )
			{
				tbTagName.SelectAll();
				tbTagName.Focus();
				System.Media.SystemSounds.Beep.Play();
				return;
			}
			PerformClosed( this, new System.EventArgs() );
		}
		/// <summary>
		/// Replaces a node's placeholder child with real children. Arrays that are not yet split
		/// become one node per element, and structures and array elements become one node per
		/// member.
		/// </summary>
		private void tvEntryList_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Real children have a NodeInfo as their Tag, so a non-null first child means the node
			// was already expanded.
			if( e.Node.Nodes[0].Tag != null )	return;
			e.Node.Nodes.Clear();

			//  Create Children
			NodeInfo info = (NodeInfo)e.Node.Tag;

			uint	arrayNum	= 0;
			uint	arrayDim_1	= 0;
			uint	arrayDim_2	= 0;
			uint	arrayDim_3	= 0;

			ushort	dataType	= 0;

			// Members carry a single ArrayDim, so they count as one-dimensional. Tags report up to
			// three bounds through ArrayData.
			if( info.IsChild )
			{
				dataType		= ((SubEntry)info.Tag).DataType;
				arrayDim_1		= ((SubEntry)info.Tag).ArrayDim;
				if(arrayDim_1 > 0)	arrayNum = 1;
			}
			else
			{
				TagEntry	te	= (TagEntry)info.Tag;
				arrayNum		= te.ArrayData.NumOfDim;
				dataType		= te.DataType;
				if(arrayNum > 0)	arrayDim_1		= te.ArrayData.Dim0;
				if(arrayNum > 1)	arrayDim_2		= te.ArrayData.Dim1;
				if(arrayNum   == 3)	arrayDim_3		= te.ArrayData.Dim2;
			}

			// LINT_TC is not expanded for bit devices. Its placeholder has already been cleared,
			// so the node is left with no children.
			if(Group == "guibitdevice" && m_DriverStorage.GetDataType( dataType ).Name=="LINT_TC")
				return;

			// The first expansion of an array lists its elements. Those element nodes have
			// IsArrayInfo set, so expanding one goes to the structure branch below instead of
			// listing elements again.
			if( arrayNum != 0   &&   true != info.IsArrayInfo )
			{
				switch( arrayNum )
				{
					case 1:
						for( uint i = 0 ; i < arrayDim_1 ; i++ )
						{
							string strName = System.String.Format( "[{0}]", i );
							TreeNode node = e.Node.Nodes.Add(strName) ;
							NodeInfo prop = new NodeInfo();
							prop.Index			= info.Index;
							prop.IsArrayInfo	= true;
							prop.Tag			= info.Tag;
							prop.IsChild		= info.IsChild;
							node.Tag			= prop;
							node.ForeColor = Color.DarkSlateGray;
							// Every element gets a placeholder. When expanded, AddDataType adds
							// the element type's members, or none if the type has no sub-items.
							node.Nodes.Add( "DummyNode" ).Tag = null;	// A dummy node is added.
						}
						break;
					case 2:
						for( uint i = 0 ; i < arrayDim_1 ; i++ )
						{
							for( uint j = 0 ; j < arrayDim_2 ; j++ )
							{
								string strName =  System.String.Format( "[{0},{1}]", i, j );
								TreeNode node = e.Node.Nodes.Add(strName) ;
								NodeInfo prop = new NodeInfo();
								prop.Index			= info.Index;
								prop.IsArrayInfo	= true;
								prop.Tag			= info.Tag;
								prop.IsChild		= info.IsChild;
								node.Tag			= prop;
								node.ForeColor = Color.DarkSlateGray;
								node.Nodes.Add( "DummyNode" ).Tag = null;	// A dummy node is added.
							}
						}
						break;
					case 3:
						for( uint i = 0 ; i < arrayDim_1 ; i++ )
						{
							for( uint j = 0 ; j < arrayDim_2 ; j++ )
							{
								for( uint k = 0 ; k < arrayDim_3 ; k++ )
								{
									string strName =  System.String.Format( "[{0},{1},{2}]", i, j, k );
									TreeNode node = e.Node.Nodes.Add(strName) ;
									NodeInfo prop = new NodeInfo();
									prop.Index			= info.Index;
									prop.IsArrayInfo	= true;
									prop.Tag			= info.Tag;
									prop.IsChild		= info.IsChild;
									node.Tag			= prop;
									node.ForeColor = Color.DarkSlateGray;
									node.Nodes.Add( "DummyNode" ).Tag = null;	// A dummy node is added.
								}
							}
						}
						break;
				}
			}
			//  Struct or TEXT.
			else
			{
				// Member nodes are created from the type's SubItems. Their NodeInfo keeps the
				// owning tag's storage index.
				DataTypeEntry dtEntry	= m_DriverStorage.GetDataType( dataType );
				AddDataType( dtEntry, e.Node );
			}
		}
		/// <summary>
		/// Rebuilds the tag-name text from the node path. Array-element nodes add their bracket
		/// text directly and other nodes add "." plus their name without its array suffix. Example:
		/// "Prog" → "Tag" → "[1]" → "Val" gives "Prog.Tag[1].Val".
		/// </summary>
		private void UpdateTagNameBox(TreeNode node)
		{
			// Each append below raises TextChanged. With the flag cleared, those calls only update
			// the dimension and bit controls and do not search the tree again.
			m_bUpdateSelection		= false;

			TreeNode	tn	= node;
			Stack	stackTagName	= new Stack();
			// Walks up to the root, pushing each level. The root's own name is written separately
			// below.
			while( tn.Parent != null )
			{
				if( ((NodeInfo)tn.Tag).IsArrayInfo )
					stackTagName.Push(               tn.Text );
				else
					stackTagName.Push( "." + DriverStorage.RemoveArrayData( tn.Text ) );
				tn				= tn.Parent;
			}
			// The root's name has its array suffix removed and has no leading dot.
			tbTagName.Text	= DriverStorage.RemoveArrayData( tn.Text );

			// A Stack enumerates from the last item pushed, which is the level just below the
			// root, so the parts are appended in root-to-leaf order.
			IEnumerator	ee	= stackTagName.GetEnumerator();
			while( ee.MoveNext() )       tbTagName.Text += ee.Current.ToString();

			// The flag is restored so that later typing searches the tree again.
			m_bUpdateSelection		= true;
		}
		/// <summary>
		/// Mirrors a tree selection into the tag-name box, except while TextChanged is moving the
		/// selection itself.
		/// </summary>
		private void tvEntryList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(!m_bUpdateText)	return;
			UpdateTagNameBox( e.Node );
		}
		/// <summary>
		/// Shows the hovered node's text and data-type name as a tooltip. Scope nodes, placeholders
		/// and empty space clear it.
		/// </summary>
		private void tvEntryList_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode	tn = tvEntryList.GetNodeAt( e.X, e.Y);

			string		rstrToolTip = "";
			bool isNode = false;

			if(tn != null)
		 	{
				NodeInfo	ni = (NodeInfo)tn.Tag;
				DataTypeEntry dtEnt = null;
				// Placeholder nodes have a null Tag, and scope nodes have a NodeInfo with no
				// entry. Both fall through to the clear at the end.
				if(ni != null)
				{
					if(ni.Tag is TagEntry)
					{
						TagEntry tagEnt		= (TagEntry)ni.Tag;
						dtEnt				= m_DriverStorage.GetDataType( (int)tagEnt.DataType );
						isNode = true;
					}
					else if(ni.Tag is SubEntry)
					{
						SubEntry subEnt		= (SubEntry)ni.Tag;
						dtEnt				= m_DriverStorage.GetDataType( (int)subEnt.DataType );
						isNode = true;
					}
					if( isNode )
					{
						rstrToolTip			= tn.Text + "  " + this.m_RM.GetString("TIP_DATATYPE") +     dtEnt.Name;
						// The tooltip is set again only when its text changes, so moving within
						// one node does not reset it.
						if(rstrToolTip     !=   ttTagInformation.GetToolTip(tvEntryList))
							ttTagInformation.SetToolTip(tvEntryList, rstrToolTip);
						return;
					}
				}
			}
			// Reached when the cursor is over no node, or over a node with no tag or member entry.
			ttTagInformation.SetToolTip(tvEntryList,       "");
		}
	}
}
