using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  public delegate string DataGridEventColumnEvent(CurrencyManager rowSource, int rowNum, object rowData);

  // A DataGrid column whose cells are edited with a drop-down list (comboBox).
  public class DataGridComboBoxColumn : DataGridColumnStyle
  {
    public ComboBox comboBox;
    private bool m_bEditing;
    private CurrencyManager m_Source;
    private int m_RowNum;

    public DataGridComboBoxColumn()
    {
      comboBox = new ComboBox();
      // DropDownList restricts the text to list items, so a commit always writes an item's text.
      comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBox.Visible = false;
      // Only a user-committed selection starts an edit. Setting SelectedIndex in Edit does not
      // raise this event, so just opening a cell does not change the row.
      comboBox.SelectionChangeCommitted += delegate
      {
        if (comboBox.Visible && !m_bEditing)
        {
          m_bEditing = true;
          base.ColumnStartedEditing(comboBox);
        }
      };
      // Commits to the source and row recorded by the last Edit call.
      comboBox.Leave += delegate
      {
        if (m_bEditing && m_Source != null)
          Commit(m_Source, m_RowNum);
        comboBox.Hide();
      };
    }

    // The combo box edits inside the grid, so that focusing it does not leave the grid.
    protected override void SetDataGridInColumn(DataGrid value)
    {
      base.SetDataGridInColumn(value);
      // The check keeps the combo box from being added to the grid's controls twice.
      if (value != null && comboBox.Parent != value)
        value.Controls.Add(comboBox);
    }

    protected override void Abort(int rowNum)
    {
      m_bEditing = false;
      comboBox.Hide();
      Invalidate();
    }

    protected override bool Commit(CurrencyManager dataSource, int rowNum)
    {
      // Nothing edited means nothing is written, and the unchanged cell reports success.
      if (!m_bEditing)
        return true;
      m_bEditing = false;
      try
      {
        SetColumnValueAtRow(dataSource, rowNum, comboBox.Text);
      }
      catch (System.Exception)
      {
        // A failed write abandons the edit and returns false to the grid.
        Abort(rowNum);
        return false;
      }
      Invalidate();
      return true;
    }

    protected override void ConcedeFocus()
    {
      comboBox.Hide();
    }

    protected override void Edit(CurrencyManager source, int rowNum, System.Drawing.Rectangle bounds, bool readOnly,
      string instantText, bool cellIsVisible)
    {
      // Source and row are recorded even when the editor is then hidden, so a later Leave commits
      // against them.
      m_Source = source;
      m_RowNum = rowNum;
      object value = GetColumnValueAtRow(source, rowNum);
      string text = value == null || value == System.DBNull.Value ? "" : value.ToString();
      if (!cellIsVisible || readOnly || ReadOnly || !comboBox.Enabled)
      {
        comboBox.Hide();
        return;
      }
      comboBox.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
      // A value that is not in the list leaves the current selection as it is.
      int index = comboBox.FindStringExact(text);
      if (index >= 0)
        comboBox.SelectedIndex = index;
      comboBox.Show();
      comboBox.BringToFront();
      comboBox.Focus();
    }

    protected override System.Drawing.Size GetPreferredSize(System.Drawing.Graphics g, object value)
    {
      return new System.Drawing.Size(Width, comboBox.PreferredHeight);
    }

    protected override int GetMinimumHeight()
    {
      return comboBox.PreferredHeight;
    }

    protected override int GetPreferredHeight(System.Drawing.Graphics g, object value)
    {
      return comboBox.PreferredHeight;
    }

    protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, CurrencyManager source, int rowNum)
    {
      Paint(g, bounds, source, rowNum, false);
    }

    protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, CurrencyManager source, int rowNum,
      bool alignToRight)
    {
      Paint(g, bounds, source, rowNum, System.Drawing.Brushes.White, System.Drawing.Brushes.Black, alignToRight);
    }

    protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, CurrencyManager source, int rowNum,
      System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
    {
      object value = GetColumnValueAtRow(source, rowNum);
      // Null and DBNull both paint as empty text.
      string text = value == null || value == System.DBNull.Value ? "" : value.ToString();
      g.FillRectangle(backBrush, bounds);
      g.DrawString(text, DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 2, bounds.Y + 2);
    }
  }
}
