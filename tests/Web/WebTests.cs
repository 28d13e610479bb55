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

        private const string TabStrip = "KDWebViewerControl1$TabStrip1";

        /// <summary>The postback target of the link with the given text in the row with the given number.</summary>
        private static string RowTarget(string page, string linkText, int row)
        {
            return Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + linkText + "</a>(&nbsp;<a[^>]*>Cancel</a>)?</td><td>" + row + "</td>").Groups[1].Value;
        }

        private static string Click(HttpClient client, string url, string page, string target)
        {
            return WebHost.PostBack(client, url, page,
                new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", "" } });
        }

        /// <summary>Edits the row, types each new text over the box showing the old one (old, new, ...), updates.</summary>
        private static string UpdateRow(HttpClient client, string url, string page, int row, params string[] oldAndNew)
        {
            page = Click(client, url, page, RowTarget(page, "Edit", row));
            Dictionary<string, string> fields = new Dictionary<string, string>
                { { "__EVENTTARGET", RowTarget(page, "Update", row) }, { "__EVENTARGUMENT", "" } };
            for (int i = 0; i < oldAndNew.Length; i += 2)
            {
                fields[Regex.Match(page, "<input type=\"text\" value=\"" + oldAndNew[i] + "\" name=\"([^\"]+)\"").Groups[1].Value] = oldAndNew[i + 1];
            }
            return WebHost.PostBack(client, url, page, fields);
        }

        [Fact]
        public void ATabPerSheetAndChoosingATabShowsThatSheet()
        {
            using (HttpClient client = host.NewClient())
            {
                string url = host.PageUrl + "?fileName=TestBook.kdc";
                string page = WebHost.Get(client, url);
                // The selected tab is bold, the others are postback links.
                Assert.Contains("<td><b>Sheet1</b></td>", page);
                Assert.Contains("__doPostBack(&#39;" + TabStrip + "&#39;,&#39;1&#39;)\">Sheet2</a>", page);
                Assert.Contains("<span>Apples</span>", page);

                page = WebHost.PostBack(client, url, page,
                    new Dictionary<string, string> { { "__EVENTTARGET", TabStrip }, { "__EVENTARGUMENT", "1" } });

                Assert.Contains("<td><b>Sheet2</b></td>", page);
                Assert.Contains("__doPostBack(&#39;" + TabStrip + "&#39;,&#39;0&#39;)\">Sheet1</a>", page);
                Assert.Contains("<span>Rates as of January 2004</span>", page);
                Assert.DoesNotContain("<span>Apples</span>", page);

                // The tax rate edited on Sheet2 shows in Sheet1's total with tax, with its formula cells in italics.
                page = UpdateRow(client, url, page, 1, "0.08", "0.1");
                page = WebHost.PostBack(client, url, page,
                    new Dictionary<string, string> { { "__EVENTTARGET", TabStrip }, { "__EVENTARGUMENT", "0" } });

                Assert.Matches("<td>9</td><td><span>Total with tax</span></td><td><span></span></td><td><span></span></td><td><span style=\"color:Black;font-style:italic;\">20.90</span>", page);
                Assert.Equal(9, Regex.Matches(page, "font-style:italic").Count);
            }
        }

        [Fact]
        public void UpdateOfARowKeepsItsNumbersAndShowsTheRecomputedFormulasAndCancelLeavesEditMode()
        {
            using (HttpClient client = host.NewClient())
            {
                string url = host.PageUrl + "?fileName=TestBook.kdc";
                string page = WebHost.Get(client, url);

                page = Click(client, url, page, RowTarget(page, "Edit", 2));
                Assert.Contains(">Update</a>", page);
                page = Click(client, url, page, RowTarget(page, "Cancel", 2));
                Assert.DoesNotContain("type=\"text\"", page);

                // Apples: quantity 10 becomes 20; its Total (B2*C2) and the Sums of row 5 follow.
                // The boxes are read back as values: the unchanged price stays a number in the average price C6.
                page = UpdateRow(client, url, page, 2, "10", "20");

                Assert.DoesNotContain("type=\"text\"", page);
                Assert.Matches("<td>2</td><td><span>Apples</span></td><td><span>20</span></td><td><span>0.50</span></td><td><span[^>]*>10.00</span></td>", page);
                Assert.Matches("<td>5</td><td><span>Sum</span></td><td><span[^>]*>36</span></td><td><span></span></td><td><span[^>]*>24.00</span></td>", page);
                Assert.Matches("<td>6</td><td><span>Average price</span></td><td><span></span></td><td><span[^>]*>0.83</span>", page);

                page = UpdateRow(client, url, page, 3, "4", "6", "1.25", "2");
                Assert.Matches("<td>3</td><td><span>Pears</span></td><td><span>6</span></td><td><span>2.00</span></td><td><span[^>]*>12.00</span></td>", page);
                Assert.Matches("<td>6</td><td><span>Average price</span></td><td><span></span></td><td><span[^>]*>1.08</span>", page);

                // A grouped number (as the price format shows it) is a number; an emptied box leaves the cell empty.
                page = UpdateRow(client, url, page, 4, "12", "", "0.75", "1,250.00");
                Assert.Matches("<td>4</td><td><span>Plums</span></td><td><span></span></td><td><span>1,250.00</span></td><td><span[^>]*>0.00</span></td>", page);
                Assert.Matches("<td>6</td><td><span>Average price</span></td><td><span></span></td><td><span[^>]*>417.50</span>", page);
            }
        }

        [Fact]
        public void EachSessionKeepsItsOwnEditFlagsAndAPostbackWithoutOneOpensTheWorkbookAgain()
        {
            using (HttpClient client = host.NewClient())
            using (HttpClient other = host.NewClient())
            {
                string url = host.PageUrl + "?fileName=TestBook.kdc";
                // Apples (row 2) in edit: the box of its Total, a formula, is disabled; then Sheet2 is shown.
                string page = WebHost.Get(client, url);
                page = Click(client, url, page, RowTarget(page, "Edit", 2));
                page = WebHost.PostBack(client, url, page,
                    new Dictionary<string, string> { { "__EVENTTARGET", TabStrip }, { "__EVENTARGUMENT", "1" } });
                // Another user edits the Sum row, whose quantity is a formula.
                string otherPage = WebHost.Get(other, url);
                Click(other, url, otherPage, RowTarget(otherPage, "Edit", 5));

                // Back on Sheet1, the Apples row keeps its own flags: the quantity is editable, the Total is not.
                string sheet1 = WebHost.PostBack(client, url, page,
                    new Dictionary<string, string> { { "__EVENTTARGET", TabStrip }, { "__EVENTARGUMENT", "0" } });
                Assert.Matches("<input type=\"text\" value=\"10\" name=\"[^\"]+\" />", sheet1);
                Assert.Matches("<input type=\"text\" value=\"5.00\" [^>]*disabled", sheet1);

                // A postback in a session that holds no engine opens the workbook again.
                using (HttpClient newSession = host.NewClient())
                {
                    page = WebHost.PostBack(newSession, url, otherPage,
                        new Dictionary<string, string> { { "__EVENTTARGET", TabStrip }, { "__EVENTARGUMENT", "1" } });
                }
                Assert.Contains("<span>Rates as of January 2004</span>", page);
            }
        }

        [Theory]
        [InlineData("../009_PelnoTroPrilaTroSamples/TestBook.kdc")]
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
