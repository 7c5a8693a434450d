/*
 * Plain value types that hold an IOI tag entry, a data type and that type's sub-items, where
 * IOIDataType reaches its sub-items through an array of IOISubItem.
 */
using System.Windows.Forms;


namespace BradeVel.Drivers.ROC_ETIP
{
    #region IOI Entry
    /// <summary>
    /// Being a struct, a default IOIEntry has every number zero and m_strTagName null.
    /// </summary>
    public struct IOIEntry  //structure
    {
        public ushort m_usDeviceCode;	//USHORT
        public ushort m_usLayer;	    //USHORT
        public ushort m_usDataType;	    //USHORT
        public ushort m_usTagNameLength;	//USHORT
        public uint m_ulDimension0;	        //ULONG
        public uint m_ulDimension1;	        //ULONG
        public uint m_ulDimension2;	        //ULONG
        public uint m_ulTagNameOffset;	    //ULONG
        public string m_strTagName;    //STRING

    }
    #endregion

    #region IOIDataType Structure
    public struct IOIDataType
    {
        public ushort m_usThisNoOfSubItems;	    //USHORT
        public ushort m_usTotalNoOfSubItems;	//USHORT
        public string m_strName;				//STRING
        /// <summary>
        /// This array is null until it is assigned, and copying an IOIDataType copies only the
        /// array reference, so both copies share the same sub-items.
        /// </summary>
        public IOISubItem[] m_stSubItems;	    //IOISubItem array
        
    }

    #endregion

    #region IOISubItem Structure
    public struct IOISubItem
    {
        public ushort m_usDataType;	        //USHORT
        public uint m_ulDimension0;	        //ULONG
        public uint m_ulDimension1;	        //ULONG
        public uint m_ulDimension2;	        //ULONG
        public string m_strName;               //STRING
    }

    #endregion
}
