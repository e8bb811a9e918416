/*
 * Polls once a second, after a one-second wait, and shows this badge image while the
 * NinmuDataManager or DailyDataManager onBadgeNinmu flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class NinmuBadge : MonoBehaviour {

    private Image badge;

	// Use this for initialization
	void Start () {
        badge = this.gameObject.GetComponent<Image>();

        InvokeRepeating("CheckOnBadgeNinmu", 1, 1);
	}

    private void CheckOnBadgeNinmu(){

        if(!badge){
            return;
        }

        if(SingletonMonoBehaviour<NinmuDataManager>.Instance.onBadgeNinmu || SingletonMonoBehaviour<DailyDataManager>.Instance.onBadgeNinmu){
            badge.enabled = true;
        } else {
            badge.enabled = false;
        }
    }
}
