/*
 * Provides debug-only assertions that are compiled out of builds lacking the DEBUG or UNIT_TESTS
 * symbols. Two static switches steer each call: NoDebugOnlyErrors silences every assert, and
 * LogConsole turns a failure into a console line. Otherwise a failed assert throws only when
 * SktTestState reports a unit test and the caller allows it.
 */
using System;
using System.Diagnostics;

namespace Sketch.Utils
{
    public class XDebug
    {
        #region declarations

        public static bool LogConsole = false;

        #endregion declarations


        #region properties

        /// <summary>
        /// Turns off asserts for debug builds when true!
        /// </summary>
        public static bool NoDebugOnlyErrors
        {
            get;
            set;
        }

        #endregion

        #region methods

        /// <summary>
        /// Because of these attributes, the compiler drops each call and its argument evaluation
        /// unless DEBUG or UNIT_TESTS is defined where it is called.
        /// </summary>
        [Conditional("DEBUG")]
        [Conditional("UNIT_TESTS")]
        public static void Assert( bool condition, string message, bool throwUnitTestError )
        {
            if (NoDebugOnlyErrors) return;

            // Console logging ends the call, so when LogConsole is set a failure never reaches the
            // unit-test throw.
            if (!condition && LogConsole)
            {
                System.Console.WriteLine( string.Format("XDebug.Assert! {0}", message) );
                return;
            }
            
            if (SktTestState.IsUnitTest && !condition && throwUnitTestError)
            {
                throw new Exception("XDebug.Assert was triggered during unit test with message:\n" + message + "\nPlease fix the unit test so it does not trigger the assert, or call the assert with throwUnitTestError=false");
            }
        }

        [Conditional("DEBUG")]
        [Conditional("UNIT_TESTS")]
        public static void Assert( bool condition, bool throwUnitTestError )
        {
            if (NoDebugOnlyErrors) return;

            if (!condition && LogConsole)
            {
                System.Console.WriteLine( "XDebug.Assert!" );
                return;
            }

            if (SktTestState.IsUnitTest && !condition && throwUnitTestError)
            {
                throw new Exception("XDebug.Assert was triggered during unit test!  Please fix the unit test so it does not trigger the assert, or call the assert with throwUnitTestError=false");
            }
        }
        #endregion
    }
}
