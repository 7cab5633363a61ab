namespace Core.Data
{
  /// <summary>
  /// Event handler signature that returns bool indicating the row was committed.
  /// </summary>
  public delegate bool MILItemActivatedEventHandler(object sender, MILItemActivatedEventArgs e);
}
