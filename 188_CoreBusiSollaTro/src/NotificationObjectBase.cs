/*
 * Forms the base of the notification tree. Each node keeps an ordered child list and, unless
 * overridden, renders HTML or plain text by appending its children's output in order to one shared
 * StringBuilder. The string overloads just create that buffer and return its contents. Images
 * walks the whole tree depth first to collect image nodes, and GetFontSize turns a relative step
 * into a pixel size for the styles that subclasses write.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System;
using Core.Sys;

namespace Core.Busi.SollaTro
{
  public abstract class NotificationObjectBase : INotificationObject
  {
    #region Fields

    protected const String FONT_FAMILY_STANDARD = "Calibri,Tahoma,Segoe UI,Arial,Sans-serif";
    protected const String FONT_FAMILY_FORMAL = "Times New Roman,Serif";

    private const Int32 FONT_SIZE_PIXELS_STANDARD = 16;
    private const Int32 FONT_SIZE_MIN_ADJ_VAL = -20;
    private const Int32 FONT_SIZE_MAX_ADJ_VAL = 20;

    #endregion

    #region Instance Constructor/Destructor

    protected NotificationObjectBase()
    {
      InternalChildren = new List<INotificationObject>();
    }

    #endregion

    #region Public Properties

    [NotNull]
    protected List<INotificationObject> InternalChildren { get; private set; }

    public virtual IList<INotificationObject> Children
    {
      // Children is a read-only view over the same list, so outside code cannot add nodes;
      // subclasses fill InternalChildren, usually in their constructors.
      get { return new ReadOnlyCollection<INotificationObject>(InternalChildren); }
    }

    [NotNull]
    public virtual IList<NotificationImage> Images
    {
      get
      {
        List<NotificationImage> result = new List<NotificationImage>();

        GetImages(result);

        return result;
      }
    }

    #endregion

    #region Public Methods

    public String GetHtml()
    {
      StringBuilder buffer = new StringBuilder();

      GetHtml(buffer);

      return buffer.ToString();
    }

    public virtual void GetHtml(StringBuilder result)
    {
      foreach (INotificationObject child in Children)
      {
        child.GetHtml(result);
      }
    }

    public String GetPlainText()
    {
      StringBuilder buffer = new StringBuilder();

      GetPlainText(buffer);

      return buffer.ToString();
    }

    public virtual void GetPlainText(StringBuilder result)
    {
      foreach (INotificationObject child in Children)
      {
        child.GetPlainText(result);
      }
    }

    public virtual void GetImages(IList<NotificationImage> images)
    {
      images = images ?? new List<NotificationImage>();

      foreach (INotificationObject child in Children)
      {
        // An image child is recorded before its own subtree is searched, so images come out in
        // document order.
        NotificationImage image = child as NotificationImage;

        if (image != null)
        {
          images.Add(image);
        }

        child.GetImages(images);
      }
    }

    #endregion

    #region Protected Methods

    protected String GetFontSize()
    {
      return GetFontSize(0);
    }

    protected String GetFontSize(Int32 adjustment)
    {
      adjustment = Math.Max(adjustment, FONT_SIZE_MIN_ADJ_VAL);
      adjustment = Math.Min(adjustment, FONT_SIZE_MAX_ADJ_VAL);

      const Int32 FONT_SIZE_HACK_ADJUSTMENT = 5;

      // After clamping to -20..20, integer arithmetic computes (16 * adjustment + 165) / 10: 0
      // gives 16px, 1 gives 18px and -1 gives 14px.
      Int32 sizeInPixels = ((FONT_SIZE_PIXELS_STANDARD * adjustment) + 160) + FONT_SIZE_HACK_ADJUSTMENT;

      Int32 sizeInStandardLocale = sizeInPixels / 10;

      return sizeInStandardLocale + "px";
    }

    #endregion
  }
}
