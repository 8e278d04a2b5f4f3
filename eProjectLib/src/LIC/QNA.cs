/*
 * Manages a per-machine license record: a Client object serialized to XML and encrypted with
 * Encrypting.MasterEncryption under ResourceLIC.PK. The record is kept in a main file plus three
 * mirrors: two extra files and the registry value "l". CreateOrUpdateClientLIC makes sure the main
 * file exists, restoring it from the first readable mirror or writing a fresh or expired demo
 * record. CreateClient writes the main file, and UnInstallationFileCreate copies it to every
 * mirror. GetSystem fingerprints the machine, CheakLic matches a decrypted activation key against
 * that fingerprint, and ValidateClient applies either the demo limits or the license expiry.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
namespace eProjectLib.LIC
{

    public class QNA
    {
        public QNA()
        {

        }
        /// <summary>
        /// Starts from the current machine's fingerprint, so it throws whenever GetSystem does.
        /// AnsKey "0" marks the record as a demo for ValidateClient, and Counter starts at 0.
        /// </summary>
        private Client DefaultAnswer
        {
            get
            {
                Client Ct = GetSystem();
                Ct.ClientCode = "000$";
                Ct.CompanyName = ":";
                Ct.Counter = 0;
                Ct.AnsKey = "0";
                return Ct;
            }
        }
        public static string DomainName = "http://apps.licensing.example";
        /// <summary>
        /// Returns the serial of the first physical medium that WMI reports with a non-null
        /// SerialNumber. If no medium has one, or the query fails, it returns a fixed
        /// eight-character string, which is long enough for GetSystem's last-eight-characters
        /// split.
        /// </summary>
        private string GetPhisalMeida()
        {
            try
            {
                System.Management.ManagementObjectSearcher ss = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                foreach (System.Management.ManagementObject s in ss.Get())
                {

                    if (s["SerialNumber"] != null)
                    {
                        return s["SerialNumber"].ToString();
                    }
                }
                return "PHHDXXYX";
            }
            catch (Exception ex)
            {
                return "PHHDXXYX";
            }
        }

        /// <summary>
        /// Builds MB as the hardware ID, a hyphen, and the last eight characters of a disk serial
        /// split into two groups of four. For example, a serial "1A2B3C4D5E" gives "-2B3C-4D5E"
        /// after the hardware ID.
        /// </summary>
        public Client GetSystem()
        {
            try
            {
                Client c = new Client();
                // MB
                c.IntDate = DateTime.Now;
                string hsi = new HardwareHelper().GetHardwareID();
                string srn = GetVolumeSerial("C");
                // A volume serial shorter than eight characters switches to the physical-media
                // serial. This includes the empty string GetVolumeSerial returns on failure. If
                // the media serial is also too short, Substring throws and the method ends in the
                // exception below.
                if (srn.Length < 8)
                {
                    srn = GetPhisalMeida();

                    c.MB = hsi + "-" + srn.Substring(srn.Length - 8, 4) + "-" + srn.Substring(srn.Length - 4, 4);
                }
                else
                {
                    c.MB = hsi + "-" + srn.Substring(srn.Length - 8, 4) + "-" + srn.Substring(srn.Length - 4, 4);
                }
                // CheakLic derives the six expected answer characters from LKey, so the activation
                // key is tied to this MB value.
                c.LKey = c.MB;

                // HardDisk Stuff
                LogHandler.Write("SrNo GetPhisalMeida");
                // Uses the same CLSID that RegisterOCX checks and registers. If the component
                // cannot be created, the exception is caught below.
                object objhd = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E99DA2D6-AC43-408E-8126-8AE720EDF404"))) as HardDisk.HD;
                LogHandler.Write("SrNo GetPhisalMeida" + ((HardDisk.HD)objhd).GetModelNumber());
                // Serial, model and firmware revision are joined with no separator.
                c.HDD = ((HardDisk.HD)objhd).GetSerialNumber() + ((HardDisk.HD)objhd).GetModelNumber()
                    + ((HardDisk.HD)objhd).GetFirmwareRevision();
                return c;
            }
            catch (Exception ex)
            {
                // Every failure in the steps above, from WMI or the disk component, surfaces as
                // this single exception and message.
                throw new Exception("LIC. Key Not Found");
            }

        }
        /// <summary>
        /// Queries Win32_LogicalDisk for the drive "letter:". An empty or null letter means drive
        /// C, and any failure, such as a missing drive, returns "", which GetSystem treats as too
        /// short.
        /// </summary>
        private string GetVolumeSerial(string strDriveLetter)
        {
            try
            {
                if (strDriveLetter == "" || strDriveLetter == null)
                    strDriveLetter = "C";
                System.Management.ManagementObject disk = new System.Management.ManagementObject(
                          "win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
                disk.Get();

                return disk["VolumeSerialNumber"].ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// Keeps the MAC of the first adapter whose IPEnabled is true, still disposing every
        /// adapter it walks past. Colons are removed from the result, and an empty string comes
        /// back when no adapter qualifies.
        /// </summary>
        private string GetMACAddress()
        {
            try
            {
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();
                string MACAddress = String.Empty;
                foreach (System.Management.ManagementObject mo in moc)
                {
                    if (MACAddress == String.Empty)
                    {
                        if ((bool)mo["IPEnabled"] == true) MACAddress = mo["MacAddress"].ToString();
                    }
                    mo.Dispose();
                }

                MACAddress = MACAddress.Replace(":", "");
                return MACAddress;
            }
            catch (Exception ex)
            {
                return "NPSH-LKY0";
            }
        }

        /// <summary>
        /// A null record becomes DefaultAnswer. The main file is written only when it is absent, so
        /// an existing record is never overwritten here.
        /// </summary>
        private void CreateClient(Client Ct)
        {

            if (Ct == null)
                Ct = DefaultAnswer;
            if (!File.Exists(ResourceLIC.FullPath))
            {
                string temp = SerializeObject(Ct);
                string pl = Encrypting.MasterEncryption(temp, ResourceLIC.PK);
                StreamWriter writer = File.CreateText(ResourceLIC.FullPath);
                writer.WriteLine(pl);
                writer.Close();

            }
            // Always runs and reads the main file back, so the mirrors end up matching whatever
            // the main file holds, which is not necessarily Ct.
            UnInstallationFileCreate();

        }
        /// <summary>
        /// The first attempt only checks that HardDisk.HD can be created and queried. On failure,
        /// it copies HARDDISK.ocx from the application's base directory into the system directory,
        /// overwriting any copy there, then runs regsvr32 on it without a window. It then repeats
        /// the check and returns false if this second attempt throws too.
        /// </summary>
        public bool RegisterOCX()
        {
            try
            {
                LogHandler.Write("RegisterOCX-0-Checking");
                object objhd = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E99DA2D6-AC43-408E-8126-8AE720EDF404"))) as HardDisk.HD;
                ((HardDisk.HD)objhd).GetSerialNumber();
                return true;
            }
            catch (Exception ex)
            {

                try
                {
                    string copyFrom = AppDomain.CurrentDomain.BaseDirectory;
                    copyFrom = copyFrom + "HARDDISK.ocx";
                    LogHandler.Write(copyFrom);
                    string copyto = Environment.SystemDirectory;
                    copyto = copyto + "\\" + "HARDDISK.ocx";
                    LogHandler.Write(copyto);
                    File.Copy(copyFrom, copyto, true);
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = "regsvr32";
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.Arguments = copyto;
                    process.Start();
                    // Waiting is needed because creating the object before regsvr32 has finished
                    // registering it would fail.
                    process.WaitForExit();
                    LogHandler.Write("Process Done Get Sr Now");
                    object objhd = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E99DA2D6-AC43-408E-8126-8AE720EDF404"))) as HardDisk.HD;
                    ((HardDisk.HD)objhd).GetSerialNumber();
                    LogHandler.Write("All Set Done");
                    return true;

                }
                catch (Exception exn)
                {
                    LogHandler.Write("Secondd Try : " + exn.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads the main record through GetClient and writes the same encrypted text to both
        /// mirror files and the registry value "l", deleting each target first. If GetClient
        /// returns null, SerializeObject throws and the method returns false.
        /// </summary>
        public bool UnInstallationFileCreate()
        {
            try
            {
                Client Ct = GetClient();
                string temp = SerializeObject(Ct);
                string pl = Encrypting.MasterEncryption(temp, ResourceLIC.PK);
                // 1
                if (File.Exists(ResourceLIC.UnInsFilePath1))
                    File.Delete(ResourceLIC.UnInsFilePath1);
                StreamWriter writer = File.CreateText(ResourceLIC.UnInsFilePath1);
                writer.WriteLine(pl);
                writer.Close();
                // 2
                if (File.Exists(ResourceLIC.UnInsFilePath2))
                    File.Delete(ResourceLIC.UnInsFilePath2);
                writer = File.CreateText(ResourceLIC.UnInsFilePath2);
                writer.WriteLine(pl);
                writer.Close();
                // 3
                ModifyRegistry mr = new ModifyRegistry();
                mr.DeleteKey("l");
                mr.Write("l", pl);
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Deletes the main file, both mirrors and the registry value, in that order. If one
        /// deletion throws, the method returns false and the later copies stay in place.
        /// </summary>
        public bool ResetClient()
        {
            try
            {
                if (File.Exists(ResourceLIC.FullPath))
                    File.Delete(ResourceLIC.FullPath);
                if (File.Exists(ResourceLIC.UnInsFilePath1))
                    File.Delete(ResourceLIC.UnInsFilePath1);
                if (File.Exists(ResourceLIC.UnInsFilePath2))
                    File.Delete(ResourceLIC.UnInsFilePath2);
                // 3
                ModifyRegistry mr = new ModifyRegistry();
                string temp = mr.Read("l");
                if (temp != null)
                    mr.DeleteKey("l");
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Tries the copies in a fixed order: main file, first mirror, registry value, second
        /// mirror. It stops at the first copy that decrypts and deserializes. A valid main file
        /// returns true without writing anything. A valid mirror goes to CreateClient, which
        /// rewrites the main file and refreshes every mirror.
        /// </summary>
        public bool CreateOrUpdateClientLIC()
        {
            Client Ct = new Client();
            // Set when at least one copy existed but could not be decrypted or deserialized; each
            // such copy is deleted. This separates a damaged record from a machine with no record
            // at all.
            bool Nfile = false;
            // Notional file
            if (File.Exists(ResourceLIC.FullPath))
            {
                try
                {
                    TextReader reader = new StreamReader(ResourceLIC.FullPath);
                    string plt = reader.ReadToEnd();
                    string ss = Encrypting.MasterDecryption(plt, ResourceLIC.PK).ToString();
                    StringReader tr = new StringReader(ss);
                    XmlSerializer stuffser = new XmlSerializer(Ct.GetType());
                    Ct = (Client)stuffser.Deserialize(tr);
                    reader.Close();
                    return true;
                }
                catch
                {
                    Nfile = true;
                    File.Delete(ResourceLIC.FullPath);
                }
            }
            if (File.Exists(ResourceLIC.UnInsFilePath1))
            {
                try
                {
                    TextReader reader = new StreamReader(ResourceLIC.UnInsFilePath1);
                    string plt = reader.ReadToEnd();
                    string ss = Encrypting.MasterDecryption(plt, ResourceLIC.PK).ToString();
                    StringReader tr = new StringReader(ss);
                    XmlSerializer stuffser = new XmlSerializer(Ct.GetType());
                    Ct = (Client)stuffser.Deserialize(tr);
                    reader.Close();
                    CreateClient(Ct);
                    return true;
                }
                catch
                {
                    Nfile = true;
                    File.Delete(ResourceLIC.UnInsFilePath1);
                }
            }
            ModifyRegistry mr = new ModifyRegistry();
            string temp = mr.Read("l");
            if (temp != null)
            {
                try
                {

                    string ss = Encrypting.MasterDecryption(temp, ResourceLIC.PK).ToString();
                    StringReader tr = new StringReader(ss);
                    XmlSerializer stuffser = new XmlSerializer(Ct.GetType());
                    Ct = (Client)stuffser.Deserialize(tr);
                    CreateClient(Ct);
                    return true;
                }
                catch
                {
                    Nfile = true;
                    // delete reg file
                    mr.DeleteKey("l");
                }
            }

            if (File.Exists(ResourceLIC.UnInsFilePath2))
            {
                try
                {
                    TextReader reader = new StreamReader(ResourceLIC.UnInsFilePath2);
                    string plt = reader.ReadToEnd();
                    string ss = Encrypting.MasterDecryption(plt, ResourceLIC.PK).ToString();
                    StringReader tr = new StringReader(ss);
                    XmlSerializer stuffser = new XmlSerializer(Ct.GetType());
                    Ct = (Client)stuffser.Deserialize(tr);
                    reader.Close();
                    CreateClient(Ct);
                    return true;
                }
                catch
                {
                    Nfile = true;
                    File.Delete(ResourceLIC.UnInsFilePath2);
                }
            }

            // Some copy existed but none was readable, so an expired demo ("$$$") is written,
            // which ValidateClient rejects, instead of a fresh demo.
            if (Nfile)
            {
                try
                {
                    // reset all ll files
                    if (File.Exists(ResourceLIC.FullPath))
                        File.Delete(ResourceLIC.FullPath);
                    // The main file is deleted first so that CreateClient's write-only-if-absent
                    // rule takes effect.
                    Ct = DefaultAnswer;
                    Ct.ClientCode = "$$$";
                    CreateClient(Ct);
                    return true;
                }
                catch(Exception eree)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    // No copy existed anywhere, so a fresh demo record dated now is created.
                    CreateClient(null);
                    return true;
                }
                catch
                {
                    return false;
                }
            }


        }

        /// <summary>
        /// Reads only the main file. On any failure, such as a missing file, a bad decryption or
        /// bad XML, it resets every copy to an expired demo ("$$$", AnsKey "0") but returns null.
        /// The next call then reads that expired record.
        /// </summary>
        public Client GetClient()
        {
            try
            {
                Client Ct = new Client();
                TextReader reader = new StreamReader(ResourceLIC.FullPath);
                string plt = reader.ReadToEnd();
                string ss = Encrypting.MasterDecryption(plt, ResourceLIC.PK).ToString();
                StringReader tr = new StringReader(ss);
                XmlSerializer stuffser = new XmlSerializer(Ct.GetType());
                Ct = (Client)stuffser.Deserialize(tr);
                reader.Close();
                return Ct;
            }
            catch
            {

                Client ClT = DefaultAnswer;
                ClT.ClientCode = "$$$";
                ClT.MB = "Demo Expired";
                ClT.IsValidate = false;
                ClT.AnsKey = "0";
                ClT.IntDate = DateTime.Now;
                ResetClient();
                CreateClient(ClT);
                return null;
            }

        }
        /// <summary>
        /// Serializes using the runtime type of ob, so a null argument throws from GetType.
        /// </summary>
        private string SerializeObject(Client ob)
        {

            XmlSerializer serializer = new XmlSerializer(ob.GetType());
            StringWriter tr = new StringWriter();
            serializer.Serialize(tr, ob);
            return tr.ToString();
        }

        /// <summary>
        /// Overwrites only the main file, because CreateText truncates it. The mirrors keep older
        /// content until UnInstallationFileCreate runs. ValidateClient raises Counter without
        /// saving it, so a change made there lasts only if it is written back, for example through
        /// this method.
        /// </summary>
        public bool ModifyClient(Client Ct)
        {
            try
            {
                string temp = SerializeObject(Ct);
                string pl = Encrypting.MasterEncryption(temp, ResourceLIC.PK);
                StreamWriter writer = File.CreateText(ResourceLIC.FullPath);
                writer.WriteLine(pl);
                writer.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// AnsKey "0" selects the demo rules, and any other value is treated as an activation key
        /// and checked by CheakLic.
        /// </summary>
        public Client ValidateClient()
        {
            Client Ct = GetClient();
            Ct.IsValidate = true;
            if (Ct.AnsKey == "0")
            {
                if (Ct.ClientCode.Contains("$$$"))
                {
                    Ct.IsValidate = false;
                    return Ct;
                }
                else
                {
                    Ct.Counter++;
                    // The demo fails once the counter passes 20: a stored 20 becomes 21 and fails.
                    // It also fails seven days after IntDate, so a record created at noon on day 1
                    // fails from noon on day 8, or when the clock reads more than a day before
                    // IntDate.
                    if (Ct.Counter > ResourceLIC.DemoCounterLimit || (Ct.IntDate.AddDays(ResourceLIC.DemoDayLimit) <= DateTime.Now) ||
                        Ct.IntDate.AddDays(-1) > DateTime.Now)
                    {
                        Ct.IsValidate = false;
                    }
                    return Ct;
                }
            }
            else
            {
                // Ct is replaced by CheakLic's result, so IntDate here is the expiry parsed from
                // the key. The license stays valid only while now is before that expiry.
                Ct = CheakLic(Ct.AnsKey);
                if (Ct.IsValidate)
                {
                    Ct.Counter++;
                    if (Ct.Counter > 9999999 || Ct.IntDate <= DateTime.Now)
                    {
                        Ct.IsValidate = false;
                    }
                }
                return Ct;
            }
        }


        /// <summary>
        /// Picks the characters at indexes 2, 9, 1, 7, 3 and 4. For example, "ABCD12345678" gives
        /// "C6B4D1". Input shorter than ten characters throws IndexOutOfRangeException.
        /// </summary>
        private string AnsKey(string SiteKey)
        {
            try
            {
                string _key = "";
                _key += SiteKey[2].ToString();
                _key += SiteKey[9].ToString();
                _key += SiteKey[1].ToString();
                _key += SiteKey[7].ToString();
                _key += SiteKey[3].ToString();
                _key += SiteKey[4].ToString();

                return _key;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Reads the sixteen-character decrypted key as follows. Indexes 0–5 hold an expiry in
        /// ddMMyy form and 6–7 a product code. Index 8 is a digit, 9–14 must equal AnsKey of this
        /// machine's LKey, and 15 is a digit. ClientCode is the text from index 16. If every check
        /// passes, the stored AnsKey becomes the key itself; otherwise IsValidate is false and Ct
        /// is GetSystem's record, or a blank Client if an earlier step threw.
        /// </summary>
        public Client CheakLic(string Key)
        {
            Client Ct = new Client();
            try
            {

                string DKey = new EncDec().DecryptKey(Key);
                Ct = GetSystem();
                string AnsKeyHai = DKey.ToUpper().Substring(9, 6);
                // Hyphens are removed and the text upper-cased before picking, so a different
                // hardware ID or disk serial gives different characters and the key no longer
                // matches.
                if (AnsKey(Ct.LKey.ToUpper().Replace("-", "").Trim()) == DKey.ToUpper().Substring(9, 6))
                {
                    Ct.ProductCode = DKey.Substring(6, 2);
                    int temp = 0;
                    if (int.TryParse(Ct.ProductCode, out temp))
                    {
                        // For example, "07" parses to 7 and passes, while "00" and "50" fail.
                        if (temp > 0 && temp < 50)
                        {
                            Ct.ClientCode = DKey.Substring(16);
                            if (int.TryParse(Ct.ClientCode, out temp))
                            {

                                string aegvagva = DKey.Substring(8, 1);
                                if (int.TryParse(aegvagva, out temp))
                                {

                                    if (int.TryParse(DKey.Substring(15, 1), out temp))
                                    {
                                        // Only '0' and '1' pass here.
                                        if (temp < 2)
                                        {
                                            try
                                            {
                                                Ct.IntDate = DateTime.ParseExact(DKey.Substring(0, 6), "ddMMyy", System.Globalization.CultureInfo.InvariantCulture);
                                                // The expiry must be after now and less than a year
                                                // away. ParseExact gives midnight, so a key dated
                                                // today has already failed.
                                                if (Ct.IntDate > DateTime.Now && Ct.IntDate < DateTime.Now.AddYears(1))
                                                {
                                                    Ct.IsValidate = true;
                                                    Ct.AnsKey = Key;
                                                    return Ct;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Ct.IsValidate = false;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Ct.IsValidate = false;
            }
            catch (Exception ex)
            {
                Ct.IsValidate = false;
            }
            return Ct;
        }

    }
}
