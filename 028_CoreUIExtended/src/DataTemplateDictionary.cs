// Written for the build from its caller: SmartListView's ColumnCellTemplates and ColumnCellTemplateSelectors
// (a column's cell template or template selector, looked up by column name as the columns are made).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Core.UI.Extended
{
    /// <summary>Cell templates by column name.</summary>
    public class DataTemplateDictionary : Dictionary<string, DataTemplate>
    {
    }

    /// <summary>Cell template selectors by column name.</summary>
    public class DataTemplateSelectorDictionary : Dictionary<string, DataTemplateSelector>
    {
    }
}
