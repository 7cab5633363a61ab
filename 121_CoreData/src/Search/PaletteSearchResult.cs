/*
 * Pairs a palette item with two match flags and moves all three through a binary stream. Serialize
 * and Deserialize must use the same field order: the code flag, then the item, then the contents
 * flag.
 */
using System;
using System.IO;
using Core.Sys;

namespace Core.Data.Search
{

    /// <summary>
    /// This is used to combine a PaletteItemDoc and the result of the Palette.ItemMatchesQuery method.
    /// </summary>
    [Serializable]
    public struct PaletteSearchResult : ICustomBinarySerializable
    {
        public PaletteItemDoc PaletteItem;
        public bool MatchingCode;
        public bool IsContents;

        public PaletteSearchResult(PaletteItemDoc itemDoc, bool matchingCode, bool isContents)
        {
            PaletteItem = itemDoc;
            MatchingCode = matchingCode;
            IsContents = isContents;
        }

        public void Serialize([NotNull] BinaryWriter writer)
        {
            // This order must match Deserialize exactly, because the reader has no field names and
            // would misread every value after a change.
            writer.Write(MatchingCode);
            writer.WriteXactDoc(PaletteItem);
            writer.Write(IsContents);
        }

        public void Deserialize([NotNull] BinaryReader reader)
        {
            // This reads back in the order Serialize wrote.
            MatchingCode = reader.ReadBoolean();
            PaletteItem = reader.ReadXactDoc<PaletteItemDoc>();
            IsContents = reader.ReadBoolean();
        }
    }
}
