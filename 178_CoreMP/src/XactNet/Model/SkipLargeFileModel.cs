namespace Core.MP.XactNet.Model
{
  using Core.Data;
  using Core.Data.Res;
  using Core.Sys;
  using Busi.SmartObjects;

  /// <summary>
  /// Model to handle showing and setting up the Large file warning
  /// </summary>
  public class SkipLargeFileModel : IModel
  {
    #region -- Properties --
    /// <summary>
    /// The display message indicating of the number of record that were skipped, formated
    /// </summary>
    ///
    /// <value>
    /// A display string.
    /// </value>
    public string Message { get; private set; }
    #endregion -- Properties --

    #region -- Constructor --
    /// <summary>
    /// The size arrives already formatted as text and is placed into the warning unchanged,
    /// alongside the type description.
    /// </summary>
    public SkipLargeFileModel( string size, TypeInfo type )
    {
      this.Message = RS
        .XNET_LARGE_FILE_WARNING(type.Description, size);
    } 
    #endregion -- Constructor --
  }
}
