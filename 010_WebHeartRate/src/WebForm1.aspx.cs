/*
 * Heart-rate web form: the age typed into a text box is written into a named cell of a spreadsheet
 * engine, and eight computed values are read back from other named cells into labels. The engine
 * is built in InitializeComponent and given its workbook path in OnInit.
 */
namespace WebHeartRate
{
	using PelnoTro.PrilaTro;
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;

	public class WebForm1 : System.Web.UI.Page
	{
		protected Label Label4;
		protected Label Label5;
		protected Label Label6;
		protected Label MaxHRLbl;
		protected Label MaxHRBP10Lbl;
		protected Label LActBPMLbl;
		protected TextBox AgeTxtBox;
		protected Label HActBPMLbl;
		protected Label MActBPMLbl;
		protected Label LActBP10Lbl;
		protected Label MActBP10Lbl;
		protected Label HActBP10Lbl;
		protected Label Label7;
		protected Label Label8;
		protected Label Label2;
		protected Label Label3;
		protected PrilaTroEngine cEng;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected Label Label9;
		protected ImageButton CalcBtn;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		protected override void OnInit(System.EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			this.InitializeComponent();

			// This must follow InitializeComponent, which sets FileName to null; the workbook is
			// expected in the application's base directory.
			this.cEng.FileName = AppDomain.CurrentDomain.BaseDirectory + @"HeartRate.kdc";

			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.cEng = new PelnoTro.PrilaTro.PrilaTroEngine();
			this.CalcBtn.Click += new System.Web.UI.ImageClickEventHandler(this.CalcBtn_Click);
			this.cEng.ActiveSheetIndex = Int32.MinValue;
			this.cEng.ActiveSheetName = "Sheet1";
			this.cEng.FileName = null;
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void CalcBtn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The age goes in as unconverted text; every read below comes after this write, so
			// each label shows values for the new age.
			cEng.SetValueInNamedCell("Age", AgeTxtBox.Text);
			MaxHRLbl.Text = cEng.GetTextFromNamedCell("MaxHR");
			LActBPMLbl.Text = cEng.GetTextFromNamedCell("LActBPM");
			MActBPMLbl.Text = cEng.GetTextFromNamedCell("MActBPM");
			HActBPMLbl.Text = cEng.GetTextFromNamedCell("HActBPM");
			MaxHRBP10Lbl.Text = cEng.GetTextFromNamedCell("MaxHRBP10");
			LActBP10Lbl.Text = cEng.GetTextFromNamedCell("LActBP10");
			MActBP10Lbl.Text = cEng.GetTextFromNamedCell("MActBP10");
			HActBP10Lbl.Text = cEng.GetTextFromNamedCell("HActBP10");
		}

		public WebForm1()
		{
		}
	}
}
