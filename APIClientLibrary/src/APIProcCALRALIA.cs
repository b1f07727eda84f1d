/*
 * Talks to a service whose replies wrap their payload in a CalraliaResp envelope and passes
 * callers only the data text or a shortened message. The token in ds.AuthCode goes out both as an
 * Authorization header and as a URL-encoded token query parameter. Before each send, ds.Uri is
 * rewritten in place on the caller's ServiceDS, and ds.KVP pairs go into the query or the body.
 * GetRequest and GetRequestOne read through GetRequestJson, which clears the shared
 * Vars.gApiConfig.AuthCode whenever it raises UnauthorizedAccessException. PostRequest and
 * SendRequest map the envelope to a 200 or 400 message, and AuthenticationBasic returns the
 * server's reply unchanged.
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
    /// <summary>
    /// Variant for the token service. Its replies come wrapped in CalraliaResp with success, message
    /// and data, and only data or message is passed on.
    /// </summary>
    public class APIProcCALRALIA<T> : IAPIProc<T> where T : class
    {
        public string ContentType { get; set; } = "application/x-www-form-urlencoded";
       
        /// <summary>
        /// Parses the data text from GetRequestJson as a list of T, falling back to one T in a
        /// one-item list. An UnauthorizedAccessException from GetRequestJson is raised before the
        /// try, after the shared token has been cleared.
        /// </summary>
        public async Task<IEnumerable<T>> GetRequest(ServiceDS ds)
        {
            string json = await GetRequestJson(ds); // store the json in a variable

            try
            {
                // A null parse makes ToList throw and ends in the final catch, which returns null.
                return JsonConvert.DeserializeObject<IEnumerable<T>>(json).ToList(); // deserialize that var
            }
            catch (JsonSerializationException)
            {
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
        /// Unlike GetRequest, every exception here, including UnauthorizedAccessException, becomes
        /// null; in that case GetRequestJson has still cleared the shared token.
        /// </summary>
        public async Task<T> GetRequestOne(ServiceDS ds)
        {
            try
            {
                string json = await GetRequestJson(ds);
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds the token and ds.KVP to the query, sends the request, and returns the envelope's
        /// data as a string. A 401, or a failed envelope whose message mentions token, raises
        /// UnauthorizedAccessException, and other failed envelopes raise an Exception with their
        /// message. Any non-2xx status other than 401 returns an empty string.
        /// </summary>
        public async Task<string> GetRequestJson(ServiceDS ds)
        {
            string retv = string.Empty;

            try
            {               
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                using (HttpClient client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage(ds.HttpVerb.ConvHttpMethod(), ds.Uri))
                    {
                        request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                        if (!string.IsNullOrEmpty(ds.AuthCode)) // ensure auth is not null
                        {
                            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, ds.AuthCode);                            
                            // Trim removes slashes at both ends before /?token= is added; for
                            // example /api/items/ with code a b becomes api/items/?token=a+b.
                            ds.Uri = ds.Uri?.Trim('/') + "/?token=" + System.Web.HttpUtility.UrlEncode(ds.AuthCode)  ;
                        }

                        if (ds.KVP != null)
                        {
                            // After the token step the URI already holds a ?, so the pairs follow
                            // an &, as in .../?token=a+b&pairs; without a token they follow a ?.
                            string postData = CommonFuncs.DictToString(ds.KVP);

                            string separator = ds.Uri.Contains("?") ? "&" : "?";

                            // Trim runs again here, so without a token items/ loses its slash and
                            // becomes items?pairs.
                            ds.Uri = ds.Uri?.Trim('/') + separator + postData
                                ;
                        }

                        if (ds.Params != null && ds.Params.Count > 0)
                        {
                            foreach (FieldEntity fld in ds.Params)
                            {
                                request.Headers.Add(fld.Key, fld.Value);
                            }
                        }

                        // Needed because the request was created with the URI as it stood before
                        // these rewrites; text that is not a valid absolute URI throws
                        // UriFormatException, which the general catch rethrows.
                        request.RequestUri = new Uri(ds.Uri);

                        await client.SendAsync(request).ContinueWith((respTask) =>
                         {
                             HttpResponseMessage response = respTask.Result;
                             // A 401 means the token is missing or expired, whether one was sent or not.
                             if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                             {
                                 throw new UnauthorizedAccessException("Token not found or expired!");
                             }

                             if (response.IsSuccessStatusCode)
                             {
                                 retv = response.Content.ReadAsStringAsync().Result;
                                 // A body that cannot be read as a CalraliaResp throws a JSON
                                 // exception, which the general catch rethrows to the caller.
                                 var resp = JsonConvert.DeserializeObject<CalraliaResp>(retv);

                                 if (resp == null || !resp.success.GetValueOrDefault()) // unsuccessful request
                                 {
                                     // ToLower makes the check case-insensitive, so a message such
                                     // as Invalid Token counts as an auth failure and clears the
                                     // shared token.
                                     if (resp?.message?.ToLower().Contains("token") == true)
                                     {
                                         throw new UnauthorizedAccessException(resp.message);
                                     }

                                     // A null envelope or message still throws; new
                                     // Exception(null) carries the framework's default message,
                                     // while an empty message gives an empty Message.
                                     throw new Exception(resp?.message);
                                 }

                                 // Only the data part is returned; its ToString text is what
                                 // GetRequest and GetRequestOne parse as T.
                                 retv = resp.data.ToString();
                             }
                             
                             return;

                         });
                    }

                    return retv;
                }
            }
            catch(UnauthorizedAccessException authEx)
            {
                // Clears the AuthCode on the shared Vars.gApiConfig for every caller that reads
                // it, then throws a new exception with the same message and inner exception.
                Vars.gApiConfig.AuthCode = string.Empty;
                throw new UnauthorizedAccessException(authEx.Message, authEx.InnerException);
            }
            catch(Exception ex)
            {                
                // Example: an envelope with success false and message "" raises Exception(""),
                // whose Message is empty, so the method returns an empty string; any exception
                // with text is rethrown.
                if(ex.Message.Length > 0)
                    throw;

                return string.Empty;
            }
        }

        /// <summary>
        /// Posts a form or entity body to ds.Uri and returns 200 with the envelope's data text when
        /// success is true. Otherwise it returns 400 with the message, cut to Vars.CMessageCutoff
        /// characters plus ... when longer. Any exception, including a non-2xx status, becomes a
        /// 400 carrying the exception message, and here the shared token is not cleared.
        /// </summary>
        public async Task<HttpResponseMessage> PostRequest(ServiceDS ds, T ent)
        {
            string retv = string.Empty;
            bool issuccess = false;
            var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest); // default, unless successful
            StringContent content = null;
           
            try
            {
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                using (HttpClient client = new HttpClient())
                {                                      
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                    // Token required if not basic authentication
                    if (!string.IsNullOrEmpty(ds.AuthCode)) // ensure auth is not null
                    {
                        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, ds.AuthCode);
                        // Only trailing slashes are trimmed here; the token is URL-encoded, as in
                        // GetRequestJson.
                        ds.Uri = ds?.Uri?.TrimEnd('/') + "/?token=" + System.Web.HttpUtility.UrlEncode(ds?.AuthCode);
                    }

                    // When both ds.KVP and ent are set, ent's text replaces the KVP body; with
                    // neither, content stays null.
                    if (ds?.KVP != null)
                        content = new StringContent(CommonFuncs.DictToString(ds.KVP), System.Text.Encoding.UTF8, ds.Content_Type);

                    if (ent != null)
                        content = new StringContent(DynamicFunc<T>.ConvEntityToString(ent), System.Text.Encoding.UTF8, ds?.Content_Type);                  

                    // Params go on the client's default headers, which reach only this post
                    // because the client is disposed afterwards.
                    if (ds?.Params != null && ds.Params.Count > 0)
                    {
                        foreach (FieldEntity fld in ds.Params)
                        {
                            client.DefaultRequestHeaders.Add(fld.Key, fld.Value);
                        }
                    }

                    await client.PostAsync(ds?.Uri, content).ContinueWith((respTask) =>
                    {
                        HttpResponseMessage postResponse = respTask.Result;

                        // EnsureSuccessStatusCode throws HttpRequestException for a non-2xx
                        // status, 401 included, so such replies reach the catch and become a 400
                        // with that exception's message.
                        postResponse.EnsureSuccessStatusCode(); // if not successful, exception is thrown

                            retv = postResponse.Content.ReadAsStringAsync().Result;
                            var resp = JsonConvert.DeserializeObject<CalraliaResp>(retv);

                            issuccess = resp?.success == true;
                            // A reply without an envelope or message fails with an empty message.
                            string message = resp?.message ?? string.Empty;

                            // Example with a cutoff of 5: the message Invalid token becomes
                            // Inval..., while a message of 5 or fewer characters is kept whole.
                            retv = issuccess ? resp.data.ToString() :
                                message.Length <= Vars.CMessageCutoff ? message :
                                message.Substring(0, Vars.CMessageCutoff) + "...";

                        response = new HttpResponseMessage
                        {
                            Content = new StringContent(retv),
                            StatusCode = issuccess ? System.Net.HttpStatusCode.OK :
                                                     System.Net.HttpStatusCode.BadRequest
                        };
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
        /// Sends ds.Uri with the verb from ds.HttpVerb and an optional body, adds the token as
        /// PostRequest does, and maps the envelope to 200 or 400 the same way. Here ds.KVP takes
        /// priority: its body replaces the serialized ent when both are set.
        /// </summary>
        public async Task<HttpResponseMessage> SendRequest(ServiceDS ds, T ent)
        {
            string retv = string.Empty;
            bool issuccess = false;

            StringContent content = null;
            
            try
            {
                if (string.IsNullOrEmpty(ds.Accept))
                    ds.Accept = "application/json";

                if (ent != null)
                    content = new StringContent(JsonConvert.SerializeObject(ent), System.Text.Encoding.UTF8, ds.Content_Type);

                using (HttpClient client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage(ds.HttpVerb.ConvHttpMethod(), ds.Uri))
                    {
                        request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(ds.Accept));

                        if (!string.IsNullOrEmpty(ds.AuthCode)) // ensure auth is not null
                        {
                            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(ds.AuthScheme, ds.AuthCode);                            
                            // TrimEnd leaves leading slashes alone, unlike the Trim in
                            // GetRequestJson; the token is URL-encoded the same way.
                            ds.Uri = ds.Uri.TrimEnd('/') + "/?token=" + System.Web.HttpUtility.UrlEncode(ds.AuthCode);
                        }

                        if (ds.KVP != null)
                            content = new StringContent(CommonFuncs.DictToString(ds.KVP), System.Text.Encoding.UTF8, ds.Content_Type);

                        if (content != null)
                        request.Content = content;

                        if (ds?.Params != null && ds.Params.Count > 0)
                        {
                            foreach (FieldEntity fld in ds.Params)
                            {
                                // HttpClient merges these default headers into the request when it
                                // sends it.
                                client.DefaultRequestHeaders.Add(fld.Key, fld.Value);
                            }
                        }

                        // Reset because the request was created before the token was appended to
                        // ds.Uri.
                        request.RequestUri = new Uri(ds.Uri);

                        await client.SendAsync(request).ContinueWith((respTask) =>
                        {
                            HttpResponseMessage response = respTask.Result;
                            // Non-2xx replies throw here and end as a 400 carrying the
                            // HttpRequestException message, so the IsSuccessStatusCode check below
                            // holds whenever it is reached.
                            response.EnsureSuccessStatusCode(); // if not successful, exception is thrown

                            // Every 2xx status reads the envelope.
                            if (response.IsSuccessStatusCode)
                            {
                                retv = response.Content.ReadAsStringAsync().Result;
                                var resp = JsonConvert.DeserializeObject<CalraliaResp>(retv);
                                issuccess = resp?.success == true;
                                string message = resp?.message ?? string.Empty;

                                retv = issuccess ? resp.data.ToString() :
                                message.Length <= Vars.CMessageCutoff ? message :
                                message.Substring(0, Vars.CMessageCutoff) + "...";
                            }
                        });
                    }

                    // issuccess stays false unless an envelope with success true was read, so
                    // every other outcome that gets here is a 400.
                    return new HttpResponseMessage
                    {
                        Content = new StringContent(retv),
                        StatusCode = issuccess ? System.Net.HttpStatusCode.OK :
                                                 System.Net.HttpStatusCode.BadRequest
                    };
                }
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
        /// Sends ds.AuthScheme with base64 of username:password from ent and returns the server's
        /// status and raw body, without reading an envelope or adding a token to the URI. A T other
        /// than UserCredential throws InvalidCastException, and a null ent throws on the field
        /// access; like any failure, both return a bare 401.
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
                    
                    var userCred = (UserCredential)(object)ent;
                    // Example: user and pass become user:pass in ASCII, then base64; a null part
                    // counts as empty, and characters outside ASCII are encoded as ?.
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

                    // The status is the server's.
                    return new HttpResponseMessage
                    {
                        Content = new StringContent(retv),
                        StatusCode = status
                    };
                }
            }
            catch
            {
                // No body is attached, so callers see only the status.
                return new HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized);
            }
        }
    }
}
