// Stand-in for Lucene.Net 3.x Analysis.TokenStream/Tokenizer/TokenFilter/Token, for this project (see Compat.cs).
extern alias L48;
using System;
using LA = L48::Lucene.Net.Analysis;
using LTA = L48::Lucene.Net.Analysis.TokenAttributes;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis
#else
namespace Lucene.Net.Analysis
#endif
{
    using Lucene.Net.Analysis.Tokenattributes;
    using Lucene.Net.Util;

    /// <summary>
    /// A 3.x token stream: a handle on the 4.8 chain that does the work. As in 3.x, a consumer may read
    /// tokens without calling Reset first; the 4.8 chain is reset once, on the first Reset or read.
    /// </summary>
    public abstract class TokenStream
    {
        internal readonly LA.TokenStream Inner;
        /// <summary>The 4.8 tokenizer at the start of the chain (null when a stock 4.8 analyzer built it).</summary>
        internal readonly LA.Tokenizer Source;
        private bool _reset;
        private LTA.ICharTermAttribute _term;

        internal TokenStream(LA.TokenStream inner, LA.Tokenizer source)
        {
            Inner = inner;
            Source = source;
        }

        public T AddAttribute<T>() where T : IAttribute
        {
            if (typeof(T) == typeof(ITermAttribute))
                return (T)(object)new TermAttribute(Inner.AddAttribute<LTA.ICharTermAttribute>());
            throw new NotSupportedException("Attribute " + typeof(T).Name + " is not available in this stand-in.");
        }

        public void Reset()
        {
            if (_reset)
                return;
            Inner.Reset();
            _reset = true;
        }

        public bool IncrementToken()
        {
            Reset();
            return Inner.IncrementToken();
        }

        public void End()
        {
            Inner.End();
        }

        /// <summary>2.9 form: the next token, or null at the end of the stream.</summary>
        public Token Next()
        {
            if (_term == null)
                _term = Inner.AddAttribute<LTA.ICharTermAttribute>();
            if (!IncrementToken())
                return null;
            return new Token(_term.ToString());
        }
    }

    public abstract class Tokenizer : TokenStream
    {
        internal Tokenizer(LA.Tokenizer tokenizer)
            : base(tokenizer, tokenizer)
        {
        }
    }

    public abstract class TokenFilter : TokenStream
    {
        internal TokenFilter(LA.TokenStream filter, TokenStream input)
            : base(filter, input.Source)
        {
        }
    }

    /// <summary>Stream handed out by a stock 4.8 analyzer.</summary>
    internal sealed class AnalyzerTokenStream : TokenStream
    {
        internal AnalyzerTokenStream(LA.TokenStream inner)
            : base(inner, null)
        {
        }
    }

    /// <summary>2.9 token as returned by TokenStream.Next().</summary>
    public class Token
    {
        private readonly string _termText;

        internal Token(string termText)
        {
            _termText = termText;
        }

        public string TermText()
        {
            return _termText;
        }
    }

    internal sealed class TermAttribute : ITermAttribute
    {
        private readonly LTA.ICharTermAttribute _inner;

        internal TermAttribute(LTA.ICharTermAttribute inner)
        {
            _inner = inner;
        }

        public string Term
        {
            get { return _inner.ToString(); }
        }
    }
}
