using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using APIClient.Library;
using CryptSvc.Crypt;
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Model.UserModel;
using Xunit;

namespace LabelPrint.Tests
{
    /// <summary>
    /// Starts the label-queue service stand-in (stubs/LabelQueueService) on a free localhost port and
    /// points Vars.gApiConfig and FileIO.UserDataPath at it and at a temporary folder.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly Process service;

        public ServiceFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/LabelQueueService"));
            service = Process.Start(new ProcessStartInfo("dotnet", $"bin/Debug/net10.0/LabelQueueService.dll --urls https://localhost:{port}")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            service.BeginOutputReadLine();
            for (int i = 0; i < 60 && !Answers(port); i++) Thread.Sleep(500);

            BaseUri = "localhost:" + port;
            FileIO.UserDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "labelprint-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        public string BaseUri { get; }

        /// <summary>
        /// Fresh settings for the depot "north", signed in as the stand-in's admin.
        /// </summary>
        public void SignIn()
        {
            Vars.gApiConfig = new ServiceConfig
            {
                APIBaseUri = BaseUri,
                APIAuthRoute = "auth/login",
                APIQueueRoute = "labelqueue/many",
                APIQueueDeleteRoute = "labelqueue/update",
                Username = "admin",
                Depot = "north",
            };
            Vars.gPrinterConfig = new PrinterConfig();
            var apiConfigService = new ApiConfigService(new CryptLib("CRYPT_KEY_PLACEHOLDER"), new APIProcCALRALIA<UserCredential>());
            JWT jwt = apiConfigService.AuthenticateUser(new UserCredential { username = "admin", password = "admin123" },
                CommonFuncs.ConstructUri(BaseUri, "auth/login")).Result;
            Vars.gApiConfig.AuthCode = jwt.AccessToken;
        }

        private static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("localhost", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            service.Kill();
            service.WaitForExit(5000);
            Directory.Delete(FileIO.UserDataPath, true);
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
