using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.CovLoss
{
    /// <summary>
    /// Interaction logic for SublimitForm.xaml
    /// </summary>
    public partial class SublimitForm :
        SublimitFormWrapper
    {
        #region Constructors

        public SublimitForm()
        {
            InitializeComponent();

            // Caps the sublimit name at 100 characters in the UI.
            _sublimitName.MaxLength = 100;

            LanguageReplacer.Replace(this);
        }

        #endregion

        #region Methods

        protected override void OnInitialize(SublimitFormPresenter presenter)
        {
            // The base call comes first because it sets _presenter, which every following line
            // uses.
            base.OnInitialize(presenter);
            DataContext = _presenter;
            _sublimitName.Focus();

            _presenter.GetFieldName += new SublimitFormModel.GetFieldNameHandler(GetUIFieldName);
            _presenter.ShowWarning += ShowWarning;

            // Called last so the GetFieldName and ShowWarning handlers are attached before the
            // presenter starts raising events.
            _presenter.HookUpEvents();
        }

        private void ShowWarning(string warning)
        {
            MessageBoxNew.Warning(this, warning);
        }

        /// <summary>
        /// Searches the UI for the associated field enum and returns the UI field name
        /// </summary>
        /// <param name="fieldEnum">Field enum to retreive the UI field name for</param>
        /// <returns>the UI field name for the associated field enum</returns>
        private string GetUIFieldName(SublimitFormModel.SublimitFormFieldEnum fieldEnum)
        {
            switch (fieldEnum)
            {
                case SublimitFormModel.SublimitFormFieldEnum.SublimitName:
                    // Uses the label text as shown, after LanguageReplacer has run, so messages
                    // name the field as the user sees it.
                    return _lblSublimit.Content.ToString();
            }
            // If we get here the field enum was unfound, return empty string.
            return string.Empty;
        }

        #endregion
    }

    public class SublimitFormWrapper :
        WindowBase<SublimitFormPresenter, SublimitFormModel>
    {
    }
}
