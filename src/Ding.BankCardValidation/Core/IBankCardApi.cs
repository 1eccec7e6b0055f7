/*
 * Declares the two HTTP GET calls the client makes: card validation, parsed by ReturnAttribute
 * into ResponseData, and the bank logo image, returned as Base64 text.
 */
using Ding.BankCardValidation.Models.Results;
using WebApiClient;
using WebApiClient.Attributes;

namespace Ding.BankCardValidation.Core
{
    public interface IBankCardApi : IHttpApiClient
    {
        [HttpGet("https://ccdcapi.alipay.com/validateAndCacheCardInfo.json?_input_charset=utf-8&cardNo={cardNum}&cardBinCheck=true")]
        [Return]
        ITask<ResponseData> ValidateAsync(string cardNum);
        [HttpGet("https://apimg.alipay.com/combo.png?d=cashier&t={bankCode}")]
        [Base64Return]
        ITask<string> BankImg(string bankCode);
    }
}
