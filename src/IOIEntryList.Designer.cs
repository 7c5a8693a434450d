using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
    public partial class IOIEntryList : System.Windows.Forms.Form
    {
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IOIEntryList));
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btAddTag = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.btEdit = new System.Windows.Forms.Button();
            this.ttTagInformation = new System.Windows.Forms.ToolTip(this.components);
            this.lbEntryList = new System.Windows.Forms.ListBox();
            this.lblTagDataName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.cboFilter = new BradeVel.Drivers.ROC_ETIP.SeparatorComboBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btView = new System.Windows.Forms.Button();
            this.lblMode = new System.Windows.Forms.Label();
            this.radioTag = new System.Windows.Forms.RadioButton();
            this.radioDataType = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btOptimize = new System.Windows.Forms.Button();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.btExport = new System.Windows.Forms.Button();
            this.btImport = new System.Windows.Forms.Button();
            this.lblStats = new System.Windows.Forms.Label();
            this.cmbScope = new System.Windows.Forms.ComboBox();
            this.lblScope = new System.Windows.Forms.Label();
            this.lblVer = new System.Windows.Forms.Label();
            this.cmbVer = new System.Windows.Forms.ComboBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            this.ttTagInformation.SetToolTip(this.btOK, resources.GetString("btOK.ToolTip"));
            this.btOK.Visible = ((bool)(resources.GetObject("btOK.Visible")));
            this.btOK.Click += new System.EventHandler(this.btOKClick);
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
            this.ttTagInformation.SetToolTip(this.btCancel, resources.GetString("btCancel.ToolTip"));
            this.btCancel.Visible = ((bool)(resources.GetObject("btCancel.Visible")));
            // 
            // btAddTag
            // 
            this.btAddTag.AccessibleDescription = resources.GetString("btAddTag.AccessibleDescription");
            this.btAddTag.AccessibleName = resources.GetString("btAddTag.AccessibleName");
            this.btAddTag.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btAddTag.Anchor")));
            this.btAddTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btAddTag.BackgroundImage")));
            this.btAddTag.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btAddTag.Dock")));
            this.btAddTag.Enabled = ((bool)(resources.GetObject("btAddTag.Enabled")));
            this.btAddTag.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btAddTag.FlatStyle")));
            this.btAddTag.Font = ((System.Drawing.Font)(resources.GetObject("btAddTag.Font")));
            this.btAddTag.Image = ((System.Drawing.Image)(resources.GetObject("btAddTag.Image")));
            this.btAddTag.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btAddTag.ImageAlign")));
            this.btAddTag.ImageIndex = ((int)(resources.GetObject("btAddTag.ImageIndex")));
            this.btAddTag.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btAddTag.ImeMode")));
            this.btAddTag.Location = ((System.Drawing.Point)(resources.GetObject("btAddTag.Location")));
            this.btAddTag.Name = "btAddTag";
            this.btAddTag.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btAddTag.RightToLeft")));
            this.btAddTag.Size = ((System.Drawing.Size)(resources.GetObject("btAddTag.Size")));
            this.btAddTag.TabIndex = ((int)(resources.GetObject("btAddTag.TabIndex")));
            this.btAddTag.Text = resources.GetString("btAddTag.Text");
            this.btAddTag.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btAddTag.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btAddTag, resources.GetString("btAddTag.ToolTip"));
            this.btAddTag.Visible = ((bool)(resources.GetObject("btAddTag.Visible")));
            this.btAddTag.Click += new System.EventHandler(this.btAddClick);
            // 
            // btDelete
            // 
            this.btDelete.AccessibleDescription = resources.GetString("btDelete.AccessibleDescription");
            this.btDelete.AccessibleName = resources.GetString("btDelete.AccessibleName");
            this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btDelete.Anchor")));
            this.btDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btDelete.BackgroundImage")));
            this.btDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btDelete.Dock")));
            this.btDelete.Enabled = ((bool)(resources.GetObject("btDelete.Enabled")));
            this.btDelete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btDelete.FlatStyle")));
            this.btDelete.Font = ((System.Drawing.Font)(resources.GetObject("btDelete.Font")));
            this.btDelete.Image = ((System.Drawing.Image)(resources.GetObject("btDelete.Image")));
            this.btDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btDelete.ImageAlign")));
            this.btDelete.ImageIndex = ((int)(resources.GetObject("btDelete.ImageIndex")));
            this.btDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btDelete.ImeMode")));
            this.btDelete.Location = ((System.Drawing.Point)(resources.GetObject("btDelete.Location")));
            this.btDelete.Name = "btDelete";
            this.btDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btDelete.RightToLeft")));
            this.btDelete.Size = ((System.Drawing.Size)(resources.GetObject("btDelete.Size")));
            this.btDelete.TabIndex = ((int)(resources.GetObject("btDelete.TabIndex")));
            this.btDelete.Text = resources.GetString("btDelete.Text");
            this.btDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btDelete.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btDelete, resources.GetString("btDelete.ToolTip"));
            this.btDelete.Visible = ((bool)(resources.GetObject("btDelete.Visible")));
            this.btDelete.Click += new System.EventHandler(this.btDeleteClick);
            // 
            // btEdit
            // 
            this.btEdit.AccessibleDescription = resources.GetString("btEdit.AccessibleDescription");
            this.btEdit.AccessibleName = resources.GetString("btEdit.AccessibleName");
            this.btEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btEdit.Anchor")));
            this.btEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btEdit.BackgroundImage")));
            this.btEdit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btEdit.Dock")));
            this.btEdit.Enabled = ((bool)(resources.GetObject("btEdit.Enabled")));
            this.btEdit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btEdit.FlatStyle")));
            this.btEdit.Font = ((System.Drawing.Font)(resources.GetObject("btEdit.Font")));
            this.btEdit.Image = ((System.Drawing.Image)(resources.GetObject("btEdit.Image")));
            this.btEdit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btEdit.ImageAlign")));
            this.btEdit.ImageIndex = ((int)(resources.GetObject("btEdit.ImageIndex")));
            this.btEdit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btEdit.ImeMode")));
            this.btEdit.Location = ((System.Drawing.Point)(resources.GetObject("btEdit.Location")));
            this.btEdit.Name = "btEdit";
            this.btEdit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btEdit.RightToLeft")));
            this.btEdit.Size = ((System.Drawing.Size)(resources.GetObject("btEdit.Size")));
            this.btEdit.TabIndex = ((int)(resources.GetObject("btEdit.TabIndex")));
            this.btEdit.Text = resources.GetString("btEdit.Text");
            this.btEdit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btEdit.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btEdit, resources.GetString("btEdit.ToolTip"));
            this.btEdit.Visible = ((bool)(resources.GetObject("btEdit.Visible")));
            this.btEdit.Click += new System.EventHandler(this.btEditClick);
            // 
            // lbEntryList
            // 
            this.lbEntryList.AccessibleDescription = resources.GetString("lbEntryList.AccessibleDescription");
            this.lbEntryList.AccessibleName = resources.GetString("lbEntryList.AccessibleName");
            this.lbEntryList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbEntryList.Anchor")));
            this.lbEntryList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbEntryList.BackgroundImage")));
            this.lbEntryList.ColumnWidth = ((int)(resources.GetObject("lbEntryList.ColumnWidth")));
            this.lbEntryList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbEntryList.Dock")));
            this.lbEntryList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbEntryList.Enabled = ((bool)(resources.GetObject("lbEntryList.Enabled")));
            this.lbEntryList.Font = ((System.Drawing.Font)(resources.GetObject("lbEntryList.Font")));
            this.lbEntryList.HorizontalExtent = ((int)(resources.GetObject("lbEntryList.HorizontalExtent")));
            this.lbEntryList.HorizontalScrollbar = ((bool)(resources.GetObject("lbEntryList.HorizontalScrollbar")));
            this.lbEntryList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbEntryList.ImeMode")));
            this.lbEntryList.IntegralHeight = ((bool)(resources.GetObject("lbEntryList.IntegralHeight")));
            this.lbEntryList.ItemHeight = ((int)(resources.GetObject("lbEntryList.ItemHeight")));
            this.lbEntryList.Location = ((System.Drawing.Point)(resources.GetObject("lbEntryList.Location")));
            this.lbEntryList.Name = "lbEntryList";
            this.lbEntryList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbEntryList.RightToLeft")));
            this.lbEntryList.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbEntryList.ScrollAlwaysVisible")));
            this.lbEntryList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbEntryList.Size = ((System.Drawing.Size)(resources.GetObject("lbEntryList.Size")));
            this.lbEntryList.TabIndex = ((int)(resources.GetObject("lbEntryList.TabIndex")));
            this.ttTagInformation.SetToolTip(this.lbEntryList, resources.GetString("lbEntryList.ToolTip"));
            this.lbEntryList.Visible = ((bool)(resources.GetObject("lbEntryList.Visible")));
            this.lbEntryList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbEntryList_MouseDown);
            this.lbEntryList.DoubleClick += new System.EventHandler(this.lbEntryList_DoubleClick);
            this.lbEntryList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbEntryList_MeasureItem);
            this.lbEntryList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbEntryList_MouseMove);
            this.lbEntryList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbEntryList_DrawItem);
            this.lbEntryList.SelectedIndexChanged += new System.EventHandler(this.lbEntryList_SelectedIndexChanged);
            // 
            // lblTagDataName
            // 
            this.lblTagDataName.AccessibleDescription = resources.GetString("lblTagDataName.AccessibleDescription");
            this.lblTagDataName.AccessibleName = resources.GetString("lblTagDataName.AccessibleName");
            this.lblTagDataName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTagDataName.Anchor")));
            this.lblTagDataName.AutoSize = ((bool)(resources.GetObject("lblTagDataName.AutoSize")));
            this.lblTagDataName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTagDataName.Dock")));
            this.lblTagDataName.Enabled = ((bool)(resources.GetObject("lblTagDataName.Enabled")));
            this.lblTagDataName.Font = ((System.Drawing.Font)(resources.GetObject("lblTagDataName.Font")));
            this.lblTagDataName.Image = ((System.Drawing.Image)(resources.GetObject("lblTagDataName.Image")));
            this.lblTagDataName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTagDataName.ImageAlign")));
            this.lblTagDataName.ImageIndex = ((int)(resources.GetObject("lblTagDataName.ImageIndex")));
            this.lblTagDataName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTagDataName.ImeMode")));
            this.lblTagDataName.Location = ((System.Drawing.Point)(resources.GetObject("lblTagDataName.Location")));
            this.lblTagDataName.Name = "lblTagDataName";
            this.lblTagDataName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTagDataName.RightToLeft")));
            this.lblTagDataName.Size = ((System.Drawing.Size)(resources.GetObject("lblTagDataName.Size")));
            this.lblTagDataName.TabIndex = ((int)(resources.GetObject("lblTagDataName.TabIndex")));
            this.lblTagDataName.Text = resources.GetString("lblTagDataName.Text");
            this.lblTagDataName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTagDataName.TextAlign")));
            this.ttTagInformation.SetToolTip(this.lblTagDataName, resources.GetString("lblTagDataName.ToolTip"));
            this.lblTagDataName.Visible = ((bool)(resources.GetObject("lblTagDataName.Visible")));
            // 
            // txtName
            // 
            this.txtName.AccessibleDescription = resources.GetString("txtName.AccessibleDescription");
            this.txtName.AccessibleName = resources.GetString("txtName.AccessibleName");
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtName.Anchor")));
            this.txtName.AutoSize = ((bool)(resources.GetObject("txtName.AutoSize")));
            this.txtName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtName.BackgroundImage")));
            this.txtName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtName.Dock")));
            this.txtName.Enabled = ((bool)(resources.GetObject("txtName.Enabled")));
            this.txtName.Font = ((System.Drawing.Font)(resources.GetObject("txtName.Font")));
            this.txtName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtName.ImeMode")));
            this.txtName.Location = ((System.Drawing.Point)(resources.GetObject("txtName.Location")));
            this.txtName.MaxLength = ((int)(resources.GetObject("txtName.MaxLength")));
            this.txtName.Multiline = ((bool)(resources.GetObject("txtName.Multiline")));
            this.txtName.Name = "txtName";
            this.txtName.PasswordChar = ((char)(resources.GetObject("txtName.PasswordChar")));
            this.txtName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtName.RightToLeft")));
            this.txtName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtName.ScrollBars")));
            this.txtName.Size = ((System.Drawing.Size)(resources.GetObject("txtName.Size")));
            this.txtName.TabIndex = ((int)(resources.GetObject("txtName.TabIndex")));
            this.txtName.Text = resources.GetString("txtName.Text");
            this.txtName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtName.TextAlign")));
            this.ttTagInformation.SetToolTip(this.txtName, resources.GetString("txtName.ToolTip"));
            this.txtName.Visible = ((bool)(resources.GetObject("txtName.Visible")));
            this.txtName.WordWrap = ((bool)(resources.GetObject("txtName.WordWrap")));
            // 
            // lblFilter
            // 
            this.lblFilter.AccessibleDescription = resources.GetString("lblFilter.AccessibleDescription");
            this.lblFilter.AccessibleName = resources.GetString("lblFilter.AccessibleName");
            this.lblFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFilter.Anchor")));
            this.lblFilter.AutoSize = ((bool)(resources.GetObject("lblFilter.AutoSize")));
            this.lblFilter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFilter.Dock")));
            this.lblFilter.Enabled = ((bool)(resources.GetObject("lblFilter.Enabled")));
            this.lblFilter.Font = ((System.Drawing.Font)(resources.GetObject("lblFilter.Font")));
            this.lblFilter.Image = ((System.Drawing.Image)(resources.GetObject("lblFilter.Image")));
            this.lblFilter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFilter.ImageAlign")));
            this.lblFilter.ImageIndex = ((int)(resources.GetObject("lblFilter.ImageIndex")));
            this.lblFilter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFilter.ImeMode")));
            this.lblFilter.Location = ((System.Drawing.Point)(resources.GetObject("lblFilter.Location")));
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFilter.RightToLeft")));
            this.lblFilter.Size = ((System.Drawing.Size)(resources.GetObject("lblFilter.Size")));
            this.lblFilter.TabIndex = ((int)(resources.GetObject("lblFilter.TabIndex")));
            this.lblFilter.Text = resources.GetString("lblFilter.Text");
            this.lblFilter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFilter.TextAlign")));
            this.ttTagInformation.SetToolTip(this.lblFilter, resources.GetString("lblFilter.ToolTip"));
            this.lblFilter.Visible = ((bool)(resources.GetObject("lblFilter.Visible")));
            // 
            // cboFilter
            // 
            this.cboFilter.AccessibleDescription = resources.GetString("cboFilter.AccessibleDescription");
            this.cboFilter.AccessibleName = resources.GetString("cboFilter.AccessibleName");
            this.cboFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboFilter.Anchor")));
            this.cboFilter.AutoAdjustItemHeight = false;
            this.cboFilter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboFilter.BackgroundImage")));
            this.cboFilter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboFilter.Dock")));
            this.cboFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboFilter.Enabled = ((bool)(resources.GetObject("cboFilter.Enabled")));
            this.cboFilter.Font = ((System.Drawing.Font)(resources.GetObject("cboFilter.Font")));
            this.cboFilter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboFilter.ImeMode")));
            this.cboFilter.IntegralHeight = ((bool)(resources.GetObject("cboFilter.IntegralHeight")));
            this.cboFilter.ItemHeight = ((int)(resources.GetObject("cboFilter.ItemHeight")));
            this.cboFilter.Location = ((System.Drawing.Point)(resources.GetObject("cboFilter.Location")));
            this.cboFilter.MaxDropDownItems = ((int)(resources.GetObject("cboFilter.MaxDropDownItems")));
            this.cboFilter.MaxLength = ((int)(resources.GetObject("cboFilter.MaxLength")));
            this.cboFilter.Name = "cboFilter";
            this.cboFilter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboFilter.RightToLeft")));
            this.cboFilter.SeparatorColor = System.Drawing.SystemColors.GrayText;
            this.cboFilter.SeparatorMargin = 1;
            this.cboFilter.SeparatorStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.cboFilter.SeparatorWidth = 1;
            this.cboFilter.Size = ((System.Drawing.Size)(resources.GetObject("cboFilter.Size")));
            this.cboFilter.TabIndex = ((int)(resources.GetObject("cboFilter.TabIndex")));
            this.cboFilter.Text = resources.GetString("cboFilter.Text");
            this.ttTagInformation.SetToolTip(this.cboFilter, resources.GetString("cboFilter.ToolTip"));
            this.cboFilter.Visible = ((bool)(resources.GetObject("cboFilter.Visible")));
            this.cboFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboFilter_KeyPress);
            this.cboFilter.TextChanged += new System.EventHandler(this.cboFilter_TextChanged);
            this.cboFilter.SelectedIndexChanged += new System.EventHandler(this.cboFilter_SelectedIndexChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.AccessibleDescription = resources.GetString("lblStatus.AccessibleDescription");
            this.lblStatus.AccessibleName = resources.GetString("lblStatus.AccessibleName");
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStatus.Anchor")));
            this.lblStatus.AutoSize = ((bool)(resources.GetObject("lblStatus.AutoSize")));
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStatus.Dock")));
            this.lblStatus.Enabled = ((bool)(resources.GetObject("lblStatus.Enabled")));
            this.lblStatus.Font = ((System.Drawing.Font)(resources.GetObject("lblStatus.Font")));
            this.lblStatus.Image = ((System.Drawing.Image)(resources.GetObject("lblStatus.Image")));
            this.lblStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStatus.ImageAlign")));
            this.lblStatus.ImageIndex = ((int)(resources.GetObject("lblStatus.ImageIndex")));
            this.lblStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStatus.ImeMode")));
            this.lblStatus.Location = ((System.Drawing.Point)(resources.GetObject("lblStatus.Location")));
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStatus.RightToLeft")));
            this.lblStatus.Size = ((System.Drawing.Size)(resources.GetObject("lblStatus.Size")));
            this.lblStatus.TabIndex = ((int)(resources.GetObject("lblStatus.TabIndex")));
            this.lblStatus.Text = resources.GetString("lblStatus.Text");
            this.lblStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStatus.TextAlign")));
            this.ttTagInformation.SetToolTip(this.lblStatus, resources.GetString("lblStatus.ToolTip"));
            this.lblStatus.Visible = ((bool)(resources.GetObject("lblStatus.Visible")));
            // 
            // btView
            // 
            this.btView.AccessibleDescription = resources.GetString("btView.AccessibleDescription");
            this.btView.AccessibleName = resources.GetString("btView.AccessibleName");
            this.btView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btView.Anchor")));
            this.btView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btView.BackgroundImage")));
            this.btView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btView.Dock")));
            this.btView.Enabled = ((bool)(resources.GetObject("btView.Enabled")));
            this.btView.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btView.FlatStyle")));
            this.btView.Font = ((System.Drawing.Font)(resources.GetObject("btView.Font")));
            this.btView.Image = ((System.Drawing.Image)(resources.GetObject("btView.Image")));
            this.btView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btView.ImageAlign")));
            this.btView.ImageIndex = ((int)(resources.GetObject("btView.ImageIndex")));
            this.btView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btView.ImeMode")));
            this.btView.Location = ((System.Drawing.Point)(resources.GetObject("btView.Location")));
            this.btView.Name = "btView";
            this.btView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btView.RightToLeft")));
            this.btView.Size = ((System.Drawing.Size)(resources.GetObject("btView.Size")));
            this.btView.TabIndex = ((int)(resources.GetObject("btView.TabIndex")));
            this.btView.Text = resources.GetString("btView.Text");
            this.btView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btView.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btView, resources.GetString("btView.ToolTip"));
            this.btView.Visible = ((bool)(resources.GetObject("btView.Visible")));
            this.btView.Click += new System.EventHandler(this.btViewClick);
            // 
            // lblMode
            // 
            this.lblMode.AccessibleDescription = resources.GetString("lblMode.AccessibleDescription");
            this.lblMode.AccessibleName = resources.GetString("lblMode.AccessibleName");
            this.lblMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMode.Anchor")));
            this.lblMode.AutoSize = ((bool)(resources.GetObject("lblMode.AutoSize")));
            this.lblMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMode.Dock")));
            this.lblMode.Enabled = ((bool)(resources.GetObject("lblMode.Enabled")));
            this.lblMode.Font = ((System.Drawing.Font)(resources.GetObject("lblMode.Font")));
            this.lblMode.Image = ((System.Drawing.Image)(resources.GetObject("lblMode.Image")));
            this.lblMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMode.ImageAlign")));
            this.lblMode.ImageIndex = ((int)(resources.GetObject("lblMode.ImageIndex")));
            this.lblMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMode.ImeMode")));
            this.lblMode.Location = ((System.Drawing.Point)(resources.GetObject("lblMode.Location")));
            this.lblMode.Name = "lblMode";
            this.lblMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMode.RightToLeft")));
            this.lblMode.Size = ((System.Drawing.Size)(resources.GetObject("lblMode.Size")));
            this.lblMode.TabIndex = ((int)(resources.GetObject("lblMode.TabIndex")));
            this.lblMode.Text = resources.GetString("lblMode.Text");
            this.lblMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMode.TextAlign")));
            this.ttTagInformation.SetToolTip(this.lblMode, resources.GetString("lblMode.ToolTip"));
            this.lblMode.Visible = ((bool)(resources.GetObject("lblMode.Visible")));
            // 
            // radioTag
            // 
            this.radioTag.AccessibleDescription = resources.GetString("radioTag.AccessibleDescription");
            this.radioTag.AccessibleName = resources.GetString("radioTag.AccessibleName");
            this.radioTag.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioTag.Anchor")));
            this.radioTag.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioTag.Appearance")));
            this.radioTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioTag.BackgroundImage")));
            this.radioTag.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioTag.CheckAlign")));
            this.radioTag.Checked = true;
            this.radioTag.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioTag.Dock")));
            this.radioTag.Enabled = ((bool)(resources.GetObject("radioTag.Enabled")));
            this.radioTag.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioTag.FlatStyle")));
            this.radioTag.Font = ((System.Drawing.Font)(resources.GetObject("radioTag.Font")));
            this.radioTag.Image = ((System.Drawing.Image)(resources.GetObject("radioTag.Image")));
            this.radioTag.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioTag.ImageAlign")));
            this.radioTag.ImageIndex = ((int)(resources.GetObject("radioTag.ImageIndex")));
            this.radioTag.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioTag.ImeMode")));
            this.radioTag.Location = ((System.Drawing.Point)(resources.GetObject("radioTag.Location")));
            this.radioTag.Name = "radioTag";
            this.radioTag.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioTag.RightToLeft")));
            this.radioTag.Size = ((System.Drawing.Size)(resources.GetObject("radioTag.Size")));
            this.radioTag.TabIndex = ((int)(resources.GetObject("radioTag.TabIndex")));
            this.radioTag.TabStop = true;
            this.radioTag.Text = resources.GetString("radioTag.Text");
            this.radioTag.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioTag.TextAlign")));
            this.ttTagInformation.SetToolTip(this.radioTag, resources.GetString("radioTag.ToolTip"));
            this.radioTag.Visible = ((bool)(resources.GetObject("radioTag.Visible")));
            this.radioTag.Click += new System.EventHandler(this.radioTag_Click);
            // 
            // radioDataType
            // 
            this.radioDataType.AccessibleDescription = resources.GetString("radioDataType.AccessibleDescription");
            this.radioDataType.AccessibleName = resources.GetString("radioDataType.AccessibleName");
            this.radioDataType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioDataType.Anchor")));
            this.radioDataType.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioDataType.Appearance")));
            this.radioDataType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioDataType.BackgroundImage")));
            this.radioDataType.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioDataType.CheckAlign")));
            this.radioDataType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioDataType.Dock")));
            this.radioDataType.Enabled = ((bool)(resources.GetObject("radioDataType.Enabled")));
            this.radioDataType.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioDataType.FlatStyle")));
            this.radioDataType.Font = ((System.Drawing.Font)(resources.GetObject("radioDataType.Font")));
            this.radioDataType.Image = ((System.Drawing.Image)(resources.GetObject("radioDataType.Image")));
            this.radioDataType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioDataType.ImageAlign")));
            this.radioDataType.ImageIndex = ((int)(resources.GetObject("radioDataType.ImageIndex")));
            this.radioDataType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioDataType.ImeMode")));
            this.radioDataType.Location = ((System.Drawing.Point)(resources.GetObject("radioDataType.Location")));
            this.radioDataType.Name = "radioDataType";
            this.radioDataType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioDataType.RightToLeft")));
            this.radioDataType.Size = ((System.Drawing.Size)(resources.GetObject("radioDataType.Size")));
            this.radioDataType.TabIndex = ((int)(resources.GetObject("radioDataType.TabIndex")));
            this.radioDataType.Text = resources.GetString("radioDataType.Text");
            this.radioDataType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioDataType.TextAlign")));
            this.ttTagInformation.SetToolTip(this.radioDataType, resources.GetString("radioDataType.ToolTip"));
            this.radioDataType.Visible = ((bool)(resources.GetObject("radioDataType.Visible")));
            this.radioDataType.Click += new System.EventHandler(this.radioDataType_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.btOptimize);
            this.groupBox1.Controls.Add(this.chkEnable);
            this.groupBox1.Controls.Add(this.btExport);
            this.groupBox1.Controls.Add(this.btImport);
            this.groupBox1.Controls.Add(this.lblStats);
            this.groupBox1.Controls.Add(this.cmbScope);
            this.groupBox1.Controls.Add(this.lblScope);
            this.groupBox1.Controls.Add(this.lblStatus);
            this.groupBox1.Controls.Add(this.lbEntryList);
            this.groupBox1.Controls.Add(this.btView);
            this.groupBox1.Controls.Add(this.btEdit);
            this.groupBox1.Controls.Add(this.btDelete);
            this.groupBox1.Controls.Add(this.btAddTag);
            this.groupBox1.Controls.Add(this.lblFilter);
            this.groupBox1.Controls.Add(this.cboFilter);
            this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
            this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
            this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
            this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
            this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
            this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
            this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.ttTagInformation.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
            // 
            // btOptimize
            // 
            this.btOptimize.AccessibleDescription = resources.GetString("btOptimize.AccessibleDescription");
            this.btOptimize.AccessibleName = resources.GetString("btOptimize.AccessibleName");
            this.btOptimize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btOptimize.Anchor")));
            this.btOptimize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btOptimize.BackgroundImage")));
            this.btOptimize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btOptimize.Dock")));
            this.btOptimize.Enabled = ((bool)(resources.GetObject("btOptimize.Enabled")));
            this.btOptimize.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btOptimize.FlatStyle")));
            this.btOptimize.Font = ((System.Drawing.Font)(resources.GetObject("btOptimize.Font")));
            this.btOptimize.Image = ((System.Drawing.Image)(resources.GetObject("btOptimize.Image")));
            this.btOptimize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btOptimize.ImageAlign")));
            this.btOptimize.ImageIndex = ((int)(resources.GetObject("btOptimize.ImageIndex")));
            this.btOptimize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btOptimize.ImeMode")));
            this.btOptimize.Location = ((System.Drawing.Point)(resources.GetObject("btOptimize.Location")));
            this.btOptimize.Name = "btOptimize";
            this.btOptimize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btOptimize.RightToLeft")));
            this.btOptimize.Size = ((System.Drawing.Size)(resources.GetObject("btOptimize.Size")));
            this.btOptimize.TabIndex = ((int)(resources.GetObject("btOptimize.TabIndex")));
            this.btOptimize.Text = resources.GetString("btOptimize.Text");
            this.btOptimize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btOptimize.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btOptimize, resources.GetString("btOptimize.ToolTip"));
            this.btOptimize.Visible = ((bool)(resources.GetObject("btOptimize.Visible")));
            this.btOptimize.Click += new System.EventHandler(this.btOptimize_Click);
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
            this.ttTagInformation.SetToolTip(this.chkEnable, resources.GetString("chkEnable.ToolTip"));
            this.chkEnable.Visible = ((bool)(resources.GetObject("chkEnable.Visible")));
            this.chkEnable.CheckStateChanged += new System.EventHandler(this.chkEnable_CheckStateChanged);
            this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
            // 
            // btExport
            // 
            this.btExport.AccessibleDescription = resources.GetString("btExport.AccessibleDescription");
            this.btExport.AccessibleName = resources.GetString("btExport.AccessibleName");
            this.btExport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btExport.Anchor")));
            this.btExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btExport.BackgroundImage")));
            this.btExport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btExport.Dock")));
            this.btExport.Enabled = ((bool)(resources.GetObject("btExport.Enabled")));
            this.btExport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btExport.FlatStyle")));
            this.btExport.Font = ((System.Drawing.Font)(resources.GetObject("btExport.Font")));
            this.btExport.Image = ((System.Drawing.Image)(resources.GetObject("btExport.Image")));
            this.btExport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btExport.ImageAlign")));
            this.btExport.ImageIndex = ((int)(resources.GetObject("btExport.ImageIndex")));
            this.btExport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btExport.ImeMode")));
            this.btExport.Location = ((System.Drawing.Point)(resources.GetObject("btExport.Location")));
            this.btExport.Name = "btExport";
            this.btExport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btExport.RightToLeft")));
            this.btExport.Size = ((System.Drawing.Size)(resources.GetObject("btExport.Size")));
            this.btExport.TabIndex = ((int)(resources.GetObject("btExport.TabIndex")));
            this.btExport.Text = resources.GetString("btExport.Text");
            this.btExport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btExport.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btExport, resources.GetString("btExport.ToolTip"));
            this.btExport.Visible = ((bool)(resources.GetObject("btExport.Visible")));
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // btImport
            // 
            this.btImport.AccessibleDescription = resources.GetString("btImport.AccessibleDescription");
            this.btImport.AccessibleName = resources.GetString("btImport.AccessibleName");
            this.btImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btImport.Anchor")));
            this.btImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btImport.BackgroundImage")));
            this.btImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btImport.Dock")));
            this.btImport.Enabled = ((bool)(resources.GetObject("btImport.Enabled")));
            this.btImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btImport.FlatStyle")));
            this.btImport.Font = ((System.Drawing.Font)(resources.GetObject("btImport.Font")));
            this.btImport.Image = ((System.Drawing.Image)(resources.GetObject("btImport.Image")));
            this.btImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btImport.ImageAlign")));
            this.btImport.ImageIndex = ((int)(resources.GetObject("btImport.ImageIndex")));
            this.btImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btImport.ImeMode")));
            this.btImport.Location = ((System.Drawing.Point)(resources.GetObject("btImport.Location")));
            this.btImport.Name = "btImport";
            this.btImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btImport.RightToLeft")));
            this.btImport.Size = ((System.Drawing.Size)(resources.GetObject("btImport.Size")));
            this.btImport.TabIndex = ((int)(resources.GetObject("btImport.TabIndex")));
            this.btImport.Text = resources.GetString("btImport.Text");
            this.btImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btImport.TextAlign")));
            this.ttTagInformation.SetToolTip(this.btImport, resources.GetString("btImport.ToolTip"));
            this.btImport.Visible = ((bool)(resources.GetObject("btImport.Visible")));
            this.btImport.Click += new System.EventHandler(this.btImport_Click);
            // 
            // lblStats
            // 
            this.lblStats.AccessibleDescription = resources.GetString("lblStats.AccessibleDescription");
            this.lblStats.AccessibleName = resources.GetString("lblStats.AccessibleName");
            this.lblStats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStats.Anchor")));
            this.lblStats.AutoSize = ((bool)(resources.GetObject("lblStats.AutoSize")));
            this.lblStats.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStats.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStats.Dock")));
            this.lblStats.Enabled = ((bool)(resources.GetObject("lblStats.Enabled")));
            this.lblStats.Font = ((System.Drawing.Font)(resources.GetObject("lblStats.Font")));
            this.lblStats.Image = ((System.Drawing.Image)(resources.GetObject("lblStats.Image")));
            this.lblStats.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStats.ImageAlign")));
            this.lblStats.ImageIndex = ((int)(resources.GetObject("lblStats.ImageIndex")));
            this.lblStats.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStats.ImeMode")));
            this.lblStats.Location = ((System.Drawing.Point)(resources.GetObject("lblStats.Location")));
            this.lblStats.Name = "lblStats";
            this.lblStats.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStats.RightToLeft")));
            this.lblStats.Size = ((System.Drawing.Size)(resources.GetObject("lblStats.Size")));
            this.lblStats.TabIndex = ((int)(resources.GetObject("lblStats.TabIndex")));
            this.lblStats.Text = resources.GetString("lblStats.Text");
            this.lblStats.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStats.TextAlign")));
            this.ttTagInformation.SetToolTip(this.lblStats, resources.GetString("lblStats.ToolTip"));
            this.lblStats.Visible = ((bool)(resources.GetObject("lblStats.Visible")));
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
            this.ttTagInformation.SetToolTip(this.cmbScope, resources.GetString("cmbScope.ToolTip"));
            this.cmbScope.Visible = ((bool)(resources.GetObject("cmbScope.Visible")));
            this.cmbScope.SelectedIndexChanged += new System.EventHandler(this.cmbScope_SelectedIndexChanged);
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
            this.ttTagInformation.SetToolTip(this.lblScope, resources.GetString("lblScope.ToolTip"));
            this.lblScope.Visible = ((bool)(resources.GetObject("lblScope.Visible")));
            // 
            // lblVer
            // 
            this.lblVer.AccessibleDescription = resources.GetString("lblVer.AccessibleDescription");
            this.lblVer.AccessibleName = resources.GetString("lblVer.AccessibleName");
            this.lblVer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblVer.Anchor")));
            this.lblVer.AutoSize = ((bool)(resources.GetObject("lblVer.AutoSize")));
            this.lblVer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblVer.Dock")));
            this.lblVer.Enabled = ((bool)(resources.GetObject("lblVer.Enabled")));
            this.lblVer.Font = ((System.Drawing.Font)(resources.GetObject("lblVer.Font")));
            this.lblVer.Image = ((System.Drawing.Image)(resources.GetObject("lblVer.Image")));
            this.lblVer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVer.ImageAlign")));
            this.lblVer.ImageIndex = ((int)(resources.GetObject("lblVer.ImageIndex")));
            this.lblVer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblVer.ImeMode")));
            this.lblVer.Location = ((System.Drawing.Point)(resources.GetObject("lblVer.Location")));
            this.lblVer.Name = "lblVer";
            this.lblVer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblVer.RightToLeft")));
            this.lblVer.Size = ((System.Drawing.Size)(resources.GetObject("lblVer.Size")));
            this.lblVer.TabIndex = ((int)(resources.GetObject("lblVer.TabIndex")));
            this.lblVer.Text = resources.GetString("lblVer.Text");
            this.lblVer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVer.TextAlign")));
            this.ttTagInformation.SetToolTip(this.lblVer, resources.GetString("lblVer.ToolTip"));
            this.lblVer.Visible = ((bool)(resources.GetObject("lblVer.Visible")));
            // 
            // cmbVer
            // 
            this.cmbVer.AccessibleDescription = resources.GetString("cmbVer.AccessibleDescription");
            this.cmbVer.AccessibleName = resources.GetString("cmbVer.AccessibleName");
            this.cmbVer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbVer.Anchor")));
            this.cmbVer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbVer.BackgroundImage")));
            this.cmbVer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbVer.Dock")));
            this.cmbVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVer.Enabled = ((bool)(resources.GetObject("cmbVer.Enabled")));
            this.cmbVer.Font = ((System.Drawing.Font)(resources.GetObject("cmbVer.Font")));
            this.cmbVer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbVer.ImeMode")));
            this.cmbVer.IntegralHeight = ((bool)(resources.GetObject("cmbVer.IntegralHeight")));
            this.cmbVer.ItemHeight = ((int)(resources.GetObject("cmbVer.ItemHeight")));
            this.cmbVer.Items.AddRange(new object[] {
            resources.GetString("cmbVer.Items"),
            resources.GetString("cmbVer.Items1"),
            resources.GetString("cmbVer.Items2"),
            resources.GetString("cmbVer.Items3"),
            resources.GetString("cmbVer.Items4"),
            resources.GetString("cmbVer.Items5"),
            resources.GetString("cmbVer.Items6"),
            resources.GetString("cmbVer.Items9"),
            resources.GetString("cmbVer.Items7"),
            resources.GetString("cmbVer.Items8"),
            resources.GetString("cmbVer.Items10"),
            resources.GetString("cmbVer.Items11"),
            resources.GetString("cmbVer.Items12"),
            resources.GetString("cmbVer.Items13"),
            resources.GetString("cmbVer.Items14"),
            resources.GetString("cmbVer.Items15"),
            resources.GetString("cmbVer.Items16")});
            this.cmbVer.Location = ((System.Drawing.Point)(resources.GetObject("cmbVer.Location")));
            this.cmbVer.MaxDropDownItems = ((int)(resources.GetObject("cmbVer.MaxDropDownItems")));
            this.cmbVer.MaxLength = ((int)(resources.GetObject("cmbVer.MaxLength")));
            this.cmbVer.Name = "cmbVer";
            this.cmbVer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbVer.RightToLeft")));
            this.cmbVer.Size = ((System.Drawing.Size)(resources.GetObject("cmbVer.Size")));
            this.cmbVer.TabIndex = ((int)(resources.GetObject("cmbVer.TabIndex")));
            this.cmbVer.Text = resources.GetString("cmbVer.Text");
            this.ttTagInformation.SetToolTip(this.cmbVer, resources.GetString("cmbVer.ToolTip"));
            this.cmbVer.Visible = ((bool)(resources.GetObject("cmbVer.Visible")));
            this.cmbVer.SelectedIndexChanged += new System.EventHandler(this.cmbVer_SelectedIndexChanged);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "log";
            this.saveFileDialog.FileName = "ImportError";
            this.saveFileDialog.Filter = resources.GetString("saveFileDialog.Filter");
            this.saveFileDialog.Title = resources.GetString("saveFileDialog.Title");
            // 
            // IOIEntryList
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
            this.CausesValidation = false;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.cmbVer);
            this.Controls.Add(this.lblVer);
            this.Controls.Add(this.radioDataType);
            this.Controls.Add(this.radioTag);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.lblTagDataName);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.groupBox1);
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
            this.Name = "IOIEntryList";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ttTagInformation.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
