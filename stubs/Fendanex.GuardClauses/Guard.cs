// Stand-in for Fendanex.GuardClauses (a guard-clause library no registry serves), for this project:
// Guard.Against.X(value, name) throws when the argument is X.
using System;

namespace Fendanex.GuardClauses
{
    public class Guard
    {
        private Guard()
        {
        }

        public static Guard Against { get; } = new Guard();

        /// <summary>
        /// Throws ArgumentNullException when input is null.
        /// </summary>
        public void Null<T>(T input, string parameterName)
        {
            if (input == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException when input is null, ArgumentException when it is empty.
        /// </summary>
        public void NullOrEmpty(string input, string parameterName)
        {
            Null(input, parameterName);
            if (input == string.Empty)
            {
                throw new ArgumentException("Required input " + parameterName + " was empty.", parameterName);
            }
        }
    }
}
