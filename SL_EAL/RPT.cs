namespace SL_EAL
{
    /// <summary>
    /// A report payload: Decrypting reads it as it stands, without the compression that other
    /// serialized values carry.
    /// </summary>
    public class RPT
    {
    }
}
