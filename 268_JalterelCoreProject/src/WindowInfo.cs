/*
 * Holds a window's position, size and Normal or Maximized state, and converts it to and from a
 * short text form such as "Rect(10,20,300,400),Maximized". The nested rectangle has read-only
 * properties, and WindowInfo copies any rectangle it is given, so a built instance does not
 * change. FromXMLString falls back to an all-zero Normal window whenever a delimiter is missing,
 * and ToXMLString writes the form that FromXMLString reads.
 */
using System;

namespace Jalterel.Core.Project
{
  public class WindowInfo
  {
    //================================================================================
    /// <summary>
    /// This class basically serves as a rectangle class, same size as Drawing.Rectangle
    ///   mainly comformed our needs for a structure to represent the window coordinates.
    /// </summary>
    public class WindowInfoRectangle
    {
      /// <summary>
      /// Set only by the constructors; no property writes them, so a rectangle keeps the values it
      /// was built with.
      /// </summary>
      private int _x;
      private int _y;
      private int _width;
      private int _height;

      /// <summary>
      /// Parameterized Constructor
      /// </summary>
      public WindowInfoRectangle( int x, int y, int width, int height )
      {
        _x = x;
        _y = y;
        _width = width;
        _height = height;
      }

      /// <summary>
      /// Default Constructor
      ///  initalize all values to 0
      /// </summary>
      public WindowInfoRectangle()
      {
        _x = 0;
        _y = 0;
        _width = 0;
        _height = 0;
      }

      /// <summary>
      /// Copy Constructor!
      /// </summary>
      public WindowInfoRectangle( WindowInfoRectangle peer )
      {
        // Copies field by field; a null peer throws NullReferenceException.
        _x = peer.X;
        _y = peer.Y;
        _width = peer.Width;
        _height = peer.Height;
      }

      //================================================================================
      //
      //
      // Public Properties
      //
      //================================================================================


      /// <summary>
      /// X Coordinate
      /// </summary>
      public int X
      {
        get { return _x; }
      }

      /// <summary>
      /// Y Coordinate
      /// </summary>
      public int Y
      {
        get { return _y; }
      }

      /// <summary>
      /// Width
      /// </summary>
      public int Width
      {
        get { return _width; }
      }

      /// <summary>
      /// Height
      /// </summary>
      public int Height
      {
        get { return _height; }
      }

      /// <summary>
      /// Left Coordinate
      /// </summary>
      public int Left
      {
        get { return X; }
      }

      /// <summary>
      /// Top Coordinate
      /// </summary>
      public int Top
      {
        get { return Y; }
      }
    }

    //================================================================================
    //
    //
    // Members
    //
    //================================================================================
    WindowInfoRectangle _rect;
    /// <summary>
    /// Defaults to Normal, which is the state the parameterless constructor leaves.
    /// </summary>
    WindowInfoState _state = WindowInfoState.Normal;

    //================================================================================
    //
    //
    // Constructors/Destructors
    //
    //================================================================================
    public WindowInfo()
    {
      _rect = new WindowInfoRectangle();
    }

    /// <summary>
    /// Builds a rectangle from the four values and passes it on to the constructor below, which
    /// copies it again.
    /// </summary>
    public WindowInfo( int left, int top, int width, int height, WindowInfoState state ) : this( new WindowInfoRectangle( left, top, width, height ), state )
    { }

    public WindowInfo( WindowInfoRectangle rect, WindowInfoState state )
    {
      _rect = new WindowInfoRectangle( rect );
      _state = state;
    }

    //================================================================================
    //
    //
    // Public Methods
    //
    //================================================================================
    public static WindowInfo FromXMLString( string input )
    {
      if ( input == null )
        return new WindowInfo();

      // Text before the opening parenthesis is not checked, so any prefix is accepted; only the
      // delimiters matter.
      int start = input.IndexOf( '(' );
      if ( start < 0 )
        return new WindowInfo();

      start++;
      int end = input.IndexOf( ',', start );
      if ( end < 0 )
        return new WindowInfo();

      // Each piece between delimiters goes through Convert.ToInt32. A missing delimiter returns
      // the default window, but a non-numeric piece, such as the "a" in "Rect(a,2,3,4)", throws
      // FormatException.
      int left = Convert.ToInt32( input.Substring( start, end - start ) );

      start = end + 1;
      end = input.IndexOf( ',', start );
      if ( end < 0 )
        return new WindowInfo();

      int top = Convert.ToInt32( input.Substring( start, end - start ) );

      start = end + 1;
      end = input.IndexOf( ',', start );
      if ( end < 0 )
        return new WindowInfo();

      int width = Convert.ToInt32( input.Substring( start, end - start ) );

      start = end + 1;
      end = input.IndexOf( ')', start );
      if ( end < 0 )
        return new WindowInfo();

      int height = Convert.ToInt32( input.Substring( start, end - start ) );

      start = end + 1;



      bool Maximized = false;
      // Any occurrence of Maximized after the closing parenthesis counts. For
      // "Rect(10,20,300,400),Maximized" this gives left 10, top 20, width 300, height 400 and the
      // Maximized state.
      if ( input.IndexOf( "Maximized", start ) >= 0 )
        Maximized = true;


      return new WindowInfo( left, top, width, height, Maximized == false ? WindowInfoState.Normal : WindowInfoState.Maximized );
    }

    public string ToXMLString()
    {
      // Left and Top come from the rectangle's X and Y, so the text order is x, y, width, height,
      // matching the order FromXMLString parses.
      string xml = "Rect(" + Left.ToString() + "," +
                            Top.ToString() + "," +
                            Width.ToString() + "," +
                            Height.ToString() + ")";
      // Only Maximized is written as a suffix, so any other state is saved without one and reads
      // back as Normal.
      if ( IsMaximized )
        xml += ",Maximized";

      return xml;
    }

    //================================================================================
    //
    //
    // Public Properties
    //
    //================================================================================
    public int Height
    {
      get { return _rect.Height; }
    }

    public bool IsMaximized
    {
      get { return _state == WindowInfoState.Maximized; }
    }

    public int Left
    {
      get { return _rect.Left; }
    }

    public int Top
    {
      get { return _rect.Top; }
    }

    public int Width
    {
      get { return _rect.Width; }
    }
  }
}
