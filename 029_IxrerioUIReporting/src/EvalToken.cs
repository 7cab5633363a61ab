#region Includes

using Core.Rpt.Data;

#endregion
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Token class used with the token handler for the evaluator
    /// </summary>
    public class EvalToken
    {
        #region Member Variables

        /// <summary>
        /// Member - name of this org
        /// </summary>
        private string _name;

        /// <summary>
        /// Member - type of this org
        /// </summary>
        private TokenType _type;

        /// <summary>
        /// Member - data path of this org
        /// </summary>
        private string _dataPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Overloaded constructor 
        /// <remarks>Call this when a name a data path are put into this
        /// class</remarks>
        /// </summary>
        /// <param name="name">Name of this org</param>
        /// <param name="type">Type of this org</param>
        /// <param name="dataPath">Data path of this org</param>
        public EvalToken(string name, TokenType type, string dataPath)
        {
            // Fields are set only here and have no setters, so a token cannot change while it sits
            // in a handler's list. Null arguments are stored as given.
            _name = name;
            _type = type;
            _dataPath = dataPath;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of this org
        /// </summary>
        public string Name
        {
            // TokenHandler.EvalVar compares this with ==, an exact, case-sensitive string match.
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gets the type of this org
        /// </summary>
        public TokenType Type
        {
            // Decides the placeholder GetSyntaxResult hands back: 0.0, false or an empty string.
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Gets the data path of this org
        /// </summary>
        public string DataPath
        {
            get
            {
                return _dataPath;
            }
        }

        #endregion
    }
}
