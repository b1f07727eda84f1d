/*
 * Maps the snake_case JSON keys of a token response to properties; AccessToken starts empty and
 * TokenType starts as bearer, while the refresh token and message are nullable.
 */
using Newtonsoft.Json;

namespace LabelPrint.Model.UserModel
{
    public class JWT
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; } = "";

        [JsonProperty("refresh_token")]
        public string? RefreshToken { get; set; }

        [JsonProperty("cuser")]
        public string CetauserID { get; set; }

        [JsonProperty("message")]
        public string? Message { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; } = "bearer";
    }
}
