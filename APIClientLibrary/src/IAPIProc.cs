using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using LabelPrint.Model.Entity;

namespace APIClient.Library
{
    /// <summary>
    /// A client for one service: list, one entity, raw JSON, post, send and basic sign-in.
    /// </summary>
    public interface IAPIProc<T> where T : class
    {
        string ContentType { get; set; }
        Task<IEnumerable<T>> GetRequest(ServiceDS ds);
        Task<T> GetRequestOne(ServiceDS ds);
        Task<string> GetRequestJson(ServiceDS ds);
        Task<HttpResponseMessage> PostRequest(ServiceDS ds, T ent);
        Task<HttpResponseMessage> SendRequest(ServiceDS ds, T ent = null);
        Task<HttpResponseMessage> AuthenticationBasic(ServiceDS ds, T ent);
    }
}
