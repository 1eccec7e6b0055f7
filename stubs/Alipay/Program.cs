// 支付宝两个服务器(ccdcapi.alipay.com 卡校验、apimg.alipay.com Logo)的替身：本机回环地址上的HTTPS代理，供测试和示例用。
// 用法: Alipay 端口 PEM文件 —— 自签证书写入PEM文件后即可通过代理访问这两个域名。
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Alipay
{
    public class Program
    {
        /// <summary>
        /// 卡BIN表：卡号前缀、银行码、卡类型
        /// </summary>
        private static readonly (string Prefix, string Bank, string CardType)[] Bins =
        {
            ("622700", "CCB", "DC"),
            ("622202", "ICBC", "DC"),
            ("622848", "ABC", "DC"),
            ("518710", "CMB", "CC"),
        };
        private static readonly string[] Hosts = { "ccdcapi.alipay.com", "apimg.alipay.com" };
        private static X509Certificate2 _cert;

        public static async Task Main(string[] args)
        {
            var request = new CertificateRequest("CN=" + Hosts[0], ECDsa.Create(), HashAlgorithmName.SHA256);
            var names = new SubjectAlternativeNameBuilder();
            foreach (var host in Hosts)
            {
                names.AddDnsName(host);
            }
            request.CertificateExtensions.Add(names.Build());
            _cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            File.WriteAllText(args[1], _cert.ExportCertificatePem());
            while (true)
            {
                _ = ServeAsync(await listener.AcceptTcpClientAsync());
            }
        }

        /// <summary>
        /// 应答一个CONNECT，再在TLS里应答一个请求
        /// </summary>
        private static async Task ServeAsync(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var target = (await ReadRequestLineAsync(stream)).Split(' ');
                if (target[0] != "CONNECT" || !Hosts.Contains(target[1].Split(':')[0]))
                {
                    await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\n\r\n"));
                    return;
                }
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n"));
                using (var tls = new SslStream(stream))
                {
                    await tls.AuthenticateAsServerAsync(_cert);
                    var (status, body) = Answer((await ReadRequestLineAsync(tls)).Split(' ')[1]);
                    await tls.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
                    await tls.WriteAsync(body);
                }
            }
        }

        /// <summary>
        /// 读到请求头结束，返回请求行
        /// </summary>
        private static async Task<string> ReadRequestLineAsync(Stream stream)
        {
            var head = new StringBuilder();
            var one = new byte[1];
            while (!head.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(one) == 1)
            {
                head.Append((char)one[0]);
            }
            return head.ToString().Split("\r\n")[0];
        }

        /// <summary>
        /// 按路径和参数算出应答
        /// </summary>
        private static (string Status, byte[] Body) Answer(string path)
        {
            if (path.StartsWith("/validateAndCacheCardInfo.json?"))
            {
                var cardNo = Query(path, "cardNo") ?? "";
                // Only the four prefixes in Bins are known here, while the real card-check service
                // covers the card BINs of many banks.
                var bin = Bins.FirstOrDefault(b => cardNo.StartsWith(b.Prefix));
                object data = bin.Bank != null && IsLuhnNumber(cardNo)
                    ? new { cardType = bin.CardType, bank = bin.Bank, key = cardNo, messages = new object[0], validated = true, stat = "ok" }
                    : new { validated = false, key = cardNo, messages = new[] { new { errorCodes = "CARD_BIN_NOT_MATCH", name = "cardNo" } }, stat = "ok" };
                return ("200 OK", JsonSerializer.SerializeToUtf8Bytes(data));
            }
            var bankCode = Query(path, "t");
            if (path.StartsWith("/combo.png?") && Bins.Any(b => b.Bank == bankCode))
            {
                // Every known bank gets the same blank.png from the program's folder, whereas the
                // real logo host serves each bank's own logo.
                return ("200 OK", File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.png")));
            }
            return ("404 Not Found", new byte[0]);
        }

        /// <summary>
        /// 查询参数的值，没有则为null
        /// </summary>
        private static string Query(string path, string name)
        {
            return path.Split('?', '&').Select(p => p.Split('=')).Where(p => p.Length == 2 && p[0] == name)
                .Select(p => Uri.UnescapeDataString(p[1])).FirstOrDefault();
        }

        /// <summary>
        /// 16到19位数字，且通过Luhn校验
        /// </summary>
        private static bool IsLuhnNumber(string cardNo)
        {
            return cardNo.Length >= 16 && cardNo.Length <= 19 && cardNo.All(char.IsAsciiDigit)
                && cardNo.Reverse().Select((c, i) => (c - '0') * (i % 2 + 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;
        }
    }
}
