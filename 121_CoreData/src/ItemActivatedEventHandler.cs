namespace Core.Data
{
   /// <summary>
   /// Event handler signature that returns bool indicating the row was committed.
   /// </summary>
   public delegate bool ItemActivatedEventHandler(object sender, ItemActivatedEventArgs e);
}
