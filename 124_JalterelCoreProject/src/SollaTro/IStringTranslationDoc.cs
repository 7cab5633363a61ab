namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents a string value translation for a given LCID
   /// </summary>
   public interface IStringTranslationDoc
   {
      /// <summary>
      /// Gets or sets the 4 character LCID string
      /// </summary>
      string LCID
      {
         // The LCID is kept as a 4 character string, not a number.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the string value
      /// </summary>
      string Value
      {
         // One translated value for each LCID entry.
         get;
         set;
      }
   }
}
