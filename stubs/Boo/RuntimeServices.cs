// Stand-in for the Boo language runtime's helpers used by compiled UnityScript: the equality operator.
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static bool EqualityOperator(object lhs, object rhs) {
			return object.Equals(lhs, rhs);
		}
	}
}
