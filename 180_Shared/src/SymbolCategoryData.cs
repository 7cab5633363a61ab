using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Shared;

/// <summary>
/// Holds the symbols of one sketch symbol category, together with the name of its parent category.
/// </summary>
public class SymbolCategoryData
{
    public string CategoryName { get; set; }
    public string ParentCategoryName { get; set; }

    private List<SymbolData> _symbols;

    /// <summary>
    /// Create a new structure to hold all symbols in a category.
    /// </summary>
    public SymbolCategoryData()
    {
        _symbols = new List<Shared.SymbolData>();
    }

    /// <summary>
    /// Returns true only when a parent name is set; a description without a '|' separator leaves it
    /// empty.
    /// </summary>
    public bool HasParentCategory()
    {
        return !string.IsNullOrEmpty(ParentCategoryName);
    }

    public string GetParentCategoryDisplayName(ITranslator translator)
    {
        return translator.SketchSymbolCategoryToDisplay(ParentCategoryName);
    }

    public string GetCategoryDisplayName(ITranslator translator)
    {
        return translator.SketchSymbolCategoryToDisplay(CategoryName);
    }

    /// <summary>
    /// Returns the live list, so callers see symbols added later.
    /// </summary>
    public IEnumerable<SymbolData> GetSymbolsInCategory()
    {
        return _symbols;
    }

    /// <summary>
    /// Store a translated symbol in this category.
    /// </summary>
    /// <param name="symbol"></param>
    public void AddSymbol(SymbolData symbol)
    {
        _symbols.Add(symbol);
    }

    /// <summary>
    /// Store a translated symbol in this category.
    /// </summary>
    /// <param name="symbol"></param>
    public void AddSymbol(Sketch.Interface.SymObject symbol)
    {
        SymbolData s = new SymbolData(symbol);

        AddSymbol(s);
    }
}
