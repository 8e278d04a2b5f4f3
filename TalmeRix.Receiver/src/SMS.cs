/*
 * Sends one text message to a list of numbers through the SMS gateway configured for a user, and
 * records every attempt. SendSMS loads the user's gateway settings once, then calls
 * SendSmsOneByOne for each number. That method builds a provider-specific HTTP GET URL, reads the
 * reply, and judges success by a substring the gateway returns. It then writes a log row through
 * SaveSmsLog whether the send worked or failed. Settings lookups and log writes both use a local
 * business-layer object, not the ADO service route.
 */
using System;
using System.Collections.Generic;
namespace TalmeRix.Receiver
{
    public static class SMS
    {
        /// <summary>
        /// Returns a summary line instead of throwing; the only early exit is when no active
        /// settings row exists for UID. For three numbers where two sends succeed, the result
        /// begins "2 sms send sucessfully and 1 sms fail".
        /// </summary>
        public static string SendSMS(List<string> MobileNumbers, string Message, string UID, string Type, string _SmsSenderId)
        {
            string SmsUserName, SmsPassword, SmsProvider, GroupName, SmsSenderId;
            GetUserInformation(UID, out SmsUserName, out SmsPassword, out SmsProvider, out SmsSenderId, out GroupName);
            // An empty user name signals that no row matched, since GetUserInformation blanks
            // every output in that case.
            if (SmsUserName.Trim() == "")
                return "User Not Found";
            int SuccessCount = 0, FailCount = 0;
            // The caller's value overwrites the sender id read from the database, so the stored
            // one is never used for sending.
            SmsSenderId = _SmsSenderId;
            // Each number is sent and logged separately; an empty list gives a summary with both
            // counts at zero.
            foreach (string sendToPhoneNumber in MobileNumbers)
            {
                bool isValid = SendSmsOneByOne(UID, sendToPhoneNumber, Message, SmsUserName, SmsPassword, SmsProvider, SmsSenderId, Type, GroupName);
                if (isValid)
                    SuccessCount++;
                else
                    FailCount++;
            }
            return SuccessCount + " sms send sucessfully and " + FailCount + " sms fail. for more info view the sms log";
        }

        private static void GetUserInformation(string UID, out string SmsUserName, out string SmsPassword, out string SmsProvider, out string SmsSenderId, out string GroupName)
        {
            eDF_BAL.eBAL ObjB = new eDF_BAL.eBAL();
            List<SL_EAL.EAL> ObjE = new List<SL_EAL.EAL>();
            ObjE.Add(new SL_EAL.EAL("T", true, SL_EAL.EntityDataType.Bit));
            ObjE.Add(new SL_EAL.EAL("UID", UID, SL_EAL.EntityDataType.Int));
            System.Data.DataSet ds = ObjB.ExcuteDataSet(ObjE, "queryselect SmsUserName,SmsPassword,SmsProvider,SmsSenderId,GroupName,SmsMask from SmsSetup where UID = @UID and SmsActive = @T");
            // Each nested check guards the next indexer, so a null or empty result falls through
            // to the blank values below instead of throwing.
            if (ds != null)
                if (ds.Tables != null)
                    if (ds.Tables.Count > 0)
                        if (ds.Tables[0].Rows != null)
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // Only the first row is read if several active setups match.
                                SmsUserName = ds.Tables[0].Rows[0]["SmsUserName"].ToString();
                                SmsPassword = ds.Tables[0].Rows[0]["SmsPassword"].ToString();
                                SmsProvider = ds.Tables[0].Rows[0]["SmsProvider"].ToString();
                                SmsSenderId = ds.Tables[0].Rows[0]["SmsSenderId"].ToString();
                                GroupName = ds.Tables[0].Rows[0]["GroupName"].ToString();
                                return;
                            }
            SmsPassword = "";
            SmsUserName = "";
            SmsProvider = "";
            SmsSenderId = "";
            GroupName = "";
            return;
        }

        /// <summary>
        /// Returns true only when the chosen gateway's reply contains its success text. An unknown
        /// provider sends nothing, logs an empty reply with IsSend false, and returns false.
        /// </summary>
        private static bool SendSmsOneByOne(string UID, string sendToPhoneNumber, string Message, string UserName, string Password, string Provider, string SenderId, string MessageType, string GroupName)
        {
            string responseFromServer = "";
            // An empty type defaults to TEXT; only the two group-style branches place it in the
            // URL.
            if (MessageType == "")
                MessageType = "TEXT";
            System.Net.WebRequest request = null;
            System.Net.HttpWebResponse response = null;
            System.IO.Stream dataStream = null;
            System.Text.Encoding encode;
            System.IO.StreamReader reader;
            string SmsUrl = "";
            bool IsSend = false;
            // Normalises the stored provider name, so a value with spaces or capitals such as "Ab
            // Cd" matches the case label "abcd".
            Provider = Provider.Replace(" ", "").ToLower();
            try
            {
                switch (Provider)
                {
                    #region gupshup
                    // Success is any reply containing "success", checked after lower-casing and
                    // trimming.
                    case "gupshup":
                        SmsUrl = "http://enterprise.smsgupshup.com/GatewayAPI/rest?method=sendMessage&send_to=" + UrlValue(sendToPhoneNumber)
                            + "&msg=" + UrlValue(Message)
                            + "&userid=" + UrlValue(UserName) + "&password=" + UrlValue(Password)
                            + "&v=1.1&msg_type=TEXT&auth_scheme=PLAIN";

                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("success"))
                            IsSend = true;
                        break;
                    #endregion

                    #region Bulk24sms

                    // This branch marks every completed request as sent without inspecting the
                    // reply. The account id is fixed in the URL, and the stored user name goes in
                    // the sender field.
                    case "bulk24sms":
                        SmsUrl = "http://sms.bulk24sms.com/sendhttp.php?user=<BULK24SMS_USER_ID>&password=" + UrlValue(Password) + "&mobiles=" + UrlValue(sendToPhoneNumber) + "&message=" + UrlValue(Message) + "&sender=" + UrlValue(UserName);
                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        IsSend = true;
                        break;
                    #endregion

                    #region gupshup group
                    // Adds the message type and stored group name to the URL, and uses the same
                    // success test as the first branch.
                    case "gupshupgroup":
                        SmsUrl = "http://enterprise.smsgupshup.com/Community/api.php?msgType=" + UrlValue(MessageType) + "&sendTo= "
                            + UrlValue(sendToPhoneNumber) + "&groupName=" + UrlValue(GroupName) + "&userid=" + UrlValue(UserName)
                            + "&password=" + UrlValue(Password) + "&message=" + UrlValue(Message) + "&method=sendMessage";
                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("success"))
                            IsSend = true;
                        break;
                    #endregion

                    #region gupshup timestamp

                    //send timestamp sms  
                    case "gupshuptimestamp":
                        //extract timestamp from message
                        string TimeStamp = Message.Substring(0, 23);
                        // The first 23 characters were taken as the timestamp and are dropped
                        // here, so only the rest is sent and logged. A message shorter than 23
                        // characters makes Substring throw, which the catch below logs as a failed
                        // send.
                        Message = Message.Remove(0, 23);
                        SmsUrl = "http://enterprise.smsgupshup.com/Community/api.php?msgType=" + UrlValue(MessageType) + "&sendTo="
                            + UrlValue(sendToPhoneNumber) + "&groupName=" + UrlValue(GroupName) + "&userid=" + UrlValue(UserName)
                            + "&password=" + UrlValue(Password) +
                              "&message=" + UrlValue(Message) + "&method=sendMessage&auth_scheme=PLAIN&v=1.1&timestamp=" + UrlValue(TimeStamp);
                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("success"))
                            IsSend = true;
                        break;
                    #endregion

                    #region mvaayoocloud
                    // User name and password are joined by a colon in a single parameter, and
                    // success means the reply contains "status=0".
                    case "mvaayoo":
                        SmsUrl = "http://api.mVaayoo.com/mvaayooapi/MessageCompose?user=" + UrlValue(UserName) + ":" + UrlValue(Password) +
                                 "&senderID=" + UrlValue(SenderId) +
                                 "&receipientno=" + UrlValue(sendToPhoneNumber) +
                                 "&udhi=0,1&msgtype=0&msgtxt=" + UrlValue(Message);

                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("status=0"))
                            IsSend = true;
                        break;
                    #endregion

                    #region MUCSMS

                    // The stored group name travels in the GSM field, and success is a reply
                    // containing "ok".
                    case "muicsms":
                        SmsUrl = "http://ip.muicsms.co.in/smsserver/SMS10Nwr.aspx?" +
                                 "Userid=" + UrlValue(UserName) +
                                 "&UserPassword=" + UrlValue(Password) +
                                 "&PhoneNumber=" + UrlValue(sendToPhoneNumber) +
                                 "&Text=" + UrlValue(Message) +
                                 "&GSM=" + UrlValue(GroupName);

                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("ok"))
                            IsSend = true;
                        break;
                    #endregion

                    #region bulksmswala

                    // Uses the caller-supplied sender id, and success is detected by a fixed
                    // marker string in the reply.
                    case "bulksmswala":
                        SmsUrl = "http://tran.bulksmswala.in/xml-transconnect-api.php?" +
                                 "username=" + UrlValue(UserName) +
                                 "&password=" + UrlValue(Password) +
                                 "&mobile=" + UrlValue(sendToPhoneNumber) +
                                 "&message=" + UrlValue(Message) +
                                 "&senderid=" + UrlValue(SenderId);

                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("guid:s_nugen"))
                            IsSend = true;
                        break;

                    #endregion

                    #region alertbulksmswala

                    // The stored password is sent as the working key, and no user name is used.
                    case "alertbulksmswala":
                        SmsUrl = "http://alert.bulksmswala.in/api/web2sms.php?" +
                                 "workingkey=" + UrlValue(Password) +
                                 "&sender=" + UrlValue(SenderId) +
                                 " &to=" + UrlValue(sendToPhoneNumber) +
                                 "&message=" + UrlValue(Message);

                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("message gid"))
                            IsSend = true;
                        break;

                    #endregion

                    #region infisms

                    // Same "ok" reply test as the earlier GSM-field branch, but here the GSM field
                    // carries the sender id instead of the group name.
                    case "infisms":
                        SmsUrl = "http://ip.infisms.com/smsserver/SMS10N.aspx?" +
                                 "Userid=" + UrlValue(UserName) + "&UserPassword=" + UrlValue(Password) + "&PhoneNumber=" + UrlValue(sendToPhoneNumber) + "&Text=" + UrlValue(Message) + "&GSM=" + UrlValue(SenderId);
                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("ok"))
                            IsSend = true;
                        break;

                    #endregion

                    #region SmsCountry

                    // The sender id is fixed in the URL instead of taken from SenderId. Delivery
                    // reports are requested, and success is again a reply containing "ok".
                    case "smscountry":
                        SmsUrl = "http://api.smscountry.com/SMSCwebservice_bulk.aspx?" +
                                 "User=" + UrlValue(UserName) + "&passwd=" + UrlValue(Password) + "&mobilenumber=" + UrlValue(sendToPhoneNumber) + "&message=" + UrlValue(Message) + "&sid=SMSCountry&mtype=N&DR=Y";
                        request = System.Net.WebRequest.Create(SmsUrl);
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        dataStream = response.GetResponseStream();
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                        reader = new System.IO.StreamReader(dataStream, encode);
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();
                        dataStream.Close();
                        if (responseFromServer.ToLower().Trim().Contains("ok"))
                            IsSend = true;
                        break;

                    #endregion
                }
                // Logging follows the switch on the normal path, so every attempt, including an
                // unmatched provider, produces one log row.
                SaveSmsLog(UID, sendToPhoneNumber, Message, responseFromServer, Provider, IsSend);
                return IsSend;
            }
            catch (Exception ex)
            {
                // Any failure in the request, response or reading ends here. The partial reply, if
                // any, is joined to the exception message with " ## " so the log keeps both. If
                // SaveSmsLog itself throws here, the exception leaves this method.
                SaveSmsLog(UID, sendToPhoneNumber, Message, responseFromServer + " ## " + ex.Message.ToString(), Provider, IsSend);
                return false;
            }
        }

        /// <summary>
        /// Escapes a value for a URL query with Uri.EscapeDataString and turns null into an empty
        /// string; "a b&amp;c" becomes "a%20b%26c".
        /// </summary>
        private static string UrlValue(string value)
        {
            return value == null ? "" : Uri.EscapeDataString(value);
        }

        /// <summary>
        /// Builds one row for tableSmsLog, with LogId 0 flagged as primary key, and saves it
        /// through a new eBAL instance.
        /// </summary>
        private static void SaveSmsLog(string UID, string MobileNumber, string Message, string ReturnMessage, string SmsProvider, bool IsSend)
        {
            List<SL_EAL.EAL> ObjE = new List<SL_EAL.EAL>();
            var L = new SL_EAL.EAL("LogId", 0, SL_EAL.EntityDataType.Int);
            L.IsPrimaryKey = true;
            ObjE.Add(L);
            ObjE.Add(new SL_EAL.EAL("UID", UID, SL_EAL.EntityDataType.Int));
            ObjE.Add(new SL_EAL.EAL("Mobile", MobileNumber));
            // A null reply leaves the ReturnMessage column out entirely instead of storing an
            // empty value.
            if (ReturnMessage != null)
                ObjE.Add(new SL_EAL.EAL("ReturnMessage", ReturnMessage.Trim()));
            ObjE.Add(new SL_EAL.EAL("Message", Message));
            ObjE.Add(new SL_EAL.EAL("SmsProvider", SmsProvider));
            // SendTime stores only the date as yyyy-MM-dd. SmsTime keeps the full local date and
            // time as text in the current culture's format.
            ObjE.Add(new SL_EAL.EAL("SendTime", DateTime.Now.ToString("yyyy-MM-dd"), SL_EAL.EntityDataType.Date));
            ObjE.Add(new SL_EAL.EAL("SmsTime", DateTime.Now.ToString(), SL_EAL.EntityDataType.String));
            ObjE.Add(new SL_EAL.EAL("IsSend", IsSend, SL_EAL.EntityDataType.Bit));
            eDF_BAL.eBAL ObjB = new eDF_BAL.eBAL();
            // Every column value is turned into text with single quotes doubled, so "it's" is
            // stored as "it''s". This also converts the Int and Bit values into strings.
            if (ObjE.Count > 0)
            {
                foreach (var x in ObjE)
                {
                    x.ColumnData = x.ColumnData.ToString().Replace("'", "''");
                }
            }
            ObjB.SavePageData(ObjE, "tableSmsLog");
        }
    }
}
