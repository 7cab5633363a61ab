/*
 * Holds the enabled and checked state of one check box and raises PropertyChanged so bound
 * controls can refresh. Every assignment to either property raises the event, even when the value
 * does not change. The public two-argument OnPropertyChanged lets a caller raise the event with a
 * different sender.
 */
using Core.Sys.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using System.ComponentModel;
using Core.Rpt.Print;
using Jalterel.Core.Report;
using Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Print.Model {
public class SketchOptionsCheckBoxOptions : INotifyPropertyChanged {
    private const string PROPERTY_NAME_IS_ENABLED = "IsEnabled";
    private const string PROPERTY_NAME_IS_CHECKED = "IsChecked";
    private bool _isEnabled;
    private bool _isChecked;

    public bool IsEnabled {
        get { return _isEnabled; }
        set {
            _isEnabled = value;
            OnPropertyChanged(PROPERTY_NAME_IS_ENABLED);
            }
        }

    public bool IsChecked {
        get { return _isChecked; }
        set {
            _isChecked = value;
            OnPropertyChanged(PROPERTY_NAME_IS_CHECKED);
            }
        }

    #region INotifyPropertyChanged implementation

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Does nothing when no handler is attached, and passes the given sender through unchanged.
    /// </summary>
    public void OnPropertyChanged(object sender, string propertyName) {
        if (PropertyChanged != null) {
            PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    private void OnPropertyChanged(string propertyName) {
        OnPropertyChanged(this, propertyName);
        }
    #endregion
    }
}
