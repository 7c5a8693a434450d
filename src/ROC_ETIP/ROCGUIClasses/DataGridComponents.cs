using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  public delegate string DataGridEventColumnEvent(CurrencyManager rowSource, int rowNum, object rowData);
}
