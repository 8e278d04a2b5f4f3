/*
 * Builds and sizes the page header and footer of a Telerik report at run time from two lists of
 * name/value parameter entries. GetLocation and GetSize turn inch pairs into Telerik positions and
 * sizes, and ToMm turns units into millimetres so section heights can be summed.
 * LoadDefaultPageHeader creates a logo and six text boxes, fills them from the setup list
 * according to the "PrintHeader" option, and stacks the non-empty lines. It then sizes the panel,
 * moves the next sibling panel below it and sets the section height. LoadDefaultPageHeaderImg and
 * LoadDefaultPageFooter only clear or resize an existing panel for the "Without" and "Blank"
 * options. Every lookup dereferences FirstOrDefault directly, so a missing entry raises
 * NullReferenceException, which is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using SL_EAL;
using System.IO;
namespace ReportProcesser
{
    public static class Comman
    {


        /// <summary>
        /// Change inch values to Telerik Report Location
        /// </summary>
        public static PointU GetLocation(double X, double Y)
        {
            // Both coordinates are read as inches, so (0.05, 0.05) puts an item 0.05 inch right of
            // and below its container's top-left corner.
            return new PointU(new Unit(X, UnitType.Inch), new Unit(Y, UnitType.Inch));
        }
        /// <summary>
        /// Change inch values to Telerik Report size
        /// </summary>
        public static SizeU GetSize(double X, double Y)
        {
            // Width and height are inches; (4.8, 0.2) is a box 4.8 inch wide and 0.2 inch tall.
            return new SizeU(new Unit(X, UnitType.Inch), new Unit(Y, UnitType.Inch));
        }

        /// <summary>
        /// Mm is returned as is, cm is multiplied by 10 and inch by 25.4, so 8.5 inch gives 215.9
        /// mm. Pixel throws because no resolution is known, and any other unit type returns 0.
        /// </summary>
        public static float ToMm(this Unit Um)
        {
            // This stays 0 and is returned only for unit types that no branch handles.
            float _val = 0;

            if (Um.Type == UnitType.Mm)
                return Um.Value;
            else if (Um.Type == UnitType.Cm)
                return Um.Value * 10;
            else if (Um.Type == UnitType.Inch)
                return Um.Value * 25.4F;
            else if (Um.Type == UnitType.Pixel)
                throw new Exception("Can't Converter From Pixcel to MM");
            else
                return _val;
        }
        /// <summary>
        /// Load Defalut page Header
        /// </summary>
        public static void LoadDefaultPageHeader(Panel Pn, PageHeaderSection _PH, List<EAL> rptOperationPara, List<EAL> rptReportSetupPara)
        {
            #region Default Header 
            Pn.Name = "panel2xyzdefault";
            // The logo starts as a 1.4 inch square near the corner; its size, position and
            // visibility are overwritten later in the "With Header" branch.
            PictureBox pcReportHeaderLogo = new PictureBox();
            pcReportHeaderLogo.Location = Comman.GetLocation(0.05, 0.05);
            pcReportHeaderLogo.Size = Comman.GetSize(1.4, 1.4);
            pcReportHeaderLogo.Name = "imgLogo";
            pcReportHeaderLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.AutoSize;

            // The company name starts 4.8 × 0.25 inch at 15 pt bold; the "With Header" branch
            // replaces its size and may replace its font size and position.
            TextBox txtCompName = new TextBox();
            txtCompName.Location = Comman.GetLocation(0, 0.05);
            txtCompName.Size = Comman.GetSize(4.8, 0.25);
            txtCompName.Style.Font.Size = new Unit(15);
            txtCompName.Style.Font.Bold = true;
            txtCompName.Name = "txtCompanyName";

            // Default positions step down by 0.2 inch from 0.3. They survive only where the later
            // placement code does not run.
            TextBox txtCompLine1 = new TextBox();
            txtCompLine1.Location = Comman.GetLocation(0, 0.3);
            txtCompLine1.Size = Comman.GetSize(4.8, 0.2);
            txtCompLine1.Name = "txtLine1";

            TextBox txtCompLine2 = new TextBox();
            txtCompLine2.Location = Comman.GetLocation(0, 0.5);
            txtCompLine2.Size = Comman.GetSize(4.8, 0.2);
            txtCompLine2.Name = "txtLine2";

            TextBox txtCompLine3 = new TextBox();
            txtCompLine3.Location = Comman.GetLocation(0, 0.7);
            txtCompLine3.Size = Comman.GetSize(4.8, 0.2);
            txtCompLine3.Name = "txtLine3";

            TextBox txtCompLine4 = new TextBox();
            txtCompLine4.Location = Comman.GetLocation(0, 0.9);
            txtCompLine4.Size = Comman.GetSize(4.8, 0.2);
            txtCompLine4.Name = "txtLine4";

            TextBox txtCompLine5 = new TextBox();
            txtCompLine5.Location = Comman.GetLocation(0, 1.1);
            txtCompLine5.Size = Comman.GetSize(4.8, 0.2);
            txtCompLine5.Name = "txtLine5";
            try
            {
                // Running vertical offset in inches for the next visible address line; it starts
                // 0.3 inch down, below the company name.
                double _lpos = 0.3;
                // The report width in mm becomes the full text box width after dividing by 25.4.
                // It needs Pn to be attached to a report already.
                float _imgWidth = Pn.Report.Width.ToMm();



                // Branches use exact, case-sensitive string comparison. A missing "PrintHeader"
                // entry or a null ColumnData throws here.
                var _selectValue = rptOperationPara.Where(ent => ent.ColumnName == "PrintHeader").FirstOrDefault().ColumnData.ToString();

                if (_selectValue == "With Header")
                {
                    
                    // Convert.ToString turns a null ColumnData into "". The Line2–Line5 lookups
                    // call ToString first, so a null value there throws instead.
                    txtCompName.Value = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "CompanyName").FirstOrDefault().ColumnData);
                    txtCompLine1.Value = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line1").FirstOrDefault().ColumnData);
                    txtCompLine2.Value = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line2").FirstOrDefault().ColumnData.ToString());
                    txtCompLine3.Value = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line3").FirstOrDefault().ColumnData.ToString());
                    txtCompLine4.Value = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line4").FirstOrDefault().ColumnData.ToString());
                    txtCompLine5.Value = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line5").FirstOrDefault().ColumnData.ToString());
                    // Trimmed, lower-cased "center" centres all six boxes, while "right" or
                    // "companycenter" right-aligns them. Any other value keeps the default
                    // alignment, and "companycenter" is matched without trimming.
                    string _val = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "TextAlign").FirstOrDefault().ColumnData.ToString());
                    if (_val.Trim().ToLower() == "center")
                    {
                        txtCompName.Style.TextAlign = HorizontalAlign.Center;
                        txtCompLine1.Style.TextAlign = HorizontalAlign.Center;
                        txtCompLine2.Style.TextAlign = HorizontalAlign.Center;
                        txtCompLine3.Style.TextAlign = HorizontalAlign.Center;
                        txtCompLine4.Style.TextAlign = HorizontalAlign.Center;
                        txtCompLine5.Style.TextAlign = HorizontalAlign.Center;
                    }
                    else if (_val.Trim().ToLower() == "right" || _val.ToLower() == "companycenter")
                    {
                        txtCompName.Style.TextAlign = HorizontalAlign.Right;
                        txtCompLine1.Style.TextAlign = HorizontalAlign.Right;
                        txtCompLine2.Style.TextAlign = HorizontalAlign.Right;
                        txtCompLine3.Style.TextAlign = HorizontalAlign.Right;
                        txtCompLine4.Style.TextAlign = HorizontalAlign.Right;
                        txtCompLine5.Style.TextAlign = HorizontalAlign.Right;
                    }

                    
                    // The path is appended to the application base directory. If that file does
                    // not exist the logo is hidden and gets no Value.
                    string _ImgName = Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "ImagePath").FirstOrDefault().ColumnData);

                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + _ImgName))
                        pcReportHeaderLogo.Value = AppDomain.CurrentDomain.BaseDirectory + _ImgName;
                    else
                        pcReportHeaderLogo.Visible = false;



                    // Visibility is decided again here only by an image-extension substring, which
                    // replaces the File.Exists result. An empty name or another extension hides
                    // the logo and clears its Value.
                    if (_ImgName.Trim() != "" && (_ImgName.ToLower().Contains(".jpg") || _ImgName.ToLower().Contains(".png") || _ImgName.ToLower().Contains(".jpeg") || _ImgName.ToLower().Contains(".bmp")))
                    {
                        pcReportHeaderLogo.Visible = true;
                    }
                    else
                    {
                        pcReportHeaderLogo.Visible = false;
                        pcReportHeaderLogo.Value = null;
                    }

                    if (pcReportHeaderLogo.Visible)
                    {
                        // "right", case-insensitive, puts the logo at the right edge: x = width in
                        // inches − 1.4, e.g. 210 mm → 8.27 − 1.4 = 6.87. Any other value puts it
                        // at the origin.
                        string _imgAlign = rptReportSetupPara.Where(par => par.ColumnName == "ImageAlign").FirstOrDefault().ColumnData.ToString();
                        if (_imgAlign.ToLower() == "right")
                        {
                            pcReportHeaderLogo.Location = Comman.GetLocation(_imgWidth / 25.4 - 1.4, 0.0);
                            pcReportHeaderLogo.Size = Comman.GetSize(1.4, 1.4);
                            // The 1.6 inch padding on the logo's side keeps the text clear of the
                            // 1.4 inch logo, with a 0.2 inch gap.
                            txtCompName.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine1.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine2.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine3.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine4.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine5.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                        }
                        else
                        {
                            pcReportHeaderLogo.Location = Comman.GetLocation(0.0, 0.0);
                            pcReportHeaderLogo.Size = Comman.GetSize(1.4, 1.4);
                            txtCompName.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine1.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine2.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine3.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine4.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                            txtCompLine5.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                        }
                        // All six boxes span the full report width at 0.2 inch tall, e.g. 210 mm
                        // gives 8.27 inch.
                        txtCompName.Size = txtCompLine1.Size = txtCompLine2.Size = txtCompLine3.Size = txtCompLine4.Size = txtCompLine5.Size = Comman.GetSize(_imgWidth / 25.4, 0.2);
                    }
                    else
                    {
                        // Without a logo the boxes get the same full-width size but no side
                        // padding.
                        txtCompName.Size = txtCompLine1.Size = txtCompLine2.Size = txtCompLine3.Size = txtCompLine4.Size = txtCompLine5.Size = Comman.GetSize(_imgWidth / 25.4, 0.2);
                    }
                    // Only for "companycenter": the name is centred at 18 pt and placed at _lpos
                    // 0.3, then _lpos drops to 0.1, so the first visible line is placed at 0.1.
                    // Otherwise the name keeps its 0.05 inch position.
                    if (_val.ToLower() == "companycenter")
                    {     
                        txtCompName.Style.TextAlign = HorizontalAlign.Center;
                        txtCompName.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(1.6, UnitType.Inch);
                        txtCompName.Location = GetLocation(0, _lpos);
                        _lpos = _lpos - 0.2;
                        txtCompName.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(18);                  



                    }
                    // Each non-empty line takes the current _lpos and advances it by 0.2, while
                    // empty lines are hidden and take no space. For example, with Line1 and Line3
                    // filled and Line2 empty, Line1 sits at 0.3, Line3 at 0.5, and _lpos ends at
                    // 0.7.
                    txtCompLine1.Location = Comman.GetLocation(0.0, 0.3);
                    // A null value counts as empty through Convert.ToString. A whitespace-only
                    // value is not empty, so it keeps its slot.
                    if (Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line1").FirstOrDefault().ColumnData) == "")
                        txtCompLine1.Visible = false;
                    else
                    {
                        txtCompLine1.Location = GetLocation(0, _lpos);
                        _lpos += 0.2;
                    }

                    if (Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line2").FirstOrDefault().ColumnData) == "")
                        txtCompLine2.Visible = false;
                    else
                    {
                        txtCompLine2.Location = GetLocation(0, _lpos);
                        _lpos += 0.2;
                    }

                    if (Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line3").FirstOrDefault().ColumnData) == "")
                        txtCompLine3.Visible = false;
                    else
                    {
                        txtCompLine3.Location = GetLocation(0, _lpos);
                        _lpos += 0.2;
                    }
                    if (Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line4").FirstOrDefault().ColumnData) == "")
                        txtCompLine4.Visible = false;
                    else
                    {
                        txtCompLine4.Location = GetLocation(0, _lpos);
                        _lpos += 0.2;
                    }

                    if (Convert.ToString(rptReportSetupPara.Where(ent => ent.ColumnName == "Line5").FirstOrDefault().ColumnData) == "")
                        txtCompLine5.Visible = false;
                    else
                    {
                        txtCompLine5.Location = GetLocation(0, _lpos);
                        _lpos += 0.2;
                    }


                    // The logo is rescaled to the final text block height at twice that width, at
                    // most 1.4 inch wide, and stretched, e.g. three lines give _lpos 0.9 and a
                    // 1.4 × 0.9 inch logo.
                    pcReportHeaderLogo.Size = Comman.GetSize(Math.Min(_lpos * 2, 1.4), _lpos);
                    
                    // Stretch fills the resized box without keeping the image's aspect ratio.
                    pcReportHeaderLogo.Sizing = ImageSizeMode.Stretch;
                    // Panel height is the final text offset plus a 0.1 inch margin, e.g. 0.9 → 1.0
                    // inch.
                    Pn.Height = new Unit(_lpos + 0.1, UnitType.Inch);
                }
                else if (_selectValue == "Without Header")
                {
                    // Without a header the panel is emptied and collapsed to zero height.
                    Pn.Items.Clear();
                    Pn.Height = new Unit(0, UnitType.Mm);
                }
                else if (_selectValue == "Blank Header")
                {
                    string _blankHeaderHeight = rptOperationPara.Where(ent => ent.ColumnName == "ReportHeaderSize").FirstOrDefault().ColumnData.ToString();
                    Pn.Items.Clear();
                    Pn.Height = new Unit(Convert.ToDouble(_blankHeaderHeight), UnitType.Mm);
                }
                #endregion


                // This runs after every branch, so the seven items are also added where a branch
                // cleared the panel. With an unrecognised PrintHeader they keep their initial
                // layout and no values.
                Pn.Items.AddRange(new ReportItemBase[] { pcReportHeaderLogo, txtCompName, txtCompLine1, txtCompLine2, txtCompLine3, txtCompLine4, txtCompLine5 });

                // Height in mm of the sibling panel placed below the default one; it stays 0 when
                // no such panel exists.
                float DHH = 0f;
                // Only the first panel whose DocumentMapText is not "default" is moved just below
                // the default panel. Note that it is positioned using the default panel's height
                // converted to inches.
                foreach (Panel pnl in _PH.Items.Find(typeof(Panel), false))
                {
                    if (Convert.ToString(pnl.DocumentMapText).Trim().ToLower() != "default")
                    {
                        // X.Value is passed to GetLocation as inches whatever unit the sibling's X
                        // used. Find with false searches only direct children of the section.
                        pnl.Location = GetLocation        (pnl.Location.X.Value,      Pn.Height.ToMm() / 25.4);
                        DHH = pnl.Height.ToMm();
                        break;
                    }
                }
                // Section height is the two panel heights summed in mm, e.g. a 1.0 inch panel
                // (25.4 mm) plus a 20 mm sibling gives 45.4 mm. ToMm throws if either height is in
                // pixels.
                _PH.Height = new Unit(Pn.Height.ToMm() + DHH, UnitType.Mm);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing parameter entry, reaches the caller from here.
                throw ex;
            }
        }

        /// <summary>
        /// Load Default Page header With Logo
        /// </summary>
        public static void LoadDefaultPageHeaderImg(Panel Pn, PageHeaderSection _PH, List<EAL> rptOperationPara, List<EAL> rptReportSetupPara)
        {
            // Works on the items already designed into the panel. "With Header" or any
            // unrecognised option leaves them and the panel height untouched.
            Pn.Name = "panel2xyzdefaultImg";
            ReportItemBase pcReportHeaderLogo = Pn.Items.Find(typeof(PictureBox), true).FirstOrDefault();
            try
            {
                float _imgWidth = Pn.Report.Width.ToMm();
                
                // Same exact-match "PrintHeader" lookup as the default header, and it throws the
                // same way when the entry is missing.
                var _selectValue = rptOperationPara.Where(ent => ent.ColumnName == "PrintHeader").FirstOrDefault().ColumnData.ToString();

                if (_selectValue == "Without Header")
                {
                    Pn.Items.Clear();
                    Pn.Height = new Unit(0, UnitType.Mm);
                }
                else if (_selectValue == "Blank Header")
                {
                    // "ReportHeaderSize" is parsed in millimetres using the current culture, as in
                    // LoadDefaultPageHeader.
                    string _blankHeaderHeight = rptOperationPara.Where(ent => ent.ColumnName == "ReportHeaderSize").FirstOrDefault().ColumnData.ToString();
                    Pn.Items.Clear();
                    Pn.Height = new Unit(Convert.ToDouble(_blankHeaderHeight), UnitType.Mm);
                }
                // The section height is set to this panel's height alone. It runs for every
                // option, so other panels in the section add nothing here.
                _PH.Height = new Unit(Pn.Height.ToMm(), UnitType.Mm);

            }
            catch (Exception ex)
            {
                // Lookup and parse failures reach the caller from here.
                throw ex;
            }
        }
        /// <summary>
        /// Load Default Page Footer
        /// </summary>
        public static void LoadDefaultPageFooter(Panel Pn, PageFooterSection _PF, List<EAL> rptOperationPara, List<EAL> rptReportSetupPara)
        {
            // Only "Without Footer" and "Blank Footer" change anything. Any other value leaves the
            // panel and the footer section height as they were.
            Pn.Name = "panel2xyzdefaultFtImg";
            try
            {
                float _imgWidth = Pn.Report.Width.ToMm();

                var _selectValue = rptOperationPara.Where(ent => ent.ColumnName == "PrintFooter").FirstOrDefault().ColumnData.ToString();

                if (_selectValue == "Without Footer")
                {
                    Pn.Items.Clear();
                    Pn.Height = new Unit(0, UnitType.Mm);

                    // Besides being cleared and collapsed, the panel is hidden.
                    Pn.Visible = false;
                    float rhs = 0f;
                    // The first direct child panel whose DocumentMapText is not "defaultft"
                    // supplies the extra height. Pn itself matches if its own DocumentMapText
                    // differs.
                    foreach (Panel pnl in _PF.Items.Find(typeof(Panel),false))
                    {
                        if(Convert.ToString(pnl.DocumentMapText).Trim().ToLower() != "defaultft")
                        {
                            rhs = pnl.Height.ToMm();
                            break;
                        }
                    }
                    // With Pn at 0 mm, the section height equals the found panel's height, or 0
                    // when none is found.
                    _PF.Height = new Unit(rhs + Pn.Height.ToMm(), UnitType.Mm);
                }
                else if (_selectValue == "Blank Footer")
                {
                    // "ReportFooterSize" is read as millimetres with the current culture;
                    // non-numeric text throws FormatException.
                    string _blankHeaderHeight = rptOperationPara.Where(ent => ent.ColumnName == "ReportFooterSize").FirstOrDefault().ColumnData.ToString();
                    Pn.Items.Clear();
                    Pn.Height = new Unit(Convert.ToDouble(_blankHeaderHeight), UnitType.Mm);
                    float rhs = 0f;
                    foreach (Panel pnl in _PF.Items.Find(typeof(Panel), false))
                    {
                        if (Convert.ToString(pnl.DocumentMapText).Trim().ToLower() != "defaultft")
                        {
                            rhs = pnl.Height.ToMm();
                            break;
                        }
                    }
                    // A 15 mm blank footer plus a 20 mm sibling panel gives a 35 mm section.
                    _PF.Height = new Unit(rhs + Pn.Height.ToMm(), UnitType.Mm);
                }

            }
            catch (Exception ex)
            {
                // Failures from the lookups, the parse or ToMm reach the caller from here.
                throw ex;
            }
        }


    }
}
