/*
 * Attribute holding one display-name string, such as PAPER_SIZE_LETTER on PaperSizes;
 * AllowMultiple is true, so a target may carry several, and Name returns the constructor's value.
 */
using System;
using System.Linq;
using System.Resources;

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// user interface name attribute
  /// </summary>
  [AttributeUsage( AttributeTargets.All, AllowMultiple = true )]
  public sealed class UiNameAttribute : Attribute
    {

    #region Attributes

    private readonly string _name;

    #endregion Attributes

    #region Properties

    public string Name
      {
      get { return _name; }
      }

    #endregion Properties

    #region Constructors

    public UiNameAttribute( string name)
      {
      _name = name;
      }

    #endregion Constructors

    }
  }
