/*
 * Holds one shared drag state, a payload object and a started flag, reached through GetInstance;
 * callers set and clear both themselves.
 */
namespace Core.MP.Model
{
  public class DragAndDrop
  {
    #region Fields
    private static DragAndDrop _dragAndDrop;
    #endregion

    #region Constructor
    /// <summary>
    /// Private, so GetInstance is the only way to get an instance.
    /// </summary>
    private DragAndDrop()
    {
    }
    #endregion

    #region Methods
    #region Static Methods
    public static DragAndDrop GetInstance()
    {
      return _dragAndDrop ?? (_dragAndDrop = new DragAndDrop());
    }
    #endregion
    #endregion

    #region Properties
    public object Payload { get; set; }
    public bool IsDragInitialized { get; set; }
    #endregion
  }
}
