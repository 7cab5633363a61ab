/*
 * Records one named difference between an expected and an actual value, with its relative
 * difference in percent, or a plain message when built from a description only.
 */
using System;

namespace Sketch.Sys
{
    public class ErrorEntry
    {
        private readonly string _description;
        private readonly double _baseValue;
        private readonly double _otherValue;
        private readonly double _percentage;
        private readonly bool _haspercent;

        public ErrorEntry(string description, double baseVal, double otherVal)
        {
            _description = description;
            _baseValue = baseVal;
            _otherValue = otherVal;
            // Measured against the expected value: base 10 and other 12.5 give 25; a zero base
            // divides by zero and gives infinity or NaN rather than an exception.
            _percentage = Math.Abs(_baseValue - _otherValue) / _baseValue * 100;
            _haspercent = true;
        }

        public ErrorEntry(string description)
        {
            // ErrorRanking returns 0 for these, since _percentage keeps its default.
            _description = description;
            _haspercent = false;
        }

        public string Print()
        {
            return _haspercent ? $"{_description} Expected {_baseValue.ToString("f4")}, got {_otherValue.ToString("f4")}. Percentage Off: {_percentage.ToString("f1")}" : $"{_description}";
        }

        public double ErrorRanking()
        {
            return _percentage;
        }
    }
}
