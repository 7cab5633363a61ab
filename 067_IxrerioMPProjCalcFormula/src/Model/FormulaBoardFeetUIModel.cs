/*
 * Edits a board-feet formula kept in a symbol storage document. The constructor wraps the storage
 * in a FormulaBF and copies its values in, multiplying lengths by 1524. ValidateValues and
 * CheckForZero each either show a message or call back with true. SaveOffVars writes the values
 * back divided by 1524, then recalculates.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model {
  public class FormulaBoardFeetUIModel : BaseFormulaControlModel {
    protected Core.Sys.ABSymbolTree3Doc Storage { [NotNull] get; [NotNull] set; }
    protected FormulaBF FormulaBF { [NotNull] get; [NotNull] set; }

    #region Data Members

    private double _thickness;
    public double Thickness {
      [NotNull]
      get { return _thickness; }
      [NotNull]
      set {
        _thickness = value;
        OnChange( "Thickness" );
      }
    }

    #endregion

    public FormulaBoardFeetUIModel(
      [CanBeNull] Core.Sys.ABSymbolTree3Doc storage,
      [CanBeNull] Action <double, bool> outFormulaData
    ) {
      this.Storage = storage;
      FormulaBF = new FormulaBF( storage );
      InitStorage();
    }

    /// <summary>Initializes the properties of XPert Builder to the storage Text Symbols.</summary>
    private void InitStorage() {

      this.Name = FormulaBF.Alias;
      this.Length = FormulaBF.Length * 1524;
      this.Width = FormulaBF.Width * 1524;
      this.Thickness = FormulaBF.Thick * 1524;
      // The checked cast makes a count outside the int range throw OverflowException instead of
      // wrapping. A fractional count is truncated toward zero, so 2.7 becomes 2.
      this.Quantity = checked( (int)FormulaBF.Count );

    }

    public override double Answer( ) {
      return FormulaBF.Answer;
    }

    public override void ValidateValues( [CanBeNull] Action<bool> HandleValidate ) {

      // A width smaller than the thickness is rejected, for example a width of 508 with a
      // thickness of 762. Equal values pass.
      if( SysMath.CompareDoubles( this.Width, this.Thickness ) < 0 ) {

        string message = "\n" + RS.PROJCALCFORMULA_UI_BF_ERROR;
        if( ShowMessage != null ) ShowMessage( false, message, (result, model) => { SetFocus(); } );

      } else if( HandleValidate != null ) {

        HandleValidate( true );
          
      }
    }

    public override void CheckForZero( [CanBeNull] Action<bool> HandleZero ) {

      string message = "";

      if( string.IsNullOrEmpty( this.Name ) ) {

        message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
        // An empty name is replaced by the default name, but the message is still shown and
        // HandleZero is not called on this pass.
        this.Name = FormulaBF.DfltName;
          
      } 
      
      if( SysMath.CompareDoubles( (double)this.Quantity, 0.0 ) == 0 ) {

        message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;

      }

      // Both problems are gathered into one message before anything is shown, and HandleZero runs
      // only when there is none.
      if( message.Length > 0 ) {

        if( ShowMessage != null ) ShowMessage( false, message, (result, model) => { SetFocus(); } );

      } else if( HandleZero != null ) {

        HandleZero( true );

      }
    }

    public override void SaveOffVars() {

      FormulaBF.Alias = this.Name;
      FormulaBF.Length = this.Length / 1524;
      FormulaBF.Width = this.Width / 1524;
      FormulaBF.Thick = this.Thickness / 1524;
      FormulaBF.Count = (double)this.Quantity;

      // Calculate runs after all the writes above so that it works from the new inputs. SetAllVars
      // follows it.
      FormulaBF.Calculate();
      FormulaBF.SetAllVars();
    }
  }
}
