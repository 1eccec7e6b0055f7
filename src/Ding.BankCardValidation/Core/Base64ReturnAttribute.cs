/*
 * Return attribute that reads the whole response body as bytes and hands it back as a Base64
 * string, used for the bank logo image.
 */
using System.Net.Http;
using System.Threading.Tasks;
using WebApiClient.Attributes;
using WebApiClient.Contexts;

namespace Ding.BankCardValidation.Core
{
    public class Base64ReturnAttribute : ApiReturnAttribute
    {
        protected override async Task<object> GetTaskResult(ApiActionContext context)
        {
            var response = context.ResponseMessage;
            var bytes = await response.Content.ReadAsByteArrayAsync();
            return System.Convert.ToBase64String(bytes);
        }
    }
}
