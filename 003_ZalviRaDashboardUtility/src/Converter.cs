using System;
using System.Text.RegularExpressions;

namespace ZalviRa.Dashboard.Utility
{
    public static class Converter
    {
        public static class Strings
        {
            /// <summary>
            /// Keeps letters, digits, spaces, '_', '-' and '.', so the result is safe in a file
            /// name and a tag.
            /// </summary>
            public static string Clean(string value)
            {
                return value == null ? null : Regex.Replace(value, @"[^\w\-. ]", "");
            }
        }

        public static class Height
        {
            /// <summary>
            /// Converts a height between units; with round, to two decimals.
            /// </summary>
            public static double Convert(int value, Constant.Units from, Constant.Units to, bool round)
            {
                double result = value * InchesPer(from) / InchesPer(to);
                return round ? Math.Round(result, 2) : result;
            }

            /// <summary>
            /// Rounds to the nearest whole number; no value gives 0.
            /// </summary>
            public static int ConvertDoubleToInt(double? value)
            {
                return value.HasValue ? (int)Math.Round(value.Value, MidpointRounding.AwayFromZero) : 0;
            }

            private static double InchesPer(Constant.Units units)
            {
                switch (units)
                {
                    case Constant.Units.Feet:
                        return 12;
                    case Constant.Units.Meter:
                        return 1 / 0.0254;
                    case Constant.Units.Cm:
                        return 1 / 2.54;
                    default:
                        return 1;
                }
            }
        }
    }
}
