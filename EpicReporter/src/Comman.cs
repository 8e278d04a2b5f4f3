/*
 * Builds Telerik Reporting page headers in code and later fills them from name/value parameter
 * lists. AddSimpleHeader lays out a logo picture box, a company-name box and five address-line
 * boxes. GenerateHeaderTitleBar adds a panel named "panel1" holding the title, two filter lines
 * and a page number, and AddHeaderWithFilter chains the two. SetHeaderValue must run on a header
 * built by those methods, because it finds each item by the Name set here, fills it from EAL
 * entries matched on ColumnName, stacks the visible lines and sets the section height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using SL_EAL;

namespace EpicReporter
{
    public static class Comman
    {
        /// <summary>
        /// Both helpers take raw inch values, so every coordinate passed to GetLocation and GetSize
        /// in this class is in inches.
        /// </summary>
        private static PointU GetLocation(double X, double Y)
        {
            return new PointU(new Unit(X, UnitType.Inch), new Unit(Y, UnitType.Inch));
        }


        private static SizeU GetSize(double X, double Y)
        {
            return new SizeU(new Unit(X, UnitType.Inch), new Unit(Y, UnitType.Inch));
        }



        /// <summary>
        /// Mutates the section passed in and returns the same instance, so the call can wrap
        /// AddSimpleHeader directly.
        /// </summary>
        public static PageHeaderSection GenerateHeaderTitleBar(PageHeaderSection PH)
        {
            Panel PnlTitle = new Panel();

            TextBox txtReportTitle = new TextBox();
            TextBox txtFilter1 = new TextBox();
            TextBox txtFilter2 = new TextBox();
            TextBox txtPageNo = new TextBox();

            // The panel is added to the header only at the end, under the name "panel1", which
            // SetHeaderValue uses to find it.
            PnlTitle.Items.AddRange(new ReportItemBase[] { txtReportTitle, txtFilter1, txtFilter2, txtPageNo });

            // With AddSimpleHeader's 2.05 in height, a panel at 1.55 in that is 0.30 in tall ends
            // at 1.85 in, inside the section. SetHeaderValue later moves it.
            PnlTitle.Location = new PointU(Unit.Inch(0.0), Unit.Inch(1.55));
            PnlTitle.Name = "panel1";
            PnlTitle.Size = new SizeU(Unit.Mm(196), Unit.Inch(0.30));

            txtReportTitle.Location = new PointU(Unit.Inch(0f), Unit.Inch(0.0));
            txtReportTitle.Name = "txtReportTitle";
            txtReportTitle.Size = new SizeU(Unit.Inch(4.299960613250732), Unit.Inch(0.2000001221895218));
            txtReportTitle.Style.Font.Bold = true;
            txtReportTitle.Style.Font.Size = Unit.Point(12f);
            txtReportTitle.Value = "Report Title";

            txtFilter1.Location = new PointU(Unit.Inch(-3.9378803194267675E-05), Unit.Inch(0.19999997317790985));
            txtFilter1.Name = "txtFilter1";
            txtFilter1.Size = new SizeU(Unit.Inch(4.300000190734863), Unit.Inch(0.15000000596046448));
            txtFilter1.Style.Font.Bold = false;
            txtFilter1.Style.Font.Size = Unit.Point(8f);
            txtFilter1.Value = "Filter 1";

            txtFilter2.Location = new PointU(Unit.Inch(0.0), Unit.Inch(0.3499999940395355));
            txtFilter2.Name = "txtFilter2";
            txtFilter2.Size = new SizeU(Unit.Inch(4.300000190734863), Unit.Inch(0.15000000596046448));
            txtFilter2.Style.Font.Bold = false;
            txtFilter2.Style.Font.Size = Unit.Point(8f);
            txtFilter2.Value = "Flter 2";

            txtPageNo.Location = new PointU(Unit.Inch(5.699960708618164), Unit.Inch(0.30000004172325134));
            txtPageNo.Name = "txtPageNo";
            txtPageNo.Size = new SizeU(Unit.Inch(1.2999998331069946), Unit.Inch(0.19999997317790985));
            txtPageNo.Style.TextAlign = HorizontalAlign.Right;
            // The leading "=" makes Telerik evaluate PageNumber as an expression, not print the
            // text.
            txtPageNo.Value = "= PageNumber";

            PH.Items.Add(PnlTitle);

            return PH;
        }

        /// <summary>
        /// Any failure is logged with this context and then rethrown to the caller.
        /// </summary>
        public static PageHeaderSection AddHeaderWithFilter()
        {
            try
            {
                return GenerateHeaderTitleBar(AddSimpleHeader());
            }
            catch (Exception ex)
            {  
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("comman.cs-Add Header", "adding Header", ex);
                throw ex;
            }           
        }


        /// <summary>
        /// Item names must match the keys SetHeaderValue looks up. The logo and company name both
        /// start near the top-left and overlap until SetHeaderValue pads the text away from the
        /// logo.
        /// </summary>
        public static PageHeaderSection AddSimpleHeader()
        {
            PageHeaderSection ps = new PageHeaderSection();
            ps.Height = new Unit((double)2.05, UnitType.Inch);
            ps.Name = "pageHeader";


            PictureBox imgLogo = new PictureBox();
            imgLogo.Location = GetLocation(0.05, 0.05);
            imgLogo.Size = GetSize(1.4,1.4);
            imgLogo.Name = "imgLogo";
            imgLogo.Sizing = ImageSizeMode.AutoSize;

            TextBox txtCompanyName = new TextBox();
            // Address lines are stacked every 0.2 in from 0.30 to 1.1 in, each 0.2 in tall, so
            // they touch without overlapping.
            txtCompanyName.Location = GetLocation(0, .05);
            txtCompanyName.Size = GetSize(4.8, 0.25);
            txtCompanyName.Style.Font.Size = new Unit(15);
            txtCompanyName.Style.Font.Bold = true;
            txtCompanyName.Name = "txtCompanyName";            

            TextBox txtLine1 = new TextBox();
            txtLine1.Location = GetLocation(0, 0.30);
            txtLine1.Size = GetSize(4.8, 0.2);
            txtLine1.Name = "txtLine1";

            TextBox txtLine2 = new TextBox();
            txtLine2.Location = GetLocation(0, 0.50);
            txtLine2.Size = GetSize(4.8, 0.2);
            txtLine2.Name = "txtLine2";

            TextBox txtLine3 = new TextBox();
            txtLine3.Location = GetLocation(0, 0.70);
            txtLine3.Size = GetSize(4.8, 0.2);
            txtLine3.Name = "txtLine3";

            TextBox txtLine4 = new TextBox();
            txtLine4.Location = GetLocation(0, 0.90);
            txtLine4.Size = GetSize(4.8, 0.2);
            txtLine4.Name = "txtLine4";

            TextBox txtLine5 = new TextBox();
            txtLine5.Location = GetLocation(0, 1.1);
            txtLine5.Size = GetSize(4.8, 0.2);
            txtLine5.Name = "txtLine5";

            ps.Items.AddRange(new ReportItemBase[] { imgLogo, txtCompanyName, txtLine1, txtLine2, txtLine3, txtLine4, txtLine5 });
            return ps;
        }

        /// <summary>
        /// Converts a length to millimetres using 10 mm per cm and 25.4 mm per inch. For example, 2
        /// in gives 50.8 and 3 cm gives 30. A pixel unit throws, because it has no fixed physical
        /// size.
        /// </summary>
        public static float ToMm(this Unit Um)
        {
            float ReValue = 0;
            if (Um.Type == UnitType.Mm)
                return Um.Value;
            else if (Um.Type == UnitType.Cm)
                return Um.Value * 10;
            else if (Um.Type == UnitType.Inch)
                return Um.Value * 25.4f;
            else if (Um.Type == UnitType.Pixel)
                throw new Exception("Can't Converter From Pixcel to MM");

            return ReValue;
        }

        /// <summary>
        /// PageWidth is in millimetres and is divided by 25.4 to get inches. A "PrintHeader" entry
        /// must exist in entOPPara. In the "With Header" branch, entries for CompanyName,
        /// Line1–Line5, TextAlign, ImagePath and ImageAlign (the last only when the logo file
        /// exists) must also exist, because FirstOrDefault returns null and the following
        /// ColumnData access would then throw.
        /// </summary>
        public static void SetHeaderValue(PageHeaderSection PH, List<EAL> entOPPara, List<EAL> entReportHeaderPara, float PageWidth)
        {            
            try
            {
                // TopHeight is the running vertical position in inches. It tracks the next free
                // slot for an address line and later becomes the basis of the section height.
                PH.Height = new Unit(1.5, UnitType.Inch);
                double TopHeight = 0.3;
                string PrintHeader = entOPPara.Where(ent => ent.ColumnName == "PrintHeader").FirstOrDefault().ColumnData.ToString();
                // Any value other than the three handled here leaves the items untouched, and only
                // the panel adjustment below applies.
                if (PrintHeader == "With Header")
                {
                    var CompanyName = PH.Items["txtCompanyName"] as Telerik.Reporting.TextBox;
                    CompanyName.Value = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "CompanyName").FirstOrDefault().ColumnData);

                    var Line1 = PH.Items["txtLine1"] as Telerik.Reporting.TextBox;
                    Line1.Value = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line1").FirstOrDefault().ColumnData);

                    var Line2 = (PH.Items["txtLine2"] as Telerik.Reporting.TextBox);
                    Line2.Value = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line2").FirstOrDefault().ColumnData.ToString());

                    var Line3 = (PH.Items["txtLine3"] as Telerik.Reporting.TextBox);
                    Line3.Value = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line3").FirstOrDefault().ColumnData.ToString());

                    var Line4 = (PH.Items["txtLine4"] as Telerik.Reporting.TextBox);
                    Line4.Value = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line4").FirstOrDefault().ColumnData.ToString());

                    var Line5 = (PH.Items["txtLine5"] as Telerik.Reporting.TextBox);
                    Line5.Value = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line5").FirstOrDefault().ColumnData.ToString());

                    var TextAlign = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "TextAlign").FirstOrDefault().ColumnData.ToString());

                    // "companycenter" takes the right-aligned branch first. Its centred company
                    // name is applied further down.
                    if (TextAlign.Trim().ToLower() == "center")
                    {
                        CompanyName.Style.TextAlign = HorizontalAlign.Center;
                        Line1.Style.TextAlign = HorizontalAlign.Center;
                        Line2.Style.TextAlign = HorizontalAlign.Center;
                        Line3.Style.TextAlign = HorizontalAlign.Center;
                        Line4.Style.TextAlign = HorizontalAlign.Center;
                        Line5.Style.TextAlign = HorizontalAlign.Center;
                    }
                    else if (TextAlign.Trim().ToLower() == "right" || TextAlign.ToLower() == "companycenter")
                    {
                        CompanyName.Style.TextAlign = HorizontalAlign.Right;
                        Line1.Style.TextAlign = HorizontalAlign.Right;
                        Line2.Style.TextAlign = HorizontalAlign.Right;
                        Line3.Style.TextAlign = HorizontalAlign.Right;
                        Line4.Style.TextAlign = HorizontalAlign.Right;
                        Line5.Style.TextAlign = HorizontalAlign.Right;
                    }

                    // The logo path is resolved under the application base directory. If no file
                    // exists there, the logo is hidden and no logo padding is applied.
                    var imgLogo = PH.Items["imgLogo"] as Telerik.Reporting.PictureBox;
                    string ImgPath = Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "ImagePath").FirstOrDefault().ColumnData);
                    if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + ImgPath))
                        imgLogo.Value = AppDomain.CurrentDomain.BaseDirectory + ImgPath;
                    else
                        imgLogo.Visible = false;

                    if (imgLogo.Visible)
                    {
                        String ImageAlign = entReportHeaderPara.Where(par => par.ColumnName == "ImageAlign").FirstOrDefault().ColumnData.ToString();
                        // Any ImageAlign other than "right" (case-insensitive) puts the logo on
                        // the left.
                        if (ImageAlign.ToLower() == "right")
                        {                            
                            // Right edge placement, for example PageWidth 196 mm gives 7.716 in
                            // minus 1.4, so the logo starts at about 6.316 in. The 1.6 in padding
                            // on that side keeps the text clear of the 1.4 in logo.
                            imgLogo.Location = GetLocation((PageWidth/25.4f) - 1.4, 0);
                            imgLogo.Size = GetSize(1.4, 1.4);
                            Line1.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                            Line2.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                            Line3.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                            Line4.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                            Line5.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                            CompanyName.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                        }
                        else
                        {
                            imgLogo.Location = GetLocation(0, 0);
                            imgLogo.Size = GetSize(1.4, 1.4);
                            Line1.Style.Padding.Left = new Unit(1.6, UnitType.Inch);
                            Line2.Style.Padding.Left = new Unit(1.6, UnitType.Inch);
                            Line3.Style.Padding.Left = new Unit(1.6, UnitType.Inch);
                            Line4.Style.Padding.Left = new Unit(1.6, UnitType.Inch);
                            Line5.Style.Padding.Left = new Unit(1.6, UnitType.Inch);
                            CompanyName.Style.Padding.Left = new Unit(1.6, UnitType.Inch);

                        }
                                                
                        // Every text box spans the full page width in inches, 0.2 in tall.
                        // Alignment within that width is done through TextAlign and padding.
                        CompanyName.Size = Line5.Size = Line4.Size = Line3.Size = Line2.Size = Line1.Size = GetSize(PageWidth / 25.4f, 0.20);
                    }
                    else
                    {
                        CompanyName.Size = Line5.Size = Line4.Size = Line3.Size = Line2.Size = Line1.Size = GetSize(PageWidth / 25.4f, 0.20);
                    }

                    // "companycenter" has already right-aligned every line in the branch above.
                    // Here only the company name is recentred and enlarged. Its right padding is
                    // set to 1.6 whatever the logo side. TopHeight drops to 0.1 so the right-aligned
                    // lines start at the top, beside the centred name.
                    if (TextAlign.ToLower() == "companycenter")
                    {
                        CompanyName.Style.TextAlign = HorizontalAlign.Center;
                        CompanyName.Style.Padding.Right = new Unit(1.6, UnitType.Inch);
                        CompanyName.Location = GetLocation(0, TopHeight);
                        TopHeight -= 0.2;
                        CompanyName.Style.Font.Size = new Unit(18);
                        
                    }
                    
                    // This is the position used if Line1 ends up hidden. A non-empty Line1 is
                    // moved to TopHeight just below.
                    Line1.Location = GetLocation(0, 0.30);

                    // Each non-empty line takes the current TopHeight slot and advances it by 0.2,
                    // so blank lines leave no gap. For example, with no "companycenter" and Line1,
                    // Line2 and Line4 filled, the lines land at 0.3, 0.5 and 0.7, and TopHeight
                    // ends at 0.9.
                    if (Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line1").FirstOrDefault().ColumnData) == "")
                        Line1.Visible = false;
                    else
                    {
                        Line1.Location = GetLocation(0, TopHeight);
                        TopHeight += 0.2;
                    }


                    if (Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line2").FirstOrDefault().ColumnData) == "")
                        Line2.Visible = false;
                    else
                    {
                        Line2.Location = GetLocation(0, TopHeight);
                        TopHeight += 0.2;
                    }
                    


                    if (Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line3").FirstOrDefault().ColumnData) == "")
                        Line3.Visible = false;
                    else
                    {
                        Line3.Location = GetLocation(0, TopHeight);
                        TopHeight += 0.2;
                    }

                    if (Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line4").FirstOrDefault().ColumnData) == "")
                        Line4.Visible = false;
                    else
                    {
                        Line4.Location = GetLocation(0, TopHeight);
                        TopHeight += 0.2;
                    }

                    if (Convert.ToString(entReportHeaderPara.Where(ent => ent.ColumnName == "Line5").FirstOrDefault().ColumnData) == "")
                        Line5.Visible = false;
                    else
                    {
                        Line5.Location = GetLocation(0, TopHeight);
                        TopHeight += 0.2;
                    }
                    // The logo becomes a square as tall as the stacked text (TopHeight by
                    // TopHeight), replacing the 1.4 in size set above. Stretch makes the image
                    // fill that box.
                    imgLogo.Sizing = ImageSizeMode.Stretch;
                    imgLogo.Size = GetSize(TopHeight, TopHeight);
                    imgLogo.Sizing = ImageSizeMode.Stretch;
                    // This height is final only when the header has no "panel1". Otherwise it is
                    // replaced at the end of the method.
                    PH.Height = new Unit(TopHeight, UnitType.Inch);
                }
                else if (PrintHeader == "Without Header")
                {
                    // Clearing the items also removes "panel1", so the panel step below is skipped
                    // and the zero height stays.
                    PH.Items.Clear();
                    PH.Height = new Unit(0, UnitType.Mm);
                }
                else if (PrintHeader == "Blank Header")
                {
                    // ReportHeaderSize is read as millimetres and must parse as a number, leaving
                    // an empty band of that height.
                    string ReportHeaderSize = entOPPara.Where(ent => ent.ColumnName == "ReportHeaderSize").FirstOrDefault().ColumnData.ToString();
                    PH.Items.Clear();
                    PH.Height = new Unit(Convert.ToDouble(ReportHeaderSize), UnitType.Mm);
                }

                // The lookup gives null when the header was built without GenerateHeaderTitleBar
                // or its items were cleared above.
                Panel pnltitle = (PH.Items["panel1"] as Telerik.Reporting.Panel);

                if (pnltitle != null)
                {
                    // The panel is placed relative to the final address-block height. With
                    // TopHeight 0.9 it sits at 0.2in. With TopHeight below 0.7, it sits at the
                    // top.
                    pnltitle.Location = GetLocation(0, Math.Max(0, TopHeight - 0.7));

                    var ReportTitle = pnltitle.Items["txtReportTitle"] as Telerik.Reporting.TextBox;
                    if (ReportTitle != null)
                    {
                        // Title and filters are reset first, so an absent or null entry shows
                        // nothing. Each present entry adds 0.2 in to TopHeight.
                        ReportTitle.Value = "";
                        EAL ReportTitleEnt = entReportHeaderPara.Where(ent => ent.ColumnName == "ReportTitle").FirstOrDefault();
                        if (ReportTitleEnt != null)
                            if (ReportTitleEnt.ColumnData != null)
                            {
                                ReportTitle.Value = Convert.ToString(ReportTitleEnt.ColumnData.ToString());
                                TopHeight += 0.2;
                            }
                    }

                    var Filter1 = pnltitle.Items["txtFilter1"] as Telerik.Reporting.TextBox;
                    if (Filter1 != null)
                    {
                        Filter1.Value = "";
                        EAL Filter1Ent = entReportHeaderPara.Where(ent => ent.ColumnName == "Filter1").FirstOrDefault();
                        if (Filter1Ent != null)
                            if (Filter1Ent.ColumnData != null)
                            {
                                Filter1.Value = Convert.ToString(Filter1Ent.ColumnData.ToString());
                                TopHeight += 0.2;
                            }
                    }
                    var Filter2 = pnltitle.Items["txtFilter2"] as Telerik.Reporting.TextBox;
                    if (Filter2 != null)
                    {
                        Filter2.Value = "";
                        EAL Filter2Ent = entReportHeaderPara.Where(ent => ent.ColumnName == "Filter2").FirstOrDefault();
                        if (Filter2Ent != null)
                            if (Filter2Ent.ColumnData != null)
                            {
                                Filter2.Value = Convert.ToString(Filter2Ent.ColumnData.ToString());
                                TopHeight += 0.2;
                            }
                    }


                    // The section height is the final TopHeight plus 0.40 in. For example,
                    // TopHeight 0.9 with a title and one filter gives 1.3, so the height is 1.7
                    // in.
                    PH.Style.Padding.Top = new Unit(0);
                    PH.Style.Padding.Bottom = new Unit(0);
                    PH.Height = new Unit(TopHeight + 0.40, UnitType.Inch);
                }
            
            }
            catch (Exception ex)
            {
                // Errors are logged with this context and rethrown to the caller.
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("comman.cs-Set Header", "Setting Header values", ex);
                throw ex;
            }
        }
    }

}
