/*
 * Validates each card number given on the command line, one after another, and prints each result
 * as JSON; request errors go to the client's handler, which writes them to standard error.
 */
using Ding.BankCardValidation;
using System;
using System.Threading.Tasks;

namespace Example
{
    /// <summary>
    /// 验证命令行给出的每个卡号，打印结果的json
    /// </summary>
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var client = new BankCardClient(ex => Console.Error.WriteLine(ex.Message));
            foreach (var cardNo in args)
            {
                var info = await client.ValidateAsync(cardNo);
                Console.WriteLine(info.ToJson());
            }
        }
    }
}
