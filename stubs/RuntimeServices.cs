// Stand-in for the Boo runtime (Boo.Lang.Runtime) that the scripts' UnityScript origin calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object left, object right)
		{
			return Equals(left, right);
		}

		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}
