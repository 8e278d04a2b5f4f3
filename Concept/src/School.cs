/*
 * Plain settings record for one school, holding its local database path and server login details;
 * Res.LoadList reads lists of these with DataContractSerializer.
 */
using System.Windows;
using System;

namespace Concept
{
    public class School
    {
        public int Index { get; set; }
        public string SchoolNo { get; set; }
        public string SchoolName{get;set;}
        public string DataBasePath { get; set; }
        public string ServerIp { get; set; }
        public string DataBaseName { get; set; }
        public string ServerUserName { get; set; }
        public string ServerPassword { get; set; }
        public DateTime CreationDate { get; set; }
        public bool IsLoginReq { get; set; }
    }
}
