using UnityEngine;
using UnityEngine.UI;
using uTools;

static partial class Scenes
{
	/// <summary>Canvas units to world units: the 2272-unit-high canvas fills the camera's 10 world units.</summary>
	const float CanvasScale = 10f / 2272f;

	/// <summary>"Top": the main screen.</summary>
	public static void Top()
	{
		Kit.BeginScene();
		CameraAndEventSystem();

		// Made first so its Start (which finds its Image) runs before anything asks CanvasController
		// for the scaler, which fits this background.
		BackgroundController background = Background(Kit.Obj("Background"));

		GameObject main = TopCanvas("MainCanvas");
		background.transform.SetParent(main.transform, false);
		var canvasController = main.AddComponent<CanvasController>();
		canvasController.backgroundController = background;
		GameObject ui = TopCanvas("UICanvas");
		GameObject extra = TopCanvas("AdditionalUICanvas");
		Kit.Set(canvasController, "uiCanvasScaler", ui.GetComponent<CanvasScaler>());
		Kit.Set(canvasController, "additionalUICanvasScaler", extra.GetComponent<CanvasScaler>());

		// The main screen: swords, the polishing ball, smoke and characters, the treasure box, the
		// leaf and the coins share the canvas's space (swords, coins and box are tapped by collider).
		var katanas = Kit.Add<KatanaSystem>("KatanaSystem", main);
		katanas.katanaPrefab = KatanaPrefab();

		GameObject smoke = ParticlePrefab("Smoke");
		smoke.AddComponent<ToonEffectSortingLayer>().sortingLayerName = "Effect";
		var uchiko = Kit.Add<UchikoSystem>("UchikoSystem", main);
		uchiko.gameObject.AddComponent<AudioSource>();
		uchiko.ponponAudioClip = Kit.Clip("Ponpon");
		uchiko.bonAudioClip = Kit.Clip("Bon");
		uchiko.smokeEffectPrefab = smoke;
		uchiko.uchikoPrefab = Kit.Prefab("Uchiko", "UCHIKO");
		Kit.Image("Ball", uchiko.uchikoPrefab);
		uchiko.uchikoPrefab.AddComponent<Uchiko>();
		uchiko.uchikoParticlePrefab = ParticlePrefab("UchikoParticle");
		uchiko.uchikoParticlePrefab.AddComponent<ParticleSortingLayer>().sortingLayerName = "Effect";
		uchiko.characterControllerPrefab = CharacterPrefab();

		var leaf = Kit.Add<LeafController>("Leaf", main);
		leaf.gameObject.AddComponent<Image>();
		leaf.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(150, 150);
		leaf.GetComponent<BoxCollider2D>().enabled = false;
		leaf.transform.localPosition = new Vector3(0, 1500, 0);
		leaf.blastEffectPrefab = ParticlePrefab("LeafBlast");

		// Before the box: a tap that opens the box into coins must not reach those new coins in the
		// same frame, before their Start.
		var coins = Kit.Add<CoinSystemManager>("CoinSystem", main);
		coins.gameObject.AddComponent<AudioSource>().clip = Kit.Clip("Coin");
		coins.coinPrefab = CoinPrefab();

		var tamate = Kit.Add<TamateControl>("TamateControl", main);
		tamate.audioSource = tamate.gameObject.AddComponent<AudioSource>();
		tamate.bonAudioClip = Kit.Clip("Bon");
		tamate.leafController = leaf;
		tamate.coinBase = Kit.Image("CoinBase", tamate.gameObject).gameObject;
		tamate.openSprite = Kit.Sprite("Tamate_Open");
		tamate.closeSprite = Kit.Sprite("Tamate_Close");
		tamate.smokeEffectPrefab = smoke;
		tamate.tamatePrefab = Kit.Prefab("Tamate", "Tamate");
		tamate.tamatePrefab.AddComponent<Image>();
		tamate.tamatePrefab.AddComponent<BoxCollider2D>().size = new Vector2(200, 200);
		tamate.tamatePrefab.AddComponent<uTweenPosition>();

		var top = Kit.Add<TopViewController>("TopView", main);
		GameObject fever = Kit.Image("FeverEffect", top.gameObject).gameObject;
		fever.SetActive(false);
		Kit.Set(top, "feverEffect", fever);

		// The interface canvas: the coin count, the room title scroll, the footer and the ad strip.
		GameObject header = Kit.Obj("Header", ui);
		header.transform.localPosition = new Vector3(0, 1000, 0);
		coins.coinSymbol = coins.haveCoinSymbol = Kit.Image("CoinSymbol", header);
		coins.coinSymbol.transform.localPosition = new Vector3(-450, 0, 0);
		coins.haveCoinText = Kit.Text("CoinText", header);

		var title = Kit.Button("RoomTitle", ui).gameObject.AddComponent<RoomTitleMakimono>();
		title.GetComponent<Button>().onClick.AddPersistentListener(title, "DidPushRoomTitleMakimonoButton");
		title.transform.localPosition = new Vector3(0, 800, 0);
		Kit.Set(title, "roomTitle", Kit.Text("RoomTitleText", title.gameObject));
		Kit.Set(title, "boostText", Kit.Text("BoostText", title.gameObject));

		var footer = Kit.Add<FooterMenuController>("Footer", ui);
		footer.coinBase = tamate.coinBase;
		footer.buttons = new[] {
			LabelButton("Ninmu", footer.gameObject, "忍務", footer, "DidPushNinmuBtn"),
			LabelButton("Interior", footer.gameObject, "内装", footer, "DidPushInteriorSeetingBtn"),
			LabelButton("Kuji", footer.gameObject, "くじ", footer, "DidPushKujiBtn"),
			LabelButton("KatanaCho", footer.gameObject, "刀帳", footer, "DidPushKatanaChoBtn"),
		};
		Kit.Image("Badge", footer.buttons[0].gameObject).gameObject.AddComponent<NinmuBadge>();
		Kit.Image("DummyAd", ui).gameObject.AddComponent<DummyAdController>();

		// The overlay canvas: the dim background, the alerts and the panels.
		var additional = extra.AddComponent<AdditionalUIManager>();
		additional.additionalBg = Kit.Image("AdditionalBg", extra).gameObject;
		additional.additionalBg.SetActive(false);
		additional.alertPrefab = OnlineAlertPrefab("Alert", "");
		additional.videoAlertPrefab = VideoAlertPrefab();
		TopPanels(extra, additional);
	}

	/// <summary>A room: the background image with its four item images (BackgroundController).</summary>
	static BackgroundController Background(GameObject go)
	{
		var background = go.AddComponent<BackgroundController>();
		go.AddComponent<Image>();
		background.kakejiku = Kit.Image("Kakejiku", go);
		background.tsubo = Kit.Image("Tsubo", go);
		background.fusuma = Kit.Image("Fusuma", go);
		background.kabin = Kit.Image("Kabin", go);
		return background;
	}

	static GameObject TopCanvas(string name)
	{
		GameObject canvas = Kit.Obj(name);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>();
		canvas.transform.localScale = Vector3.one * CanvasScale;
		return canvas;
	}

	static GameObject KatanaPrefab()
	{
		GameObject go = Kit.Prefab("Katana", "KATANA");
		go.AddComponent<Image>();
		// Rows are 150 apart (±30 jitter) at scale 0.69-0.79: 120 high keeps neighbours apart.
		go.AddComponent<BoxCollider2D>().size = new Vector2(160, 120);
		var katana = go.AddComponent<Katana>();
		katana.katanaDagamed0 = Kit.Sprite("Katana_Damaged0");
		katana.katanaDagamed1 = Kit.Sprite("Katana_Damaged1");
		katana.katanaDagamed2 = Kit.Sprite("Katana_Damaged2");
		katana.katanaBroken = Kit.Sprite("Katana_Broken");
		return go;
	}

	/// <summary>A particle effect that removes itself once its particles are gone (UchikoParticle).</summary>
	static GameObject ParticlePrefab(string name)
	{
		GameObject go = Kit.Prefab(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Renderer>();
		go.AddComponent<UchikoParticle>();
		return go;
	}

	static GameObject CharacterPrefab()
	{
		GameObject go = Kit.Prefab("CharacterController");
		go.AddComponent<CanvasGroup>();
		var controller = go.AddComponent<CharacterController>();
		controller.character = Kit.Image("Character", go).gameObject.AddComponent<Character>();
		var bubble = Kit.Add<ChatBubbleController>("ChatBubble", go);
		bubble.bubbleBg = Kit.Image("BubbleBg", bubble.gameObject);
		var scale = bubble.bubbleBg.gameObject.AddComponent<uTweenScale>();
		scale.duration = 0.3f;
		scale.enabled = false;
		bubble.chatText = Kit.Text("ChatText", bubble.bubbleBg.gameObject);
		controller.chatBubbleController = bubble;
		return go;
	}

	static GameObject CoinPrefab()
	{
		GameObject go = Kit.Prefab("Coin", "COIN");
		go.AddComponent<Image>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		GameObject text = Kit.Prefab("CoinText");
		text.AddComponent<Text>();
		text.AddComponent<CanvasGroup>();
		text.AddComponent<CoinTextController>();
		go.AddComponent<CoinController>().coinTextPrefab = text;
		return go;
	}

	static GameObject VideoAlertPrefab()
	{
		GameObject go = Kit.Prefab("VideoAlert");
		Kit.Image("Frame", go);
		var alert = go.AddComponent<VideoCheckAlert>();
		alert.titleText = Kit.Text("Title", go, "動画を見て\n金貨20,000枚を受け取りますか？");
		alert.okButton = LabelButton("OkButton", go, "見る");
		alert.noButton = LabelButton("NoButton", go, "見ない");
		alert.getButton = LabelButton("GetButton", go, "受け取る");
		alert.errorButton = LabelButton("ErrorButton", go, "閉じる");
		alert.getButton.gameObject.SetActive(false);
		alert.errorButton.gameObject.SetActive(false);
		return go;
	}
}
