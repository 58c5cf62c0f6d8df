/*
 * Checks that ConvertHelper's AES round trip restores its input, that an unusable key or IV makes
 * it return its input unchanged, and that every listed server status code falls into its
 * EnumResultType group.
 */
using CommonRegister.Enums;
using CommonRegister.HelpersInternal;
using Xunit;

namespace Tests.CommonRegister
{
    public class ConvertHelperTests
    {
        [Fact]
        public void AesEncryptionRoundTrips()
        {
            // The test uses the helper's built-in key and IV, since none is passed.
            var secret = ConvertHelper.AesEncrypt("{\"uid\":\"u-1\"}");

            Assert.NotEqual("{\"uid\":\"u-1\"}", secret);
            Assert.Equal("{\"uid\":\"u-1\"}", ConvertHelper.AesDecrypt(secret));
        }

        [Theory]
        [InlineData("subkey", "AES")]
        [InlineData("YOUR_AES_KEY_16B", "AES")]
        [InlineData(null, "YOUR_AES_IV_16BY")]
        public void AKeyOrIvThatAesRefusesLeavesTheValueAsItIs(string key, string iv)
        {
            // Neither direction throws here; an unusable key or IV simply makes each call return
            // its input as it was given.
            Assert.Equal("device-1", ConvertHelper.AesEncrypt("device-1", key, iv));
            Assert.Equal("ZGV2aWNl", ConvertHelper.AesDecrypt("ZGV2aWNl", key, iv));
        }

        /// <summary>
        /// The first argument is the expected group and the rest fill the params array. For
        /// example, 401 maps to NetworkError, while 403 maps to Expired.
        /// </summary>
        [Theory]
        [InlineData(EnumResultType.Success, 200)]
        [InlineData(EnumResultType.VertifyCodeError, 105, 110, 401100, 401102, 401300, 401302, 401402, 401510)]
        [InlineData(EnumResultType.EmailError, 104, 120, 401101, 401301, 401200, 401405)]
        [InlineData(EnumResultType.VertifyFailed, 112, 121, 130, 401108, 401404, 401406)]
        [InlineData(EnumResultType.NetworkError, 401, 401107, 401109)]
        [InlineData(EnumResultType.Expired, 103, 403, 401523)]
        [InlineData(EnumResultType.Cracked, 101, 401403)]
        [InlineData(EnumResultType.DeviceLimited, 106, 401525)]
        [InlineData(EnumResultType.PCLimited, 102, 401106, 401201, 401304, 401524)]
        [InlineData(EnumResultType.BlackList, 401522)]
        [InlineData(EnumResultType.AccountBlackList, 401521)]
        [InlineData(EnumResultType.Default, 500)]
        [InlineData(EnumResultType.UnkownException, 999)]
        public void ServerStatusesMapToTheirResultGroup(EnumResultType expected, params int[] statuses)
        {
            foreach (var status in statuses)
            {
                Assert.Equal(expected, ConvertHelper.ConvertHttpCodeToResultType(status));
            }
        }
    }
}
