/*
 * Edits a column formula kept in a symbol storage document. It follows the same load, validate,
 * zero-check and save cycle as the board-feet model, with extra thickness, diameter and height
 * values. Lengths load multiplied by 1524 and save divided by it. ValidateValues runs two checks
 * in order, length against width and then diameter against a limit derived from the width, and
 * stops at the first failure.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model {
  public class FormulaColumnUIModel : BaseFormulaControlModel {

    protected Core.Sys.ABSymbolTree3Doc Storage { [NotNull] get; [NotNull] set; }
    protected FormulaCOL FormulaCOL { [NotNull] get; [NotNull] set; }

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

    private double _diameter;
    public double Diameter {
      [NotNull]
      get { return _diameter; }
      [NotNull]
      set {
        _diameter = value;
        OnChange( "Diameter" );
      }
    }

    private double _height;
    public double Height {
      [NotNull]
      get { return _height; }
      [NotNull]
      set {
        _height = value;
        OnChange( "Height" );
      }
    }

    #endregion

    public FormulaColumnUIModel(
      [CanBeNull] Core.Sys.ABSymbolTree3Doc storage,
      [CanBeNull] Action <double, bool> outFormulaData
    ) {
      this.Storage = storage;
      FormulaCOL = new FormulaCOL( storage );
      InitStorage();
    }

    /// <summary>Initializes the properties of XPert Builder to the storage Text Symbols.</summary>
    private void InitStorage() {

      this.Name = FormulaCOL.Alias;
      this.Length = FormulaCOL.Length * 1524;
      this.Width = FormulaCOL.Width * 1524;
      this.Thickness = FormulaCOL.Thick * 1524;
      this.Diameter = FormulaCOL.Diameter * 1524;
      this.Height = FormulaCOL.Height * 1524;
      // The checked cast throws OverflowException for a count outside the int range, and a
      // fractional count is truncated.
      this.Quantity = checked( (int)FormulaCOL.Count );

    }

    public override double Answer( ) {
      return FormulaCOL.Answer;
    }

    public override void ValidateValues( [CanBeNull] Action<bool> HandleValidate ) {

      // The length must be at least the width. For example, a length of 1524 with a width of 3048
      // fails here, and the diameter check is skipped.
      if( SysMath.CompareDoubles( this.Length, this.Width ) < 0 ) {

        string message = "\n" + RS.PROJCALCFORMULA_UI_COL_TOO_WIDE;
        if( ShowMessage != null ) ShowMessage( false, message, (result, model) => { SetFocus(); } );

      } else {

        // The diameter limit is the width minus BaseFormula.ConvertToFeet(0, 3), brought into the
        // same units by multiplying by 1524.
        double maxDiameter = this.Width - BaseFormula.ConvertToFeet( 0, 3 ) * 1524;

        // Only a diameter above the limit fails; a diameter equal to it passes on to
        // HandleValidate.
        if( SysMath.CompareDoubles( this.Diameter, maxDiameter ) > 0 ) {

          string message = "\n" + RS.PROJCALCFORMULA_UI_COL_BAD_DIAMETER;
          if( ShowMessage != null ) ShowMessage( false, message, (result, model) => { SetFocus(); } );

        } else if( HandleValidate != null ) {

          HandleValidate( true );

        }
      }
    }

    public override void CheckForZero( [CanBeNull] Action<bool> HandleZero ) {

      string message = "";

      if( string.IsNullOrEmpty( this.Name ) ) {

        message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
        // An empty name is replaced by the default name but still reported, so HandleZero is not
        // called on this pass.
        this.Name = FormulaCOL.DfltName;

      }

      if( SysMath.CompareDoubles( (double)this.Quantity, 0.0 ) == 0 ) {

        message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;

      }

      // Name and quantity problems share one message, and HandleZero runs only when neither was
      // found.
      if( message.Length > 0 ) {

        if( ShowMessage != null ) ShowMessage( false, message, (result, model) => { SetFocus(); } );

      } else if( HandleZero != null ) {

        HandleZero( true );

      }
    }

    public override void SaveOffVars() {

      FormulaCOL.Alias = this.Name;
      FormulaCOL.Length = this.Length / 1524;
      FormulaCOL.Width = this.Width / 1524;
      FormulaCOL.Thick = this.Thickness / 1524;
      // Diameter and height are saved here as they are loaded from storage in InitStorage.
      FormulaCOL.Diameter = this.Diameter / 1524;
      FormulaCOL.Height = this.Height / 1524;
      FormulaCOL.Count = (double)this.Quantity;

      // Calculate follows all the writes so that it sees the new inputs, and SetAllVars comes
      // after it.
      FormulaCOL.Calculate();
      FormulaCOL.SetAllVars();
    }
  }
}
