// WebApiClient 包的替身：NuGet 在此不提供该包，这里只有本项目用到的类型和成员。
using System.Net.Http;

namespace WebApiClient.Contexts
{
    /// <summary>
    /// 一次接口调用的上下文
    /// </summary>
    public class ApiActionContext
    {
        public HttpResponseMessage ResponseMessage { get; internal set; }
    }
}
