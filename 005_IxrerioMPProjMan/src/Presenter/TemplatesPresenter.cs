using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.Interface.ITables;


namespace Ixrerio.MP.ProjMan.Presenter
{
    /// <summary>
    /// Templates presenter.
    /// </summary>
    public class TemplatesPresenter : Presenter<TemplatesModel>, ICleanUpPresenter
    {
        private TemplateSLPresenter _templateSLPresenter;
        public event Action<TemplateSLPresenter> ShowTemplatePresenter;
        public Action<ScheduleEditPresenter, Action<bool>> ShowScheduleEditPresenter;

        /// <summary>
        /// Initializes a new instance of the TemplatesPresenter class.
        /// </summary>
        public TemplatesPresenter([NotNull] TemplatesModel model) : base(model)
        {
        }
        
        /// <summary>
        /// Called when the object is initialized.
        /// </summary>
        public override void Initialized()
        {
        }

        /// <summary>
        /// Loads and show the schedules.
        /// </summary>
        public void LoadAndShowTemplates()
        {
            // Set up flags for what options we want for behavior.
            SmartListModel.SLFlags flags = 0;
            // Configure the smart list to disable adding files and show the menu options.
            flags |= SmartListModel.SLFlags.SL_NO_ADD | SmartListModel.SLFlags.ShowMenuOptions;

            // The list model gets an empty string argument, flags that block file adds and show
            // menu options, and a true argument.
            TemplateSLModel smModel = new TemplateSLModel(_model.Xm8State, "", flags, true);
            _templateSLPresenter = new TemplateSLPresenter(smModel);

            // Launch a separate window that will be used to modify the schedules.
            _templateSLPresenter.AddEditTemplate += PresenterOnAddEditTemplate;
            // Initialized is called here by hand before the list is handed to the view.
            _templateSLPresenter.Initialized();
            // If nothing subscribes, the list presenter is still built and its edit handler stays
            // attached until CleanUp.
            ShowTemplatePresenter?.Invoke(_templateSLPresenter);
        }
        
        /// <summary>
        /// Schedule editing window created.
        /// </summary>
        /// <param name="xm8State">State of the ixrerio.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <param name="scheduleDocName">Name of the schedule document.</param>
        private void PresenterOnAddEditTemplate([NotNull] IXm8State xm8State, bool readOnly, [CanBeNull] ref string scheduleDocName, Action<bool> onComplete)
        {
            // The delegate is copied to a local before the null check, so a change to the field in
            // between cannot make the call hit null.
            Action<ScheduleEditPresenter, Action<bool>> showScheduleEditPresenter = ShowScheduleEditPresenter;
            if (showScheduleEditPresenter == null)
                return;

            // Editors opened from this list always run in Template mode; the name is passed
            // through by the ref parameter and never assigned here.
            ScheduleEditModel model = new ScheduleEditModel(xm8State, ScheduleMode.Template, readOnly, scheduleDocName);
            
            ScheduleEditPresenter scheduleEditPresenter = new ScheduleEditPresenter(model);

            // Invoke the event so the view can respond with the appropriate thread context.
            showScheduleEditPresenter(scheduleEditPresenter, onComplete);
        }

        /// <summary>
        /// Detaches only the edit handler; the list presenter reference is kept, and a second call
        /// is harmless.
        /// </summary>
        public void CleanUp()
        {
            if (_templateSLPresenter != null)
            {
                _templateSLPresenter.AddEditTemplate -= PresenterOnAddEditTemplate;
            }
        }
    }
}
