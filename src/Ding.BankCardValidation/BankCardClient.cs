/*
 * Validates a card number against the Alipay card-info service and turns the reply into a
 * BankCardInfo. For a validated card it makes a second request for the bank logo as Base64.
 */
using Ding.BankCardValidation.Core;
using Ding.BankCardValidation.Models;
using System;
using System.Threading.Tasks;
using WebApiClient;

namespace Ding.BankCardValidation
{
    /// <summary>
    /// 银行卡验证客户端(调用支付宝的Api实现)
    /// </summary>
    public class BankCardClient
    {
        private readonly IBankCardApi _proxy;
        private readonly Action<Exception> _exceptionHandler;
        /// <summary>
        /// The handler is optional; when it is null, errors from the remote calls reach the caller.
        /// </summary>
        public BankCardClient(Action<Exception> exceptionHandler = null)
        {
            this._exceptionHandler = exceptionHandler;
            this._proxy = HttpApiClient.Create<IBankCardApi>();
        }
        /// <summary>
        /// 验证银行卡信息
        /// </summary>
        /// <returns>银行卡信息，Validated表示是否有效</returns>
        public async Task<BankCardInfo> ValidateAsync(string cardNum)
        {
            if (string.IsNullOrWhiteSpace(cardNum))
            {
                throw new ArgumentNullException(nameof(cardNum));
            }
            var info = new BankCardInfo();
            try
            {
                var result = await _proxy.ValidateAsync(cardNum);
                info.CardNo = result.Key;
                info.Validated = result.Validated;
                if (result.Validated)
                {
                    info.Code = result.Bank;
                    info.CardType = result.CardType;
                    //获取Logo图
                    info.Logo = await _proxy.BankImg(info.Code);
                }
            }
            catch (Exception ex) when (_exceptionHandler != null)
            {
                // With a handler set, the error is swallowed and the partly filled info is
                // returned, e.g. Validated stays false if the first call failed.
                _exceptionHandler(ex);
            }
            return info;
        }
    }
}
