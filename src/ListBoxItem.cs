using System.Collections;

namespace BradeVel.Drivers.ROC_ETIP
{
  // An item of a list or combo box: the text shown and the index it stands for.
  public class ListBoxItem
  {
    private string m_Text;
    private int m_Index;

    public ListBoxItem(string text, int index)
    {
      m_Text = text;
      m_Index = index;
    }

    public int Index
    {
      get { return m_Index; }
    }

    public override string ToString()
    {
      return m_Text;
    }
  }

  // Sorts items by the text they show.
  public class CompareClass : IComparer
  {
    public int Compare(object x, object y)
    {
      // Items compare by their displayed text; a null item counts as a null string, which
      // string.Compare orders before any text.
      return string.Compare(x == null ? null : x.ToString(), y == null ? null : y.ToString());
    }
  }

  // Sorts strings ignoring case.
  public class UpperCompare : IComparer
  {
    public int Compare(object x, object y)
    {
      // Both arguments must be strings or null; any other type throws InvalidCastException.
      return string.Compare((string)x, (string)y, true);
    }
  }
}
