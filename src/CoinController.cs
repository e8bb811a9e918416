/*
 * A spilled coin that physics throws around until it is gathered, either by a tap routed through
 * CoinSystemManager or automatically 3 to 5 s after Start. Gathering shows a floating "+N" label
 * and tweens the coin to the coin symbol; only on arrival does it credit addCoin and destroy
 * itself. A flag makes gathering happen at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinController : MonoBehaviour {
    
    private RectTransform rectTransform;
    private Rigidbody2D rigid;
    private CircleCollider2D circleCollirder;
    [HideInInspector]
    public float gatherDuration = 1.0f;

    public GameObject coinTextPrefab;

    [HideInInspector]
    public int addCoin;

    public float coinRadius = 40;

    private bool didGatherIntoSymbol = false;

    void Start() {
        rectTransform = transform.GetComponent<RectTransform>();
        rigid = transform.GetComponent<Rigidbody2D>();
        circleCollirder = transform.GetComponent<CircleCollider2D>();

        rectTransform.sizeDelta = Vector2.one * coinRadius * 2;
        // The collider is 10 units wider than the drawn coin, giving taps extra reach.
        circleCollirder.radius = coinRadius + 10;

        Invoke("AutoGatherIntoSymbol", Random.Range(3f, 5f));
    }

    void AutoGatherIntoSymbol() {
        if (didGatherIntoSymbol == false) {
            GatherIntoSymbol();
        }
    }

    public void GatherIntoSymbol() {

        if (didGatherIntoSymbol == true) {
            return;
        }

        didGatherIntoSymbol = true;
        // Physics is frozen so it does not fight the move tween, and the collider is disabled so
        // further taps miss the coin.
        rigid.isKinematic = true;
        circleCollirder.enabled = false;

        GameObject coinText = (GameObject)Instantiate(coinTextPrefab, Vector3.zero, Quaternion.identity);
        coinText.transform.SetParent(transform.parent, false);
        coinText.transform.localPosition = new Vector2(transform.localPosition.x + Random.Range(50f, 50f), transform.localPosition.y + Random.Range(50f, 100f));
        // Placing the label right after the coin among its siblings makes it draw over the coin.
        coinText.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
        coinText.GetComponent<CoinTextController>().HideCointText(addCoin);

        // The symbol position is in the coins' local space, hence islocal.
        Vector3 destination = SingletonMonoBehaviour<CoinSystemManager>.Instance.CoinSymbolPosition();
        iTween.MoveTo(
            this.gameObject,
            iTween.Hash(
                "position"   , destination,
                "time"       , gatherDuration,
                "delay"      , 0f,
                "islocal"    , true,
                "easeType"   , iTween.EaseType.easeInOutQuad,
                "oncomplete" , "OnGatherCoinIntoSymbolComplete",
                "oncompletetarget"   , this.gameObject
            )
        );
    }
    void OnGatherCoinIntoSymbolComplete() {
        SingletonMonoBehaviour<CoinSystemManager>.Instance.ChangeHaveCoin(addCoin);
        Destroy(this.gameObject);
    }
}
