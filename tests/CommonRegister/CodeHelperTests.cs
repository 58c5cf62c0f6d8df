/*
 * Feeds malformed licence codes to the three CodeHelper checks and expects each check to refuse
 * every one of them.
 */
using CommonRegister.Helpers;
using Xunit;

namespace Tests.CommonRegister
{
    /// <summary>
    /// The licence code checks refuse what is malformed. No code here passes them.
    /// </summary>
    public class CodeHelperTests
    {
        /// <summary>
        /// Each row breaks exactly one rule: it has only four groups, or its first group has five
        /// characters, or its fourth or last group has seven.
        /// </summary>
        [Theory]
        [InlineData("ABCDEF-ABCDEF-ABCDEF-ABCDEF")]
        [InlineData("ABCDE-ABCDEF-ABCDEF-ABCDEF-ABCDEFGH")]
        [InlineData("ABCDEF-ABCDEF-ABCDEF-ABCDEFG-ABCDEFGH")]
        [InlineData("ABCDEF-ABCDEF-ABCDEF-ABCDEF-ABCDEFG")]
        public void OldCodeNeedsFourGroupsOfSixAndOneOfEight(string code)
        {
            Assert.False(CodeHelper.IsOldVertifyCode(code));
        }

        /// <summary>
        /// The first row has only four groups, and the second has a third group of four characters.
        /// </summary>
        [Theory]
        [InlineData("ABCDE-ABCDE-ABCDE-ABCDE")]
        [InlineData("ABCDE-ABCDE-ABCD-ABCDE-ABCDE")]
        public void NewCodeNeedsFiveGroupsOfFive(string code)
        {
            Assert.False(CodeHelper.IsNewVertifyCode(code));
        }

        /// <summary>
        /// The rows are null, a 28-character code whose last group is one character short of 29,
        /// and a code whose last character is the digit 0.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("ABCDE-ABCDE-ABCDE-ABCDE-ABCD")]
        [InlineData("ABCDE-ABCDE-ABCDE-ABCDE-ABCD0")]
        public void QuickCheckRefusesBlankWrongLengthAndACheckCharacterOutsideAToZ(string code)
        {
            Assert.False(CodeHelper.QuickCheckSN(code));
        }
    }
}
