/*
 * Maps the three script types to their Valbenix item algorithm types, and tests whether an
 * algorithm type is one of those three.
 */
using System;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public static class AlgorithmTypeExtensions
    {
        public static bool IsValbenixItemAlgorithm(this AlgorithmType algoType)
        {
            return (algoType == AlgorithmType.ValbenixItemInterior
                || algoType == AlgorithmType.ValbenixItemRoof
                || algoType == AlgorithmType.ValbenixItemMitigation);
        }

        public static AlgorithmType GetAlgorithmType(this Sketch.CoreEnumerations.ScriptType scriptType)
        {
            switch (scriptType)
            {
                case (Sketch.CoreEnumerations.ScriptType.Roof):
                    return AlgorithmType.ValbenixItemRoof;
                case (Sketch.CoreEnumerations.ScriptType.Mitigation):
                    return AlgorithmType.ValbenixItemMitigation;
                case (Sketch.CoreEnumerations.ScriptType.Interior):
                    return AlgorithmType.ValbenixItemInterior;
                default:
                    // Any other ScriptType value, including an undefined cast, lands here and
                    // throws a plain Exception, so every value this method returns passes
                    // IsValbenixItemAlgorithm.
                    throw new Exception("Missing script type!");
            }
        }
    }
}
