// Written from callers: the rest of the partial ProfileDataTypeBase (ProfileDataKey.cs), which the tree lacks.
// ProfileDataType/GlobalProfileDataType(string key) hand a stored Key (Ixrerio.Db.Tables reads it from the
// type column) to the constructor below, and ProfileData2Key sorts by Compare.
using System;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   public abstract partial class ProfileDataTypeBase<T, E>
   {
      /// <summary>
      /// Reads back a Key: the mapped name of Type followed by Additional. The longest leading text that the map
      /// knows is the type and what follows is Additional (null when nothing follows); a key whose start the map
      /// does not know gives the map's unknown value with the whole key as Additional.
      /// </summary>
      protected ProfileDataTypeBase( [NotNull] ITypeStringMap< E > map, [NotNull] string key )
      {
         for( int length = key.Length; length > 0; length-- )
         {
            E type = map.GetType( key.Substring( 0, length ) );
            if( !Equals( type, map.UnknownValue ) )
            {
               Type = type;
               Additional = length < key.Length ? key.Substring( length ) : null;
               return;
            }
         }
         Type = map.UnknownValue;
         Additional = key.Length > 0 ? key : null;
      }

      /// <summary>
      /// Orders by Type, then by Additional (ordinal); null sorts first.
      /// </summary>
      public static int Compare( ProfileDataTypeBase<T, E> a, ProfileDataTypeBase<T, E> b )
      {
         if( ReferenceEquals( a, b ) )
            return 0;
         if( a == null )
            return -1;
         if( b == null )
            return 1;
         int result = a.Type.CompareTo( b.Type );
         if( result != 0 )
            return result;
         return string.Compare( a.Additional, b.Additional, StringComparison.Ordinal );
      }
   }
}
