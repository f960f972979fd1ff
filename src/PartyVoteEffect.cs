/*
 * Creates vote rating popups that float and then destroy themselves. CreateGood picks a prefab by
 * the root's local height: over 400 gives the perfect prefab, over 200 the cool one, for example
 * 300, and anything lower the good one. CreateMiss puts its popup at local y 50. Both spawn under
 * the root's parent at the root's world position.
 */
using UnityEngine;
using ZenmeNia;
public class PartyVoteEffect : MonoBehaviour
{
    const string Good = "vote/PartyVoteItem_good";
    const string Cool = "vote/PartyVoteItem_cool";
    const string Perfect = "vote/PartyVoteItem_perfect";


    [SerializeField]
    private float offset_y;

    public static PartyVoteEffect CreateGood(Transform root)
    {
        string prefabName = string.Empty;
        float y = root.transform.localPosition.y;
        if (y > 400)
        {
            prefabName = Perfect;
        }
        else if (y > 200)
        {
            prefabName = Cool;
        }
        else
        {
            prefabName = Good;
        }
        PartyVoteEffect effect = TallenorLoad.Instantiate<PartyVoteEffect>(prefabName, root.parent, TallenorLoad.TransStayOption.Non);
        effect.transform.position = root.position;
        return effect;
    }

    public static PartyVoteEffect CreateMiss(Transform root)
    {
        PartyVoteEffect effect = TallenorLoad.Instantiate<PartyVoteEffect>("vote/PartyVoteItem_miss", root.parent, TallenorLoad.TransStayOption.Non);
        effect.transform.position = root.position;

        effect.transform.SetLocal_Y(50);
        return effect;
    }

    void Start()
    {
        // Moves by offset_y: a positive offset takes 0.5 seconds with an ease, any other takes 0.4
        // seconds without one, and in both cases the object is destroyed when the tween ends.
        float target_y = base.transform.localPosition.y + offset_y;
        if (offset_y > 0)
        {
           LeanTween.moveLocalY(base.gameObject, target_y, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() =>
            {
                Destroy(this.gameObject);
           } );
        }
        else
        {
            LeanTween.moveLocalY(base.gameObject, target_y, 0.4f).setOnComplete(() =>
            {
                Destroy(this.gameObject);
            });
        }
    }
}
