/*
 * Starts a sample web app once per test class, through a WebHost fixture, and checks the HTML it
 * serves. The samples page shows Sheet1 as a table of formatted numbers and dates. The heart-rate
 * page gets an age posted back and is read through eight rate labels.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Web
{
    public class SamplesHost : WebHost
    {
        public SamplesHost() : base("009_PelnoTroPrilaTroSamples")
        {
        }
    }

    /// <summary>
    /// Through IClassFixture, xUnit creates one SamplesHost for all tests of the class and disposes
    /// it after them.
    /// </summary>
    public class SamplesTests : IClassFixture<SamplesHost>
    {
        private readonly SamplesHost host;

        public SamplesTests(SamplesHost host)
        {
            this.host = host;
        }

        [Fact]
        public void ThePageShowsSheet1AsATableOfFormattedValues()
        {
            using (HttpClient client = host.NewClient())
            {
                string page = WebHost.Get(client, host.PageUrl);

                Assert.Contains("<td>A</td><td>B</td><td>C</td><td>D</td>", page);
                Assert.Contains("<td>Apples</td><td>10</td><td>0.50</td><td>5.00</td>", page);
                Assert.Contains("<td>Price list date</td><td>1/15/2004</td>", page);
                // Empty cells are written as &nbsp;.
                Assert.Contains("<td>Total with tax</td><td>&nbsp;</td><td>&nbsp;</td><td>20.52</td>", page);
            }
        }
    }

    public class HeartRateHost : WebHost
    {
        public HeartRateHost() : base("010_WebHeartRate")
        {
        }
    }

    public class HeartRateTests : IClassFixture<HeartRateHost>
    {
        /// <summary>
        /// The order here is the order of the numbers in the expected strings.
        /// </summary>
        private static readonly string[] RateLabels =
            { "MaxHRLbl", "LActBPMLbl", "MActBPMLbl", "HActBPMLbl", "MaxHRBP10Lbl", "LActBP10Lbl", "MActBP10Lbl", "HActBP10Lbl" };

        private readonly HeartRateHost host;

        public HeartRateTests(HeartRateHost host)
        {
            this.host = host;
        }

        private string PostAge(HttpClient client, string age)
        {
            string page = WebHost.Get(client, host.PageUrl);
            // The .x and .y fields are how a click on an image button is posted.
            return WebHost.PostBack(client, host.PageUrl, page, new Dictionary<string, string>
                { { "AgeTxtBox", age }, { "CalcBtn.x", "5" }, { "CalcBtn.y", "5" } });
        }

        private static string Rates(string page)
        {
            string[] rates = new string[RateLabels.Length];
            for (int i = 0; i < rates.Length; i++)
            {
                // A label missing from the page leaves an empty string in its place, since a
                // failed Match gives an empty group.
                rates[i] = Regex.Match(page, "<span id=\"" + RateLabels[i] + "\">([^<]*)</span>").Groups[1].Value;
            }
            return string.Join(" ", rates);
        }

        [Fact]
        public void TwoAgesGiveTheirEightRates()
        {
            using (HttpClient client = host.NewClient())
            {
                // For 40 the first rate is 180, and the next three are 60%, 70% and 85% of it
                // (108, 126, 153). The last four are the first four divided by 6 and rounded: 153
                // / 6 = 25.5 gives 26.
                Assert.Equal("180 108 126 153 30 18 21 26", Rates(PostAge(client, "40")));
                Assert.Equal("160 96 112 136 27 16 19 23", Rates(PostAge(client, "60")));
            }
        }

        [Fact]
        public void ANonNumericAgeShowsTheValidatorMessageAndNoRates()
        {
            using (HttpClient client = host.NewClient())
            {
                string page = PostAge(client, "abc");

                Assert.Contains("The age must be a whole number.", page);
                // No label starting with a digit means no rate was shown.
                Assert.DoesNotMatch("<span id=\"\\w+Lbl\">[0-9]", page);
            }
        }
    }
}
