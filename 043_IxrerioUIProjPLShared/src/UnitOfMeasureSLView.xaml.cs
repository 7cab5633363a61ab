using System;
using System.Windows;
using Core.UI;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.UI.ProjPLShared
{
	/// <summary>
	/// UnitOfMeasureSLView
	/// </summary>
	public partial class UnitOfMeasureSLView : UnitOfMeasureSLViewWrapper
	{
        public UnitOfMeasureSLView()
		{
			// Load XAML Resources
			InitializeComponent();
            SizeToContent = SizeToContent.Manual;

            // Replace all language ids with text
            LanguageReplacer.Replace(this);

		}

        protected override void OnInitialize(UnitOfMeasureSLPresenter presenter)
        {
            // With a null presenter the list and the handlers are skipped, but the base
            // initialization still runs.
            if (presenter != null)
            {
                _smartListView.Initialize(presenter.SlPresenter);

                presenter.EventCloseWindow += Close;
                presenter.EventShowAddEdit += ShowAddEdit;

            }

           base.OnInitialize(presenter);
        }


        /// <summary>
        /// Method for handling the show add edit dialog
        /// </summary>
        /// <param name="model">The UnitOfMeasureFormModel passed from the UnitOfMeasureSLPresenter</param>
        private void ShowAddEdit(UnitOfMeasureFormModel model)
        {
            UnitOfMeasureFormView addEditsView = new UnitOfMeasureFormView();
            UnitOfMeasureFormPresenter presenter = new UnitOfMeasureFormPresenter(model);

            addEditsView.Initialize(presenter);
            // Makes this list window the owner of the form before it is shown modally.
            addEditsView.SetOwnerControl(this);

            // The list presenter is told when the add/edit form closes, whatever button closed it.
            addEditsView.Closed += _presenter.AddEditClosing;

            // Blocks until the form closes, so the Closed handler above has already run when this
            // returns.
            addEditsView.ShowDialog();
        }
    }
}
