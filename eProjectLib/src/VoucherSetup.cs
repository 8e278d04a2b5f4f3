/*
 * Reads per-voucher-type settings for a page from the voucher setup file in isolated storage. Each
 * SetupOf call reads and deserializes the file, wraps the rows in a default collection view and
 * scans for the first row whose Vch_id text equals the id SetupEnt gives for the page. One
 * overload returns a single column, chosen by mapping a Property member to its stored column name
 * through GetFiledName. The other returns the whole row. Nothing is cached between calls and no
 * call order is needed; the only state is the SetupEnt and storage handle each instance creates.
 */
using System.Collections.Generic;
using System.Windows.Data;
using TalmeRix.Receiver;
using System.Collections;
using SL_EAL;
using System.IO.IsolatedStorage;
namespace eProjectLib
{
    /// <summary>
    /// Reads settings per voucher type from the voucher setup file in isolated storage. Rows are
    /// matched on the Vch_id that SetupEnt gives for the page.
    /// </summary>
    public class VoucherSetup
    {
        /// <summary>
        /// Every member needs a case in GetFiledName, because the stored column names often differ
        /// from the member names. None has no case.
        /// </summary>
        public enum Property
        {
            /// <summary>
            /// Has implicit value 0, and later members count up from it. Inserting a member
            /// anywhere renumbers every member after it, which matters to any code that keeps these
            /// values as numbers instead of names.
            /// </summary>
            None,
            ProductOverWrite,
            PrintAfterSave,
            SmsAfterSave,
            EmailAfterSave,
            SmsTemplate,
            Subject,
            Message,
            CashDebit,
            InvoiceType,
            VoucherType,
            DocNo,
            CashParty,
            TransportDetail,
            BookCode,

            /// <summary>
            /// Blank lines only group members visually; they do not affect values or lookup.
            /// </summary>
            NegativeStockWarning,
            NegativeStockAllowed,
            FreightBy,
            DeliveryReq,
            Delivery,
            SpecialVechicle,
            BCCharge,
            TransportType,
            PackagingRequired,
            QtyRequired,
            FreightOnRequired,
            InvoNoRequired,
            DcDateRequired,
            StOnRequired,
            CollectionRequired,
            HamaliRequired,
            WhousingRequired,
            DefautlSTBy,

            PrintFormat,
            SilakRequired,
            StatementBill,

            SameCity,
            ShortBill,
            AutoBillByBill,
            DescriptionReq,
            RateReq,
            MultiBranch,
            DirectDel,
            SeperateItem,
            EmptyRet,
            InsuranceReq,
            CrossingChReq,
            AmountReq,
            AutoIncrement,
            OctroiRequired,
            ActualWeight,
            DefaultDrive,
            ShowAmount,
            DirectPrint,
            CenterRequired,
            DeliveryType,
            BookWise,
            ExtraDetail,
            ManualEdit,
            HeaderDetail,
            TermandCond,
            MultiTaxEnabled,
            DiffAccountId,
            DelOnSingleLr,
            LrDetail,
            DuplicateNoAllowed,
            VehicleRequired,
            MistryReq,
            RepresenReq,
            DefaultOnArticle,
            BillAccountReq,
            MemoTypeReq,
            LoadTypeReq,
            PurchaseLocation,
            DetentionReq,
            UnloadingReq,
            ExpenseReq,
            PumpDetail,
            OtherDetail,
            ShortageReq,
            Charge3Req,
            Charge4Req,
            Charge3Name,
            Charge4Name,
            IsDirectAdd,
            WeightReq,
            ZeroQtyAllowed,
            ChallanNoReq,
            ChallanDateReq,
            CentralNo,
            SkipAc,
            VatPaid,
            CalcOnDist,
            AvgReq,
        }
        /// <summary>
        /// Supplies both the storage file name (VoucherStorage) and the page-to-Vch_id mapping.
        /// Each VoucherSetup instance gets its own.
        /// </summary>
        SetupEnt Se = new SetupEnt();

        /// <summary>
        /// Used here only for the FileExists check. The actual read goes through
        /// IsoStoreHelper.Retrieve, not this field.
        /// </summary>
        IsolatedStorageFile IsoStoreage = IsoStoreHelper.IsoStore;


        /// <summary>
        /// The file is read and deserialized again on every call. Returns null when the file is
        /// missing, when the data gives no ListCollectionView, or when no row has the page's
        /// Vch_id. Otherwise returns the value of the mapped column.
        /// </summary>
        public object SetupOf(PageName Page, Property VchProperty)
        {
            // Stays null when the file is missing, so the single null check below covers both a
            // missing file and a view of the wrong type.
            ListCollectionView lstCV = null;
            // Checking that the file exists first means a missing file gives null here rather than
            // going through Retrieve.
            if (IsoStoreage.FileExists(Se.VoucherStorage))
            {
                // Turns the stored DataSetData into a list of row objects. Columns are read from
                // each row by name through SelfDataObject.GetFieldValue.
                IEnumerable lstData = DynamicDataBuilder.GetDataList(IsoStoreHelper.Retrieve<DataSetData>(Se.VoucherStorage));
                // The as cast gives null when the default view is not a ListCollectionView. No
                // filter is set on this view, so the loop below sees every row.
                lstCV = CollectionViewSource.GetDefaultView(lstData) as ListCollectionView;
            }
            // Returning here skips the page-to-id lookup, so SetupEnt is not asked for a Vch_id
            // when there is no data.
            if (lstCV == null) return null;
            // Pages with no voucher type map to "0", so they only find a row whose Vch_id reads as
            // "0".
            string Vch_id = Se.GetVch_idFromPageName(Page);

            // The first row whose Vch_id text equals the page's id wins. Later rows with the same
            // id are ignored.
            foreach (MyDataObject md in lstCV)
            {
                // The value is turned to text before comparing, so the match is on its string
                // form. A stored value whose text is "12" matches a page id of "12".
                string tmpVch_id = SelfDataObject.GetFieldValue(md, "Vch_id", 0).ToString();
                if (tmpVch_id == Vch_id)
                {

                    // The Property is first mapped to its stored column name. For Property.None
                    // that name is "", and "" is also passed as GetFieldValue's last argument.
                    return SelfDataObject.GetFieldValue(md, GetFiledName(VchProperty), "");
                }

            }
            // Reached when the file loaded but no row matched. Callers get null here just as for a
            // missing file and cannot tell the two apart.
            return null;
        }
        /// <summary>
        /// Same lookup as above, but returns the whole row, so callers can read several settings
        /// from one file read.
        /// </summary>
        public MyDataObject SetupOf(PageName Page)
        {
            ListCollectionView lstCV = null;
            if (IsoStoreage.FileExists(Se.VoucherStorage))
            {
                IEnumerable lstData = DynamicDataBuilder.GetDataList(IsoStoreHelper.Retrieve<DataSetData>(Se.VoucherStorage));
                lstCV = CollectionViewSource.GetDefaultView(lstData) as ListCollectionView;
            }
            // Same early exit as the other overload: either the file is missing or the data gave
            // no ListCollectionView.
            if (lstCV == null) return null;
            // Same page-to-id mapping as the other overload, so both return results from the same
            // row for a given page.
            string Vch_id = Se.GetVch_idFromPageName(Page);

            foreach (MyDataObject md in lstCV)
            {
                // Compared as text, as in the other overload.
                string tmpVch_id = SelfDataObject.GetFieldValue(md, "Vch_id", 0).ToString();
                if (tmpVch_id == Vch_id)
                {
                    // The row object from the list is handed back. Callers read its columns with
                    // SelfDataObject.GetFieldValue. GetFiledName is private, so they must use the
                    // stored column names themselves rather than Property members.
                    return md;
                }

            }
            // Null also when the file loaded but held no row for the page's id.
            return null;
        }

        /// <summary>
        /// Column names as stored in the voucher setup rows. Several differ from the enum, for
        /// example PrintAfterSave reads "PAS", CashDebit reads "crdb" and MultiTaxEnabled reads
        /// "MultiTax". The text here, not the member name, must match the stored column.
        /// </summary>
        private string GetFiledName(Property VchProperty)
        {
            // Each case returns the exact stored column text. Case order has no effect, so members
            // can be added anywhere in the switch.
            switch (VchProperty)
            {
                case Property.ProductOverWrite:
                    return "ProductOverWrite";
                case Property.PrintAfterSave:
                    return "PAS";
                case Property.SmsAfterSave:
                    return "SAS";
                case Property.EmailAfterSave:
                    return "EAS";
                case Property.SmsTemplate:
                    return "SmsTemplate";
                case Property.CashDebit:
                    return "crdb";
                // InvoiceType reads the "InvoiceId" column and VoucherType reads "vchtype".
                // Renaming a member needs no change here, but renaming a stored column does.
                case Property.InvoiceType:
                    return "InvoiceId";
                case Property.VoucherType:
                    return "vchtype";
                case Property.DocNo:
                    return "docno";
                case Property.CashParty:
                    return "cashparty";
                case Property.TransportDetail:
                    return "transdetail";
                case Property.BookCode:
                    return "bookcode";
                    
                    
                // Both negative-stock settings read columns with the "NegQty" prefix, not the
                // member names.
                case Property.NegativeStockWarning:
                    return "NegQtyWarn";
                case Property.NegativeStockAllowed:
                    return "NegQtyAllow";
                case Property.FreightBy:
                    return "FreightBy";
                case Property.DeliveryReq:
                    return "DeliveryReq";
                case Property.Delivery:
                    return "Delivery";
                // The member is spelled SpecialVechicle, but the column text returned is
                // "SpecialVehicle". Only the returned text has to match storage.
                case Property.SpecialVechicle:
                    return "SpecialVehicle";
                case Property.BCCharge:
                    return "BCCharge";
                case Property.TransportType:
                    return "TransportType";
                // From here through WhousingRequired, members ending in "Required" read columns
                // ending in "Req", for example QtyRequired reads "QtyReq" and InvoNoRequired reads
                // "InvNoReq".
                case Property.PackagingRequired:
                    return "PackagingReq";
                case Property.QtyRequired:
                    return "QtyReq";
                case Property.FreightOnRequired:
                    return "FreightOnReq";
                case Property.InvoNoRequired:
                    return "InvNoReq";
                case Property.DcDateRequired:
                    return "DcDateReq";
                case Property.StOnRequired:
                    return "StOnReq";
                case Property.CollectionRequired:
                    return "CollectionReq";
                case Property.HamaliRequired:
                    return "HamaliReq";
                case Property.WhousingRequired:
                    return "WHousingReq";
                // Returned exactly as the member is spelled, so the stored column must carry the
                // same spelling.
                case Property.DefautlSTBy:
                    return "DefautlSTBy";
                    
                // PrintFormat and StatementBill keep their names, while SilakRequired reads
                // "SilakReq".
                case Property.PrintFormat:
                    return "PrintFormat";
                case Property.SilakRequired:
                    return "SilakReq";
                case Property.StatementBill:
                    return "StatementBill";

                case Property.SameCity:
                    return "SameCity";
                case Property.ShortBill:
                    return "ShortBill";
                case Property.AutoBillByBill:
                    return "AutoBillByBill";
                case Property.DescriptionReq:
                    return "DescriptionReq";
                case Property.RateReq:
                    return "RateReq";
                case Property.MultiBranch:
                    return "MultiBranch";
                case Property.DirectDel:
                    return "DirectDel";
                case Property.SeperateItem:
                    return "SeperateItem";
                case Property.EmptyRet:
                    return "EmptyRet";
                case Property.InsuranceReq:
                    return "InsuranceReq";
                case Property.CrossingChReq:
                    return "CrossingChReq";
                case Property.AmountReq:
                    return "AmountReq";
                case Property.AutoIncrement:
                    return "AutoIncrement";
                // OctroiRequired and CenterRequired keep the full "Required" ending, unlike the
                // "Req" columns above.
                case Property.OctroiRequired:
                    return "OctroiRequired";
                case Property.ActualWeight:
                    return "ActualWeight";
                case Property.DefaultDrive:
                    return "DefaultDrive";
                case Property.ShowAmount:
                    return "ShowAmount";
                case Property.DirectPrint:
                    return "DirectPrint";
                case Property.CenterRequired:
                    return "CenterRequired";
                case Property.DeliveryType:
                    return "DeliveryType";
                case Property.BookWise:
                    return "BookWise";
                case Property.ExtraDetail:
                    return "ExtraDetail";
                case Property.ManualEdit:
                    return "ManualEdit";
                // Subject and Message come early in the enum but late in the switch. Their
                // position in the switch does not matter.
                case Property.Subject:
                    return "Subject";
                case Property.Message:
                    return "Message";
                case Property.HeaderDetail:
                    return "HeaderDetail";
                case Property.TermandCond:
                    return "TermandCond";
                case Property.MultiTaxEnabled:
                    return "MultiTax";
                case Property.DiffAccountId:
                    return "DiffAccountId";
                case Property.DelOnSingleLr:
                    return "DelOnSingleLr";
                case Property.LrDetail:
                    return "LrDetail";
                case Property.DuplicateNoAllowed:
                    return "DuplicateNoAllowed";
                case Property.VehicleRequired:
                    return "VehicleRequired";
                case Property.MistryReq:
                    return "MistryReq";
                case Property.RepresenReq:
                    return "RepresenReq";
                case Property.DefaultOnArticle:
                    return "DefaultOnArticle";
                case Property.BillAccountReq:
                    return "BillAccountReq";
                // LoadTypeReq and MemoTypeReq are listed here in the reverse of their enum order,
                // which is harmless in a switch.
                case Property.LoadTypeReq:
                    return "LoadTypeReq";
                case Property.MemoTypeReq:
                    return "MemoTypeReq";
                case Property.PurchaseLocation:
                    return "PurchaseLocation";
                case Property.DetentionReq:
                    return "DetentionReq";
                case Property.UnloadingReq:
                    return "UnloadingReq";
                case Property.ExpenseReq:
                    return "ExpenseReq";
                case Property.PumpDetail:
                    return "PumpDetail";
                case Property.OtherDetail:
                    return "OtherDetail";
                case Property.ShortageReq:
                    return "ShortageReq";
                case Property.Charge3Req:
                    return "Charge3Req";
                case Property.Charge4Req:
                    return "Charge4Req";
                case Property.Charge3Name:
                    return "Charge3Name";
                case Property.Charge4Name:
                    return "Charge4Name";
                case Property.IsDirectAdd:
                    return "IsDirectAdd";
                case Property.WeightReq:
                    return "WeightReq";
                case Property.ZeroQtyAllowed:
                    return "ZeroQtyAllowed";
                // ChallanDateReq and ChallanNoReq are likewise swapped relative to the enum.
                case Property.ChallanDateReq:
                    return "ChallanDateReq";
                case Property.ChallanNoReq:
                    return "ChallanNoReq";
                case Property.CentralNo:
                    return "CentralNo";
                case Property.SkipAc:
                    return "SkipAc";
                case Property.VatPaid:
                    return "VatPaid";
                case Property.CalcOnDist:
                    return "CalcOnDist";
                case Property.AvgReq:
                    // AvgReq is the last enum member. A member added after it needs its own case
                    // here, or it falls to the default below.
                    return "AvgReq";


                    

                // None and any member without a case get an empty column name.
                default:
                    return "";
            }
        }
    }
}
