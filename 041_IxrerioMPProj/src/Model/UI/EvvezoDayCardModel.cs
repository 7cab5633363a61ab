/*
 * Builds a day-card report from the expenses of estimate activities completed within a chosen date
 * range, using the employee name, number and branch that the view binds to. The dates and employee
 * details are loaded from the registry "Preferences" section at construction and written back each
 * time a report runs with valid dates. The view, print, email and export buttons all go through
 * RunReport. RunReport validates the range, gathers day-card rows from every estimate through
 * GetDayCardInfoAsync, wraps them in an EstimateDoc and passes that to the DAY_CARD_EVVEZO
 * template parser and DataCleaner. Print hands the resulting Report to PrintLib, using the output
 * handlers and owner window that the view supplies through events. A small CalendarSearchModel at
 * the end only holds an activity list and a translator.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data.InspRes;
using RS = Ixrerio.Data.Res.RS;


namespace Ixrerio.MP.Proj.Model.UI
{
   public class EvvezoDayCardModel : IModel
    {

       internal event VoidDelegate CloseEvent;

       /// <summary>
       /// Raised by OnChange with the name of the property that was just set, so a view can refresh
       /// that one binding.
       /// </summary>
       internal event  Action<string>                               PropertyChanged;
       internal event  Action<string>                               DisplaySeriousError;
       internal event  Action<string>                               DisplayWarning;
       /// <summary>
       /// The view returns the target path for an export; a null or empty result makes OnExport do
       /// nothing further.
       /// </summary>
       internal event  Func<Report, string>                         ExportEvent;
       internal event  PrintMessageHandler                          ErrorMessage;
       internal event  PrintMessageHandler                          InfoMessage;
       internal event  PrintViewerHandler                           PrintPreview;
       internal event  PrintToPrinterHandler                        PrintToPrinter;
       /// <summary>
       /// Queried for the owner window of print output the first time Print needs one; the result
       /// is cached in _owner and reused afterwards.
       /// </summary>
       internal event  Func<object>                                 GetIwin32Window;

      #region Reg Settings

      /// <summary>
      /// Value names under the "Preferences" registry section. PopulateRememberedValues reads them
      /// at construction, and SaveSettings writes them whenever RunReport sees a valid date range.
      /// </summary>
      private const string REG_EMP_NAME     = "DAYCARD_EMP_NAME";
      private const string REG_EMP_NUMBER   = "DAYCARD_EMP_NUMBER";
      private const string REG_EMP_BRANCH   = "DAYCARD_EMP_BRANCH";
      private const string REG_START_DATE   = "DAYCARD_START_DATE";
      private const string REG_END_DATE     = "DAYCARD_END_DATE";
      
      #endregion

      #region Private Fields

      private readonly IXm8State _xm8State;
      private Core.Interface.ITables.IReportTemplate _templateTable;
      private XWDateTime _beginningDate;
      private XWDateTime _endingDate;
      private string _employeeName;
      private string _employeeNumber;
      private string _branchNumber;

      private object _owner;

      private ButtonController _viewButton;
      private ButtonController _printButton;
      private ButtonController _emailButton;
      private ButtonController _exportButton;
      private ButtonController _cancelButton;
      private bool _isBusy;
      private bool _isPrinting;
      /// <summary>
      /// Replaced by the day card built in the RunReport completion callback, which then overwrites
      /// its employee and date fields.
      /// </summary>
      private EvvezoDayCardDoc _dayCard = new EvvezoDayCardDoc();
      #endregion

      #region Public & Internal Properties

      internal bool IsBusy
      {
          get { return _isBusy; }
          private set
          {
              _isBusy = value; 
              OnChange("IsBusy");
          }
      }
      
      internal IXm8State Xm8State
      {
         get{return _xm8State;}
      }

      internal ButtonListModel ButtonList { get; private set; }

      internal XWDateTime BeginningDate
      {
         get{return _beginningDate;}
         set
         {
            _beginningDate = value;
            OnChange("BeginningDate");
         }
      }

      internal XWDateTime EndingDate
      {
         get{return _endingDate;}
         set
         {
            _endingDate = value;
            OnChange("EndingDate");
         }
      }

      internal string EmployeeName
      {
         get{return _employeeName;}
         set
         {
            _employeeName = value;
            OnChange("EmployeeName");
         }
      }

      internal string EmployeeNumber
      {
         get{return _employeeNumber;}
         set
         {
            _employeeNumber = value;
            OnChange("EmployeeNumber");
         }
      }

      internal string BranchNumber
      {
         get{return _branchNumber;}
         set
         {
            _branchNumber = value;
            OnChange("BranchNumber");
         }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// CreateReportTbl must run before the Profile assignment because it creates the template
      /// copy. No handler can be attached while the constructor runs, so the PropertyChanged
      /// notifications raised by IsBusy and PopulateRememberedValues here reach no one.
      /// </summary>
      public EvvezoDayCardModel(IXm8State xm8State)
      {
         _xm8State = xm8State;
          IsBusy = false;
          
          CreateReportTbl();
         _templateTable.Profile = xm8State.ProfileCode;
         
         PopulateRememberedValues();
         InitButtonList();
         _isPrinting = false;
      }

      #endregion

      #region Private Methods

      private void OnChange(string propName)
      {
         if(PropertyChanged != null)
         {
            PropertyChanged(propName);
         }
      }

      private void CreateReportTbl()
      {
         if (_templateTable == null)
         {
             // Works on a copy of the shared report template table, so setting its Profile in the
             // constructor changes only this model's copy.
             _templateTable = _xm8State.CoreTables.ReportTemplate.ConstructCopy() as Core.Interface.ITables.IReportTemplate;
         }

            if (_templateTable == null)
            {
                if (DisplaySeriousError != null)
                {
                    DisplaySeriousError(RS.XC_CDC_COULD_NOT_DATABASE);
                }
            }
        }

      private void InitButtonList()
      {
         // Buttons are added in the order view, print, email, export, cancel, and the list lays
         // them out horizontally.
         ButtonList = new ButtonListModel { ListOrientation = System.Windows.Controls.Orientation.Horizontal };     
         _viewButton = new ButtonController(true, Core.Data.Res.RS.VIEW_BUTTON, OnView);
         _printButton = new ButtonController(true, RS.PRINT, OnPrint);
         _emailButton = new ButtonController(true, RS.IXRERIO_EMAIL, OnEmail);
         _exportButton = new ButtonController(true, Core.Data.Res.RS.EXPORT_BUTTON, OnExport);
         _cancelButton = new ButtonController(true, RS.CANCEL, OnCancel);

         ButtonList.ButtonList.Add(_viewButton);
         ButtonList.ButtonList.Add(_printButton);
         ButtonList.ButtonList.Add(_emailButton);
         ButtonList.ButtonList.Add(_exportButton);
         ButtonList.ButtonList.Add(_cancelButton);
      }

      private void PopulateRememberedValues()
      {
        // Convert.ToDateTime returns DateTime.MinValue (year 1) for a null string, so a missing
        // registry value falls through to the year checks below.
        BeginningDate = new XWDateTime(Convert.ToDateTime(Registry.GetRegistryValue("Preferences", REG_START_DATE)), SaveFormat.DateTime);
        EndingDate = new XWDateTime(Convert.ToDateTime(Registry.GetRegistryValue("Preferences", REG_END_DATE)), SaveFormat.DateTime);

        // A remembered date in year 1, such as one from a missing registry value, is replaced by a
        // fresh XWDateTime(true).
        if (_beginningDate.Date.Year <= 1)
        {
          BeginningDate = new XWDateTime(true);
        }

        if (_endingDate.Date.Year <= 1)
        {
          EndingDate = new XWDateTime(true);
        }

        EmployeeName = Registry.GetRegistryValue("Preferences", REG_EMP_NAME);
        EmployeeNumber = Registry.GetRegistryValue("Preferences", REG_EMP_NUMBER);
        BranchNumber = Registry.GetRegistryValue("Preferences", REG_EMP_BRANCH);
      }

      private Report RunReport(string currentUICulture)
      {
         // Stays null when the dates are invalid or the DAY_CARD_EVVEZO template is absent;
         // otherwise the completion callback assigns the cleaned report.
         Report retValue = null;

        if (AreDatesValid())
        {
          // Settings are saved before any data is fetched, so even a run that produces no report
          // remembers the entered values.
          SaveSettings();

          // The time of day is dropped, making both bounds midnight. For example, a range of 3 to
          // 5 March gives start 3 March 00:00 and end 5 March 00:00, and GetDayCardInfoAsync
          // compares activity completion times inclusively against those exact instants.
          var startDate = new DateTime(_beginningDate.Date.Year, _beginningDate.Date.Month, _beginningDate.Date.Day);
          var endDate = new DateTime(_endingDate.Date.Year, _endingDate.Date.Month, _endingDate.Date.Day);

            IsBusy = true;

            GetDayCardInfoAsync(startDate, endDate, (dayCard) =>
            {
                // The fetched day card is stamped with the employee fields and date range as they
                // stand when the callback runs. The dates are saved in Date format, unlike the
                // DateTime format used for the remembered values.
                _dayCard = dayCard;
                _dayCard.BranchNumber = _branchNumber;
                _dayCard.EmployeeName = EmployeeName;
                _dayCard.EmployeeNumber = _employeeNumber;
                _dayCard.StartDate = new XWDateTime(_beginningDate.Date, SaveFormat.Date);
                _dayCard.FinishDate = new XWDateTime(_endingDate.Date, SaveFormat.Date);

                // The day card travels inside a new EstimateDoc because the template parser reads
                // it through ClaimInfo.Daycard.
                var estDoc = new EstimateDoc();
                estDoc.ClaimInfo.Daycard = _dayCard;

                ReportTemplateRec recordInfo;
                // The report is produced only when the DAY_CARD_EVVEZO template exists in the
                // profile's template table. If it does not, no report is produced.
                if (_templateTable.Get("DAY_CARD_EVVEZO", out recordInfo))
                {
                    var sourceProjDoc = estDoc;
                    var parser = new ParseTemplate(sourceProjDoc, new ReportDocExt(recordInfo.DocRec.Doc), _xm8State, currentUICulture);

                    parser.Run(false, false);

                    // Cleaning always uses "en-US", whatever culture the parser was given; every
                    // button handler passes a null culture.
                    var cleaner = new DataCleaner(parser.ResultDocExt, "en-US");
                    cleaner.Clean();

                    retValue = cleaner.GetReport();

                }

                // IsBusy is cleared only inside the completion callback, after the template lookup
                // and report creation.
                IsBusy = false;

            });
        }
        else
        {
          if (DisplayWarning != null)
          {
            DisplayWarning(RS.XC_CDC_BEG_END_DATES_INVALID);
          }
        }

         return retValue;
      }

      /// <summary>
      /// Both dates must differ from XWDateTime.MinValue and the beginning must not be after the
      /// end. Equal dates form a valid one-day range; 5 March to 3 March fails and makes RunReport
      /// show a warning.
      /// </summary>
      private bool AreDatesValid()
      {
        if (
          _beginningDate != XWDateTime.MinValue
          && _endingDate != XWDateTime.MinValue
          && _beginningDate.Date.CompareTo(_endingDate.Date) <= 0
          )
        {
          return true;
        }

        return false;
      }

      private void SaveSettings()
      {
         // Dates are stored through DateTime.ToString and read back by Convert.ToDateTime in
         // PopulateRememberedValues.
         Registry.SetRegistryValue("Preferences", REG_START_DATE, _beginningDate.Date.ToString());
         Registry.SetRegistryValue("Preferences", REG_END_DATE, _endingDate.Date.ToString());
         Registry.SetRegistryValue("Preferences", REG_EMP_NAME, EmployeeName);
         Registry.SetRegistryValue("Preferences", REG_EMP_NUMBER, _employeeNumber);
         Registry.SetRegistryValue("Preferences", REG_EMP_BRANCH, _branchNumber);
      }

      /// <summary>
      /// Finds all expense lines of the estimate activities that were completed between the start and end dates.
      /// Each expense of such an activity is added to the day card
      /// </summary>
      private void GetDayCardInfoAsync(DateTime start, DateTime end, Action<EvvezoDayCardDoc> onComplete)
      {
          var dayCard = new EvvezoDayCardDoc();

          var tbl = _xm8State.Xm8Tables.Estimate;

          // Requests every estimate record for the estimate table's current profile. If the record
          // list comes back null, the day card stays empty and is still passed to onComplete.
          tbl.GetRecordsAsync(tbl.Profile,
          (recs) =>
          {
              if (recs != null)
              {
                  foreach (var r in recs)
                  {

                      // Each estimate document is loaded by its own asynchronous request, and its
                      // matching expenses are added to the one shared dayCard.
                      tbl.SelectDocAsync(r.Name, r.Profile, true,
                      (success, estData) =>
                      {
                          var estimate = estData;
                          ActivityDoc activity;
                          // Activities and expenses are walked with GetFirst and GetNext, and each
                          // loop ends when the out or ref value becomes null.
                          estimate.ClaimInfo.Activities.GetFirst(out activity);

                          // The file number and hourly rate come from the estimate and are copied
                          // onto every row it contributes.
                          string pNumVal = estimate.Adm.FileNumber;
                          double hrlyRate = estimate.ClaimInfo.AdminInfo.HourlyRate;

                          while (activity != null)
                          {
                              
                              // Only activities completed within the range contribute rows, one
                              // per expense. For example, an activity completed in range with
                              // three expenses adds three rows, while an out-of-range activity
                              // adds none.
                              if (activity.Completed.DateTime >= start && activity.Completed.DateTime <= end)
                              {
                                  ExpenseDoc expense;
                                  activity.Expenses.GetFirst(out expense);
                                  while (expense != null)
                                  {
                                          var d = new DayCardExpenseDoc();

                                          d.FileNumber = pNumVal;
                                          d.Rate = hrlyRate;
                                          d.Updated = activity.LastUpdated;
                                          d.ActivityCode = activity.Activity;
                                          d.ObjectCode = activity.Process;
                                          d.Hours = expense.Hours;
                                          d.Miles = expense.Miles;
                                          d.WorkType = expense.WorkType;
                                          d.Amount = expense.Amount;
                                          d.Code = expense.Code;
                                          d.PersonalCar = expense.PersonalCar;
                                          d.PaidByEmployee = expense.PaidByEmployee;
                                          d.DayCardCompletedDate = activity.Completed;
                                          
                                          dayCard.Add(d);
                                      
                                      activity.Expenses.GetNext(ref expense);
                                  }
                              }

                              estimate.ClaimInfo.Activities.GetNext(ref activity);
                          }

                      }
                      );
                  }
              }
              
              // Hands the accumulated day card to the caller through SysAction.RunAction once the
              // loop over records has issued its document requests.
              SysAction.RunAction(onComplete, dayCard);
          });
      }

      /// <summary>
      /// Returns the PrintLib output file path, or an empty string when _isPrinting is set or
      /// RunReport produced no report.
      /// </summary>
      private string Print(PrintFormat format, string currentUICulture)
      {
         string retValue = string.Empty;
         
         if(!_isPrinting)
         {                 
            Report report = RunReport(currentUICulture);

            if(report != null)
            {
               // Margins are taken from the report itself and passed to PrintLib in inches.
               var margins = new InchMargins
               (
                  report.LeftMargin,
                  report.RightMargin,
                  report.TopMargin,
                  report.BottomMargin
               );

               var options = new PrintLibOptions(currentUICulture);               

               options.CompleteReports.Add(report);
               options.Format      = format;
               options.LetterHead  = LetterHeadEnum.LetterHead;
               
               // The owner window is requested only once and then reused for later prints, even if
               // GetIwin32Window returns null.
               if(_owner == null)
               {
                  if(GetIwin32Window != null)
                  {
                     _owner = GetIwin32Window();
                  }
               }

               options.WindowOwner = _owner;
               
               // Each handler is copied to the options only when the view has subscribed to the
               // matching event, so unsubscribed outputs keep the PrintLibOptions defaults.
               if(ErrorMessage != null)
               {
                  options.ErrorHandler = ErrorMessage;
               }

               if(InfoMessage != null)
               {
                  options.InfoHandler = InfoMessage;
               }

               if(PrintPreview != null)
               {
                  options.PreviewHandler = PrintPreview;
               }

               if(PrintToPrinter != null)
               {
                  options.PrinterHandler = PrintToPrinter;
               }
                   
               options.Culture = _xm8State.CultureCode;
               options.ProfileCode = _xm8State.ProfileCode;
               options.Margins = margins;
               options.SaveAsOption    = false;
               options.PLType = false;
               options.Xm8State        = _xm8State;
               
               PrintLib.RenderReports(options);

               // For Mail format, this is the rendered file that OnEmail attaches and OnExport
               // moves.
               retValue = options.PrintFile;
            }   
         }

         return retValue;
      }

      private void OnCancel()
      {
         if(CloseEvent != null)
         {
            CloseEvent();
         }
      }

      private void OnView()
      {
         Print(PrintFormat.Preview, null);       
      }

      private void OnPrint()
      {
         Print(PrintFormat.Print, null);       
      }

      private void OnEmail()
      {
         // Renders the report in Mail format and attaches the resulting file as the only
         // attachment. The subject is left empty, the body text comes from EmailDefaultTitle, and
         // UseOutlook is the inverse of NoEmailSignature.
         string path = Print(PrintFormat.Mail, null);
             
         var systemSettings = _xm8State.SystemSettings;
         
         var mailParams = new MailParams
            { 
               Attachments    = new string[1],
               Subject        = "",
               EmailText      = systemSettings.EmailDefaultTitle,
               UseOutlook     = !systemSettings.NoEmailSignature
            }; 
            
         mailParams.Attachments[0] = path;

         Mail.SendMail(mailParams);
      }

      private void OnExport()
      {
         // The report is built first only so it can be passed to ExportEvent. Once a path is
         // chosen, Print runs the report again, renders a Mail-format file and moves it to that
         // path.
         Report report = RunReport(null);
         
         if(report != null && ExportEvent != null)
         {
            string exportPath = ExportEvent(report);

            if(!string.IsNullOrEmpty(exportPath))
            {
               string path = Print(PrintFormat.Mail, null);
                             
               PrintLib.MoveReport(path, exportPath, Core.Rpt.Data.PrintFormat.Mail);
            }
         }
      }
      #endregion
   }

    /////////////////////////////////////////////////////////////////
    // CalendarSearch Model
    /////////////////////////////////////////////////////////////////

    public class CalendarSearchModel : IModel
    {
        [NotNull]
        public List<ActivityDoc> Activities { get; private set; }

        [NotNull]
        public Translator Translator { get; private set; }

        // Constructors
        public CalendarSearchModel([NotNull]List<ActivityDoc> activities, [NotNull]Translator translator)
        {
            // Both references are stored as given, and the NotNull attributes mark them as
            // required to be non-null.
            Activities = activities;
            Translator = translator;
        }
    }


}
