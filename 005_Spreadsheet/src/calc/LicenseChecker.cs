/*
 * Checks the dates of a license key read from fixed positions in a string. Characters 63 to 66
 * hold a hexadecimal license type. Only type 999 has its date window checked: a start date at
 * characters 350 to 370 and an end date at 371 to 391, both parsed with the shared static
 * dateFormat. The method returns 13 when the current time falls outside that window, and 1 when it
 * falls inside or when the type is not 999.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public sealed class LicenseChecker
	{
		/// <summary>
		/// Some constants share a value; for example, Code100A and Code100B are both 100.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code100A = 100;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code200A = 200;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code300A = 300;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code400 = 400;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code500 = 500;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code100B = 100;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code200B = 200;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code300B = 300;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code550 = 550;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code600 = 600;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code900 = 900;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code1 = 1;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code2 = 2;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code3 = 3;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal const int Code999 = 999;
		
		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static java.text.DateFormat dateFormat;
		
		public LicenseChecker()
		{
		}
		
		/// <summary>
		/// Extracts expiry date and check current date </summary>
		/// <param name="licenseKey"> license key </param>
		/// <returns> return 1 if license current ,return 13  if license expired </returns>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static int ValidateLicenseDate(System.String licenseKey)
		{
			// The substring end index is exclusive, so this reads four characters, and the key
			// must be at least 67 characters long. Integer.valueOf with radix 16 throws
			// NumberFormatException on text that is not hexadecimal. For example, "3E7" parses to
			// 999.
			System.String typeText = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.substring(licenseKey, 63, 67));
			int licenseType = java.lang.Integer.valueOf(typeText, 16).intValue();
			if (licenseType == LicenseChecker.Code999)
			{
				System.String startText;
				System.String endText;
				try
				{
					java.util.Date startDate, endDate, now;
					int result;
					
					// Each date field is 21 characters. For type 999 the key must therefore be at
					// least 392 characters long, or substring throws an exception that the catch
					// below does not handle.
					startText = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.substring(licenseKey, 350, 371));
					endText = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.substring(licenseKey, 371, 392));
					startDate = LicenseChecker.dateFormat.parse(startText);
					endDate = LicenseChecker.dateFormat.parse(endText);
					now = new java.util.Date();
					// Date.before and Date.after are strict, so a current time equal to the start
					// or end date still counts as valid.
					if (now.before(startDate) || now.after(endDate))
					{
						java.lang.System.@out.println("PrilaTro LICENSE EXPIRED");
						result = 13;
					}
					else
					{
						result = 1;
					}
					return result;
				}
				catch (java.text.ParseException)
				{
					PrilaTroException corrupt = new PrilaTroException("License corrupt");
					throw corrupt;
				}
			}
			
			return 1;
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
