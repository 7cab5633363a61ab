/*
 * Converts between non-negative integers and letter strings in which the last letter counts from A
 * as zero and every earlier letter counts from A as one: 0 is A, 25 is Z, 26 is AA, 676 is ZA and
 * 702 is AAA. ConvertTo reverses ConvertFrom and ignores letter case.
 */
using System;
using System.Linq;
using System.Text;
using Sketch.Utils;

namespace Sketch.Sys;

public static class Base26
{
    private static readonly string _baseString = new string('A', 38);

    [SktMethodCertified]
    public static string ConvertFrom(int value)
    {
        var pos = 37;
        var result = new StringBuilder(_baseString);
        int num = value;
        int digit;

        digit = num % 26;
        num /= 26;
        result[pos] = (char)('A' + digit);
        pos--;

        while (num > 0)
        {
            digit = num % 26;
            num /= 26;
            if (digit != 0)
            {
                result[pos] = (char)('A' + digit - 1);
            }
            else
            {
                // Upper places have no zero letter, so a zero remainder is written as Z and one is
                // borrowed from the next place.
                result[pos] = 'Z';
                num--;
            }
            pos--;
        }
        return result.ToString().Substring(pos + 1);
    }

    public static int ConvertTo(string input)
    {
        var chars = input.ToUpper().Reverse().ToArray();
        var result = 0;
        var mult = 1;
        for (var i = 0; i < chars.Length; i++)
        {
            var c = chars[i];
            if (i == 0)
                result += "ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(c);
            else
            {
                mult *= 26;
                result += ("ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(c) + 1) * mult;
            }
        }
        return result;
    }
}
