#region Includes

using System.Collections.Generic;
using Core.Rpt.Data;
using Core.Sys;

#endregion
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Handler class - the evaluator class can use this handler to determine if
    /// a given variable is a equation org token or not
    /// </summary>
    public class TokenHandler : EvalHandler
    {
        #region Member Variables

        /// <summary>
        /// Org token list
        /// </summary>
        private List<EvalToken> _tokList;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenHandler"/> class.
        /// </summary>
        /// <param name="tokList">The token list that the handler uses to check varaible against</param>
        /// <param name="flags">Evaluation flags</param>
        public TokenHandler(ref List<EvalToken> tokList, EvaluatorFlags flags) : base(flags)
        {
            // Keeps the caller's list instance, not a copy, so later changes to that list show up
            // in later lookups.
            _tokList = tokList;
        }

        #endregion

        #region Methods - Overridden

        /// <summary>
        /// Evaluate a variable
        /// </summary>
        /// <param name="var">Var to evaluate</param>
        /// <param name="retValue">Return value</param>
        /// <returns>True - var was found, false var was not found</returns>
        public override bool EvalVar(string var, out object retValue)
        {
            //Make sure org list exists
            if (_tokList == null)
            {
                // With no list, every variable is unknown and retValue is null. When a list
                // exists, a miss leaves retValue as an empty string.
                retValue = null;
                return false;
            }

            //Assume no value
            retValue = "";

            //Go through all vars
            for (int i = 0; i < _tokList.Count; i++)
            {
                //Match 
                if (var == _tokList[i].Name)
                {
                    //Walk tree flag is on return result calcualtion
                    if ((Flags & EvaluatorFlags.TestSyntaxOnly) > 0)
                    {
                        //Walk tree
                        GetSyntaxResult(_tokList[i].Type, out retValue);

                        //Found the token
                        return true;
                    }
                    else
                    {
                        //Token found return true
                        return true;
                    }
                }
            }

            // No token matched. The scan stops at the first name that equals var, so a later
            // duplicate name is never reached. Without WalkEvalTree a match also returns true,
            // with retValue left as an empty string.
            return false;
        }

        #endregion

        #region Methods - Syntax

        /// <summary>
        /// Return a syntax result based on the token type
        /// </summary>
        /// <param name="type">Token type to get syntax result for</param>
        /// <param name="retValue">Return value (out)</param>
        private static void GetSyntaxResult(TokenType type, out object retValue)
        {
            //Numeric type return 0.0
            if (type == TokenType.Numeric)
            {
                // This is a typed placeholder, not real data. Only the kind of value matters for
                // the syntax result.
                retValue = (object)0.0;
            }
            //Boolean type return false
            else if (type == TokenType.Check)
            {
                retValue = (object)false;
            }
            //Everything else return ""
            else
            {
                // Every other TokenType, including any added later, gets an empty string.
                retValue = "";
            }
        }

        #endregion
    }
}
