/*
 * Shows the hello-world form and clicks its button twice. The title comes from the workbook's
 * constant message, and the two labels show the click count and the message recomputed from it.
 */
using System.Windows.Forms;
using PelnoTro.PrilaTro.Demos.HelloWorld;
using Xunit;

namespace Tests
{
    public class HelloWorldFormTests
    {
        [Fact]
        public void EachClickAddsOneToTheCountAndShowsTheRecalculatedMessage()
        {
            using (HelloWorldForm form = new HelloWorldForm())
            {
                form.Show();
                Assert.Equal("Hello World from PrilaTro", form.Text);
                Assert.Equal("0", form.Controls["kdcNumLbl"].Text);

                Button increment = (Button)form.Controls["incrementBtn"];
                // Two clicks take the count from 0 to 2.
                increment.PerformClick();
                increment.PerformClick();

                Assert.Equal("2", form.Controls["kdcNumLbl"].Text);
                Assert.Equal("Clicked 2 times.", form.Controls["kdcTextLbl"].Text);
            }
        }
    }
}
