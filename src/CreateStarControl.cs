/*
 * Spawns gold stars when a StarCreateSingal arrives with gold data. It splits the requested value
 * across the given number of stars and drops them 0.4 seconds apart, each at one of five slot
 * positions. Each GameMoveStar is set up to fly toward Title_Star. When a star starts moving it
 * leaves mListStars, which frees its slot; when it arrives, its value goes to the score callback
 * that came with the signal. Dragging over a star sends it on its way, and FingerControl is forced
 * on only while the listeners are attached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ZenmeNia;
using System;

public class CreateStarControl : TabTale.GameView
{
	[SerializeField]
	GameObject Title_Star;
	[SerializeField]
	GameObject StarTempRoot;

	/// <summary>
	/// Prefab name passed to TallenorLoad.InstantiateOrCreate for every star.
	/// </summary>
	private string m_StarPrefabsName = "goldStar";

	/// <summary>
	/// Running total of the values requested by signals; StartPlayStar adds to it and skips
	/// playback when the total is not positive.
	/// </summary>
	private int NeedAddStatusValue;

	/// <summary>
	/// Stars that are spawned but have not started moving; GetRandomIndex reads their KeyIndex to
	/// avoid occupied slots.
	/// </summary>
	private List<GameMoveStar> mListStars = new List<GameMoveStar>();
	/// <summary>
	/// Local positions of the five drop slots under StarTempRoot, indexed 0 to 4 to match
	/// GetRandomIndex.
	/// </summary>
	private Vector3[] mStatusValueObjsPos = new Vector3[]{ 
	new Vector3(-200,-5), 
	new Vector3(-100,-5),
	new Vector3(0,-5),
	new Vector3(100,-5), 
	new Vector3(200,-5)
	};

	private Camera renderCamera;

	[Inject]
	public DragGestureSignal dragGestureSignal{ get; set;}
	
	[Inject]
	public StarCreateSingal crateStarDataSignal{ get; set;}


	/// <summary>
	/// Score callback from the most recently accepted signal; each new batch replaces it.
	/// </summary>
	private Action<int> AddScore;

	/// <summary>
	/// True while a batch coroutine runs, so signals that arrive mid-batch are dropped rather than
	/// queued.
	/// </summary>
	private bool IsPlayStar = false;

	protected override void Start()
	{
		mListStars = new List<GameMoveStar>();
		renderCamera = GetComponentInParent<Canvas>().worldCamera;
		base.Start ();
	}

	protected override void AddListeners()
	{
		TallenorMainController.FingerControl.ForceEnable = true;
		crateStarDataSignal.AddListener(CreateStarWithData);
		dragGestureSignal.AddListener(OnSceneDrag);
		base.AddListeners ();
	}
	
	protected override void RemoveListeners()
	{
		base.RemoveListeners ();
		crateStarDataSignal.RemoveListener(CreateStarWithData);
		dragGestureSignal.RemoveListener(OnSceneDrag);
		TallenorMainController.FingerControl.ForceEnable = false;
	}

	private void CreateStarWithData(StarCreateData data, Action<int> onAddScore)
	{
		if (IsPlayStar) {
			return;
		}
		if (data.type != StarDropType.Gold) {
			return;
		}
		AddScore = onAddScore;
		StartCoroutine(StartPlayStar(data.count, data.value));
	}

	/// <summary>
	/// Picks a random free slot. Example: if waiting stars hold slots 1 and 3, the result is 0, 2
	/// or 4. When all five are held, any index from 0 to 4 may come back, so stars can share a
	/// slot.
	/// </summary>
	private int GetRandomIndex()
	{
		int index = 0;
		List<int> list = new List<int>{ 0, 1, 2, 3, 4 };
		foreach (GameMoveStar star in mListStars)
			if (list.Contains(star.KeyIndex))
			{
				list.Remove(star.KeyIndex);
			}
		int curCount = list.Count;
		if(curCount ==0)
		{
			return CCRandom.Range(0,5);
		}
		index = list[UnityEngine.Random.Range(0, curCount)];

		return index;
	}

	IEnumerator StartPlayStar(int starCount, int targetScore)
	{
		NeedAddStatusValue += targetScore;
		if (NeedAddStatusValue <= 0) {
			yield break;
		}
		IsPlayStar = true;
		// Integer division leaves a remainder, and the last star takes whatever is left. Example:
		// 3 stars and 10 points give stars worth 3, 3 and 4.
		int starValue = targetScore/starCount;
		while(starCount > 0)
		{
			if(starCount == 1)
			{
				starValue = targetScore;
			}
			starCount --;
			CreatDropStar(starValue);
			targetScore -= starValue;

			yield return new WaitForSeconds(0.4f);
		}
		IsPlayStar = false;
	}

	protected void CreatDropStar(int starValue)
	{
		int index = GetRandomIndex ();
	
		Vector3 spos = mStatusValueObjsPos [index];
		// Random horizontal jitter of up to 20 units either side of the slot.
		float posx = UnityEngine.Random.Range (-20f, 20f);
		spos = spos + new Vector3 (posx, 0, 0);

		var go = TallenorLoad.InstantiateOrCreate(m_StarPrefabsName, StarTempRoot.transform);
		
		go.SetActive (true);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = spos;
		// Drawn after its siblings, so the newest star is on top.
		go.transform.SetAsLastSibling ();
		GameMoveStar star = go.GetComponentInChildren<GameMoveStar>();
		star.init (spos, Title_Star.transform, starValue ,index);
		// StartMoveEvent frees the star's slot, and EndMoveEvent delivers its value to the score
		// callback.
		star.StartMoveEvent = RemoveStar;
		star.EndMoveEvent = AddStatusValue;

		mListStars.Add (star);
	}

	public void RemoveStar(GameMoveStar pStar)
	{
		if (mListStars.Contains (pStar)) {
			mListStars.Remove (pStar);
		}
	}

	public void AddStatusValue(int pAddValue)
	{
		if (AddScore != null) {
			AddScore(pAddValue);
		}
	}

	/// <summary>
	/// On drag start or update, every GameMoveStar hit at the mouse position through renderCamera
	/// is told to move to its end; the end phase does nothing.
	/// </summary>
	private void OnSceneDrag(DragGesture pDragGesture)
	{
		switch(pDragGesture.Phase)
		{
		case ContinuousGesturePhase.Started:
		case ContinuousGesturePhase.Updated:                
			var items = CCCollider.GetComponents<GameMoveStar>(renderCamera, Input.mousePosition);
			foreach (var item in items)
			{
				item.MoveToEnd ();
			}
			break;
		case ContinuousGesturePhase.Ended:
			break;
		default:
			break;
		}
	}
}
