/*
 * Plain data holder pairing a video path and subject code with a downloaded flag.
 */
namespace Concept
{
    public class DownladQue
    {
        public string VideoPath { get; set; }
        public string SubjectCode { get; set; }
        public bool IsDownloaded { get; set; }
    }
}
