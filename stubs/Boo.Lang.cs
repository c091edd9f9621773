// Stand-in for Boo's runtime library (Boo.Lang): the Hash type and the string joining that the
// scripts compiled from Boo call.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition (string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
