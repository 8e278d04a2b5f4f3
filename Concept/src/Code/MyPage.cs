/*
 * Acts as a per-page controller: it builds lists of EAL parameters around the page name held in
 * CurrentPage, sends each request through a new TalmeRix.Receiver.Service, and reports the outcome
 * by raising Completed with a new WorkCompleted whose sender is this instance. GetRow and
 * LoadGridData fetch a row or grid data. Delete picks the key field to read from the selected
 * object by page name and turns the server reply into success or failure. Show opens the entry
 * form for the page inside a frmWindow, records a statistics call, and raises Closed with the
 * form's DataChanged when that window closes. MenuClick opens windows for menu entries without
 * using this instance's fields, and results of the request methods reach callers only through the
 * two events, so subscribe before calling.
 */
#region | Using Namespaces |

using System;
using System.Collections.Generic;
using Microsoft.Windows.Controls;
using TalmeRix;
using TalmeRix.Receiver;
using CompletedHandler = TalmeRix.Receiver.CompletedHandler;
using SL_EAL;
using Concept.UserForm;
using System.Windows.Controls;
using System.Data;
using eProjectLib;
using MyControls;
using System.Windows;

#endregion

namespace Concept.Code
{
    public class MyPage
    {
        /// <summary>
        /// Guards Dispose so the event clearing and SuppressFinalize run at most once.
        /// </summary>
        private bool _disposed = false;

        public object ExtraObjects;

        /// <summary>
        /// Raised by GetRow, LoadGridData and Delete through OnWorkEnd, with this MyPage as sender
        /// rather than the service object.
        /// </summary>
        public event CompletedHandler Completed;
        /// <summary>
        /// Checks for subscribers first because invoking a null event would throw.
        /// </summary>
        private void OnWorkEnd(object o, WorkCompleted e)
        {
            if (Completed != null)
                Completed(o, e);
        }

        /// <summary>
        /// Raised only when a window opened by Show closes; both Flag and Result carry the form's
        /// DataChanged value.
        /// </summary>
        public event CompletedHandler Closed;
        private void OnClosed(object o, WorkCompleted e)
        {
            if (Closed != null)
                Closed(o, e);
        }

       

        #region | Local Variable |

        /// <summary>
        /// SetPara sends SubjectId, ChapterId and StandardId as grid filters, so set them before
        /// LoadGridData; each starts at 0.
        /// </summary>
        public int GroupId = 0;
        public int StandardId = 0;
        public int SubjectId = 0;
        public int ChapterId = 0;
        public int TopicId = 0;

        /// <summary>
        /// Starts true and is set false by Delete when the service reports an error; nothing in
        /// this class sets it back to true, so after a batch of deletes it shows whether any of
        /// them failed.
        /// </summary>
        public bool AllDeleted = true;
        /// <summary>
        /// Set true by every known page case in Delete.
        /// </summary>
        private bool Reload = false;

        /// <summary>
        /// Current is the first member and so the default value, which means Pointer reads as
        /// Current until GetRow stores another value.
        /// </summary>
        public enum RowPointer
        {
            Current,
            First,Next,Prev,Last
        }

        /// <summary>
        /// Stored by GetRow and turned into text by PointerValue.
        /// </summary>
        private RowPointer Pointer { get; set; }

        /// <summary>
        /// Maps the pointer to lowercase text, for example Next gives "next"; Current and any
        /// unmatched value fall through to "current".
        /// </summary>
        private string PointerValue
        {
            get
            {
                switch (Pointer)
                {
                    case RowPointer.First:
                        return "first";

                    case RowPointer.Last:
                        return "last";

                    case RowPointer.Next:
                        return "next";

                    case RowPointer.Prev:
                        return "prev";

                    default:
                        return "current";
                }
            }
        }


        /// <summary>
        /// Set only by the constructors; it selects the branch in Delete and Show and is sent as
        /// PageName in every request, and the value "None" makes Show return false.
        /// </summary>
        public string CurrentPage
        {
            get;
            private set;
        }

        /// <summary>
        /// Replaced each time Show opens a form, so it holds the most recently opened window.
        /// </summary>
        public frmWindow CallWindow
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by the two-argument constructor; it becomes the owner of windows opened by
        /// Show, and its Title names the statistics entry, so when it is null no statistics call is
        /// made.
        /// </summary>
        private TalmeRix.ChildWindow ParentWindow
        {
            get;
            set;
        }

        public bool IsAnimation
        {
            get;
            set;
        }

        public bool IsAssessment
        {
            get;
            set;
        }

        public bool IsExam
        {
            get;
            set;
        }

        public bool IsPaperGeneration
        {
            get;
            set;
        }


        /// <summary>
        /// Shared request state that SetPara fills and LoadGridData sends; being public, a caller
        /// can inspect what the last grid load used.
        /// </summary>
        public string Query = "";
        public List<SL_EAL.EAL> ObjE = new List<SL_EAL.EAL>();
        public QueryFormat Format = QueryFormat.Xml;

        #endregion | End Local Variable |

        #region | Constructor |
        /// <summary>
        /// A page made this way has no ParentWindow, so Show opens windows without an owner and
        /// skips statistics.
        /// </summary>
        public MyPage(string _CurrentPage)
        {
            CurrentPage = _CurrentPage;
        }

        public MyPage(string _CurrentPage,TalmeRix.ChildWindow _ParentWindow)
        {
            CurrentPage = _CurrentPage;
            ParentWindow = _ParentWindow;
        }

        #endregion | Constructor |

        #region | GetRow |
        /// <summary>
        /// Sends the page name and AddEdit as Id to the "ExecuteRow" query; unlike the other
        /// requests, the Completed payload here also carries ResultFirstRow.
        /// </summary>
        public void GetRow(string BID, int AddEdit, RowPointer _Pointer)
        {
            // Recorded so PointerValue reflects the latest row request.
            Pointer = _Pointer;
            List<SL_EAL.EAL> ObjTemp = new List<SL_EAL.EAL>();
            string Que = "ExecuteRow";
            QueryFormat Formats = QueryFormat.Xml;
            // The BID entry is sent as the constant 0.
            ObjTemp.Add(new SL_EAL.EAL("BID", 0));
            ObjTemp.Add(new SL_EAL.EAL("Id", AddEdit));
            ObjTemp.Add(new SL_EAL.EAL("PageName", CurrentPage));

            // A new service per call means each lambda is attached to exactly one request, so
            // handlers do not pile up across repeated calls.
            TalmeRix.Receiver.Service ObjService = new TalmeRix.Receiver.Service();
            ObjService.Completed += (sender, e) =>
            {
                // The reply is copied into a new WorkCompleted so subscribers receive this page,
                // not the service, as sender.
                TalmeRix.Receiver.WorkCompleted ObjEndWork = new WorkCompleted();
                ObjEndWork.HasError = e.HasError;
                ObjEndWork.Result = e.Result;
                ObjEndWork.ResultFirstRow = e.ResultFirstRow;
                OnWorkEnd(this, ObjEndWork);
            };

            ObjService.ExecuteDataSet(ObjTemp, Que, Formats);
        }
        #endregion | End GetRow() |

        #region | Loading Data In Data Grid |

        #region | SetPara |

        /// <summary>
        /// Fills the shared Query, ObjE and Format fields for the grid request. ObjE is emptied
        /// first, so a reload sends only the current values.
        /// </summary>
        public void SetPara()
        {
            Query = "ExecuteGrid";
            ObjE.Clear();
            ObjE.Add(new SL_EAL.EAL("PageName", CurrentPage));
            ObjE.Add(new SL_EAL.EAL("UID", 0));
            // Each filter carries an explicit data type: IsDemo as Bit, the three ids as Numeric
            // and the language name as Text.
            ObjE.Add(new SL_EAL.EAL("IsDemo", eProjectLib.ResourceEntity.IsDemo, SL_EAL.EntityDataType.Bit));
            ObjE.Add(new SL_EAL.EAL("SubjectId", SubjectId, SL_EAL.EntityDataType.Numeric));
            ObjE.Add(new SL_EAL.EAL("ChapterId", ChapterId, SL_EAL.EntityDataType.Numeric));
            ObjE.Add(new SL_EAL.EAL("StandardId", StandardId, SL_EAL.EntityDataType.Numeric));

            ObjE.Add(new SL_EAL.EAL("LanguageName", ResourceEntity.LanguageName, SL_EAL.EntityDataType.Text));

            Format = QueryFormat.Xml;
        } 
        #endregion

        // Call When Form Loading > Load All Page(Table) Records
        public void LoadGridData()
        {
            // Rebuilds ObjE before every load, so filter ids changed since the last load are
            // picked up.
            SetPara();

            TalmeRix.Receiver.Service ObjService = new TalmeRix.Receiver.Service();
            ObjService.Completed += (sender, e) =>
            {
                // Only HasError and Result are forwarded for grid loads.
                TalmeRix.Receiver.WorkCompleted ObjEndWork = new WorkCompleted();
                ObjEndWork.HasError = e.HasError;
                ObjEndWork.Result = e.Result;
                OnWorkEnd(this, ObjEndWork);
            };
           ObjService.ExecuteDataSet(ObjE, Query, Format);
        }

         #endregion | End Loading Data In Data Grid |


        #region | Delete |

        /// <summary>
        /// Sends the selected record's key to the "DeleteMe" procedure; the field read from ObjD
        /// depends on the page, for example on "ChapterMaster" the ChapterId value is sent as Id
        /// with Case "ChapterMaster", while QuestionList, TopicMaster and AssessmentMaster all read
        /// TopicId.
        /// </summary>
        public void Delete(object ObjD, bool IsMult)
        {

            string BPName = "DeleteMe";
            List<SL_EAL.EAL> ObjTemp = new List<SL_EAL.EAL>();
            QueryFormat Formats = QueryFormat.Xml;
            string Case = "";

            // ObjD must expose the named field, since ToString is called on the value
            // GetFieldValue returns.
            switch (CurrentPage)
            {
                case "StandardMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "StandardId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "StandardMaster"));
                    Reload = true;
                    break;

                case "SubjectMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "SubjectId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "SubjectMaster"));
                    Reload = true;
                    break;

                case "QTypeMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "QTypeId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "QTypeMaster"));
                    Reload = true;
                    break;

                case "ChapterMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "ChapterId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "ChapterMaster"));
                    Reload = true;
                    break;

                // The page name here differs from the Case value sent: "QuestionList" sends
                // "QuestionMaster".
                case "QuestionList":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "TopicId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "QuestionMaster"));
                    Reload = true;
                    break;
                case "ImportQuestionList":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "QuestionId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "ImportQuestionMaster"));
                    Reload = true;
                    break;

                case "TopicMaster":
                        ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "TopicId").ToString(), SL_EAL.EntityDataType.Numeric));
                        ObjTemp.Add(new SL_EAL.EAL("Case", "TopicMaster"));
                        Reload = true;
                        break;

                case "AssessmentMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "TopicId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "AssessmentMaster"));
                    Reload = true;
                    break;


                case "PaperMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "PaperId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "PaperMaster"));
                    Reload = true;
                    break;

                case "TemplateMaster":
                    ObjTemp.Add(new SL_EAL.EAL("Id", SL_EAL.SelfDataObject.GetFieldValue(ObjD, "TemplateId").ToString(), SL_EAL.EntityDataType.Numeric));
                    ObjTemp.Add(new SL_EAL.EAL("Case", "TemplateMaster"));
                    Reload = true;
                    break;

                // Unknown pages show a message and return before any service call, so Completed is
                // not raised for them.
                default:
                    Microsoft.Windows.Controls.MessageBox.Show("Under Process");
                    return;
            }
            // UID 0 is appended after the page-specific entries, so Id and Case come first.
            ObjTemp.Add(new SL_EAL.EAL("UID", 0));

            TalmeRix.Receiver.Service ObjService = new TalmeRix.Receiver.Service();
            ObjService.Completed += (sender, e) =>
             {
                 TalmeRix.Receiver.WorkCompleted ObjEndWork = new WorkCompleted();

                 // On success the reply text has the "#saved#" marker removed and is parsed as an
                 // integer; "#saved#12" gives 12 and counts as deleted, "-1" counts as refused,
                 // and non-numeric text makes TryParse yield 0, which also counts as deleted.
                 if (!e.HasError)
                 {
                     int SSs = -1;
                     int.TryParse(Convert.ToString(e.Result).Replace("#saved#", "").Trim(), out SSs);
                     if (SSs < 0)
                     {
                         // In multi-row mode a refused row shows no message and ObjEndWork is sent
                         // with neither HasError nor Result set, so one warning per row is
                         // avoided.
                         if (!IsMult)
                         {
                             Microsoft.Windows.Controls.MessageBox.Show("Can Not Delete This Record, This Record is Used in Some Where", "Warning");
                             ObjEndWork.HasError = true;
                             ObjEndWork.Result = e.Result;
                         }
                     }
                     else
                     {
                         ObjEndWork.HasError = false;
                         ObjEndWork.Result = e.Result;
                     }
                 }
                 else
                 {
                     // Only a service error clears AllDeleted; a refused delete leaves it
                     // unchanged.
                     ObjEndWork.HasError = e.HasError;
                     ObjEndWork.Result = e.Result;

                     AllDeleted = false;
                 }

                 // Completed is raised on every path, whether the delete succeeded, was refused or
                 // failed.
                 OnWorkEnd(this, ObjEndWork);
             };

            ObjService.DeleteingRow(ObjTemp, BPName, Formats);
        }

        /// <summary>
        /// Single-row form: a refused delete shows the warning.
        /// </summary>
        public void Delete(object ObjD)
        {
            Delete(ObjD,false);
        }

        #endregion | End Delete|





        #region | Page Routing |





        #region | bool Show() | This Function Calls a Page To Open Another Window |

        /// <summary>
        /// Uses true for ShowInTaskBar.
        /// </summary>
        public bool Show(PageOn _State, object SelectedRow, string AddText, bool IsDialogBox)
        {
            return Show(_State, SelectedRow, AddText, IsDialogBox, true);
        }

        /// <summary>
        /// Returns true only when a form exists for CurrentPage and its window has been shown;
        /// every guard failure returns false without opening anything.
        /// </summary>
        public bool Show(PageOn _State, object SelectedRow, string AddText, bool IsDialogBox, bool ShowInTaskBar)
        {

            TalmeRix.UserControl Uc;
            bool HasSubMenu = false;
            bool IsMaximize = false;


            // Checks run in order: page "None", then ImportData state, then a selected row is
            // required for every state except Add.
            if (CurrentPage == "None")
                return false;
            else if (_State == PageOn.ImportData)
            {
                return false;
            }
            else if (_State != PageOn.Add && SelectedRow == null)
            {
                Microsoft.Windows.Controls.MessageBox.Show("Please,Select An Item From the List");
                return false;
            }

            // AddText must not be null because ToUpper is called on it; forms receive the
            // uppercased text.
            AddText = AddText.ToUpper();

            Uc = null;

            // Pages without a case here, such as "ImportQuestionList", leave Uc null, so Show
            // returns false.
            switch (CurrentPage)
            {
                case "StandardMaster":
                    Uc = new UserForm.frmStandard(SelectedRow, _State, AddText);
                    break;

                case "SubjectMaster":
                    Uc = new UserForm.frmSubject(SelectedRow, _State, AddText);
                    break;

                case "QTypeMaster":
                    Uc = new UserForm.frmQuestionType(SelectedRow, _State, AddText);
                    break;
                case "ChapterMaster":
                    Uc = new UserForm.frmChapter(SelectedRow, _State, AddText);
                    break;

                case "QuestionList":
                    Uc = new UserForm.frmQuestion(SelectedRow, _State, AddText);
                    break;
                case "TemplateMaster":
                    Uc = new UserForm.frmPaperTemplate(SelectedRow, _State, AddText);
                    break;
                case "PaperMaster":
                    Uc = new UserForm.frmPaperView(SelectedRow, _State, AddText);
                    break;

                case "TopicMaster":
                    Uc = new UserForm.frmTopic(SelectedRow, _State, AddText);
                    break;
                case "AssessmentMaster":
                    Uc = new UserForm.frmAssessment(SelectedRow, _State, AddText);
                    break;
                case "ResultList":
                    // The result screen takes the ResultId and ExamName values from the row
                    // instead of the row, state and text.
                    Uc = new UserForm.frmDetailResultScreen(SelectedRow.GetFieldValue("ResultId").ToInt(), SelectedRow.GetFieldValue("ExamName").ToStringE());
                    break;
            }

            if (Uc == null)
            {
                return false;
            }
            else
            {
                // HasSubMenu is always false at this point.
                CallWindow = new frmWindow(Uc, HasSubMenu);
                if (CurrentPage == "QuestionList")
                    CallWindow.WindowStyle = WindowStyle.ThreeDBorderWindow;
                CallWindow.IsEntryForm = true;
                CallWindow.Owner = ParentWindow;
                // The lambda captures Uc, so DataChanged is read when the window closes, after the
                // user's edits.
                CallWindow.Closed += (aa, ee) =>
                {
                    TalmeRix.Receiver.WorkCompleted ObjEndWork = new WorkCompleted();
                    ObjEndWork.Flag = Uc.DataChanged;
                    ObjEndWork.Result = Uc.DataChanged;
                    OnClosed(this, ObjEndWork);
                };


                #region | Statistics |
                // Statistics need both a ParentWindow and a non-null Title; a blank title falls
                // back to CurrentPage, and the state name, such as "Add", is sent with it.
                if (ParentWindow != null)
                {
                    TalmeRix.Receiver.Service bb = new TalmeRix.Receiver.Service();
                    if (ParentWindow.Title != null)
                    {
                        string p = ParentWindow.Title;
                        if (p.Trim() == "")
                            p = CurrentPage.ToString();

                        bb.ExecuteStatistics(p, _State.ToString());
                    }
                }

                #endregion | End Statistics |

                // Non-dialog windows are shown and Show returns right away; the dialog path sets
                // IsDialogBox before calling ShowDialog.
                if (!IsDialogBox)
                {
                    CallWindow.Show();
                }
                else
                {
                    CallWindow.IsDialogBox = true;
                    CallWindow.ShowDialog();
                }

                return true;
            }
        }

        /// <summary>
        /// Opens the form as a non-dialog window.
        /// </summary>
        public bool Show(PageOn _State,object SelectedRow, string AddText)
        {
            return Show(_State,SelectedRow, AddText, false);
        }


        #endregion | End Page Show Code |





        #region | public void MenuClick(string PageName) |

        /// <summary>
        /// Fixed menu names open their own forms, and any other name opens an eDataGrid for that
        /// page; none of these windows get an owner or raise this instance's events.
        /// </summary>
        public void MenuClick(string PageName)
        {

            if (PageName == "QuestionMaster")
            {
                UserForm.frmQuestion Uc = new UserForm.frmQuestion(null, PageOn.Add, "");
                // A local CallWindow is declared here, so the CallWindow property is not updated
                // by menu clicks.
                frmWindow CallWindow = new frmWindow(Uc);
                
                CallWindow.WindowStyle = WindowStyle.ThreeDBorderWindow;
                CallWindow.Show();
            }
            else if (PageName == "ImportAnimation")
            {
                UserForm.frmImport Uc = new UserForm.frmImport();
                frmWindow CallWindow = new frmWindow(Uc);
                CallWindow.WindowStyle = WindowStyle.ThreeDBorderWindow;
                CallWindow.Show();
            }
            else if (PageName == "ImportAssessment")
            {
                UserForm.frmImportAssessment Uc = new UserForm.frmImportAssessment();
                frmWindow CallWindow = new frmWindow(Uc);
                CallWindow.WindowStyle = WindowStyle.ThreeDBorderWindow;
                CallWindow.Show();
            }
            else if (PageName == "ImportQuestion")
            {
                UserForm.frmImportQuestions Uc = new UserForm.frmImportQuestions();
                frmWindow CallWindow = new frmWindow(Uc);
                CallWindow.WindowStyle = WindowStyle.ThreeDBorderWindow;
                CallWindow.Show();
            }
            else if (PageName == "PaperGenrate")
            {
                // Automatic and manual paper generation both open the template selection,
                // differing only in IsManualGenerate.
                frmSelection PaperGenrateFrom = new frmSelection(frmSelection.SelectionOf.TemplateMaster);
                PaperGenrateFrom.IsManualGenerate = false;
                PaperGenrateFrom.Show();
                
            }
            else if (PageName == "ManualPaperGenrate")
            {
                frmSelection PaperGenrateFrom = new frmSelection(frmSelection.SelectionOf.TemplateMaster);
                PaperGenrateFrom.IsManualGenerate = true;
                PaperGenrateFrom.Show();

            }
            else if (PageName == "Practice")
            {
                UserForm.frmPractice Uc = new UserForm.frmPractice();
                frmWindow CallWindow = new frmWindow(Uc);
                // Practice and Test windows are shown with no window frame.
                CallWindow.WindowStyle = WindowStyle.None;
                CallWindow.AllowsTransparency = false;
                CallWindow.Show();
            }
            else if (PageName == "Test")
            {
                UserForm.frmTest Uc = new UserForm.frmTest();
                frmWindow CallWindow = new frmWindow(Uc);
                CallWindow.WindowStyle = WindowStyle.None;
                CallWindow.AllowsTransparency = false;
                CallWindow.Show();
            }
            else
            {
                // Non-admin users opening "QuestionList" or "ImportQuestionList" get a grid built
                // with extra flags; admins and every other page get the single-argument grid.
                if ((SL_EAL.Extensions.ToStringE(PageName) == "QuestionList" || SL_EAL.Extensions.ToStringE(PageName) == "ImportQuestionList") && !ResourceEntity.IsAdminLogin)
                {
                    eDataGrid TryForm = new eDataGrid(PageName, false, false, false,true);
                    frmWindow FromWindow = new frmWindow(TryForm, true);

                    FromWindow.WindowState = WindowState.Normal;
                    FromWindow.ResizeMode = ResizeMode.CanMinimize;
                    FromWindow.WindowStyle = WindowStyle.None;
                    FromWindow.AllowsTransparency = false;
                    FromWindow.Show();
                }
                else
                {
                    eDataGrid TryForm = new eDataGrid(PageName);
                    frmWindow FromWindow = new frmWindow(TryForm, true);

                    FromWindow.WindowState = WindowState.Normal;
                    FromWindow.ResizeMode = ResizeMode.CanMinimize;
                    FromWindow.WindowStyle = WindowStyle.None;
                    FromWindow.AllowsTransparency = false;
                    FromWindow.Show();
                }
              
            }
        }


        #endregion | End MenuClick |


        #endregion | End Page Routing |

        #region Disposing Members

        /// <summary>
        /// With disposing true the Completed subscribers are released; both paths call
        /// SuppressFinalize and set _disposed, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Completed = null;
                }

                System.GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        /// <summary>
        /// Public entry for the dispose pattern; it passes true so event subscribers are cleared.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// The finalizer passes false, which skips clearing Completed.
        /// </summary>
        ~MyPage()
        {
            Dispose(false);
        }

    }
}
