/*
 * Holds a response whose success flag and message are nullable, with its data left untyped.
 */
using Newtonsoft.Json;

namespace LabelPrint.Model.NetServiceModel
{
    public class CalraliaResp
    {
        public bool? success { get; set; }
        public object data { get; set; }
        public string? message { get; set; }
    }
}
