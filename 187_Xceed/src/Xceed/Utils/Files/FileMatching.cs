/*
 * Matches a file name against a wildcard pattern with '*' and '?', walking both strings from their
 * last character toward the first by recursion. A star sets a flag that lets the pattern elements
 * to its left slide over extra name characters, which is how one star absorbs any run.
 */
using System;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Files
{
  internal class FileMatching
  {
    /// <summary>
    /// Starts at the last index of each string; an empty name or pattern enters as -1, meaning
    /// already used up.
    /// </summary>
    public static bool MatchName( string fileName, string wildcards, bool caseSensitive )
    {
      if( fileName == null )
        throw new ArgumentNullException( "fileName" );

      if( wildcards == null )
        throw new ArgumentNullException( "wildCards" );

      return RecursiveMatchName( fileName, wildcards, fileName.Length - 1, wildcards.Length - 1, false, caseSensitive );
    }


    /// <summary>
    /// Positions count down and -1 means used up; onWildCard is true while a star to the right may
    /// still absorb name characters.
    /// </summary>
    internal static bool RecursiveMatchName( string fileName, string wildcards, int posFileName, int posWildcards, bool onWildCard, bool caseSensitive )
    {
      if( fileName == null )
        throw new ArgumentNullException( "fileName" );

      if( wildcards == null )
        throw new ArgumentNullException( "wildCards" );

      if( posFileName >= fileName.Length )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "posFileName", posFileName, "The position in the file name exceeds the file name's length." );

      if( posWildcards >= wildcards.Length )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "posWildcards", posWildcards, "The position in the wildcard exceeds the wildcard's length." );

      // Pattern used up: success needs the name used up too, or onWildCard, which here can only
      // come from a '*' at index 0 absorbing the leftover prefix.
      if( posWildcards < 0 )
      {
        if( ( posFileName < 0 ) || onWildCard )
          return true;

        return false;
      }

      // Once the name is used up, only '*' characters may remain in the pattern.
      if( posFileName < 0 )
        return ( wildcards[ posWildcards ] == '*' ) && RecursiveMatchName( fileName, wildcards, posFileName, posWildcards - 1, true, caseSensitive );

      switch( wildcards[ posWildcards ] )
      {
        // A star consumes no character itself; it only turns on onWildCard for the elements to its
        // left.
        case '*':
          return RecursiveMatchName( fileName, wildcards, posFileName, posWildcards - 1, true, caseSensitive );

        case '?':
          // '?' takes any one character; if the rest fails while under a star, one name character
          // is skipped and the '?' retried.
          if( RecursiveMatchName( fileName, wildcards, posFileName - 1, posWildcards - 1, false, caseSensitive ) )
            return true;
          else if( onWildCard )
            return RecursiveMatchName( fileName, wildcards, posFileName - 1, posWildcards, true, caseSensitive );
          else
            return false;

        default:
          // Case-insensitive mode compares char.ToUpper of both characters. Trace "abc" against
          // "a*": the star sets the flag, 'a' fails against 'c' and 'b', each skipped, then
          // matches 'a' with both strings used up.
          if( ( fileName[ posFileName ] == wildcards[ posWildcards ] ) ||
            ( ( caseSensitive == false ) &&
            ( char.ToUpper( fileName[ posFileName ] ) == char.ToUpper( wildcards[ posWildcards ] ) ) ) )
            {
              if( RecursiveMatchName( fileName, wildcards, posFileName - 1, posWildcards - 1, false, caseSensitive ) )
                return true;
              else if( onWildCard )
                return RecursiveMatchName( fileName, wildcards, posFileName - 1, posWildcards, true, caseSensitive );
              else
                return false;
            }
            else
            {
              return onWildCard && RecursiveMatchName( fileName, wildcards, posFileName - 1, posWildcards, true, caseSensitive );
            }
      } //switch
    } //RecursiveMatchName
  }
}
