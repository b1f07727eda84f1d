using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using APIClient.Library;
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.Entity;
using LabelPrint.Model.UserModel;
using LabelPrint.Services;
using LabelPrint.Views;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;

namespace LabelPrint.Tests
{
    public class AppTests
    {
        [Fact]
        public void FindExecutableAndFindAssociatedExecutableFileAgree()
        {
            // Flush writes the keys to Mono's registry files, where the native FindExecutable reads them.
            using (var ext = Registry.ClassesRoot.CreateSubKey(".lptest")) { ext.SetValue("", "LpTestFile"); ext.Flush(); }
            using (var cmd = Registry.ClassesRoot.CreateSubKey(@"LpTestFile\shell\open\command")) { cmd.SetValue("", "\"/opt/lp & co/viewer\" \"%1\""); cmd.Flush(); }
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lptest");
            string other = Path.ChangeExtension(file, ".lpnone");
            File.WriteAllText(file, "");
            File.WriteAllText(other, "");
            try
            {
                var result = new StringBuilder(255);
                Assert.True(MainClass.FindExecutable(file, null, result) > 32);
                Assert.Equal("/opt/lp & co/viewer", result.ToString());
                Assert.Equal("\"/opt/lp & co/viewer\" \"%1\"", MainClass.FindAssociatedExecutableFile(file));

                Assert.Equal(2, MainClass.FindExecutable(file + ".gone", null, result));
                Assert.Equal(31, MainClass.FindExecutable(other, null, result));
                Assert.Throws<Exception>(() => MainClass.FindAssociatedExecutableFile(other));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(".lptest");
                Registry.ClassesRoot.DeleteSubKeyTree("LpTestFile");
                File.Delete(file);
                File.Delete(other);
            }
        }

        [Fact]
        public void TheLabelTabShowsAnAddressOnceItIsWhole()
        {
            using (var form = new LabelForm(Vars.TabIndexEnum.Label))
            {
                T Field<T>(string name) => (T)typeof(LabelForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var box = Field<RichTextBox>("rtxthtml");
                // Each keystroke changes the text: a partly typed address is passed over.
                box.Text = "http";
                box.Text = "https://localhost/label";
                Assert.Equal(new Uri("https://localhost/label"), Field<WebView2>("wvLabel").Source);
            }
        }

        [Fact]
        public void ErrLoggerWritesToTheEventLog()
        {
            FileIO.UserDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            ErrLogger.LogMessage("printer offline");
            ErrLogger.LogMessage(new TimeoutException("service slow"));

            string[] lines = File.ReadAllLines(Path.Combine(FileIO.UserDataPath, "EventLogger.txt"));
            Assert.EndsWith("): printer offline", lines[0]);
            Assert.EndsWith("): Error: service slow (type: System.TimeoutException)", lines[1]);
        }

        [Fact]
        public void MediaSvcTurnsImagesIntoBase64AndBack()
        {
            var media = new MediaSvc();
            using (var bmp = new Bitmap(3, 2))
            {
                string b64 = media.ConvImageToBase64(bmp);
                using (Image back = media.ConvBase64ToImage(b64))
                    Assert.Equal(new Size(3, 2), back.Size);
                Assert.Equal(b64, media.ConvImageToBase64(Convert.FromBase64String(b64)));
            }
            Assert.Null(media.ConvBase64ToImage("not an image"));
        }

        [Fact]
        public async Task APIProcListsReadsPostsSendsAndSignsIn()
        {
            using (var listener = new HttpListener())
            {
                int port = new Random().Next(20000, 30000);
                string url = $"http://localhost:{port}/";
                listener.Prefixes.Add(url);
                listener.Start();
                _ = Task.Run(() => Serve(listener));

                ServiceDS At(string path, string verb = "GET") => new ServiceDS { Uri = url + path, HttpVerb = verb };
                var api = new APIProc<FieldEntity>();

                Assert.Equal(new[] { "a", "b" }, (await api.GetRequest(At("list"))).Select(f => f.Key));
                Assert.Equal("k", (await api.GetRequest(At("one"))).Single().Key);
                Assert.Equal("v", (await api.GetRequestOne(At("one"))).Value);
                Assert.Equal("{\"Key\":\"k\",\"Value\":\"v\"}", await api.GetRequestJson(At("one")));

                var posted = Echo(await api.PostRequest(At("echo"), new FieldEntity { Key = "x" }));
                Assert.Equal(("POST", "x"), (posted.Key, JsonConvert.DeserializeObject<FieldEntity>(posted.Value).Key));
                var sent = Echo(await api.SendRequest(At("echo", "PUT"), new FieldEntity { Key = "y" }));
                Assert.Equal(("PUT", "y"), (sent.Key, JsonConvert.DeserializeObject<FieldEntity>(sent.Value).Key));

                var basicApi = new APIProc<UserCredential>();
                var user = new UserCredential { username = "ab", password = "cd" };
                var basic = await basicApi.AuthenticationBasic(new ServiceDS { Uri = url + "echo", AuthScheme = "Basic", Accept = "" }, user);
                Assert.Equal("Basic YWI6Y2Q=", Echo(basic).Type);

                // A 401 is passed on: raised by the reads, as the status of the others.
                await Assert.ThrowsAsync<UnauthorizedAccessException>(() => api.GetRequest(At("denied")));
                await Assert.ThrowsAsync<UnauthorizedAccessException>(() => api.GetRequestJson(At("denied")));
                Assert.Equal(HttpStatusCode.Unauthorized, (await api.SendRequest(At("denied", "PUT"), null)).StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, (await basicApi.AuthenticationBasic(new ServiceDS { Uri = url + "denied", AuthScheme = "Basic" }, user)).StatusCode);

                // The token client: a 401 on a request that carried a token clears it too.
                Vars.gApiConfig.AuthCode = "expired";
                await Assert.ThrowsAsync<UnauthorizedAccessException>(() =>
                    new APIProcCALRALIA<FieldEntity>().GetRequestJson(new ServiceDS { Uri = url + "denied", AuthCode = "expired" }));
                Assert.Equal(string.Empty, Vars.gApiConfig.AuthCode);
                listener.Stop();
            }
        }

        private static FieldEntity Echo(System.Net.Http.HttpResponseMessage response) =>
            JsonConvert.DeserializeObject<FieldEntity>(response.Content.ReadAsStringAsync().Result);

        /// <summary>
        /// list and one answer fixed rows, denied answers 401, anything else echoes the method, body and Authorization header.
        /// </summary>
        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                string path = ctx.Request.Url.AbsolutePath.Trim('/');
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                string answer = path == "list" ? "[{\"Key\":\"a\"},{\"Key\":\"b\"}]"
                    : path == "one" ? "{\"Key\":\"k\",\"Value\":\"v\"}"
                    : JsonConvert.SerializeObject(new FieldEntity { Key = ctx.Request.HttpMethod, Value = body, Type = ctx.Request.Headers["Authorization"] });
                ctx.Response.StatusCode = path == "denied" ? 401 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(path == "denied" ? "" : answer);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }
    }
}
