// Stand-in for Lucene.Net 3.x Analysis.Standard (StandardTokenizer, StandardFilter, StandardAnalyzer), for this project (see Compat.cs).
extern alias L48;
using System.Collections.Generic;
using System.IO;
using LAU = L48::Lucene.Net.Analysis.Util;
using LCore = L48::Lucene.Net.Analysis.Core;
using LStd = L48::Lucene.Net.Analysis.Standard;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis.Standard
#else
namespace Lucene.Net.Analysis.Standard
#endif
{
    using Lucene.Net.Util;

    /// <summary>Grammar-based tokenizer; 2.9/3.0 use the classic grammar (acronyms, apostrophes, e-mail, hosts).</summary>
    public sealed class StandardTokenizer : Tokenizer
    {
        public StandardTokenizer(Version matchVersion, TextReader input)
            : base(new LStd.StandardTokenizer(Compat.Map(matchVersion), input))
        {
        }
    }

    /// <summary>Classic normalisation: drops a trailing 's and the dots of acronyms.</summary>
    public sealed class StandardFilter : TokenFilter
    {
        public StandardFilter(TokenStream input)
            : base(new LStd.StandardFilter(Compat.Match, input.Inner), input)
        {
        }
    }

    public sealed class StandardAnalyzer
    {
        /// <summary>The English stop words (a, an, and, are, as, at, be, but, by, for ...).</summary>
        public static readonly ISet<string> STOP_WORDS_SET = new HashSet<string>(LCore.StopAnalyzer.ENGLISH_STOP_WORDS_SET);

        private StandardAnalyzer()
        {
        }

        internal static LAU.CharArraySet ToCharArraySet(ISet<string> stopWords)
        {
            if (ReferenceEquals(stopWords, STOP_WORDS_SET))
                return LCore.StopAnalyzer.ENGLISH_STOP_WORDS_SET;
            return new LAU.CharArraySet(Compat.Match, stopWords, false);
        }
    }
}
