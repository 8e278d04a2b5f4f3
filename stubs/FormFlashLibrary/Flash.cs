// Stand-in for FormFlashLibrary: the Flash player is a renderer, not rebuilt here; the
// control plays nothing. The decryption of the maker's movies is not known, so
// AesBase64Wrapper hands the bytes on as they are.
namespace FormFlashLibrary
{
    public class FlashAxControl : System.Windows.Forms.Control
    {
        public void LoadMovie(string Path)
        {
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class AesBase64Wrapper
    {
        public AesBase64Wrapper(string Key)
        {
        }

        public byte[] DecodeAndDecrypt(byte[] Data)
        {
            return Data;
        }
    }
}
