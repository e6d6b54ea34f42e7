/*
 * String extensions that change the case of the first character or insert spaces before capital
 * letters.
 */
using System;
using System.Linq;

namespace TelnoVex.R1Engine.Common.Utils
{
    public static class StringExtension
    {
        public static string ToCamelCase(this string str)
        {
            // Strings of length one, such as "A", come back unchanged, as do null and empty ones.
            if (!string.IsNullOrEmpty(str) && str.Length > 1)
            {
                return Char.ToLowerInvariant(str[0]) + str.Substring(1);
            }
            return str;
        }

        public static string ToPascalCase(this string str)
        {
            if (!string.IsNullOrEmpty(str) && str.Length > 1)
            {
                return Char.ToUpperInvariant(str[0]) + str.Substring(1);
            }
            return str;
        }

        public static string SplitOnCapitalLetters(this string inputString)
        {
            // A space goes before each uppercase letter except the first character, so "HTTPCode"
            // becomes "H T T P Code"; null input throws.
            return inputString.Aggregate(string.Empty,
             (result, next) => result + (char.IsUpper(next) && result.Length > 0 ? " " : "") + next);
        }
    }
}
