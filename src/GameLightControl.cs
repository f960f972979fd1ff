/*
 * Shifts the hue of a skinned mesh's cone colour by one degree each frame, at a fixed saturation
 * and value.
 */
using UnityEngine;

public class GameLightControl : MonoBehaviour {

	private float m_HSV_H=1;
	
	// Update is called once per frame
	void Update () {
		m_HSV_H ++;
		// The hue runs from 1 to 359 and then wraps back to 1, so one full cycle takes 359 frames.
		if (m_HSV_H >= 360) {
			m_HSV_H = 1;
		}
		
		Color HSV2RGB=Color.HSVToRGB(m_HSV_H/360,122/255f,229/255f);

		GetComponent<SkinnedMeshRenderer>().material.SetColor("_ConeColor",HSV2RGB);
	}
}
