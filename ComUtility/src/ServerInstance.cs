/*
 * Holds one server instance's id, names and version, and builds a combined display name once, at
 * construction.
 */
using System;

namespace ComUtility
{
    public class ServerInstance
    {
        public int Id { get; set; }
        public string ServerName { get; set; }
        public string InstanceName { get; set; }
        public string Version { get; set; }
        public string FullName { get; set; }
        public ServerInstance(int _Id, string _ServerName, string _InstanceName, string _Version)
        {
            this.Id = _Id;
            this.ServerName = _ServerName;
            this.InstanceName = _InstanceName;
            this.Version = _Version;
            // Set only here, so later changes to the other properties leave FullName stale; for
            // example, "HOST", "SQL01" and "15" give "HOST\SQL01-15".
            this.FullName = this.ServerName + "\\" + this.InstanceName + "-" + this.Version;
        }
    }
}
