// Stand-in for the Boo and UnityScript runtimes: Boo's equality operator; UnityScript.Lang only a marker (an Array would hide System.Array).
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static bool EqualityOperator(object lhs, object rhs) { return object.Equals(lhs, rhs); }
	}
}

namespace UnityScript.Lang {
	internal static class UnityScriptLangMarker { }
}
