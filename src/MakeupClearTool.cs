/*
 * Checks the MakeupClearColliderTag components that CCCollider reports under a screen point, using
 * the main camera, for one with the given region.
 */
using UnityEngine;


public class MakeupClearTool : MonoBehaviour {
    public static bool IsTouchCollider(MakeupClearTag tag) {
        var clearComps = CCCollider.GetComponents<MakeupClearColliderTag>(Camera.main, Input.mousePosition);
        foreach (var comp in clearComps) {
            if (comp.tag == tag) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works like IsTouchCollider but at a given point, and returns the first match or null.
    /// </summary>
    public static MakeupClearColliderTag GetTouchClearTag(MakeupClearTag tag, Vector3 pos) {
        var clearComps = CCCollider.GetComponents<MakeupClearColliderTag>(Camera.main, pos);
        foreach (var comp in clearComps) {
            if (comp.tag == tag) {
                return comp;
            }
        }
        return null;
    }
}
