/*
 * Computes a greatest common divisor by Euclid's algorithm, recursing until the second argument is
 * zero.
 */
namespace Shared {
            public class SketchFractionOperations {

                        /// <summary>
                        /// Greatest common divisor of two int parameters
                        /// </summary>
                        public static int GCD(int numerator, int denominator) {
                                    if (denominator != 0) {
                                                // Example: (12, 18) becomes (18, 12), then (12, 6),
                                                // then (6, 0), giving 6.
                                                return GCD(denominator, numerator % denominator);
                                    }
                                    else {
                                                // GCD(0, 0) returns 0.
                                                return numerator;
                                    }
                        }
            }
}
