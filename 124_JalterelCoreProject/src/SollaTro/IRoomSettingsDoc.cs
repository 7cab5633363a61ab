namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents the room settings document
   /// </summary>
   public interface IRoomSettingsDoc
   {
      /// <summary>
      /// Gets or sets whether the user has enabled to the inventory room template from the IXRERIO UI
      /// </summary>
      bool InventoryTemplateVisible
      {
         // Set from the user's choice in the UI; it controls whether the inventory room template
         // is shown.
         get;
         set;
      }
      
      /// <summary>
      /// Gets or sets whether this room has been previously opened or not
      /// </summary>
      bool HasOpened
      {
         // Stays true after a room is first opened, so first-open handling can be told apart from
         // later opens.
         get;
         set;
      }
   }
}
