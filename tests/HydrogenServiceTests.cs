using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Win32;
using Spring.Context.Support;
using Xunit;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Helpers;
using ZalviRa.Elements.Hydrogen.Service;
using ZalviRa.Elements.Hydrogen.Service.Sync;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class HydrogenServiceTests
    {
        // Services come from the program's object definitions and run as the program runs them:
        // through TxProcessor, in a session and transaction over dashboard.sq3.
        internal static T Call<T>(string service, Func<object, T> work)
        {
            if (Utility.TxProcessor.ApplicationContext == null)
                Utility.TxProcessor.ApplicationContext = new XmlApplicationContext("objects.xml");
            T result = default(T);
            Utility.TxProcessor.Add(service, (s, args) => result = work(s));
            return result;
        }

        internal static Accounts NewAccount(string password)
        {
            var account = new Accounts { Email = Guid.NewGuid() + "@example.com", Name = "local", MothershipId = 7 };
            account.SetPassword(password);
            Call("AccountService", s => ((IAccountService)s).Create(account));
            return account;
        }

        [Fact]
        public void AccountServiceGivesTheAccountForItsPasswordOnly()
        {
            var account = NewAccount("s3cret");

            Assert.Equal(account.Id, Call("AccountService", s => ((IAccountService)s).GetAccount(account.Email, "s3cret")).Id);
            Assert.Null(Call("AccountService", s => ((IAccountService)s).GetAccount(account.Email, "S3cret")));
        }

        [Fact]
        public void ContentServiceFindsSavedContentByGuidAndByTag()
        {
            string guid = Guid.NewGuid().ToString();
            var tag = new ContentTag { Value = "oak-" + guid };
            Call("ContentTagService", s => ((IContentTagService)s).Create(tag));
            var content = new Contents { Guid = guid, Title = "Oak" };
            content.Tags.Add(new ContentToTag { Content = content, ContentTag = tag });
            Call("ContentService", s => ((IContentService)s).Create(content));

            Assert.Equal(content.Id, Call("ContentService", s => ((IContentService)s).GetContentByGuid(guid)).Id);
            Assert.Equal(content.Id, Assert.Single(Call("ContentService", s => ((IContentService)s).GetByTag(tag.Value))).Id);
        }

        [Fact]
        public void ContentIdentityServiceFindsContentByTheHashOfItsFile()
        {
            var file = new FileInfo(Path.GetTempFileName());
            File.WriteAllText(file.FullName, Guid.NewGuid().ToString());
            var content = new Contents { Guid = Guid.NewGuid().ToString() };
            Call("ContentIdentityService", s => { ((IContentIdentityService)s).ComputeHash(content, file, IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5); return 0; });
            Call("ContentService", s => ((IContentService)s).Create(content));

            Assert.Equal(content.Id, Call("ContentIdentityService", s => ((IContentIdentityService)s).FindContent(file, IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5)).Id);
            Assert.Null(Call("ContentIdentityService", s => ((IContentIdentityService)s).FindContent(file, IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.SHA256)));
        }

        [Fact]
        public void RegistryServiceReportsTheApplicationWhoseVendorKeyIsInstalled()
        {
            // Mono's registry keeps key names in lower case, so the names are lower case here.
            string vendor = "vendor" + Guid.NewGuid().ToString("N");
            Registry.LocalMachine.CreateSubKey(@"Software\" + vendor + @"\modeler\2.0").Close();
            try
            {
                var installed = new ClientApplications { Provider = vendor, Application = "modeler", Version = "2.0" };
                var absent = new ClientApplications { Provider = vendor, Application = "modeler", Version = "3.0" };
                Call("RegistryService", s => ((IRegistryService)s).Create(installed));
                Call("RegistryService", s => ((IRegistryService)s).Create(absent));

                var statuses = Call("RegistryService", s => ((IRegistryService)s).GetAllClientStatuses());
                Assert.Contains(statuses, x => x.Id == installed.Id);
                Assert.DoesNotContain(statuses, x => x.Id == absent.Id);
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(@"Software\" + vendor); }
        }

        [Fact]
        public async Task PostPerformancesSendsALoggedActionToTheReportServerAndMarksItReported()
        {
            int port = DownloaderTests.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var received = Task.Run(() =>
            {
                // The first upload is refused (status 0), the second accepted.
                string request = null;
                foreach (string status in new[] { "0", "1" })
                {
                    var context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] reply = System.Text.Encoding.ASCII.GetBytes("<zalvira><response><status>" + status + "</status><message>ok</message><data/></response></zalvira>");
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    request = context.Request.Url.AbsolutePath + "?" + body;
                }
                return request;
            });

            // The upload reads URL_ServiceRoot from the configuration and the application's name
            // from the entry assembly, so it runs in a domain that has both.
            AppDomain domain = ProgramDomain("<add key=\"URL_ServiceRoot\" value=\"http://127.0.0.1:" + port + "/\"/>"
                + "<add key=\"WEBSERVICE_user\" value=\"\"/><add key=\"WEBSERVICE_key\" value=\"\"/>");
            try
            {
                domain.DoCallBack(LogAndPostASearch);
                Assert.False((bool)domain.GetData("reportedWhenRefused"));
                Assert.True((bool)domain.GetData("reported"));
            }
            finally { AppDomain.Unload(domain); listener.Stop(); }

            string[] request = (await received).Split('?');
            Assert.Equal("/Service/Call", request[0]);
            var form = HttpUtility.ParseQueryString(request[1]);
            Assert.Equal("report", form["action"]);
            Assert.Contains("walnut", SecurityHelper.Decrypt(form["data"], SecurityHelper.KEY));
        }

        private static void LogAndPostASearch()
        {
            var user = NewAccount("pw");
            int id = Call("ReportService", s => ((IReportService)s).LogAction(new SearchReport { SearchTerm = "walnut", User = user }));
            Call("ReportService", s => { ((IReportService)s).PostPerformances(user); return 0; });
            AppDomain.CurrentDomain.SetData("reportedWhenRefused", Call("ReportService", s => ((IReportService)s).GetReport(id).IsReported));
            Call("ReportService", s => { ((IReportService)s).PostPerformances(user); return 0; });
            AppDomain.CurrentDomain.SetData("reported", Call("ReportService", s => ((IReportService)s).GetReport(id).IsReported));
        }

        /// <summary>
        /// A domain with the given appSettings and an entry assembly, as a started program has.
        /// Once System.Web is in use, Mono reads the settings from the entry assembly's .config in
        /// the base folder, so both are written there. sections are further configuration sections.
        /// </summary>
        internal static AppDomain ProgramDomain(string appSettings, string sections = "")
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string config = Path.Combine(dir, "ServicesProgram.exe.config");
            File.WriteAllText(config, "<configuration><appSettings>" + appSettings + "</appSettings>" + sections + "</configuration>");
            var program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ServicesProgram"), AssemblyBuilderAccess.Save, dir);
            var type = program.DefineDynamicModule("ServicesProgram", "ServicesProgram.exe").DefineType("Program");
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("ServicesProgram.exe");

            var domain = AppDomain.CreateDomain("ServicesProgram", null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = config });
            domain.ExecuteAssembly(Path.Combine(dir, "ServicesProgram.exe"));
            return domain;
        }
    }
}
