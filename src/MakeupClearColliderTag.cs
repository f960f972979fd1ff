/*
 * Labels an object with the face region that MakeupClearTool matches.
 */
using UnityEngine;

public class MakeupClearColliderTag : MonoBehaviour {
    public MakeupClearTag tag;
}
