using System;

namespace Core.Sys
{
  /// <summary>
  /// Plain menu description; visibility and enabled state are set only by the parameterised
  /// constructors. The default constructor leaves both false.
  /// </summary>
  public class XwMenuItem
  {
    private String _text;
    private String _shortcutText;
    private System.Int32 _cmd;
    private Boolean _visible;
    private Boolean _enabled;
    private Boolean _checked;
    private System.Int32 _mergeOrder;
    private XwMenu _subItems;


    /// <summary>
    /// Gets or sets Text Visible in the menu
    /// Disable with no text (blank line)
    /// </summary>
    public String Text
    {
      get { return _text; }
      set { _text = value; }
    }

    /// <summary>
    /// Displays shortcut
    /// </summary>
    public String ShortcutText
    {
      get { return _shortcutText; }
      set { _shortcutText = value; }
    }

    /// <summary>
    /// Gets or sets Menu ID
    /// </summary>
    public System.Int32 Command
    {
      get { return _cmd; }
      set { _cmd = value; }
    }

    /// <summary>
    /// Gets or sets Visible
    /// </summary>
    public Boolean Visible
    {
      get { return _visible; }
      set { _visible = value; }
    }

    /// <summary>
    /// Gets or sets Enabled
    /// </summary>
    public Boolean Enabled
    {
      get { return _enabled; }
      set { _enabled = value; }
    }

    /// <summary>
    /// Gets or sets Checked
    /// </summary>
    public Boolean Checked
    {
      get { return _checked; }
      set { _checked = value; }
    }

    /// <summary>
    /// Gets or sets MergeOrder
    /// </summary>
    public System.Int32 MergeOrder
    {
      get { return _mergeOrder; }
      set { _mergeOrder = value; }
    }

    public XwMenu SubItems
    {
      get { return _subItems; }
      set { _subItems = value; }
    }

    public XwMenuItem() { }

    /// <summary>
    /// <see>ShortcutText</see>
    /// <see>Text</see><seealso>XwMenu</seealso>
    /// </summary>
    public XwMenuItem(string text, string shortcutText, int cmd, int mergeOrder)
    {
      _text = text;
      _shortcutText = shortcutText;
      _cmd = cmd;
      _mergeOrder = mergeOrder;
      _visible = true;
      _enabled = true;
    }

    /// <summary>
    /// <see>MergeOrder</see>
    /// </summary>
    public XwMenuItem(int mergeOrder)
    {
      // Seperator
      _text = "-";
      _mergeOrder = mergeOrder;
      _shortcutText = String.Empty;
      _visible = true;
      _enabled = true;
    }

    /// <summary>
    /// submenu
    /// </summary>
    public XwMenuItem(string text, int mergeOrder, XwMenu submenu)
    {
      _text = text;
      _mergeOrder = mergeOrder;
      _subItems = submenu;
      _shortcutText = String.Empty;
      _visible = true;
      _enabled = true;
    }
  };

}
