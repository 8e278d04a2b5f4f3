/*
 * Fixed status texts behind read-only static properties: three short #-wrapped markers and one
 * readable record-already-exists message.
 */
namespace alleVel
{
    public static class ResourceClass
    {
        public static string ErrorCode
        {
            get { return "#Error#"; }
        }
        public static string SavedSuccessfully
        {
            get { return "#saved#"; }
        }
        public static string UniqueKeyError
        {
            get { return "Record Already Exist in Database"; }
        }
        public static string Warning
        {
            get { return "#warning#"; }
        }
    }
}
