/*
 * Plain data holder with three flags, an object tag and an integer index, and no behavior.
 */
using System;

namespace BradeVel.Drivers.ROC_ETIP
{
    public class NodeInfo
    {
        public bool IsScope;
        public bool IsChild;
        public bool IsArrayInfo;
        public object Tag;
        public int Index;
    }
}
