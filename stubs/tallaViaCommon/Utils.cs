// Stands in for the maker's common library tallaViaCommon (not to be had): the helpers that this
// project calls, each doing its work for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace tallaViaCommon.Utils
{
    /// <summary>
    /// 按列映射在实体与 ORM 对象之间复制属性：键为实体属性名，值为 ORM 属性名。
    /// 任一方缺少该名称时跳过；T 与 T? 之间可互相复制，null 不写入不可为 null 的属性。
    /// </summary>
    public static class EntityPropHelper<TEntity, TOrm>
    {
        public static void CopyProp(TOrm from, TEntity to, Dictionary<string, string> map)
        {
            foreach (var pair in map)
            {
                Copy(from, pair.Value, to, pair.Key);
            }
        }

        public static void CopyProp(TEntity from, TOrm to, Dictionary<string, string> map)
        {
            foreach (var pair in map)
            {
                Copy(from, pair.Key, to, pair.Value);
            }
        }

        private static void Copy(object from, string fromName, object to, string toName)
        {
            var source = from.GetType().GetProperty(fromName);
            var target = to.GetType().GetProperty(toName);
            if (source == null || target == null || !source.CanRead || !target.CanWrite)
            {
                return;
            }
            object value = source.GetValue(from);
            if (value == null && target.PropertyType.IsValueType && Nullable.GetUnderlyingType(target.PropertyType) == null)
            {
                return;
            }
            target.SetValue(to, value);
        }
    }

    /// <summary>
    /// 文本日志：每天一个文件，写在给定目录下（不存在则创建），每行带时间。
    /// </summary>
    public static class LogTextHelper
    {
        private static readonly object Lock = new object();

        public static void WriteLog(string dir, string className, string methodName, string msg)
        {
            WriteLine(dir, "{0}.{1}: {2}", className, methodName, msg);
        }

        public static void WriteLine(string dir, string format, params object[] args)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, args.Length == 0 ? format : string.Format(format, args));
            lock (Lock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), line + Environment.NewLine, Encoding.UTF8);
            }
        }
    }

    /// <summary>
    /// HTTP 请求。
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// 以 JSON POST data 到 url，返回响应内容；连接失败、超时或非成功状态码时抛出异常。
        /// </summary>
        public static string GetHttpResponse(string url, object data, int timeout)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeout) })
            using (var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
            using (var response = client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content }))
            {
                response.EnsureSuccessStatusCode();
                using (var reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    public static class StringHelper
    {
        /// <summary>
        /// JSON 对象文本中 key 的值；没有该键时为 null。
        /// </summary>
        public static string GetValue(string json, string key)
        {
            JToken value = JObject.Parse(json)[key];
            return value == null ? null : value.ToString();
        }
    }
}
