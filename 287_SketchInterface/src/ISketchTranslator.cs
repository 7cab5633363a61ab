/*
 * Turns item descriptions into display text for a culture that SetCulture changes asynchronously.
 */
using System;

namespace Sketch.Interface
{
    public interface ISketchTranslator
    {
        string ItemDescToDisplay(string realCat, string realSel, string realDesc);

        string Culture { get; }
        void SetCulture(string culture, Action onComplete);
    }
}
