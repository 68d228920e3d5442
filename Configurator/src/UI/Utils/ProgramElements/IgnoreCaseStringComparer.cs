/*
 * Compares strings without regard to case under the invariant culture. GetHashCode upper-cases the
 * same way, so names that Equals treats as equal fall into the same hash bucket.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Configurator.UI.Utils.ProgramElements
{
	class IgnoreCaseStringComparer : EqualityComparer<string>
	{
		public override bool Equals(string x, string y)
		{
			return (string.Compare(x, y, true, CultureInfo.InvariantCulture) == 0);
		}
		public override int GetHashCode(string obj)
		{
			return obj.ToUpper(CultureInfo.InvariantCulture).GetHashCode();
		}
	}
}
