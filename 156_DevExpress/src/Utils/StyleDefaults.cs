/*
 * Holds built-in style definitions and applies them to a named style table. StyleDefaultsHelper
 * registers each StyleDefaults entry in the ViewStyleHashtable under its creator name and copies
 * default values into a style when asked. It marks the built-in styles internal, makes sure
 * ViewStyles lists every default name, and during serialization decides whether a built-in style
 * has changed from its defaults. StyleDefaults copies its fields onto a ViewStyle, and
 * StyleDefaultsEx adds a second back color and a gradient mode for ViewStyleEx targets.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Utils {
 public class StyleDefaultsHelper {
  private ViewStyleHashtable styles;
  private ViewStyles viewStyles;
  private StyleDefaults[] defaultStyles;
  public StyleDefaultsHelper(string creatorName, ViewStyleHashtable styles, ViewStyles viewStyles, StyleDefaults[] defaultStyles) {
   this.creatorName = creatorName;
   this.styles = styles;
   this.viewStyles = viewStyles;
   this.defaultStyles = defaultStyles;
  }

  string creatorName;
  public virtual string CreatorName { get { return creatorName; } set { creatorName = value; } }

  public virtual ViewStyleHashtable Styles { get { return styles; } }
  public virtual ViewStyles ViewStyles { get { return viewStyles; } }
  public virtual StyleDefaults[] DefaultStyles { get { return defaultStyles; } set { defaultStyles = value; } }

  public virtual void RegisterDefaultStyles(bool refresh) {
   for(int i = 0; i < DefaultStyles.Length; i++) {
    AddStyle(DefaultStyles[i], refresh);
   }
  }

  /// <summary>
  /// A style missing from the table is created under CreatorName and always gets the default
  /// values; an existing one is only marked internal and keeps its values unless refresh is true.
  /// </summary>
  public virtual void AddStyle(StyleDefaults def, bool refresh) {
   ViewStyle info = Styles[def.Name];
   if(info == null) {
    info = Styles.Add(def.Name, CreatorName);
    refresh = true;
   } else {
    info.SetStyleAsInternal();
   }
   AddStyle(info, refresh);
  }

  /// <summary>
  /// Finds the first default whose Name equals the style's name by a linear search; with refresh
  /// false, a null style or no matching default, the style is left unchanged.
  /// </summary>
  public virtual void AddStyle(ViewStyle s, bool refresh) {
   if(!refresh) return;
   if(s == null) return;
   StyleDefaults def = null;
   foreach(StyleDefaults d in DefaultStyles) {
    if(d.Name == s.StyleName) {def = d; break;}
   } 
   if(def == null) return;
   s.BeginUpdate();
   def.AssignTo(s);
   s.SetStyleAsInternal();
   s.CancelUpdate();
  }

  /// <summary>
  /// Each default name is added to ViewStyles, with itself as the value, if it is absent; the
  /// second pass marks as internal only those defaults that already exist in Styles and skips the
  /// missing ones.
  /// </summary>
  public virtual void CheckViewStylesLoaded() {
   for(int i = 0; i < DefaultStyles.Length; i++) {
    if(!ViewStyles.ContainsKey(DefaultStyles[i].Name))
     ViewStyles.Add(DefaultStyles[i].Name, DefaultStyles[i].Name);
   }
   for(int i = 0; i < DefaultStyles.Length; i++) {
    ViewStyle info = Styles[DefaultStyles[i].Name];
    if(info != null)  info.SetStyleAsInternal();
   }
  }

  /// <summary>
  /// Deletable styles and styles from another creator leave NeedSerialize as the caller set it. For
  /// this creator's styles, a fresh style of the same name is filled with defaults and compared, so
  /// a style that still equals its defaults is not written; if no default has that name, the
  /// comparison is against the fresh, unfilled style.
  /// </summary>
  public void OnCheckIsNeedSerializeStyle(object sender, CheckIsNeedSerializeStyleEventArgs e) {
   if(e.Style == null) return;
   if(e.Style.CanDelete) return;
   ViewStyle def = Styles.CreateStyle(e.Style.StyleName, "");
   if(e.Style.StyleCreator == CreatorName) {
    AddStyle(def,true);
    e.NeedSerialize = ! def.IsFieldsEqualTo(e.Style);
   }
  }
 }

 public class StyleDefaults {
  public string Name;
  public bool WordWrap;
  public Color BackColor, ForeColor;
  public HorzAlignment HAlignment;
  public VertAlignment VAlignment;
  public StyleOptions Options;
  public bool DrawFocusRect;
  public bool DrawEndEllipsis;
  public string ParentStyleName;
  public FontStyle FontStyle;
  public StyleDefaults(string name, Color foreColor, Color backColor, 
   HorzAlignment hal, VertAlignment val, StyleOptions options, 
   bool wordWrap, bool drawFocusRect, bool drawEndEllipsis, string parentName) : this(name, foreColor, backColor,
    hal, val, options, wordWrap, drawFocusRect, drawEndEllipsis, parentName, FontStyle.Regular) {
  }
  public StyleDefaults(string name, Color foreColor, Color backColor, 
   HorzAlignment hal, VertAlignment val, StyleOptions options, 
   bool wordWrap, bool drawFocusRect, bool drawEndEllipsis, string parentName, FontStyle fstyle) {
   FontStyle = fstyle;
   Name = name;
   ForeColor = foreColor; BackColor = backColor;
   HAlignment = hal; VAlignment = val; Options = options;
   DrawFocusRect = drawFocusRect; DrawEndEllipsis = drawEndEllipsis;
   WordWrap = wordWrap;
   ParentStyleName = parentName;
  }

  /// <summary>
  /// Fills in the rest with default vertical alignment, the shared default options, word wrap,
  /// focus rectangle and end ellipsis off, and an empty parent name.
  /// </summary>
  public StyleDefaults(string name, Color foreColor, Color backColor, HorzAlignment hal
  ) : this(name, foreColor, backColor, hal, VertAlignment.Default, DefaultOptions, false, false, false, "") {
  }

  public StyleDefaults(string name, Color foreColor, Color backColor, HorzAlignment hal, VertAlignment val
  ) : this(name, foreColor, backColor, hal, val, DefaultOptions, false, false, false, "") {
  }

  static StyleOptions DefaultOptions { get { return ViewStyle.DefaultStyleOptions; } }

  /// <summary>
  /// Reset runs first so every field starts from its default; the default font is then replaced by
  /// one with the wanted FontStyle only when its style differs.
  /// </summary>
  public virtual void AssignTo(ViewStyle s) {
   s.BeginUpdate();
   try {
    s.Reset();
    s.Font = ViewStyle.DefaultFont;
    if(s.Font.Style != this.FontStyle) 
    s.Font = new Font(s.Font, this.FontStyle);
   s.ForeColor = ForeColor; s.BackColor = BackColor;
    s.HAlignment = HAlignment; s.VAlignment = VAlignment;
    s.Options = Options; s.DrawFocusRect = DrawFocusRect;
    s.WordWrap = WordWrap;
    s.DrawEndEllipsis = DrawEndEllipsis;
    s.ParentStyleName = ParentStyleName;
   } finally {
    s.CancelUpdate();
   }
  }
 }

 public class StyleDefaultsEx : StyleDefaults {
  public Color BackColor2;
  public LinearGradientMode GradientMode;

  public StyleDefaultsEx(string name, Color foreColor, Color backColor, 
   HorzAlignment hal, VertAlignment val, StyleOptions options, 
   bool wordWrap, bool drawFocusRect, bool drawEndEllipsis, string parentName, Color backColor2) : this(name, foreColor, backColor,
    hal, val, options, wordWrap, drawFocusRect, drawEndEllipsis, parentName, FontStyle.Regular, backColor2, LinearGradientMode.Horizontal) {
   
   }

  public StyleDefaultsEx(string name, Color foreColor, Color backColor, 
   HorzAlignment hal, VertAlignment val, StyleOptions options, 
   bool wordWrap, bool drawFocusRect, bool drawEndEllipsis, string parentName, Color backColor2, LinearGradientMode gradient) 
   : this(name, foreColor, backColor,
    hal, val, options, wordWrap, drawFocusRect, drawEndEllipsis, parentName, FontStyle.Regular, backColor2, gradient) {
  }

  public StyleDefaultsEx(string name, Color foreColor, Color backColor, 
   HorzAlignment hal, VertAlignment val, StyleOptions options, 
   bool wordWrap, bool drawFocusRect, bool drawEndEllipsis, string parentName, FontStyle fstyle, 
   Color backColor2, LinearGradientMode gradient) : 
   base(name, foreColor, backColor, 
   hal, val, options, wordWrap, drawFocusRect, drawEndEllipsis, parentName, fstyle) {
    BackColor2 = backColor2;
    GradientMode = gradient;
   }

  /// <summary>
  /// Base values are applied first; the gradient fields are set only when the target is a
  /// ViewStyleEx, so a plain ViewStyle receives just the base fields.
  /// </summary>
  public override void AssignTo(ViewStyle s) {
   s.BeginUpdate();
   try {
    base.AssignTo(s);
    ViewStyleEx sex = s as ViewStyleEx;
    if(sex != null) {
     sex.BackColor2 = BackColor2;
     sex.GradientMode = GradientMode;
    }
   } finally {
    s.CancelUpdate();
   }
  }
 }
}
