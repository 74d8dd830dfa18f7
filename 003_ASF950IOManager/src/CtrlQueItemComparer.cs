/*
 * Equality comparer matching items by ContCode alone and ignoring payloads. Two nulls are equal,
 * but GetHashCode needs a non-null item.
 */
using System.Collections.Generic;

namespace ASF950IOManager
{
    public class CtrlQueItemComparer : IEqualityComparer<CtrlQueItem>
    {
        public bool Equals(CtrlQueItem item1, CtrlQueItem item2)
        {
            if (item1 == null && item2 == null)
                return true;

            if (item1 == null || item2 == null)
                return false;

            if (item1.ContCode == item2.ContCode)
                return true;

            return false;
        }

        public int GetHashCode(CtrlQueItem item)
        {
            return item.ContCode.GetHashCode();
        }
    }
}
