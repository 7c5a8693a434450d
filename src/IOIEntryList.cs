using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;  // Enable internationalization
using System.Resources;      // Enable internationalization
using System.Reflection;     // Enable internationalization


namespace BradeVel.Drivers.ROC_ETIP
{
	/// <summary>
	/// Summary description for IOIEntryList.
	/// Form to display and manipulate a list of InputOutputItemEntries using IOIEntry forms.
	/// </summary>
	public partial class IOIEntryList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Label lblStatus;
		private IContainer components;
		private Button btOK;
		private Button btCancel;
		private Button btAddTag;
		private ToolTip ttTagInformation;
		private ListBox lbEntryList;
		private TextBox txtName;
		private Button btEdit;
		private Button btDelete;
		private SeparatorComboBox cboFilter;
		private Label lblTagDataName;
		private Label lblFilter;
		private Button btView;
		private Label lblMode;
		private RadioButton radioTag;
		private RadioButton radioDataType;
		private GroupBox groupBox1;
		private Label lblStats;
		private Label lblScope;
		private ComboBox cmbScope;
		private Label lblVer;
		private ComboBox cmbVer;
		private CheckBox chkEnable;

		private DriverStorage m_DriverStorage = null;
		private EXTFile m_EXTFile = null;
		private XMLFile m_XMLSettings = null;
		ResourceManager m_RM = null;       // For internationalization

		private MachineLANControl m_MachineLANControl = null;
		private bool m_bCustomFilter = false;        // User defined Filter?
		private bool m_bDataTypeMode = false;        // Does this form offer a DataType Mode for assigning IOI?
		private bool m_bNewEntry;                    // Is this a new entry? Check
		private IOI_CHANGED_VALUE m_Changed = 0;     // Was the Tag Element changed
		private ArrayList m_ListTag = null;          // Array index and Tag name list
		private ArrayList m_ScopeExpandList = null;  // List for item in the Scope CboBox
		private bool m_bEnableEdit = true;           // If true, it's allowed to modify the form.

		private Button btImport;
		private Button btExport;
		private ArrayList m_ScopeTagCountList = null;
		private bool m_bSupportRenameVariable = true;

		private string m_StrToolTip;
		/// <summary>
		/// -1 means no list item currently has its tooltip shown.
		/// </summary>
		private int m_ToolTipIndex = -1;

		private ArrayList m_UsedTagList = null;
		private bool m_bInUseTagChanged = false;
		private bool m_bStopTrackInUseTag = true;
		private bool m_bChangeEnable = false;
		private Button btOptimize;
		//change according to 'normal' or 'sequential' mode
		char cSeparatorComma = ',';
		char cSeparatorSemicolon = ';';
		char cSeparatorTab = '\t';

		// Need to remember the height of the LBItem so that the mouse can hover over it for the ToolTips
		private int m_LBItemHeight = -1;

		private CheckState m_OrigCheckState;
		// in ol38x, some tags can't be writable, but can delete
		// keep the original enable state to so that it won't be changed arbitrarily
		bool[] m_bTagDisableStates;
		private bool bInChanging = false;

		#region Custom Properties
		public IOI_CHANGED_VALUE Changed
		{
			get
			{
				return m_Changed;
			}
			set
			{
				m_Changed = value;
			}
		}

		public bool InUseTagChanged
		{
			get
			{
				return m_bInUseTagChanged;
			}
		}
		#endregion

		#region Constructor
		public IOIEntryList(
			ArrayList usedTagList, MachineLANControl ctl
			)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			m_MachineLANControl = ctl;
			m_EXTFile = null;         // CONTROL.EXT file
			m_XMLSettings = null;

			// ctl must be non-null, and its ModelIndex selects the storage for this form.
			m_DriverStorage = new DriverStorage(m_MachineLANControl.ModelIndex);
			// Same base name as the IOIFile string table, so both read messages from the
			// namespace's String resources.
			m_RM = new ResourceManager(       // For internationalization
				this.GetType().Namespace + ".String",
				Assembly.GetExecutingAssembly());
			m_ListTag = new ArrayList();      // Array index and Tag name list

			m_UsedTagList = usedTagList;
			// m_bEnableEdit still holds its field initializer here, so tracking of in-use tags
			// stops only when the list passed in is empty. usedTagList must not be null because
			// Count is read.
			m_bStopTrackInUseTag = !m_bEnableEdit || usedTagList.Count == 0 ? true : false;
			btOptimize.Enabled = m_bEnableEdit && !m_bStopTrackInUseTag;
			// The Optimize button gets its enabled state from the same rule but is hidden, so it
			// cannot be used from this form.
			btOptimize.Visible = false;
		}
		#endregion
	}

}
