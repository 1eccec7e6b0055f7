/*
 * One entry of the reply's messages list, holding its errorCodes and name values.
 */
using Newtonsoft.Json;

namespace Ding.BankCardValidation.Models.Results
{
    public class ErrorMessage
    {
        [JsonProperty("errorCodes")]
        public string ErrorCodes { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
