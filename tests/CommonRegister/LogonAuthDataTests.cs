/*
 * Checks that LogonAuthData.IsExpired treats expire_time as Unix seconds, with zero meaning the
 * logon never expires.
 */
using System;
using CommonRegister.Models.HttpJsons;
using Xunit;

namespace Tests.CommonRegister
{
    public class LogonAuthDataTests
    {
        private static ulong SecondsFromNow(double seconds)
        {
            // Gives the current Unix time in seconds plus the offset, truncated to a whole number;
            // a negative offset gives a time in the past.
            return (ulong)((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds + seconds);
        }

        [Fact]
        public void NoExpiryTimeNeverExpires()
        {
            Assert.False(new LogonAuthData { expire_time = 0 }.IsExpired);
        }

        [Fact]
        public void ExpiresOncePastItsTime()
        {
            Assert.True(new LogonAuthData { expire_time = SecondsFromNow(-3600) }.IsExpired);
            Assert.False(new LogonAuthData { expire_time = SecondsFromNow(3600) }.IsExpired);
        }
    }
}
