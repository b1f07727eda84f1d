/*
 * Declares service connection settings: a base URI, route strings for auth, queue, queue deletion
 * and templates, plus credentials, tokens, a depot name and a StartApiPoll flag.
 */
namespace LabelPrint.Model.ConfigModel
{
    public interface IServiceConfig
    {
        string APIBaseUri { get; set; }
        string APIAuthRoute { get; set; }
        string APIQueueRoute { get; set; }
        string APIQueueDeleteRoute { get; set; }
        string APITemplateRoute { get; set; }
        string APITemplateUpdateRoute { get; set; }
        string AuthCode { get; set; }
        string RefreshToken { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Depot { get; set; }
        bool StartApiPoll { get; set; }
    }
}
