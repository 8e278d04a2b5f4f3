/*
 * Gives the first processor id that WMI reports, trimmed, as the machine's id, and throws when no
 * processor reports one.
 */
using System;
using System.Management;

namespace eProjectLib.LIC
{
    /// <summary>The machine's id for the licence: its processor's id, read through WMI.</summary>
    public class HardwareHelper
    {
        public string GetHardwareID()
        {
            using (ManagementObjectSearcher Searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
            {
                foreach (ManagementObject Processor in Searcher.Get())
                {
                    if (Processor["ProcessorId"] != null)
                        return Processor["ProcessorId"].ToString().Trim();
                }
            }
            // Reached when WMI lists no processor or none has an id.
            throw new Exception("Processor id not found");
        }
    }
}
