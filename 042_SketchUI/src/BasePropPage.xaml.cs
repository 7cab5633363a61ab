/*
 * Base user control for one property-sheet page: it keeps a link to its owning dialog and offers
 * virtual validate, exit and focus hooks that do nothing or accept by default.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Core.UI;



namespace Sketch.UI
{
   public partial class BasePropPage : UserControl
   {
      #region private variables
      private BasePropDlg _propDlg;
      #endregion private variables

      #region public properties
      [Browsable(false)]
      public virtual BasePropDlg PropDlg => _propDlg;
      #endregion public properties

      #region constructor
      public BasePropPage()
      {
         InitializeComponent();
      }
      #endregion constructor

      #region public methods
      public void Initialize(BasePropDlg propDlg)
      {
         _propDlg = propDlg;
      }
      #endregion public methods

      #region public virtual methods
      public virtual void FormExit(bool commit)
      {
      }
      /// <summary>
      /// The default accepts every input.
      /// </summary>
      public virtual bool FormValidate(bool complain)
      {
         return true;
      }
      public virtual void SetFocusToFirstField()
      {

      }
      #endregion public virtual methods
   }
}
