// Stand-in for Boo's runtime library (Boo.Lang): Hash, a Hashtable.
namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable
	{
	}
}
