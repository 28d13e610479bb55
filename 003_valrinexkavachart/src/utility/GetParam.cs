using System;
namespace valrinex.kavachart.utility
{
	/// <summary> Where a ParameterParser reads its settings from (an applet or a bean): named
	/// parameters, images and streams by URL.</summary>
	public interface GetParam
	{
		string getParameter(string s);
		java.awt.Image makeURLImage(string s);
		java.io.InputStream openURL(string s);
	}
}
