/*
 * Turns an entity into string pairs, either by reflecting over its public instance fields or, for
 * the url-encoded form, through the JSON round-trip in CommonFuncs.ToDictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;

namespace LabelPrint.Core.Library
{
    public class DynamicFunc<T> where T : class
    {
        /// <summary>
        /// Reads fields only, not properties, and a null field becomes an empty string.
        /// </summary>
        public static Dictionary<string, string> ConvEntityToDict(T ent)
        {
            var items = new Dictionary<string, string>();
            // fields
            foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                string name = fi.Name;
                string value = (fi.GetValue(ent) ?? "").ToString();


                items.Add(name, value);
            }

            return items;
        }

        public static string ConvEntityToString(T ent)
        {
            var items = CommonFuncs.ToDictionary(ent);
            
            return string.Join('&', items.Select(kvp => HttpUtility.UrlEncode(kvp.Key) + "=" + HttpUtility.UrlEncode(kvp.Value)));
        }
    }




}
