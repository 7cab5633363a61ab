/*
 * Event handlers for an activity edit screen. Each handler writes a control's new value into the
 * activity record selected by _ctxt._current: a header activity when _isHeading is set, otherwise
 * an item activity addressed by _cat, _sel and _act. The shared _updating flag blocks re-entry.
 * Every guarded handler returns while it is set, and the price handlers set it while they write
 * recomputed values back into sibling controls, so those writes do not start another round of
 * handlers. Assembly grid edits (component, supplement, direct yield) update the focused Asm row,
 * then replace its stored record by deleting the one under _ctxt._primary and adding one rebuilt
 * from the row.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Core.Data;
using Core.MP;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI.Extended;
using Core.UI.Reporting;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Ixrerio.Busi;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PL;
using Ixrerio.UI.Global;
using Ixrerio.UI.ProjPLShared;
using Core.Interface.ITables;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.UI.PLControls
{
  public partial class ItemActivity : PLScreen
  {
    private void _quality_TextChanged( Object sender , EventArgs e )
    {
      // Returns without touching data while values are being written programmatically (_updating)
      // or when CurrCtxt() reports no usable current record. The same guard opens most handlers
      // below.
      if ( _updating  ||  !CurrCtxt() ) return;
      // The undo preparation happens before the setter, so the edit can be undone.
      PrepareUndo();
      // A heading record takes the raw text as typed. An item record first converts the display
      // text through the translator, using the category, selection and activity keys.
      if ( _isHeading )
        ( (ItmAct_Context) _plDataMod.GetHdrAct( _ctxt._current ) ).SetDefQuality( _quality.Text );
      else
        _plDataMod.GetItmAct( _ctxt._current ).SetDefQuality( Xm8State.Translator.ItemActDefnQualityFromDisplay( _cat , _sel , _act , _quality.Text ) );
    }

    /// <summary>
    /// Same pattern as the quality handler, applied to the reference text.
    /// </summary>
    private void _reference_TextChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PrepareUndo();
      if ( _isHeading )
        ( (ItmAct_Context) _plDataMod.GetHdrAct( _ctxt._current ) ).SetDefReference( _reference.Text );
      else
        _plDataMod.GetItmAct( _ctxt._current ).SetDefReference( Xm8State.Translator.ItemActDefnReferenceFromDisplay( _cat , _sel , _act , _reference.Text ) );
    }

    /// <summary>
    /// Same pattern as the quality handler, applied to the green text.
    /// </summary>
    private void _green_TextChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PrepareUndo();
      if ( _isHeading )
        ( (ItmAct_Context) _plDataMod.GetHdrAct( _ctxt._current ) ).SetDefGreen( _green.Text );
      else
        _plDataMod.GetItmAct( _ctxt._current ).SetDefGreen( Xm8State.Translator.ItemActDefnGreenFromDisplay( _cat , _sel , _act , _green.Text ) );
    }

    /// <summary>
    /// Same pattern as the quality handler, applied to the notes text.
    /// </summary>
    private void _notes_TextChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PrepareUndo();
      if ( _isHeading )
        ( (ItmAct_Context) _plDataMod.GetHdrAct( _ctxt._current ) ).SetDefNotes( _notes.Text );
      else
        _plDataMod.GetItmAct( _ctxt._current ).SetDefNotes( Xm8State.Translator.ItemActDefnNotesFromDisplay( _cat , _sel , _act , _notes.Text ) );
    }

    /// <summary>
    /// Splits a newly entered material total into its contractor and non-contractor parts and
    /// stores both. Non-contractor is kept as it was unless the total drops below it. For example,
    /// with contractor 30 and non-contractor 50, a total of 100 gives contractor 50. A total of 60
    /// gives contractor 10. A total of 40 gives contractor -10, which is folded into non-contractor
    /// (50 becomes 40) and contractor becomes 0.
    /// </summary>
    private void _mat_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();
      double contractor = _contractor.DoubleVal;
      double nonContractor = _nonContractor.DoubleVal;
      double TotalMaterial = _mat.DoubleVal;

      // See Contractor field.
      if ( SysMath.CompareDoubles( TotalMaterial , contractor + nonContractor ) < 0 )
      {
        // Contractor absorbs the reduction first.
        contractor = TotalMaterial - nonContractor;
        if ( SysMath.IsNegative( contractor ) )
        {
          // Adding the negative contractor amount lowers non-contractor by the shortfall, so the
          // two parts still sum to the entered total.
          nonContractor += contractor;
          contractor = 0.0;
        }
      }
      else  //  They increase only contractor . . .
        contractor = TotalMaterial - nonContractor;
      // Set before writing the part fields, so their own ValueChanged handlers return immediately
      // instead of storing the values a second time.
      _updating = true;
      // SetMaxVals runs before the parts are written, and again once the total price has been
      // refreshed.
      SetMaxVals();
      _contractor.DoubleVal = contractor;
      _nonContractor.DoubleVal = nonContractor;
      // Holds whichever record's activity instance gets recomputed, so the total can be read back
      // after both setters run.
      ActivityInstance instance;
      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetMatCS( contractor );
        context.SetMatNCS( nonContractor );
        instance = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetMatCS( contractor );
        context.SetMatNCS( nonContractor );
        instance = context.MyActivityInstance;
      }
      // The replacement price shows the total recomputed from the stored record, not a sum made
      // locally.
      _replacePrice.DoubleVal = instance.Prices.Total;
      SetMaxVals();
      // The undo group ends only after every context write and display refresh in this handler.
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Stores only the contractor material amount. The material total and the overall price are
    /// then read back from the recomputed activity instance, so the display follows the data model.
    /// </summary>
    private void _contractor_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();

      // Raised before the material and price controls are rewritten, so their handlers do not fire
      // a second edit.
      _updating = true;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetMatCS( _contractor.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetMatCS( _contractor.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      _mat.DoubleVal = iMyActLevel.Prices.Material;
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Mirror of the contractor handler for the non-contractor amount. Material total and overall
    /// price come back from the recomputed instance.
    /// </summary>
    private void _nonContractor_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();
      _updating = true;
      ActivityInstance iMyActLevel;
      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetMatNCS( _nonContractor.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetMatNCS( _nonContractor.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      _mat.DoubleVal = iMyActLevel.Prices.Material;
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Treats the entered retail labor as wage plus burden plus overhead. Wage and burden stay
    /// fixed and overhead takes up the difference, floored at zero. For example, with wage 20,
    /// burden 5 and overhead 10: an entry of 50 gives overhead 25, and 30 gives overhead 5. An
    /// entry of 20 gives -5, which is clamped to 0, so the stored labor stays 25.
    /// </summary>
    private void _retailLab_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();
      // Burden is added to the wage, so only overhead is solved for.
      double wage = _wage.DoubleVal + _burden.DoubleVal;
      double overhead = _overhead.DoubleVal;
      double dRetailLabor = _retailLab.DoubleVal;

      // See Overhead field.
      if ( SysMath.CompareDoubles( dRetailLabor , wage + overhead ) < 0 )
      {
        overhead = dRetailLabor - wage;
        // Overhead can't go negative. Any remaining shortfall is dropped, which means the stored
        // labor can exceed what was typed.
        if ( SysMath.IsNegative( overhead ) )
          overhead = 0.0;
      }
      else
        overhead = dRetailLabor - wage;

      // The overhead control is written under the flag, so its handler does not store the markup a
      // second time.
      _updating = true;
      SetMaxVals();
      _overhead.DoubleVal = overhead;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        // The derived overhead is stored as the labor markup. The retail labor figure itself is
        // not stored directly.
        context.SetLabMarkup( overhead );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetLabMarkup( overhead );
        iMyActLevel = context.MyActivityInstance;
      }
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Runs when focus leaves retail labor and rewrites it with the labor the data model actually
    /// holds. This corrects the display after the zero floor above, for example showing 25 after 20
    /// was typed. There is no _updating check and no undo step, since nothing is stored here.
    /// </summary>
    private void _retailLab_Leave( Object sender , EventArgs e )
    {
      if ( !CurrCtxt() ) return;
      // Suppresses the labor and price ValueChanged handlers while the stored values are written
      // back, and clears the flag afterwards.
      _updating = true;
      ActivityInstance iMyActLevel;
      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        iMyActLevel = context.MyActivityInstance;
      }
      _retailLab.DoubleVal = iMyActLevel.Prices.Labor;
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _updating = false;
    }

    /// <summary>
    /// Stores the base wage. Burden, retail labor and total are then read back from the recomputed
    /// instance, so the displayed burden follows whatever the data model derives from the new base.
    /// </summary>
    private void _wage_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();

      // Set before the burden, labor and price controls are refreshed, so their handlers ignore
      // those writes.
      _updating = true;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetLabBase( _wage.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetLabBase( _wage.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }

      _burden.DoubleVal = iMyActLevel.Prices.LaborBurden;
      _retailLab.DoubleVal = iMyActLevel.Prices.Labor;
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Stores overhead as the labor markup. Retail labor and total are refreshed from the
    /// recomputed instance.
    /// </summary>
    private void _overhead_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();

      _updating = true;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetLabMarkup( _overhead.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetLabMarkup( _overhead.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      // Retail labor is written while _updating is set, so the retail labor handler does not
      // derive overhead again from this value.
      _retailLab.DoubleVal = iMyActLevel.Prices.Labor;
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Stores the equipment amount, then shows the recomputed total as the replacement price.
    /// </summary>
    private void _equipment_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();
      _updating = true;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetEqu( _equipment.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetEqu( _equipment.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Stores the market conditions amount, then shows the recomputed total as the replacement
    /// price.
    /// </summary>
    private void _marketConditions_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();
      _updating = true;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        context.SetMarketCond( _marketConditions.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        context.SetMarketCond( _marketConditions.DoubleVal );
        iMyActLevel = context.MyActivityInstance;
      }
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Makes an edited total price take effect by folding the difference into market conditions,
    /// because the total itself is not stored. For example, with a prior total 500 and market
    /// conditions 10: an entry of 520 stores 20 + 10 = 30. An entry of 450 gives -50 + 10 = -40,
    /// which is raised to the control's MinValue if that is higher. The total field is not
    /// refreshed here; _replacePrice_Leave does that.
    /// </summary>
    private void _replacePrice_ValueChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt() ) return;
      PreparePriceUndo();
      _updating = true;

      if ( _isHeading )
      {
        // The prior total is read before market conditions change, so the delta is measured
        // against the stored price and not against the new one.
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );

        ActivityInstance iMyActLevel = context.MyActivityInstance;
        double dPrior = iMyActLevel.Prices.Total;

        // Compute the entered delta . . .
        double dVal = _replacePrice.DoubleVal - dPrior;

        // Add the existing market conditions . . .
        dVal += _marketConditions.DoubleVal;

        // Make sure that the new value of market conditions is consistent with 
        // validation limits

        double dMin = Convert.ToDouble( _marketConditions.MinValue );
        // A clamped value means the stored total will differ from what was typed by the amount cut
        // off.
        dVal = Math.Max( dVal , dMin );

        // Update database . . .
        context.SetMarketCond( dVal );

        // Update display . . . 
        _marketConditions.DoubleVal = dVal;
      }
      else
      {
        // Same delta calculation as the heading branch, applied to the item activity record.
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );

        ActivityInstance iMyActLevel = context.MyActivityInstance;
        double dPrior = iMyActLevel.Prices.Total;
    
        // Compute the entered delta . . .
        double dVal = _replacePrice.DoubleVal - dPrior;

        // Add the existing market conditions . . .
        dVal += _marketConditions.DoubleVal;

        // Make sure that the new value of market conditions is consistent with 
        // validation limits
   
        double dMin = Convert.ToDouble( _marketConditions.MinValue );
        // As in the heading branch, the new market conditions value is kept no lower than the
        // control's minimum.
        dVal = Math.Max( dVal , dMin );

        // Update database . . .
        context.SetMarketCond( dVal );

        // Update display . . . 
        _marketConditions.DoubleVal = dVal;
      }
      // Runs once after either branch has stored and displayed the new market conditions.
      SetMaxVals();
      _plDataMod.UndoGroupEnd();
      _updating = false;
    }

    /// <summary>
    /// Runs when focus leaves the replacement price and rewrites it from the stored total. This
    /// shows any difference left by the minimum clamp in the previous handler.
    /// </summary>
    private void _replacePrice_Leave( Object sender , EventArgs e )
    {
      if ( !CurrCtxt() ) return;
      // Keeps the rewrite below from being treated as a new price edit.
      _updating = true;

      ActivityInstance iMyActLevel;

      if ( _isHeading )
      {
        HdrAct_Context context = _plDataMod.GetHdrAct( _ctxt._current );
        iMyActLevel = context.MyActivityInstance;
      }
      else
      {
        ItmAct_Context context = _plDataMod.GetItmAct( _ctxt._current );
        iMyActLevel = context.MyActivityInstance;
      }
      _replacePrice.DoubleVal = iMyActLevel.Prices.Total;
      SetMaxVals();
      _updating = false;
    }

    /// <summary>
    /// Saves and restores _updating instead of clearing it, so a change that arrives during a
    /// programmatic refresh leaves the flag as it found it. Meanwhile, any handlers triggered by
    /// SetDepCombos are suppressed.
    /// </summary>
    private void _asmType_SelectedIndexChanged( object sender , EventArgs e )
    {
      bool orig = _updating;
      _updating = true;
      SetDepCombos();
      _updating = orig;
    }

    /// <summary>
    /// Handles a component pick in the assembly grid. In add mode it creates a new assembly.
    /// Otherwise it rebinds the focused assembly to the chosen component and refreshes that row's
    /// description, price and unit from the component record.
    /// </summary>
    private void _cmp_ValueChanged( Object sender , EventArgs e )
    {
      // The description, price and unit fields are cleared on every change, before any guard, so
      // stale values never stay next to a new component.
      _desc.Text = "";
      _compPrc.DoubleVal = 0.0;
      _compUnit.Text = "";

      if ( _addMode )
      {
        // Waits until the popup closes, so moving through the list does not add an assembly for
        // each item passed over. An empty or null id adds nothing.
        if ( !_cmp.IsPopupOpen )
        {
          string Id = ( string ) _cmp.EditValue;
          if ( Id != null  &&  Id.Length > 0 )
          {
            PrepareUndo();
            AddAssembly( Id );
          }
        }
      }
      else
      {
        // The edit path also needs a primary context, which holds the open assembly record that
        // gets replaced.
        if ( _updating  ||  !CurrCtxt()  ||  !PrimCtxt() ) return;
        PrepareUndo();
        _plDataMod.UndoGroupBegin( false );
        // The focused grid row is the Asm object that gets changed. AsmToAC then builds the stored
        // contents from its updated fields.
        Asm asm = ( Asm ) _asmView.GetRow( _asmView.FocusedRowHandle );
        asm.CmpCode = ( string ) _cmp.EditValue;
        AssemblyContents ac = AsmToAC( asm );

        // EQU, RLB and MAT select the equipment, labor and material stores. Any other type only
        // changes the row's CmpCode, without a stored replacement.
        if ( asm.AsmType == "EQU" )
        {
          if ( _isHeading )
          {
            // The assembly is replaced by deleting it and adding a rebuilt one. The add runs only
            // when the delete succeeds, and it reopens _ctxt._primary on the new record through
            // its out parameter.
            if ( _plDataMod.GetHdrActEquAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActEquAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActEquAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActEquAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
          // The component record is opened in the temporary context just long enough to read its
          // description, price and unit for the row.
          _lastRes = _plDataMod.OpenCmpEqu( out _ctxt._temp , null , ac.component );
          CmpEqu_Context context = _plDataMod.GetCmpEqu( _ctxt._temp );
          _ctxt.CloseTemp();
          asm.CmpDesc = Xm8State.Translator.CmpDescToDisplay( "E" , context.Cmp , context.Desc );
          asm.CmpPrice = context.UnitPrice;
          asm.Unit = context.Unit;
        }
        else if ( asm.AsmType == "RLB" )
        {
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActLabAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActLabAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActLabAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActLabAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
          // The labor lookup follows the same replace-then-read steps as the equipment branch, but
          // against the labor stores.
          _lastRes = _plDataMod.OpenCmpLab( out _ctxt._temp , null , ac.component );
          CmpLab_Context context = _plDataMod.GetCmpLab( _ctxt._temp );
          _ctxt.CloseTemp();
          asm.CmpDesc = Xm8State.Translator.CmpDescToDisplay( "L" , context.Cmp , context.Desc );
          // Labor has no single unit price, so the row price is computed from base, markup and
          // burden.
          asm.CmpPrice = Calculate.Lab( context.Base , context.Markup , context.Burden );
          asm.Unit = context.Unit;
        }
        else if ( asm.AsmType == "MAT" )
        {
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActMatAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActMatAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActMatAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActMatAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
          // The material lookup follows the same replace-then-read steps against the material
          // stores.
          _lastRes = _plDataMod.OpenCmpMat( out _ctxt._temp , null , ac.component );
          CmpMat_Context context = _plDataMod.GetCmpMat( _ctxt._temp );
          _ctxt.CloseTemp();
          asm.CmpDesc = Xm8State.Translator.CmpDescToDisplay( "M" , context.Cmp , context.Desc );
          asm.CmpPrice = context.UnitPrice;
          asm.Unit = context.Unit;
        }
   
        _plDataMod.UndoGroupEnd();
        // The dependent assembly fields are filled with the flag raised, so their change handlers,
        // including this one, return at once.
        _updating = true;
        SetDepAsmFields( asm );
        _updating = false;

        _asmView.LayoutChanged(); // So concatenated description is correct.
      }
    }

    /// <summary>
    /// Handles a supplement pick for the focused assembly. It stores the rebuilt assembly, then
    /// updates the row's supplement description and rate. The NONE entry clears both.
    /// </summary>
    private void _spt_ValueChanged( Object sender , EventArgs e )
    {
      // The percentage label is reset to a zero rate on every change, before the guard, so it
      // never shows the previous supplement's rate.
      _supEventPer.Text = string.Format( "({0})" , 0.0.ToString( "p3" ) );
      if ( _updating  ||  !CurrCtxt()  ||  !PrimCtxt() ) return;
      PrepareUndo();
      _plDataMod.UndoGroupBegin( false );
      // The row keeps the display text of the selection. Only the lookups translate it into a
      // supplement code.
      string Spt = _spt.Text;
      Asm asm = ( Asm ) _asmView.GetRow( _asmView.FocusedRowHandle );
      asm.Spt = Spt;
      AssemblyContents ac = AsmToAC( asm );

      if ( asm.AsmType == "EQU" )
      {
        SptEqu_Context context = null;
        // With no supplement, there is nothing to look up, so context stays null. The row later
        // gets an empty description and a zero rate.
        if ( Spt == PLConst.NONE_STR )
        {
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActEquAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActEquAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActEquAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActEquAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
        }
        else
        {
          // The supplement record is read in the temporary context before the assembly is
          // replaced, and its fields are used after the context is closed.
          _lastRes = _plDataMod.OpenSptEqu( out _ctxt._temp , null , Xm8State.Translator.SptCodeFromDisplay( "E" , Spt ) );
          context = _plDataMod.GetSptEqu( _ctxt._temp );
          _ctxt.CloseTemp();
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActEquAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActEquAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActEquAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActEquAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
        }
        // Description and rate come from the supplement record when one was looked up, and fall
        // back to empty and 0 otherwise.
        asm.SptDesc = context == null ? "" : Xm8State.Translator.SptDescFromDisplay( "E" , context.Spt , context.Desc );
        asm.SptPer = context == null ? 0 : context.Rate;
      }
      else if ( asm.AsmType == "RLB" )
      {
        // The labor branch works like the equipment branch, but against the labor supplement and
        // labor assembly stores.
        SptLab_Context context = null;
        if ( Spt == PLConst.NONE_STR )
        {
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActLabAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActLabAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActLabAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActLabAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
        }
        else
        {
          _lastRes = _plDataMod.OpenSptLab( out _ctxt._temp , null , Xm8State.Translator.SptCodeFromDisplay( "L" , Spt ) );
          context = _plDataMod.GetSptLab( _ctxt._temp );
          _ctxt.CloseTemp();
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActLabAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActLabAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActLabAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActLabAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
        }
        // Labor supplements take their description and rate from GetLaborDesc and GetLaborRate
        // rather than directly from context fields.
        asm.SptDesc = context  == null ? "" : Xm8State.Translator.SptDescFromDisplay( "L" , context.Spt , GetLaborDesc( context ) );
        asm.SptPer = context == null ? 0 : GetLaborRate( context );
      }
      else if ( asm.AsmType == "MAT" )
      {
        // The material branch works like the equipment branch, against the material supplement and
        // material assembly stores.
        SptMat_Context context = null;
        if ( Spt == PLConst.NONE_STR )
        {
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActMatAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActMatAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActMatAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActMatAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
        }
        else
        {
          _lastRes = _plDataMod.OpenSptMat( out _ctxt._temp , null , Xm8State.Translator.SptCodeFromDisplay( "M" , Spt ) );
          context = _plDataMod.GetSptMat( _ctxt._temp );
          _ctxt.CloseTemp();
          if ( _isHeading )
          {
            if ( _plDataMod.GetHdrActMatAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddHdrActMatAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
            }
          }
          else
          {
            if ( _plDataMod.GetItmActMatAsm( _ctxt._primary ).DeleteCurrent() )
            {
              _ctxt.ClosePrimary();
              _lastRes = _plDataMod.AddItmActMatAsm( out _ctxt._primary , _cat , _sel , _act , ac );
            }
          }
        }
        asm.SptDesc = context == null ? "" : Xm8State.Translator.SptDescFromDisplay( "M" , context.Spt , context.Desc );
        asm.SptPer = context == null ? 0 : context.Rate;
      }

      // The undo group opened by UndoGroupBegin closes after the store update for whichever
      // assembly type matched.
      _plDataMod.UndoGroupEnd();
      _updating = true;
      SetDepAsmFields( asm );
      _updating = false;

      _asmView.LayoutChanged(); // So concatenated description is correct.
    }

    /// <summary>
    /// Stores a new direct yield for the focused assembly by updating the row and replacing its
    /// stored record with one rebuilt from the row. No component or supplement lookup is needed.
    /// </summary>
    private void _directYield_TextChanged( Object sender , EventArgs e )
    {
      if ( _updating  ||  !CurrCtxt()  ||  !PrimCtxt() ) 
        return;

      PrepareUndo();
      _plDataMod.UndoGroupBegin( false );
      Asm asm = ( Asm ) _asmView.GetRow( _asmView.FocusedRowHandle );
      // The yield goes onto the row first, because AsmToAC builds the stored contents from the
      // row.
      asm.DirectYield = _directYield.DoubleVal;
      
      AssemblyContents ac = AsmToAC( asm );

      if ( asm.AsmType == "EQU" )
      {
        if ( _isHeading )
        {
          // The record is deleted, then re-added. The add runs only when the delete succeeds, and
          // it reopens _ctxt._primary on the new record.
          if ( _plDataMod.GetHdrActEquAsm( _ctxt._primary ).DeleteCurrent() )
          {
            _ctxt.ClosePrimary();
            _lastRes = _plDataMod.AddHdrActEquAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
          }
        }
        else
        {
          if ( _plDataMod.GetItmActEquAsm( _ctxt._primary ).DeleteCurrent() )
          {
            _ctxt.ClosePrimary();
            _lastRes = _plDataMod.AddItmActEquAsm( out _ctxt._primary , _cat , _sel , _act , ac );
          }
        }
      }
      else if ( asm.AsmType == "RLB" )
      {
        if ( _isHeading )
        {
          if ( _plDataMod.GetHdrActLabAsm( _ctxt._primary ).DeleteCurrent() )
          {
            _ctxt.ClosePrimary();
            _lastRes = _plDataMod.AddHdrActLabAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
          }
        }
        else
        {
          if ( _plDataMod.GetItmActLabAsm( _ctxt._primary ).DeleteCurrent() )
          {
            _ctxt.ClosePrimary();
            _lastRes = _plDataMod.AddItmActLabAsm( out _ctxt._primary , _cat , _sel , _act , ac );
          }
        }
      }
      else if ( asm.AsmType == "MAT" )
      {
        if ( _isHeading )
        {
          if ( _plDataMod.GetHdrActMatAsm( _ctxt._primary ).DeleteCurrent() )
          {
            _ctxt.ClosePrimary();
            _lastRes = _plDataMod.AddHdrActMatAsm( out _ctxt._primary , _plPath.HdrChain , _act , ac );
          }
        }
        else
        {
          if ( _plDataMod.GetItmActMatAsm( _ctxt._primary ).DeleteCurrent() )
          {
            _ctxt.ClosePrimary();
            _lastRes = _plDataMod.AddItmActMatAsm( out _ctxt._primary , _cat , _sel , _act , ac );
          }
        }
      }

      _plDataMod.UndoGroupEnd();
      // In this handler the grid is refreshed before SetDepAsmFields runs. The component and
      // supplement handlers refresh it after.
      _asmView.LayoutChanged(); // So concatenated description is correct.
      _updating = true;
      SetDepAsmFields( asm );
      _updating = false;
    }
  }
}
