/*
 * Shows a Windows Forms dialog that views, creates or edits a data type held in a DriverStorage. A
 * type is either a structure of named members or a custom string with a maximum character count.
 * Initialize must run before the dialog is shown: it fills the name combo with predefines, builds
 * the list of types offered in the grid's type column, creates the member table, loads an existing
 * type and sets the read-only state. The name combo's events track the entered name, switch to
 * predefined mode and block disabled predefines. On OK the grid or custom-string settings become
 * an argument list that is checked and passed to AddDataType, with the edited type deleted first
 * and restored on failure.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using System.Data;
using System.Reflection;
using System.Globalization;

namespace BradeVel.Drivers.ROC_ETIP
{
	///<summary>
	///	Dialog to view and edit a data type.
	///</summary>
	public class DataType : System.Windows.Forms.Form, DataTypeDlg
	{
		#region Instance Variables

		private ResourceManager m_RM;		// Local ResourceManager for the String.rc file

		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Label lbDataTypeName;
		private System.Windows.Forms.Label lbMembersList;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btPasteMembers;
		private System.Windows.Forms.DataGrid dgStructMembers;
		private System.Windows.Forms.ComboBox comboName;

		/// <summary>
		/// Storage that all types are read from and written to; set by Initialize and needed by
		/// every later handler.
		/// </summary>
		DriverStorage m_DriverStorage = null;
		/// <summary>
		/// Member table bound to the grid, with columns DataType, Name and Array; its rows are read
		/// on OK to build the type's argument list.
		/// </summary>
		DataTable m_DataTable = null;
		/// <summary>
		/// Name last accepted for the type: it starts as the name given to Initialize and is
		/// updated by comboName_Leave.
		/// </summary>
		string m_DataTypeName = "";
		/// <summary>
		/// Combo text as of the last Leave, used to restore the text after a disabled predefine is
		/// picked and to detect a changed selection.
		/// </summary>
		string m_ComboEditStr = "";
		/// <summary>
		/// Name of the type being edited, or empty for a new type; when it is non-empty, OK deletes
		/// the old type and keeps a copy to restore it.
		/// </summary>
		string m_OrigName = "";
		/// <summary>
		/// Item height of the name combo, -1 until the first MeasureItem computes it.
		/// </summary>
		int m_CBItemHeight = -1;

		/// <summary>
		/// ComboData list bound to the grid's type combo: base types first, then user types.
		/// </summary>
		ArrayList m_ComboDataList = null;
		bool m_bReadOnly = false;
		/// <summary>
		/// Set when the entered name matches a predefine; it forces read-only mode and makes OK
		/// call AddPredefined.
		/// </summary>
		bool m_bPredefined = false;
		/// <summary>
		/// Read-only state requested by Initialize; while set, SetReadOnly cannot switch read-only
		/// off.
		/// </summary>
		bool m_bViewMode = false;
		/// <summary>
		/// True only while Initialize runs, so the combo handlers neither show messages nor run the
		/// Leave logic.
		/// </summary>
		bool m_bInitialize = false;

		private System.Windows.Forms.CheckBox chkCustomStr;
		private System.Windows.Forms.Label lblMaxChar;
		private System.Windows.Forms.NumericUpDown udMaxChar;

		/// <summary>
		/// One flag per predefine in comboName.Items, filled by PopulateControlWithPredefines; a
		/// false entry is drawn gray and cannot be chosen or reused as a name.
		/// </summary>
		bool[] m_PreDTEnabled = null;

		#endregion

		#region Lifetimes

		///<summary>
		///	Constructor.
		///</summary>
		public DataType(
			)
		{
			// Controls must exist before Initialize or any handler touches them.
			InitializeComponent();

			// Get the string translation resources
			string resName = string.Format ("{0}.String", GetType().Namespace);
			// Resource base name is "<namespace>.String" in this assembly; every title and message
			// text comes from it.
			m_RM = new ResourceManager(resName, Assembly.GetExecutingAssembly());
		}

		///<summary>
		///	Disposes of the resources (other than memory) used by the Form.
		///</summary>
		///<param name="disposing">
		///	true if managed resources should be disposed; otherwise, false.
		///</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		///<summary>
		///	Required method for Designer support.
		///</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataType));
			this.lbDataTypeName = new System.Windows.Forms.Label();
			this.dgStructMembers = new System.Windows.Forms.DataGrid();
			this.lbMembersList = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.btPasteMembers = new System.Windows.Forms.Button();
			this.comboName = new System.Windows.Forms.ComboBox();
			this.chkCustomStr = new System.Windows.Forms.CheckBox();
			this.lblMaxChar = new System.Windows.Forms.Label();
			this.udMaxChar = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.dgStructMembers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udMaxChar)).BeginInit();
			this.SuspendLayout();
			// 
			// lbDataTypeName
			// 
			resources.ApplyResources(this.lbDataTypeName, "lbDataTypeName");
			this.lbDataTypeName.Name = "lbDataTypeName";
			// 
			// dgStructMembers
			// 
			this.dgStructMembers.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.dgStructMembers.CaptionVisible = false;
			this.dgStructMembers.DataMember = "";
			this.dgStructMembers.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dgStructMembers.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dgStructMembers, "dgStructMembers");
			this.dgStructMembers.Name = "dgStructMembers";
			this.dgStructMembers.PreferredColumnWidth = 87;
			// 
			// lbMembersList
			// 
			resources.ApplyResources(this.lbMembersList, "lbMembersList");
			this.lbMembersList.Name = "lbMembersList";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.Name = "btCancel";
			// 
			// btOK
			// 
			resources.ApplyResources(this.btOK, "btOK");
			this.btOK.Name = "btOK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btPasteMembers
			// 
			resources.ApplyResources(this.btPasteMembers, "btPasteMembers");
			this.btPasteMembers.Name = "btPasteMembers";
			this.btPasteMembers.Click += new System.EventHandler(this.btPasteMembers_Click);
			// 
			// comboName
			// 
			this.comboName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			resources.ApplyResources(this.comboName, "comboName");
			this.comboName.Name = "comboName";
			this.comboName.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboName_DrawItem);
			this.comboName.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.comboName_MeasureItem);
			this.comboName.Leave += new System.EventHandler(this.comboName_Leave);
			this.comboName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboName_KeyPress);
			this.comboName.SelectedValueChanged += new System.EventHandler(this.comboName_SelectedValueChanged);
			// 
			// chkCustomStr
			// 
			resources.ApplyResources(this.chkCustomStr, "chkCustomStr");
			this.chkCustomStr.Name = "chkCustomStr";
			this.chkCustomStr.CheckedChanged += new System.EventHandler(this.chkCustomStr_CheckedChanged);
			// 
			// lblMaxChar
			// 
			resources.ApplyResources(this.lblMaxChar, "lblMaxChar");
			this.lblMaxChar.Name = "lblMaxChar";
			// 
			// udMaxChar
			// 
			resources.ApplyResources(this.udMaxChar, "udMaxChar");
			this.udMaxChar.Maximum = new decimal(new int[] {
															   400,
															   0,
															   0,
															   0});
			this.udMaxChar.Minimum = new decimal(new int[] {
															   1,
															   0,
															   0,
															   0});
			this.udMaxChar.Name = "udMaxChar";
			this.udMaxChar.Value = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			// 
			// DataType
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.chkCustomStr);
			this.Controls.Add(this.comboName);
			this.Controls.Add(this.btPasteMembers);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.lbMembersList);
			this.Controls.Add(this.dgStructMembers);
			this.Controls.Add(this.lbDataTypeName);
			this.Controls.Add(this.udMaxChar);
			this.Controls.Add(this.lblMaxChar);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DataType";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.dgStructMembers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udMaxChar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Prepares the dialog for a new, editable type with an empty name.
		/// </summary>
		public void Initialize(DriverStorage driverStorage)
		{
			Initialize(driverStorage, "", false);
		}

		public void Initialize(DriverStorage driverStorage, string dataTypeName, bool bReadOnly)
		{
			m_bInitialize = true;

			m_DriverStorage = driverStorage;

			// Populate comboName
			m_DriverStorage.PopulateControlWithPredefines(comboName.Items, ref m_PreDTEnabled);

			// The flag is always true here, so both counts drop by one and user-type indices are
			// read one higher. With BaseTypeCount 10 and DataTypeCount 15, names 0 to 8 are added
			// as base types and 10 to 14 as user types, and index 9 appears in neither list.
			bool bDiscardNonPublic = true;
			uint uBaseTypeCount = m_DriverStorage.BaseTypeCount;
			if (bDiscardNonPublic) --uBaseTypeCount;
			uint uDataTypeCount = m_DriverStorage.DataTypeCount;
			if (bDiscardNonPublic) --uDataTypeCount;

			ArrayList tempArrayList = new ArrayList((int)uBaseTypeCount);
			for (int i = 0; i < uBaseTypeCount; i++)
				tempArrayList.Add(new ComboData(m_DriverStorage.DataTypeName(i)));

			// Only the base types are ordered by CompareClass. User types follow in storage order
			// and leave out the type being edited, so it is not offered as a member type of
			// itself.
			tempArrayList.Sort(new CompareClass());
			m_ComboDataList = new ArrayList();
			m_ComboDataList.AddRange(tempArrayList);
			tempArrayList.Clear();

			if (bDiscardNonPublic) {
				for (uint i = uBaseTypeCount; i < uDataTypeCount; i++)
					if(m_DriverStorage.DataTypeName((int)i+1) != dataTypeName)
						tempArrayList.Add(new ComboData(m_DriverStorage.DataTypeName((int)i+1)));
			} else {
				for (uint i = uBaseTypeCount; i < uDataTypeCount; i++)
					if(m_DriverStorage.DataTypeName((int)i) != dataTypeName)
						tempArrayList.Add(new ComboData(m_DriverStorage.DataTypeName((int)i)));
			}

			m_ComboDataList.AddRange(tempArrayList);
			// InitGrid must follow the list build, because the grid's combo column binds to
			// m_ComboDataList.
			InitGrid();

			m_OrigName = dataTypeName;
			m_DataTypeName = dataTypeName;
			comboName.Text = m_DataTypeName;
			// For an existing type, a CustomStringSize of 0 means a structure, so its members are
			// loaded into the grid; otherwise the dialog opens in custom-string mode with the
			// stored size.
			if (m_DataTypeName.Length > 0)
			{
				DataTypeEntry dataTypeEntry = m_DriverStorage.GetDataType(m_DataTypeName);
				if (dataTypeEntry.CustomStringSize == 0) {
					chkCustomStr.Checked = false;
					SetCustomStrCtrl(false);
					EditStruct(dataTypeEntry);
				} else {
					chkCustomStr.Checked = true;
					SetCustomStrCtrl(true);
					// udMaxChar accepts only 1 to 400, and NumericUpDown throws if Value is set
					// outside that range.
					udMaxChar.Value = dataTypeEntry.CustomStringSize;
				}
			}
			else
			{
				chkCustomStr.Checked = false;
				SetCustomStrCtrl(false);
			}

			// A predefined name always opens in view mode.
			if (m_bPredefined) bReadOnly = true;

			m_bViewMode = bReadOnly;
			if (m_bViewMode) comboName.Enabled = false;
			// View mode also disables the name combo, so the name cannot be changed.
			SetReadOnly(bReadOnly);

			m_bInitialize = false;
		}

		///<summary>
		///	Prepare the structure members DataGrid.
		///</summary>
		private void InitGrid()
		{
			// Initialize Table.
			m_DataTable = new DataTable("StructureTable");
			DataColumn workCol = m_DataTable.Columns.Add();
			workCol.ColumnName = "DataType";
			// New rows default to DINT, so every row always holds some type name.
			workCol.DefaultValue = "DINT";
			workCol.DataType = Type.GetType("System.String");
			workCol = m_DataTable.Columns.Add();
			workCol.ColumnName= "Name";
			workCol.MaxLength = Define.MaxNameLength;	// The max length of the structure member is HciDriverStorage::DATA_TYPE_NAME_LENGTH_MAX - 1
			workCol.DefaultValue = "";
			workCol.DataType = Type.GetType("System.String");
			workCol = m_DataTable.Columns.Add();
			workCol.ColumnName = "Array";
			// Array is UInt16, so sizes run 0 to 65535; 0 means the member is not an array.
			workCol.DefaultValue = 0;
			workCol.DataType = Type.GetType("System.UInt16");

			// Create a DataGridTableStyle to use with the StructureTable.
			DataGridTableStyle myTableStyle = new DataGridTableStyle();
			myTableStyle.RowHeadersVisible = true;
			myTableStyle.RowHeaderWidth = 20;

			// Create a DataGridTextBoxColumn object and set its formatting properties.
			DataGridTextBoxColumn myColumnTextColumn = new DataGridTextBoxColumn();
			myColumnTextColumn.MappingName = "Name";
			myColumnTextColumn.HeaderText = m_RM.GetString("GRID_COLUMN_NAME");;
			myColumnTextColumn.Width = 110;
			myColumnTextColumn.TextBox.BackColor = Color.White;
			myColumnTextColumn.TextBox.Enabled = !m_bReadOnly;

			// Add this DataGridColumnStyle object to the DataGridTableStyle.
			myTableStyle.GridColumnStyles.Add(myColumnTextColumn);
			DataGridComboBoxColumn comboColumn = new DataGridComboBoxColumn();
			// The column's combo is parented to the form and bound to the ComboData list, with the
			// DataType property as both displayed text and value.
			comboColumn.comboBox.Parent = this;
			comboColumn.comboBox.DataSource = m_ComboDataList;
			comboColumn.comboBox.DisplayMember = "DataType";
			comboColumn.comboBox.ValueMember = "DataType";
			comboColumn.comboBox.Enabled = !m_bReadOnly;

			// Create a DataGridComboBoxColumn object and set its formatting properties.
			comboColumn.MappingName = "DataType";
			comboColumn.HeaderText = m_RM.GetString("GRID_COLUMN_DATATYPE");;
			comboColumn.Width = 110;

			// Add this DataGridColumnStyle object to the DataGridTableStyle.
			myTableStyle.GridColumnStyles.Add(comboColumn);
			myColumnTextColumn = new DataGridTextBoxColumn();
			myColumnTextColumn.MappingName = "Array";
			myColumnTextColumn.HeaderText = m_RM.GetString("GRID_COLUMN_ARRAY");; 
			myColumnTextColumn.Width = 65;
			myColumnTextColumn.TextBox.BackColor = Color.White;
			myColumnTextColumn.TextBox.Enabled = !m_bReadOnly;

			// Add the DataGridColumnStyle objects to the DataGridTableStyle.
			myTableStyle.GridColumnStyles.Add(myColumnTextColumn);
			// Exactly one style stays on the grid, and SetReadOnly relies on it being
			// TableStyles[0].
			dgStructMembers.TableStyles.Clear();
			dgStructMembers.TableStyles.Add(myTableStyle);
			dgStructMembers.DataSource = m_DataTable;
			// The style takes effect only because its MappingName equals the table name
			// "StructureTable".
			myTableStyle.MappingName = "StructureTable";
		}

		/// <summary>
		/// Switches between custom-string controls (label and up-down) and structure controls
		/// (grid, list label and paste button); grid data is left untouched.
		/// </summary>
		private void SetCustomStrCtrl(bool bCustomStrMode)
		{
			lblMaxChar.Visible = bCustomStrMode;
			udMaxChar.Visible = bCustomStrMode;

			dgStructMembers.Visible = !bCustomStrMode;
			lbMembersList.Visible	= !bCustomStrMode;
			btPasteMembers.Enabled	= !bCustomStrMode;
		}

		/// <summary>
		/// Shows the dialog modally and returns its result.
		/// </summary>
		public DialogResult ShowDialogEx ()
		{
			return this.ShowDialog();
		}


		#region Properties

		///<summary>
		///  Called to set the read-only state of the controls.
		///</summary>
		private void SetReadOnly(bool bReadOnly)
		{
			// Translate the global into a state we can use here
			if (m_bViewMode) bReadOnly = true;

			// Nothing? Then exit.
			if (m_bReadOnly == bReadOnly)
				return;

			// Keep our copy
			m_bReadOnly = bReadOnly;

			// Set some controls
			if (m_bReadOnly) 	this.Text = m_RM.GetString("STRUCTURE_VIEW_TITLE");
			else				this.Text = m_RM.GetString("STRUCTURE_EDIT_TITLE");

			// Take care of the dgStructMembers grid
			DataGridTableStyle tableStyle = this.dgStructMembers.TableStyles[0];

			// Setup the table
			(dgStructMembers.DataSource as DataTable).DefaultView.AllowNew		= !m_bReadOnly;
			(dgStructMembers.DataSource as DataTable).DefaultView.AllowEdit		= !m_bReadOnly;
			(dgStructMembers.DataSource as DataTable).DefaultView.AllowDelete	= !m_bReadOnly;

			// Setup the style
			tableStyle.ReadOnly					= m_bReadOnly;

			// Setup all of the columns
			((DataGridTextBoxColumn)(tableStyle.GridColumnStyles["Name"])).TextBox.Enabled		= !m_bReadOnly;
			((DataGridTextBoxColumn)(tableStyle.GridColumnStyles["Array"])).TextBox.Enabled		= !m_bReadOnly;
			((DataGridComboBoxColumn)(tableStyle.GridColumnStyles["DataType"])).comboBox.Enabled= !m_bReadOnly;
			// SetCustomStrCtrl writes the same Enabled flag, so whichever of the two runs last
			// decides the paste button's state.
			btPasteMembers.Enabled																= !m_bReadOnly;

			udMaxChar.Enabled																	= !m_bReadOnly;
			chkCustomStr.Enabled																= !m_bReadOnly;
		}

		// Add members to the grid
		private void EditStruct(DataTypeEntry dataTypeEntry)
		{
			// Replaces all rows with the entry's members; each member's numeric type is resolved
			// to its name through GetDataType.
			m_DataTable.Rows.Clear();

			foreach (SubEntry sub in dataTypeEntry.SubItems)
			{
				DataRow dataRow = m_DataTable.NewRow();
				dataRow["Name"]			= sub.Name;
				dataRow["DataType"]		= m_DriverStorage.GetDataType((int)sub.DataType).Name;
				dataRow["Array"]		= sub.ArrayDim.ToString();
				m_DataTable.Rows.Add(dataRow);
			}

			// Set focus to the grid
			dgStructMembers.TabIndex = 0;
		}

		/// <summary>
		/// Only letters, digits, '_' , ':' and control keys reach the combo. Text that arrives
		/// without key presses is still checked by IsValidName on OK.
		/// </summary>
		private void comboName_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsControl(e.KeyChar)
				&& !Char.IsLetterOrDigit(e.KeyChar)
				&& e.KeyChar != '_'
				&& e.KeyChar != ':'
				)
				e.Handled = true;
		}

		/// <summary>
		/// Checks run in order: name validity, predefined shortcut, read-only close,
		/// disabled-predefine clash, building the arguments, existing-type lookup, built-in and
		/// in-use blocks, then the edit path. Each failed check shows a message, or returns
		/// silently, and leaves the dialog open.
		/// </summary>
		private void btOK_Click(object sender, EventArgs e)
		{
			uint typeIndex = 0;

			// Check if data type name can be manipulated or contains invalid characters.
			if (!DriverStorage.IsValidName(comboName.Text, false))
			{
				MessageBox.Show(
				m_RM.GetString("STRUCTURE_NAME_LENGTH"),
				m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
				MessageBoxButtons.OK, MessageBoxIcon.Hand
				);
				comboName.Focus();
				return;
			}

			// A predefined type is added by name alone, and the grid contents are ignored.
			if (this.m_bPredefined)
			{
				m_DriverStorage.AddPredefined(this.comboName.Text);
				this.DialogResult = DialogResult.OK;
				Close();
				return;
			}

			// In read-only mode OK only closes the dialog, with Cancel as its result.
			if (m_bReadOnly)
			{
				this.DialogResult = DialogResult.Cancel;
				Close();
				return;
			}

			for(int i=0; i<comboName.Items.Count; i++)
			{
				// The comparison is case-insensitive, so "myType" clashes with a disabled
				// predefine "MYTYPE"; m_PreDTEnabled must have one entry per combo item.
				if (!m_PreDTEnabled[i] && (comboName.Items[i] as string).ToUpper() == comboName.Text.ToUpper())
				{
					MessageBox.Show(
						m_RM.GetString("NAME_USED_BY_PREDEFINES"),
						m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
						MessageBoxButtons.OK, MessageBoxIcon.Hand
						);
					comboName.Focus();
					return;
				}
			}

			ArrayList arg = null;			// from type name parameter
			int iRows = 0;

			if (chkCustomStr.Checked)
			{
				// A custom string is sent as three entries: name, the "!!!" marker and the size,
				// e.g. ["MYSTR", "!!!", "82"].
				arg = new ArrayList(3);
				arg.Add(comboName.Text);
				arg.Add("!!!");
				arg.Add(udMaxChar.Value.ToString());
			}
			else
			{
				// Get the number of rows in the data grid
				iRows = m_DataTable.Rows.Count;
				if (iRows < 1)
				{
					MessageBox.Show(m_RM.GetString("DATATYPE_HAS_NO_MEMBER"), m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
						MessageBoxButtons.OK, MessageBoxIcon.Hand
						);
					return;
				}

				// start building the type name string for the platform here
				arg = new ArrayList(1 + iRows * 2);
				arg.Add(comboName.Text);

				CultureInfo culture = new CultureInfo("en-US", false);

				// Start a for loop for the members of the grid.
				for (int i=0; i<iRows; i++)
				{
					arg.Add(m_DataTable.Rows[i]["Name"].ToString());
					int arrayDim;
					// An empty or non-numeric Array cell is treated as 0, meaning no array.
					try
					{
						arrayDim = int.Parse(m_DataTable.Rows[i]["Array"].ToString(), culture.NumberFormat);
					}
					catch
					{
						arrayDim = 0;
					}

					// A row DINT with Array 5 becomes "DINT[5]", and with Array 0 plain "DINT".
					// Two rows can yield ["POINT", "X", "DINT", "Y", "REAL[4]"].
					if (arrayDim > 0)
						arg.Add(	m_DataTable.Rows[i]["DataType"].ToString() + "["
						+ arrayDim.ToString() + "]"	);
					else
						arg.Add(m_DataTable.Rows[i]["DataType"].ToString());
				}
			}

			bool bExistingType = false;

			// The lookup runs only for a new or renamed type. A case-insensitive match takes the
			// stored spelling and index, so "point" becomes "POINT".
			if (m_OrigName == "" || arg[0].ToString().ToUpper() != m_OrigName.ToUpper())
			{
				// explicit identification of the new type
				for (uint i = 0; i < m_DriverStorage.DataTypeCount; i++)
				{
					if (arg[0].ToString().ToUpper() == m_DriverStorage.DataTypeName((int) i).ToUpper()) {
						arg[0] = m_DriverStorage.DataTypeName((int) i);
						comboName.Text = arg[0].ToString();
						bExistingType = true;
						typeIndex = i;
						break;
					}
				}
			}

			// Prevent user from modifying an existing built-in type.
			if (bExistingType && typeIndex < m_DriverStorage.BaseTypeCount)
			{
				MessageBox.Show(m_RM.GetString("BUILTIN_TYPE_NOT_CHANGABLE"), m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
					MessageBoxButtons.OK, MessageBoxIcon.Hand
					);
				comboName.Focus();
				return;
			}

			// Prevent user from modifying an existing data type which is being used.
			if (bExistingType && m_DriverStorage.IsDataTypeInUse((ushort) typeIndex))
			{
				MessageBox.Show(m_RM.GetString("IOI_MSG_STRUCTURE_USED"), m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation
					);
				comboName.SelectAll();
				comboName.Focus();
				return;
			}

			// Figure out if this will not just be a "modify" but also a switch between
			// user defined and metadefined.
			ArrayList origArg = null;
			// This block runs only when an existing type is being edited, so its member checks
			// never run for a new type.
			if (m_OrigName != "")
			{
				// find ':' in both new an old datatypename
				int colon    = comboName.Text.IndexOf(':');
				int colonOld = m_OrigName.IndexOf(':');

				string msg = null;

				// A colon appearing in or disappearing from the name needs the user's
				// confirmation; answering No aborts.
				if (colon != -1 && colonOld == -1) {
					msg = m_RM.GetString("UD2MD_NAME_EXCHANGE");
					// udchar2 -> someone:udchar2
				}
				else if (colon == -1 && colonOld != -1) {
					msg = m_RM.GetString("MD2UD_NAME_EXCHANGE");
					// big:int -> int
				}

				if ((msg != null) &&
					MessageBox.Show(msg, m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) {
					comboName.Focus();
					return;
				}
				// If the user says "Yes", we delete the type with the old datatypename

				if (!chkCustomStr.Checked) {
					// User defined type:
					// Check all sub-items for consistent name and type, otherwise DriverFilter.dll will crash.
					int iSubItems = (arg.Count - 1) / 2;
					DataTypeEntry subEntry = new DataTypeEntry();
					subEntry.Name = (string) arg[0];
					subEntry.SubItems = new ArrayList(iSubItems);
					for (int i = 0; i < iSubItems; i++) {
						SubEntry subItem = new SubEntry();
						subItem.Name = arg[i*2+1].ToString();
						if (!DriverStorage.IsValidName(subItem.Name, false))
						{
							MessageBox.Show(
								m_RM.GetString("SUBENTRY_HAS_INVALID_NAME") + subItem.Name,
								m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation
								);
							return;
						}
						foreach (SubEntry subi in subEntry.SubItems) {
							if (subItem.Name.ToUpper() == subi.Name.ToUpper()) {
								MessageBox.Show(
									m_RM.GetString("SUBENTRY_REDUNDENT") + subItem.Name,
									m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
									MessageBoxButtons.OK,
									MessageBoxIcon.Exclamation
									);
								return;
							}
						}

						if (m_DriverStorage.ParseDataTypeString( subEntry.Name, arg[i*2+2].ToString()
							, ref subItem) != DATATYPE_ERR.VALID)
							return;
						subEntry.SubItems.Add(subItem);
					}
				}

				// Keep the original type, to add it again if the modified one can't be added.
				DataTypeEntry origEntry = m_DriverStorage.GetDataType(m_OrigName);
				origArg = new ArrayList();
				origArg.Add(origEntry.Name);
				if (origEntry.CustomStringSize != 0)
				{
					origArg.Add("!!!");
					origArg.Add(origEntry.CustomStringSize.ToString());
				}
				foreach (SubEntry sub in origEntry.SubItems)
				{
					origArg.Add(sub.Name);
					origArg.Add(m_DriverStorage.DataTypeName(sub.DataType) + (sub.ArrayDim > 0 ? "[" + sub.ArrayDim + "]" : ""));
				}
				// The old type is removed before the add, so the same name can be added again.
				m_DriverStorage.DeleteDataType(m_OrigName, true);
			}

			// determine if to create a new type Id or to reuse the one from a predefined type.
			bool bNewId = false;
			// The current text is compared with the name last accepted by comboName_Leave. A new
			// Id is used when that name was non-empty and differs, or when it was empty and no
			// stored type matched.
			if (((comboName.Text.ToUpper() != m_DataTypeName.ToUpper()) && m_DataTypeName != "")
				|| (!bExistingType && m_DataTypeName == ""))
				bNewId = true;

			// Success closes the dialog with OK. On failure the dialog stays open and any deleted
			// original is added back from origArg.
			if (m_DriverStorage.AddDataType(arg, bNewId, out typeIndex))
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
			else if (origArg != null)
			{
				bool bInUseChanged;
				m_DriverStorage.AddDataType(origArg, out bInUseChanged);
			}
		}


		// Fill the grid with the members pasted from the clipboard
		private void btPasteMembers_Click(object sender, EventArgs e)
		{
			// Clipboard text is read as one member per line in the form name<TAB>type[n], e.g.
			// "Speed\tREAL[3]" becomes Name Speed, DataType REAL, Array 3.
			IDataObject dobj = Clipboard.GetDataObject();
			if (dobj.GetDataPresent(DataFormats.Text))
			{
				string[] rows = dobj.GetData(DataFormats.Text).ToString().Split('\n');

				uint len = (uint)rows.Length;
				int arrayBracket, arrayBracketClose;
				string arrayDim;
				ushort arrayDimValue;
				// Existing rows are cleared even when no pasted line turns out to be usable.
				this.m_DataTable.Clear();

				bool bInvalidType = false;
				for (uint i=0; i<len; i++)
				{
					string[] cols = rows[i].Split('\t');
					if (cols.Length > 1)
					{
						string member = cols[0].Trim();
						// Lines with fewer than two columns or an empty name are skipped.
						if (member.Length == 0) continue;

						DataRow newRow = this.m_DataTable.NewRow();

						newRow["Name"] = member;

						// Lines are split on '\n' only, so this removes the '\r' that Windows line
						// endings leave behind.
						string dataType = cols[1].TrimEnd('\n', '\r', '\t');
						// Check if the type has array declaration
						if ((arrayBracket = dataType.IndexOf('[')) == -1)
						{
							newRow["Array"] = "0";
						}
						else if ((arrayBracketClose = dataType.IndexOf(']')) == -1
							|| arrayBracketClose < arrayBracket)
						{	// Bad string: [ exists but no ] or ] before [; Ignore the row
							continue;
						}
						else
						{	// OK, get the number to see if this is an array
							arrayDim = dataType.Substring(arrayBracket + 1, arrayBracketClose - arrayBracket - 1);
							// Array sizes must fit a ushort, matching the Array column's UInt16
							// type; otherwise the line is skipped.
							if (!ushort.TryParse(arrayDim, out arrayDimValue))
								continue;	// Bad array size: ignore the row
							newRow["Array"] = arrayDim;

							// Cut off the array indices from the typeName
							dataType = dataType.Substring(0, arrayBracket);
						}

						// Convert the type name if not recognized yet
						if (this.m_DriverStorage.GetDataType(dataType) == null)
						{
							// Unknown types become DINT, and one warning is shown after the whole
							// paste.
							dataType = "DINT";
							bInvalidType = true;
						}

						// Assign the type
						newRow["DataType"]		= dataType;
						this.m_DataTable.Rows.Add(newRow);
					}
				}

				// Show a warning if there was an invalid type
				if (bInvalidType)
					MessageBox.Show(
						this.m_RM.GetString("MEMBER_DATATYPE_SET_TO_DINT"), this.m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation
						);
			}
		}

		private void comboName_SelectedValueChanged(object sender, EventArgs e)
		{
			// Setting Text or SelectedIndex below raises this event again, and the flag stops that
			// nested call.
			if (bCmbNameChanging)
				return;

			bCmbNameChanging = true;

			// When a disabled predefine is selected, Initialize restores its starting name
			// silently; at other times a warning appears and the last left text is restored. In
			// both cases the selection is cleared.
			if (comboName.SelectedIndex != -1
				&& m_PreDTEnabled != null
				&& !m_PreDTEnabled[comboName.SelectedIndex]
				)
			{
				if (this.m_bInitialize)
					comboName.Text = m_DataTypeName;
				else
				{
					MessageBox.Show(m_RM.GetString("PREDEFINE_NOT_AVAILABLE"),
							m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					comboName.Text = m_ComboEditStr;
				}
				comboName.SelectedIndex = -1;
			}

			// A changed selection is handled like leaving the control
			if (m_ComboEditStr != comboName.Text && !m_bInitialize)
				comboName_Leave(sender, e);

			bCmbNameChanging = false;
		}

		private void comboName_Leave(object sender, EventArgs e)
		{
			// Commits the combo text as the type name and returns at once if it is unchanged.
			m_ComboEditStr = comboName.Text;
			if (m_ComboEditStr == m_DataTypeName)
				return;
			
			m_DataTypeName = m_ComboEditStr;

			// Update dgStructMembers's DataSource.
			string strName = comboName.Text.ToUpper();

			// Check for predefined data type.
			ArrayList preDefineArray ;
			// Predefines are looked up by the uppercase name, and preDefineArray receives their
			// member pairs.
			if (this.m_DriverStorage.GetPredefined(strName, out preDefineArray))
			{
				// Set case.
				if (comboName.Text.ToUpper() != strName)
				{
					m_DataTypeName = strName;
					comboName.Text = strName;
					return;
				}
				comboName.Text = strName;
				m_bPredefined = true;

				// Clear the rows from dgStruct.StructureTable
				this.m_DataTable.Rows.Clear();

				SubEntry dummySub = new SubEntry();
				string type = null;
				try
				{
					// Add new rows to the DataColumn for each pair of predefines
					for (int i=0; i < preDefineArray.Count; i += 2)
					{
						DataRow dataRow		= this.m_DataTable.NewRow();
						dataRow["Name"]		= preDefineArray[i].ToString();

						type = preDefineArray[i+1].ToString();
						dummySub.ParseDataTypeArray(type, out type);
						dataRow["DataType"]	= type;
						dataRow["Array"]	= dummySub.ArrayDim.ToString();

						this.m_DataTable.Rows.Add(dataRow);
					}
				}
				catch
				{}

				// Set the dgStructMembers control read-only
				SetReadOnly(true);
			}
			else
			{
				// Not a predefined, hence OK
				SetReadOnly(false);
				// SetReadOnly(false) still leaves the dialog read-only while m_bViewMode is set.
				m_bPredefined = false;
			}

			// Set focus to the grid
			dgStructMembers.TabIndex = 0;
		}


		// Change fore and background appearance
		private void comboName_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Index -1 is the edit area and has no item to draw.
			if (e.Index == -1 || e.Index >= this.comboName.Items.Count)
				return;

			e.DrawBackground();
			if ((e.State & DrawItemState.Focus) != 0)
				e.DrawFocusRectangle();

			Brush myBrush = null;
			try
			{
				// Disabled predefines are drawn in GrayText, and all other items in the normal
				// fore color.
				myBrush = m_PreDTEnabled == null || m_PreDTEnabled[e.Index] ? new SolidBrush(e.ForeColor)
														: new SolidBrush(SystemColors.GrayText);
				e.Graphics.DrawString(this.comboName.Items[e.Index].ToString(), e.Font, myBrush, e.Bounds);

			}
			finally
			{
				// A new brush is created for every item and disposed here even if drawing throws.
				if (myBrush != null)
					myBrush.Dispose();
				myBrush = null;
			}
		}

		private void comboName_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			if (e.Index < 0 || e.Index >= this.comboName.Items.Count)
				return;

			// The height is measured once, in bold, from the first item measured and then reused
			// for every item.
			if (m_CBItemHeight == -1)
			{
				Font valueFont = new Font(comboName.Font, FontStyle.Bold);
				SizeF valueSize = e.Graphics.MeasureString(this.comboName.Items[e.Index].ToString(), valueFont);
				m_CBItemHeight = (int)Math.Ceiling(valueSize.Height);
				valueFont.Dispose();
				comboName.ItemHeight = m_CBItemHeight;
			}

			e.ItemHeight = m_CBItemHeight;
		}

		private void chkCustomStr_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only visibility changes; when the box is checked, grid rows stay in the table but OK
			// ignores them.
			SetCustomStrCtrl(chkCustomStr.Checked);
		}


		///<summary>Read only state of the dialog box</summary>
		public bool ReadOnly { get { return m_bReadOnly; } }

		///<summary>
		///	The selected/entered data type name
		///</summary>
		public string DataTypeName { get { return m_DataTypeName; } }

		/// <summary>
		/// Re-entry guard for comboName_SelectedValueChanged.
		/// </summary>
		private bool bCmbNameChanging = false;

		#endregion

		/// <summary>
		/// The interface's ShowDialog shows the dialog modally.
		/// </summary>
		System.Windows.Forms.DialogResult DataTypeDlg.ShowDialog()
		{
			return this.ShowDialog();
		}
	}

	/// <summary>
	/// Wraps a type name so the grid's combo column can bind to its DataType property; ToString
	/// returns the same name.
	/// </summary>
	public class ComboData
	{
		public ComboData(string dataType)
		{
			m_DataType = dataType;
		}
		string m_DataType;
		public string DataType { get{return m_DataType;} set{m_DataType = value;} }

		public override string ToString()
		{
			return DataType;
		}
	}
}
