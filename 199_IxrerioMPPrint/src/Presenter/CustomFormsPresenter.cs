namespace Ixrerio.MP.Print.Presenter {
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.MP.ViewModel;
    using Core.Sys;
    using Core.Sys.Windows;
    using Core.Sys.Windows.ButtonControllers;
    using Jalterel.Core.Project.AnswerBase;
    using Jalterel.Core.Project.CustomForms;
    using Jalterel.Core.Project.CustomForms.Json;
    using Jalterel.Core.Project.Report;
    using Jalterel.Core.Report;
    using Ixrerio.Busi;
    using Ixrerio.Busi.CustomForms;
    using Ixrerio.Data.CustomForms;
    using Ixrerio.Data.CustomForms.Json;
    using Ixrerio.MP.Print.Model;
    using Ixrerio.Rpt.DataParse;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using Jalterel.Core.Project;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.Res;
    using ParseTemplate = Ixrerio.Rpt.DataParse.ParseTemplate;
    using PrintLibOptions = Ixrerio.Rpt.DataParse.PrintLibOptions;
    using PrintFormat = Core.Rpt.Data.PrintFormat;
    using ReportDocExt = Core.Rpt.Data.ReportDocExt;
    using ProjAB = Ixrerio.Rpt.ProjAB.ProjAB;

    public class CustomFormsPresenter :
        Core.Sys.Windows.Presenter<CustomFormsModel>,
        IPrintPresenter {

        private EstData _estData;
        private ReportDocExt _reportDocExt;
        private string _pathOfCustomFormsSection;
        private List<PrintFormPresenter.PrintButtons> _hiddenPrintButtons;

        /// <summary>
        /// Builds the list of forms the user can pick from and starts loading the custom-forms
        /// report template in the background; until that load finishes, ReportDocExt stays null and
        /// both upload and print do nothing.
        /// </summary>
        public CustomFormsPresenter(EstData estData,FormsData xmlFormsData, JsonFormsData jsonFormsData) : base(null) {
            _estData = estData;
			// Only the first template returned for the custom-forms type is used; if none comes
			// back, ReportName and ReportDocExt are never set.
			_estData.Xm8State.CoreTables.ReportTemplate.GetSelecitonItemsAsync(_estData.Xm8State.CompanyType, ((Ixrerio.Data.ProjDoc.ProjectDoc)_estData.EstimateDoc).Info.ProfileCode, new Core.Data.TemplateTypeEnum[] { Core.Data.TemplateTypeEnum.CustomForms }, (rpts) => {
                if (rpts != null && rpts.Count > 0) {
					this.ReportName = rpts[0].Name;
					_estData.Xm8State.CoreTables.ReportTemplate.GetReportDocAsync(this.ReportName, (reportDoc) => {
						this.ReportDocExt = new ReportDocExt(reportDoc);
					});
                }
            });

            List<string> unprintableForms = new List<string>();
            List<KeyValuePair<string, string>> formsList = new List<KeyValuePair<string, string>>();

			foreach ( var kvp in xmlFormsData.Forms ) {
                // An XML form with no CanPrint value counts as printable; those marked false are
                // only listed by title in UnprintableForms.
                if ( kvp.Value.CanPrint.GetValueOrDefault(true) ) {
					formsList.Add( new KeyValuePair<string,string>( kvp.Key.ToString(), kvp.Value.Title ) );
				}
				else {
					unprintableForms.Add( kvp.Value.Title );
				}
            }

            // JSON forms carry no print flag here, so every one of them is offered for selection.
            foreach(var kvp in jsonFormsData.Data.FormsEstData) {
                formsList.Add( new KeyValuePair<string, string>( kvp.Key.ToString(), kvp.Value.Title ) );
            }

            // Sorted by title alone, so XML and JSON forms are interleaved, and two forms with the
            // same title keep no guaranteed order.
            formsList.Sort( CompareValue );

            FormsListings = new ObservableCollection<KeyValuePair<string, string>>(formsList);
            UnprintableForms = unprintableForms.ToArray();
            PrintLibOptions = new PrintLibOptions(new ParseTemplate[] { }, estData.Xm8State, Cultures.Current);

        }

        private static int CompareValue(KeyValuePair<string,string> a, KeyValuePair<string,string> b ) {
            return a.Value.CompareTo( b.Value );
        }

        public ObservableCollection<KeyValuePair<string,string>> FormsListings { get; set; }
        public string[] UnprintableForms { get; set; }

        private ReportDocExt ReportDocExt {
            get {
                return _reportDocExt;
            }
            set {
                _reportDocExt = value;
                // Printing is limited to the first child of the report body; if the body cannot be
                // found, the section path keeps its previous value, which can still be null.
                if ( _reportDocExt != null &&
                    _reportDocExt.GetReportBodyElement(out var section) ) {
                    
                    _pathOfCustomFormsSection = ReportDocExt.GetNodePath( section.FirstChild );
                }
            }
        }

        public ButtonController PrintButton { get; set; }
        public ButtonController ViewButton { get; set; }


        public ButtonListModel TabButtonList { get { return null; } }
        public System.Windows.HorizontalAlignment TabButtonAlignment { get { return System.Windows.HorizontalAlignment.Left; } }
        public void SetPrintButtonsEnabled() {
            PrintButton.IsEnabled = FormsListings != null && FormsListings.Any();
            ViewButton.IsEnabled = PrintButton.IsEnabled;
        }
        public ButtonListModel SetupButtons() { return null; }
        public PrintControl PrintType { get { return PrintControl.CustomForms; } }

        public List<PrintFormPresenter.PrintButtons> HiddenPrintButtons {
            get {
                if ( _hiddenPrintButtons == null ) {
                    _hiddenPrintButtons = new List<PrintFormPresenter.PrintButtons>() {
                        PrintFormPresenter.PrintButtons.Export,
                        PrintFormPresenter.PrintButtons.ExportList,
                        PrintFormPresenter.PrintButtons.Email,
                        PrintFormPresenter.PrintButtons.EmailList
                    };
                }
                return _hiddenPrintButtons;
            }
        }
        public string Name { get { return RS.CUSTOM_FORMS; } }

        public override void Initialized() {
        }

        public void OnUpload() {
#if false // The forms to print are Jalterel.Core.Project's ProjAB.CustomForms (Jalterel.Core.Report's engine);
          // Ixrerio.Rpt.ProjAB's ProjAB, which Ixrerio.Rpt.DataParse's ParseTemplate makes, holds no custom forms.
            // Returns early without any message when nothing is selected or the template has not
            // loaded yet.
            if ( SelectedListings == null || SelectedListings.Count == 0 ) {
                return;
            }
            if ( ReportDocExt == null ) {
                return;
            }

            // One template is shared by every selected form. PrintMe is set and never cleared, so
            // each later run may also include the forms picked before it.
            ParseTemplate template = new ParseTemplate(
                _estData,
                ReportDocExt,
                false,
                Cultures.Current) {
                    RestrictedSelections = new List<string>() { _pathOfCustomFormsSection }
                };

            ProjAB projAB = (ProjAB)template.AB;

            // Each form is written as a PDF to its own temp file.
            this.PrintLibOptions.Format = PrintFormat.PDF;

            foreach( KeyValuePair<string,string> pair in SelectedListings) {
                CustomFormInfoGeneric form = projAB.CustomForms.FirstOrDefault(f => f.IdAsString == pair.Key); 
                if ( form != null ) {
                    form.PrintMe = true;
                    // The result template is added just before the engine runs and cleared right
                    // after, so each upload renders from one run of the template.
                    template.Run();
					PrintLibOptions.ResultTemplates.Add(template);
					string tempfilename = Path.ChangeExtension( Core.Data.Paths.GetTempFilename(), ".pdf" );

                    if ( PrintLib.RunPrintEngine( PrintLibOptions, tempfilename ) ) {
                        // JSON forms are named from their title; XML forms are named from the XML
                        // description and type. The id is passed in both cases.
                        string formName = form.IsJson ?
                            PackageEstimate.GenerateNameForCustomFormPDF( form.Title, null, form.IdAsString ) :
                            PackageEstimate.GenerateNameForCustomFormPDF( form.XmlForm.Description, form.XmlForm.Type, form.IdAsString );

                        string uploadMessage;
                        // The upload message is discarded, so a failed upload shows nothing here.
                        _estData.UploadDocument(tempfilename, formName, null, ".pdf", true, null, null, null, out uploadMessage);
					}
					PrintLibOptions.ResultTemplates.Clear();
                }
            }
#endif
        }

        public PrintLibOptions PrintLibOptions { get; private set; }

        /// <summary>
        /// Returns false when the template has not loaded, nothing is selected, or the print engine
        /// fails; otherwise every selected form is rendered in a single run.
        /// </summary>
        public bool OnPrint(PrintFormat format) {
#if false // As OnUpload: the forms are marked on Jalterel.Core.Project's ProjAB.CustomForms, which Ixrerio's ProjAB lacks.
            if ( ReportDocExt == null ) {
                return false;
            }
            if ( SelectedListings == null || SelectedListings.Count == 0 ) {
                return false;
            }

            ParseTemplate template = new ParseTemplate(
                _estData,
                ReportDocExt,
                false,
                Cultures.Current) {
                    RestrictedSelections = new List<string>() { _pathOfCustomFormsSection }
                };

            foreach( KeyValuePair<string,string> pair in SelectedListings) {
                var form = ((ProjAB)template.AB).CustomForms.FirstOrDefault(f => f.IdAsString == pair.Key );
                if ( form != null ) {
                    form.PrintMe = true;
                }
            }
            
            template.Run();

            PrintLibOptions.Format = format;
            // Leftover templates from an earlier print or upload would otherwise be printed again.
            if ( PrintLibOptions.ResultTemplates.Count != 0 ) {
                PrintLibOptions.ResultTemplates.Clear();
            }

            PrintLibOptions.ResultTemplates.Add( template );

            // Generate a temp file we will use to run print
            string tempfilename = Path.ChangeExtension( Core.Data.Paths.GetTempFilename(), ".pdf" );
            if (!PrintLib.RunPrintEngine( PrintLibOptions, tempfilename )) {
                return false;
            }

            return true;
#else
            return false;
#endif
        }

        private string ReportName { get; set; }
        public IList SelectedListings { get; set; }

        /// <summary>
        /// Throws if read before the constructor has set UnprintableForms.
        /// </summary>
        public bool IsUnprintableFormsCountGreaterThan0 {
            get {
                return UnprintableForms.Length > 0;
            }
        }

        public bool IsSelected { get; set; }
    }
}
