/*
 * Supplies the shared state and hooks for the formula editing models. BaseFormulaControlModel
 * keeps a name, length, width and quantity, and sends each change through OnChange to the
 * OnPropertyChange event. Image, line, status and info-button changes go straight to their own
 * callbacks instead. Its virtual validate, zero-check, save and answer methods do nothing until a
 * subclass overrides them. It also holds the shared size tables used by pickers.
 * BaseFormulaUIModel separately holds a formula string, its storage document and a result
 * callback.
 */
using System;
using System.Windows.Media.Imaging;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Presenter;

namespace Ixrerio.MP.ProjCalcFormula.Model {
  /// <summary>Base class for the formula control models.</summary>
  public class BaseFormulaControlModel : Core.Sys.IModel, IBaseFormula {

    /// <summary>
    /// These property names are passed to OnChange so that OnPropertyChange listeners can tell
    /// which field changed.
    /// </summary>
    internal const string LENGTH_PROPERTY = "Length";
    internal const string WIDTH_PROPERTY = "Width";
    internal const string QUANTITY_PROPERTY = "Quantity";

    /// <summary>Delegate for the property change event.</summary>
    /// <param name="propName">Name of the property that changed.</param>
    public delegate void OnPropertyChangeDelegate( string propName );

    /// <summary>
    /// This event is raised only through OnChange. With no handler attached, change notices are
    /// dropped.
    /// </summary>
    internal event OnPropertyChangeDelegate OnPropertyChange;

    public Action<string> PropertyChanged;

    /// <summary>
    /// ChangeImage and ChangeLines are called by the NewImage and Lines setters with the new value.
    /// If either is null, its setter only stores the value.
    /// </summary>
    internal Action<BitmapSource> ChangeImage;
    internal Action<object> ChangeLines;
    public event Action<string> ChangeStatus;
    public event Action<bool> ChangeInfoVisible;

    /// <summary>Complex delegate that takes a bool of whether it is a yes/no question and a string message to show. Used to pass ShowMessage up to the UI.</summary>
    /// <param name="YesNoOption">If this is false, it will show OK/Cancel buttons.</param>
    /// <param name="message">The message to display to the user.</param>
    public delegate void ShowMessageDelegate( bool YesNoOption, string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent );

    /// <summary>
    /// Subclasses check this for null before calling it. Without it, a failed check shows nothing
    /// and the success callback is not called either.
    /// </summary>
    public ShowMessageDelegate ShowMessage { get; set; }

    /// <summary>
    /// The base hooks do nothing. ValidateValues and CheckForZero never call their callback here,
    /// so a caller waiting on it continues only with subclasses that override them.
    /// </summary>
    public virtual void ValidateValues( Action<bool> HandleValidate ) { }
    public virtual void CheckForZero( Action<bool> HandleZero ) { }
    public virtual void SaveOffVars( ) { }

    /// <summary>
    /// These defaults apply when a subclass has no info panel or result: empty texts and an answer
    /// of 0.
    /// </summary>
    public virtual string GetInfoTitle( ) { return ""; }
    public virtual string GetInfoText( ) { return ""; }
    public virtual double Answer( ) { return 0; }

    // Static common variables that the subclasses can bind to.
    [NotNull]
    protected static readonly XPertItemsSource zeroInches = new XPertItemsSource( "0\"", 0 );
    /// <summary>
    /// Each size carries 127 units per inch: 2" is 254, 12" is 1524, and 19.2" is 19.2 × 127 =
    /// 2438.4. The subclasses convert stored values with the same 1524 factor.
    /// </summary>
    protected static readonly XPertItemsSource twoInches = new XPertItemsSource( "2\"", 254 );
    protected static readonly XPertItemsSource fourInches = new XPertItemsSource( "4\"", 508 );
    protected static readonly XPertItemsSource sixInches = new XPertItemsSource( "6\"", 762 );
    protected static readonly XPertItemsSource eightInches = new XPertItemsSource( "8\"", 1016 );
    protected static readonly XPertItemsSource tenInches = new XPertItemsSource( "10\"", 1270 );
    protected static readonly XPertItemsSource twelveInches = new XPertItemsSource( "12\"", 1524 );
    protected static readonly XPertItemsSource sixteenInches = new XPertItemsSource( "16\"", 2032 );
    protected static readonly XPertItemsSource nineteenInches = new XPertItemsSource( "19.2\"", 2438.4 );
    protected static readonly XPertItemsSource twentyFourInches = new XPertItemsSource( "24\"", 3048 );

    [NotNull]
    protected XPertItemsSource[] _rafterCenterList = new[] { twelveInches, sixteenInches, nineteenInches, twentyFourInches };
    [NotNull]
    protected XPertItemsSource[] _rafterWidthList = new[] { fourInches, sixInches, eightInches, tenInches, twelveInches };
    [NotNull]
    protected XPertItemsSource[] _thicknessList = new[] { sixInches, eightInches, tenInches, twelveInches };
    [NotNull]
    protected XPertItemsSource[] _studWidthList = new[] { twoInches, fourInches, sixInches, eightInches, tenInches };
    [NotNull]
    protected XPertItemsSource[] _studWidth4List = new[] { fourInches, sixInches, eightInches, tenInches };
    [NotNull]
    protected XPertItemsSource[] _headerThicknessList = new[] { twoInches, fourInches, sixInches };

    #region Data Members

    bool _infoButtonVisible;
    /// <summary>
    /// The setter stores the value and then notifies ChangeInfoVisible. It fires even when the
    /// value has not changed.
    /// </summary>
    public virtual bool InfoButtonVisible {
      get { return _infoButtonVisible; }
      set {
        _infoButtonVisible = value;
        if( ChangeInfoVisible != null ) ChangeInfoVisible( value );
      }
    }
    BitmapSource _newImage;
    /// <summary>
    /// The setter stores the image and then passes it to ChangeImage if one is attached. There is
    /// no equality check, so assigning the same image calls it again.
    /// </summary>
    public BitmapSource NewImage {
      get { return _newImage; }
      set {
        _newImage = value;
        if( ChangeImage != null ) ChangeImage( value );
      }
    }

    object _lines;
    public object Lines {
      get { return _lines; }
      set {
        _lines = value;
        if( ChangeLines != null ) ChangeLines( value );
      }
    }

    string _statusBar;
    /// <summary>
    /// StatusBar follows the same store-then-notify order, but through the public ChangeStatus
    /// event.
    /// </summary>
    public string StatusBar {
      get { return _statusBar; }
      set {
        _statusBar = value;
        if( ChangeStatus != null ) ChangeStatus( value );
      }
    }

    string _name;
    /// <summary>
    /// Name, Length, Width and Quantity report through OnChange rather than through a dedicated
    /// callback.
    /// </summary>
    public string Name {
      [NotNull]
      get { return _name; }
      [NotNull]
      set {
        _name = value;
        OnChange("Name");
      }
    }
    double _length;
    public double Length {
      [NotNull]
      get { return _length; }
      [NotNull]
      set {
        _length = value;
        OnChange(LENGTH_PROPERTY);
      }
    }
    double _width;
    public double Width {
      [NotNull]
      get { return _width; }
      [NotNull]
      set {
        _width = value;
        OnChange(WIDTH_PROPERTY);
      }
    }
    int _quantity;
    public int Quantity {
      [NotNull]
      get { return _quantity; }
      [NotNull]
      set {
        _quantity = value;
        OnChange(QUANTITY_PROPERTY);
      }
    }
    #endregion

    /// <summary>
    /// Subclasses call this from their message-closed callbacks to return focus to the form.
    /// </summary>
    public Action SetFocus;

    /// <summary>
    /// This is the single place that raises OnPropertyChange. Subclass setters also call it with
    /// their own names, such as "Thickness".
    /// </summary>
    protected void OnChange( string propName ) {
      if( OnPropertyChange != null ) OnPropertyChange( propName );
    }
  }

  /// <summary>Base Class for all UI style formula controls.</summary>
  public class BaseFormulaUIModel : Core.Sys.IModel {

    public Action<string> ShowWarningMessage;

    internal delegate void EventShowGroupingSmartList();
    /// <summary>OnChanged used by the subclasses to fire the virtual on change function in each subclass, passing down this classes base OnChange, which can do common things too.</summary>
    public delegate void OnChangedDelegate( string propertyName );

    public bool Found { get; set; }
    public double Answer { get; set; }
    public bool InsertMode { get; set; }
    internal string Formula { get; set; }
    internal Core.Sys.ABSymbolTree3Doc Storage { get; set; }
    internal Action<double, bool> OutFormulaData;
    public bool DataIsValid { get; set; }
    internal System.Windows.Input.ICommand CatSLClickedCommand { get; set; }
    internal System.Windows.Input.ICommand CatTextChangedCommand { get; set; }

    /// <summary>
    /// The constructor only stores its arguments. Found, Answer, InsertMode and DataIsValid keep
    /// their defaults (false, 0, false, false) until they are set.
    /// </summary>
    public BaseFormulaUIModel( string formula, Core.Sys.ABSymbolTree3Doc storage, Action<double, bool> outFormulaData ) {

      this.Formula = formula;
      this.Storage = storage;
      this.OutFormulaData = outFormulaData;
    }
  }
}
