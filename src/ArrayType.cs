using System;
using System.Runtime.InteropServices;  //include marshal method (this include ArrayType.cs)

namespace BradeVel.Drivers.ROC_ETIP {

    /// <summary>
    /// It is the array datatype of IOI object.
    /// </summary>
    public class ArrayType {
        private uint m_Dim0;
        private uint m_Dim1;
        private uint m_Dim2;

        /// <summary>
        /// It judges validity of dimension value.
        /// </summary>
        /// <param name="dim0">dimension value 0</param>
        /// <param name="dim1">dimension value 1</param>
        /// <param name="dim2">dimension value 2</param>
        /// <returns>
        /// number of dimension which is not valid.<br />
        /// In the case of valid, returns 0.
        /// </returns>
        public uint IsValidArray(uint dim0, uint dim1, uint dim2) {
            uint nMaxValue;
            return IsValidArray(dim0, dim1, dim2, out nMaxValue);
        }

        /// <summary>
        /// It judges validity of dimension value.
        /// </summary>
        /// <param name="dim0">dimension value 0</param>
        /// <param name="dim1">dimension value 1</param>
        /// <param name="dim2">dimension value 2</param>
        /// <param name="nMaxValue">maximal valut to be invalid with other dimension</param>
        /// <returns>
        /// number of dimension which is not valid.<br />
        /// In the case of valid, returns 0.
        /// </returns>
        public uint IsValidArray(uint dim0, uint dim1, uint dim2, out uint nMaxValue) {
            // Stays 0 when the dimensions fit or when fewer than two are in use.
            nMaxValue = 0;
            // The count comes from the highest non-zero dimension, so a lower dimension may still
            // be 0 here; the product is then 0 and the divisions below are never reached with a
            // zero divisor.
            switch(GetNumOfDim(dim0, dim1, dim2)) {
                case 2 :
                    // Widening to ulong keeps the product from wrapping. For example, 70000 *
                    // 70000 = 4900000000, which exceeds uint.MaxValue (4294967295).
                    if(((ulong)dim0 * (ulong)dim1) > uint.MaxValue) {
                        // Largest dim1 that still fits with this dim0. For dim0 = 70000 this is
                        // 4294967295 / 70000 = 61356.
                        nMaxValue = uint.MaxValue / dim0;
                        return 2;
                    }
                    break;
                case 3 :
                    if(((ulong)dim0 * (ulong)dim1 * (ulong)dim2) > uint.MaxValue) {
                        // Largest dim2 that still fits with dim0 * dim1. That product is non-zero
                        // here, and the quotient is at most uint.MaxValue, so the cast back to
                        // uint cannot lose bits.
                        nMaxValue = (uint)(uint.MaxValue / ((ulong)dim0 * (ulong)dim1));
                        return 3;
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// It assigns the new dimensions only when they are valid. 
        /// </summary>
        /// <param name="dim0">dimension value 0</param>
        /// <param name="dim1">dimension value 1</param>
        /// <param name="dim2">dimension value 2</param>
        /// <returns>Success or not.</returns>
        public bool AssignDimensions(uint dim0, uint dim1, uint dim2) {
            // All or nothing: a rejected set of dimensions leaves all three fields unchanged.
            if(IsValidArray(dim0, dim1, dim2) != 0) {
                return false;
            }
            m_Dim0 = dim0;
            m_Dim1 = dim1;
            m_Dim2 = dim2;
            return true;
        }

        /// <summary>
        /// It gets/sets dimension value 0.<br />
        /// When the set value is invalid, it does not assign.
        /// </summary>
        public uint Dim0 {
            get {
                return m_Dim0;
            }
            set {
                // Each value is checked against the other two dimensions as they are now. A value
                // that would overflow is dropped silently and the old one stays.
                if(IsValidArray(value, Dim1, Dim2) == 0) {
                    m_Dim0 = value;
                }
            }
        }

        /// <summary>
        /// It gets/sets dimension value 1.<br />
        /// When the set value is invalid, it does not assign.
        /// </summary>
        public uint Dim1 {
            get {
                return m_Dim1;
            }
            set {
                if(IsValidArray(Dim0, value, Dim2) == 0) {
                    m_Dim1 = value;
                }
            }
        }

        /// <summary>
        /// It gets/sets dimension value 2.<br />
        /// When the set value is invalid, it does not assign.
        /// </summary>
        public uint Dim2 {
            get {
                return m_Dim2;
            }
            set {
                if(IsValidArray(Dim0, Dim1, value) == 0) {
                    m_Dim2 = value;
                }
            }
        }

        /// <summary>
        /// It gets/sets number of dimensions.<br />
        /// If setting a dimension number, values over dimension number are 0.<br />
        /// Ex. 2 for dim0, dim1, and 0 for dim2.
        /// </summary>
        public uint NumOfDim {
            get {
                // Derived from the highest non-zero dimension, so [0,5,0] counts as 2.
                return GetNumOfDim(m_Dim0, m_Dim1, m_Dim2);
            }
            set {
                // This only trims dimensions and never adds any. 0 and any value above 3 fall
                // through and clear all three.
                switch(value) {
                    case 0 :
                        break;
                    case 1 :
                        m_Dim1 = 0;
                        m_Dim2 = 0;
                        return;
                    case 2 :
                        m_Dim2 = 0;
                        return;
                    case 3 :
                        return;
                }
                m_Dim0 = 0;
                m_Dim1 = 0;
                m_Dim2 = 0;
            }
        }

        /// <summary>
        /// It gets the information string of array. (ex.  [2,3,4])<br />
        /// When no dimension, it is empty string.
        /// </summary>
        public string InfoString {
            get {
                string retStr;
                // A zero in a lower dimension is printed as it is, e.g. [0,5].
                switch(NumOfDim) {
                    case 1 :
                        retStr = "[" + m_Dim0.ToString() + "]";
                        break;
                    case 2 :
                        retStr = "[" + m_Dim0.ToString() + "," + m_Dim1.ToString() + "]";
                        break;
                    case 3 :
                        retStr = "[" + m_Dim0.ToString() + "," + m_Dim1.ToString() 
                                + "," + m_Dim2.ToString() + "]";
                        break;
                    default :
                        retStr = "";
                        break;
                }
                return retStr;
            }
        }

        /// <summary>
        /// It returns the number of dimensions, by using paramaters.<br />
        /// It is uses internally.
        /// </summary>
        /// <param name="dim0">dimension 0</param>
        /// <param name="dim1">dimension 1</param>
        /// <param name="dim2">dimension 2</param>
        /// <returns>number of used dimensions</returns>
        public uint GetNumOfDim(uint dim0, uint dim1, uint dim2) {
            if (dim2 > 0) {
                return 3;
            }
            if (dim1 > 0) {
                return 2;
            }
            if (dim0 > 0) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// It returns the array size of all dimensions.
        /// </summary>
        /// <returns>array size of all dimensions</returns>
        public uint GetArrayCount() {
            // Every path that writes the fields either validates the product or only zeroes
            // fields, so these uint products stay within uint.MaxValue. A zero in a lower
            // dimension gives 0.
            switch(NumOfDim) {
                case 1 :
                    return m_Dim0;
                case 2 :
                    return m_Dim0 * m_Dim1;
                case 3 :
                    return m_Dim0 * m_Dim1 * m_Dim2;
            }
            return 0;
        }

        /// <summary>
        /// It returns the byte size of this class itself.
        /// </summary>
        /// <returns>size of this class itself</returns>
        public uint SizeOf() {
            // Three uint fields of 4 bytes each give 12.
            return 3 * (uint)Marshal.SizeOf(m_Dim0);
        }

        /// <summary>
        /// It loads all member values as byte stream.<br />
        /// Start position of the byte stream will be offsetted after the reading process. 
        /// </summary>
        /// <param name="curPos">the position where start loading member values.</param>
        /// <param name="tagDataBytes">byte stream including all member values</param>
        public void Load(ref int curPos, byte[] tagDataBytes) {
            // Reads three 4-byte values in Dim0, Dim1, Dim2 order using the machine's byte order.
            // Each one goes through its validating setter, checked against the dimensions held at
            // that moment. curPos still advances 4 bytes when a value is rejected.
            Dim0 = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(Dim0);
            Dim1 = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(Dim1);
            Dim2 = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(Dim2);
        }

        /// <summary>
        /// It saves all member values as the byte stream.<br />
        /// Start position of the byte stream will be offsetted after the writing process. 
        /// </summary>
        /// <param name="curPos">the position where start saving member values.</param>
        /// <param name="tagDataBytes">destination byte stream</param>
        public void Save(ref int curPos, ref byte[] tagDataBytes) {
            // Writes 12 bytes in the same order and byte order that Load reads. The array must
            // already have room, because CopyTo throws instead of growing it.
            byte[] byteValue = BitConverter.GetBytes(Dim0);
            byteValue.CopyTo(tagDataBytes, curPos);
            curPos += byteValue.Length;
            byteValue = BitConverter.GetBytes(Dim1);
            byteValue.CopyTo(tagDataBytes, curPos);
            curPos += byteValue.Length;
            byteValue = BitConverter.GetBytes(Dim2);
            byteValue.CopyTo(tagDataBytes, curPos);
            curPos += byteValue.Length;
        }
    }
}
