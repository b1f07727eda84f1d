using System;
using System.Windows.Forms;
using APIClient.Library;
using CryptSvc.Crypt;
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.UserModel;

namespace LabelPrint.Views
{
    /// <summary>
    /// Edits the service settings and signs in with them. Only when the service gives a token are
    /// the settings, the token and the password (through ApiConfigService.Crypt, as RefreshToken
    /// reads it) stored in Vars.gApiConfig and saved to APIConfig.json; else the service's message
    /// is shown and the dialog stays open.
    /// </summary>
    public partial class APIConfigForm : Form
    {
        public APIConfigForm()
        {
            InitializeComponent();
        }

        private void APIConfigForm_Load(object sender, EventArgs e)
        {
            txtBaseUri.Text = Vars.gApiConfig.APIBaseUri;
            txtAuthRoute.Text = Vars.gApiConfig.APIAuthRoute;
            txtQueueRoute.Text = Vars.gApiConfig.APIQueueRoute;
            txtQueueDeleteRoute.Text = Vars.gApiConfig.APIQueueDeleteRoute;
            txtUsername.Text = Vars.gApiConfig.Username;
            txtDepot.Text = Vars.gApiConfig.Depot;
        }

        private async void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                btnOK.Enabled = false;
                ApiConfigService apiConfigService = new(new CryptLib("CRYPT_KEY_PLACEHOLDER"), new APIProcCALRALIA<UserCredential>());
                UserCredential user = new() { username = txtUsername.Text, password = txtPassword.Text };
                JWT jwt = await apiConfigService.AuthenticateUser(user, CommonFuncs.ConstructUri(txtBaseUri.Text, txtAuthRoute.Text));
                if (string.IsNullOrEmpty(jwt?.AccessToken))
                {
                    ErrLogger.ShowMessage(jwt?.Message ?? "Sign-in failed.", "API Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    return;
                }

                Vars.gApiConfig.APIBaseUri = txtBaseUri.Text;
                Vars.gApiConfig.APIAuthRoute = txtAuthRoute.Text;
                Vars.gApiConfig.APIQueueRoute = txtQueueRoute.Text;
                Vars.gApiConfig.APIQueueDeleteRoute = txtQueueDeleteRoute.Text;
                Vars.gApiConfig.Username = txtUsername.Text;
                Vars.gApiConfig.Password = apiConfigService.Crypt.Encrypt(txtPassword.Text);
                Vars.gApiConfig.Depot = txtDepot.Text;
                Vars.gApiConfig.AuthCode = jwt.AccessToken;
                Vars.gApiConfig.RefreshToken = jwt.RefreshToken;
                await apiConfigService.SaveApiConfig(Vars.gApiConfig);

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
            finally
            {
                btnOK.Enabled = true;
            }
        }
    }
}
