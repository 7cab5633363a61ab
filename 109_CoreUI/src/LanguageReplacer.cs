/*
 * Applies translated UI text to Windows Forms, WPF, Telerik and DevExpress controls, and
 * separately builds the language XML that such translations are written into. Replace picks a
 * handler by object type and looks up the dialog or menu entry by name in the current substitution
 * culture's document, which is loaded once per culture and cached. It then matches each entry to a
 * live control by name or by position and sets its text, items, column headers or tooltips. The
 * GenerateLanguageXML methods walk the same controls the other way, recording each translatable
 * string into a static document saved as lang.xml. Both paths must use the same names, positions
 * and nesting, so their matching rules have to change together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ContentControl = System.Windows.Controls.ContentControl;
using ItemsControl = System.Windows.Controls.ItemsControl;
using Label = System.Windows.Forms.Label;
using Core.Sys;
using System.Windows;
using System.Reflection;
using Telerik.Windows.Controls;
using System.Linq;
using Telerik.Windows.Controls.GridView;
using Core.Data;

namespace Core.UI {
    #region LanguageReplacer
    /// <summary>
    /// Every member is static, so the culture cache, the diagnosis flag and the generation document
    /// are process-wide state shared by every form that calls Replace.
    /// </summary>
    public class LanguageReplacer {
        /// <summary>
        /// Process-wide list exposed through Called. Assigning Called swaps the list instance, so a
        /// reference taken earlier keeps pointing at the old list.
        /// </summary>
        private static List<string> _called = new List<string>();

        /// <summary>
        /// Separator inside the Items and OrigItems strings, for example "Red|Green|Blue". Pieces
        /// are matched to list items, columns and original pieces purely by position, so their
        /// order matters.
        /// </summary>
        private const char ITEMS_SEP = '|';
        /// <summary>
        /// Reserved child-entry name under a tab control's entry. FillTabControlInfo writes a tab
        /// control's context menu under this name, and ReplaceTabControlAttributes reads it back
        /// from the same name.
        /// </summary>
        private const string CONTEXT_MENU_STRIP = "CONTEXT_MENU_STRIP";
        /// <summary>
        /// Marker stored as one piece of an Items string. It means this item keeps its English
        /// text, and GetItemPieces swaps it for the piece at the same index in OrigItems.
        /// </summary>
        internal const string SAME_AS_ENGLISH = "SAME_AS_ENGLISH";

        /// <summary>
        /// Document being built by the generation path and saved as lang.xml. It is separate from
        /// the per-culture documents in the cache, and it is created lazily by either
        /// GenerateLanguageXML overload.
        /// </summary>
        private static LanguageReplaceUIDoc _langDoc;

        #region Substitution Dictionary Caching
        /// <summary>
        /// Documents keyed by upper-cased culture string, so "en-gb" and "EN-GB" share one entry. A
        /// failed load is cached as an empty document, so the file is not looked for again until
        /// ResetCache.
        /// </summary>
        private static readonly Dictionary<string, LanguageReplaceUIDoc> _cachedLoadedCultures = new Dictionary<string, LanguageReplaceUIDoc>();
        #endregion

        /// <summary>
        /// Only StartDiagnosisMode turns this on, and nothing here turns it off. While it is set, a
        /// control with no dialog entry makes ReplaceControl throw instead of being skipped.
        /// </summary>
        public static bool DiagnosisMode { get; private set; }

        /// <summary>
        /// Clearing _langDoc makes the next GenerateLanguageXML call start a fresh document, or
        /// reload lang.xml from OutputDir.
        /// </summary>
        public static void StartDiagnosisMode()
        {
            _langDoc = null;
            DiagnosisMode = true;
        }

        /// <summary>
        /// Direct access to the shared list behind _called; the getter returns the live list, not a
        /// copy.
        /// </summary>
        public static List<string> Called {
            get { return _called; }
            set { _called = value; }
        }

        /// <summary>
        /// Resolves the document for the current culture on every access. Because the culture is
        /// read each time, a culture switch is picked up by the next Replace. Documents already
        /// cached are not reloaded, even if their files change.
        /// </summary>
        public static LanguageReplaceUIDoc LangReplDoc { 
            get {
                // get and cache
                LanguageReplaceUIDoc langReplDoc;
                // The key is the substitution culture, not the raw current culture, so all
                // cultures mapped to one substitute share one cached document.
                var subCulture = SysLang.GetSubstitutionCulture(Cultures.Current);
                // Upper-casing the key here and at the Add below keeps lookups case-insensitive
                // without a custom comparer.
                if (_cachedLoadedCultures.TryGetValue(subCulture.ToUpper(), out langReplDoc))
                {
                    return langReplDoc;
                }
                // When neither the culture file nor its base-culture file loads, an empty document
                // is cached instead. Every dialog lookup then fails, and controls keep their
                // built-in English text.
                if (!LoadCultureDoc(subCulture, out langReplDoc))
                {
                    langReplDoc = new LanguageReplaceUIDoc();
                }
                _cachedLoadedCultures.Add(subCulture.ToUpper(), langReplDoc);
                return langReplDoc;
            }
        }

        /// <summary>
        /// Folder for the generated lang.xml. When null, GenerateLanguageXML and
        /// SaveDiagnosticLanguageXML fall back to the root of drive C.
        /// </summary>
        public static string OutputDir { get; set; }

        /// <summary>
        /// The English text a XAML element shows (Ixrerio.UI.Global's fee views set it beside Text): the original that
        /// the element's entry in the language file is written for.
        /// </summary>
        public static readonly DependencyProperty ReplaceTextProperty =
            DependencyProperty.RegisterAttached("ReplaceText", typeof(string), typeof(LanguageReplacer), new PropertyMetadata(null));

        public static string GetReplaceText(DependencyObject element) { return (string)element.GetValue(ReplaceTextProperty); }

        public static void SetReplaceText(DependencyObject element, string value) { element.SetValue(ReplaceTextProperty, value); }

        /// <summary>
        /// Uses the runtime type's full name as the entry key. The language file must therefore
        /// have a dialog or menu entry named exactly like the class, including its namespace.
        /// </summary>
        public static void Replace([NotNull] object obj) {
            Replace(obj.GetType().ToString(), obj);
        }
        
        /// <summary>
        /// Entry point for both toolkits. The name selects the dialog or menu entry, and the
        /// object's type decides which walker applies it. Any other kind of object passes through
        /// unchanged.
        /// </summary>
        public static void Replace(string name, [NotNull] object obj) {
            // Telerik controls read their own built-in strings through
            // LocalizationManager.Manager. Installing a manager once, on first use, routes those
            // strings through the shared localization manager too.
            if (LocalizationManager.Manager == null)
            {
                LocalizationManager.Manager = new TelerikLocalizationManager();
            }

            var component = obj as Component;

            if (component != null) {
                // Form is tested before UserControl. Only forms get their caption replaced,
                // because ReplaceDialog passes hasTitle as true.
                if (component is Form) {
                    ReplaceDialog(name, component);
                }
                else if (component is UserControl || component is EmphasisLabel) {
                    ReplaceControl(name, component, false);
                }
                else {
                    var toolStrip = obj as ToolStrip;
                    if (toolStrip != null) {
                        ReplaceToolStrip(name, toolStrip);
                    }
                    else {
                        var menu = obj as Menu;
                        if (menu != null) {
                            ReplaceMenu(name, menu);
                        }
                    }
                }
            }
            else if (IsContentControl(obj)) {
                // A WPF ContentControl is treated like a dialog with a title. For a Window this
                // sets Title; for any other ContentControl, ReplaceDialogAttributes finds neither
                // a Form nor a Window and changes no title.
                ReplaceControl(name, obj, true);
            }
        }

        /// <summary>
        /// The WPF test stands in its own method, so Replace compiles where WPF's assembly is absent
        /// (Mono) and Windows Forms objects, which are Components, never reach it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsContentControl(object obj) {
            // The JIT compiles a method when it is first called. Keeping the only WPF type test in
            // this non-inlined method means the WPF type is resolved only when execution actually
            // reaches this line.
            return obj is ContentControl;
        }

        /// <summary>
        /// Returns null both when the entry is missing and when it is blocked. A non-null result
        /// means the title and child controls have been processed.
        /// </summary>
        private static LangReplDialogDoc ReplaceControl(string name, object control, bool hasTitle) {
            LangReplDialogDoc dialogDoc;
            if (!LangReplDoc.Dialogs.Get(name, out dialogDoc)) {  // Note: at the moment, the LANG*.XML *must* have an entry for every control. :(
                if (DiagnosisMode) throw new Exception("Dialog File Not Found in LANGxxx.XML file: " + name);
                return null;
            }

            // Return immediately if blocked - this allows callers to check the block status vs. repeating the same query.
            if (dialogDoc.BlockTranslation) return null;

            // The title pass runs before the controls pass. Both only read dialogDoc, so their
            // order matters only for any handlers that fire when properties change.
            if (hasTitle) {
                ReplaceDialogAttributes(control, dialogDoc);
            }
            // Walks the child entries and matches each one to a live control under this control by
            // name.
            ReplaceControlAttributes(control, dialogDoc);
            return dialogDoc; 
        }
        
        /// <summary>
        /// Wraps ReplaceControl with hasTitle set, so a Form's caption is replaced along with its
        /// controls.
        /// </summary>
        private static void ReplaceDialog(string name, object dialog) {
            var dialogDoc = ReplaceControl(name, dialog, true);
        }

        /// <summary>
        /// Only a tab control's context menu is handled here. Tab pages are reached as ordinary
        /// named controls, because FindControl searches inside TabControl containers.
        /// </summary>
        private static void ReplaceTabControlAttributes([NotNull] LangReplControlDoc tabControlDoc, [NotNull] TabControl tc) {
            LangReplControlDoc lrcDoc;
            if (!tabControlDoc.Controls.Get(CONTEXT_MENU_STRIP, out lrcDoc)) { return; }
            ReplaceToolStripAttributes(lrcDoc, tc.ContextMenuStrip);
        }

        /// <summary>
        /// A standalone tool strip is stored as a dialog entry holding a single control entry. That
        /// layout is what GenerateLanguageXMLForToolStrip writes.
        /// </summary>
        private static void ReplaceToolStrip(string name, ToolStrip toolStrip) {
            LangReplDialogDoc dialogDoc;
            if (!LangReplDoc.Dialogs.Get(name, out dialogDoc)) { return; }
            LangReplControlDoc controlDoc;
            // Only the first control entry is used; any further entries under this dialog are
            // ignored.
            if (!dialogDoc.Controls.GetFirst(out controlDoc)) { return; }
            ReplaceToolStripAttributes(controlDoc, toolStrip);
        }
        
        /// <summary>
        /// Menus live in the Menus list, not in Dialogs, and their options are matched by position
        /// rather than by name.
        /// </summary>
        private static void ReplaceMenu(string name, [NotNull] Menu menu) {
            LangReplMenuDoc menuDoc;
            if (!LangReplDoc.Menus.Get(name, out menuDoc)) { return; }
            ReplaceMenuOptions(menu.MenuItems, menuDoc);
        }

        /// <summary>
        /// Option i in the document is applied to menu item i. Extra document options beyond the
        /// item count stop the loop. Items without a matching option keep their text.
        /// </summary>
        private static void ReplaceMenuOptions([NotNull] Menu.MenuItemCollection menuItems, [NotNull] LangReplMenuDoc menuDoc) {
            int optionsCount = menuItems.Count;

            int i = 0;
            foreach (LangReplMenuDoc replOption in menuDoc) {
                if (i >= optionsCount) break;
                foreach (XMLTag tag in replOption.GetAttributes()) {
                    // Name and Orig describe the entry and are never copied onto the menu item;
                    // only Text is applied.
                    if (tag == LangReplSharedDoc.ATTR_NAME || tag == LangReplSharedDoc.ATTR_ORIG) continue;
                    if (tag == LangReplSharedDoc.ATTR_TEXT) { 
                        menuItems[i].Text = replOption.Text;
                    }
                }

                // Recurses with the same position rule into the submenu, using this option's own
                // nested options.
                var mi = menuItems[i].MenuItems;
                if (mi != null) {
                    ReplaceMenuOptions(mi, replOption);
                }
                ++i;
            }
        }

        /// <summary>
        /// Returns null when nothing matches. For WPF the search tries FindName first, then
        /// ItemsControl items, then a private ControlBase field of that name, and last the logical
        /// tree.
        /// </summary>
        private static object FindControl(object parentControl, string name)
        {
            // Windows Forms
            var parentControlControl = parentControl as Control;
            // Windows Forms controls are searched by Name through nested container collections
            // only.
            if (parentControlControl != null) {
                return FindControl(parentControlControl.Controls, name);
            }

            // WPF
            var control = parentControl as FrameworkElement;
            if (control != null) 
            {
                // See if it's in the Name lookup table in the XAML.
                object fe = control.FindName(name);

                // It's not. There are a few reasons why this may be, including:
                // - Controls added to XAML with dynamically generated names due to being nested several layers deep inside UsefulComboBox/UsefulListBox templates.
                // - Controls become named when they're first visited, and the XAML is lazy-loaded.
                // - Controls made inside templates, for example, can only be named at runtime, which may well not have happened yet.
                // - Controls defined in code, such as ContextMenus, or items in ContextMenus, can't be in the XAML (well, they CAN be, in the Resources section, but probably normally don't be - doubt anyone does it)
                // - Others...
                if (fe == null)
                {
                    #region Search the items collection 

                    // It might be an item in an ItemsControl (e.g. DataGrid, UsefulListBox or UsefulComboBox)
                    var ic = control as ItemsControl;
                    // Items are checked in order. Each item is first compared by Name and then
                    // searched recursively, so the first depth-first match wins.
                    if (ic != null)
                    {
                        // Search all the Items, see if any have a name that matches.
                        var items = ic.Items;
                        var itemsCount = items.Count;
                        for (int i = 0; i < itemsCount; i++)
                        {
                            // Shortcut - if it's a direct descendant, return the first one, no need to go any furhter down.
                            var item = items[i] as FrameworkElement;
                            if (item != null)
                            {
                                if (item.Name == name)
                                    return item;
                            }

                            // Look further into the descendants.
                            fe = FindControl(items[i], name);
                            if (fe != null)
                                return fe;
                        }
                    }

                    #endregion
                }

                #region Search controls created and maintained in code

                // See if it's one of the controls created and maintained in code by some XactControls.
                var xaMiscBase = (parentControl as ControlBase);
                // A ControlBase may hold controls it creates in code in private instance fields. A
                // field whose name equals the entry name is read by reflection, and a non-null
                // value replaces any result found so far.
                if (xaMiscBase != null) {
                    var type = xaMiscBase.GetType();
                    var mi = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (mi != null)
                    {
                        var obj = mi.GetValue(xaMiscBase);
                        if (obj != null)
                            fe = obj;
                    }
                }
                #endregion

                #region Search Logical Tree

                // recursively step through logical children.
                if (fe == null)
                {
                    // The logical-tree walk runs only when nothing was found above. It tests each
                    // child's Name before recursing into that child.
                    var children = LogicalTreeHelper.GetChildren(control);
                    foreach (var child in children)
                    {
                        var cfe1 = child as FrameworkElement;
                        if (cfe1 != null)
                        {
                            if (cfe1.Name == name)
                                return cfe1;
                        }
                        var cfe = FindControl(child, name);

                        if (cfe != null)
                            return cfe;
                    }
                }
                #endregion

                // Null when every search failed. ReplaceAttributes then returns false and the
                // entry is skipped.
                return fe;

            }
            return null;

        }

        /// <summary>
        /// Depth-first search in collection order, returning the first control with the given Name.
        /// It descends only into the container types listed in IsRecursiveSystemControl, so
        /// controls nested inside a UserControl or any other type are not found.
        /// </summary>
        private static Control FindControl([NotNull] Control.ControlCollection controls, string name) {
            int controlsCount = controls.Count;
            for (int i = 0; i < controlsCount; i++) {
                Control control = controls[i];
                if (control.Name == name) {
                    return control;
                }
                
                if (IsRecursiveSystemControl(control)) {
                    Control childControl = FindControl(control.Controls, name);
                    if (childControl != null) {
                        return childControl;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Always assigns a fresh document to langReplDoc, even on failure. Returns true when the
        /// culture's own file or its base culture's file loaded.
        /// </summary>
        private static bool LoadCultureDoc(string culture, out LanguageReplaceUIDoc langReplDoc) {
            langReplDoc = new LanguageReplaceUIDoc();

            // Force the native/local path to have the current directory so it doesn't find a random instance of LANG_UI.XML in memory
            var nativeExeDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // The file sits next to the executable, not in the current directory. A culture string
            // X resolves to "LANG_UI.X.XML" in that folder.
            var filePath = Path.Combine(nativeExeDirectory, "LANG_UI." + culture + ".XML");

            try {
                if (!langReplDoc.Load(filePath, false)) {  // This will throw an exception if it can't find the file - that's expected.
                    // When the culture's own file does not load, its base culture is tried
                    // instead. en_US is never loaded this way, because English is the text the
                    // controls already show.
                    var baseCulture = GetBaseCulture(culture);
                    if (baseCulture != Cultures.en_US) {
                        filePath = Path.Combine(nativeExeDirectory, "LANG_UI." + baseCulture + ".XML");
                        if (langReplDoc.Load(filePath, false)) {
                            return true;
                        }
                    }
                    if (DiagnosisMode) throw new Exception("Language File Not Found: " + filePath);
                    return false;
                }
                // Translation flags are applied only to a document loaded from the culture's own
                // file, not from the base-culture fallback. They run when the pending-translation
                // debug indicator is on, or when the debugging assembly file exists in the current
                // directory.
                if (DebugMode.TranslationPendingIndicator || File.Exists("Ixrerio.UI.Debugging.dll")) SetTranslationFlags(culture, langReplDoc);

            }
            catch {
                return false; 
            }
            return true;
        }

        /// <summary>
        /// Maps a culture code to the English variant its file falls back to. For example, es_ES,
        /// fr_FR, de_DE or en_AU map to en_GB; any other code, including en_GB itself, maps to
        /// en_US.
        /// </summary>
        private static string GetBaseCulture(string cultureCode) {
            switch (cultureCode) {
                case Cultures.es_ES:
                case Cultures.fr_FR:
                case Cultures.en_IE:
                case Cultures.en_NZ:
                case Cultures.en_AU:
                case Cultures.nl_NL:
                case Cultures.de_DE:
                case Cultures.pt_BR:
                    return Cultures.en_GB;
                default:
                    return Cultures.en_US;
            }
        }

        /// <summary>
        /// Forces every culture's document to be loaded again on next use. This is needed after a
        /// language file changes on disk, or after a failed load was cached as an empty document.
        /// </summary>
        public static void ResetCache()
        {
            _cachedLoadedCultures.Clear();
        }

        /// <summary>
        /// Runs once per load, before the document is cached. The marks written into Text, ToolTip
        /// and Items therefore appear on every control the document translates.
        /// </summary>
        private static void SetTranslationFlags(string culture, [NotNull] LanguageReplaceUIDoc langReplDoc) {
            // The last flag is to prevent ** prefixing for the control language substitutions.
            // Previously, the getter prevented this for ContentControls/ContentPresenters, but
            // now that a new substitution method for Telerik controls in Windows Forms is required.
            // Any change to layouts will cause this method to be processed, so there is no 
            // way to police writing to these properties.
            Core.Sys.DebugResourceManager.InitializeDictionary(culture, DebugMode.TranslationPendingIndicator);
            // Dialog captions, every nested control entry and every menu option are each passed
            // through the same flagging call.
            foreach (LangReplDialogDoc dialogDoc in langReplDoc.Dialogs) {
                dialogDoc.Text = Core.Sys.DebugResourceManager.FlagPendingOrSameAsEnglish(dialogDoc.Orig, dialogDoc.Text, dialogDoc.IsTextSameAsEnglish);
                FlagControls(dialogDoc.Controls);
            }
            foreach (LangReplMenuDoc menuDoc in langReplDoc.Menus) {
                FlagMenu(menuDoc);
            }
        }
        
        /// <summary>
        /// Recurses through the nested Controls of each entry, so grid columns, tool strip items
        /// and tree nodes are all flagged too.
        /// </summary>
        private static void FlagControls([NotNull] LangReplControlsDoc controlsDoc) {
            foreach (LangReplControlDoc controlDoc in controlsDoc) {
                controlDoc.Text = Core.Sys.DebugResourceManager.FlagPendingOrSameAsEnglish(controlDoc.Orig, controlDoc.Text, controlDoc.IsTextSameAsEnglish);
                controlDoc.ToolTip = Core.Sys.DebugResourceManager.FlagPendingOrSameAsEnglish(controlDoc.OrigToolTip, controlDoc.ToolTip, controlDoc.IsToolTipSameAsEnglish);
                controlDoc.Items = FlagItems(controlDoc);
                FlagControls(controlDoc.Controls);
            }
        }

        /// <summary>
        /// Rebuilds the Items string piece by piece. For example, OrigItems "Yes|No" and Items
        /// "Si|SAME_AS_ENGLISH" become two pieces: "Si" flagged as pending, and "No" flagged as
        /// same-as-English. They are rejoined as "&lt;flagged Si&gt;|&lt;flagged No&gt;". OrigItems
        /// is expected to have at least as many pieces as Items.
        /// </summary>
        [NotNull]
        private static string FlagItems([NotNull] LangReplControlDoc controlDoc) {
            var origItemPieces = controlDoc.OrigItems.Split(ITEMS_SEP);
            var itemPieces = controlDoc.Items.Split(ITEMS_SEP);
            var convertedItemPieces = GetItemPieces(controlDoc);
            var result = string.Empty;
            var count = convertedItemPieces.Length;
            var last = count - 1;
            // The separator is added between pieces but not after the last one, so the piece count
            // is preserved. An empty Items string yields one empty piece.
            for (int i = 0; i < convertedItemPieces.Length; ++i) {
                result += DebugResourceManager.FlagPendingOrSameAsEnglish(origItemPieces[i], convertedItemPieces[i], itemPieces[i] == SAME_AS_ENGLISH);
                if (i < last) {
                    result += ITEMS_SEP;
                }
            }
            return result;
        }

        /// <summary>
        /// Nested options are enumerated from the menu document itself, so submenus at any depth
        /// are flagged.
        /// </summary>
        private static void FlagMenu([NotNull] LangReplMenuDoc menuDoc) {
            foreach (LangReplMenuDoc replOption in menuDoc) {
                replOption.Text = Core.Sys.DebugResourceManager.FlagPendingOrSameAsEnglish(replOption.Orig, replOption.Text, replOption.IsTextSameAsEnglish); 
                FlagMenu(replOption);
            }
        }

        /// <summary>
        /// Only these Windows Forms container types are searched into, by both FindControl and
        /// FillControl, so generation and replacement reach the same set of controls.
        /// </summary>
        private static bool IsRecursiveSystemControl(Control control) {
            if (control is System.Windows.Forms.GroupBox || 
                control is Panel || 
                control is TabControl ||
                control is SplitContainer ||
                control is ToolStripContainer ||
                control is ToolStripPanel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the Text attribute affects the dialog: it becomes a Form's caption or a WPF
        /// Window's Title. Any other object is left untouched.
        /// </summary>
        private static void ReplaceDialogAttributes(object dialog, [NotNull] LangReplDialogDoc dialogDoc) {
            // the language replacer class was correctly updated to support which named tags should *not* be
            // translated (Orig= and Name= in this case) but on further investigation these can't actually
            // need to exist. if anything though, they could be used for diagnostic purposes.
            var dialogAttributes = dialogDoc.GetAttributes();
            var dialogAttributesCount = dialogAttributes.Length;
            for (int i = 0; i < dialogAttributesCount; i++) { 
                var tag = dialogAttributes[i];
                if (tag == LangReplSharedDoc.ATTR_NAME || tag == LangReplSharedDoc.ATTR_ORIG) { continue; }
                if (tag == LangReplSharedDoc.ATTR_TEXT) {
                    var dlg = dialog as Form;
                    if (dlg != null) {
                        dlg.Text = dialogDoc.Text;
                    }
                    else
                    {
                        var wnd = dialog as Window;
                        if (wnd != null)
                            wnd.Title = dialogDoc.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Entries are visited with GetFirst/GetNext. For each entry the live control is found by
        /// name, its common attributes are applied, and then at most one type-specific handler
        /// runs. The first matching type in the chain below wins.
        /// </summary>
        private static void ReplaceControlAttributes(object parentControl, [NotNull] ILangReplControlsDoc dialogDoc) {
            var controlsDoc = dialogDoc.Controls;
            LangReplControlDoc controlDoc;

            if (controlsDoc.GetFirst(out controlDoc)) {
                do {
                    var itemName = controlDoc.Name;
                    // FindControl searches the whole subtree under parentControl, so an entry
                    // named after a deeply nested control still matches it.
                    object control = FindControl(parentControl, itemName);
                    // ReplaceAttributes returns false only when no control was found. That skips
                    // the type-specific handlers, so a missing control is silently ignored.
                    if (ReplaceAttributes(control, controlDoc)) {
                        var toolBar = control as ToolBar;
                        if (toolBar != null) {
                            ReplaceToolBarAttributes(controlDoc, toolBar);
                        }
                        else {
                            var toolStrip = control as ToolStrip;
                            if (toolStrip != null) {
                                ReplaceToolStripAttributes(controlDoc, toolStrip);
                            }
                            else {
                                var treeView = control as TreeView;
                                if (treeView != null) {
                                    ReplaceTreeViewAttributes(controlDoc, treeView);
                                }
                                else {
                                    var dataGridView = control as DataGridView;
                                    if (dataGridView != null) {
                                        ReplaceDataGridViewAttributes(dataGridView, controlDoc);
                                    }
                                    else {
                                        var radGridView = control as GridViewDataControl;
                                        if (radGridView != null) {
                                            ReplaceRadGridViewAttributes(controlDoc, radGridView);
                                        }
                                        else {
                                            var tabControl = control as TabControl;
                                            if (tabControl != null) {
                                                ReplaceTabControlAttributes(controlDoc, tabControl);
                                            }
                                            else {
                                                XactUserControl xuc = control as XactUserControl;
                                                if (xuc != null)
                                                {
                                                    // The XactUserControl push button list is stored differently than other
                                                    // control types so needs special handling.
                                                    xuc.ReplaceLanguage(controlDoc);
                                                }
                                                else
                                                {
                                                    // Both casts are made up front. The drop-down button
                                                    // test comes first, so an object matching both types
                                                    // is handled as a drop-down button.
                                                    var splitButton = control as Telerik.Windows.Controls.RadSplitButton;
                                                    var dropDownButton = control as Telerik.Windows.Controls.RadDropDownButton;
                                                    if (dropDownButton != null)
                                                    {
                                                        ReplaceRadDropDownButtonControlAttributes(controlDoc, dropDownButton);
                                                    }
                                                    else if (splitButton != null)
                                                    {
                                                        ReplaceRadSplitButtonControlAttributes(controlDoc, splitButton);
                                                    }
                                                    else
                                                    {
                                                        var labledControl = control as ILabeledControl;
                                                        if (labledControl != null)
                                                        {
                                                            ReplaceLabeledControlAttributes(controlDoc, labledControl); 
                                                        }
                                                        else
                                                        {
                                                            var pagedSmartList = control as IPagedSmartList;
                                                            if (pagedSmartList != null)
                                                            {
                                                                ReplacePagedSmartListControlAttributes(controlDoc, pagedSmartList);
                                                            }
                                                            else if (control.GetType().AssemblyQualifiedName.Contains("DevExpress"))
                                                            {
                                                                // The DevExpress grid cast is attempted only for
                                                                // types whose assembly-qualified name contains
                                                                // "DevExpress"; any other type is left alone.
                                                                TestReplaceGridAttribs(control, controlDoc);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                } while (controlsDoc.GetNext(ref controlDoc));
            }
        }

        /// <summary>
        /// Returns true whenever the control exists, even if no attribute applied. Each attribute
        /// tag present on the entry is handled in order: Text, Items or ToolTip.
        /// </summary>
        private static bool ReplaceAttributes(object controlObj, [NotNull] LangReplControlDoc controlDoc) {
            if (controlObj == null) { return false; }
            var ctrl = controlObj as Control;
            var controlAttributes = controlDoc.GetAttributes();
            var controlAttributesCount = controlAttributes.Length;
            for (int i = 0; i < controlAttributesCount; i++) { 
                var tag = controlAttributes[i];
                // Original-value and name attributes only describe the entry; they are never
                // written onto the control.
                if (tag == LangReplSharedDoc.ATTR_NAME || tag == LangReplSharedDoc.ATTR_ORIG || 
                    tag == LangReplControlDoc.ATTR_ORIG_ITEMS || tag == LangReplControlDoc.ATTR_ORIG_TT) { continue; }
                // The text target depends on type. Custom labels set LabelText, Windows Forms
                // controls set Text, and other WPF objects set the first of Header, Label, Text or
                // Content that exists.
                if (tag == LangReplSharedDoc.ATTR_TEXT) {
                    var control = controlObj as AlignedImageLabel;
                    if (control != null) {
                        control.LabelText = controlDoc.Text;
                    }
                    else {
                        var emphasisLabel = controlObj as EmphasisLabel;
                        if (emphasisLabel != null) {
                            emphasisLabel.LabelText = controlDoc.Text;
                        }
                        else if (ctrl != null) {
                            ctrl.Text = controlDoc.Text;
                            // With the end-of-translation indicator on, labels, radio buttons and
                            // check boxes get a trailing "|". For example, "Name:" is shown as
                            // "Name:|", which makes clipped text visible.
                            if (DebugMode.TranslationEndingIndicator && (controlObj is Label || controlObj is RadioButton || controlObj is CheckBox))
                                ctrl.Text += "|";
                        }
                        else {
                            // Try to detect a WPF text object, and see if it has a Text property, if so, set it.
                            // It's not perfect, but it will handle pretty much all cases, with respect to setting a
                            // 'Label'/'Header'/'Content'/'Text' property on a DependencyObject, which is basically all UI elements
                            // in WPF
                            var obj = controlObj as DependencyObject;
                            if (obj != null)
                            {
                                // No property is written when the type has none of Header, Label,
                                // Text or Content.
                                var prop = DependencyObjectTextProperty(obj);
                                if (prop != null) {
                                    var newVal = controlDoc.Text;

                                    if (DebugMode.TranslationEndingIndicator) {
                                        if (controlObj is System.Windows.Controls.Label || controlObj is System.Windows.Controls.RadioButton || controlObj is System.Windows.Controls.CheckBox)
                                            newVal += "|";
                                    }

                                    // LinkLabelView's own Text property is set directly; other
                                    // objects go through the reflected property.
                                    var lll = controlObj as LinkLabelView;
                                    if (lll != null) {
                                        lll.Text = newVal;
                                    }
                                    else
                                    {
                                        prop.SetValue(controlObj, newVal, null);
                                    }
                                    
                                } 
                            }
                        }
                    }
                }
                else if (tag == LangReplControlDoc.ATTR_ITEMS) {
                    // Only combo boxes, list boxes and list views use Items, and each replaces its
                    // entries by position.
                    var comboBox = controlObj as ComboBox;
                    if (comboBox != null) {
                        ReplaceListControlItems(comboBox.Items, controlDoc);
                    }
                    else {
                        var listBox = controlObj as ListBox;
                        if (listBox != null) {
                            ReplaceListControlItems(listBox.Items, controlDoc);
                        }
                        else {
                            var listView = controlObj as ListView;
                            if (listView != null) {
                                ReplaceListViewColumns(listView, controlDoc);
                            }
                        }
                    }
                }
                else if (tag == LangReplControlDoc.ATTR_TT) {
                    // Tooltips go to a TabPage's ToolTipText or to a WPF object's tooltip. Other
                    // Windows Forms controls ignore the attribute.
                    var tabPage = controlObj as TabPage;
                    if (tabPage != null) {
                        tabPage.ToolTipText = controlDoc.ToolTip;
                    }
                    else
                    {
                        var obj = controlObj as DependencyObject;
                        if (obj != null)
                        {
                            var ttip = controlDoc.ToolTip;
                            SetToolTip(obj, ttip);
                        }
                    }

                }
            }
            // Returning true still lets ReplaceControlAttributes try the type-specific handlers,
            // even when no attribute matched.
            return true;
        }

        /// <summary>
        /// Hands a DevExpress GridControl to ReplaceGridControlAttributes; any other control passed
        /// in is left unchanged.
        /// </summary>
        private static void TestReplaceGridAttribs(object control, [NotNull] LangReplControlDoc controlDoc) {
            var gridControl = control as DevExpress.XtraGrid.GridControl;
            if (gridControl != null) {
                ReplaceGridControlAttributes(gridControl, controlDoc);
            }
        }

        /// <summary>
        /// Splits Items on '|' and replaces each SAME_AS_ENGLISH piece with the OrigItems piece at
        /// the same index. For example, Items "Uno|SAME_AS_ENGLISH|Tres" with OrigItems
        /// "One|Two|Three" gives ["Uno","Two","Tres"]. OrigItems is split only when the marker
        /// occurs.
        /// </summary>
        private static string[] GetItemPieces([NotNull] LangReplControlDoc controlDoc) {
            var origItems = controlDoc.OrigItems;
            var items = controlDoc.Items.Split(ITEMS_SEP);
            string[] newItemPieces = null;
            for (int i = 0; i < items.Length; ++i) {
                var item = items[i];
                if (item == SAME_AS_ENGLISH) {
                    if (newItemPieces == null) {
                        newItemPieces = origItems.Split(ITEMS_SEP);
                    }
                    items[i] = newItemPieces[i];
                }
            }
            return items;
        }

        /// <summary>
        /// Writes piece i into item i, up to the shorter of the two lengths. Three items with two
        /// pieces leave the third item unchanged. Replaced items become plain strings, whatever
        /// object type they held before.
        /// </summary>
        private static void ReplaceListControlItems([NotNull] IList items, [NotNull] LangReplControlDoc controlDoc) {
            var itemPieces = GetItemPieces(controlDoc);
            var itemCount  = items.Count;
            for (int i = 0; i < itemCount; ++i) {
                if (i < itemPieces.Length) {
                    items[i] = itemPieces[i];
                }
            }
        }

        /// <summary>
        /// Same position rule as list items, applied to the column header texts.
        /// </summary>
        private static void ReplaceListViewColumns([NotNull] ListView lv, [NotNull] LangReplControlDoc controlDoc) {
            var itemPieces = GetItemPieces(controlDoc); 
            var itemCount  = lv.Columns.Count;
            for (int i = 0; i < itemCount; ++i) {
                if (i < itemPieces.Length) { 
                    lv.Columns[i].Text = itemPieces[i];
                }
            }
        }

        /// <summary>
        /// Column headers are matched to column entries by column name. Columns with no matching
        /// entry keep their header text.
        /// </summary>
        private static void ReplaceDataGridViewAttributes([NotNull] DataGridView dataGridView, [NotNull] LangReplControlDoc controlDoc) {
            var dataGridViewColumns     = dataGridView.Columns;
            var dataGridViewControlsDoc = controlDoc.Controls;
            foreach (DataGridViewColumn column in dataGridViewColumns) {
                LangReplControlDoc columnDoc;
                if (dataGridViewControlsDoc.Get(column.Name, out columnDoc)) {
                    column.HeaderText = columnDoc.Text;
                }
            }
        }

        /// <summary>
        /// Captions are applied by position, because the generated column entries carry no names.
        /// Only the main view is used, and only when it is a grid view.
        /// </summary>
        private static void ReplaceGridControlAttributes([NotNull] DevExpress.XtraGrid.GridControl grid, [NotNull] LangReplControlDoc controlDoc) {
            var gridView = grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView != null) {
                DevExpress.XtraGrid.Columns.GridColumns gridColumns = gridView.Columns;
                var gridControlsDoc   = controlDoc.Controls;
                var actualColumnCount = gridControlsDoc.Count;

                // Clamps to the smaller count. For example, five columns and three entries change
                // only the first three captions.
                if (gridColumns.Count < actualColumnCount) {
                    actualColumnCount = gridColumns.Count;
                }
                for (int i = 0; i < actualColumnCount; ++i) {
                    gridColumns[i].Caption = gridControlsDoc[i].Text; 
                } 
            }
        }

        /// <summary>
        /// Button i takes entry i. Once the entries outnumber the buttons the method returns, and
        /// the remaining entries are ignored.
        /// </summary>
        private static void ReplaceToolBarAttributes([NotNull] LangReplControlDoc controlDoc, [NotNull] ToolBar toolBar) {
            int optionsCount = toolBar.Buttons.Count;

            var controlControlsDoc = controlDoc.Controls;
            int i = 0;
            foreach (LangReplControlDoc buttonDoc in controlControlsDoc) {
                // Each button entry is matched only by its position, so inserting a toolbar button
                // shifts every later translation by one place.
                if (i >= optionsCount) return;
                foreach (XMLTag tag in buttonDoc.GetAttributes()) {
                    if (tag == LangReplSharedDoc.ATTR_ORIG || tag == LangReplControlDoc.ATTR_ORIG_TT) continue;
                    if (tag == LangReplSharedDoc.ATTR_TEXT) {
                        toolBar.Buttons[i].Text = buttonDoc.Text;
                    }
                    else if (tag == LangReplControlDoc.ATTR_TT) {
                        toolBar.Buttons[i].ToolTipText = buttonDoc.ToolTip;
                    }
                }
                ++i;
            }
        }

        /// <summary>
        /// Items are matched by Name through the collection's string indexer, which returns null
        /// when no item has that name. Unmatched entries are skipped.
        /// </summary>
        private static void ReplaceToolStripItemCollectionAttributes([NotNull] ToolStripItemCollection tsc, [NotNull] LangReplControlDoc controlDoc) {
            var controlControlsDoc = controlDoc.Controls;
            foreach (LangReplControlDoc itemDoc in controlControlsDoc) {
                var name = itemDoc.Name;
                // A null result means the item was renamed or removed; that entry is skipped and
                // its sub-entries are not visited.
                var tsi = tsc[name];
                if (tsi != null) {
                    foreach (XMLTag tag in itemDoc.GetAttributes()) {
                        if (tag == LangReplSharedDoc.ATTR_ORIG || tag == LangReplControlDoc.ATTR_ORIG_TT) continue;
                        if (tag == LangReplSharedDoc.ATTR_TEXT) {
                            tsi.Text = itemDoc.Text;
                        }
                        else if (tag == LangReplControlDoc.ATTR_TT) {
                            tsi.ToolTipText = itemDoc.ToolTip;
                        }
                    }
                    // Drop-down children are translated with this item's nested entries, which
                    // keeps menu levels aligned with the document's nesting.
                    var dd = tsi as ToolStripDropDownItem;
                    if (dd != null) {
                        ReplaceToolStripItemCollectionAttributes(dd.DropDownItems, itemDoc);
                    }
                    else {
                        var mi = tsi as ToolStripMenuItem;
                        if (mi != null) {
                            ReplaceToolStripItemCollectionAttributes(mi.DropDownItems, itemDoc);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Works for ToolStrip and its subclasses, including the ContextMenuStrip passed from
        /// ReplaceTabControlAttributes.
        /// </summary>
        private static void ReplaceToolStripAttributes([NotNull] LangReplControlDoc controlDoc, [NotNull] ToolStrip toolStrip) {
            ReplaceToolStripItemCollectionAttributes(toolStrip.Items, controlDoc);
        }

        /// <summary>
        /// Only the top-level node collection is passed to ReplaceTreeNodes.
        /// </summary>
        private static void ReplaceTreeViewAttributes([NotNull] LangReplControlDoc controlDoc, [NotNull] TreeView treeView) {

            ReplaceTreeNodes(treeView.Nodes, controlDoc.Controls);
        }

        /// <summary>
        /// A null collection is tolerated and leaves the tree unchanged.
        /// </summary>
        private static void ReplaceTreeNodes(TreeNodeCollection treeNodes, [NotNull] LangReplControlsDoc controlsDoc) {
            if (treeNodes == null) {
                return;
            }

            // As a native language, LANG.XML has no real relationship to the actual nodes as they're populated, the language document
            // is easier to manage if it's written as if it were flat, and instead, we just translate them "in order" as they are
            // found in the tree whatever the structural hierarchy.

            int nodeCount = treeNodes.Count;
            LangReplControlDoc controlDoc;
            if (controlsDoc.GetFirst(out controlDoc)) {
                int i = 0;
                do {
                    // Nodes take entries in order. When the entries outnumber the nodes the method
                    // stops; when the nodes outnumber the entries, the extra nodes keep their
                    // text.
                    if (i >= nodeCount) return;
                    treeNodes[i].Text = controlDoc.Text;
                    treeNodes[i].ToolTipText = controlDoc.ToolTip;
                    ++i;
                } while (controlsDoc.GetNext(ref controlDoc));
            }

        }

        /// <summary>
        /// Adds one object's strings to the shared generation document and then rewrites lang.xml.
        /// Repeated calls therefore accumulate into one file.
        /// </summary>
        private static void GenerateLanguageXML(string name, object obj) {
            if (_langDoc == null) {
                _langDoc = new LanguageReplaceUIDoc();
                try { 
                    // Reuses an existing lang.xml so earlier output is extended rather than
                    // replaced. A missing or unreadable file is ignored, and generation starts
                    // from the empty document.
                    _langDoc.Load(Path.Combine(OutputDir ?? @"c:\", "lang.xml"), false);
                }
                catch {
                }
            }
            // Same type order as Replace: Form, UserControl, EmphasisLabel, ToolStrip, then Menu.
            // UserControls and EmphasisLabels record only their child controls and get no title.
            if (obj is Component) {
                var dialog = obj as Form;
                if (dialog != null) {
                    GenerateLanguageXMLForDialog(_langDoc, name, dialog);
                }
                else {
                    var userControl = obj as UserControl;
                    if (userControl != null) {
                        GenerateLanguageXMLForParentControl(_langDoc, name, userControl.Controls);
                    }
                    else {
                        var emphasisLabel = obj as EmphasisLabel;
                        if (emphasisLabel != null) {
                            GenerateLanguageXMLForParentControl(_langDoc, name, emphasisLabel.Controls);
                        }
                        else {
                            var toolStrip = obj as ToolStrip;
                            if (toolStrip != null) {
                                GenerateLanguageXMLForToolStrip(_langDoc, name, toolStrip);
                            }
                            else {
                                var menu = obj as Menu;
                                if (menu != null) {
                                    GenerateLanguageXMLForMenu(_langDoc, name, menu);
                                }
                            }
                        }
                    }
                }
            }
            else {

                var control = obj as ContentControl;
                if (control != null)
                { 
                    GenerateLanguageXMLForXAMLContentControl(_langDoc, name, control, new List<string>());
                }

            }
            // Saves after every capture, so the file on disk always contains everything gathered
            // so far.
            SaveDiagnosticLanguageXML();
        }

        /// <summary>
        /// Responsible for allowing the developer to output the LANGxxxx.xml doc to
        /// disk, so that they can view the actual generated file.
        /// </summary>
        public static void SaveDiagnosticLanguageXML()
        {
            // Temporarily enable pretty printing so that it is sensible to look at and compare.
            // Without this, the document is tightly formatted.
            XactDoc.PrettyPrint = true;
            // Needs _langDoc to be set, either by the private GenerateLanguageXML or by
            // GenerateLanguageXML(baseCulture). The PrettyPrint switch is static, so other saves
            // running in between would also be pretty-printed.
            byte[] output;
            _langDoc.Save(out output, false);
            File.WriteAllBytes(Path.Combine(OutputDir ?? @"c:\", "lang.xml"), output);
            XactDoc.PrettyPrint = false;
        }

        /// <summary>
        /// The first capture of a name wins. A later call with the same name returns early, even if
        /// that instance shows different controls.
        /// </summary>
        private static void GenerateLanguageXMLForDialog([NotNull] LanguageReplaceUIDoc langDoc, [NotNull] string name, [NotNull] Form dialog) {
            // Some dialogs are reused, and should be only be documented once.
            LangReplDialogDoc dialogDoc;
            if (langDoc.Dialogs.Get(name, out dialogDoc)) {
                return;
            }

            dialogDoc = new LangReplDialogDoc();
            dialogDoc.Name = name;
            // The caption is recorded only when translatable; otherwise the dialog entry is
            // written without Orig and Text.
            if (Translation.IsTranslatable(dialog.Text)) {
                dialogDoc.Orig = dialog.Text;
                dialogDoc.Text = dialog.Text;
            }
            // Controls are filled before the dialog is added, so the entry lands in the document
            // already complete.
            FillControls(dialogDoc, dialog.Controls);
            langDoc.Dialogs.Add(dialogDoc);
        }
        
        /// <summary>
        /// Same as GenerateLanguageXMLForDialog, except no title is recorded; only the child
        /// collection is walked.
        /// </summary>
        private static void GenerateLanguageXMLForParentControl([NotNull] LanguageReplaceUIDoc langDoc, [NotNull] string parentName, Control.ControlCollection childControls) {

            // Some user controls are reused, and should be only be documented once.
            LangReplDialogDoc dialogDoc;
            if (langDoc.Dialogs.Get(parentName, out dialogDoc)) {
                return;
            }

            dialogDoc = new LangReplDialogDoc();
            dialogDoc.Name = parentName;
            FillControls(dialogDoc, childControls);
            langDoc.Dialogs.Add(dialogDoc);

        }

        /// <summary>
        /// Writes the layout that ReplaceToolStrip expects: a dialog entry named after the caller,
        /// holding one control entry named after the strip, with the items nested under it.
        /// </summary>
        private static void GenerateLanguageXMLForToolStrip([NotNull] LanguageReplaceUIDoc langDoc, [NotNull] string name, [NotNull] ToolStrip toolStrip) {
            // Some tool strips are reused, and should be only be documented once.
            LangReplDialogDoc dialogDoc;
            if (langDoc.Dialogs.Get(name, out dialogDoc)) {
                return;
            }

            dialogDoc = new LangReplDialogDoc();
            dialogDoc.Name = name;
            var controlDoc = new LangReplControlDoc();
            controlDoc.Name = toolStrip.Name;
            dialogDoc.Controls.Add(controlDoc);
            GenerateLanguageXMLForToolStrip(controlDoc, toolStrip);
            langDoc.Dialogs.Add(dialogDoc);
        }

        /// <summary>
        /// A tab control with no context menu gets no CONTEXT_MENU_STRIP child entry.
        /// </summary>
        private static void FillTabControlInfo(LangReplControlDoc tabControlDoc, TabControl tc) {
            if (tc.ContextMenuStrip != null) {
                LangReplControlDoc tabControlControlDoc = new LangReplControlDoc();
                tabControlControlDoc.Name = CONTEXT_MENU_STRIP;
                tabControlDoc.Controls.Add(tabControlControlDoc);
                // The cast holds because ContextMenuStrip derives from ToolStrip.
                GenerateLanguageXMLForToolStrip(tabControlControlDoc, (ToolStrip)tc.ContextMenuStrip);
            }
        }

        /// <summary>
        /// Walks the collection in order and lets FillControl recurse into containers.
        /// </summary>
        private static void FillControls(LangReplDialogDoc dialogDoc, [NotNull] Control.ControlCollection controls) {
            int controlCount = controls.Count;
            for (int i = 0; i < controlCount; ++i) {
                Control control = controls[i];
                // One named list control on the print dialog is never recorded; every other
                // control is passed to FillControl.
                if (dialogDoc.Name.Contains("Core.UI.Reporting.PrintDialog") && control.Name == "_printerList") {
                    continue;
                }
                FillControl(dialogDoc, control);
            }
        }

        /// <summary>
        /// Records at most one entry per control, chosen by the first matching type. Afterwards it
        /// recurses into the control when it is a container type, so a TabControl's pages and a
        /// panel's children are captured as well.
        /// </summary>
        private static void FillControl(LangReplDialogDoc dialogDoc, [NotNull] Control control) {
            var tabControl = control as TabControl;
            if (tabControl != null) {
                // A tab control gets an entry when its own text is translatable or when it has a
                // context menu to record under it.
                if (Translation.IsTranslatable(control.Text) || tabControl.ContextMenuStrip != null) {
                    LangReplControlDoc tabControlDoc = new LangReplControlDoc();
                    tabControlDoc.Name = control.Name;
                    tabControlDoc.Orig = control.Text;
                    tabControlDoc.Text = control.Text;
                    dialogDoc.Controls.Add(tabControlDoc);
                    FillTabControlInfo(tabControlDoc, tabControl);
                }
            }
            else if (control is Label || control is System.Windows.Forms.GroupBox || control is Button || control is CheckBox || control is RadioButton) {
                // These simple types are recorded by Name and Text through AddControl, which skips
                // text that is not translatable.
                AddControl(dialogDoc, control.Name, control.Text); 
            }
            else { 
                var tabPage = control as TabPage;
                if (tabPage != null) {
                    AddControlWithToolTip(dialogDoc, tabPage.Name, tabPage.Text, tabPage.ToolTipText);
                }
                else {
                    var alignedImageLabel = control as AlignedImageLabel;
                    if (alignedImageLabel != null) {
                        AddControl(dialogDoc, alignedImageLabel.Name, alignedImageLabel.LabelText);
                    }
                    else {
                        var emphasisLabel = control as EmphasisLabel;
                        if (emphasisLabel != null) {
                            AddControl(dialogDoc, emphasisLabel.Name, emphasisLabel.LabelText);
                        }
                        else {
                            var comboBox = control as ComboBox;
                            if (comboBox != null) {
                                // Combo and list boxes are recorded when they have items even if
                                // their own text is not translatable. Orig and Text hold the
                                // current text, and the items are joined with '|'.
                                if (Translation.IsTranslatable(comboBox.Text) || comboBox.Items.Count > 0) {
                                    LangReplControlDoc comboBoxDoc = new LangReplControlDoc();
                                    comboBoxDoc.Name = control.Name;
                                    comboBoxDoc.Orig = control.Text;
                                    comboBoxDoc.Text = control.Text;
                                    var comboItems = GetListControlItems(comboBox.Items);
                                    comboBoxDoc.OrigItems = comboItems;
                                    comboBoxDoc.Items = comboItems;
                                    dialogDoc.Controls.Add(comboBoxDoc);
                                }
                            }
                            else {
                                var listBox = control as ListBox;
                                if (listBox != null) {
                                    if (Translation.IsTranslatable(listBox.Text) || listBox.Items.Count > 0) {
                                        LangReplControlDoc listBoxDoc = new LangReplControlDoc();
                                        listBoxDoc.Name = control.Name;
                                        listBoxDoc.Orig = control.Text;
                                        listBoxDoc.Text = control.Text;
                                        var listBoxItems = GetListControlItems(listBox.Items);
                                        listBoxDoc.OrigItems = listBoxItems;
                                        listBoxDoc.Items = listBoxItems;
                                        dialogDoc.Controls.Add(listBoxDoc);
                                    }
                                }
                                else {
                                    var listView = control as ListView;
                                    if (listView != null) {
                                        // A list view is recorded only when it has columns; its
                                        // header texts become the Items string.
                                        if (listView.Columns.Count > 0) {
                                            var listViewDoc = new LangReplControlDoc();
                                            listViewDoc.Name = control.Name;
                                            var listViewColumns = GetListViewColumns(listView);
                                            listViewDoc.OrigItems = listViewColumns;
                                            listViewDoc.Items = listViewColumns;
                                            dialogDoc.Controls.Add(listViewDoc);
                                        }
                                    }
                                    else {
                                        var toolBar = control as ToolBar;
                                        if (toolBar != null) {
                                            LangReplControlDoc toolBarDoc = new LangReplControlDoc();
                                            toolBarDoc.Name = control.Name;
                                            dialogDoc.Controls.Add(toolBarDoc);
                                            GenerateLanguageXMLForToolBar(toolBarDoc, toolBar);
                                        }
                                        else {
                                            var toolStrip = control as ToolStrip;
                                            if (toolStrip != null) {
                                                LangReplControlDoc controlControlDoc = new LangReplControlDoc();
                                                controlControlDoc.Name = control.Name;
                                                dialogDoc.Controls.Add(controlControlDoc);
                                                GenerateLanguageXMLForToolStrip(controlControlDoc, toolStrip);
                                            }
                                            else {
                                                var treeView = control as TreeView;
                                                if (treeView != null) {
                                                    LangReplControlDoc treeViewControlDoc = new LangReplControlDoc();
                                                    treeViewControlDoc.Name = control.Name;
                                                    dialogDoc.Controls.Add(treeViewControlDoc);
                                                    GenerateLanguageXMLForTreeView(treeViewControlDoc, treeView);
                                                }
                                                else {
                                                    var dataGridView = control as DataGridView;
                                                    if (dataGridView != null) {
                                                        LangReplControlDoc gridControlControlDoc = new LangReplControlDoc();
                                                        gridControlControlDoc.Name = control.Name;
                                                        // A DataGridView entry is added only when at least
                                                        // one column header was translatable.
                                                        if (GenerateLanguageXMLForDataGridView(gridControlControlDoc, dataGridView)) {
                                                            dialogDoc.Controls.Add(gridControlControlDoc);
                                                        }
                                                    }
                                                    else {
                                                        var xuc = control as XactUserControl;
                                                        if (xuc != null)
                                                        {
                                                            // The XactUserControl push button list is stored differently than other
                                                            // control types so needs special handling.
                                                            var xucDoc = new LangReplControlDoc();
                                                            xucDoc.Name = control.Name;
                                                            // XactUserControl writes its own sub-entries and
                                                            // returns whether it wrote anything. The entry is
                                                            // kept only when it returns true.
                                                            if (xuc.GenerateLanguageXML(xucDoc))
                                                            {
                                                                dialogDoc.Controls.Add(xucDoc);
                                                            }
                                                        }
                                                        else if (control.GetType().AssemblyQualifiedName.Contains("DevExpress")) {
                                                            TestGridControl(dialogDoc, control);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This check is independent of the type chain above. Containers, TabControl included,
            // always have their children walked after their own entry is written.
            if (IsRecursiveSystemControl(control)) {
                FillControls(dialogDoc, control.Controls);
            }
        }

        /// <summary>
        /// Adds a name/text entry only when the text is translatable; Orig and Text start out
        /// identical.
        /// </summary>
        private static void AddControl(ILangReplControlsDoc controlsDoc, string name, string text) {
            if (Translation.IsTranslatable(text)) {
                LangReplControlDoc controlDoc = new LangReplControlDoc();
                controlDoc.Name = name;
                controlDoc.Orig = text;
                controlDoc.Text = text;
                controlsDoc.Controls.Add(controlDoc); 
            }
        }

        private static void AddTextToControlDoc(LangReplControlDoc controlDoc, string text) {
            if (Translation.IsTranslatable(text)) {
                controlDoc.Orig = text;
                controlDoc.Text = text;
            }
        }

        private static void AddToolTipToControlDoc(LangReplControlDoc controlDoc, string toolTipText) {
            if (Translation.IsTranslatable(toolTipText)) {
                controlDoc.OrigToolTip = toolTipText;
                controlDoc.ToolTip = toolTipText;
            }
        }

        /// <summary>
        /// Two ways in. Translatable text adds an entry with any translatable tooltip. Null or
        /// empty text with a non-empty tooltip adds a tooltip-only entry. Non-empty text that is
        /// not translatable adds nothing, even when a tooltip exists.
        /// </summary>
        private static void AddControlWithToolTip(ILangReplControlsDoc controlsDoc, string name, string text, string toolTipText) {
            if (Translation.IsTranslatable(text)) {

                LangReplControlDoc controlDoc = new LangReplControlDoc();
                controlDoc.Name = name;
                controlDoc.Orig = text;
                controlDoc.Text = text;
                AddToolTipToControlDoc(controlDoc, toolTipText);
                controlsDoc.Controls.Add(controlDoc);

            } else if (string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(toolTipText)) {

                // Tooltip-only entry, for example an icon button with no caption and a "Save file"
                // tooltip. AddToolTipToControlDoc still records the tooltip only if it is
                // translatable.
                LangReplControlDoc controlDoc = new LangReplControlDoc();
                controlDoc.Name = name;
                controlDoc.Orig = text;
                controlDoc.Text = text;
                AddToolTipToControlDoc(controlDoc, toolTipText);
                controlsDoc.Controls.Add(controlDoc);

            }
        }

        /// <summary>
        /// Records every column caption of a DevExpress grid under one entry named after the
        /// control.
        /// </summary>
        private static void TestGridControl(LangReplDialogDoc dialogDoc, [NotNull] Control control) {
            DevExpress.XtraGrid.GridControl gridControl = control as DevExpress.XtraGrid.GridControl;
            if (gridControl != null) {
                LangReplControlDoc controlDoc = new LangReplControlDoc();
                controlDoc.Name = control.Name;
                dialogDoc.Controls.Add(controlDoc);
                GenerateLanguageXMLForGridControl(controlDoc, gridControl);
            } 
        }

        /// <summary>
        /// Joins each item's ToString with trailing spaces removed. For example, ["Red ", "Green"]
        /// becomes "Red|Green". Item text must not contain '|', or the replace path will split it
        /// into an extra piece.
        /// </summary>
        private static string GetListControlItems([NotNull] IList items) {
            string listItems = "";
            for (int i = 0; i < items.Count; ++i) {
                if (listItems.Length > 0) {
                    listItems += ITEMS_SEP;
                }
                listItems += items[i].ToString().TrimEnd();
            }
            return listItems;
        }

        /// <summary>
        /// Column header texts are joined the same way, in column order, which is the order
        /// ReplaceListViewColumns applies them back.
        /// </summary>
        private static string GetListViewColumns([NotNull] ListView lv) {
            string listItems = "";
            for (int i = 0; i < lv.Columns.Count; ++i) {
                if (listItems.Length > 0) {
                    listItems += ITEMS_SEP;
                }
                listItems += lv.Columns[i].Text.TrimEnd();
            }
            return listItems;
        }

        /// <summary>
        /// Column entries are named after the column Name, which is the key
        /// ReplaceDataGridViewAttributes looks up. Returns true only when at least one header was
        /// translatable.
        /// </summary>
        private static bool GenerateLanguageXMLForDataGridView(LangReplControlDoc controlDoc, [NotNull] DataGridView dataGridView) {
            bool hasText = false;

            DataGridViewColumnCollection dataGridViewColumns = dataGridView.Columns;
            foreach (DataGridViewColumn dgvc in dataGridViewColumns) { 
                var text = dgvc.HeaderText;
                if (Translation.IsTranslatable(text)) {
                    LangReplControlDoc controlControlDoc = new LangReplControlDoc();
                    controlControlDoc.Name = dgvc.Name;
                    controlControlDoc.Orig = text;
                    controlControlDoc.Text = text;
                    controlDoc.Controls.Add(controlControlDoc);
                    hasText = true;
                }
            }
            return hasText;
        }

        /// <summary>
        /// Column entries get no Name, and every caption is recorded whether translatable or not.
        /// This keeps entry index equal to column index, which ReplaceGridControlAttributes depends
        /// on.
        /// </summary>
        private static void GenerateLanguageXMLForGridControl(LangReplControlDoc controlDoc, [NotNull] DevExpress.XtraGrid.GridControl grid) {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView != null) {
                DevExpress.XtraGrid.Columns.GridColumns gridColumns = gridView.Columns;
                int columnCount = gridColumns.Count;

                for (int i = 0; i < columnCount; ++i) {
                    LangReplControlDoc controlControlDoc = new LangReplControlDoc();
                    controlControlDoc.Orig = gridColumns[i].Caption;
                    controlControlDoc.Text = gridColumns[i].Caption;
                    controlDoc.Controls.Add(controlControlDoc);
                }
            }
        }

        /// <summary>
        /// Records every button, unnamed and in order, with text and tooltip, to match the
        /// positional rule in ReplaceToolBarAttributes.
        /// </summary>
        private static void GenerateLanguageXMLForToolBar(LangReplControlDoc controlDoc, [NotNull] ToolBar toolBar) {
            int buttonCount = toolBar.Buttons.Count;
            for (int i = 0; i < buttonCount; ++i) {
                LangReplControlDoc buttonDoc = new LangReplControlDoc();
                buttonDoc.Orig = toolBar.Buttons[i].Text;
                buttonDoc.OrigToolTip = toolBar.Buttons[i].ToolTipText;
                buttonDoc.Text = toolBar.Buttons[i].Text;
                buttonDoc.ToolTip = toolBar.Buttons[i].ToolTipText;
                controlDoc.Controls.Add(buttonDoc);
            }
        }

        /// <summary>
        /// Records the item's name, text and tooltip. When the item has drop-down children, they
        /// are recorded under it, mirroring the recursion in
        /// ReplaceToolStripItemCollectionAttributes.
        /// </summary>
        private static LangReplControlDoc GenerateLanguageXMLForToolStripItem([NotNull] ToolStripItem tsi) {
            LangReplControlDoc itemDoc = new LangReplControlDoc();
            itemDoc.Name = tsi.Name;
            itemDoc.Orig = tsi.Text;
            itemDoc.Text = tsi.Text;
            itemDoc.OrigToolTip = tsi.ToolTipText;
            itemDoc.ToolTip = tsi.ToolTipText;
            var dd = tsi as ToolStripDropDownItem;
            if (dd != null) {
                GenerateLanguageXMLForToolStripCollection(itemDoc, dd.DropDownItems);
            }
            else {
                var mi = tsi as ToolStripMenuItem;
                if (mi != null) {
                    GenerateLanguageXMLForToolStripCollection(itemDoc, mi.DropDownItems);
                }
            }
            return itemDoc;
        }

        private static void GenerateLanguageXMLForToolStripCollection(LangReplControlDoc controlDoc, [NotNull] ToolStripItemCollection tsc) {
            int stripItemCount = tsc.Count;
            for (int i = 0; i < stripItemCount; ++i) {
                ToolStripItem tsi = tsc[i];
                // An item is kept when either its text or its tooltip is translatable, so
                // tooltip-only buttons are still recorded.
                if (Translation.IsTranslatable(tsi.Text) || Translation.IsTranslatable(tsi.ToolTipText)) {
                    LangReplControlDoc itemDoc = GenerateLanguageXMLForToolStripItem(tsi);
                    controlDoc.Controls.Add(itemDoc);
                }
            }
        }

        private static void GenerateLanguageXMLForToolStrip(LangReplControlDoc controlDoc, [NotNull] ToolStrip toolStrip) {
            GenerateLanguageXMLForToolStripCollection(controlDoc, toolStrip.Items);
        }

        private static void GenerateLanguageXMLForTreeView(LangReplControlDoc controlDoc, [NotNull] TreeView treeView) {
            GenerateLanguageXMLForTreeNodes(controlDoc, treeView.Nodes);
        }

        /// <summary>
        /// Nodes are named by their index within their own level, and children are recorded under
        /// their parent's entry.
        /// </summary>
        private static void GenerateLanguageXMLForTreeNodes(LangReplControlDoc controlDoc, [NotNull] TreeNodeCollection treeNodes) {
            int nodeCount = treeNodes.Count;
            for (int i = 0; i < nodeCount; ++i) {
                var treeNode = treeNodes[i];
                LangReplControlDoc treeNodeDoc = new LangReplControlDoc();
                // The "00" format pads to two digits: index 0 gives "00", 12 gives "12", and 105
                // gives "105".
                treeNodeDoc.Name = string.Format("{0:00}", i);
                treeNodeDoc.Orig = treeNode.Text;
                treeNodeDoc.Text = treeNode.Text;
                treeNodeDoc.OrigToolTip = treeNode.ToolTipText;
                treeNodeDoc.ToolTip = treeNode.ToolTipText;
                controlDoc.Controls.Add(treeNodeDoc);
                // Recursing through every level produces nested entries; ReplaceTreeNodes applies
                // entries only to the top-level nodes.
                if (treeNode.Nodes != null) {
                    GenerateLanguageXMLForTreeNodes(treeNodeDoc, treeNode.Nodes);
                }
            }
        }

        /// <summary>
        /// Menus use their own list keyed by name, and the first capture of a name wins.
        /// </summary>
        private static void GenerateLanguageXMLForMenu([NotNull] LanguageReplaceUIDoc langDoc, [NotNull] string name, [NotNull] Menu menu) {
            // Some menus are reused, and should be only be documented once.
            LangReplMenuDoc menuDoc;
            if (langDoc.Menus.Get(name, out menuDoc)) {
                return;
            }

            menuDoc = new LangReplMenuDoc();
            menuDoc.Name = name;
            GenerateLanguageXML(menuDoc, menu.MenuItems);
            
            langDoc.Menus.Add(menuDoc);
        }

        /// <summary>
        /// Options are recorded in menu order with no names, matching the positional rule in
        /// ReplaceMenuOptions, and submenus are nested under their option.
        /// </summary>
        private static void GenerateLanguageXML([NotNull] LangReplMenuDoc menuDoc, [NotNull] Menu.MenuItemCollection menuItems) {
            int optionsCount = menuItems.Count;
            for (int i = 0; i < optionsCount; ++i) {
                LangReplMenuDoc option = new LangReplMenuDoc();
                option.Orig = menuItems[i].Text;
                option.Text = menuItems[i].Text;
                if (menuItems[i].MenuItems != null) {
                    GenerateLanguageXML(option, menuItems[i].MenuItems);
                }

                menuDoc.Add(option);
            }
        }

        /// <summary>
        /// Seeds the generation document from an existing culture file, so new captures are merged
        /// into translated content. It has no effect once _langDoc exists.
        /// </summary>
        public static void GenerateLanguageXML(string baseCulture)
        {
            if (_langDoc == null)
            {
                // Even when loading fails, _langDoc keeps the empty document LoadCultureDoc
                // assigned. The private GenerateLanguageXML then does not try to read lang.xml
                // from OutputDir.
                if (LoadCultureDoc(baseCulture, out _langDoc))
                {
                    UseTranslatedAsOrig(_langDoc);    
                }
            }
        }

        /// <summary>
        /// Makes the translated text the new source text throughout the document: dialog captions,
        /// control text, items and tooltips, and menu options.
        /// </summary>
        private static void UseTranslatedAsOrig(LanguageReplaceUIDoc langDoc)
        {
            foreach (LangReplDialogDoc dialogDoc in langDoc.Dialogs)
            {
                // After these two lines both Orig and Text hold the previous Text value.
                dialogDoc.Orig = dialogDoc.Text;
                dialogDoc.Text = dialogDoc.Orig;

                if (dialogDoc.HasControls)
                {
                    UseTranslatedAsOrig_Controls(dialogDoc.Controls);
                }
            }

            foreach (LangReplMenuDoc menuDoc in langDoc.Menus)
            {
                UseTranslatedAsOrig_Menu(menuDoc);
            }
        }

        private static void UseTranslatedAsOrig_Controls([NotNull] LangReplControlsDoc controls)
        {
            foreach (LangReplControlDoc controlDoc in controls)
            {
                UseTranslatedAsOrig_Control(controlDoc);
            }
        }

        private static void UseTranslatedAsOrig_Control([NotNull] LangReplControlDoc control)
        {
            control.Orig = control.Text;
            control.Text = control.Orig;
            // SAME_AS_ENGLISH pieces are resolved to their English pieces before joining. The
            // markers therefore do not survive into the new OrigItems; for example,
            // "Uno|SAME_AS_ENGLISH" with "One|Two" becomes "Uno|Two".
            control.OrigItems = String.Join(ITEMS_SEP.ToString(), GetItemPieces(control));
            control.Items = control.OrigItems;
            control.OrigToolTip = control.ToolTip;
            control.ToolTip = control.OrigToolTip;

            if (control.HasSubControls)
            {
                UseTranslatedAsOrig_Controls(control.Controls);
            }
        }

        /// <summary>
        /// Applies the same Text-to-Orig promotion to every option at every menu depth.
        /// </summary>
        private static void UseTranslatedAsOrig_Menu([NotNull] LangReplMenuDoc menu)
        {
            menu.Orig = menu.Text;
            menu.Text = menu.Orig;
            foreach (LangReplMenuDoc option in menu)
            {
                UseTranslatedAsOrig_Menu(option);
            }
        }
    
        /// <summary>
        /// Generates the Language XML for XAML ContentControl and its children.
        /// 
        /// This step only collects the original strings in the XAML, translation is a separate phase.
        /// 
        /// Note that the Language XML DTD has only the explicitly documented allowable 
        /// elements/names/attributes to prevent typos in attribute names and a whole host of other
        /// potential issues. The distinction, however, between the Label/Content/Header/Text on
        /// certain UI controls, and the actual attribute Name required to make that property show
        /// in the LANGxxx.XML file required enough information for how to fill those fields in to
        /// become unreasonable without detection of the DependencyObject types [looking at you Telerik,
        /// RadExpander and RadTreeViewItem classes email has been forwarded on]. Like dice rolling, this
        /// has now resulted in inherent understanding of which controls use Label/Header/Content/Text.
        /// </summary>
        /// <param name="langDoc"></param>
        /// <param name="name"></param>
        /// <param name="control"></param>
        private static void GenerateLanguageXMLForXAMLContentControl([NotNull] LanguageReplaceUIDoc langDoc, [NotNull] string name, [NotNull] ContentControl control, [NotNull] List<string> namesOfControlsThatShouldNotBeTranslated)
        {
            // Some dialogs are reused, and should be only be documented once.
            LangReplDialogDoc dialogDoc;
            // The first capture of a name wins, as with Windows Forms dialogs.
            if (langDoc.Dialogs.Get(name, out dialogDoc))
            {
                return;
            }

            dialogDoc = new LangReplDialogDoc();
            dialogDoc.Name = name;
            // Only a Window has a title to record; other ContentControls are recorded through
            // their content alone.
            var wnd = control as System.Windows.Window;
            if (wnd != null)
            {
                string title = wnd.Title;
                if (Translation.IsTranslatable(title))
                {
                    dialogDoc.Orig = title;
                    dialogDoc.Text = title;
                }
            }
            // The walk starts at the Content, not at the control itself, so the control's own
            // Header or Content text is not recorded as an entry.
            GenerateLanguageXMLForXAMLObjects(dialogDoc, control.Content, namesOfControlsThatShouldNotBeTranslated);
            langDoc.Dialogs.Add(dialogDoc);

        }

        /// <summary>
        /// Used when walking the visual tree, this determines whether a child control should return its own name.
        /// </summary>
        /// <param name="child">A child control</param>
        /// <param name="namesOfDescendantControlsThatShouldNotBeTranslated">An array (or null) of text which names descendant (again, or null) UI elements that should not be translated because they do their own globalization if necessary</param>
        /// <returns>True if it's a UI element that does its own globalization, false otherwise.</returns>
        private static bool IsControlBaseThatDoesItsOwnTranslation(object child, out List<string> namesOfDescendantControlsThatShouldNotBeTranslated)
        {
            // Null unless a LanguageReplacerHelper attribute lists names; callers treat null the
            // same as an empty list.
            namesOfDescendantControlsThatShouldNotBeTranslated = null;

            // ignore non-ControlBase controls. 
            var childControl = child as ControlBase;
            // Objects that are not ControlBase are never exempt and are always walked.
            if (childControl == null)
                return false;

            // Look at all attributes, ignore all except the LanguageReplacerHelper (may not be any, is fine).
            var attributes = Attribute.GetCustomAttributes(child.GetType());
            var attributesLength = attributes.Length;

            for (int i = 0; i < attributesLength; i++)
            {
                // The first LanguageReplacerHelper attribute found decides the result; any later
                // ones are not looked at.
                var helper = attributes[i] as LanguageReplacerHelper;
                if (helper != null)
                {
                    if (helper.NamesOfControlsThatShouldNeverBeTranslated != null)
                        namesOfDescendantControlsThatShouldNotBeTranslated = new List<string>(helper.NamesOfControlsThatShouldNeverBeTranslated);

                    // Returns false when ShouldBeTranslatedFromParent is set, so the control is
                    // walked with its listed names exempted. Returns true otherwise, and the whole
                    // subtree is skipped.
                    return !helper.ShouldBeTranslatedFromParent;
                }
            }

            // Otherwise just swallow it.
            return true;
        }

        private static void TranslateChild(object child, ILangReplControlsDoc dialogDoc, List<string> namesOfControlsThatShouldNotBeTranslated)
        {
            // Case 29854: Logical tree search for Name is not recursive if some control is reporting itself as doing its own
            // translation. Not all controls do this though, some internal code like Core.UI.WPF.Controls.FileChooser does this,
            // some do not (which they probably should at this stage, but that's for another case).
            // Case 29343: There are two problems that are fixed here, once you have labels in some form that say "Filter:" (for example)
            // "query:" and then the filename box, you never actually see the "filter:" text, if it's written as a named control,
            // it's ignored because, unlike the "uc_Language" control, the FileChooser does its own globalization.

            // The first part of the fix prevents recursion into globalized controls, as it is already being handled elsewhere.
            // The second part of the fix ensures that the globalization of the Named controls that are missing, which would be missed in the global language
            // resource file otherwise, is just included in the LangXXXX.xml as well as the global list. It doesn't cause any problem, since there's not a 
            // separate lookup that does a double check - the resource is already looked up once, and it's not in this file, so it's never globalized, the second
            // attempt will just look up the language again anyway for it. The reason for doing this is that languages never refresh once set, so there can be
            // missing strings when the system startup culture may be incorrect (for example, Spanish Catalan being approximated by Spanish Spanish). In order to
            // ensure that they are not missed, they need to be written into the file.
            List<string> namesOfDescendantControlsThatShouldNotBeTranslated;
            // A ControlBase with no helper attribute, or one that translates itself, is skipped
            // together with all its descendants.
            if (IsControlBaseThatDoesItsOwnTranslation(child, out namesOfDescendantControlsThatShouldNotBeTranslated))
                return;

            // Translate the Child, but if the child does have a valid exemption list, update the list while this
            // method is iterating.
            var nameCount = namesOfDescendantControlsThatShouldNotBeTranslated == null ? 0 : namesOfDescendantControlsThatShouldNotBeTranslated.Count;
            // The shared list works as a stack. The child's names are pushed before its subtree is
            // walked and removed afterwards.
            var hasLocalizedContext = nameCount > 0;
            if (hasLocalizedContext)
            {
                namesOfControlsThatShouldNotBeTranslated.AddRange(namesOfDescendantControlsThatShouldNotBeTranslated);
            }

            // Walks the child and its logical descendants with the extended exemption list.
            GenerateLanguageXMLForXAMLObjects(dialogDoc, child, namesOfControlsThatShouldNotBeTranslated);

            // Removes exactly the names pushed above from the end of the list. This relies on
            // nested calls having already removed their own additions. For example, ["a"] plus
            // ["b","c"] gives ["a","b","c"] during the walk, then removing 2 names from index 1
            // restores ["a"].
            if (hasLocalizedContext)
            {
                // Case 29854: Ensure we don't accidentally include any names of internally globalized controls higher up the hierarchy, as that will
                // result in the text never getting globalized. This prevents that from happening.
                namesOfControlsThatShouldNotBeTranslated.RemoveRange(namesOfControlsThatShouldNotBeTranslated.Count - nameCount, nameCount);
            }
        }

        /// <summary>
        /// Iterates the visual tree, collect all Label/Content/Text/Header items from the controls in the tree, respecting whether
        /// any items should not be translated from external languages.
        /// 
        /// Note: ControlBase derived classes will never have globalization collected for them UNLESS explicitly marked.
        /// </summary>
        /// <param name="dialogDoc"></param>
        /// <param name="obj"></param>
        /// <param name="namesOfControlsThatShouldNotBeTranslated"></param>
        private static void GenerateLanguageXMLForXAMLObjects(ILangReplControlsDoc dialogDoc, object obj, List<string> namesOfControlsThatShouldNotBeTranslated)
        {
            // Records the object itself first, then visits its logical children. Each child goes
            // through TranslateChild, so self-translating ControlBase children are skipped.
            GenerateLanguageXMLForXAMLObject(dialogDoc, obj, namesOfControlsThatShouldNotBeTranslated);

            if (obj is DependencyObject)
            {
                // Only DependencyObjects have logical children, so strings and other plain content
                // end the recursion here.
                foreach (var child in LogicalTreeHelper.GetChildren((DependencyObject)obj))
                {
                    TranslateChild(child, dialogDoc, namesOfControlsThatShouldNotBeTranslated);
                }
            }
        }

        /// <summary>
        /// Generates the Language XML for XAML ContentControl and its children.
        /// 
        /// This step only collects the original strings in the XAML, translation is a separate phase.
        /// 
        /// Note that the Language XML DTD has only the explicitly documented allowable 
        /// elements/names/attributes to prevent typos in attribute names and a whole host of other
        /// potential issues. The distinction, however, between the Label/Content/Header/Text on
        /// certain UI controls, and the actual attribute Name required to make that property show
        /// in the LANGxxx.XML file required enough information for how to fill those fields in to
        /// become unreasonable without detection of the DependencyObject types [looking at you Telerik,
        /// RadExpander and RadTreeViewItem classes email has been forwarded on]. Like dice rolling, this
        /// has now resulted in inherent understanding of which controls use Label/Header/Content/Text.
        /// 
        /// The method will NOT process any child object of a control that is of type ControlBase and which 
        /// derives from LanguageReplacerHelper. This class is responsible for allowing some classes to own 
        /// their own globalization for dynamically generated UI components, instead of it being handled from
        /// the generic system.
        /// </summary>
        /// <param name="dialogDoc"></param>
        /// <param name="obj"></param>
        private static void GenerateLanguageXMLForXAMLObject(ILangReplControlsDoc dialogDoc, object obj, List<string> namesOfControlsThatShouldNotBeTranslated)
        {
            // Exemption is by Name. A control whose name is on the current list is not recorded,
            // though its logical children are still visited by the caller.
            var format = obj as FrameworkElement;
            if (format != null && namesOfControlsThatShouldNotBeTranslated.Contains(format.Name))
            {
                // Abort if it's a defined class that does its own globalization.
                return;
            }
            var format2 = obj as FrameworkContentElement;
            if (format2 != null && namesOfControlsThatShouldNotBeTranslated.Contains(format2.Name))
            {
                // Abort if it's a defined class that does its own globalization.
                return;
            }

            // Method continues for all other controls.

            var toolTip = GetToolTip(obj as DependencyObject);

            var control = obj as LinkLabelView;
            
            // The type chain is checked in order, and the first match decides how the object is
            // recorded: link label, labelled control, text elements, menu item, warning wrapper,
            // drop-down buttons, content control, grid, tree item, then paged list.
            if (control != null)
            {
                // Link Label
                if (toolTip != null)
                    AddControlWithToolTip(dialogDoc, control.Name, control.Text, toolTip);
                else
                    AddControl(dialogDoc, control.Name, control.Text);
            }
            else if (obj is ILabeledControl)
            {
                // A labelled control gets its own entry holding its label and tooltip. Its content
                // is recorded as nested entries under it, the layout that
                // ReplaceLabeledControlAttributes reads back.
                var labelledControl = obj as ILabeledControl;
                var labelledControlDoc = new LangReplControlDoc { Name = labelledControl.Name };
                AddTextToControlDoc(labelledControlDoc, labelledControl.Label);
                AddToolTipToControlDoc(labelledControlDoc, toolTip);
                dialogDoc.Controls.Add(labelledControlDoc);
                TranslateChild(labelledControl.Content, labelledControlDoc, namesOfControlsThatShouldNotBeTranslated);
            }
            else if (obj is System.Windows.Controls.TextBlock)
            {
                // Text Block
                var control2 = obj as System.Windows.Controls.TextBlock;
                AddControl(dialogDoc, control2.Name, control2.Text);
            }
            else if (obj is System.Windows.Controls.TextBox)
            {
                // Text Box
                var control3 = obj as System.Windows.Controls.TextBox;
                AddControl(dialogDoc, control3.Name, control3.Text);
            }
            else if (obj is System.Windows.Controls.AccessText)
            {
                // Access Text
                var control4 = obj as System.Windows.Controls.AccessText;
                AddControl(dialogDoc, control4.Name, control4.Text);
            }
            else if (obj is RadMenuItem)
            {
                // Header
                var control5 = obj as RadMenuItem;
                // The header is read through the first of Header, Label, Text or Content; only a
                // string value counts.
                var prop =  DependencyObjectTextProperty(control5);
                var c1 = prop.GetValue(control5, null);

                var h = c1 as string;

                // A menu item with sub-items gets a parent entry with Orig and OrigToolTip but no
                // Text, and its sub-items are nested under it. A leaf item is recorded through
                // AddControl like any other content.
                if (control5.Items.Count > 0)
                {
                    var controlDoc2 = new LangReplControlDoc { Name = control5.Name };
                    if (h != null)
                        controlDoc2.Orig = h;
                    if (!String.IsNullOrEmpty(toolTip))
                        controlDoc2.OrigToolTip = toolTip;
                    // Sub-items are recorded directly, without TranslateChild, so ControlBase
                    // attributes on them are not consulted; the name exemptions still apply.
                    foreach (var child2 in control5.Items)
                    {
                        GenerateLanguageXMLForXAMLObject(controlDoc2, child2, namesOfControlsThatShouldNotBeTranslated);
                    }
                    dialogDoc.Controls.Add(controlDoc2);
                }
                else
                {
                    AddControl(dialogDoc, control5.Name, c1, toolTip);
                }
                
            }
            else if (obj is WarningWrapperWPF)
            {
                // Warning Wrapper does it's own translation too.
                var control6 = obj as WarningWrapperWPF;
                // The wrapper's Text is passed as the tooltip argument, so it is recorded as a
                // tooltip-only entry rather than as text.
                AddControl(dialogDoc, control6.Name, null, control6.Text);
            }
            else
            {
                // this handles cases such as Telerik.Windows.Controls.RadSplitButton and Telerik.Windows.Controls.RadDropDownButton
                FrameworkElement control8;
                Telerik.Windows.Controls.RadSplitButton splitButton;
                Telerik.Windows.Controls.RadDropDownButton dropDownButton = null;
                // The drop-down button is assigned only when the split-button cast fails. Exactly
                // one of the two is non-null inside this branch.
                if ((splitButton = obj as Telerik.Windows.Controls.RadSplitButton) != null || (dropDownButton = obj as Telerik.Windows.Controls.RadDropDownButton) != null)
                {
                    control8 = obj as FrameworkElement;
                    LangReplControlDoc splitButtonDoc = new LangReplControlDoc { Name = control8.Name };

                    // The drop-down content is recorded as nested entries under the button's own
                    // entry, which is where ReplaceRadDropDownButtonControlAttributes and
                    // ReplaceRadSplitButtonControlAttributes look for them.
                    var childContent = splitButton == null ? dropDownButton.DropDownContent : splitButton.DropDownContent;
                    if (childContent != null) 
                    {
                        TranslateChild(childContent, splitButtonDoc, namesOfControlsThatShouldNotBeTranslated);
                    }
                    // The button's own caption is read by reflection and recorded only when it is
                    // a translatable string.
                    var prop = DependencyObjectTextProperty(control8);
                    AddTextToControlDoc(splitButtonDoc, prop.GetValue(control8, null) as string);
                    AddToolTipToControlDoc(splitButtonDoc, toolTip);
                    dialogDoc.Controls.Add(splitButtonDoc);
                }
                else
                {
                    var control7 = obj as ContentControl;
                    
                    if (control7 != null)
                    {
                        // The "ContentControl" contains a 'Label' or 'Header', they are the same, and aren't
                        // accessed normally via a reference to Label|Header though :-/
                        var prop = DependencyObjectTextProperty(control7);
                        // Only string content is recorded; when the content is another element,
                        // that element is reached later through the logical-tree walk.
                        AddControl(dialogDoc, control7.Name, prop.GetValue(control7, null), toolTip);
                    }
                    else
                    {
                        var radGridView = obj as GridViewDataControl;

                        // A grid with no columns falls through to the next type tests, and grid
                        // columns are recorded by UniqueName.
                        if (radGridView != null && radGridView.Columns.Count > 0)
                        {
                            LangReplControlDoc radGridViewDoc = new LangReplControlDoc { Name = radGridView.Name };
                            
                            foreach (GridViewColumn gridViewColumn in radGridView.Columns)
                            {
                                // Column header and tooltip go through the object overload, so
                                // non-string headers add at most a tooltip-only entry.
                                AddControl(radGridViewDoc, gridViewColumn.UniqueName, gridViewColumn.Header, GetToolTip(gridViewColumn));
                            }
                            dialogDoc.Controls.Add(radGridViewDoc);
                        }
                        else
                        {
                            var rtvi = obj as RadTreeViewItem;

                            if (rtvi != null)
                            {
                                // The header is recorded through its ToString, so a non-string
                                // header records the object's string form.
                                AddControl(dialogDoc, rtvi.Name, rtvi.Header.ToString());
                            }
                            else
                            {
                                var pagedSmartList = obj as IPagedSmartList;

                                // Columns, buttons, search-bar buttons and context-menu items all
                                // go under one entry named after the list, the layout
                                // ReplacePagedSmartListControlAttributes reads.
                                if (pagedSmartList != null && pagedSmartList.Columns.Count > 0)
                                {
                                    LangReplControlDoc pagedSmartListDoc = new LangReplControlDoc { Name = pagedSmartList.Name };

                                    foreach (GridViewColumn gridViewColumn in pagedSmartList.Columns)
                                    {
                                        AddControl(pagedSmartListDoc, gridViewColumn.UniqueName, gridViewColumn.Header, GetToolTip(gridViewColumn));
                                    }

                                    // The buttons are recorded directly, without TranslateChild,
                                    // so only the name exemptions apply to them.
                                    foreach (FrameworkElement fe in pagedSmartList.Buttons)
                                    {
                                        GenerateLanguageXMLForXAMLObject(pagedSmartListDoc, fe, namesOfControlsThatShouldNotBeTranslated);
                                    }

                                    foreach (FrameworkElement fe in pagedSmartList.SearchBarButtons)
                                    {
                                        GenerateLanguageXMLForXAMLObject(pagedSmartListDoc, fe, namesOfControlsThatShouldNotBeTranslated);
                                    }

                                    foreach (var fe in pagedSmartList.ContextMenuItems)
                                    {
                                        GenerateLanguageXMLForXAMLObject(pagedSmartListDoc, fe, namesOfControlsThatShouldNotBeTranslated);
                                    }

                                    dialogDoc.Controls.Add(pagedSmartListDoc);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null object or an empty tooltip changes nothing. Otherwise the tooltip goes wherever
        /// the element already keeps a string tooltip: the WPF tooltip service, then the Telerik
        /// service, then the element's own ToolTip property.
        /// </summary>
        private static void SetToolTip(DependencyObject obj, string toolTip)
        {
            if (obj == null || string.IsNullOrEmpty(toolTip))
                return;

            // Check WPF normal tooltips for use, set if found.
            string test = System.Windows.Controls.ToolTipService.GetToolTip(obj) as string;
            // Only an existing plain-string tooltip counts as a match here. A ToolTip object or a
            // null value falls through to the next check.
            if (test != null)
            {
	            System.Windows.Controls.ToolTipService.SetToolTip(obj, toolTip);
	            return;
            }

            // Check Telerik tooltips for use, set if found.
            test = Telerik.Windows.Controls.RadToolTipService.GetToolTipContent(obj) as string;
            // Telerik's tooltip content is replaced only when it already holds a string.
            if (test != null)
            {
                Telerik.Windows.Controls.RadToolTipService.SetToolTipContent(obj, toolTip);
                return;
            }

            // Don't know what it is, try anyway.
            FrameworkElement fe = obj as FrameworkElement;
            FrameworkContentElement fce = obj as FrameworkContentElement;
            // Used when neither service held a string. Either element type gets the string as its
            // ToolTip, whatever was there before.
            if (fe != null)
            {
                fe.ToolTip = toolTip;
                return;
            }

            // Try for non-UI element tooltips.
            if (fce != null)
            {
                fce.ToolTip = toolTip;
                return;
            }
        }

        /// <summary>
        /// Reads in the same order SetToolTip writes: the WPF service, the Telerik service, then
        /// the element's own ToolTip. Returns null when none yields a string.
        /// </summary>
        private static string GetToolTip(DependencyObject obj)
        {
            if (obj == null)
                return null;

            // GetToolTipContent accepts a plain string or a ContentControl, such as a ToolTip,
            // whose Content is a string.
            string value = GetToolTipContent(System.Windows.Controls.ToolTipService.GetToolTip(obj));

            if (value == null)
                value = GetToolTipContent(Telerik.Windows.Controls.RadToolTipService.GetToolTipContent(obj));
            
            if (value == null)
            {
                FrameworkElement fe = obj as FrameworkElement;
                FrameworkContentElement fce = obj as FrameworkContentElement;
                if (fe != null)
                {
                    value = GetToolTipContent(fe.ToolTip);
                }
                else if (fce != null)
                {
                    value = GetToolTipContent(fce.ToolTip);
                }
            }
            return value;
        }

        /// <summary>
        /// Any other tooltip shape, such as a ContentControl holding a panel, gives null and is not
        /// recorded.
        /// </summary>
        private static string GetToolTipContent(object tooltip)
        {
            // Boa design has tooltips with text only, if a more complex layout is required by another designer,
            // the content may need including as well.
            string toolTip = tooltip as string;
            if (toolTip == null)
            {
                var cc = tooltip as ContentControl;
                if (cc != null)
                    toolTip = cc.Content as string;
            }
            return toolTip;
        }

        /// <summary>
        /// Attempts to find a Header, Label, Text, Content or other similar property from WPF DependencyObjects,
        /// so that the visual tree can be walked and translation items noted.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static PropertyInfo DependencyObjectTextProperty(DependencyObject control)
        {
            // Used by both paths. Generation reads text through this property, and replacement
            // writes translated text through it.
            var type = control.GetType();
            // The first property name that exists wins. A type with both Header and Content is
            // translated through Header, and a type with none of the four gets null.
            var prop = type.GetProperty("Header")
                       ?? type.GetProperty("Label")
                       ?? type.GetProperty("Text")
                       ?? type.GetProperty("Content");
            return prop;
        }

        /// <summary>
        /// Adapts object-typed content and tooltips. Only string values are recorded, and a
        /// non-string tooltip is dropped.
        /// </summary>
        private static void AddControl(ILangReplControlsDoc controlsDoc, string name, object content, object toolTip)
        {
            string text = content as string;
            if (text != null)
            {
                // Text with a string tooltip goes to AddControlWithToolTip; text without one goes
                // to the plain AddControl.
                if (toolTip is string)
                {
                    AddControlWithToolTip(controlsDoc, name, text, toolTip as string);
                }
                else
                {
                    AddControl(controlsDoc, name, text);
                }
            }
            else
            {
                // No string content but a string tooltip leads to the tooltip-only path of
                // AddControlWithToolTip.
                if (toolTip is string)
                {
                    AddControlWithToolTip(controlsDoc, name, null, toolTip as string);
                }
            }
        }

        /// <summary>
        /// Applies the button's nested entries inside its drop-down content. The button's own
        /// caption was already set by ReplaceAttributes.
        /// </summary>
        private static void ReplaceRadDropDownButtonControlAttributes(LangReplControlDoc controlDoc, Telerik.Windows.Controls.RadDropDownButton dropDownButton)
        {
            ReplaceControlAttributes(dropDownButton.DropDownContent, controlDoc);
        }

        private static void ReplaceRadSplitButtonControlAttributes(LangReplControlDoc controlDoc, Telerik.Windows.Controls.RadSplitButton splitButton)
        {
            ReplaceControlAttributes(splitButton.DropDownContent, controlDoc);
        }

        /// <summary>
        /// The labelled control's nested entries are matched inside its Content, where generation
        /// recorded them.
        /// </summary>
        private static void ReplaceLabeledControlAttributes(LangReplControlDoc controlDoc, ILabeledControl labeledControl)
        {
            ReplaceControlAttributes(labeledControl.Content, controlDoc);
        }

        /// <summary>
        /// Applies the list's nested entries: first by name over the whole list, then to column
        /// headers, buttons, search-bar buttons and context-menu items, which the name search may
        /// not reach.
        /// </summary>
        private static void ReplacePagedSmartListControlAttributes(LangReplControlDoc pagedSmartListLangDoc, IPagedSmartList pagedSmartList)
        {
            // The general pass runs first; the explicit passes below then set columns and buttons
            // again from their own entries.
            ReplaceControlAttributes(pagedSmartList, pagedSmartListLangDoc);

            LangReplControlDoc lrcDoc;
            var columns = pagedSmartList.Columns;
            for (int i = 0; i < columns.Count; i++)
            { 
                var gridViewColumn = columns[i];

                // A string header is matched by the column's UniqueName, the same key generation
                // wrote.
                var hdr = gridViewColumn.Header as string;
                var str = hdr == null ? String.Empty : hdr;

                if (!string.IsNullOrEmpty(str) && Translation.IsTranslatable(str))
                {
                    // A column with no entry keeps its header.
                    if (pagedSmartListLangDoc.Controls.Get(gridViewColumn.UniqueName, out lrcDoc))
                    {
                        ReplaceAttributes(gridViewColumn, lrcDoc);
                    }
                }
                else
                {
                    // A header that is an element receives the list's own entry, so the list
                    // entry's Text and tooltip are applied to that header element.
                    var fe = gridViewColumn.Header as FrameworkElement;
                    if (fe != null)
                    {
                        ReplaceAttributes(fe, pagedSmartListLangDoc);
                    }
                }
            }

            foreach (FrameworkElement fe in pagedSmartList.Buttons)
            {
                if (pagedSmartListLangDoc.Controls.Get(fe.Name, out lrcDoc))
                {
                    ReplaceAttributes(fe, lrcDoc);
                }
            }

            foreach (FrameworkElement fe in pagedSmartList.SearchBarButtons)
            {
                if (pagedSmartListLangDoc.Controls.Get(fe.Name, out lrcDoc))
                {
                    ReplaceAttributes(fe, lrcDoc);
                }
            }

            // Items that are not FrameworkElements give a null cast here and are expected not to
            // occur in ContextMenuItems.
            foreach (var item in pagedSmartList.ContextMenuItems)
            {
                FrameworkElement fe = item as FrameworkElement;
                if (pagedSmartListLangDoc.Controls.Get(fe.Name, out lrcDoc))
                {
                    // A context-menu item with sub-entries has its nested items replaced first;
                    // then its own caption and tooltip are set.
                    if (lrcDoc.HasSubControls)
                        ReplaceControlAttributes(fe, lrcDoc);
                    ReplaceAttributes(fe, lrcDoc);
                }
            }
        }

        /// <summary>
        /// Columns with a translatable string header are matched by UniqueName. Columns whose
        /// header is an element get the grid entry's own attributes instead.
        /// </summary>
        private static void ReplaceRadGridViewAttributes(LangReplControlDoc radGridViewDoc, GridViewDataControl radGridView)
        {
            GridViewColumnCollection gridViewColumns = radGridView.Columns;

            int nameIndex = 0;
            for (int i = 0; i < gridViewColumns.Count; i++)
            { 
                var gridViewColumn = gridViewColumns[i];

                var hdr = gridViewColumn.Header as string;
                var str = hdr == null ? String.Empty : hdr;

                // Empty and untranslatable headers skip the lookup; the else branch handles only
                // element headers.
                if (!string.IsNullOrEmpty(str) && Translation.IsTranslatable(str))
                {
                    LangReplControlDoc lrcDoc;
                    string name = gridViewColumn.UniqueName;
                    if (string.IsNullOrEmpty(name))
                    {
                        // A column without a UniqueName is named by a running index, formatted
                        // with the current culture's "n2" number format. Index 0 gives "0.00"
                        // where '.' is the decimal separator. The index advances only for such
                        // unnamed columns with translatable headers.
                        name = nameIndex.ToString("n2");
                        nameIndex++;
                    }
                    if (radGridViewDoc.Controls.Get(name, out lrcDoc))
                    {
                        ReplaceAttributes(gridViewColumn, lrcDoc);
                    }
                }
                else
                {
                    var fe = gridViewColumn.Header as FrameworkElement;
                    if (fe != null)
                    {
                        ReplaceAttributes(fe, radGridViewDoc);
                    }
                }
            }
        }
    }
    #endregion
}
