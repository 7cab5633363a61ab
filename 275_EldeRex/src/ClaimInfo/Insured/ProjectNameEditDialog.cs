/*
 * Dialog for editing a project name, with input filters and a mask chosen by profile code. Create
 * stores the name and code in the arguments, and Initialize fills the field from them. If the view
 * is rebuilt within the same instance, it uses the values captured in OnPause instead, so text
 * typed but not saved is kept. Save validates the name and shows an error in the field when it
 * fails; a valid name goes to the listener's OnSave.
 */
using Android.OS;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Res;
using Ixrerio.Busi;

namespace EldeRex.ClaimInfo.Insured
{
    public class ProjectNameEditDialog : XactDialogFragment
    {
        internal const string TagId = "ProjectNameEditDialog";
        
        const string KeyProjectName = "ProjectName";
        const string KeyProfileCode = "ProfileCode";

        /// <summary>
        /// Kept only in memory, not written to the saved instance state, so it lasts only as long
        /// as this instance.
        /// </summary>
        Bundle _savedData;
        XactMaskedEditText _projectName;
        string _profileCode;
        IProjectNameEditDialogListener _listener;

        public ProjectNameEditDialog() : base(Resource.Layout.project_name_edit, RS.LBL_SORT_BY_PROJECT_NAME, RS.SAVE, RS.CANCEL)
        {
        }

        public static ProjectNameEditDialog Create(string projectName, string profileCode)
        {
            var instance = new ProjectNameEditDialog() { UniqueStringId = TagId };
            var bundle = new Bundle();
            bundle.PutString(KeyProjectName, projectName);
            bundle.PutString(KeyProfileCode, profileCode);
            instance.Arguments = bundle;
            return instance;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            _projectName = view.FindViewById<XactMaskedEditText>(Resource.Id.projectName);
            
            // Turned off so that a failed validation in OnPositiveButton does not close the dialog
            // through the base class.
            DismissOnPositiveButton = false;
            
            if (_savedData != null)
                UpdateData(_savedData);
            else
                UpdateData(Arguments);
        }

        public override void OnPause()
        {
            base.OnPause();
            
            var bundle = new Bundle();
            bundle.PutString(KeyProjectName, _projectName.Text);
            bundle.PutString(KeyProfileCode, _profileCode);
            _savedData = bundle;
        }

        void UpdateData(Bundle bundle)
        {
            _profileCode = bundle.GetString(KeyProfileCode);
            // The filters depend on the profile code, so the code must be read before the field is
            // set up.
            var filters = AndroidShared.InputFilters.InputFilterUtils.GetProjectNameInputFilters(_profileCode);
            _projectName.InputFilters = filters;
            _projectName.Mask = ProjectUtils.GetProjCodeMask(false, true);
            // The text is assigned last, after the filters and mask are in place.
            _projectName.Text = bundle.GetString(KeyProjectName);
        }

        public void SetListener(IProjectNameEditDialogListener listener)
        {
            _listener = listener;
        }
        
        public override void OnPositiveButton()
        {
            ProjectNameStatusEnum errorCode;
            string errorMessage,
                errorResponse;
            // Of the outputs, only errorResponse is used; the return keeps the listener from
            // hearing of an invalid name.
            if (!ProjectNameValidation.ValidateProjectName(false, _projectName.Text, _profileCode, GlobalXm8StateWrapper.Xm8State, 
                    out errorCode, out errorMessage, out errorResponse))
            {
                _projectName.ShowError(errorResponse);
                return;
            }
            
            // With no listener set, a valid save does nothing.
            if (_listener != null)
                _listener.OnSave(_projectName.Text, _profileCode);
        }

        public override void OnNegativeButton()
        {
            if (_listener != null)
                _listener.OnCancel();   
        }
    }
}
