/*
 * Shape of the JSON reply from the validation endpoint, mapped by the JsonProperty names.
 * BankCardClient always reads Key and Validated, and reads Bank and CardType only when Validated
 * is true; Stat and Messages are kept but not read by the client.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ding.BankCardValidation.Models.Results
{
    public class ResponseData
    {
        /// <summary>
        /// 是否有效
        /// </summary>
        [JsonProperty("validated")]
        public bool Validated { get; set; }
        /// <summary>
        /// 银行卡号
        /// </summary>
        [JsonProperty("key")]
        public string Key { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("stat")]
        public string Stat { get; set; }
        /// <summary>
        /// Stays null when the reply has no messages key.
        /// </summary>
        [JsonProperty("messages")]
        public List<ErrorMessage> Messages { get; set; }
        /// <summary>
        /// 银行码
        /// </summary>
        [JsonProperty("bank")]
        public string Bank { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        [JsonProperty("cardType")]
        public string CardType { get; set; }
        /// <summary>
        /// Writes the JSON property names above, not the C# names.
        /// </summary>
        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
