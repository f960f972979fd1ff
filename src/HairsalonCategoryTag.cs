/*
 * Marks a GameObject with a HairsalonCategory value set in the inspector.
 */
using UnityEngine;
public class HairsalonCategoryTag : MonoBehaviour
{
    public HairsalonCategory category;
}
