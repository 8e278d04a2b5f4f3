/*
 * Maps document pages to voucher id strings and back, and also gives a fixed storage name. The two
 * switches are not inverses. Several pages share an id, and the reverse map picks one page per id.
 * The reverse map also accepts ids the forward map never returns, so a round trip can land on a
 * different page.
 */
using System.Linq.Expressions;
namespace eProjectLib
{
    public class SetupEnt
    {
        /// <summary>
        /// Always returns the same constant name, independent of any instance state.
        /// </summary>
        public string VoucherStorage
        {
            get { return "vouchersetuptable"; }
        }
        /// <summary>
        /// Pages without a case, including PageName.None, map to "0", which GetPageNameFromVch_id
        /// turns back into PageName.None.
        /// </summary>
        public string GetVch_idFromPageName(PageName Page)
        {
            switch (Page)
            {
                // Most ids, such as "1" to "17", "19" and "30" to "33", are one-to-one and read
                // back to the same page. The exceptions are noted below.
                case PageName.BankPayment:
                    return "1";
                case PageName.BankReceipt:
                    return "2";
                case PageName.CashPayment:
                    return "3";
                case PageName.CashReceipt:
                    return "4";
                case PageName.JournalVou:
                    return "5";
                case PageName.DebitNote:
                    return "7";
                case PageName.CreditNote:
                    return "8";
                case PageName.Contra:
                    return "6";
                case PageName.PurchInvoice:
                    return "9";
                case PageName.PurchReturn:
                    return "10";
                case PageName.PurchaseChallan:
                    return "11";
                case PageName.PurchaseOrder:
                    return "12";
                case PageName.SalesInvoice:
                    return "13";   
                case PageName.SalesReturn:
                    return "14";
                case PageName.SalesChallan:
                    return "15";
                case PageName.SalesOrder:
                    return "16";
                case PageName.Production:
                    return "17";
                // No page maps to "18", so GetPageNameFromVch_id returns PageName.None for it.
                case PageName.LrEntry:
                    return "19";
                case PageName.Memo:
                    return "20";
                // MemoReceive and TransReceive share "21". Reading "21" back always yields
                // MemoReceive, so TransReceive does not survive a round trip.
                case PageName.MemoReceive:
                case PageName.TransReceive:
                    return "21";
                // DeliveryLR and DeliveryMemo both give "22", which maps back to DeliveryLR only.
                case PageName.DeliveryLR:
                    return "22";
                case PageName.DeliveryMemo:
                    return "22";
                case PageName.CrossingLr:
                    return "30";
                case PageName.Quotation:
                    return "31";
                case PageName.ChallanReturn:
                    return "32";
                case PageName.StockTransfer:
                    return "33";
               
                // The ids from here on are not contiguous: "36", "41", "46", "25" and "55", and
                // each reads back to the same page.
                case PageName.ComplainForm:
                    return "36";
                case PageName.SpareOrder:
                    return "41";
                case PageName.MaterialBooking:
                    return "46";
                case PageName.SuppBill:
                     return "25";
                case PageName.CevEntry:
                      return "55";
                // MemoTransfer shares "20" with Memo, and "20" reads back as Memo.
                case PageName.MemoTransfer:
                      return "20";
                default:
                    return "0";
            }
        }
        /// <summary>
        /// Matching is by exact string, so " 13" or "013" falls to the default and gives
        /// PageName.None.
        /// </summary>
        public PageName GetPageNameFromVch_id(string Vch_id)
        {
            switch (Vch_id)
            {
                case "1":
                    return PageName.BankPayment;
                case "2":
                    return PageName.BankReceipt;
                case "3":
                    return PageName.CashPayment;
                case "4":
                    return PageName.CashReceipt;
                case "5":
                    return PageName.JournalVou;
                case "6":
                    return PageName.Contra;
                case "7":
                    return PageName.DebitNote;
                case "8":
                    return PageName.CreditNote;
                case "9":
                    return PageName.PurchInvoice;
                case "10":
                    return PageName.PurchReturn;
                case "11":
                    return PageName.PurchaseChallan;
                case "12":
                    return PageName.PurchaseOrder;
                case "13":
                    return PageName.SalesInvoice;
                case "14":
                    return PageName.SalesReturn;
                case "15":
                    return PageName.SalesChallan;
                case "16":
                    return PageName.SalesOrder;
                case "17":
                    return PageName.Production;
                    
                case "19":
                    return PageName.LrEntry;
                case "20":
                    return PageName.Memo;
                case "21":
                    return PageName.MemoReceive;
                case "22":
                    return PageName.DeliveryLR;  
                // "23" has no forward case but reads as SalesInvoice, while SalesInvoice itself
                // maps to "13" and never to "23".
                case "23":
                    return PageName.SalesInvoice;
                case "30":
                    return PageName.CrossingLr;
                case "31":
                    return PageName.Quotation;
                case "32":
                    return PageName.ChallanReturn;
                case "33":
                    return PageName.StockTransfer;
                // "34" and "35" also read as Production, while Production itself always maps to
                // "17".
                case "34":  case "35":
                    return PageName.Production;
                case "36":
                    return PageName.ComplainForm;
                case "41":
                    return PageName.SpareOrder;
                case "46":
                    return PageName.MaterialBooking;
                case "25":
                    return PageName.SuppBill;
               case "55":
                    return PageName.CevEntry;
                // Unknown ids, null and the "0" from the forward map all end here.
                default:
                    return PageName.None;
            }
        }
    }
}
