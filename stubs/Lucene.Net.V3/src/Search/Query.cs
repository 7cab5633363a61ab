// Stand-in for Lucene.Net 3.x Search queries (Query, BooleanQuery, BooleanClause, Occur, TermQuery, MatchAllDocsQuery, TermRangeQuery), for this project (see Compat.cs).
extern alias L48;
using System;
using System.Collections.Generic;
using LSe = L48::Lucene.Net.Search;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Search
#else
namespace Lucene.Net.Search
#endif
{
    using Lucene.Net.Index;

    /// <summary>How a clause counts in a BooleanQuery (3.0 form).</summary>
    public enum Occur
    {
        MUST,
        SHOULD,
        MUST_NOT,
    }

    /// <summary>A query; Boost weights its score inside an enclosing query.</summary>
    public abstract class Query
    {
        internal readonly LSe.Query Inner;

        internal Query(LSe.Query inner)
        {
            Inner = inner;
        }

        public float Boost
        {
            get { return Inner.Boost; }
            set { Inner.Boost = value; }
        }

        public void SetBoost(float b)
        {
            Inner.Boost = b;
        }

        public override string ToString()
        {
            return Inner.ToString();
        }
    }

    /// <summary>A query made by the parser.</summary>
    internal sealed class ParsedQuery : Query
    {
        internal ParsedQuery(LSe.Query inner)
            : base(inner)
        {
        }
    }

    /// <summary>2.9 form of a BooleanQuery clause.</summary>
    public class BooleanClause
    {
        public enum Occur
        {
            MUST,
            SHOULD,
            MUST_NOT,
        }

        internal BooleanClause()
        {
        }
    }

    /// <summary>
    /// Clauses that must, should or must not match. A document must match every MUST clause, no
    /// MUST_NOT clause, and (when there is no MUST clause) at least one SHOULD clause.
    /// </summary>
    public class BooleanQuery : Query
    {
        private readonly List<BooleanClause> _clauses = new List<BooleanClause>();

        public BooleanQuery()
            : base(new LSe.BooleanQuery())
        {
        }

        private LSe.BooleanQuery Bool
        {
            get { return (LSe.BooleanQuery)Inner; }
        }

        public void Add(Query query, Occur occur)
        {
            Bool.Add(query.Inner, Map(occur));
            _clauses.Add(new BooleanClause());
        }

        public void Add(Query query, BooleanClause.Occur occur)
        {
            Add(query, (Occur)Enum.Parse(typeof(Occur), occur.ToString()));
        }

        /// <summary>The clauses added so far.</summary>
        public List<BooleanClause> Clauses()
        {
            return _clauses;
        }

        /// <summary>At least min SHOULD clauses must match.</summary>
        public void SetMinimumNumberShouldMatch(int min)
        {
            Bool.MinimumNumberShouldMatch = min;
        }

        private static LSe.Occur Map(Occur occur)
        {
            switch (occur)
            {
                case Occur.MUST:
                    return LSe.Occur.MUST;
                case Occur.MUST_NOT:
                    return LSe.Occur.MUST_NOT;
                default:
                    return LSe.Occur.SHOULD;
            }
        }
    }

    /// <summary>Documents holding the exact term.</summary>
    public class TermQuery : Query
    {
        public TermQuery(Term t)
            : base(new LSe.TermQuery(t.Inner))
        {
        }
    }

    public class MatchAllDocsQuery : Query
    {
        public MatchAllDocsQuery()
            : base(new LSe.MatchAllDocsQuery())
        {
        }
    }

    /// <summary>Terms between lowerTerm and upperTerm in string order; a null bound is open.</summary>
    public class TermRangeQuery : Query
    {
        public TermRangeQuery(string field, string lowerTerm, string upperTerm, bool includeLower, bool includeUpper)
            : base(LSe.TermRangeQuery.NewStringRange(field, lowerTerm, upperTerm, includeLower, includeUpper))
        {
        }
    }
}
