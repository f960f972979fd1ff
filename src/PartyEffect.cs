/*
 * Plays a sound-and-particle effect and, when flowCharacter is set, keeps the flowerObject
 * transforms following named bones of a given character transform. Play starts any AudioSource on
 * this object and every child ParticleSystem. When flowCharacter is set, Play first passes the
 * transform to SetFlowTransform, which resolves flowerBoneName entries into flowerBone with
 * FindNode. Each Update then copies each bone's position onto the flowerObject entry at the same
 * running index, adding offSetPos.
 */
using UnityEngine;
using TabTale;


/// <summary>
/// EffectBehaviour to Control Particle
/// </summary>
public class PartyEffect : MonoBehaviour
{

    [SerializeField]
    float LiftTime;

    public bool flowCharacter;
    public bool flowY;
    public string[] flowerBoneName;
    [SerializeField]
    Transform[] flowerBone;
    [SerializeField]
    Transform[] flowerObject;
    [SerializeField]
    Vector3 offSetPos;

    Transform _flowTransform;

    public void SetFlowTransform(Transform _flow) {
        _flowTransform = _flow;

        InitFlowerBone();
    }

    public void Play(Transform flowTransform)
    {
        AudioSource sound = GetComponent<AudioSource>();
        if (sound != null)
        {
        
            sound.Play();
        }
        if (flowCharacter) {
            SetFlowTransform(flowTransform);
        }
        
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();

        foreach (var item in systems)
        {
            item.Play();
        }

    }

    protected virtual void Update() {
        if (!flowCharacter)
            return;

        if (flowerBone == null)
            return;
        
        if (flowerBone.Length <= 0)
            return;

        int i = 0;
        foreach (var item in flowerBone)
        {
            
            if (item == null)
                continue;
            Vector3 newPos;
            newPos = item.transform.position;

            // Unless flowY is set, the height is pinned to world y = 0, so the follower's final y
            // is just offSetPos.y.
            if (flowY==false)
                newPos.y = 0;
            
            newPos += offSetPos;
            
            flowerObject[i].position = newPos;
            i++;
        }
    }

    protected virtual void InitFlowerBone() {
        // The array is rebuilt with one slot per name, discarding any bones assigned in the
        // inspector.
        flowerBone = new Transform[flowerBoneName.Length];

        int i = 0;
        foreach (var item in flowerBoneName)
        {
            // An empty name ends resolution early, leaving the remaining slots null, which Update
            // skips.
            if (string.IsNullOrEmpty(item)){
                return;
            }
            var node = _flowTransform.FindNode(item, true);
            flowerBone[i] = node;
            i++;
        }
    }

}
