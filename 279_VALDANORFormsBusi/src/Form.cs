using Claims.Services.FormBuilder.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VALDANOR.Forms.Busi.Calc;
using VALDANOR.Forms.Busi.Calc.Evaluation;
using VALDANOR.Forms.Busi.Calc.Graph;
using VALDANOR.Forms.Busi.Calc.Tokens;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.ExternalData;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi
{
    /// <summary>
    /// Root of the element tree. It owns the groups, the read-only, completed and dirty flags and
    /// the calculation graph, and it turns element change events into API form actions.
    /// </summary>
    public class Form : FormElement, System.ComponentModel.INotifyPropertyChanged
    {
        public static readonly int SUPPORTED_COMPATIBILITY_NUMBER = 4;
        
        private readonly ITokenAggregator tokenAggregator;
        private readonly IExpressionEvaluator expressionEvaluator;

        /// <summary>
        /// Indicates whether a form is complete or not
        /// </summary>
        bool _isCompleted;

        /// <summary>
        /// Indicates whether a form is read oly or not
        /// </summary>
        bool _isReadOnly;

        /// <summary>
        /// Indicates whether a form is being constructed
        /// </summary>
        bool _isConstructing;

        /// <summary>
        /// Indicates whether a form is calculating
        /// </summary>
        bool _isCalculating;

        /// <summary>
        /// Caches the last update of the calculation
        /// </summary>
        private UpdateAPIFormAction _lastUpdateOfCalculation;

        /// <summary>
        /// The name of the form
        /// </summary>
        string _name;

        /// <summary>
        /// Indicates whether or not a form is dirty or not
        /// </summary>
        bool _isDirty;

        /// <summary>
        /// The time zone string for DateFields
        /// </summary>
        string _timeZone;

        /// <summary>
        /// The calculating form expression graph
        /// </summary>
        FormExpressionGraph _formExpressionGraph;

        internal Form(FormTemplateVersionDTO formTemplate,
                      FormResponseDTO formResponse,
                      Guid formId,
                      IExternalFormDataProvider externalFormDataProvider,
                      string timeZone)
        {
            // While this flag is set, property changes, dirty marking and element notifications
            // are suppressed, so building groups from saved answers does not raise updates or
            // trigger calculations.
            _isConstructing = true;

            FormsLang.Startup();

            if (formTemplate == null)
            {
                // The whole text is passed as the parameter name, so it shows up as ParamName and
                // not as the message.
                throw new ArgumentNullException("FormTemplate may not be null");
            }

            LogicCultureCode = formTemplate.LogicCultureCode;

            // The token visitor needs the logic culture, so LogicCultureCode must be set before
            // this line.
            tokenAggregator = new TokenAggregator(new FieldTokenVisitor(LogicCultureCode));

            Groups = new List<FormGroup>();

            // A null response means a new form; from here on it has default completion, no name
            // and no saved group answers.
            formResponse = formResponse ?? new FormResponseDTO();

            FormId = formId;
            FormTemplate = formTemplate;
            ExternalFormDataProvider = externalFormDataProvider;
            _isCompleted = formResponse.IsCompleted;
            _name = formResponse.Name;
            _timeZone = timeZone;
            Description = new TranslatableText(formTemplate.Description);

            expressionEvaluator = new ExpressionEvaluator();

            // Groups are built only after the token aggregator exists, because each FormGroup
            // receives it.
            InitGroups(formResponse);

            XIdOfUser = 0;

            // BLL-62473
            // setup the calculation graph, this may be slowish but occurs only once per form
            var watch = Stopwatch.StartNew();
            var graphFac = new FormExpressionGraphDataFactory();
            var graphData = graphFac.Initialize(formTemplate.Groups);
            // The graph is built from the template groups and not from Groups, so it does not
            // depend on the saved answers.
            _formExpressionGraph = new FormExpressionGraph(graphData);
            watch.Stop();
            Trace.WriteLine(string.Format("Graph took {0}ms to construct", watch.ElapsedMilliseconds));

            _isConstructing = false;
        }

        public string LogicCultureCode { get; private set; }

        internal event FormActionNotification FormActionEvent;

        public event FormChangeNotification OnChange;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public FormTemplateVersionDTO FormTemplate { get; private set; }

        public List<FormGroup> Groups { get; private set; }

        public bool IsDirty
        {
            get { return _isDirty; }
        }

        /// <summary>
        /// The form root.  Returns this
        /// </summary>
        /// <returns>This</returns>
        public override Form Root
        {
            get { return this; }
        }

        /// <summary>
        /// The parent of Form is always null
        /// </summary>
        public override FormElement Parent
        {
            get { return null; }
        }

        /// <summary>
        /// Is the form in an error state?
        /// </summary>
        public bool IsInErrorState
        {
            get { return ValidationErrors.Count > 0; }
        }

        public Guid FormId { get; private set; }

        public IExternalFormDataProvider ExternalFormDataProvider { get; private set; }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            // Setting the same value again raises no change, so it marks nothing dirty and sends
            // no update.
            set
            {
                // Throw an exception because we cannot alter form values of a readonly form
                EnsureValuesCanBeAlteredByUserInput("Form", "IsCompleted");

                if (value != _isCompleted)
                {
                    _isCompleted = value;
                    RaisePropertyChanged("IsCompleted");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // Throw an exception because we cannot alter form values of a readonly form
                EnsureValuesCanBeAlteredByUserInput("Form", "Name");

                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public TranslatableText Description { get; private set; }

        /// <summary>
        /// Whether or not the form is read only
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            // Read-only is not checked against itself, so a read-only form can still be switched
            // back to editable.
            set 
            { 
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");

                    // Alert each group of the change
                    Groups.ForEach(g => g.AlertForReadOnlyChange());
                }
            }
        }

        /// <summary>
        /// The validation errors for this element
        /// </summary>
        public override List<ValidationError> ValidationErrors
        {
            get
            {
                // Computed on every read by aggregating all groups, so IsInErrorState does this
                // work too.
                return
                    Validation.AggregateValidationErrors(Groups.Select(grps => grps.ValidationErrors));
            }
        }

        /// <summary>
        /// Time zone the form is being filled in.
        /// </summary>
        public string TimeZone
        {
            get { return _timeZone; }
            set
            {
                if (_timeZone != value)
                {
                    _timeZone = value;

                    RaisePropertyChanged("TimeZone");

                    // Only DateTimeWithSlash date fields are told, because only that format shows
                    // a time that depends on the zone.
                    NotifyOfTimeZoneChangeForFields();
                }
            }
        }


        /// <summary>
        /// User Management Service Id
        /// </summary>
        public long XIdOfUser { get; set; }

        /// <summary>
        /// Finds a group by its id
        /// </summary>
        /// <param name="id">The group id</param>
        /// <returns>The form group, if exists, otherwise null</returns>
        public FormGroup FindGroupById(string id)
        {
            return Groups.FirstOrDefault(group => group.Id == id);
        }

        /// <summary>
        /// Serializes the form elements to a DTO for inclusion
        /// in API calls
        /// </summary>
        /// <returns>The serialized form</returns>
        public FormResponseDTO ToDTO()
        {
            var ret = new FormResponseDTO
            {
                IsCompleted = _isCompleted,
                Name = _name,
                Groups = Groups.Select(x => x.ToDTO()).ToDictionary(x => x.Id, x => x)
            };

            return ret;
        }

        /// <summary>
        /// Mark a form non "dirty"
        /// </summary>
        public void MarkPristine()
        {
            // Raising IsDirty only on an actual change keeps listeners from seeing false-to-false
            // notifications.
            if (_isDirty)
            {
                _isDirty = false;

                RaisePropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Ensures that values can be altered by a user
        /// </summary>
        /// <param name="component">A component to display with error</param>
        /// <param name="fieldId">A fieldId to display with error</param>
        internal void EnsureValuesCanBeAlteredByUserInput(string component = null, string fieldId = null)
        {
            if (IsReadOnly)
            {
                throw new Exception("Attempt to alter read-only form, on component type " + component + " with fieldId of " + fieldId);
            }
        }

        /// <summary>
        /// Ensures that a form can calculate
        /// </summary>
        /// <param name="component">The component to display in the error message</param>
        /// <param name="fieldId">The fieldId to display in the error message</param>
        internal void EnsureCanCalcuateForm(string component = null, string fieldId = null)
        {
            // A completed form is locked for calculation even when it is not read-only; callers
            // get an exception and not a silent skip.
            if (IsCompleted)
            {
                throw new Exception("Attempt to alter completed form, on component type " + component + " with fieldId of " + fieldId);
            }
        }

        public void SetBoundFields()
        {
            // BLL-62473
            // if this is slow then this whole functionality needs to change
            // to be push based and happen upon bound field register
            var watch = Stopwatch.StartNew();
            Groups.ForEach(g => g.SetBoundFields());
            watch.Stop();
            Trace.WriteLine(string.Format("Bindings Calculations took {0}ms", watch.ElapsedMilliseconds));
        }

        private void Calculate(string id)
        {
            this.EnsureCanCalcuateForm("Form", "Calculate");

            // The flag is true for the whole traversal. Field changes raised meanwhile do not
            // start nested calculations, and update actions are held in _lastUpdateOfCalculation
            // and not sent.
            _isCalculating = true;

            // BLL-62473
            var watch = Stopwatch.StartNew();
            _formExpressionGraph.Traverse(this, id);
            watch.Stop();
            Trace.WriteLine(string.Format("FormsLang Graph Calculations took {0}ms", watch.ElapsedMilliseconds));

            // Cleared before the completion event, so handlers of that event can calculate or send
            // updates again.
            _isCalculating = false;

            NotifyFormElementChanged(new FormCalculationCompleted(this));
        }

        internal void CalculateSingleField(string id)
        {
            this.EnsureCanCalcuateForm("Form", "Calculate");

            _isCalculating = true;

            // The named node is evaluated and its dependents traversed after it; any update it
            // causes is only cached.
            _formExpressionGraph.CalculateSingleNode(this, id);

            _isCalculating = false;

            NotifyFormElementChanged(new FormCalculationCompleted(this));
        }

        /// <summary>
        /// Performs a forced calculation over all fields
        /// </summary>
        public void CalculateAll()
        {
            this.EnsureCanCalcuateForm("Form", "Calculate");

            _lastUpdateOfCalculation = null;
            _isCalculating = true;

            // Bound fields are set before the graph runs so calculations see bound values.
            SetBoundFields();

            // BLL-62473
            var watch = Stopwatch.StartNew();
            _formExpressionGraph.CalculateAll(this);
            watch.Stop();
            Trace.WriteLine(string.Format("FormsLang Graph Calculations took {0}ms", watch.ElapsedMilliseconds));

            // Updates held back during calculation are sent once here. The cached action is
            // cleared on entry, so a later CalculateAll does not send an earlier form state again.
            if (_lastUpdateOfCalculation != null)
            {
                FormActionEvent?.Invoke(_lastUpdateOfCalculation);
            }

            _isCalculating = false;

            NotifyFormElementChanged(new FormCalculationCompleted(this));
        }

        /// <summary>
        /// Every attachment field is searched with no early exit, so each field holding the id gets
        /// the result, though only the first match within a field.
        /// </summary>
        public void HandleAttachmentUploadResponse(string attachmentId, bool success)
        {
            Groups.ForEach(group =>
                group.Instances.ForEach(instance =>
                    instance.Fields.ForEach(field =>
                        {
                            var attachmentField = field as AttachmentField;
                            if (attachmentField != null && attachmentField.HasValue)
                            {
                                // Fields without a value are skipped, because Value is read only
                                // when HasValue is true.
                                var attachment = attachmentField.Value.FirstOrDefault(a => a.AttachmentId == attachmentId);
                                if (attachment != null)
                                {
                                    attachment.AttachmentUploaded(success);
                                }
                            }
                        })));
        }

        public void HandleAttachmentDownloadResponse(string attachmentId, AttachmentDownloadResponse response)
        {
            Groups.ForEach(group =>
                group.Instances.ForEach(instance =>
                    instance.Fields.ForEach(field =>
                        {
                            var attachmentField = field as AttachmentField;
                            if (attachmentField != null && attachmentField.HasValue)
                            {
                                var attachment = attachmentField.Value.FirstOrDefault(a => a.AttachmentId == attachmentId);
                                if (attachment != null)
                                {
                                    attachment.SetAttachment(response);
                                }
                            }
                        })));

        }

        public void HandleAttachmentThumbnailResponses(List<AttachmentThumbnailResponse> responses)
        {
            SetThumbnails(responses);
        }

        public void RecordAttachmentAlternativeStorageIds(string attachmentId, string alternateStorageFileId, string alternateStorageThumbnailId)
        {
            // An unknown attachment id is ignored.
            FindAttachmentById(attachmentId)?.SetAlternateStorageIds(alternateStorageFileId, alternateStorageThumbnailId);
        }

        /// <summary>
        /// Sets thumbnails from a local source, typically a file on 
        /// disk
        /// </summary>
        /// <param name="attachmentId">The attachmentId of the thumbnail being updated</param>
        /// <param name="bytes">The thumbnail image</param>
        public void SetSingleThumbnail(string attachmentId, byte[] bytes)
        {
            FindAttachmentById(attachmentId)?.SetThumbnail(bytes);
        }

        /// <summary>
        /// Aggregates tokens
        /// </summary>
        public Dictionary<string, FormsLangTokens> AggregateTokens()
        {
            var tokenSet = new Dictionary<string, FormsLangTokens>();

            var baseTokens = tokenAggregator.AggregateFormTokens(Groups);
            // Base tokens must be stored under BaseTokensKey before the groups add their own
            // entries to the same set.
            tokenSet[FormsLangInput.BaseTokensKey] = baseTokens;

            Groups.ForEach(g => g.AddTokens(tokenSet));

            return tokenSet;
        }

        /// <summary>
        /// Compose the response with the template
        /// </summary>
        /// <param name="formTemplate">the form template</param>
        /// <param name="formResponse">the form response</param>
        /// <param name="isReadOnly">is the form readonly</param>
        /// <returns>a list of the form groups</returns>
        private List<FormGroup> ComposeTemplateAndResponses(FormTemplateVersionDTO formTemplate, FormResponseDTO formResponse, bool isReadOnly)
        {
            // If no form then return empty groups
            formResponse = formResponse ?? new FormResponseDTO();

            return
                formTemplate.GroupOrder?.Select(groupId => new FormGroup(formTemplate.Groups[groupId], formResponse.Groups?[groupId], tokenAggregator, isReadOnly) )
                    .ToList() ?? new List<FormGroup>();
        }

        /// <summary>
        /// Mark a form dirty
        /// </summary>
        private void MarkDirty()
        {
            // This is added temporarily for MVP 0, until we decide if we really want to keep this flag around :(
            if (_isConstructing)
            {
                // Flags set while groups are built would otherwise leave a freshly loaded form
                // dirty.
                return;
            }

            if (!_isDirty)
            {
                _isDirty = true;

                RaisePropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Initialize our atomic groups
        /// </summary>
        /// <param name="data">The data sent by the server</param>
        private void InitGroups(FormResponseDTO data)
        {
            // Perform the composition for this form
            ComposeTemplateAndResponses(FormTemplate, data, false)
                .ForEach(group =>
                {
                    Groups.Add(group);
                    // Set parent on group after template consumed
                    group.ParentForm = this;
                });

            // A form always starts clean after composition, whatever the saved state was.
            MarkPristine();
        }

        /// <summary>
        /// Notify observers that the form has changed
        /// </summary>
        /// <param name="event">The change event</param>
        protected override void NotifyFormElementChanged(FormChangeEvent @event)
        {
            // Events from groups and fields during construction are dropped, not queued, so
            // nothing is calculated or sent for loaded values.
            if (_isConstructing)
            {
                // Don't process yet
                // BLL-53984
                return;
            }

            // Notify local event
            OnChange?.Invoke(this, @event);

            // All validation changes are inherently property changes
            if (@event.ShouldTriggerValidation)
            {
                RaisePropertyChanged("ValidationErrors");
            }

            var addAttachmentAction = @event as FormAddAttachmentAction;
            if (addAttachmentAction != null)
            {
                FormActionEvent?.Invoke(addAttachmentAction.AttachmentAction);
            }

            var getAttachmentDownloadAction = @event as FormGetAttachmentDownloadAction;
            if (getAttachmentDownloadAction != null)
            {
                FormActionEvent?.Invoke(getAttachmentDownloadAction.AttachmentAction);
            }

            // Trigger a calculation if something changed
            var fieldChangedEvent = @event as FormFieldChanged;
            if (fieldChangedEvent != null)
            {
                // Changes from non-field senders, or any change during a calculation, start no
                // calculation, which stops calculated fields from re-triggering the graph.
                var formField = fieldChangedEvent.Sender as FormField;
                if (formField != null && !_isCalculating)
                {
                    Calculate(formField.Id);
                }
            }

            // NOTE BLL-55191:
            // IsDirty and UpdateAPIFormAction triggers should be reviewed
            // and modified, because we don't want to raise change events out
            // of FormActions in OnChange
            if (@event.ShouldTriggerUpdateAPIFormAction)
            {
                // MarkDirty runs before the update is sent, so IsDirty listeners fire first.
                MarkDirty();
            }

            if (@event.ShouldTriggerUpdateAPIFormAction)
            {
                InvokeUpdateFormAction();
            }
        }

        /// <summary>
        /// Raises property change event
        /// </summary>
        /// <param name="memberName">The name of the member that changed</param>
        private void RaisePropertyChanged(string memberName)
        {
            // If we're constructing don't process
            if (_isConstructing)
            {
                return;
            }

            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(memberName));

            // Excluding IsDirty stops MarkDirty from recursing into itself through this method.
            if (memberName != "IsDirty")
            {
                MarkDirty();
            }

            // Only Name and IsCompleted of the form itself are sent as updates; other property
            // changes only mark the form dirty.
            if (memberName == "Name" || memberName == "IsCompleted")
            {
                InvokeUpdateFormAction();
            }
        }

        private void InvokeUpdateFormAction()
        {
            // BLL-57241
            // Calling update on every change is avoided while calculating,
            // because calcs do multiple changes and thus cause multiple updates to happen
            if (_isCalculating)
            {
                // Only the latest snapshot is kept, because ToDTO captures the whole form and an
                // earlier one would be outdated.
                _lastUpdateOfCalculation = new UpdateAPIFormAction(FormId, ToDTO());
            }
            else
            {
                FormActionEvent?.Invoke(new UpdateAPIFormAction(FormId, ToDTO()));
            }
        }

        #region Tokens & Calculations

        /// <summary>
        /// Adds the tokens to the formsLangInput tree
        /// </summary>
        /// <param name="formsLangInput">The formsLangInput to save the token information into</param>
        private void AggregateTokens(FormsLangInput formsLangInput)
        {
            var baseTokens = tokenAggregator.AggregateFormTokens(Groups);
            formsLangInput.Tokens[FormsLangInput.BaseTokensKey] = baseTokens;
            Groups.ForEach(g => g.AddTokens(formsLangInput));
        }

        /// <summary>
        /// Adds all the calcuations to the formsLangInput tree
        /// </summary>
        /// <param name="formsLangInput">The formsLangInput to save the calculations into</param>
        private void AggregateCalculations(FormsLangInput formsLangInput)
        {
            Groups.ForEach(g => g.AddCalculations(formsLangInput));
        }

        /// <summary>
        /// Performs calculations with given formsLangInput tree and updates fields
        /// </summary>
        /// <param name="formsLangInput">The object tree which can be passed to FormsLang to perform evaluations</param>
        private void PerformCalculations(FormsLangInput formsLangInput)
        {
            // Get results
            var result = expressionEvaluator.GroupEvaluate(formsLangInput);

            // Update fields
            Groups.ForEach(g => g.UpdateFieldsWithResults(result));
        }

        #endregion

        /// <summary>
        /// Propagate a straight notification to our fields for the time zone change
        /// </summary>
        private void NotifyOfTimeZoneChangeForFields()
        {
            Groups.ForEach(g => g.Instances.ForEach(i => 
                i.Fields.ForEach(f => 
                {
                    var dateField = f as DateField;
                    if (dateField != null)
                    {
                        if (dateField.Format == Claims.Services.FormBuilder.Data.Enums.FormatType.DateTimeWithSlash)
                        {
                            f.RaisePropertyChanged("TimeZone");
                        }
                    }
                })));
        }

        private void SetThumbnails(List<AttachmentThumbnailResponse> thumbnailResponses)
        {
            // This is a performance optimization.  Typically this loop is transitive, however,
            // that results in an attachment thumbnail being added to the form for every attachment
            // retrieved.  Since we already have the assocation in the thumbnailResponses, we save 
            // ourselves some iterations by data structing this bit
            var dictionaryThumbnailResponses = thumbnailResponses.ToDictionary(x => x.AttachmentId, x => x.ThumbnailUrl);

            Groups.ForEach(group =>
                group.Instances.ForEach(instance =>
                    instance.Fields.ForEach(field =>
                    {
                        var attachmentField = field as AttachmentField;
                        if (attachmentField != null)
                        {
                            attachmentField.AssignAttachmentThumbnails(dictionaryThumbnailResponses);
                        }
                    })));
        }

        /// <summary>
        /// Iterate all groups and return an attachment with a matching attachmentId
        /// </summary>
        /// <returns>null, if no attachment with attachmentId was found.</returns>
        private Attachment FindAttachmentById(string attachmentId)
        {
            Attachment attachment = null;
            Groups.ForEach(group =>
                group.Instances.ForEach(instance =>
                {
                    // Both checks stop work once an attachment is found, because ForEach cannot
                    // break; the first match in group, instance and field order wins.
                    if (attachment != null)
                        { return; }
                    instance.Fields.ForEach(field =>
                    {
                        if (attachment != null)
                            { return; }

                        var attachmentField = field as AttachmentField;
                        if (attachmentField != null && attachmentField.HasValue)
                        {
                            attachment = attachmentField.Value.FirstOrDefault(a => a.AttachmentId == attachmentId);
                        }
                    });
                }));

            return attachment;
        }

    }
}
