#region Using directives
using System.Windows;
using Core.UI;
#endregion

namespace Sketch.UI 
{
	public partial class ResolutionDlg : UIWindowBase 
	{
        //SKETCH-2322 When a change is made in width, to keep the same relative ratio the height must change (our 3d world is always square pixels)
        private bool _skipChanged = false;
        private double _widthToHeightRatio = 0;

        // Initialization
        public ResolutionDlg()
        {
            InitializeComponent();
        }

        public void InitializeSizes(int startWidth, int startHeight)
		{
            // Ratio is fixed from the starting size, e.g. 1920 by 1080 gives 1.777..., and all
            // later edits keep it.
            _widthToHeightRatio = (double)startWidth / startHeight;
            // A zero start height gives infinity and a zero start width gives 0; both of these,
            // and any ratio above 100, fall back to 1.
            if (_widthToHeightRatio <= 0 || _widthToHeightRatio > 100)
                _widthToHeightRatio = 1;

            // Suppresses the ValueChanged handlers so setting the starting width does not
            // overwrite the starting height.
            _skipChanged = true;

		    _resWidthSpn.Value = startWidth;
            _resHeightSpn.Value = startHeight;

            _skipChanged = false;
		}

        public int ResolutionWidth
        {
            get { return (int)(_resWidthSpn.Value ?? 0);}
        }

        public int ResolutionHeight
        {
            get { return (int)(_resHeightSpn.Value ?? 0);}
        }

        // Event handlers
        private void _okBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void _cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void _resWidthSpn_ValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (!_skipChanged)
            {
                // The flag stops the height update from firing the height handler, which would
                // recompute the width from a truncated value.
                _skipChanged = true; //zoom level up/down will set the width value as well, so we need to ignore that and keep aspect ratio at what it is
                //we could compare _resolutionWidth to _resHeightSpn * _widthToHeightRatio, but there's potential for rounding errors to occur, so we make sure we skip when we're the one setting our width value
                _resHeightSpn.Value = (int)(ResolutionWidth / _widthToHeightRatio);
                _skipChanged = false;
            }
        }

        private void _resHeightSpn_ValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (!_skipChanged)
            {
                _skipChanged = true;
                _resWidthSpn.Value = (int)(ResolutionHeight * _widthToHeightRatio);
                _skipChanged = false;
            }
        }
	}
}
