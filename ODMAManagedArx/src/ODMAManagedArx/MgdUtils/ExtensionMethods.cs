using System.Linq;

namespace ODMAManagedArx.MgdUtils
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Keeps only bits 0-15 of the value; for example 0x00050003 gives 3, and -1 gives 0xFFFF,
        /// never a negative number.
        /// </summary>
        public static int LOWORD(this int number)
        {
            // Get the lower bits from a specified number
            return number & 0xFFFF;
        }
    }
}
