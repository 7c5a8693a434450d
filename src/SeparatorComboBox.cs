/*
 * Draws a combo box whose items at the indexes given to SetSeparator get a line across their top.
 * OnMeasureItem can make those items taller so the line does not crowd the text. OnDrawItem reads
 * the colour, width, margin and dash style each time it draws, so changes to them show on the next
 * repaint.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  // A combo box that draws a separator line above the items set by SetSeparator.
  public class SeparatorComboBox : ComboBox
  {
    /// <summary>
    /// Holds boxed ints; Contains compares them by value.
    /// </summary>
    private ArrayList m_Separators = new ArrayList();
    private bool m_AutoAdjustItemHeight;
    private Color m_SeparatorColor = SystemColors.GrayText;
    private int m_SeparatorMargin = 1;
    private DashStyle m_SeparatorStyle = DashStyle.Solid;
    private int m_SeparatorWidth = 1;

    public SeparatorComboBox()
    {
      DrawMode = DrawMode.OwnerDrawVariable;
    }

    public bool AutoAdjustItemHeight
    {
      get { return m_AutoAdjustItemHeight; }
      set { m_AutoAdjustItemHeight = value; }
    }

    public Color SeparatorColor
    {
      get { return m_SeparatorColor; }
      set { m_SeparatorColor = value; }
    }

    public int SeparatorMargin
    {
      get { return m_SeparatorMargin; }
      set { m_SeparatorMargin = value; }
    }

    public DashStyle SeparatorStyle
    {
      get { return m_SeparatorStyle; }
      set { m_SeparatorStyle = value; }
    }

    public int SeparatorWidth
    {
      get { return m_SeparatorWidth; }
      set { m_SeparatorWidth = value; }
    }

    // The line goes between the item before index and the item at index.
    public void SetSeparator(int index)
    {
      // A repeated index is ignored, and the index is not checked against Items.Count.
      if (!m_Separators.Contains(index))
        m_Separators.Add(index);
    }

    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
      base.OnMeasureItem(e);
      // With AutoAdjustItemHeight on, a separator item grows by width plus twice the margin: width
      // 1 and margin 1 add 3 pixels.
      e.ItemHeight = ItemHeight;
      if (m_AutoAdjustItemHeight && m_Separators.Contains(e.Index))
        e.ItemHeight += m_SeparatorWidth + 2 * m_SeparatorMargin;
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      e.DrawBackground();
      if (e.Index >= 0 && e.Index < Items.Count)
      {
        Rectangle bounds = e.Bounds;
        // The line is skipped in the edit part of the closed box, where the ComboBoxEdit state is
        // set.
        bool line = m_Separators.Contains(e.Index) && (e.State & DrawItemState.ComboBoxEdit) == 0;
        if (line)
        {
          using (Pen pen = new Pen(m_SeparatorColor, m_SeparatorWidth))
          {
            pen.DashStyle = m_SeparatorStyle;
            int y = bounds.Top + m_SeparatorMargin;
            e.Graphics.DrawLine(pen, bounds.Left + m_SeparatorMargin, y, bounds.Right - m_SeparatorMargin, y);
          }
        }
        // The text is centred over the whole bounds, so without the extra height it shares space
        // with the line.
        TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, bounds, e.ForeColor,
          TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
      }
      e.DrawFocusRectangle();
      base.OnDrawItem(e);
    }
  }
}
