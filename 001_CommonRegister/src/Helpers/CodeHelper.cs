/*
 * Three independent format checks on dash-separated codes that share no state. Two test only the
 * group count and group lengths, and QuickCheckSN verifies a trailing check letter computed from
 * the preceding characters.
 */
using CommonRegister.HelpersInternal;
using System;
using System.Linq;

namespace CommonRegister.Helpers
{
    internal class CodeHelper
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsOldVertifyCode(string code)
        {
            // Only lengths are tested, not which characters appear, so
            // AAAAAA-BBBBBB-CCCCCC-DDDDDD-EEEEEEEE passes with its 36 characters.
            string[] items = code.Split('-');
            if (items.Count() != 5)
            {
                return false;
            }
            if (items[0].Length != 6)
            {
                return false;
            }
            if (items[1].Length != 6)
            {
                return false;
            }
            if (items[2].Length != 6)
            {
                return false;
            }
            if (items[3].Length != 6)
            {
                return false;
            }
            return items[4].Length == 8;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNewVertifyCode(string code)
        {
            // Five groups of five plus four dashes make 29 characters, the same total length
            // QuickCheckSN requires.
            string[] cItems = code.Split('-');
            if (cItems.Count() != 5)
            {
                return false;
            }
            string[] items = cItems;
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Length != 5)
                {
                    return false;
                }
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool QuickCheckSN(string code)
        {
            byte SUM = 0;
            char VC = '0';
            if (string.IsNullOrWhiteSpace(code))
            {
                return false;
            }
            if (code.Length != 29)
            {
                return false;
            }
            try
            {
                // Upper-casing before summing lets lowercase input give the same sum and still
                // match the uppercase check letter.
                code = code.ToUpper();
                SUM = 0;
                // Only the first 28 characters are summed, with dashes skipped. The byte wraps
                // modulo 256, so a running total of 300 is held as 44.
                for (int i = 0; i < 28; i++)
                {
                    if (code[i] == '-')
                    {
                        continue;
                    }
                    SUM += (byte)code[i];
                }
                // The check letter is 'A' plus the sum modulo 26: SUM 200 gives 200 % 26 = 18, so
                // 'S'.
                VC = (char)('A' + SUM % 26);
                return code[28] == VC;
            }
            catch
            {
                return false;
            }
        }
    }
}
