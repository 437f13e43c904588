// Stand-in for the UnityScript.Lang namespace: nothing from it is used, so it holds only a marker (no Array type, which would hide System.Array).
namespace UnityScript.Lang {
	internal static class UnityScriptLangMarker {
	}
}
