using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
    /// <summary>
    /// Asks the name of the structure made from a string type (LEN, DATA) and adds it.
    /// </summary>
    public class StringStructNameDlg : Form
    {
        private TextBox tbName;
        private Button btOK;
        private Button btCancel;
        private DriverStorage m_DriverStorage;
        private ushort m_Size;
        private string m_AddedName;
        private ResourceManager m_RM;

        public StringStructNameDlg(DriverStorage storage, string proposedName, ushort size)
        {
            m_DriverStorage = storage;
            m_Size = size;
            // Strings are looked up as "<namespace>.String" in this assembly, so renaming the
            // namespace breaks every lookup.
            m_RM = new ResourceManager(string.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly());

            Label lbName = new Label();
            lbName.Text = m_RM.GetString("GRID_COLUMN_NAME");
            lbName.SetBounds(8, 11, 60, 20);
            tbName = new TextBox();
            tbName.Name = "tbName";
            tbName.Text = proposedName;
            tbName.MaxLength = 40;
            tbName.SetBounds(70, 8, 250, 21);
            btOK = new Button();
            btOK.Name = "btOK";
            btOK.Text = "OK";
            btOK.SetBounds(160, 40, 75, 23);
            btOK.Click += new EventHandler(btOK_Click);
            btCancel = new Button();
            btCancel.Text = "Cancel";
            // Cancel closes the dialog through DialogResult. OK has none, so btOK_Click alone
            // decides whether the dialog closes.
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.SetBounds(245, 40, 75, 23);
            Controls.AddRange(new Control[] { lbName, tbName, btOK, btCancel });

            Text = m_RM.GetString("IOI_MENU_CREATE_STRUCT");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(330, 72);
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        public string AddedName
        {
            get { return m_AddedName; }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The trimmed name is what gets validated, added and returned.
            string name = tbName.Text.Trim();
            if (!DriverStorage.IsValidName(name, false))
            {
                MessageBox.Show(m_RM.GetString("STRUCTURE_NAME_LENGTH"), m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                tbName.Focus();
                return;
            }
            // as DataType's OK: a built-in type or a type in use is not changed
            string existing = m_DriverStorage.DataTypeNameInStorage(name);
            if (existing != null)
            {
                int index = m_DriverStorage.DataTypeIndex(existing);
                // Indices below BaseTypeCount are built-in types. They are refused even when not
                // in use.
                bool builtIn = index < m_DriverStorage.BaseTypeCount;
                if (builtIn || m_DriverStorage.IsDataTypeInUse((ushort)index))
                {
                    MessageBox.Show(m_RM.GetString(builtIn ? "BUILTIN_TYPE_NOT_CHANGABLE" : "IOI_MSG_STRUCTURE_USED"),
                        m_RM.GetString("IOI_TITLE_STRUCTURE_ERROR"), MessageBoxButtons.OK,
                        builtIn ? MessageBoxIcon.Hand : MessageBoxIcon.Exclamation);
                    tbName.Focus();
                    return;
                }
            }
            // an existing name is kept only when the user agrees to overwrite it
            if (!m_DriverStorage.AddCustomStringStruct(name, false, m_Size))
            {
                tbName.Focus();
                return;
            }
            // AddedName is set only on success, so after Cancel it stays null.
            m_AddedName = name;
            DialogResult = DialogResult.OK;
        }
    }
}
