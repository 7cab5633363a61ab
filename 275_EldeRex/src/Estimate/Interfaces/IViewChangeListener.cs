namespace EldeRex.Estimate.Interfaces
{
    public interface IViewChangeListener
    { 
        /// <summary>
        /// Raised for user taps; OnSubViewChanged is raised when the shown sub view changes.
        /// </summary>
        void OnNavigationItemSelected(string tag); //click events trigger this.
        void OnSubViewChanged(string tag);
	}
}
