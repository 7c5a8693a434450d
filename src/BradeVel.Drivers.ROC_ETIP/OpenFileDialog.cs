using System.Windows.Forms;

using Microsoft.Win32;


namespace BradeVel.Drivers.ROC_ETIP
{
  public enum PREDEFINED_VERSION_STATUS { NOT_PREDEFINE = 0, UNCHANGED, CHANGED, REMOVED };

  public enum IMPORT_DATA_METHOD { AS_NEW = 0, OVERWRITE = 1 };

  public enum IMPORT_DATA_RANGE { ALL = 0, NEW = 1, EXISTING = 2 };
}
