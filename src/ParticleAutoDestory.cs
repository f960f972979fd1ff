/*
 * Destroys its GameObject once the attached ParticleSystem stops being alive; objects without a
 * ParticleSystem are left alone.
 */
using UnityEngine;

public class ParticleAutoDestory : MonoBehaviour
{
    void Update()
    {
        if (gameObject.GetComponent<ParticleSystem>() == null)
        {
            return;
        }
        if (!gameObject.GetComponent<ParticleSystem>().IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
