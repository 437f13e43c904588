// Stand-in for the Boo language runtime's helpers used by compiled UnityScript: the equality operator.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The == of compiled scripts: equal as object.Equals(lhs, rhs) says.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            return object.Equals(lhs, rhs);
        }
    }
}
