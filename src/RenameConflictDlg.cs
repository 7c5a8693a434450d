/*
 * Shows the pasted data types and tags whose names clash, one grid row each, and lets the user
 * edit only the new-name column. Data-type rows always come first and tag rows follow, so a row
 * below m_RenameDataTypes.Count maps to that list and any later row maps to m_RenameTags at row
 * minus that count. OK checks every row before writing anything. A name fails if it is invalid,
 * already in the storage, among the ready keys, or repeated by another row of the same kind (and,
 * for tags, the same scope). Only when all rows pass are the names copied into AlterName and the
 * dialog closed with OK.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
    /// <summary>
    /// Shows the pasted structures and tags whose names clash with the target block, with the
    /// proposed new names; the user may change them, and OK keeps them in AlterName.
    /// </summary>
    public class RenameConflictDlg : Form
    {
        private DataGridView dgNames;
        private ArrayList m_RenameTags;
        private ArrayList m_RenameDataTypes;
        private DriverStorage m_Storage;
        /// <summary>
        /// Tag keys here have the same form IsFree builds: the scope id, "!" and the upper-cased
        /// name.
        /// </summary>
        private ArrayList m_ReadyTagKeys;
        private ArrayList m_ReadyDataTypeKeys;
        private ResourceManager m_RM;

        public RenameConflictDlg(ArrayList renameTags, ArrayList renameDataTypes, DriverStorage storage,
            ArrayList readyTagKeys, ArrayList readyDataTypeKeys)
        {
            m_RenameTags = renameTags;
            m_RenameDataTypes = renameDataTypes;
            m_Storage = storage;
            m_ReadyTagKeys = readyTagKeys;
            m_ReadyDataTypeKeys = readyDataTypeKeys;
            // The strings come from the assembly's resources named after this namespace plus
            // ".String".
            m_RM = new ResourceManager(string.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly());

            dgNames = new DataGridView();
            dgNames.Name = "dgNames";
            dgNames.AllowUserToAddRows = dgNames.AllowUserToDeleteRows = false;
            dgNames.RowHeadersVisible = false;
            dgNames.SetBounds(8, 8, 484, 220);
            dgNames.Columns.Add("Kind", "");
            dgNames.Columns.Add("Name", m_RM.GetString("GRID_COLUMN_NAME"));
            dgNames.Columns.Add("NewName", m_RM.GetString("GRID_COLUMN_NAME") + " (new)");
            // Kind and Name are read-only, so NewName is the only cell the user can change.
            dgNames.Columns[0].ReadOnly = dgNames.Columns[1].ReadOnly = true;
            dgNames.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Data types must be added before tags; IsFree and btOK_Click depend on this row order
            // to find a row's object.
            foreach (DriverAPIs.DataTypeForCopy dataType in m_RenameDataTypes)
                dgNames.Rows.Add(m_RM.GetString("TAG_DATA_STRUCTURE"), dataType.Name, dataType.AlterName);
            // A tag with a null or empty scope shows its bare name; otherwise scope and name are
            // joined by a dot, as in "Main" and "X" giving "Main.X".
            foreach (DriverAPIs.TagForCopy tag in m_RenameTags)
                dgNames.Rows.Add(m_RM.GetString("TAG_DATA_TAGS"),
                    (tag.Scope == null || tag.Scope.Length == 0 ? "" : tag.Scope + ".") + tag.Name, tag.AlterName);

            // OK has no DialogResult, so the form stays open until btOK_Click sets one after every
            // row passes; Cancel closes at once.
            Button btOK = new Button();
            btOK.Name = "btOK";
            btOK.Text = "OK";
            btOK.SetBounds(336, 236, 75, 23);
            btOK.Click += new EventHandler(btOK_Click);
            Button btCancel = new Button();
            btCancel.Text = "Cancel";
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.SetBounds(417, 236, 75, 23);
            Controls.AddRange(new Control[] { dgNames, btOK, btCancel });

            Text = m_RM.GetString("Name");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(500, 268);
            CancelButton = btCancel;
        }

        private string NewName(int row)
        {
            object value = dgNames.Rows[row].Cells["NewName"].Value;
            // An empty cell gives "" and spaces are trimmed, so a blank entry is judged by
            // IsValidName.
            return value == null ? "" : value.ToString().Trim();
        }

        // Each new name must be valid, and free in the block and among the names being added.
        private bool IsFree(int row)
        {
            string name = NewName(row);
            if (row < m_RenameDataTypes.Count)
            {
                if (!DriverStorage.IsValidName(name, false) || m_Storage.DataTypeNameInStorage(name) != null ||
                    m_ReadyDataTypeKeys.IndexOf(name) != -1)
                    return false;
                // Every other data-type row is compared ignoring case, including rows the user
                // left unchanged.
                for (int i = 0; i < m_RenameDataTypes.Count; i++)
                    if (i != row && string.Compare(NewName(i), name, true) == 0)
                        return false;
                return true;
            }
            DriverAPIs.TagForCopy tag = (DriverAPIs.TagForCopy)m_RenameTags[row - m_RenameDataTypes.Count];
            // For ScopeID 0 and the name "Speed" the key is "0000!SPEED", the same form as the
            // storage keys.
            string key = tag.ScopeID.ToString("X4") + "!" + name.ToUpper();
            if (!DriverStorage.IsValidName(name, true) || m_Storage.GetTag(key) != null || m_ReadyTagKeys.IndexOf(key) != -1)
                return false;
            // Only tags in the same scope clash with each other; the same name in another scope
            // passes.
            for (int i = m_RenameDataTypes.Count; i < dgNames.Rows.Count; i++)
            {
                DriverAPIs.TagForCopy other = (DriverAPIs.TagForCopy)m_RenameTags[i - m_RenameDataTypes.Count];
                if (i != row && other.ScopeID == tag.ScopeID && string.Compare(NewName(i), name, true) == 0)
                    return false;
            }
            return true;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Commits the cell still being typed in, so that NewName reads the edited text.
            dgNames.EndEdit();
            for (int row = 0; row < dgNames.Rows.Count; row++)
            {
                if (!IsFree(row))
                {
                    MessageBox.Show(m_RM.GetString("IOI_MSG_ILLEGAL_TAG_NAME") + "\r\n\t" + NewName(row), Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The first failing row stops the check and gets the focus; no AlterName has
                    // been changed yet.
                    dgNames.CurrentCell = dgNames.Rows[row].Cells["NewName"];
                    return;
                }
            }
            // Writing happens only after the whole first pass succeeds, so a refused OK leaves
            // every AlterName as it was.
            for (int row = 0; row < dgNames.Rows.Count; row++)
            {
                if (row < m_RenameDataTypes.Count)
                    ((DriverAPIs.DataTypeForCopy)m_RenameDataTypes[row]).AlterName = NewName(row);
                else
                    ((DriverAPIs.TagForCopy)m_RenameTags[row - m_RenameDataTypes.Count]).AlterName = NewName(row);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
