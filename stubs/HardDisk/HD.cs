// Stand-in for the interop interface of HARDDISK.ocx, the disk-id component (a device) that
// ships with the product: only the calls the licence code makes. The component itself is the
// COM class that QNA creates from its CLSID; it is not rebuilt here.
namespace HardDisk
{
    public interface HD
    {
        string GetSerialNumber();
        string GetModelNumber();
        string GetFirmwareRevision();
    }
}
