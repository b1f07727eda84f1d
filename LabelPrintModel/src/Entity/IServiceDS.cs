/*
 * Declares one HTTP request description: target URI, accept and content types, auth code and
 * scheme, verb, plus a FieldEntity list and a string map.
 */
using System;
using System.Collections.Generic;

namespace LabelPrint.Model.Entity
{
    public interface IServiceDS
    {
        string Uri { get; set; }
        string Accept { get; set; }
        string Content_Type { get; set; }
        string AuthCode { get; set; }
        string AuthScheme { get; set; }
        string HttpVerb { get; set; }
        List<FieldEntity> Params { get; set; }
        Dictionary<string, string> KVP { get; set; }
    }
}
