/*
 * Immutable record of one evaluated token: its name, token type and result text, all set once by
 * the constructor and exposed only through read-only properties.
 */
using System;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class EvalToken
    {
        private readonly string _name;
        private readonly TokenType _type;
        private readonly string _tokResult;

        public EvalToken(string name, TokenType type, string tokResult)
        {
            _name = name;
            _type = type;
            _tokResult = tokResult;
        }

        public string Name
        {
            get { return _name; }
        }

        public TokenType Type
        {
            get { return _type; }
        }

        public string TokResult
        {
            get { return _tokResult; }
        }
    }
}
