/*
 * Holds a client's fields as plain properties, with two computed reads: ClientCode falls back to
 * "$$$" while unset, and IsDemo derives demo status from the stored dates and product code.
 */
using System;
using System.Net.NetworkInformation;

namespace eProjectLib.LIC
{
    public class Client
    {
        private string _ClientCode;
        private bool _IsDemo;
        public string CompanyName
        {
            get;
            set;
        }
        public string ClientCode
        {
            get
            {
                if (_ClientCode == null) return "$$$";
                else
                    return _ClientCode;
            }
            set
            {
                _ClientCode = value;
            }
        }
        

        public DateTime IntDate
        {
            get;
            set;
        }
        public DateTime LastServerDate
        {
            get;
            set;
        }
        public DateTime ExpiryDate
        {
            get;
            set;
        }
        public int Counter
        {
            get;
            set;
        }
        public string HDD
        {
            get;
            set;
        }
        public string MB
        {
            get;
            set;
        }
        public string BIOS
        {
            get;
            set;
        }
        public bool IsValidate
        {
            get;
            set;
        }
       
        public bool IsDemo
        {
            get
            {
                
                // A stored true flag always wins, but setting false does not force false, because
                // each date or product check below can still return true. For example, a new
                // Client has ExpiryDate at DateTime.MinValue, which is earlier than DateTime.Now,
                // so IsDemo reads true until ExpiryDate is set.
                if (_IsDemo) return _IsDemo;
                else if (ExpiryDate < LastServerDate) return true;
                else if (ExpiryDate < DateTime.Now) return true;
                else if (LastServerDate > DateTime.Now) return true;
                else if (ProductCode == "0") return true;
                else
                    return false;
                
                
            }
            set
            {
                _IsDemo = value;
            }
        }
        public string ProductCode
        {
            get;
            set;
        }
        public string LKey
        {
            get;
            set;
        }
        public string AnsKey
        {
            get;
            set;
        }
    }
}
