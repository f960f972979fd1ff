/*
 * On Start, a coroutine waits through two end-of-frame points, then loads build scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class GameStartup : MonoBehaviour
    {
        private void Start()
        {
            StartCoroutine(Startup());
        }

        private IEnumerator Startup()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            // Build index 1 is the second entry in the build scene list.
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
    }
}
