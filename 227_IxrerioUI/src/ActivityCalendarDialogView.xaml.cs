using Core.UI;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;

namespace Ixrerio.UI
{
    /// <summary>
    /// A base class defifnition of the <see cref="ActivityCalendarDialogView"/>, for hiding the generic details in the XAML class.
    /// </summary>
	public class ActivityCalendarDialogViewWrapper : WindowBase<ActivityCalendarDialogPresenter, ActivityCalendarDialogModel>
	{
		// Empty Ctor
	}
	
	/// <summary>
    /// Code behind class for the XAML <see cref="ActivityCalendarDialogView"/>.
    /// </summary>
    public partial class ActivityCalendarDialogView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActivityCalendarDialogView()
        {
            this.InitializeComponent();
            // SizeToContent is set after InitializeComponent so it overrides any value from XAML
            // or the base window, leaving the dialog at the size it is given.
            SizeToContent = System.Windows.SizeToContent.Manual;
        }

        protected override void OnInitialize(ActivityCalendarDialogPresenter presenter)
        {
            base.OnInitialize(presenter);
            // The presenter passed here supplies the calendar's view model, so the embedded
            // calendar is wired only once the window has a presenter.
            _calendar.Initialize(presenter.CalendarViewModel);
        }
    }
}
