// Stand-in for Boo's runtime library (Boo.Lang): the Hash type that the play button's tweens use.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}
