/*
 * Return attribute that decodes the response body as UTF-8 JSON and maps it onto ResponseData,
 * without checking the response content type.
 */
using Ding.BankCardValidation.Models.Results;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using WebApiClient.Attributes;
using WebApiClient.Contexts;

namespace Ding.BankCardValidation.Core
{
    public class ReturnAttribute : JsonReturnAttribute
    {
        protected override async Task<object> GetTaskResult(ApiActionContext context)
        {
            var response = context.ResponseMessage;
            var bytes = await response.Content.ReadAsByteArrayAsync();
            // Parse throws if the body is not a JSON object, e.g. an HTML error page;
            // ValidateAsync's catch then sees it.
            var json = JObject.Parse(Encoding.UTF8.GetString(bytes));
            return json.ToObject<ResponseData>();
        }
    }
}
