/*
 * Implements IServiceDS with JSON accept and content types, the Bearer scheme and the GET verb as
 * defaults, while Uri and AuthCode start unset.
 */
using System;
using System.Collections.Generic;

namespace LabelPrint.Model.Entity
{
    public class ServiceDS : IServiceDS
    {
            public string Uri { get; set; }

            public string Accept { get; set; } = "application/json";

            public string AuthCode { get; set; }

            public string AuthScheme { get; set; } = "Bearer";

            public string HttpVerb { get; set; } = "GET";

            public string Content_Type { get; set; } = "application/json";

            /// <summary>
            /// Params and KVP start null rather than empty, so readers must check them before
            /// iterating.
            /// </summary>
            public List<FieldEntity> Params { get; set; } = null;

            public Dictionary<string, string> KVP { get; set; } = null;
    }
}
