/*
 * Presents the job tax type page. Visibility, the list of tax type names and the selected index
 * all pass straight through to JobTaxTypeModel, and the model's OnPropertyChange event is routed
 * to the inherited OnChange so bound views see its changes.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class JobTaxTypePresenter : Presenter<JobTaxTypeModel>
    {
        public JobTaxTypePresenter(JobTaxTypeModel model)
            : base(model)
        {
            _model.OnPropertyChange += OnChange;
        }

        public override void Initialized()
        {
        }

		#region bound props
		public bool IsVisible
		{
			get { return _model.IsVisible; }
			set { _model.IsVisible = value; }
		}

		public List<string> JobTaxTypeList
		{
			get { return _model.JobTaxTypeList; }
		}

		public int SelectedJobTaxTypeIndex
		{
			get { return _model.SelectedJobTaxTypeIndex; }
			set { _model.SelectedJobTaxTypeIndex = value; }
		}
		#endregion
    }
}
