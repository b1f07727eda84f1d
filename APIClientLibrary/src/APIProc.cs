/*
 * Sends HTTP requests described by a ServiceDS and turns the replies into typed objects or
 * HttpResponseMessage results for any reference type T. Each call builds and disposes its own
 * HttpClient and writes a default of application/json into the caller's ds.Accept. When an
 * AuthCode is present, each call also sets an Authorization header from AuthScheme and AuthCode.
 * GetRequest and GetRequestOne both read through GetRequestJson, which raises a 401 as
 * UnauthorizedAccessException and turns any other failure into an empty string. PostRequest,
 * SendRequest and AuthenticationBasic catch their own exceptions and return a new message holding
 * the server's status and body, or a fixed error status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using LabelPrint.Core.Library;
using LabelPrint.Model.Entity;
using LabelPrint.Model.NetServiceModel;
using LabelPrint.Model.UserModel;
using Newtonsoft.Json;

namespace APIClient.Library
{
    public class APIProc<T> : IAPIProc<T> where T : class
    {
        public string ContentType { get; set; } = "Application/json";

        /// <summary>
        /// Tries the reply as a JSON array first and falls back to a single object wrapped in a
        /// one-item list, so callers get a list either way; for example, {"id":1} fails the array
        /// parse and comes back as a list of one T.
        /// </summary>
        public async Task<IEnumerable<T>> GetRequest(ServiceDS ds)
        {
            string json = await GetRequestJson(ds); // store the json in a variable
            try
            {
                // If the text parses to null, ToList throws and the last catch below returns null
                // instead of a list.
                return JsonConvert.DeserializeObject<IEnumerable<T>>(json).ToList(); // deserialize that var
            }
            catch (JsonSerializationException)
            {
                // Exceptions from this second parse are not handled by the catches below and reach
                // the caller.
                var entItem = JsonConvert.DeserializeObject<T>(json); // deserialize that var
                return new T[] { entItem }.ToList(); // generate a new list from list of 1 entItem object.
            }
            catch (UnauthorizedAccessException)
            {
                throw;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the reply as one T with no exception handling, so a 401 from GetRequestJson and
        /// any JSON error reach the caller.
        /// </summary>
        public async Task<T> GetRequestOne(ServiceDS ds)
        {
            string json = await GetRequestJson(ds);
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Returns the body of a 2xx reply as text; any other status except 401 leaves retv empty,
        /// so a 404 or 500 gives the same empty string as a network failure.
        /// </summary>
        public async Task<string> GetRequestJson(ServiceDS ds)
        {
            string retv = string.Empty;

            try
            {
                // Setting the default writes into the caller's ServiceDS, so later calls with the
                // same object keep it.
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                // A fresh client per call means no default headers carry over between requests.
                using (HttpClient client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage(ds.HttpVerb.ConvHttpMethod(), ds.Uri))
                    {
                        request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                        if (!string.IsNullOrEmpty(ds.AuthCode)) // ensure auth is not null
                            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, ds.AuthCode);

                        // Each FieldEntity becomes an extra request header named by its Key.
                        if (ds.Params != null && ds.Params.Count > 0)
                        {
                            foreach (FieldEntity fld in ds.Params)
                            {
                                request.Headers.Add(fld.Key, fld.Value);
                            }
                        }

                        // An exception thrown inside the continuation faults the continued task,
                        // and awaiting that task rethrows it here; this is how the
                        // UnauthorizedAccessException reaches the catch below.
                        await client.SendAsync(request).ContinueWith((respTask) =>
                        {
                            // If the send itself failed, reading Result throws an
                            // AggregateException, which ends in the general catch as an empty
                            // string.
                            HttpResponseMessage response = respTask.Result;
                            // A 401 raises Unauthorized, with or without an auth code sent.
                            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                            {
                                throw new UnauthorizedAccessException();
                            }
                            if (response.IsSuccessStatusCode)
                            {
                                retv = response.Content.ReadAsStringAsync().Result;
                                return;
                            }
                        });
                    }

                    return retv;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Rethrown so the 401 is not swallowed by the general catch that follows.
                throw;
            }
            catch
            {
                // Any other exception, including network errors, ends as an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Posts ent as JSON and returns a new message with the server's status and body text; any
        /// exception becomes a 400 whose body is the exception message. Unlike GetRequestJson, a
        /// 401 comes back as a status rather than an exception, and ds.Params are not sent.
        /// </summary>
        public async Task<HttpResponseMessage> PostRequest(ServiceDS ds, T ent)
        {
            string retv = string.Empty;
            var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest); // default, unless successful

            try
            {
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                using (HttpClient client = new HttpClient())
                {
                    // Clearing first leaves ds.Accept as the only Accept value on this client.
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                    // Token required if not basic authentication

                    if (!string.IsNullOrEmpty(ds.AuthCode)) // ensure auth is not null
                        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, ds.AuthCode);

                    // The serialized ent is labelled with ds.Accept as its media type, so the
                    // Content-Type follows the Accept value, application/json by default; a null
                    // ent serializes to the text null.
                    StringContent content = new StringContent(JsonConvert.SerializeObject(ent), System.Text.Encoding.UTF8, ds.Accept);

                    await client.PostAsync(ds.Uri, content).ContinueWith((respTask) =>
                    {
                        HttpResponseMessage postResponse = respTask.Result;
                        retv = postResponse.Content.ReadAsStringAsync().Result;

                        // Copying the server's status means non-2xx replies such as 404 are
                        // returned with their body rather than the default 400.
                        response = new HttpResponseMessage
                        {
                            Content = new StringContent(retv),
                            StatusCode = postResponse.StatusCode
                        };

                        return;
                    });
                }

                return response;
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage
                {
                    Content = new StringContent(ex.Message),
                    StatusCode = System.Net.HttpStatusCode.BadRequest
                };
            }
        }

        /// <summary>
        /// Sends ds.Uri with the verb from ds.HttpVerb and an optional JSON body, then passes the
        /// server's status and raw text back in a new message. Status starts as OK but is
        /// overwritten once a reply is read; exceptions become a 400 carrying the message.
        /// </summary>
        public async Task<HttpResponseMessage> SendRequest(ServiceDS ds, T ent)
        {
            string retv = string.Empty;
            var status = System.Net.HttpStatusCode.OK;

            StringContent content = null;

            try
            {
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                // A null ent leaves request.Content null, so no body is sent; otherwise the body
                // is labelled application/json whatever ds.Accept holds.
                if (ent != null)
                    content = new StringContent(JsonConvert.SerializeObject(ent), System.Text.Encoding.UTF8, "application/json");

                using (HttpClient client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage(ds.HttpVerb.ConvHttpMethod(), ds.Uri))
                    {
                        request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                        if (!string.IsNullOrEmpty(ds.AuthCode)) // ensure auth is not null
                            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, ds.AuthCode);

                        request.Content = content;

                        await client.SendAsync(request).ContinueWith((respTask) =>
                        {
                            HttpResponseMessage response = respTask.Result;
                            status = response.StatusCode;
                            retv = response.Content.ReadAsStringAsync().Result;
                        });
                    }

                    // The status is the server's; the body is the raw response text.
                    return new HttpResponseMessage
                    {
                        Content = new StringContent(retv),
                        StatusCode = status
                    };
                }
            }
            catch(Exception ex)
            {
                return new HttpResponseMessage
                {
                    Content = new StringContent(ex.Message),
                    StatusCode = System.Net.HttpStatusCode.BadRequest
                };
            }
        }

        /// <summary>
        /// Builds a username:password credential from ent, which must be a UserCredential, and
        /// sends it with ds.AuthScheme on a request with no body. The server's status and body come
        /// back as they are; any exception yields a bare 401 with no content.
        /// </summary>
        public async Task<HttpResponseMessage> AuthenticationBasic(ServiceDS ds, T ent)
        {
            string retv = string.Empty;
            var status = System.Net.HttpStatusCode.OK;

            try
            {
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                    // The as cast yields null when ent is null or not a UserCredential; the next
                    // line then throws NullReferenceException, which the catch turns into 401.
                    var userCred = ent as UserCredential;
                    // Example: user and pass become the ASCII text user:pass, then its base64; a
                    // null part is sent as empty, and characters outside ASCII are encoded as ?.
                    var Auth = Convert.ToBase64String(
                       System.Text.Encoding.ASCII.GetBytes(
                           (userCred.username ?? string.Empty) + ":" + (userCred.password ?? string.Empty))); // encodes username ":" password with base64 encoding

                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, Auth);

                    using (var request = new HttpRequestMessage(ds.HttpVerb.ConvHttpMethod(), ds.Uri))
                    {
                        await client.SendAsync(request).ContinueWith((respTask) =>
                        {
                            HttpResponseMessage response = respTask.Result;
                            status = response.StatusCode;
                            retv = response.Content.ReadAsStringAsync().Result;
                        });
                    }

                    return new HttpResponseMessage
                    {
                        Content = new StringContent(retv),
                        StatusCode = status
                    };
                }
            }
            catch
            {

                return new HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized);
            }
        }
    }
}
