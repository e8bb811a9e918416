/*
 * Keeps a grid of sword slots. A KatanaElement holds one flag per slot and the last update time,
 * and displayKatanas holds the Katana shown in each slot, at the same index. Start sizes the
 * display list and calls LoadData, which restores saved swords and adds swords for the time spent
 * away; CheckAddKatana then runs each second to add more during play. New swords go into a random
 * empty slot, and a slot is cleared in both lists only when its sword's shrink animation ends.
 * Data is saved on pause and quit and reloaded on resume.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class KatanaSystem : SingletonMonoBehaviour<KatanaSystem> {
	
	public GameObject katanaPrefab;
	
	/// <summary>
	/// Null until LoadData runs with a start time set; SaveData and CheckAddKatana do nothing while
	/// it is null.
	/// </summary>
	private KatanaElement currentKatanaElement;
	
	/// <summary>
	/// One entry per slot; a null entry means no sword is shown there.
	/// </summary>
	private List<Katana> displayKatanas;
	
	
	/// <summary>
	/// Play time read from the save data at Start; CheckAddKatana adds Time.time to it.
	/// </summary>
	private int saveDataPlayTime = 0;
	
	public void SaveData() {
		if (currentKatanaElement != null) {
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveKatanaExistData(currentKatanaElement);
		}
	}
	
	public void LoadData() {
		// Returns early until DateTimeManager has set StartParseTime, so the time away is never
		// measured against an unset start.
		if(SingletonMonoBehaviour<DateTimeManager>.Instance.StartParseTime == DateTime.MinValue) {
			return;
		}
		KatanaElement katanaElement = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadKatanaExistData();
		if(katanaElement != null) {
			currentKatanaElement = katanaElement;
			
			// Rebuilds a sword for each slot whose saved flag is set; AddKatanaWithIndex leaves
			// slots that already show a sword alone, so reloading on resume adds no duplicates.
			for(int i = 0; i < katanaElement.katanaExistList.Count; i++) {
				if(katanaElement.katanaExistList[i]) {
					AddKatanaWithIndex(i);
				} 
			}
			// Elapsed seconds since the last update are turned into one sword per generate
			// interval, rounded and capped at the slot count. For example, with a 15 s interval,
			// 40 s away gives 2.67, which rounds to 3 swords. If the clock went backwards, the
			// count is negative and the loop adds nothing.
			double dTime = (SingletonMonoBehaviour<DateTimeManager>.Instance.CurrentDateTime() - currentKatanaElement.lastUpdateTime).TotalSeconds;
			int katanaCount = Mathf.Min(ConstManager.katanaMaxDisplayCount, Mathf.RoundToInt((float)dTime / ConstManager.katanaGenerateInterval));
			for(int i = 0; i < katanaCount; i++) {
				int addIndex = IndexOfAddKatana();
				// -1 means every slot is full, so the remaining iterations add nothing.
				if(addIndex != -1) {
					AddKatanaWithIndex(addIndex);
				}
			}
			// Stamping the time and saving keeps the same time away from being counted again on
			// the next load.
			currentKatanaElement.lastUpdateTime = SingletonMonoBehaviour<DateTimeManager>.Instance.CurrentDateTime();
			SaveData();
		}else {
			// With no save data, the list starts with every slot empty, and the loop below then
			// fills them all, one random empty slot per pass.
			KatanaElement kElement = new KatanaElement();
			List<bool> katanaExistList = new List<bool>();
			for(int i = 0; i < ConstManager.katanaMaxDisplayCount; i++) {
				katanaExistList.Add(false);
			}
			kElement.katanaExistList = katanaExistList;
			kElement.lastUpdateTime = SingletonMonoBehaviour<DateTimeManager>.Instance.CurrentDateTime();
			currentKatanaElement = kElement;
			for(int i = 0; i < kElement.katanaExistList.Count; i++) {
				int addIndex = IndexOfAddKatana();
				if(addIndex != -1) {
					AddKatanaWithIndex(addIndex);
				}
			}
		}
	}
	
	public void RefreshData() {
		LoadData();
	}
	
	void OnApplicationQuit() {
		SaveData();
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// Pausing saves the slots. Resuming reloads them and adds swords for the time spent in the
		// background.
		if(pauseStatus) {
			SaveData();
		} else {
			LoadData();
		}
	}
	
	void Start () {
		saveDataPlayTime = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadPlayTimeData();
		
		// The display list has to exist before LoadData, because AddKatanaWithIndex reads and
		// writes it.
		displayKatanas = new List<Katana>();
		for(int i = 0; i < ConstManager.katanaMaxDisplayCount; i++) {
			displayKatanas.Add(null);
		}
		LoadData();
		// Runs CheckAddKatana at once and then once a second.
		InvokeRepeating("CheckAddKatana", 0, 1);
	}
	
	private void CheckAddKatana() {
		if(currentKatanaElement == null) {
			return;
		}
		// Fever mode refills every empty slot on each tick, and the time in play counts as
		// accounted for.
		if(SingletonMonoBehaviour<TopViewController>.Instance.IsFeverMode) {
			for(int i = 0; i < currentKatanaElement.katanaExistList.Count; i++) {
				int addIndex = IndexOfAddKatana();
				if(addIndex != -1) {
					AddKatanaWithIndex(addIndex);
				}
			}
			currentKatanaElement.lastUpdateTime = SingletonMonoBehaviour<DateTimeManager>.Instance.CurrentDateTime();
		}else {
			int currentPlayTime = saveDataPlayTime;
			// Time.time counts seconds since the app started. For example, a saved 100 plus 35 s
			// of session time gives 135, a multiple of 15.
			currentPlayTime += Mathf.RoundToInt(Time.time);
			// Saved play time plus session time is tested for a multiple of 15, so a sword appears
			// about every 15 seconds. If a tick skips that exact second, no sword is added that
			// time. The update time moves on even when every slot is full, so time in play is
			// never counted as time away.
			if(currentPlayTime % ConstManager.katanaGenerateInterval == 0) {
				int addIndex = IndexOfAddKatana();
				if(addIndex != -1) {
					AddKatanaWithIndex(addIndex);
				}
				currentKatanaElement.lastUpdateTime = SingletonMonoBehaviour<DateTimeManager>.Instance.CurrentDateTime();
			}
		}
	}
	
	private void AddKatanaWithIndex(int addIndex) {
		// Indexes at or above the slot count are ignored; callers filter out -1 before calling.
		if(addIndex >= ConstManager.katanaMaxDisplayCount) {
			return;
		}
		// A slot that already shows a sword is left as it is.
		if(displayKatanas[addIndex] == null) {
			GameObject displayKatanaObj = (GameObject)Instantiate(katanaPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			Katana displayKatana = displayKatanaObj.GetComponent<Katana>();
			// Going through the setter with 0 also sets the katanaDagamed2 sprite at once.
			displayKatana.PonPonCount = 0;
			displayKatana.katanaIndex = addIndex;
			
			displayKatanaObj.transform.SetParent(this.transform);
			Vector2 basePos = this.KatanaBasePositionWithIndex(addIndex);
			// Moves the sword up to 30 units each way from its slot position.
			float newX = basePos.x + UnityEngine.Random.Range(-30f, 30f);
			float newY = basePos.y + UnityEngine.Random.Range(-30f, 30f);
			// Swords lower on screen get larger. y = -80 gives 80/3400 + 0.676 ≈ 0.70, and y =
			// -380 gives about 0.79.
			float scale = -1f * newY / (3400f) + 0.6764706f;
			displayKatanaObj.transform.localScale = Vector3.one * scale;
			displayKatanaObj.transform.localPosition = new Vector2(newX, newY);
			// Every caller runs after currentKatanaElement is assigned, so the flag is kept in
			// step with the display list.
			if(currentKatanaElement != null) {
				currentKatanaElement.katanaExistList[addIndex] = true;
			}
			displayKatanas[addIndex] = displayKatana;
			// Reorders siblings by slot index, so swords in later, lower rows draw over those in
			// earlier rows.
			int siblingIndex = 0;
			for(int i = 0; i < displayKatanas.Count; i++) {
				if(displayKatanas[i] != null) {
					displayKatanas[i].transform.SetSiblingIndex(siblingIndex);
					siblingIndex++;
				}
			}
		}
		
	}
	
	/// <summary>
	/// The slot stays marked as filled until the shrink animation ends, so IndexOfAddKatana cannot
	/// refill it while the sword is still disappearing.
	/// </summary>
	public void DestroyKatanaWithIndex(int index, float delay, float duration) {
		if(displayKatanas[index] != null) {
			displayKatanas[index].DestroyWithAnimation(delay, duration, ()=>{
				displayKatanas[index] = null;
				currentKatanaElement.katanaExistList[index] = false;
			});
		}
	}
	
	/// <summary>
	/// Picks an empty slot at random, or returns -1 when all slots are filled.
	/// </summary>
	private int IndexOfAddKatana() {
		int[] indexArr = IndexesOfNothingKatana();
		if(indexArr.Length > 0) {
			return indexArr[UnityEngine.Random.Range(0, indexArr.Length)];
		} else {
			return -1;
		}
	}
	
	private int[] IndexesOfNothingKatana() {
		// The ArrayList holds boxed ints; ToArray(typeof(int)) returns them as an int array.
		System.Collections.ArrayList indexList = new System.Collections.ArrayList();
		for(int i = 0; i < currentKatanaElement.katanaExistList.Count; i++) {
			if(!currentKatanaElement.katanaExistList[i]) {
				indexList.Add(i);
			}
		}
		return (int[])indexList.ToArray(typeof(int));
	}
	
	/// <summary>
	/// Counts set flags, so a sword that is still shrinking counts until its animation ends.
	/// </summary>
	public int CurrentKatanaCount() {
		int count = 0;
		foreach(var exists in currentKatanaElement.katanaExistList) {
			if(exists) {
				count++;
			}
		}
		return count;
	}
	
	private Vector2 KatanaBasePositionWithIndex(int index) {
		Vector2 basePos = Vector2.zero;
		// Three rows of five slots: 0–4 at y -80, 5–9 at y -230 and 10–14 at y -380. Slots in a
		// row are 225 units apart in x, and each row starts at a different x. Any other index
		// stays at the origin.
		switch(index) {
		case 0:
			basePos = new Vector2(-470f, -80f);
			break;
		case 1:
			basePos = new Vector2(-245, -80f);
			break;
		case 2:
			basePos = new Vector2(-20, -80f);
			break;
		case 3:
			basePos = new Vector2(205, -80f);
			break;
		case 4:
			basePos = new Vector2(430, -80f);
			break;
		case 5:
			basePos = new Vector2(-395, -230f);
			break;
		case 6:
			basePos = new Vector2(-170, -230f);
			break;
		case 7:
			basePos = new Vector2(55, -230f);
			break;
		case 8:
			basePos = new Vector2(280, -230f);
			break;
		case 9:
			basePos = new Vector2(505, -230f);
			break;
		case 10:
			basePos = new Vector2(-505, -380f);
			break;
		case 11:
			basePos = new Vector2(-280, -380f);
			break;
		case 12:
			basePos = new Vector2(-55, -380f);
			break;
		case 13:
			basePos = new Vector2(170, -380f);
			break;
		case 14:
			basePos = new Vector2(395, -380f);
			break;
		
		}
		
		// A 1536×2048 portrait screen gives a height/width ratio of 1.33, so the grid moves 60
		// units up; 1080×1920 gives 1.78, so it stays where it is.
		float aspect = (float)Screen.height / (float)Screen.width;
		if(aspect > 1.52f) {
			basePos = basePos + new Vector2(0f, 0f);
		}else {
			basePos = basePos + new Vector2(0f, 60f);
		}
		
		return basePos;
		
	}
	
	
}
