using System;
using System.Threading.Tasks;
using Xunit;

namespace Ding.BankCardValidation.Tests
{
    public class BankCardClientTests
    {
        [Fact]
        public async Task BlankNumberThrowsBeforeAnyRequest()
        {
            await Assert.ThrowsAsync<ArgumentNullException>(() => new BankCardClient().ValidateAsync(""));
        }
    }
}
