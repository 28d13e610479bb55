/*
 * Pairs a name with a Criterion built from the given CalcValue.
 */
namespace Spreadsheet.calc {

	using System;

	class CriteriaEntry {
		internal String Name;
		internal Criterion Context;
		
		internal CriteriaEntry(String name, CalcValue value) {
			Name = name;
			this.Context = new Criterion(value);
		}
	}
}
