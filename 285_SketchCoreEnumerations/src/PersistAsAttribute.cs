/*
 * Attribute, allowed once per property, carrying the name of the field that property is persisted
 * as; the constructor fixes FieldName.
 */
using System;

namespace Sketch.CoreEnumerations
    {
    /// <summary>
    /// Names the field a property is persisted as.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property, AllowMultiple = false )]
    public sealed class PersistAsAttribute : Attribute
      {

      #region Properties

      public string FieldName
        {
        get { return _fieldName; }
        }

      #endregion Properties

      #region Fields

      /// <summary>
      /// The empty-string default is replaced by whatever the constructor receives.
      /// </summary>
      private string _fieldName = "";

      #endregion Fields

      #region Constructor

      public PersistAsAttribute( string fieldName )
        {
        _fieldName = fieldName;
        }

      #endregion Constructor

      }

    }
