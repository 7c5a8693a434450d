/*
 * Builds an import or export file dialog as a plain form in code: a file name box, a Browse
 * button, a file type list taken from a pipe-separated filter, and optional option panels stacked
 * underneath. Browse opens the standard Open or Save dialog, seeded from the current name and
 * type, and copies the choice back. Show returns true only after OK passes validation, and then
 * stores the full path and the 1-based type index for the properties to read. On success the
 * option panels are detached before the form is disposed.
 */
using System.Windows.Forms;

using Microsoft.Win32;


namespace BradeVel.Drivers.ROC_ETIP
{
  public enum PREDEFINED_VERSION_STATUS { NOT_PREDEFINE = 0, UNCHANGED, CHANGED, REMOVED };

  public enum IMPORT_DATA_METHOD { AS_NEW = 0, OVERWRITE = 1 };

  public enum IMPORT_DATA_RANGE { ALL = 0, NEW = 1, EXISTING = 2 };

  public enum OpenFileDialogType { OpenFile = 0, SaveFile = 1 };

  // Import options shown under the file name: controller tags only, string structures and,
  // when importing into an open block, the range and the forced update.
  public class OFDPanelEx : UserControl
  {
    private CheckBox chControllerOnly = new CheckBox();
    private CheckBox chStringStruct = new CheckBox();
    private ComboBox cbRange = new ComboBox();
    private CheckBox chForceUpdate = new CheckBox();

    /// <summary>
    /// bShowRange shows or hides the range list and the forced update box together, and the height
    /// shrinks from 76 to 50 without them; Show stacks the panels by this height.
    /// </summary>
    public OFDPanelEx(bool bShowRange)
    {
      chControllerOnly.Text = "Import controller tags only";
      chControllerOnly.SetBounds(8, 4, 300, 20);
      chStringStruct.Text = "Create string structures";
      chStringStruct.SetBounds(8, 26, 300, 20);
      cbRange.DropDownStyle = ComboBoxStyle.DropDownList;
      cbRange.Items.AddRange(new object[] { "All", "New", "Existing" });
      cbRange.SelectedIndex = 0;
      cbRange.SetBounds(8, 50, 150, 21);
      chForceUpdate.Text = "Force update";
      chForceUpdate.SetBounds(170, 50, 200, 20);
      cbRange.Visible = chForceUpdate.Visible = bShowRange;
      Controls.AddRange(new Control[] { chControllerOnly, chStringStruct, cbRange, chForceUpdate });
      Height = bShowRange ? 76 : 50;
    }

    public bool ImportControllerOnly
    {
      get { return chControllerOnly.Checked; }
    }

    public bool CreateStringStruct
    {
      get { return chStringStruct.Checked; }
    }

    public IMPORT_DATA_RANGE Range
    {
      // The list items are added in the order All, New, Existing, matching IMPORT_DATA_RANGE
      // values 0, 1 and 2, so the index casts directly.
      get { return (IMPORT_DATA_RANGE)cbRange.SelectedIndex; }
    }

    public bool ForceUpdate
    {
      get { return chForceUpdate.Checked; }
    }
  }

  // The separator of CSV files: 0 comma, 1 semicolon, 2 tab.
  public class OFDPanelEx_CSVSeparator : UserControl
  {
    private ComboBox cbSeparator = new ComboBox();

    public OFDPanelEx_CSVSeparator(bool bSave)
    {
      Label lbSeparator = new Label();
      lbSeparator.Text = bSave ? "CSV separator to write:" : "CSV separator:";
      lbSeparator.SetBounds(8, 7, 150, 20);
      cbSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
      cbSeparator.Items.AddRange(new object[] { "Comma (,)", "Semicolon (;)", "Tab" });
      cbSeparator.SelectedIndex = 0;
      cbSeparator.SetBounds(160, 4, 150, 21);
      Controls.AddRange(new Control[] { lbSeparator, cbSeparator });
      Height = 30;
    }

    public int SeparatorIndex
    {
      get { return cbSeparator.SelectedIndex; }
    }
  }

  // The file dialog with the import/export options: the file name (typed or browsed), its kind
  // from the filter, and the option panels below.
  public class OpenFileDialog
  {
    private Control m_Owner;
    private string m_InitialDirectory;
    private string m_FileName;
    private string[] m_Filter;
    private string m_Title;
    private OFDPanelEx m_Panel;
    private OFDPanelEx_CSVSeparator m_SeparatorPanel;
    private OpenFileDialogType m_Type;
    private string m_SelectedPath;
    /// <summary>
    /// Stays 1 until Show succeeds, so a cancelled or unshown dialog reports the first filter.
    /// </summary>
    private int m_FilterKindIndex = 1;

    public OpenFileDialog(Control owner, string strInitialDirectory, string strFileName, string strFilter, string strTitle,
      OFDPanelEx panel, OFDPanelEx_CSVSeparator separatorPanel, OpenFileDialogType type)
    {
      m_Owner = owner;
      m_InitialDirectory = strInitialDirectory;
      m_FileName = strFileName;
      // A filter such as "CSV files|*.csv|All files|*.*" splits into four entries, with
      // descriptions at even indices and patterns at odd ones; a null filter becomes one empty
      // entry.
      m_Filter = (strFilter ?? "").Split('|');
      m_Title = strTitle;
      m_Panel = panel;
      m_SeparatorPanel = separatorPanel;
      m_Type = type;
    }

    public string SelectedPath
    {
      get { return m_SelectedPath; }
    }

    public int FilterSeparatorIndex
    {
      // Without a separator panel the comma, index 0, is reported.
      get { return m_SeparatorPanel == null ? 0 : m_SeparatorPanel.SeparatorIndex; }
    }

    // 1-based, as the filter index of a file dialog
    public int FilterKindIndex
    {
      get { return m_FilterKindIndex; }
    }

    public bool Show()
    {
      using (Form dlg = new Form())
      {
        dlg.Text = m_Title;
        dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
        dlg.MinimizeBox = dlg.MaximizeBox = false;
        dlg.StartPosition = FormStartPosition.CenterParent;
        dlg.ClientSize = new System.Drawing.Size(460, 100);

        Label lbFile = new Label();
        lbFile.Text = "File name:";
        lbFile.SetBounds(8, 11, 80, 20);
        TextBox tbFile = new TextBox();
        tbFile.Name = "tbFile";
        tbFile.Text = m_FileName;
        tbFile.SetBounds(90, 8, 270, 21);
        Button btBrowse = new Button();
        btBrowse.Text = "Browse...";
        btBrowse.SetBounds(366, 7, 86, 23);
        Label lbKind = new Label();
        lbKind.Text = "File type:";
        lbKind.SetBounds(8, 40, 80, 20);
        ComboBox cbKind = new ComboBox();
        cbKind.Name = "cbKind";
        cbKind.DropDownStyle = ComboBoxStyle.DropDownList;
        // Only descriptions become items, so item i stands for filter pair i, which a file dialog
        // numbers i + 1; an empty filter still gives one blank item.
        for (int i = 0; i < m_Filter.Length; i += 2)
          cbKind.Items.Add(m_Filter[i]);
        if (cbKind.Items.Count > 0)
          cbKind.SelectedIndex = 0;
        cbKind.SetBounds(90, 37, 362, 21);
        dlg.Controls.AddRange(new Control[] { lbFile, tbFile, btBrowse, lbKind, cbKind });

        int top = 66;
        // Panels are stacked from y 66 by their heights: with the range row shown (76) and the
        // separator panel (30), top ends at 172, the buttons sit at 180 and the client area is 212
        // high.
        foreach (UserControl panel in new UserControl[] { m_Panel, m_SeparatorPanel })
        {
          if (panel == null)
            continue;
          panel.SetBounds(82, top, 370, panel.Height);
          dlg.Controls.Add(panel);
          top += panel.Height;
        }

        // OK has no DialogResult of its own; its click handler sets one only after the checks
        // pass, so a rejected entry keeps the form open.
        Button btOK = new Button();
        btOK.Text = "OK";
        btOK.SetBounds(286, top + 8, 80, 23);
        Button btCancel = new Button();
        btCancel.Text = "Cancel";
        btCancel.DialogResult = DialogResult.Cancel;
        btCancel.SetBounds(372, top + 8, 80, 23);
        dlg.Controls.AddRange(new Control[] { btOK, btCancel });
        dlg.AcceptButton = btOK;
        dlg.CancelButton = btCancel;
        dlg.ClientSize = new System.Drawing.Size(460, top + 40);

        btBrowse.Click += delegate
        {
          FileDialog fileDlg;
          if (m_Type == OpenFileDialogType.SaveFile)
            fileDlg = new SaveFileDialog();
          else
            fileDlg = new System.Windows.Forms.OpenFileDialog();
          using (fileDlg)
          {
            fileDlg.Title = m_Title;
            // Rejoining the split parts restores the original filter string, and the 1-based
            // FilterIndex maps the selected item back to its pair.
            fileDlg.Filter = string.Join("|", m_Filter);
            fileDlg.FilterIndex = cbKind.SelectedIndex + 1;
            fileDlg.InitialDirectory = m_InitialDirectory;
            fileDlg.FileName = tbFile.Text;
            if (fileDlg.ShowDialog(dlg) == DialogResult.OK)
            {
              tbFile.Text = fileDlg.FileName;
              // The returned index is copied back only if it names an existing item.
              if (fileDlg.FilterIndex >= 1 && fileDlg.FilterIndex <= cbKind.Items.Count)
                cbKind.SelectedIndex = fileDlg.FilterIndex - 1;
            }
          }
        };
        btOK.Click += delegate
        {
          string path = tbFile.Text.Trim();
          if (path.Length == 0)
            return;
          // Opening needs an existing file; saving accepts any name that GetFullPath can resolve,
          // and GetFullPath throws on malformed paths.
          if (m_Type == OpenFileDialogType.OpenFile && !System.IO.File.Exists(path))
            return;
          try { System.IO.Path.GetFullPath(path); }
          catch (System.Exception) { return; }	// not a valid file name
          dlg.DialogResult = DialogResult.OK;
        };

        // With no owner control the dialog has no owner; otherwise it is owned by the form that
        // holds the owner control.
        if (dlg.ShowDialog(m_Owner == null ? null : m_Owner.FindForm()) != DialogResult.OK)
          return false;

        // The same trimmed text already passed GetFullPath in the OK handler.
        m_SelectedPath = System.IO.Path.GetFullPath(tbFile.Text.Trim());
        m_FilterKindIndex = cbKind.SelectedIndex + 1;
        // Disposing the form at the end of the using block also disposes its child controls;
        // removing the panels first keeps them alive for the caller's property reads.
        foreach (Control panel in new Control[] { m_Panel, m_SeparatorPanel })
          if (panel != null)
            dlg.Controls.Remove(panel);
        return true;
      }
    }
  }
}
