using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Web
{
    /// <summary>
    /// One web app served by web/serve.sh (nginx in front of fastcgi-mono-server4, both on 127.0.0.1 and free ports)
    /// for the tests of one class; test.sh has built the app's bin/ already. Disposing stops the script, which stops
    /// both servers.
    /// </summary>
    public abstract class WebHost : IDisposable
    {
        private readonly Process script;

        /// <summary>The URL of the app's page, as the script prints it.</summary>
        public readonly string PageUrl;

        protected WebHost(string appFolder)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            ProcessStartInfo info = new ProcessStartInfo("bash", "web/serve.sh " + appFolder);
            info.WorkingDirectory = root;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["SERVE_NO_BUILD"] = "1";
            script = Process.Start(info);
            PageUrl = script.StandardOutput.ReadLine();
            if (PageUrl == null)
            {
                throw new InvalidOperationException("web/serve.sh " + appFolder + " did not start the host");
            }
        }

        /// <summary>A client with its own cookies, so its requests share one session.</summary>
        public HttpClient NewClient()
        {
            HttpClientHandler handler = new HttpClientHandler();
            handler.CookieContainer = new CookieContainer();
            return new HttpClient(handler);
        }

        public void Dispose()
        {
            // The script stops nginx and fastcgi-mono-server4 when it is terminated.
            using (Process kill = Process.Start("kill", "-TERM " + script.Id))
            {
                kill.WaitForExit();
            }
            script.WaitForExit(10000);
            script.Dispose();
        }

        public static string Get(HttpClient client, string url)
        {
            return client.GetStringAsync(url).Result;
        }

        /// <summary>Posts the page back with its hidden fields (__VIEWSTATE and the rest) and the given fields.</summary>
        public static string PostBack(HttpClient client, string url, string page, IDictionary<string, string> fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
            }
            foreach (KeyValuePair<string, string> field in fields)
            {
                form[field.Key] = field.Value;
            }
            HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
            return response.Content.ReadAsStringAsync().Result;
        }
    }

    public class ViewerHost : WebHost
    {
        public ViewerHost() : base("007_PrilaTroWebViewer")
        {
        }
    }

    public class WebViewerTests : IClassFixture<ViewerHost>
    {
        private readonly ViewerHost host;

        public WebViewerTests(ViewerHost host)
        {
            this.host = host;
        }

        [Theory]
        [InlineData("../x.kdc")]
        [InlineData("Missing.kdc")]
        public void AWorkbookOutsideTheSiteOrMissingShowsErrorLoading(string fileName)
        {
            using (HttpClient client = host.NewClient())
            {
                string page = WebHost.Get(client, host.PageUrl + "?fileName=" + fileName);

                Assert.Contains("Error Loading: ", page);
                Assert.Contains("Please make sure that the .kdc file is valid.", page);
                Assert.DoesNotContain("DataGrid1", page);
            }
        }
    }
}
