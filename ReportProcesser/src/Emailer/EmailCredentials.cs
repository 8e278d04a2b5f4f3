/*
 * Loads outgoing mail settings from the first active row of the EmailSetup table when constructed,
 * so each new instance queries the database again; EmailSender reads these properties to set up
 * SMTP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using eDF_BAL;
using SL_EAL;
using System.Data;

namespace ReportProcesser.Emailer
{
   public class EmailCredentials
    {
        public int Port { get; set; }
        public string SMTP { get; set; }
        public string Sender { get; set; }
        public string Password { get; set; }
        public string HiddenBCC { get; set; }
        public EmailCredentials()
        {
            eBAL Bal=new eBAL();
            List<EAL> Eal=new List<EAL>();
            Eal.Add(new EAL("T",true,EntityDataType.Bool));
            DataSet DS = Bal.ExcuteDataSet(Eal, "queryselect * from EmailSetup where IsActive = @T");
            // Rows[0] needs at least one active row, and with none the indexing throws before any
            // property is set.
            Port=Convert.ToInt32(DS.Tables[0].Rows[0]["Port"].ToString());
            SMTP=Convert.ToString(DS.Tables[0].Rows[0]["Smtp"]);
            Sender=Convert.ToString(DS.Tables[0].Rows[0]["EmailId"]);//--> Send credentails mail id
            Password=Convert.ToString(DS.Tables[0].Rows[0]["Password"]);
            HiddenBCC=Convert.ToString(DS.Tables[0].Rows[0]["HiddenBcc"]);
        }
    }
}
