/*
 * Result model returned to callers. Its stored fields come from the validation reply, while Name
 * and CardTypeName are computed on each read by looking Code and CardType up in the Const tables,
 * giving an empty string when the key is null or unknown.
 */
using Ding.BankCardValidation.Core;
using Newtonsoft.Json;

namespace Ding.BankCardValidation.Models
{
    public class BankCardInfo
    {
        public bool Validated { get; set; }
        public string Code { get; set; }
        public string Name { get => GetBankName(); }
        public string Logo { get; set; }
        public string CardType { get; set; }
        public string CardTypeName { get => GetCardTypeName(); }
        public string CardNo { get; set; }
        /// <summary>
        /// 获取Key对应的银行名字
        /// </summary>
        private string GetBankName()
        {
            if (Code != null && Const.BankInfo.ContainsKey(Code))
            {
                return Const.BankInfo[Code];
            }
            return string.Empty;
        }
        private string GetCardTypeName()
        {
            if (CardType != null && Const.CardType.ContainsKey(CardType))
            {
                return Const.CardType[CardType];
            }
            return string.Empty;
        }
        /// <summary>
        /// The output also includes the computed Name and CardTypeName, because Json.NET writes
        /// public readable properties.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
