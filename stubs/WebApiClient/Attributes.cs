// WebApiClient 包的替身：NuGet 在此不提供该包，这里只有本项目用到的类型和成员。
using System;
using System.Threading.Tasks;
using WebApiClient.Contexts;

namespace WebApiClient.Attributes
{
    /// <summary>
    /// GET请求的地址，{参数名}由调用的参数填入
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class HttpGetAttribute : Attribute
    {
        public string Url { get; }

        public HttpGetAttribute(string url)
        {
            this.Url = url;
        }
    }

    /// <summary>
    /// 把响应转成接口方法的结果
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public abstract class ApiReturnAttribute : Attribute
    {
        protected abstract Task<object> GetTaskResult(ApiActionContext context);

        internal Task<object> GetResult(ApiActionContext context)
        {
            return GetTaskResult(context);
        }
    }

    /// <summary>
    /// json结果的返回特性(本项目的ReturnAttribute自己解析json)
    /// </summary>
    public abstract class JsonReturnAttribute : ApiReturnAttribute
    {
    }
}
