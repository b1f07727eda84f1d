/*
 * Implements IServiceConfig as plain settings; only the two template routes have defaults, and the
 * rest stay null, or false for StartApiPoll, until assigned.
 */
namespace LabelPrint.Model.ConfigModel
{
    public class ServiceConfig : IServiceConfig
    {
        public string APIBaseUri { get; set; }
        public string APIAuthRoute { get; set; }
        public string APIQueueRoute { get; set; }
        public string APIQueueDeleteRoute { get; set; }
        /// <summary>
        /// These two routes begin with a slash and are stored separately from APIBaseUri.
        /// </summary>
        public string APITemplateRoute { get; set; } = "/config/many";
        public string APITemplateUpdateRoute { get; set; } = "/config/update";
        public string Username { get; set; }
        public string Password { get; set; }
        public string AuthCode { get; set; }
        public string Depot { get; set; }
        public string RefreshToken { get; set; }
        public bool StartApiPoll { get; set; }
    }
}
