using LabelPrint.Model.ConfigModel;
using LabelPrint.Model.UserModel;
using System.Threading.Tasks;

namespace LabelPrint.Library
{
    internal interface IApiConfig
    {
        Task<JWT> AuthenticateUser(UserCredential user, string authUri);
        Task<bool> RefreshToken();
        Task<bool> SaveApiConfig(ServiceConfig apiconfig);
    }
}
