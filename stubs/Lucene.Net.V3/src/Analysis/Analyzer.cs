// Stand-in for Lucene.Net 3.x Analysis.Analyzer and the stock analyzers the callers use, for this project (see Compat.cs).
extern alias L48;
using System;
using System.Collections.Generic;
using System.IO;
using LA = L48::Lucene.Net.Analysis;
using LCore = L48::Lucene.Net.Analysis.Core;
using LMisc = L48::Lucene.Net.Analysis.Miscellaneous;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis
#else
namespace Lucene.Net.Analysis
#endif
{
    /// <summary>
    /// A 3.x analyzer builds a fresh token stream for each field value. IndexWriter and QueryParser get
    /// it as a 4.8 analyzer (ToL48): a subclass's own TokenStream chain is handed on as is, a stock
    /// analyzer hands on the 4.8 analyzer behind it.
    /// </summary>
    public abstract class Analyzer : IDisposable
    {
        private LA.Analyzer _l48;

        public abstract TokenStream TokenStream(string fieldName, TextReader reader);

        internal LA.Analyzer ToL48()
        {
            return _l48 ?? (_l48 = CreateL48());
        }

        internal virtual LA.Analyzer CreateL48()
        {
            return new Adapter(this);
        }

        /// <summary>A cached 4.8 analyzer is rebuilt on next use (after a change of settings).</summary>
        internal void Invalidate()
        {
            _l48 = null;
        }

        public virtual void Dispose()
        {
            LA.Analyzer l48 = _l48;
            _l48 = null;
            if (l48 != null)
                l48.Dispose();
        }

        /// <summary>4.8 analyzer over a 3.x analyzer's own chain; each use builds the chain anew.</summary>
        private sealed class Adapter : LA.Analyzer
        {
            private readonly Analyzer _analyzer;

            internal Adapter(Analyzer analyzer)
                : base(NoReuseStrategy.Instance)
            {
                _analyzer = analyzer;
            }

            protected override LA.TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
            {
                TokenStream stream = _analyzer.TokenStream(fieldName, reader);
                return new LA.TokenStreamComponents(stream.Source, stream.Inner);
            }
        }

        private sealed class NoReuseStrategy : LA.ReuseStrategy
        {
            internal static readonly NoReuseStrategy Instance = new NoReuseStrategy();

            public override LA.TokenStreamComponents GetReusableComponents(LA.Analyzer analyzer, string fieldName)
            {
                return null;
            }

            public override void SetReusableComponents(LA.Analyzer analyzer, string fieldName, LA.TokenStreamComponents components)
            {
            }
        }
    }

    /// <summary>The whole value is one token, unchanged.</summary>
    public sealed class KeywordAnalyzer : Analyzer
    {
        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            return new WrappedTokenizer(new LCore.KeywordTokenizer(reader));
        }

        internal override LA.Analyzer CreateL48()
        {
            return new LCore.KeywordAnalyzer();
        }
    }

    /// <summary>Splits at non-letters and lower-cases, so digits are dropped.</summary>
    public sealed class SimpleAnalyzer : Analyzer
    {
        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            return new WrappedTokenizer(new LCore.LowerCaseTokenizer(Compat.Match, reader));
        }

        internal override LA.Analyzer CreateL48()
        {
            return new LCore.SimpleAnalyzer(Compat.Match);
        }
    }

    /// <summary>Uses the analyzer added for a field name, else the default one.</summary>
    public class PerFieldAnalyzerWrapper : Analyzer
    {
        private readonly Analyzer _defaultAnalyzer;
        private readonly Dictionary<string, Analyzer> _analyzers = new Dictionary<string, Analyzer>();

        public PerFieldAnalyzerWrapper(Analyzer defaultAnalyzer)
        {
            _defaultAnalyzer = defaultAnalyzer;
        }

        public void AddAnalyzer(string fieldName, Analyzer analyzer)
        {
            _analyzers[fieldName] = analyzer;
            Invalidate();
        }

        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            Analyzer analyzer;
            if (!_analyzers.TryGetValue(fieldName, out analyzer))
                analyzer = _defaultAnalyzer;
            return analyzer.TokenStream(fieldName, reader);
        }

        internal override LA.Analyzer CreateL48()
        {
            var perField = new Dictionary<string, LA.Analyzer>();
            foreach (KeyValuePair<string, Analyzer> pair in _analyzers)
                perField[pair.Key] = pair.Value.ToL48();
            return new LMisc.PerFieldAnalyzerWrapper(_defaultAnalyzer.ToL48(), perField);
        }
    }
}
