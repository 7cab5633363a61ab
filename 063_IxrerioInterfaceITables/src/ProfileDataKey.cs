/*
 * Defines typed keys for profile data. A generic base pairs an enum type with optional extra text
 * and turns the two into a string key through a type-to-string map that each subclass supplies.
 * GlobalProfileDataType binds that base to the global enum and to a static map built on first use.
 * GlobalProfileDataKey adds a profile and a code to the type, and the selection item adds a
 * description for lists.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   //
   // Types
   //

   [Serializable]
   [DataContract]
   public abstract partial class ProfileDataTypeBase<T, E> : IEquatable< ProfileDataTypeBase<T, E> >
      where T : ITypeStringMap< E >
      where E : IComparable
   {
      [DataMember]
      public E Type { get; set; }
      [DataMember]
      public string Additional { get; set; }

      /// <summary>
      /// Subclasses return the map that BaseKey and Key read from, and it must not be null.
      /// </summary>
      [NotNull]
      protected abstract ITypeStringMap< E > Map();

      protected ProfileDataTypeBase( E type )
      { Type = type; }

      protected ProfileDataTypeBase( E type, string additional )
      {
         Type = type;
         Additional = additional;
      }

      /// <summary>
      /// The mapped string for Type alone, without Additional.
      /// </summary>
      [CanBeNull]
      public string BaseKey { get { return Map().GetString( Type ); } }

      [NotNull]
      public string Key { get
      {
         // Additional is lower-cased and appended: CustomDocument with additional "Invoice" gives
         // "CustomDocumentinvoice", and a null or empty Additional leaves just the mapped string.
         return string.Format( "{0}{1}",
            Map().GetString( Type ),
            string.IsNullOrEmpty( Additional ) ? string.Empty : Additional.ToLower() );
      }}

      public override bool Equals( object obj )
      {
         if( ReferenceEquals( null, obj ) )
            return false;
         if( ReferenceEquals( this, obj ) )
            return true;
         // The runtime types must match exactly, so two different subclasses are never equal, even
         // with the same Type and Additional.
         if( obj.GetType() != GetType() )
            return false;
         return Equals( (ProfileDataTypeBase<T, E>)obj );
      }

      public bool Equals( ProfileDataTypeBase<T, E> other )
      {
         if( ReferenceEquals( null, other ) )
            return false;
         if( ReferenceEquals( this, other ) )
            return true;
         // Additional is compared case-sensitively here, so "A" and "a" build the same Key yet the
         // objects are not equal.
         return Equals( other.Type, Type ) && Equals( other.Additional, Additional );
      }

      public override int GetHashCode()
      {
         // unchecked lets the multiply and xor wrap on overflow instead of throwing, and the hash
         // uses the same two fields that Equals compares.
         unchecked
         {
            return ( Type.GetHashCode() * 397 ) ^ ( Additional != null ? Additional.GetHashCode() : 0 );
         }
      }
   }

   [Serializable]
   [DataContract]
   public class GlobalProfileDataType : ProfileDataTypeBase<GlobalProfileDataTypes, GlobalProfileDataTypeEnum>
   {
      public GlobalProfileDataType(GlobalProfileDataTypeEnum type) : base(type)
      { }

      public GlobalProfileDataType(GlobalProfileDataTypeEnum type, string additional) : base(type, additional)
      { }

      public GlobalProfileDataType([NotNull]string key) : base(GlobalProfileDataTypes.Map, key) 
      { }

      protected override ITypeStringMap< GlobalProfileDataTypeEnum > Map()
      { return GlobalProfileDataTypes.Map; }
   }

   public class GlobalProfileDataTypes : ITypeStringMap< GlobalProfileDataTypeEnum >
   {
      //
      // Private Members
      //

      private static TypeStringMap< GlobalProfileDataTypeEnum > _map;

      //
      // Constructors
      //
      
      public GlobalProfileDataTypes()
      {
      } // GlobalProfileDataTypes

      //
      // Business Methods
      //

      [NotNull]
      public static TypeStringMap< GlobalProfileDataTypeEnum > Map
      {
         get
         {
            // The map is built on first access and then cached. Unknown is the fallback value, and
            // CustomDocument is the only mapping added.
            if( _map == null )
            {
               _map = new TypeStringMap< GlobalProfileDataTypeEnum >( GlobalProfileDataTypeEnum.Unknown );

               _map.Add( GlobalProfileDataTypeEnum.CustomDocument, "CustomDocument" );
            }
            return _map;
         }
      } // Map

      #region ITypeStringMap Members

      /// <summary>
      /// These instance members pass straight through to the static map, which lets this class
      /// serve as the ITypeStringMap type argument of the base.
      /// </summary>
      public GlobalProfileDataTypeEnum UnknownValue
      { 
         get 
         { 
            return Map.UnknownValue; 
         } 
      } // UnknownValue

      public GlobalProfileDataTypeEnum GetType(string text)
      { 
         return Map.GetType(text); 
      } // GetType

      public string GetString(GlobalProfileDataTypeEnum type)
      { 
         return Map.GetString(type); 
      } // GetString

      #endregion
   } // GlobalProfileDataTypes

   [Serializable]
   [DataContract]
   public class GlobalProfileDataKey
   {
      public GlobalProfileDataKey()
      { }

      public GlobalProfileDataKey([CanBeNull] string profile, [CanBeNull] GlobalProfileDataType type,
         [CanBeNull] string code)
      {
         Profile = profile;
         Type = type;
         Code = code;
      } // GlobalProfileDataKey

      [DataMember]
      public string Profile { get; set; }
      [DataMember]
      public GlobalProfileDataType Type { get; set; }
      [DataMember]
      public string Code { get; set; }
   } // GlobalProfileDataKey

   [Serializable]
   [DataContract]
   public class GlobalProfileDataSelectionItem : GlobalProfileDataKey
   {
      /// <summary>
      /// A list row: the key fields plus a description for display.
      /// </summary>
      public GlobalProfileDataSelectionItem([CanBeNull] string profile, [CanBeNull] GlobalProfileDataType type,
         [CanBeNull] string code, [CanBeNull] string desc) : base(profile, type, code)
      {
         Desc = desc;
      } // GlobalProfileDataSelectionItem

      // DataContract properties must have both get and set semantics.
      [DataMember]
      public string Desc { get; set; }
   } // GlobalProfileDataSelectionItem
}
