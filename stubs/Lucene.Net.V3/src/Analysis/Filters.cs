// Stand-in for Lucene.Net 3.x analysis tokenizers and filters, for this project (see Compat.cs).
extern alias L48;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LA = L48::Lucene.Net.Analysis;
using LCore = L48::Lucene.Net.Analysis.Core;
using LEn = L48::Lucene.Net.Analysis.En;
using LMisc = L48::Lucene.Net.Analysis.Miscellaneous;
using LAU = L48::Lucene.Net.Analysis.Util;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis
#else
namespace Lucene.Net.Analysis
#endif
{
    using Lucene.Net.Analysis.Standard;

    /// <summary>Splits on whitespace only.</summary>
    public sealed class WhitespaceTokenizer : Tokenizer
    {
        public WhitespaceTokenizer(TextReader input)
            : base(new LCore.WhitespaceTokenizer(Compat.Match, input))
        {
        }
    }

    public sealed class LowerCaseFilter : TokenFilter
    {
        public LowerCaseFilter(TokenStream input)
            : base(new LCore.LowerCaseFilter(Compat.Match, input.Inner), input)
        {
        }
    }

    /// <summary>Porter stemming of each (lower-case) token.</summary>
    public sealed class PorterStemFilter : TokenFilter
    {
        public PorterStemFilter(TokenStream input)
            : base(new LEn.PorterStemFilter(input.Inner), input)
        {
        }
    }

    /// <summary>Folds accented and other non-ASCII letters to their ASCII form.</summary>
    public sealed class ASCIIFoldingFilter : TokenFilter
    {
        public ASCIIFoldingFilter(TokenStream input)
            : base(new LMisc.ASCIIFoldingFilter(input.Inner), input)
        {
        }
    }

    /// <summary>
    /// Drops the tokens in stopWords (case-sensitive). With enablePositionIncrements false a removed
    /// word leaves no gap in the positions.
    /// </summary>
    public sealed class StopFilter : TokenFilter
    {
        private static readonly ConditionalWeakTable<ISet<string>, LAU.CharArraySet> Sets =
            new ConditionalWeakTable<ISet<string>, LAU.CharArraySet>();

        public StopFilter(bool enablePositionIncrements, TokenStream input, ISet<string> stopWords)
            : base(Create(enablePositionIncrements, input.Inner, stopWords), input)
        {
        }

        private static LA.TokenStream Create(bool enablePositionIncrements, LA.TokenStream input, ISet<string> stopWords)
        {
            LAU.CharArraySet set = Sets.GetValue(stopWords, s => StandardAnalyzer.ToCharArraySet(s));
            var filter = new LCore.StopFilter(Compat.Match, input, set);
            filter.SetEnablePositionIncrements(enablePositionIncrements);
            return filter;
        }
    }

    /// <summary>Tokenizer built by a stand-in analyzer.</summary>
    internal sealed class WrappedTokenizer : Tokenizer
    {
        internal WrappedTokenizer(LA.Tokenizer tokenizer)
            : base(tokenizer)
        {
        }
    }
}
