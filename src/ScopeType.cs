/*
 * Declares the scope kinds; PROGRAM, with value 0, is the only one.
 */
using System.Windows.Forms;

namespace BradeVel.Drivers.ROC_ETIP
{
  public enum SCOPE_TYPE
  {
    PROGRAM = 0
  };
}
