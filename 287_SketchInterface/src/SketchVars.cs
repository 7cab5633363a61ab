using System.Collections.Generic;

namespace Sketch.Interface {

  /// <summary> A dictionary type list of Variable(string), Value(double) pairs. </summary>
  public class SketchVars {

    /// <summary> Default constructor, new dictionary object. </summary>
    public SketchVars() : this( 20 ) {}

    /// <summary> Construct with intial capacity size. </summary>
    /// <param name="intialCapacity">Copy from constructor initial capacity.</param>
    public SketchVars( int intialCapacity ) {
      // This is a list searched one item at a time rather than a hash, so each lookup grows with
      // the number of variables.
      _internalList = new List<KeyValuePair<string, double>>( intialCapacity );
    }

    /// <summary> Copy from constructor, copies list of pairs to new object. </summary>
    /// <param name="copyVars"></param>
    public SketchVars( SketchVars copyVars )
      : this( copyVars.Count ) {
      this.AddRange( copyVars );
    }

    /// <summary> Indexer access for Variable/Value pair using name value key. </summary>
    public double this[string var] {
      get {
        // A name that is not present returns 0, the same as a variable actually stored as 0.
        KeyValuePair<string, double> kvp = _internalList.FindSketch( item => item.Key == @var );
        return ( kvp.Value );
      }
      set {
        int index;
        // Setting a name that is already there replaces it at the same position, so names stay
        // unique and the order they were first added is kept.
        if ( ( index = FindIndexOfVar( var ) ) != -1 ) {
          _internalList[index] = new KeyValuePair<string, double>( var, value );
        }
        else {
          _internalList.Add( new KeyValuePair<string, double>( var, value ) );
        }
      }
    }

    /// <summary>
    /// Indexer access for Variable/Value pair using index n.
    /// </summary>
    public KeyValuePair<string, double> this[int index] {
      get {
        // The range check throws IndexOutOfRangeException rather than the
        // ArgumentOutOfRangeException that List itself would throw.
        if ( index < 0 || index >= _internalList.Count ) {
          throw new System.IndexOutOfRangeException ();
        }
        return ( _internalList[index] );
      }
    }

    /// <summary> Gets number or Vars (N-1) contained within. </summary>
    public int Count {
      get { return ( this._internalList.Count ); }
    }

    /// <summary> Add pair, this is also works when indexer set []= is used. </summary>
    public void Add( string var, double val ) {
      // Add goes through the indexer, so adding a name that already exists overwrites its value
      // instead of adding a second entry.
      this[var] = val;
    }

    /// <summary> Add a range to the list of variable pairs. </summary>
    /// <param name="newVars"></param>
    public void AddRange( SketchVars newVars ) {
      int count = newVars.Count;
      for ( int i = 0; i < count; ++i ) {
        this.Add( newVars.GetVar ( i ), newVars.GetValue ( i ) );
      }
    }

    /// <summary> Clears the list. </summary>
    public void Clear() {
      _internalList.Clear();
    }

    /// <summary> Finds the index of a variable. </summary>
    /// <param name="var"></param>
    /// <returns></returns>
    public int FindIndexOfVar( string var ) {
      return ( _internalList.FindIndexSketch( item => item.Key == @var ) );
    }

    /// <summary> Gets the var name of the nth, per the index accessor. </summary>
    /// <param name="index">Index into the list.</param>
    /// <returns></returns>
    public string GetVar( int index ) {
      return( this[index].Key );
    }

    /// <summary> Gets the double value of the nth value, per the index accessor. </summary>
    /// <param name="index">Index into the list.</param>
    /// <returns></returns>
    public double GetValue( int index ) {
      return( this[index].Value );
    }

    /// <summary> Internal list of KeyValuePair<string, double> used for dictionary of variables.
    /// </summary>
    private readonly List<KeyValuePair<string, double>> _internalList;
  }
}
