namespace MyControls.Converter
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True when the value is not a null reference; an empty string or DBNull counts as not null.
        /// </summary>
        public static bool IsNotNull(this object Value)
        {
            return Value != null;
        }
    }
}
