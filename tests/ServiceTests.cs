using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using APIClient.Library;
using CryptSvc.Crypt;
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Model.Entity;
using LabelPrint.Model.UserModel;
using LabelPrint.Services;
using Newtonsoft.Json;
using Xunit;

namespace LabelPrint.Tests
{
    [Collection("service")]
    public class ServiceTests
    {
        private readonly ServiceFixture service;

        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
            service.SignIn();
        }

        [Fact]
        public async Task AuthenticateUserGivesATokenOrTheServicesMessage()
        {
            var apiConfigService = new ApiConfigService(new CryptLib("CRYPT_KEY_PLACEHOLDER"), new APIProcCALRALIA<UserCredential>());
            string authUri = CommonFuncs.ConstructUri(service.BaseUri, "auth/login");

            JWT good = await apiConfigService.AuthenticateUser(new UserCredential { username = "clerk", password = "clerk123" }, authUri);
            Assert.Matches("^[a-zA-Z0-9]{32}$", good.AccessToken);
            Assert.Equal("2", good.CetauserID);

            JWT bad = await apiConfigService.AuthenticateUser(new UserCredential { username = "clerk", password = "wrong" }, authUri);
            Assert.Equal("", bad.AccessToken);
            Assert.Equal("Invalid username or password", bad.Message);
        }

        [Fact]
        public async Task RefreshTokenStaysBehindTheCryptAccessKey()
        {
            var apiConfigService = new ApiConfigService(new CryptLib("CRYPT_KEY_PLACEHOLDER"), new APIProcCALRALIA<UserCredential>());
            Vars.gApiConfig.Password = apiConfigService.Crypt.Encrypt("admin123");
            Vars.gApiConfig.AuthCode = "";

            Assert.False(await apiConfigService.RefreshToken());
            Assert.Equal("", Vars.gApiConfig.AuthCode);
        }

        [Fact]
        public async Task SaveApiConfigWritesTheSettingsFile()
        {
            var apiConfigService = new ApiConfigService(new CryptLib("CRYPT_KEY_PLACEHOLDER"), new APIProcCALRALIA<UserCredential>());
            Assert.True(await apiConfigService.SaveApiConfig(Vars.gApiConfig));

            var saved = JsonConvert.DeserializeObject<ServiceConfig>(File.ReadAllText(Path.Combine(FileIO.UserDataPath, "APIConfig.json")));
            Assert.Equal((service.BaseUri, Vars.gApiConfig.AuthCode), (saved.APIBaseUri, saved.AuthCode));
        }

        [Fact]
        public async Task TemplatesAreCreatedListedReadUpdatedAndDeleted()
        {
            var api = new ApiServiceBase<Template>();
            var tp = new Template { TemplateName = "crud", Width = 60, Height = 40, HtmlRaw = "<p>{{Title}}</p>" };

            Assert.True(await api.CreateTemplate(tp));
            var listed = (await api.GetTemplates()).Cast<Template>().Single(t => t.TemplateName == "crud");
            Assert.True(listed.ConfigID > 0);
            Assert.Equal(tp, listed);

            var byName = (Template)await new ApiServiceBase<Template>().GetTemplate("crud");
            var byId = (Template)await new ApiServiceBase<Template>().GetTemplate(listed.ConfigID);
            Assert.Equal(listed.ConfigID, byName.ConfigID);
            Assert.Equal(tp.HtmlRaw, byId.HtmlRaw);

            listed.HtmlRaw = "<p>{{Client}}</p>";
            Assert.True(await api.UpdateTemplate(listed));
            Assert.Equal("<p>{{Client}}</p>", ((Template)await new ApiServiceBase<Template>().GetTemplate("crud")).HtmlRaw);

            Assert.True(await api.DeleteTemplate("crud"));
            Assert.Null(await new ApiServiceBase<Template>().GetTemplate("crud"));
            Assert.DoesNotContain(await api.GetTemplates(), t => t.TemplateName == "crud");
        }

        [Fact]
        public async Task SyncTemplatesMergesAndSyncPrinterConfigDbReplaces()
        {
            var api = new ApiServiceBase<Template>();
            await api.CreateTemplate(new Template { TemplateName = "sync", Width = 56, Height = 31, HtmlRaw = "server" });
            var local = new Template { TemplateName = "localonly", Width = 10, Height = 10, HtmlRaw = "local" };
            Vars.gPrinterConfig.Templates = new List<Template> { local, new Template { TemplateName = "sync", Width = 56, Height = 31, HtmlRaw = "old" } };

            Assert.True(await LqSync.SyncTemplates(api));
            Assert.Contains(local, Vars.gPrinterConfig.Templates);
            Assert.Equal("server", Vars.gPrinterConfig.Templates.Single(t => t.TemplateName == "sync").HtmlRaw);
            var written = JsonConvert.DeserializeObject<PrinterConfig>(File.ReadAllText(Path.Combine(FileIO.UserDataPath, "PrinterConfig.json")));
            Assert.Contains(written.Templates, t => t.TemplateName == "sync" && t.HtmlRaw == "server");

            Assert.True(await LqSync.SyncPrinterConfigDb(api, true, false));
            Assert.DoesNotContain(local, Vars.gPrinterConfig.Templates);
            Assert.Contains(Vars.gPrinterConfig.Templates, t => t.TemplateName == "sync");
            await api.DeleteTemplate("sync");
        }

        [Fact]
        public async Task PrinterConfigIsCreatedOnceThenUpdated()
        {
            var api = new ApiServiceBase<Template>();
            var north = new LQPrinterBase { LabelQueue = "north" };
            north.Labels["lib1"] = new PrinterBase { PrinterName = "P1" };
            Assert.True(await api.CreatePrinterConfig(new List<LQPrinterBase> { north }));
            int id = await api.ReferenceToID(Vars.CPrinterConfigRef);
            Assert.True(id > 0);

            var south = new LQPrinterBase { LabelQueue = "south" };
            south.Labels["lib2"] = new PrinterBase { PrinterName = "P2", Feed = "Tray 2" };
            Assert.True(await api.CreatePrinterConfig(new List<LQPrinterBase> { north, south }));
            Assert.Equal(id, await api.ReferenceToID(Vars.CPrinterConfigRef));

            var found = await api.GetPrinterConfig("south");
            Assert.Equal(("P2", "Tray 2"), (found.Labels["lib2"].PrinterName, found.Labels["lib2"].Feed));
            Assert.Null(await api.GetPrinterConfig("east"));
        }

        [Fact]
        public async Task LabelQueueIsListedMarkedPrintedAndBound()
        {
            var api = new ApiServiceBase<FieldEntity>();
            Assert.Equal(new[] { "north", "south" }, await api.GetQueueNames());

            var unprinted = (await api.GetQueues(queuename: "south")).ToList();
            Assert.Equal(new[] { "3" }, unprinted.Select(q => q.QueueID));
            Assert.Equal(new[] { "1", "2" }, (await api.GetQueues(queuename: "north", pullAll: true)).Select(q => q.QueueID));

            var record = (APIResponse<FieldEntity>)unprinted[0];
            string html = await api.ParseFeildsAndBind("{{Title}}|{{Client}}|{{library.weight}}|{{shelf}}|{{library.received}}|{{library.missing}}", record);
            Assert.Equal($"Spring Notes|ACME Media|2.0 kg|C-7|{new DateTime(2024, 5, 18, 16, 45, 0).DateTimeFormating()}|", html);

            Assert.True(await api.DeleteQueue("3"));
            Assert.Empty(await api.GetQueues(queuename: "south"));
        }

        [Fact]
        public async Task ABadTokenIsClearedAndRaisesUnauthorized()
        {
            Vars.gApiConfig.AuthCode = "expired";
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => new ApiServiceBase<Template>().GetTemplates());
            Assert.Equal(string.Empty, Vars.gApiConfig.AuthCode);
        }
    }
}
