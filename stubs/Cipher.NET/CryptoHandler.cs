// Stand-in for Cipher.NET's CryptoHandler: the videos the maker's server sends are encrypted
// with a cipher that can't be had or worked out from the program. The handler hands the bytes
// on as they are, so a video that is not encrypted plays.
namespace Cipher.NET.Handlers
{
    public class CryptoHandler
    {
        public CryptoHandler(string Password)
        {
        }

        public byte[] Decrypt(byte[] Data)
        {
            return Data;
        }
    }
}
