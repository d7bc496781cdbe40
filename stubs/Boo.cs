// Stand-in for Boo's runtime helper, which NuGet does not serve: the one method the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Joins its two arguments as text.</summary>
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}
