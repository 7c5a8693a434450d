/*
 * Declares enumerations shared across the driver; the change, error and filter codes are zero or
 * negative, while section, mode and module values count up from zero.
 */
namespace BradeVel.Drivers.ROC_ETIP
{
  public enum IOI_CHANGED_VALUE { NONE = 0, CHANGED = -1, RENAMED = -2, CONVERTED = -3 };

  public enum FILE_SECTION
  {
    DATATYPES = 0,
    MODULES = 1,
    TAGS = 2,
    GENERALINFO = 3,
    PROGRAM = 4,
    PROGRAMTAGS = 5,
    AOI_DATATYPE = 6
  };

  // Error codes for data type validation
  public enum DATATYPE_ERR
  {
    VALID = 0,
    ERR_NAME = -1,
    ERR_SUB_NAME = -2,
    ERR_NUM_SUB_ITEM = -3,
    ERR_SUB_DT = -4,
    ERR_ARRAY_DIM = -5,
    ERR_RECURSION = -6,
    ERR_IN_USE = -7,
    ERR_NOT_VALID = -8
  };

  public enum MODULE_ERR { VALID, FAIL, IGNORE };

  public enum SELECTION_MODE { NONE, SINGLE, MULTI };

  public enum FILTER_OPTION
  {
    ALL = -1,
    UNUSED = -2,
    USED = -3,
    DISABLED = -4,
    ENABLED = -5
  }

  /// <summary>
  /// FAILED is negative and the two success values are 0 and 2; no member is 1.
  /// </summary>
  public enum INIT_RET_VALUE { FAILED = -1, VALID = 0, VALID_NO_DLG = 2 };
}
