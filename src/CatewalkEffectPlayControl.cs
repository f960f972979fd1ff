/*
 * Plays the contest's catwalk special effects. Play reads the stored effect type and starts the
 * stage particles, the lights or both. PlayHand adds character effects for Glam and Super, and
 * Stop tears everything down. Play must run first, because it creates the particle list and caches
 * the type that the other two read.
 */
using UnityEngine;
using System.Collections.Generic;

using TabTale;

using ZenmeNia;
using Game;

public class CatewalkEffectPlayControl : GameView
{
	[SerializeField] Transform effectRoot;	
	
	[Inject] public TallenorRoleControl m_RoleControl { get; set; }
	[Inject]	public GameGLDControl m_GLDControl { get; set; }
	
	List<PartyEffect> m_ParticleList;
	
	[SerializeField] CatewalkStageParticle m_StagePlayer;
	[SerializeField] CatwalkParticleLight m_LightPlayer;
	ContestEffectType m_EffectType;
	
	public void Play ()
	{
		// A new list is made on each Play. PlayHand and Stop both use it, so calling either before
		// Play would hit a null list.
		m_ParticleList = new List<PartyEffect>();
		
		m_EffectType = m_GLDControl.ContestUnit.GetSpecialFxType();
			
		// Glam matches no case, so it starts nothing here and shows only through PlayHand.
		switch (m_EffectType) {
		    case ContestEffectType.Fireworks:
				m_StagePlayer.Play();
				break;
			case ContestEffectType.Spotlights:
				m_LightPlayer.Play();
				break;
			case ContestEffectType.Super:
				m_StagePlayer.Play();
				m_LightPlayer.Play();
				break;
		}
	}
	
	public void PlayHand ()
	{
		if (m_EffectType != ContestEffectType.Glam
			&& m_EffectType != ContestEffectType.Super)
			return;
		
		for (int i = 1; i <= 3; i++) {
		    string name = string.Format("Character_Effect_{0:D2}", i);
		    var particle = TallenorLoad.Instantiate <PartyEffect>(name, effectRoot, TallenorLoad.TransStayOption.World);
		    particle.Play(m_RoleControl.CurRole.transform);
		    m_ParticleList.Add(particle);
		}
	}
	
	public void Stop ()
	{
		StopAllCoroutines();
		foreach (var particles in m_ParticleList) {
		    Destroy(particles.gameObject);
		}
		m_ParticleList.Clear();
		m_StagePlayer.Stop();
		m_LightPlayer.Stop();
	}
	
}
