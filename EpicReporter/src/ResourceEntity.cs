/*
 * Process-wide static settings that any code can read or overwrite; a change is seen by every
 * later reader.
 */
namespace EpicReporter
{
    public static class ResourceEntity
    {
        public static int UnitDecimalPostion = 2;
        public static int DecimalPostion = 2;
        public static bool ZeroAmtExp = false;
        public static string QtyName = "Qty.";
    }
}
