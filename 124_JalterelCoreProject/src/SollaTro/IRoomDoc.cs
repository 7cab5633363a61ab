namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents the room document
   /// </summary>
   public interface IRoomDoc
   {
      /// <summary>
      /// Gets or sets the ID
      /// </summary>
      int ID
      {
         // An integer ID, separate from Name, so two rooms can share a display name.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the name
      /// </summary>
      string Name
      {
         get;
         set;
      }

      /// <summary>
      /// Gets the item document
      /// </summary>
      IItemsDoc Items
      {
         // Items, settings and images have no setters; each room owns its own instances and
         // changes them in place.
         get;
      }

      /// <summary>
      /// Gets the room settings
      /// </summary>
      IRoomSettingsDoc Settings
      {
         get;
      }

      /// <summary>
      /// Gets the images
      /// </summary>
      IImagesDoc Images
      {
         get;
      }
   }
}
