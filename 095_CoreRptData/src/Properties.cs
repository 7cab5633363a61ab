/*
 * Gives each report object property a fixed integer identifier, from 1 for Children to 62 for
 * MainProgress, with every number from 1 to 62 used exactly once. The class is internal and static
 * and holds only const fields, so the values are inlined at compile time into the code of this
 * assembly that names them, and nothing outside the assembly can reach them.
 */
using System;

namespace Core.Rpt.Data {
   /// <summary>
   /// IMPORTANT NOTE:  ALL THE PROPS BELOW MUST BE KEPT IN SYNCH WITH THE LOAD AND SAVE FUNCTIONS
   /// IN THE REPORT SERIALZIER.  THEY MUST BE ADDED TO THAT CODE, OR THE REPORT WONT LOAD OR SAVE 
   /// CORRECTLY!
   /// </summary>
   internal static class Properties {
      /// <summary>
      /// Numbering begins here at 1; no identifier in the class uses 0, so a 0 read where an
      /// identifier is expected matches none of them.
      /// </summary>
      internal const int Children = 1;
      internal const int ReadOnly = 2;
      internal const int PrintOnlyIf = 3;
      internal const int GroupID = 4;
      internal const int DrawBorder = 5;
      internal const int BorderColor = 6;
      internal const int BorderStyle = 7;
      internal const int BackgroundColor = 8;
      internal const int IsDefault = 9;
      internal const int NodePath = 10;
      internal const int CurrentValue = 11;
      /// <summary>
      /// Key and the later ValueKey at 41 are distinct identifiers, so code matching on one never
      /// matches the other.
      /// </summary>
      internal const int Key = 12;
      internal const int Name = 13;
      internal const int Type = 14;
      internal const int Description = 15;
      internal const int UserCreated = 16;
      internal const int YourHelp = 17;
      internal const int ReturnType = 18;
      internal const int DataPath = 19;
      internal const int Iterative = 20;
      internal const int Include = 21;
      internal const int TreatAsData = 22;
      internal const int Customizable = 23;
      internal const int PreSymbol = 24;
      internal const int PostSymbol = 25;
      internal const int LinkPath = 26;
      internal const int NotVisibleOnDef = 27;
      internal const int IsOnDefinition = 28;
      internal const int BorderWidth = 29;
      internal const int NotShowOnUI = 30;
      internal const int IsEvalToken = 31;
      internal const int ParentDataPath = 32;
      internal const int SectionHeader = 33;
      internal const int SizeToContents = 34;
      internal const int PBBefore = 35;
      internal const int PBAfter = 36;
      internal const int DefaultFont = 37;
      internal const int SuppressIfEmpty = 38;
      internal const int IsTopLevel = 39;
      internal const int KeepTogether = 40;
      internal const int ValueKey = 41;
      internal const int PlaceHolder = 42;
      internal const int DataOptions = 43;
      internal const int FillPage = 44;
      internal const int LastIterativeSec = 45;
        internal const int IsLogical = 46;
      internal const int HorizIteration = 47;
      internal const int BrokenAcrossPages = 48;
      internal const int SuppressHeader = 49;
      internal const int SuppressFooter = 50;
      internal const int IsVariation = 51;
        internal const int TableContent = 52;
        internal const int IsEstOnly = 53;
        internal const int IsXVOnly = 54;
        internal const int ContentsEntry = 55;
        internal const int MovedObjects = 56;
      internal const int OriginalHeight = 57;
        internal const int PrintSecHeaderEachIteration = 58;
        internal const int PrintSecHeaderFirstTime = 59;
        internal const int HasATokenPrinted = 60;
        internal const int CustomSection = 61;
        /// <summary>
        /// This is the highest value in use, so the next new property takes 63; reusing any number
        /// from 1 to 62 would make two properties share one identifier.
        /// </summary>
        internal const int MainProgress = 62;
    }
}
