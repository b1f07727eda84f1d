namespace LabelPrint.Model.UserModel
{
    /// <summary>
    /// Sign-in fields, sent as the form fields "username" and "password".
    /// </summary>
    public class UserCredential
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}
