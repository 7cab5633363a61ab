/*
 * Maps a culture name to the distinct display texts gathered for it. Merging a peer, including
 * through the copy constructor, skips null lists, null cultures and null texts.
 * GetPotentialDisplayTexts hands out a fresh copy, or an empty list for an unknown culture, so
 * callers never change the stored lists.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
    public class ScripterPotentialDisplayTexts : Dictionary<string, List<string>>
    {
        internal void Add(string culture, string displayText)
        {
            List<string> displayTexts;
            if (!TryGetValue(culture, out displayTexts))
            {
                displayTexts = new List<string>();
                // This calls the dictionary's own Add(string, List<string>), not this method,
                // because the second argument is a list.
                Add(culture, displayTexts);
            }

            // Contains compares strings case-sensitively, so "Door" and "door" are both kept,
            // while an exact repeat is ignored.
            if (!displayTexts.Contains(displayText))
            {
                displayTexts.Add(displayText);
            }
        }

        internal ScripterPotentialDisplayTexts()
        {
        }

        internal ScripterPotentialDisplayTexts(ScripterPotentialDisplayTexts peer) :
            this()
        {
            this.Add(peer);
        }

        internal void Add(ScripterPotentialDisplayTexts peer)
        {
            foreach (var item in peer)
            {
                var culture = item.Key;
                var displayTexts = item.Value;
                if (displayTexts != null)
                {
                    foreach (var displayText in displayTexts)
                    {
                        if ((culture != null) && (displayText != null))
                        {
                            this.Add(culture, displayText);
                        }
                    }
                }
            }
        }

        internal List<string> GetPotentialDisplayTexts(string culture)
        {
            List<string> displayTexts;
            bool success = this.TryGetValue(culture, out displayTexts);
            return (success) ? (new List<string>(displayTexts)) : (new List<string>());
        }
    }
}
