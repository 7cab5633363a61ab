/*
 * Edits the depreciation preferences of one valuation type inside a settings document, and records
 * which of them now differ from their values at construction. The settings document holds a
 * separate field set for each type (Agr, Cmc, Cnd, ManHome, Res). Each property getter picks the
 * field for the current TypeOfValuation. Each setter writes that field into the live settings,
 * then sets change flags by comparing it with a second XTSettingsDoc built from the settings in
 * the constructor. Both condo types share the Cnd fields. A valuation type that no case matches
 * reads as false, 0.0 or a default choice, and writes are ignored.
 */
#region
using static Core.Data.PreferenceChanges;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
#endregion

namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
  /// <summary>
  /// This is the base model for all valuation related tasks
  /// </summary>
  /// <typeparam name="T">This is the expanded valuation change flags object. If none exists that matches the required type,   
  /// the PreferenceChangesBase should be passed. 
  /// 
  /// <para>Example: ValuationModelBase( ..., xtSettings, new PreferenceChangesBase() );</para>     
  /// </typeparam>
  public abstract class ValuationModelBase<T> : IPreferenceModel where T : class
  {
    /// <summary>
    /// Live settings that every getter reads and every setter writes, always in the field set
    /// chosen by TypeOfValuation.
    /// </summary>
    protected Ixrerio.Data.ProjDoc.XTSettingsDoc _xtSettings;
    /// <summary>
    /// Baseline built once in the constructor and never written by this class; every change flag is
    /// computed against it.
    /// </summary>
    protected Ixrerio.Data.ProjDoc.XTSettingsDoc _origXtSettings;

    /// <summary>
    /// Flags object the setters update. Each set overwrites a flag with a fresh comparison against
    /// the baseline, so a flag shows the current difference, not whether an edit ever happened. For
    /// example, with baseline AgrUseACV false, setting true gives UseAcvChanged true, and setting
    /// false again gives false.
    /// </summary>
    private Core.Data.PreferenceChanges.ValuationChangeFlagsBase<T> _changeFlags;

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="isReadonly">Is the IModel readonly.</param>
    /// <param name="isSystem">Is system.</param>
    /// <param name="xm8State">IXRERIO state.</param>
    /// <param name="xtSettings">The settings being edited.</param>
    /// <param name="valuationType">The type of valuation for this model.</param>
    /// <param name="changeFlags">Used for determine what changes have been made. Part of Project Regeneration.</param>
    protected ValuationModelBase(bool isReadonly, bool isSystem, IXm8State xm8State,
                                 XTSettingsDoc xtSettings, ValuationType valuationType, ValuationChangeFlagsBase<T> changeFlags)
    {
      // xm8State is dereferenced a few lines below, so a null state throws during construction.
      Xm8State = xm8State;

      _xtSettings      = xtSettings;
      // The baseline is taken here, so anything already in xtSettings before construction counts
      // as unchanged.
      _origXtSettings = new XTSettingsDoc( xtSettings );

      IsReadOnly = isReadonly;
      IsSystem = isSystem;

      TypeOfValuation = valuationType;

      // A double copied once from the system settings, so later changes to the system limit do not
      // reach this property unless a derived class sets it again.
      MaxDepreciationPctMaximum = xm8State.SystemSettings.MaxDepreciationLimit;

      // Stored without a null check; a null flags object only fails at the first property set,
      // because only the setters dereference it.
      _changeFlags = changeFlags;
    }
    #endregion

    #region Properties
    protected internal IXm8State Xm8State { get; private set; }

    /// <summary>
    /// Derived classes may overwrite this after the constructor has seeded it.
    /// </summary>
    protected internal double MaxDepreciationPctMaximum { get; protected set; }

    /// <summary>
    /// Returns the same instance the setters update, typed as object so no generic argument is
    /// needed to hold it.
    /// </summary>
    public object ChangeFlags
    {
      get { return ( _changeFlags ); }
    }

    /// <summary>
    /// Both flags are fixed at construction; nothing in this class consults them before writing
    /// settings.
    /// </summary>
    protected internal bool IsReadOnly { get; private set; }
    protected internal bool IsSystem { get; private set; }

    /// <summary>
    /// A derived class that changes this redirects every property below to a different field set,
    /// and the change flags are then compared against that type's baseline fields.
    /// </summary>
    protected internal ValuationType TypeOfValuation { get; protected set; }

    /// <summary>
    /// Selects between the per-type UseACV fields; reading and writing always use the same field
    /// for a given TypeOfValuation.
    /// </summary>
    internal bool UseACV
    {
      get
      {
        bool b = false;

        // CondoBareWallsIn and CondoAsBuilt fall through to the shared Cnd field; an unmatched
        // type leaves b false.
        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            b = _xtSettings.AgrUseACV;
            break;

          case ValuationType.Commercial:
            b = _xtSettings.CmcUseACV;
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            b = _xtSettings.CndUseACV;
            break;

          case ValuationType.ManufacturedHome:
            b = _xtSettings.ManHomeUseACV;
            break;

          case ValuationType.Residential:
            b = _xtSettings.ResUseACV;
            break;
        }

        return ( b );
      }

      set
      {
        // For an unmatched type nothing is written and UseAcvChanged keeps its earlier value.
        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            _xtSettings.AgrUseACV = value;
            // The comparison uses the baseline, so setting the original value back clears the
            // flag.
            _changeFlags.UseAcvChanged = ( _origXtSettings.AgrUseACV != value );
            break;

          case ValuationType.Commercial:
            _xtSettings.CmcUseACV = value;
            _changeFlags.UseAcvChanged = ( _origXtSettings.CmcUseACV != value );
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            _xtSettings.CndUseACV = value;
            _changeFlags.UseAcvChanged = ( _origXtSettings.CndUseACV != value );
            break;

          case ValuationType.ManufacturedHome:
            _xtSettings.ManHomeUseACV = value;
            _changeFlags.UseAcvChanged = ( _origXtSettings.ManHomeUseACV != value );
            break;

          case ValuationType.Residential:
            _xtSettings.ResUseACV = value;
            _changeFlags.UseAcvChanged = ( _origXtSettings.ResUseACV != value );
            break;
        }
      }
    }

    /// <summary>
    /// Same type-to-field mapping as UseACV, applied to the UsePercentageACV fields, with
    /// IncludePctChanged as its flag.
    /// </summary>
    internal bool IncludePercent
    {
      get
      {
        bool b = false;

        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            b = _xtSettings.AgrUsePercentageACV;
            break;

          case ValuationType.Commercial:
            b = _xtSettings.CmcUsePercentageACV;
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            b = _xtSettings.CndUsePercentageACV;
            break;

          case ValuationType.ManufacturedHome:
            b = _xtSettings.ManHomeUsePercentageACV;
            break;

          case ValuationType.Residential:
            b = _xtSettings.ResUsePercentageACV;
            break;
        }

        return ( b );
      }

      set
      {
        // Only the field for the current type is written; the other types' UsePercentageACV values
        // are left as they are.
        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            _xtSettings.AgrUsePercentageACV = value;
            _changeFlags.IncludePctChanged = ( _origXtSettings.AgrUsePercentageACV != value );
            break;

          case ValuationType.Commercial:
            _xtSettings.CmcUsePercentageACV = value;
            _changeFlags.IncludePctChanged = ( _origXtSettings.CmcUsePercentageACV != value );
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            _xtSettings.CndUsePercentageACV = value;
            _changeFlags.IncludePctChanged = ( _origXtSettings.CndUsePercentageACV != value );
            break;

          case ValuationType.ManufacturedHome:
            _xtSettings.ManHomeUsePercentageACV = value;
            _changeFlags.IncludePctChanged = ( _origXtSettings.ManHomeUsePercentageACV != value );
            break;

          case ValuationType.Residential:
            _xtSettings.ResUsePercentageACV = value;
            _changeFlags.IncludePctChanged = ( _origXtSettings.ResUsePercentageACV != value );
            break;
        }
      }
    }

    /// <summary>
    /// Maximum depreciation percentage for the current type; an unmatched type reads as 0.0.
    /// </summary>
    internal double PercentMaximumValue
    {
      get
      {
        double db = 0.0;

        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            db = _xtSettings.AgrMaximumDepreciationPercentage;
            break;

          case ValuationType.Commercial:
            db = _xtSettings.CmcMaximumDepreciationPercentage;
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            db = _xtSettings.CndMaximumDepreciationPercentage;
            break;

          case ValuationType.ManufacturedHome:
            db = _xtSettings.ManHomeMaximumDepreciationPercentage;
            break;

          case ValuationType.Residential:
            db = _xtSettings.ResMaximumDepreciationPercentage;
            break;
        }

        return ( db );
      }

      set
      {
        // The value is stored as given; this class does not compare it with
        // MaxDepreciationPctMaximum.
        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            _xtSettings.AgrMaximumDepreciationPercentage = value;
            // Exact double inequality decides the flag: 25.0 against a baseline of 25.0 clears it,
            // and any other stored bit pattern sets it.
            _changeFlags.MaximumDepreciationPercentageChanged = ( _origXtSettings.AgrMaximumDepreciationPercentage != value );
            break;

          case ValuationType.Commercial:
            _xtSettings.CmcMaximumDepreciationPercentage = value;
            _changeFlags.MaximumDepreciationPercentageChanged = ( _origXtSettings.CmcMaximumDepreciationPercentage != value );
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            _xtSettings.CndMaximumDepreciationPercentage = value;
            _changeFlags.MaximumDepreciationPercentageChanged = ( _origXtSettings.CndMaximumDepreciationPercentage != value );
            break;

          case ValuationType.ManufacturedHome:
            _xtSettings.ManHomeMaximumDepreciationPercentage = value;
            _changeFlags.MaximumDepreciationPercentageChanged = ( _origXtSettings.ManHomeMaximumDepreciationPercentage != value );
            break;

          case ValuationType.Residential:
            _xtSettings.ResMaximumDepreciationPercentage = value;
            _changeFlags.MaximumDepreciationPercentageChanged = ( _origXtSettings.ResMaximumDepreciationPercentage != value );
            break;
        }
      }
    }

    /// <summary>
    /// The type of depreciation method.
    /// </summary>
    internal DepreciationDefinedBy DeprecDefinedBy
    {

      // Only the UseCondition field is read; the UseEffectiveAge field never affects the result.
      get
      {
        bool b = false;

        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            b = _xtSettings.AgrUseCondition;
            break;

          case ValuationType.Commercial:
            b = _xtSettings.CmcUseCondition;
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            b = _xtSettings.CndUseCondition;
            break;

          case ValuationType.ManufacturedHome:
            b = _xtSettings.ManHomeUseCondition;
            break;

          case ValuationType.Residential:
            b = _xtSettings.ResUseCondition;
            break;
        }

        // True maps to Condition. False, including the unmatched-type case, maps to EffectiveAge.
        return b ? DepreciationDefinedBy.Condition : DepreciationDefinedBy.EffectiveAge;
      }

      set
      {

        // Both fields of the pair are written so that exactly one of them is true afterwards; any
        // value other than EffectiveAge takes the else branch and selects Condition.
        if ( value == DepreciationDefinedBy.EffectiveAge )
        {
          switch ( TypeOfValuation )
          {
            case ValuationType.Agricultural:
              _xtSettings.AgrUseCondition = false;
              _xtSettings.AgrUseEffectiveAge = true;
              break;

            case ValuationType.Commercial:
              _xtSettings.CmcUseCondition = false;
              _xtSettings.CmcUseEffectiveAge = true;
              break;

            case ValuationType.CondoBareWallsIn:
            case ValuationType.CondoAsBuilt:
              _xtSettings.CndUseCondition = false;
              _xtSettings.CndUseEffectiveAge = true;
              break;

            case ValuationType.ManufacturedHome:
              _xtSettings.ManHomeUseCondition = false;
              _xtSettings.ManHomeUseEffectiveAge = true;
              break;

            case ValuationType.Residential:
              _xtSettings.ResUseCondition = false;
              _xtSettings.ResUseEffectiveAge = true;
              break;
          }
        }
        else
        {
          // Condition selected: UseCondition becomes true and UseEffectiveAge false for the
          // current type.
          switch ( TypeOfValuation )
          {
            case ValuationType.Agricultural:
              _xtSettings.AgrUseCondition = true;
              _xtSettings.AgrUseEffectiveAge = false;
              break;

            case ValuationType.Commercial:
              _xtSettings.CmcUseCondition = true;
              _xtSettings.CmcUseEffectiveAge = false;
              break;

            case ValuationType.CondoBareWallsIn:
            case ValuationType.CondoAsBuilt:
              _xtSettings.CndUseCondition = true;
              _xtSettings.CndUseEffectiveAge = false;
              break;

            case ValuationType.ManufacturedHome:
              _xtSettings.ManHomeUseCondition = true;
              _xtSettings.ManHomeUseEffectiveAge = false;
              break;

            case ValuationType.Residential:
              _xtSettings.ResUseCondition = true;
              _xtSettings.ResUseEffectiveAge = false;
              break;
          }
        }

        // Flags are computed after the writes, and each field is checked on its own against the
        // baseline. If the baseline had both AgrUseCondition and AgrUseEffectiveAge true, choosing
        // EffectiveAge sets UseConditionChanged true and UseEffectiveAgeChanged false.
        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            _changeFlags.UseConditionChanged = ( _origXtSettings.AgrUseCondition != _xtSettings.AgrUseCondition );
            _changeFlags.UseEffectiveAgeChanged = ( _origXtSettings.AgrUseEffectiveAge != _xtSettings.AgrUseEffectiveAge );
            break;

          case ValuationType.Commercial:
            _changeFlags.UseConditionChanged = ( _origXtSettings.CmcUseCondition != _xtSettings.CmcUseCondition );
            _changeFlags.UseEffectiveAgeChanged = ( _origXtSettings.CmcUseEffectiveAge != _xtSettings.CmcUseEffectiveAge );
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            _changeFlags.UseConditionChanged = ( _origXtSettings.CndUseCondition != _xtSettings.CndUseCondition );
            _changeFlags.UseEffectiveAgeChanged = ( _origXtSettings.CndUseEffectiveAge != _xtSettings.CndUseEffectiveAge );
            break;

          case ValuationType.ManufacturedHome:
            _changeFlags.UseConditionChanged = ( _origXtSettings.ManHomeUseCondition != _xtSettings.ManHomeUseCondition );
            _changeFlags.UseEffectiveAgeChanged = ( _origXtSettings.ManHomeUseEffectiveAge != _xtSettings.ManHomeUseEffectiveAge );
            break;

          case ValuationType.Residential:
            _changeFlags.UseConditionChanged = ( _origXtSettings.ResUseCondition != _xtSettings.ResUseCondition );
            _changeFlags.UseEffectiveAgeChanged = ( _origXtSettings.ResUseEffectiveAge != _xtSettings.ResUseEffectiveAge );
            break;
        }

      }
    }


    /// <summary>
    /// The type of depreciation method.
    /// </summary>
    internal DepreciationType TypeOfDeprecation
    {
      // Mirrors DeprecDefinedBy: only the StraightLine field is read, and the ComponentBased field
      // is ignored when reading.
      get
      {
        bool b = false;

        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            b = _xtSettings.AgrUseStraightLine;
            break;

          case ValuationType.Commercial:
            b = _xtSettings.CmcUseStraightLine;
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            b = _xtSettings.CndUseStraightLine;
            break;

          case ValuationType.ManufacturedHome:
            b = _xtSettings.ManHomeUseStraightLine;
            break;

          case ValuationType.Residential:
            b = _xtSettings.ResUseStraightLine;
            break;
        }

        // True maps to StraightLine. False, or an unmatched type, maps to ComponentBased.
        return b ? DepreciationType.StraightLine : DepreciationType.ComponentBased;
      }

      set
      {

        // ComponentBased sets its field true and StraightLine false; every other value goes to the
        // else branch and selects StraightLine.
        if ( value == DepreciationType.ComponentBased )
        {
          switch ( TypeOfValuation )
          {
            case ValuationType.Agricultural:
              _xtSettings.AgrUseComponentBased = true;
              _xtSettings.AgrUseStraightLine = false;
              break;

            case ValuationType.Commercial:
              _xtSettings.CmcUseComponentBased = true;
              _xtSettings.CmcUseStraightLine = false;
              break;

            case ValuationType.CondoBareWallsIn:
            case ValuationType.CondoAsBuilt:
              _xtSettings.CndUseComponentBased = true;
              _xtSettings.CndUseStraightLine = false;
              break;

            case ValuationType.ManufacturedHome:
              _xtSettings.ManHomeUseComponentBased = true;
              _xtSettings.ManHomeUseStraightLine = false;
              break;

            case ValuationType.Residential:
              _xtSettings.ResUseComponentBased = true;
              _xtSettings.ResUseStraightLine = false;
              break;
          }
        }
        else
        {
          // StraightLine selected: the pair is written in the opposite sense, so exactly one of
          // the two fields is true afterwards.
          switch ( TypeOfValuation )
          {
            case ValuationType.Agricultural:
              _xtSettings.AgrUseComponentBased = false;
              _xtSettings.AgrUseStraightLine = true;
              break;

            case ValuationType.Commercial:
              _xtSettings.CmcUseComponentBased = false;
              _xtSettings.CmcUseStraightLine = true;
              break;

            case ValuationType.CondoBareWallsIn:
            case ValuationType.CondoAsBuilt:
              _xtSettings.CndUseComponentBased = false;
              _xtSettings.CndUseStraightLine = true;
              break;

            case ValuationType.ManufacturedHome:
              _xtSettings.ManHomeUseComponentBased = false;
              _xtSettings.ManHomeUseStraightLine = true;
              break;

            case ValuationType.Residential:
              _xtSettings.ResUseComponentBased = false;
              _xtSettings.ResUseStraightLine = true;
              break;
          }
        }

        // Both flags are recomputed from the fields just written. Because the setter writes both
        // fields, a baseline in which both were false reports both as changed after any set.
        switch ( TypeOfValuation )
        {
          case ValuationType.Agricultural:
            _changeFlags.UseComponentBasedChanged = ( _origXtSettings.AgrUseComponentBased != _xtSettings.AgrUseComponentBased );
            _changeFlags.UseStraightLineChanged = ( _origXtSettings.AgrUseStraightLine != _xtSettings.AgrUseStraightLine );
            break;

          case ValuationType.Commercial:
            _changeFlags.UseComponentBasedChanged = ( _origXtSettings.CmcUseComponentBased != _xtSettings.CmcUseComponentBased );
            _changeFlags.UseStraightLineChanged = ( _origXtSettings.CmcUseStraightLine != _xtSettings.CmcUseStraightLine );
            break;

          case ValuationType.CondoBareWallsIn:
          case ValuationType.CondoAsBuilt:
            _changeFlags.UseComponentBasedChanged = ( _origXtSettings.CndUseComponentBased != _xtSettings.CndUseComponentBased );
            _changeFlags.UseStraightLineChanged = ( _origXtSettings.CndUseStraightLine != _xtSettings.CndUseStraightLine );
            break;

          case ValuationType.ManufacturedHome:
            _changeFlags.UseComponentBasedChanged = ( _origXtSettings.ManHomeUseComponentBased != _xtSettings.ManHomeUseComponentBased );
            _changeFlags.UseStraightLineChanged = ( _origXtSettings.ManHomeUseStraightLine != _xtSettings.ManHomeUseStraightLine );
            break;

          case ValuationType.Residential:
            _changeFlags.UseComponentBasedChanged = ( _origXtSettings.ResUseComponentBased != _xtSettings.ResUseComponentBased );
            _changeFlags.UseStraightLineChanged = ( _origXtSettings.ResUseStraightLine != _xtSettings.ResUseStraightLine );
            break;
        }

      }
    }
    #endregion

  }
}
