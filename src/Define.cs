/*
 * Holds the compile-time constants shared across the driver: name and size limits, PLC version
 * bounds, indexes of the standard data types, the markers written by the CSV export, and the
 * active-state values for the data type selection dialog.
 */
namespace BradeVel.Drivers.ROC_ETIP {
    /// <summary>
    /// class of constant
    /// </summary>
    public class Define
    {
        public const int MaxNameLength = 40;
        public const int MaxNameLimit = 256; // tag or datatype name length.
        public const int MaxDSNameLength = 32; 
        public const int SizeOfHeader = 152;
        public const int EXTFileHeaderSize = 8;
        public const int MaxProgramNumber = 8191;
        public const ushort DefPLCVerMin = 13;
        public const ushort DefPLCVerMax = 37;


        // type index
        public const int INT       = 0 ;
        public const int REAL      = 1 ;
        public const int DINT      = 2 ;
        public const int SINT      = 3 ;
        public const int BOOL      = 4 ;
        public const int STRING    = 5 ;
        public const int LINT      = 6 ;
        public const int UINT      = 7 ;
        public const int USINT     = 8 ;
        public const int UDINT     = 9 ;
        public const int DATE      = 10;
        public const int TIME      = 11;
        public const int WORD      = 12;
        public const int BYTE      = 13;
        public const int DWORD     = 14;


        /// <summary>
        /// Equals the number of type index constants above, which run without gaps from INT = 0 to
        /// DWORD = 14.
        /// </summary>
        public const int STANDARD_COUNT = 15;

        //  common define
        public const string EXT_FILE_MODEL      = "extfile@model";
        public const string DUMMY_NODE          = "DummyNode";
        /// <summary>
        /// Written into the version remark of the driver's own CSV export; as a float 2.0F its
        /// ToString gives "2", so the remark reads "ROC_ETIP Format v2".
        /// </summary>
        public const float PFCSV_CURVER         = 2.0F;
        public const float PFCSV_NOTVER         = 3.0F;
        /// <summary>
        /// Written in the MEMBERNAME column of an exported data type in place of a member name when
        /// the type has a nonzero custom string size; the size itself goes in the MEMBERTYPE
        /// column.
        /// </summary>
        public const string PFCSV_CUSSTR        = "!CustomString";

        public const int MaxCharacter           = 400;
		
        // Versions 21-27 are kept apart because they are used to refuse loading ACD files.
        public const ushort DefPLCVer_20        =  20;
        public const ushort DefUnsupportedPLCVer_L = 21;
         public const ushort DefUnsupportedPLCVer_H = 27;

        // Active state for DataTypeSelectDlg.
        public const int TypeCommonFamily       = 0;
        public const int TypeStringFamily       = 1;
    }
}
