/*
 * Calls IBankCardApi directly through an HttpApiClient proxy with the number 1234, which matches
 * no known prefix, and checks the unvalidated answer and its JSON form.
 */
using Ding.BankCardValidation.Core;
using System.Threading.Tasks;
using WebApiClient;
using Xunit;

namespace Ding.BankCardValidation.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one at a time, so this test never overlaps the one in
    /// BankCardClientTests that changes the process-wide HttpClient.DefaultProxy.
    /// </summary>
    [Collection("Alipay")]
    public class BankCardApiTests
    {
        [Fact]
        public async Task FailingNumberCarriesErrorMessages()
        {
            var result = await HttpApiClient.Create<IBankCardApi>().ValidateAsync("1234");

            Assert.False(result.Validated);
            // Assert.Single fails unless exactly one message came back, and it returns that
            // message.
            Assert.Equal("CARD_BIN_NOT_MATCH", Assert.Single(result.Messages).ErrorCodes);
            Assert.Equal("cardNo", result.Messages[0].Name);
            Assert.Contains("\"validated\":false", result.ToJsonString());
            Assert.Contains("\"errorCodes\":\"CARD_BIN_NOT_MATCH\"", result.ToJsonString());
        }
    }
}
