/*
 * Contract for a data type dialog: initialize it with driver storage, optionally a type name and
 * read-only flag, then show it.
 */
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  public interface DataTypeDlg
  {
    bool ReadOnly { get; }
    string DataTypeName { get; }
    void Initialize(DriverStorage driverStorage);
    void Initialize(DriverStorage driverStorage, string dataTypeName, bool bReadOnly);
    DialogResult ShowDialog();
  }
}
