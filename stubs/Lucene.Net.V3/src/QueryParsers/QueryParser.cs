// Stand-in for Lucene.Net 3.x QueryParsers (QueryParser, MultiFieldQueryParser, ParseException), for this project (see Compat.cs).
extern alias L48;
using System;
using System.Collections.Generic;
using LQ = L48::Lucene.Net.QueryParsers.Classic;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.QueryParsers
#else
namespace Lucene.Net.QueryParsers
#endif
{
    using Lucene.Net.Analysis;
    using Lucene.Net.Search;
    using Lucene.Net.Util;

    /// <summary>
    /// Parses the classic query syntax (field:term, "phrases", +must -not, AND/OR/NOT, wildcards*, ranges)
    /// against a default field, analyzing terms with the given analyzer. As in 3.0, a term the analyzer
    /// splits into several tokens becomes a phrase query.
    /// </summary>
    public class QueryParser
    {
        public enum Operator
        {
            OR,
            AND,
        }

        private readonly LQ.QueryParser _inner;

        public QueryParser(Version matchVersion, string f, Analyzer a)
            : this(new LQ.QueryParser(Compat.Map(matchVersion), f, a.ToL48()))
        {
        }

        internal QueryParser(LQ.QueryParser inner)
        {
            _inner = inner;
        }

        /// <summary>Whether * or ? may start a term (off by default).</summary>
        public bool AllowLeadingWildcard
        {
            get { return _inner.AllowLeadingWildcard; }
            set { _inner.AllowLeadingWildcard = value; }
        }

        /// <summary>How terms without an operator combine (OR by default).</summary>
        public Operator DefaultOperator
        {
            get { return _inner.DefaultOperator == LQ.Operator.AND ? Operator.AND : Operator.OR; }
            set { _inner.DefaultOperator = value == Operator.AND ? LQ.Operator.AND : LQ.Operator.OR; }
        }

        /// <summary>Bad syntax: ParseException.</summary>
        public Query Parse(string query)
        {
            try
            {
                return new ParsedQuery(_inner.Parse(query));
            }
            catch (LQ.ParseException e)
            {
                throw new ParseException(e.Message, e);
            }
        }
    }

    /// <summary>Searches each term in all the fields, each field's part weighted by its boost (none given: 1).</summary>
    public class MultiFieldQueryParser : QueryParser
    {
        public MultiFieldQueryParser(Version matchVersion, string[] fields, Analyzer analyzer, IDictionary<string, float> boosts)
            : base(new LQ.MultiFieldQueryParser(Compat.Map(matchVersion), fields, analyzer.ToL48(), AllBoosts(fields, boosts)))
        {
        }

        /// <summary>4.8 looks up every field in the boosts and throws for a missing one; 3.x left it unboosted.</summary>
        private static IDictionary<string, float> AllBoosts(string[] fields, IDictionary<string, float> boosts)
        {
            var all = new Dictionary<string, float>(boosts);
            foreach (string field in fields)
            {
                if (!all.ContainsKey(field))
                    all[field] = 1.0f;
            }
            return all;
        }
    }

    public class ParseException : Exception
    {
        internal ParseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
