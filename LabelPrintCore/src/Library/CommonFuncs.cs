/*
 * Static helpers for the label-print core: string encryption with one fixed key, slash and URL
 * assembly for the remote API, HTTP verb parsing, flattening objects into url-encoded text,
 * queue-row mapping, and name and date formatting. ConstructUri relies on ConstructiCFMUrl to turn
 * its first part into an https base ending in the api/index.php script. DictToString expects the
 * flat string map that ToDictionary produces.
 */
using CryptSvc.Crypt;
using LabelPrint.Core.Services;
using LabelPrint.Model.Entity;
using LabelPrint.Model.NetServiceModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;

namespace LabelPrint.Core.Library
{
    public static class CommonFuncs
    {
        #region Security
        /// <summary>
        /// CryptEnc and CryptDec share this key, so text encrypted here decrypts only with the same
        /// key.
        /// </summary>
        private const string CryptKey = "YOUR_CRYPT_KEY";

        public static string CryptEnc(string message)
        {
            var cryptLib = new CryptLib(CryptKey);
            return cryptLib.Encrypt(message);
        }

        public static string CryptDec(string message)
        {
            var cryptLib = new CryptLib(CryptKey);
            return cryptLib.Decrypt(message);
        }

        #endregion
        #region path
        /// <summary>
        /// trailing picks the end (true) or start (false); slashon adds one slash if missing, or
        /// when false strips every repeated slash, so EnsureSlash("a//", true, false) gives "a" and
        /// EnsureSlash("b", false) gives "/b".
        /// </summary>
        public static string EnsureSlash(string content, bool trailing = true, bool slashon = true)
        {
            if (trailing)
            {
                if (slashon)
                {
                    if (!content.EndsWith("/"))
                    {
                        content += "/";
                    }
                }
                else
                {
                    if (content.EndsWith("/"))
                    {
                        content = content.TrimEnd('/');
                    }
                }
            }
            else
            {
                if (slashon)
                {
                    if (!content.StartsWith("/"))
                    {
                        content = "/" + content;
                    }
                }
                else
                {
                    if (content.StartsWith("/"))
                    {
                        content = content.TrimStart('/');
                    }
                }
            }

            return content;
        }

        public static string ConstructUri(params string[] strarray)
        {
            var strlist = strarray.Select(s => s.Trim('/')).ToArray();
            if (strlist.Length == 0)
            {
                return string.Empty;
            }
            strlist[0] = ConstructiCFMUrl(strlist[0]);
            return string.Join('/', strlist);
        }

        public static string ConstructiCFMUrl(string baseuri)
        {
            string protocol = "https://";
            string iCFMStructure = "api/index.php";

            // Both checks search anywhere in the base, ignoring case, so a base already holding
            // the scheme or script path gets no second copy.
            protocol = baseuri.Contains(protocol, StringComparison.OrdinalIgnoreCase) ? string.Empty : protocol;
            iCFMStructure = baseuri.Contains(iCFMStructure, StringComparison.OrdinalIgnoreCase) ? string.Empty : iCFMStructure;

            // A base that already holds the script path gets no trailing slash, so joined parts
            // don't meet in a double slash.
            return protocol + baseuri + (iCFMStructure.Length > 0 ? "/" + iCFMStructure : string.Empty);
        }

        public static HttpMethod ConvHttpMethod(this string verb)
        {
            HttpMethod method = HttpMethod.Get;

            // Matching ignores case, an unrecognised verb falls back to GET, and a null verb
            // throws.
            switch (verb.ToLower())
            {
                case "post":
                    method = HttpMethod.Post;
                    break;
                case "put":
                    method = HttpMethod.Put;
                    break;
                case "delete":
                    method = HttpMethod.Delete;
                    break;
                case "patch":
                    method = HttpMethod.Patch;
                    break;
                case "get":
                default:
                    method = HttpMethod.Get;
                    break;
            }

            return method;
        }

        public static Dictionary<string, string> ToDictionary(object ent)
        {
            // Round-trips through JSON, so numbers and booleans come back as their text; only flat
            // objects with scalar values fit a string map.
            string jsonresult = JsonConvert.SerializeObject(ent);
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonresult);
        }

        public static string DictToString(Dictionary<string, string> ent)
        {
            // Keys and values are URL-encoded, so {"a b": "1", "c": "x&y"} gives "a+b=1&c=x%26y".
            return string.Join('&', ent.Select(kvp => HttpUtility.UrlEncode(kvp.Key) + "=" + HttpUtility.UrlEncode(kvp.Value)));            
        }
        #endregion

        #region Mapper

        public static IEnumerable<APIResponse<FieldEntity>> ConvCalraliaAPIResp(IEnumerable<Labelqueuebase> lqdata)
        {
            var dataMapper = new DataMapper();

            return dataMapper.MapAPIResponse(lqdata);
        }
        #endregion

        #region Format

        public static string GenReference(string name)
        {
            // A four-character name holding "lib", such as "lib1", becomes "label1".
            if (name.Length == 4 && name.Contains("lib", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Replace("lib", "label", StringComparison.OrdinalIgnoreCase);
            }

            // A name already holding the template prefix and an underscore is returned as is;
            // otherwise "label1" becomes CLabelTemplate + "_label1".
            if (name.Split('_').Length >= 2 && name.Contains(Vars.CLabelTemplate + "_", StringComparison.OrdinalIgnoreCase))
            {
                return name;
            }

            return Vars.CLabelTemplate + "_" + name;
        }


        public static string DateTimeFormating(this DateTime dt)
        {
            return dt.ToString("dd-MMM-yyyy HH:mm");
        }

        public static bool IsDatetime(this object dt)
        {
            try
            {
                // Parses the ToString text with the current culture; null or any exception yields
                // false.
                return dt == null ? false : DateTime.TryParse(dt.ToString(), out _);
            }
            catch
            {
                return false;
            }
        }
        #endregion

    }
}
