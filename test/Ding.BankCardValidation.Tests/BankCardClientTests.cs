using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Ding.BankCardValidation.Tests
{
    /// <summary>
    /// 经 stubs/with-alipay.sh 启动的支付宝替身运行
    /// </summary>
    [Collection("Alipay")]
    public class BankCardClientTests
    {
        [Fact]
        public async Task BlankNumberThrowsBeforeAnyRequest()
        {
            await Assert.ThrowsAsync<ArgumentNullException>(() => new BankCardClient().ValidateAsync(""));
        }

        [Fact]
        public async Task ValidNumberGetsBankCardTypeAndLogo()
        {
            var info = await new BankCardClient().ValidateAsync("6227000000000000003");

            Assert.True(info.Validated);
            Assert.Equal("6227000000000000003", info.CardNo);
            Assert.Equal("CCB", info.Code);
            Assert.Equal("中国建设银行", info.Name);
            Assert.Equal("DC", info.CardType);
            Assert.Equal("储蓄卡", info.CardTypeName);
            // The first four bytes of every PNG file are 0x89 'P' 'N' 'G', so this checks that
            // Logo is Base64 of PNG data.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Convert.FromBase64String(info.Logo)[..4]);
            Assert.Contains("\"Name\":\"中国建设银行\"", info.ToJson());
            Assert.Contains("\"CardTypeName\":\"储蓄卡\"", info.ToJson());
        }

        [Fact]
        public async Task FailingNumberIsNotValidated()
        {
            var info = await new BankCardClient().ValidateAsync("6227000000000000004");

            Assert.False(info.Validated);
            Assert.Null(info.Code);
            Assert.Null(info.Logo);
        }

        [Fact]
        public async Task FailedRequestGoesToTheHandlerOrElseToTheCaller()
        {
            var defaultProxy = HttpClient.DefaultProxy;
            // HttpClient.DefaultProxy is shared by the whole process; pointing it at port 1 on
            // loopback makes the card requests fail with HttpRequestException.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                Exception handled = null;
                // With a handler, the exception goes to it and ValidateAsync still returns a
                // result, with Validated false.
                var info = await new BankCardClient(ex => handled = ex).ValidateAsync("6227000000000000003");

                Assert.IsType<HttpRequestException>(handled);
                Assert.False(info.Validated);
                // Without a handler, the same failure reaches the caller.
                await Assert.ThrowsAsync<HttpRequestException>(() => new BankCardClient().ValidateAsync("6227000000000000003"));
            }
            finally
            {
                // Restored in finally so that later tests get the original proxy even when an
                // assertion fails.
                HttpClient.DefaultProxy = defaultProxy;
            }
        }
    }
}
