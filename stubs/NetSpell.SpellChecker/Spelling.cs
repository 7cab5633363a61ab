// A stand-in for NetSpell's spell checker (NetSpell.SpellChecker.Spelling), written for Core.UI.Extended's (028)
// RtfEditorCtrl: only the members its spell check uses. A check needs the dictionary file (en-US.dic and
// the like), which is not here: SetDictionary looks for it beside the program and throws the
// FileNotFoundException that the editor answers with its "missing dictionary" message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace NetSpell.SpellChecker
{
    public class SpellingEventArgs : EventArgs
    {
        public SpellingEventArgs(string word, int wordIndex, int textIndex)
        {
            Word = word;
            WordIndex = wordIndex;
            TextIndex = textIndex;
        }

        public string Word { get; private set; }
        public int WordIndex { get; private set; }
        /// <summary>Where the word starts in Text.</summary>
        public int TextIndex { get; private set; }
    }

    public class ReplaceWordEventArgs : SpellingEventArgs
    {
        public ReplaceWordEventArgs(string replacementWord, SpellingEventArgs e) : base(e.Word, e.WordIndex, e.TextIndex)
        {
            ReplacementWord = replacementWord;
        }

        public string ReplacementWord { get; private set; }
    }

    public delegate void ReplacedWordEventHandler(object sender, ReplaceWordEventArgs e);

    public delegate void DeletedWordEventHandler(object sender, SpellingEventArgs e);

    public class Spelling : Component
    {
        public Spelling()
        {
        }

        public Spelling(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event ReplacedWordEventHandler ReplacedWord;
        public event DeletedWordEventHandler DeletedWord;

        // For Ixrerio.UI.PLControls' (195) spell check of a price-list field. No check starts here (SetDictionary
        // throws), so they are never raised.
        public delegate void MisspelledWordEventHandler(object sender, SpellingEventArgs e);
        public delegate void EndOfTextEventHandler(object sender, EventArgs e);
        public delegate void DoubledWordEventHandler(object sender, SpellingEventArgs e);
        public event MisspelledWordEventHandler MisspelledWord;
        public event EndOfTextEventHandler EndOfText;
        public event DoubledWordEventHandler DoubledWord;

        /// <summary>The text to check.</summary>
        public string Text { get; set; }

        /// <summary>Words replaced for the rest of the check, by word.</summary>
        public Hashtable ReplaceList { get; } = new Hashtable();

        /// <summary>Words ignored for the rest of the check.</summary>
        public List<string> IgnoreList { get; } = new List<string>();

        /// <summary>The dictionary file's folder (the program's folder when not set) and name.</summary>
        public string DictionaryFolder { get; set; }
        public string DictionaryFile { get; set; } = "en-US.dic";

        /// <summary>The suggestion dialog; never shown here, as no dictionary can be loaded.</summary>
        public Form SuggestionForm { get; } = new Form();

        /// <summary>Loads the dictionary; throws FileNotFoundException when its file is missing.</summary>
        public void SetDictionary()
        {
            string folder = DictionaryFolder ?? AppDomain.CurrentDomain.BaseDirectory;
            string path = Path.Combine(folder, DictionaryFile);
            if (!File.Exists(path))
                throw new FileNotFoundException("The spelling dictionary was not found.", path);
            throw new NotSupportedException("Spelling dictionaries cannot be read here.");
        }
    }
}
