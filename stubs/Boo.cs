// Stand-in for Boo's runtime (Boo.Lang.Runtime), which the UnityScript-compiled scripts call to
// join strings; Boo.Lang is not served by NuGet.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object left, object right) => string.Concat(left, right);
	}
}
