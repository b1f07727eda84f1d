using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CryptSvc.Crypt;
using LabelPrint.Core.JsonLib;
using LabelPrint.Core.Library;
using LabelPrint.Core.Services;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Model.Entity;
using LabelPrint.Model.NetServiceModel;
using Logger.Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LabelPrint.Tests
{
    public class CoreTests
    {
        [Fact]
        public void CryptLibRefusesWithoutItsAccessKey()
        {
            var crypt = new CryptLib("CRYPT_KEY_PLACEHOLDER");
            Assert.Null(crypt.Encrypt("secret"));
            Assert.Null(crypt.Decrypt("c2VjcmV0"));
            Assert.Null(crypt.Decrypt(null));
            Assert.Null(CommonFuncs.CryptEnc("secret"));
        }

        [Fact]
        public void TemplateBindingFillsMappedAndRawNamesAndReportsMissingFields()
        {
            string html = "{{Title}} {{labelqueue.Client}} {{Product}}/{{library.Product}} {{Date}} {{SubTitle}} [{{Printer}}] {{companyname}} {{library.Depot}} {Barcode}";
            var resp = new APIResponse<FieldEntity> { Title = "Film", Client = "ACME", Product = "DVD", Date = new DateTime(2024, 3, 5, 14, 7, 0), Depot = "north", Barcode = "490" };

            List<string> missing = TemplateBinding.BindAPIResposeToHtml(ref html, resp);

            Assert.Equal($"Film ACME DVD/DVD {new DateTime(2024, 3, 5, 14, 7, 0):dd-MMM-yyyy HH:mm} {{{{SubTitle}}}} [] ACME north 490", html);
            Assert.Equal(new[] { Vars.CLibrary + ".SubTitle" }, missing);
        }

        [Fact]
        public void CommonFuncsBuildsUrisQueriesAndReferences()
        {
            Assert.Equal("https://host:1/api/index.php/config/many", CommonFuncs.ConstructUri("host:1", "/config/many/"));
            Assert.Equal("https://host/api/index.php/auth", CommonFuncs.ConstructUri("https://host", "auth"));
            Assert.Equal("https://host/api/index.php/config/7", CommonFuncs.ConstructUri("host/api/index.php", "config", "7"));
            Assert.Equal("a=1&b=x+y%26", CommonFuncs.DictToString(new Dictionary<string, string> { { "a", "1" }, { "b", "x y&" } }));
            Assert.Equal(Vars.CLabelTemplate + "_label1", CommonFuncs.GenReference("lib1"));
            Assert.Equal(Vars.CLabelTemplate + "_box", CommonFuncs.GenReference(Vars.CLabelTemplate + "_box"));
            Assert.Equal(Vars.CLabelTemplate + "_library", CommonFuncs.GenReference("library"));
            Assert.Equal(System.Net.Http.HttpMethod.Get, "unknown".ConvHttpMethod());
            Assert.False(((object)null).IsDatetime());
        }

        [Fact]
        public void DataMapperMapsQueueRows()
        {
            var row = new Labelqueuebase { labelqueueID = "7", companyname = "ACME", productname = "DVD", labeltype = "lib1", title = "Film", depot = "north", printed = "0" };
            var resp = new DataMapper().MapAPIResponse(new[] { row }).Single();
            Assert.Equal(("7", "ACME", "DVD", "lib1", "Film", "north", "0"), (resp.QueueID, resp.Client, resp.Product, resp.TemplateName, resp.Title, resp.Depot, resp.Printed));
            Assert.Equal("7", CommonFuncs.ConvCalraliaAPIResp(new[] { row }).Single().QueueID);
        }

        [Fact]
        public void LqParserFindsPlaceholdersAndGroups()
        {
            Assert.Equal(new[] { "Title", "library.weight" }, LqParser.ParseString("<b>{{Title}}</b> {{library.weight}}", @"\{\{[\S^}]*\}\}"));

            var groups = LqParser.ParseStringGroup("a1 b2 a3", new[] { @"a(\d)", @"b(\d)" }, "");
            Assert.Equal(new[] { "1", "3" }, groups[@"a(\d)"]);
            Assert.Equal(new[] { "2" }, groups[@"b(\d)"]);
            Assert.Empty(LqParser.ParseStringGroup("none", new[] { @"a(\d)" }, ""));
        }

        [Fact]
        public void JsonUtilityRoundTripsAndGivesNullOnBadText()
        {
            var json = new JsonUtility<Template>();
            var tp = new Template { TemplateName = "lib1", Width = 56, Height = 31, HtmlRaw = "<p/>" };
            Assert.Equal(tp, json.JsonToEntity(json.EntityToJson(tp)));
            Assert.Equal(new[] { tp }, json.JsonToEntities(json.EntitiesToJson(new List<Template> { tp })));
            Assert.Null(json.JsonToEntity("{not json"));
            Assert.Null(json.JsonToEntities("{\"a\":1}"));
            Assert.Null(json.JsonToEntities("null"));
        }

        [Fact]
        public async Task FileIOWritesReadsAndDeletes()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            Assert.True(await FileIO.WriteToFile(file, "hello"));
            Assert.Equal("hello", FileIO.ReadTextFile(file));
            Assert.True(FileIO.DeleteFile(file));
            Assert.Equal(string.Empty, FileIO.ReadTextFile(file));
            Assert.Throws<FileNotFoundException>(() => FileIO.ReadTextFile(file, false));
            Assert.False(await FileIO.WriteToFile(Path.Combine(file, "sub", "x.txt"), "x"));
        }

        [Fact]
        public async Task FileLoggerAppendsTimestampedLines()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            var logger = new FileLogger(file);
            await logger.LogError("first");
            await logger.LogError(new InvalidOperationException("second"));

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.Matches(@"^\(\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\): first$", lines[0]);
            Assert.EndsWith("): Error: second (type: System.InvalidOperationException)", lines[1]);
            File.Delete(file);
        }

        [Fact]
        public void TemplateEqualsComparesConfigIdOnlyWhenBothHaveOne()
        {
            Template Make(int id) => new Template { TemplateName = "a", Width = 1, Height = 2, HtmlRaw = "x", ConfigID = id };
            Assert.Equal(Make(0), Make(5));
            Assert.Equal(Make(5), Make(5));
            Assert.NotEqual(Make(5), Make(6));
            Assert.NotEqual(Make(5), new Template { TemplateName = "a", Width = 1, Height = 3, HtmlRaw = "x", ConfigID = 5 });
            Assert.False(Make(0).Equals(null));
        }

        [Fact]
        public void DynamicFuncTurnsEntitiesIntoFormText()
        {
            var user = new LabelPrint.Model.UserModel.UserCredential { username = "a b", password = "p&q" };
            Assert.Equal("username=a+b&password=p%26q", DynamicFunc<LabelPrint.Model.UserModel.UserCredential>.ConvEntityToString(user));
            Assert.Equal(new Dictionary<string, string> { { "Key", "k" }, { "Value", "" } }, DynamicFunc<FieldHolder>.ConvEntityToDict(new FieldHolder { Key = "k" }));
        }

        public class FieldHolder
        {
            public string Key;
            public string Value;
        }
    }
}
