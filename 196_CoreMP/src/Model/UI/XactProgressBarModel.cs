/*
 * Holds the state of a progress area that shows text above a bar. Every property setter raises
 * PropertyChanged with the property's name after storing the value, so a bound view can refresh
 * each piece on its own. Initialize shows the area with its text but keeps the bar hidden. The
 * first SetM or SetN then makes the bar visible. Close clears the text and value and hides both
 * the bar and the area.
 */
using System.Xml.Serialization;
using Core.Busi;
using Core.Sys;

namespace Core.MP.Model.UI
{
    /// <summary>
    /// Model used in XactProgressBar (Control/components/XactProgressBar.xaml)
    /// </summary>
    public class XactProgressBarModel : IModel, IProgressProvider
    {
        #region members

        public XactProgressBarModel()
        {
        }

        private string _progressBarText;
        private int _progressBarValue;
        private int _progressBarMaxValue;
        private bool _progressBarVisible;
        /// <summary>
        /// _visible controls the whole progress area, while _progressBarVisible controls only the
        /// bar inside it, so text can be shown without a bar.
        /// </summary>
        private bool _visible;

        /// <summary>
        /// Event run once the property is changed
        /// </summary>
        /// <param name="propertyName">changed property</param>
        public delegate void OnChangedDelegate(string propertyName);

        /// <summary>
        /// Raised with the exact property name string, which the view must match when deciding what
        /// to refresh.
        /// </summary>
        internal event OnChangedDelegate PropertyChanged;

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                OnChange("Visible");
            }
        }

        public bool ProgressBarVisible
        {
            get { return _progressBarVisible; }
            set
            {
                _progressBarVisible = value;
                OnChange("ProgressBarVisible");
            }
        }


        public string ProgressBarText
        {
            get { return _progressBarText; }
            set
            {
                _progressBarText = value;
                OnChange("ProgressBarText");
            }
        }

        public int ProgressBarMaxValue
        {
            get { return _progressBarMaxValue; }
            set
            {
                _progressBarMaxValue = value;
                OnChange("ProgressBarMaxValue");
            }
        }

        public int ProgressBarValue
        {
            get { return _progressBarValue; }
            set
            {
                _progressBarValue = value;
                OnChange("ProgressBarValue");
            }
        }

        #endregion

        #region methodas

        public bool EnableParent(bool enable)
        {
            return true;
        }

        public void Show()
        {

        }


        public void Close()
        {
            ProgressBarText = string.Empty;
            ProgressBarValue = 0;
            ProgressBarVisible = false;
            Visible = false;
        }

        public void Initialize(string init)
        {
            ProgressBarText = init;
            ProgressBarVisible = false;
            Visible = true;
        }

        public void DisableCancel()
        {
        }


        /// <summary>
        /// Stores n as the bar value exactly as given, with no scaling against the maximum. The
        /// visibility check avoids raising a change notification when the bar is already shown.
        /// </summary>
        public void SetN(int n)
        {
            ProgressBarValue = n;

            if (!ProgressBarVisible)
                ProgressBarVisible = true;
        }

        /// <summary>
        /// Resets the value to zero before setting the new maximum, so a new phase always starts
        /// from an empty bar rather than keeping the previous position.
        /// </summary>
        public void SetM(int m)
        {
            ProgressBarValue = 0;
            ProgressBarMaxValue = m;

            if (!ProgressBarVisible)
                ProgressBarVisible = true;
        }

        public void SetAction(string action)
        {
            ProgressBarText = action;
        }
        #endregion
        private void OnChange(string propName)
        {
            // Copies the event into a local before testing it, so a handler removed between the
            // null check and the call cannot cause a call on null.
            OnChangedDelegate propertyChanged = PropertyChanged;
            if (propertyChanged != null) propertyChanged(propName);
        }
    }
}
