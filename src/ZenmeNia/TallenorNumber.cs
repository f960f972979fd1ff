using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// Number helpers written as extension methods.
    /// </summary>
    public static class TallenorNumber
    {
        /// <summary>
        /// 数値が min より大きく max より小さいかチェック
        /// </summary>
	    public static bool InRange(this float x, float min, float max)
	    {
		    // Both bounds are excluded: 1f.InRange(1f, 5f) is false.
		    return x < max && x > min ;
	    }

	    /// <summary>
	    /// Whether the value is a number (not NaN nor infinite).
	    /// </summary>
	    public static bool IsNumber(this float x)
	    {
		    return !float.IsNaN(x) && !float.IsInfinity(x);
	    }
    }
}
