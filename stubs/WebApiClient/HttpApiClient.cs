// WebApiClient 包的替身：NuGet 在此不提供该包，这里只有本项目用到的类型和成员。
using System;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WebApiClient.Attributes;
using WebApiClient.Contexts;

namespace WebApiClient
{
    /// <summary>
    /// http接口
    /// </summary>
    public interface IHttpApiClient
    {
    }

    /// <summary>
    /// 接口方法返回的可等待任务
    /// </summary>
    public interface ITask<TResult>
    {
        TaskAwaiter<TResult> GetAwaiter();
    }

    /// <summary>
    /// 创建http接口的代理
    /// </summary>
    public static class HttpApiClient
    {
        /// <summary>
        /// 创建接口的代理，每个代理用自己的HttpClient
        /// </summary>
        public static TInterface Create<TInterface>() where TInterface : class, IHttpApiClient
        {
            var proxy = DispatchProxy.Create<TInterface, ApiProxy>();
            ((ApiProxy)(object)proxy).Client = new HttpClient();
            return proxy;
        }
    }

    /// <summary>
    /// 把接口方法的调用发成GET请求，结果交给方法的返回特性
    /// </summary>
    internal class ApiProxy : DispatchProxy
    {
        internal HttpClient Client;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var taskType = typeof(ApiTask<>).MakeGenericType(targetMethod.ReturnType.GetGenericArguments());
            return Activator.CreateInstance(taskType, SendAsync(targetMethod, args));
        }

        private async Task<object> SendAsync(MethodInfo method, object[] args)
        {
            var parameters = method.GetParameters();
            // Only the HttpGet address is used, with each {name} filled from the argument of the
            // same name; the other HTTP method and parameter attributes of the real library are
            // not supported here.
            var url = Regex.Replace(method.GetCustomAttribute<HttpGetAttribute>().Url, @"\{(\w+)\}",
                m => Uri.EscapeDataString(Convert.ToString(args[Array.FindIndex(parameters, p => p.Name == m.Groups[1].Value)])));
            var context = new ApiActionContext { ResponseMessage = await Client.GetAsync(url) };
            return await method.GetCustomAttribute<ApiReturnAttribute>().GetResult(context);
        }
    }

    /// <summary>
    /// 把返回特性的结果转成TResult
    /// </summary>
    internal class ApiTask<TResult> : ITask<TResult>
    {
        private readonly Task<object> _task;

        public ApiTask(Task<object> task)
        {
            this._task = task;
        }

        public TaskAwaiter<TResult> GetAwaiter()
        {
            return Cast().GetAwaiter();
        }

        private async Task<TResult> Cast()
        {
            return (TResult)await _task;
        }
    }
}
