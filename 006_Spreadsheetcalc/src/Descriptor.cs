/*
 * Plain record of a name, a description, details text, a width, a height and an enabled flag. The
 * constructor assigns them once into internal fields, and there are no accessors.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class Descriptor
	{
		internal bool isEnabled;
		internal System.String name;
		internal System.String description;
		internal System.String details;
		internal int width;
		internal int height;
		public Descriptor(System.String name, System.String description, System.String details, int width, int height, bool isEnabled)
		{
			this.name = name;
			this.description = description;
			this.details = details;
			this.width = width;
			this.height = height;
			this.isEnabled = isEnabled;
		}
	}
}
