using APIClient.Library;
using LabelPrint.Model.Entity;
using LabelPrint.Model.UserModel;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using CryptSvc.Crypt;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Core.Library;
using System.IO;
using System.Net.Http;
using System.Net;

namespace LabelPrint.Library
{
    /// <summary>
    /// Signs in to the server and keeps the resulting access token in APIConfig.json.
    /// </summary>
    internal class ApiConfigService : IApiConfig
    {
        public ApiConfigService(CryptLib crypt, IAPIProc<UserCredential> api)
        {
            this.Crypt = crypt;
            this.Api = api;
        }

        public CryptLib Crypt { get; set; }

        public IAPIProc<UserCredential> Api { get; set; }

        /// <summary>
        /// A non-200 response yields a JWT carrying only the response body in Message. Callers must
        /// therefore check AccessToken, not just null.
        /// </summary>
        public async Task<JWT> AuthenticateUser(UserCredential user, string authUri)
        {
            JWT jwt = null;

            ServiceDS svcds = new() { Uri = authUri, HttpVerb = "POST", Content_Type = Api.ContentType };
            HttpResponseMessage response = await Api.PostRequest(svcds, user);
            string contents = response.Content.ReadAsStringAsync().Result;

            if (response.StatusCode == HttpStatusCode.OK)
            {                
                jwt = JsonConvert.DeserializeObject<JWT>(contents);
            }
            else
            {
                jwt = new() { Message = contents};
            }

            return jwt;
        }

        /// <summary>
        /// Signs in again with the stored username and decrypted password. On success the token
        /// goes into Vars.gApiConfig.AuthCode and is saved. Returns false when the password can't be
        /// decrypted or no token comes back.
        /// </summary>
        public async Task<bool> RefreshToken()
        {
            UserCredential user = new()
            {
                username = Vars.gApiConfig.Username,
                password = Crypt.Decrypt(Vars.gApiConfig.Password),
            };
            // Null: CryptLib refused or could not decrypt, so there is no password to sign in with.
            if (user.password == null)
            {
                return false;
            }

            string authUri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APIAuthRoute);
            JWT jwt = await AuthenticateUser(user, authUri);
            if (jwt == null || string.IsNullOrEmpty(jwt.AccessToken))
            {
                return false;
            }

            Vars.gApiConfig.AuthCode = jwt.AccessToken;
            return await SaveApiConfig(Vars.gApiConfig);
        }

        /// <summary>
        /// Overwrites APIConfig.json in the user data folder and returns the result of that write.
        /// </summary>
        public async Task<bool> SaveApiConfig(ServiceConfig apiconfig)
        {
            string contents = JsonConvert.SerializeObject(Vars.gApiConfig);
            return await FileIO.WriteToFile(Path.Combine(FileIO.UserDataPath, "APIConfig.json"), contents, true);
        }

    }
}
