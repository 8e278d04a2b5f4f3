/*
 * Builds an email for the current page's voucher or report: sender, CC and signature defaults are
 * loaded, then the page's message and subject templates are filled in from the first row of an
 * asynchronous query. The constructor stores the page, query and parameters before it calls
 * LoadDefaultData, because that method reads them to start the query. Once the window is loaded,
 * the attachment name and recipient are shown and the buttons are wired. The query callback swaps
 * page-specific tags such as <Name> and generic @#Column#@ tags for column values, and fills To if
 * it is still empty. The window ends with DialogResult true, either from Send or, in direct mode,
 * as soon as the query returns.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using System.Collections.Generic;

using SL_EAL;
using System.Windows.Controls;
using System.Windows.Resources;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;
using TalmeRix;
using eProjectLib;
using TalmeRix.Receiver;

namespace MyControls.Email
{
    using Comman = TalmeRix.Comman;
    public partial class frmSendEmail : ChildWindow
    {
        /// <summary>
        /// Chooses which message and subject templates are loaded and which columns fill each tag
        /// in the query callback; it must be set before LoadDefaultData runs.
        /// </summary>
        public PageName CurrentPage { get; set; }
        /// <summary>
        /// Recipient supplied by the caller. When it is non-empty it wins over the address from the
        /// query, whichever of Loaded and the query callback runs first.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// When true, the query callback sets DialogResult to true as soon as it finishes, with or
        /// without a row. The window then closes without a Send click, so the five-character check
        /// in SendEmail is never applied.
        /// </summary>
        public bool DirectEmail = false;
        /// <summary>
        /// Base name for the attachment label; when left empty, the page enum name is used instead.
        /// </summary>
        public string ReportTitle = "";
        /// <summary>
        /// Parameters passed unchanged to the query that fetches the voucher row used for tag
        /// values.
        /// </summary>
        private List<EAL> SqlPara;
        /// <summary>
        /// Query text with a leading prefix. The whole string goes to Comman.GetQueryType, and only
        /// the text after the first five characters is run, so a string shorter than five
        /// characters makes Substring throw.
        /// </summary>
        private string Query = "";

        /// <summary>
        /// Each argument is stored before LoadDefaultData is called, because that method reads
        /// CurrentPage, SqlPara and Query at once to build the templates and start the query.
        /// </summary>
        public frmSendEmail(PageName _CurrentPage, List<EAL> ObjSqlPara, string _Query, bool _DireceEmail)
        {
            // Required to initialize variables
            InitializeComponent();
            DirectEmail = _DireceEmail;
            SqlPara = ObjSqlPara;
            Query = _Query;
            // Puts the window into edit mode before any defaults are loaded.
            State = PageOn.Edit;
            CurrentPage = _CurrentPage;            
            // Sets the smallest size the window can be resized to.
            MinHeight = 400;
            MinWidth = 650;
            // Fills the defaults and starts the asynchronous query. The callback may run before or
            // after Loaded, which is why the To handling allows for either order.
            LoadDefaultData();
            // Title, attachment label, recipient and button handlers wait for Loaded, so they are
            // set up only once the window is shown.
            Loaded+=new RoutedEventHandler(frmSendEmail_Loaded);
        }
        void frmSendEmail_Loaded(object sender, RoutedEventArgs e)
        {
            // The title is set here, on load, and not in the constructor.
            Title = "Send Email";
            // Names the attachment. For example, ReportTitle "Invoice" gives "Invoice.pdf". An
            // empty title falls back to the page enum name, such as "SalesInvoice.pdf".
            tbHyl.Text = ReportTitle + ".pdf";
            if (ReportTitle == "") tbHyl.Text = CurrentPage.ToString() + ".pdf";
            // A null Email leaves the box alone, so an address already written by the query
            // callback stays.
            if(Email != null)txtTo.Text = Email;
            // Send and Cancel are wired only after load. _DestroyEvents takes them off again on
            // Cancel.
            DefineEvents();
        }

        /// <summary>
        /// Loads sender, CC, the message and subject templates, and the signature from the email
        /// setup. It then runs Query with SqlPara and, in the Completed callback, replaces tags
        /// with values from the first result row. If EmailSetup is missing or is not a
        /// MyDataObject, nothing is filled, no query runs, and direct mode never closes the window.
        /// </summary>
        private void LoadDefaultData()
        {
            MyDataObject Default = ResourceEntity.EmailSetup as MyDataObject;
            if (Default != null)
            {
                // Sender and default CC come from the shared email setup record, with "" as the
                // fallback for a missing field.
                txtFrom.Text = SelfDataObject.GetFieldValue(Default, "EmailId", "").ToString();
                txtCC.Text = SelfDataObject.GetFieldValue(Default, "DefaultCC", "").ToString();
                // The message template depends on CurrentPage. For example, a template "Dear
                // <Name>" with the signature "Regards" becomes "Dear <Name>\r\n\r\nRegards" on the
                // next line, with the tags still in place until the query returns.
                txtMessage.Text = new VoucherSetup().SetupOf(CurrentPage, VoucherSetup.Property.Message).ToStringE();
                txtMessage.Text = txtMessage.Text + "\r\n\r\n" + SelfDataObject.GetFieldValue(Default, "Signature", "").ToStringE();
                // The subject template is taken for the same page; its tags are filled in the
                // callback just like the message.
                txtSubject.Text = new VoucherSetup().SetupOf(CurrentPage, VoucherSetup.Property.Subject).ToStringE();

                // These locals are captured by the callback below. strMessage and strSubject hold
                // the unfilled templates, and each Replace builds on the previous result.
                String strMessage = txtMessage.Text;
                string strTemp = "";
                string strSubject = txtSubject.Text;
                // Starts at MinValue, so a missing or unreadable Docdate leaves <DocDate> replaced
                // by "" through the "> MinValue" checks further down.
                DateTime TempDate = DateTime.MinValue;
                // Holds the recipient address read from the row; it stays "" for pages whose
                // branch does not read one, such as Account.
                string TempEmail = "";


                // A service object is created for this one query and runs it asynchronously;
                // everything after the fetch happens inside Completed.
                TalmeRix.Receiver.Service svr = new TalmeRix.Receiver.Service();
                svr.Completed += new TalmeRix.Receiver.CompletedHandler(delegate(object s2, TalmeRix.Receiver.WorkCompleted e2)
                {
                    // With no row, the text boxes keep their unfilled templates. Direct mode still
                    // closes the window further down.
                    if (e2.ResultFirstRow != null)
                    {
                        MyDataObject ResultData = e2.ResultFirstRow as MyDataObject;

                        // Each group of pages reads the same tags from different columns. Pages
                        // with no case here get only the generic @#Column#@ pass below.
                        switch (CurrentPage)
                        {
                            case PageName.SalesInvoice:
                            case PageName.PurchInvoice:
                            case PageName.SalesReturn:
                            case PageName.DeliverySlip:
                            case PageName.SalesChallan:
                                // Challans take the address from PartyEmail; the other four pages
                                // in this group read Email.
                                if (CurrentPage == PageName.SalesChallan)
                                    TempEmail = SelfDataObject.GetFieldValue(ResultData, "PartyEmail", "").ToString();
                                else
                                    TempEmail = SelfDataObject.GetFieldValue(ResultData, "Email", "").ToString();
                                strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                // Amount is inserted as the column's own text, with no number
                                // format, unlike the voucher pages below.
                                strMessage = strMessage.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "TotalAmount", "").ToString());
                                strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                // DateTime.Parse throws on text it cannot read, so this group
                                // relies on the row carrying a readable Vch_date. The result is
                                // rewritten as day/month/year.
                                strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                strMessage = strMessage.Replace("<LrNo>", SelfDataObject.GetFieldValue(ResultData, "Lr_no", "").ToString());
                                strMessage = strMessage.Replace("<Transpoter>", SelfDataObject.GetFieldValue(ResultData, "TransportName", "").ToString());
                                strMessage = strMessage.Replace("<ProductName>", SelfDataObject.GetFieldValue(ResultData, "ProductName", "").ToString());
                                strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strSubject = strSubject.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "TotalAmount", "").ToString());
                                strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                strSubject = strSubject.Replace("<LrNo>", SelfDataObject.GetFieldValue(ResultData, "Lr_no", "").ToString());
                                strSubject = strSubject.Replace("<Transpoter>", SelfDataObject.GetFieldValue(ResultData, "TransportName", "").ToString());
                                strSubject = strSubject.Replace("<ProductName>", SelfDataObject.GetFieldValue(ResultData, "ProductName", "").ToString());

                                // Lr_date text containing "0001" or "1900" is treated as an empty
                                // date and becomes "". Any other non-empty value is parsed and
                                // reformatted as day/month/year.
                                strTemp = SelfDataObject.GetFieldValue(ResultData, "Lr_date", "").ToString();
                                if (!strTemp.Contains("0001") && strTemp != "" && !strTemp.Contains("1900"))
                                    strTemp = DateTime.Parse(strTemp).ToString("dd/MM/yyyy");
                                else
                                    strTemp = "";
                                strMessage = strMessage.Replace("<LrDate>", strTemp);
                                strMessage = strMessage.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());
                                strSubject = strSubject.Replace("<LrDate>", strTemp);
                                strSubject = strSubject.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());
                                // TryParse is used for Docdate, so unreadable text does not throw.
                                // On failure it leaves TempDate at MinValue, and <DocDate> becomes
                                // "".
                                strTemp = SelfDataObject.GetFieldValue(ResultData, "Docdate", "").ToString();
                                if (!strTemp.Contains("0001") && strTemp != "" && !strTemp.Contains("1900"))
                                    DateTime.TryParse(strTemp, out TempDate);
                                strTemp = "";
                                if (TempDate > DateTime.MinValue)
                                    strTemp = TempDate.ToString("dd/MM/yyyy");
                                strMessage = strMessage.Replace("<DocDate>", strTemp);
                                strMessage = strMessage.Replace("<TransMobile>", SelfDataObject.GetFieldValue(ResultData, "TransMobile", "").ToString());
                                strMessage = strMessage.Replace("<TransDetail>", SelfDataObject.GetFieldValue(ResultData, "TransDetail", "").ToString());
                                strSubject = strSubject.Replace("<DocDate>", strTemp);
                                strSubject = strSubject.Replace("<TransMobile>", SelfDataObject.GetFieldValue(ResultData, "TransMobile", "").ToString());
                                strSubject = strSubject.Replace("<TransDetail>", SelfDataObject.GetFieldValue(ResultData, "TransDetail", "").ToString());
                                 // Narration is filled in the message only; a <Narration> tag in
                                 // the subject is left as it is.
                                 strMessage = strMessage.Replace("<Narration>", SelfDataObject.GetFieldValue(ResultData, "Narration", "").ToString());
                                break;
                            // Bank, contra and journal vouchers take the name from OppAccountName
                            // and format amounts with ToFloat and "#0.00".
                            case PageName.BankReceipt:
                            case PageName.BankPayment:
                            case PageName.Contra:
                            case PageName.JournalVou:
                                TempEmail = SelfDataObject.GetFieldValue(ResultData, "Email", "").ToString();
                                strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "OppAccountName", "").ToString());
                                // Formats the amount with two decimals. For example, an Amount of
                                // 1500 gives "1500.00" and 12.5 gives "12.50".
                                strMessage = strMessage.Replace("<Amount>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "Amount", "")).ToString("#0.00"));
                                strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                // The account balance gets the same two-decimal format, while
                                // <Closing> on the next line is inserted as raw text.
                                strMessage = strMessage.Replace("<AcClBl>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "AcClBl", "")).ToString("#0.00"));
                                strMessage = strMessage.Replace("<Closing>", SelfDataObject.GetFieldValue(ResultData, "AccountClosing", "").ToString());
                                strMessage = strMessage.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());
                                strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "OppAccountName", "").ToString());
                                strSubject = strSubject.Replace("<Amount>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "Amount", "")).ToString("#0.00"));
                                strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                strSubject = strSubject.Replace("<AcClBl>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "AcClBl", "")).ToString("#0.00"));
                                strSubject = strSubject.Replace("<Closing>", SelfDataObject.GetFieldValue(ResultData, "AccountClosing", "").ToString());
                                strSubject = strSubject.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());

                                // Same Docdate rule as above: placeholder years or unreadable text
                                // leave TempDate at MinValue, so <DocDate> becomes "".
                                strTemp = SelfDataObject.GetFieldValue(ResultData, "Docdate", "").ToString();
                                if (!strTemp.Contains("0001") && strTemp != "" && !strTemp.Contains("1900"))
                                    DateTime.TryParse(strTemp, out TempDate);
                                strTemp = "";
                                if (TempDate > DateTime.MinValue)
                                    strTemp = TempDate.ToString("dd/MM/yyyy");
                                strMessage = strMessage.Replace("<DocDate>", strTemp);
                                strSubject = strSubject.Replace("<DocDate>", strTemp);
                                 strMessage = strMessage.Replace("<Narration>", SelfDataObject.GetFieldValue(ResultData, "Narration", "").ToString());
                                break;
                            case PageName.TripEntry:
                            case PageName.DebitNote:
                            case PageName.CreditNote:
                                // Transport companies fill Name, Amount, No and Date from the bill
                                // columns and read Email. Other companies read the party columns
                                // and PartyEmail, with Lr and Doc tags as in the invoice group.
                                if (ResourceEntity.CompanyType == "TRANS")
                                {
                                    strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "BillAccountName", "").ToString());
                                    // BillFreight is converted with ToFloat, so a freight of 250
                                    // shows as "250.00".
                                    strMessage = strMessage.Replace("<Amount>", Comman.ToFloat( SelfDataObject.GetFieldValue(ResultData, "BillFreight", "")).ToString("#0.00") );
                                    strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BillNo", "").ToString());
                                    // BillDate, not Vch_date, is parsed here, and it must be
                                    // readable or Parse throws.
                                    strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "BillDate", "").ToString()).ToString("dd/MM/yyyy"));

                                    strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "BillAccountName", "").ToString());
                                    strSubject = strSubject.Replace("<Amount>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "BillFreight", "")).ToString("#0.00"));
                                    strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BillNo", "").ToString());
                                    strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "BillDate", "").ToString()).ToString("dd/MM/yyyy"));
                                    TempEmail = SelfDataObject.GetFieldValue(ResultData, "Email", "").ToString();
                                }
                                else
                                {
                                    TempEmail = SelfDataObject.GetFieldValue(ResultData, "PartyEmail", "").ToString();
                                    strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "PartyAccountName", "").ToString());
                                    strMessage = strMessage.Replace("<Amount>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "TotalAmount", "")).ToString("#0.00"));
                                    strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                    strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                    strMessage = strMessage.Replace("<LrNo>", SelfDataObject.GetFieldValue(ResultData, "Lr_no", "").ToString());
                                    strMessage = strMessage.Replace("<Transpoter>", SelfDataObject.GetFieldValue(ResultData, "TransportName", "").ToString());
                                    strMessage = strMessage.Replace("<ProductName>", SelfDataObject.GetFieldValue(ResultData, "ProductName", "").ToString());
                                    strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "PartyAccountName", "").ToString());
                                    strSubject = strSubject.Replace("<Amount>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "TotalAmount", "")).ToString("#0.00"));
                                    strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                    strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                    strSubject = strSubject.Replace("<LrNo>", SelfDataObject.GetFieldValue(ResultData, "Lr_no", "").ToString());
                                    strSubject = strSubject.Replace("<Transpoter>", SelfDataObject.GetFieldValue(ResultData, "TransportName", "").ToString());
                                    strSubject = strSubject.Replace("<ProductName>", SelfDataObject.GetFieldValue(ResultData, "ProductName", "").ToString());

                                    // Same rule as the invoice group: text containing "0001" or
                                    // "1900", or an empty value, becomes "" for <LrDate>.
                                    strTemp = SelfDataObject.GetFieldValue(ResultData, "Lr_date", "").ToString();
                                    if (!strTemp.Contains("0001") && strTemp != "" && !strTemp.Contains("1900"))
                                        strTemp = DateTime.Parse(strTemp).ToString("dd/MM/yyyy");
                                    else
                                        strTemp = "";
                                    strMessage = strMessage.Replace("<LrDate>", strTemp);
                                    strMessage = strMessage.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());
                                    strSubject = strSubject.Replace("<LrDate>", strTemp);
                                    strSubject = strSubject.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());

                                    // TempDate is shared with the other cases, but only one case
                                    // runs per callback, so it still starts at MinValue here.
                                    strTemp = SelfDataObject.GetFieldValue(ResultData, "Docdate", "").ToString();
                                    if (!strTemp.Contains("0001") && strTemp != "" && !strTemp.Contains("1900"))
                                        DateTime.TryParse(strTemp, out TempDate);
                                    strTemp = "";
                                    if (TempDate > DateTime.MinValue)
                                        strTemp = TempDate.ToString("dd/MM/yyyy");
                                    strMessage = strMessage.Replace("<DocDate>", strTemp);
                                    strMessage = strMessage.Replace("<TransMobile>", SelfDataObject.GetFieldValue(ResultData, "TransMobile", "").ToString());
                                    strMessage = strMessage.Replace("<TransDetail>", SelfDataObject.GetFieldValue(ResultData, "TransDetail", "").ToString());
                                    strSubject = strSubject.Replace("<DocDate>", strTemp);
                                    strSubject = strSubject.Replace("<TransMobile>", SelfDataObject.GetFieldValue(ResultData, "TransMobile", "").ToString());
                                    strSubject = strSubject.Replace("<TransDetail>", SelfDataObject.GetFieldValue(ResultData, "TransDetail", "").ToString());
                                }
                                // Runs after both branches, so balance, closing and narration are
                                // filled in the message for transport and non-transport companies
                                // alike, but not in the subject.
                                strMessage = strMessage.Replace("<AcClBl>", Comman.ToFloat(SelfDataObject.GetFieldValue(ResultData, "AcClBl", "")).ToString("#0.00"));
                                strMessage = strMessage.Replace("<Closing>", SelfDataObject.GetFieldValue(ResultData, "AccountClosing", "").ToString());

                                strMessage = strMessage.Replace("<Narration>", SelfDataObject.GetFieldValue(ResultData, "Narration", "").ToString());
                                break;
                            // Orders, transport bills and the sales register take the amount from
                            // ProductAmount as raw text and fill <ProductName>; they have no Lr
                            // tags.
                            case PageName.SalesOrder:
                            case PageName.PurchaseOrder:
                            case PageName.TransportBill:
                            case PageName.SalesRegister:
                                TempEmail = SelfDataObject.GetFieldValue(ResultData, "Email", "").ToString();
                                strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strMessage = strMessage.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "ProductAmount", "").ToString());
                                strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                strMessage = strMessage.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());
                                strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strSubject = strSubject.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "ProductAmount", "").ToString());
                                strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                strSubject = strSubject.Replace("<DocNo>", SelfDataObject.GetFieldValue(ResultData, "Docno", "").ToString());


                                // Same Docdate handling as above: placeholder years or unreadable
                                // text give "" for <DocDate>.
                                strTemp = SelfDataObject.GetFieldValue(ResultData, "Docdate", "").ToString();
                                 if (!strTemp.Contains("0001") && strTemp != "" && !strTemp.Contains("1900"))
                                    DateTime.TryParse(strTemp, out TempDate);
                                strTemp = "";
                                if (TempDate > DateTime.MinValue)
                                    strTemp = TempDate.ToString("dd/MM/yyyy");
                                strMessage = strMessage.Replace("<DocDate>", strTemp);
                                strMessage = strMessage.Replace("<ProductName>", SelfDataObject.GetFieldValue(ResultData, "ProductName", "").ToString());
                                strSubject = strSubject.Replace("<DocDate>", strTemp);
                                strSubject = strSubject.Replace("<ProductName>", SelfDataObject.GetFieldValue(ResultData, "ProductName", "").ToString());
                                 strMessage = strMessage.Replace("<Narration>", SelfDataObject.GetFieldValue(ResultData, "Narration", "").ToString());
                                break;
                            // Lorry receipt entries take the number and date from LrNo and LrDate
                            // instead of the voucher columns.
                            case PageName.LrEntry:
                                TempEmail = SelfDataObject.GetFieldValue(ResultData, "Email", "").ToString();
                                strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strMessage = strMessage.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "TotalFreight", "").ToString());
                                strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "LrNo", "").ToString());
                                // LrDate must be readable, since Parse throws on anything else.
                                strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "LrDate", "").ToString()).ToString("dd/MM/yyyy"));
                                strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strSubject = strSubject.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "TotalFreight", "").ToString());
                                strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "LrNo", "").ToString());
                                strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "LrDate", "").ToString()).ToString("dd/MM/yyyy"));
                                strMessage = strMessage.Replace("<Narration>", SelfDataObject.GetFieldValue(ResultData, "Narration", "").ToString());
                                break;
                            // Memos take the name from the destination branch, the amount from
                            // MemoFreight, and add a <TruckNo> tag.
                            case PageName.Memo:
                                TempEmail = SelfDataObject.GetFieldValue(ResultData, "Email", "").ToString();
                                strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "ToBranchName", "").ToString());
                                strMessage = strMessage.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "MemoFreight", "").ToString());
                                strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "MemoNo", "").ToString());
                                strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "MemoDate", "").ToString()).ToString("dd/MM/yyyy"));
                                strMessage = strMessage.Replace("<TruckNo>", SelfDataObject.GetFieldValue(ResultData, "TruckNo", "").ToString());
                                strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "ToBranchName", "").ToString());
                                strSubject = strSubject.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "MemoFreight", "").ToString());
                                strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "MemoNo", "").ToString());
                                strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "MemoDate", "").ToString()).ToString("dd/MM/yyyy"));
                                strSubject = strSubject.Replace("<TruckNo>", SelfDataObject.GetFieldValue(ResultData, "TruckNo", "").ToString());
                                // Narration comes from MemoNarration for this page and, as
                                // elsewhere, is filled in the message only.
                                strMessage = strMessage.Replace("<Narration>", SelfDataObject.GetFieldValue(ResultData, "MemoNarration", "").ToString());
                                break;
                            // Account pages never set TempEmail, so To keeps whatever the caller
                            // or the user entered.
                            case PageName.Account:
                                strMessage = strMessage.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strMessage = strMessage.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "TotalFreight", "").ToString());
                                strMessage = strMessage.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strMessage = strMessage.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                // <FormName> is a tag that only this page fills.
                                strMessage = strMessage.Replace("<FormName>", SelfDataObject.GetFieldValue(ResultData, "FormName", "").ToString());
                                strSubject = strSubject.Replace("<Name>", SelfDataObject.GetFieldValue(ResultData, "AccountName", "").ToString());
                                strSubject = strSubject.Replace("<Amount>", SelfDataObject.GetFieldValue(ResultData, "TotalFreight", "").ToString());
                                strSubject = strSubject.Replace("<No>", SelfDataObject.GetFieldValue(ResultData, "BVch_no", "").ToString());
                                strSubject = strSubject.Replace("<Date>", DateTime.Parse(SelfDataObject.GetFieldValue(ResultData, "Vch_date", "").ToString()).ToString("dd/MM/yyyy"));
                                strSubject = strSubject.Replace("<FormName>", SelfDataObject.GetFieldValue(ResultData, "FormName", "").ToString());
                                break;
                        }


                        // Replaces generic @#Column#@ tags with that column's value. For example,
                        // "Ref @#Docno#@" reads TempField "Docno" and swaps in the row's Docno.
                        // Replace removes every copy of the same tag in one pass. Each "@#" must
                        // be followed by a closing "#@"; otherwise the computed length is negative
                        // and Substring throws.
                        while (strMessage.Contains("@#"))
                        {
                            // The column name starts two characters after "@#" and ends just
                            // before the first "#@".
                            String TempField = strMessage.Substring(strMessage.IndexOf("@#") + 2, strMessage.IndexOf("#@") - strMessage.IndexOf("@#") - 2);
                            strMessage = strMessage.Replace("@#" + TempField + "#@", SelfDataObject.GetFieldValue(ResultData, TempField, "").ToString());
                        }
                        // The same generic tag pass runs on the subject.
                        while (strSubject.Contains("@#"))
                        {
                            String TempField = strSubject.Substring(strSubject.IndexOf("@#") + 2, strSubject.IndexOf("#@") - strSubject.IndexOf("@#") - 2);
                            strSubject = strSubject.Replace("@#" + TempField + "#@", SelfDataObject.GetFieldValue(ResultData, TempField, "").ToString());
                        }
                        // The filled text is written back only when a row was returned; otherwise
                        // the boxes keep the templates.
                        txtSubject.Text = strSubject;
                        txtMessage.Text = strMessage;
                        // The address from the row is used only when To is still empty, so a
                        // recipient set on load or by the caller is never overwritten.
                        if (txtTo.Text == "")
                            txtTo.Text = TempEmail;
                    }

                    // Direct mode ends the dialog as soon as the query finishes, even when no row
                    // came back.
                    if (DirectEmail)
                        DialogResult = true;
                });
                // The query type is read from the full string, and only the part after the first
                // five characters is sent as the query text.
                svr.ExecuteDataSet(SqlPara, Query.Substring(5), TalmeRix.Comman.GetQueryType(Query));
            }
        }
        
        /// <summary>
        /// Hooks the buttons; it is called once, from the Loaded handler.
        /// </summary>
        private void DefineEvents()
        {
            btnSend.Click += new RoutedEventHandler(btnSend_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }
        /// <summary>
        /// Removing a newly created delegate works because delegates with the same target and
        /// method compare equal, so these lines detach the handlers added earlier.
        /// </summary>
        private void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmSendEmail_Loaded);
            btnSend.Click -= new RoutedEventHandler(btnSend_Click);
            btnCancel.Click -= new RoutedEventHandler(btnCancel_Click);
        }
        /// <summary>
        /// Detaches the handlers and empties LayoutRoot. Only the Cancel path calls it here; Send
        /// sets DialogResult without clearing the content.
        /// </summary>
        private void Close()
        {
            _DestroyEvents();
            this.LayoutRoot.Children.Clear();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set to false before the content is cleared, so the caller gets false
            // for a cancel.
            DialogResult = false;
            Close();
        }
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            SendEmail();
        }
        public void SendEmail()
        {
            if (txtTo.Text.Trim().Length < 5)
                return ;
            this.DialogResult = true;
        }
        

    }
}
