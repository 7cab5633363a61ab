using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
  using TagFilter = Jalterel.Core.Pricelist.TagFilter;

  /// <summary>
  /// Holds the tag filters and the AND/OR flag, parsed from and written back to one flat string.
  /// The format is "AND¦f1^f2^…", and each f has six pipe-separated fields.
  /// </summary>
  public class TagFilterCollection
  {
    // Members
    private List<TagFilter> _filters = new List<TagFilter>();

    // Constructors
    public TagFilterCollection( string source )
    {
      FromString( source );
    }

    // Public Methods
    public void FromString( string source )
    {
      // The existing filters are cleared first, so a null or empty source leaves an empty
      // collection. FilterAnd keeps whatever value it had before.
      _filters.Clear();

      if ( String.IsNullOrEmpty( source ) )
        return;

      // The ¦ & � need to stay.
      // Wrongly mapped chars: pipe: � (vs ¦)
      string[] info = source.Split( '¦' );
      // The source must split into exactly two parts, the AND/OR flag and the filter list. If the
      // '¦' split does not give that, the alternative separator character is tried.
      if (info == null || info.Length != 2)
      {
        info = source.Split('�');
        // If neither separator splits the source into exactly two parts, a FormatException is
        // thrown.
        if(info == null || info.Length != 2)
          throw new FormatException( "Filter collection is improperly formatted." );
      }

      // Extract the filter value.
      if (info[0] == "AND")
        FilterAnd = true;
      else
        FilterAnd = false;

      // Now extract each individual filter.
      foreach ( string filterString in info[1].Split('^') )
      {
        // A malformed filter throws here. Filters parsed before it stay in the collection.
        TagFilter tf = TagFromString( filterString );
        _filters.Add( tf );
      }
    }


    /// <summary>
    /// The output is "Name|TargetType int|FilterType int|True/False|Criteria1|Criteria2", for
    /// example "Roof|0|2|False|a|b". Criteria containing '|' or '^' would break the round trip.
    /// </summary>
    public static string TagFilterToString( TagFilter filter )
    {
      return filter.TargetName + "|"
           + ((int)filter.TargetType).ToString() + "|"
           + ((int)filter.FilterType).ToString() + "|"
           + filter.Negate.ToString() + "|"
           + filter.Criteria1 + "|"
           + filter.Criteria2;
    }


    /// <summary>
    /// Only TargetName, FilterType and the count of pipes are enforced. A TargetType that does not
    /// parse falls back to Activity.
    /// </summary>
    public static TagFilter TagFromString( string source )
    {
      TagFilter filter = new TagFilter();
      if (source == null || source.Length < 2)
        throw new FormatException( "Source cannot be null or contain less than 2 chars" );

      // Find the first index of the pipe delimiter
      const char pipe = '|';
      int x = source.IndexOf( pipe );
      // Get the target name.
      if (x < 0)
        throw new FormatException( "No pipe delimiter found." );

      filter.TargetName = source.Substring( 0, x );
      if (filter.TargetName.Length == 0)
        throw new FormatException( "No tag name found." );

      // Find the second index of the pipe.
      int y = source.IndexOf( pipe, x + 1 );
      if (y < 0)
        throw new FormatException( "No second pipe delimiter found." );

      // Get the target type.
      int result;
      // This reads the text between the first and second pipe. An empty or non-numeric field gives
      // Activity rather than an error.
      if (Int32.TryParse( source.Substring( x + 1, y - (x + 1) ), out result ))
        filter.TargetType = (TagTypeEnum)result;
      else
        filter.TargetType = TagTypeEnum.Activity;

      // Find the third index of the pipe.
      x = y;
      y = source.IndexOf( pipe, x + 1 );
      if (y < 0)
        throw new FormatException( "No third pipe delimiter found." );

      // Get the ComparisonEnum.
      if (Int32.TryParse( source.Substring( x + 1, y - (x + 1) ), out result ))
        filter.FilterType = (ComparisonEnum)result;
      else
        throw new FormatException( "Cannot find TagFilter." );


      // Find the fourth index of the pipe.
      x = y;
      // Any text other than exactly bool.TrueString, such as "true" in lower case, reads as not
      // negated.
      y = source.IndexOf( pipe, x + 1 );

      if (y < 0)
        throw new FormatException( "No fourth pipe delimiter found." );

      // Get the negate bool.
      if (source.Substring( x + 1, y - (x + 1) ) == bool.TrueString)
        filter.Negate = true;
      else
        filter.Negate = false;

      // Find the fifth index of the pipe.
      x = y;
      // Criteria2 is everything after the fifth pipe, so it may itself contain pipes.
      y = source.IndexOf( pipe, x + 1 );

      if (y < 0)
        throw new FormatException( "No fourth pipe delimiter found." );

      // Get the first criteria.
      filter.Criteria1 = source.Substring( x + 1, y - (x + 1) );

      // Get the final criteria.
      filter.Criteria2 = source.Substring( y + 1 );
      return filter;
    }

    public override string ToString()
    {
      // An empty collection serializes to "" and drops the AND/OR flag. FromString then accepts
      // that empty string back.
      if(_filters.Count == 0)
        return "";
      string flatList = "";

      foreach(TagFilter filter in _filters)
      {
        string flatFilter = TagFilterToString(filter);

        // Add it to the flat list.
        if(flatList.Length == 0)
          flatList += flatFilter;
        else
          flatList += "^" + flatFilter;
      }


      // Add the and/or flag to the front.
      if (FilterAnd)
        flatList = "AND¦" + flatList;
      else 
        flatList = "OR¦" + flatList;

      return flatList;
    }


    // Properties
    public List<TagFilter> Items
    {
      get
      {
        return _filters ?? (_filters = new List<TagFilter>());
      }
    }


    public bool FilterAnd
    {
      get; set;
    }
  }
}
