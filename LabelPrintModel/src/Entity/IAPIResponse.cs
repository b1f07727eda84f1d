/*
 * Declares a label response contract whose properties carry Newtonsoft JsonProperty names, binding
 * readable C# names to lowercase keys such as labelqueueID and labeltype.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LabelPrint.Model.Entity
{
    public interface IAPIResponse<T> where T : class
    {
        [JsonProperty("companyname")]
        string Client { get; set; }
        [JsonProperty("productname")]
        string Product { get; set; }
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("cdate")]
        DateTime? Date { get; set; }
        [JsonProperty("barcode")]
        string Barcode { get; set; }
        /// <summary>
        /// ResultSet has no JsonProperty attribute, so it falls back to the serializer's default
        /// naming.
        /// </summary>
        IEnumerable<T> ResultSet { get; set; }
        [JsonProperty("labelqueueID")]
        string QueueID { get; set; }
        /// <summary>
        /// TemplateName is bound to the labeltype key, not to a key named after templates.
        /// </summary>
        [JsonProperty("labeltype")]
        string TemplateName { get; set; }
        [JsonProperty("printed")]
        string Printed { get; set; }
        [JsonProperty("subtitle")]
        string SubTitle { get; set; }
        [JsonProperty("videostandard")]
        string VideoStandard { get; set; }
        [JsonProperty("projectnumber")]
        string ProjectNumber { get; set; }
        [JsonProperty("depot")]
        string Depot { get; set; }
        [JsonProperty("labelnotes")]
        string LabelNotes { get; set; }
        [JsonProperty("printer")]
        string Printer { get; set; }
    }
}
