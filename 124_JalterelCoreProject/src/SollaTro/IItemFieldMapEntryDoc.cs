namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents an entry within an item field mappings collection.
   /// </summary>
   public interface IItemFieldMapEntryDoc
   {
      /// <summary>
      /// Gets or sets the name of the field to map.
      /// </summary>
      string FieldName
      {
         // Only the field name can be replaced; the mapped value is exposed read-only, so callers
         // change its translations in place.
         get;
         set;
      }

      /// <summary>
      /// Gets the value to which the field should be mapped.
      /// </summary>
      ILocalizedStringDoc MappedValue
      {
         // No setter, so an entry always keeps the same localized value object for its lifetime.
         get;
      }
   }
}
