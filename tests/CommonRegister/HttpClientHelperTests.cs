/*
 * Builds a reply the way the account service sends it and checks that HttpClientHelper.GetData
 * returns the status code together with the decrypted payload, or null data on a refusal or an
 * unparsable body.
 */
using CommonRegister.HelpersInternal;
using CommonRegister.Models.HttpJsons;
using Xunit;

namespace Tests.CommonRegister
{
    /// <summary>
    /// The account service's reply: {Code, Data}, Data being the encrypted JSON of the payload.
    /// </summary>
    public class HttpClientHelperTests
    {
        [Fact]
        public void ReplyGivesItsCodeAndDecryptedData()
        {
            // Data carries the payload encrypted with ConvertHelper.EncryptObject, and GetData has
            // to decrypt it again.
            var data = ConvertHelper.EncryptObject(new LogonResponseData { uid = "u-1", access_token = "t-1" });
            var reply = ConvertHelper.SerializeObject(new ResponseData { Code = 200, Data = data });

            var logon = HttpClientHelper.GetData<LogonResponseData>(reply, out int status);

            Assert.Equal(200, status);
            Assert.Equal("u-1", logon.uid);
            Assert.Equal("t-1", logon.access_token);
        }

        [Fact]
        public void RefusalGivesItsCodeAndNoData()
        {
            // A reply that has a Code but no Data still reports its Code, and the data comes back
            // as null.
            var logon = HttpClientHelper.GetData<LogonResponseData>("{\"Code\":401105,\"Msg\":\"refused\"}", out int status);

            Assert.Equal(401105, status);
            Assert.Null(logon);
        }

        [Fact]
        public void BrokenReplyIsAServerError()
        {
            // A body that is not JSON gives the HttpResult.服务器错误 status instead of throwing.
            var logon = HttpClientHelper.GetData<LogonResponseData>("<html>busy</html>", out int status);

            Assert.Equal((int)EnumType.HttpResult.服务器错误, status);
            Assert.Null(logon);
        }
    }
}
