using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>The panels of the Top scene that AdditionalUIManager opens, on its overlay canvas.</summary>
	static void TopPanels(GameObject canvas, AdditionalUIManager ui)
	{
		// The main screen's room and title scroll, which the decorating and room panels change.
		var realBackground = Object.FindObjectOfType<BackgroundController>();
		var makimono = Object.FindObjectOfType<RoomTitleMakimono>();

		ui.kuji = KujiPanel(canvas);
		ui.interiorSetting = InteriorPanel(canvas, realBackground, makimono);
		ui.roomListViewController = RoomListPanel(canvas, realBackground, makimono);
		ui.ninmuViewController = NinmuPanel(canvas);
		ui.katanaChoController = KatanaChoPanel(canvas);
		ui.tokenShareController = TokenSharePanel(canvas, ui.additionalBg.GetComponent<Image>());
		foreach (var panel in new[] { ui.kuji, ui.interiorSetting, ui.roomListViewController.gameObject,
			ui.ninmuViewController.gameObject, ui.katanaChoController.gameObject, ui.tokenShareController.gameObject })
			panel.SetActive(false);
	}

	/// <summary>A button with a text label as its first child.</summary>
	static Button LabelButton(string name, GameObject parent, string label, Object target = null, string method = null)
	{
		var b = Kit.Button(name, parent, target, method);
		Kit.Text("Label", b.gameObject, label);
		return b;
	}

	static TabButton Tab(string name, GameObject parent, string label, Object target, string method) =>
		LabelButton(name, parent, label, target, method).gameObject.AddComponent<TabButton>();

	/// <summary>A scroll view (ScrollRectPlus with a scrollbar handle); returns its content.</summary>
	static GameObject ScrollView(GameObject go, bool vertical)
	{
		var scroll = go.AddComponent<ScrollRectPlus>();
		var content = Kit.Obj("Content", go);
		scroll.content = (RectTransform)content.transform;
		scroll.vertical = vertical;
		scroll.horizontal = !vertical;
		var bar = Kit.Add<Scrollbar>("Scrollbar", go);
		bar.handleRect = Kit.Image("Handle", bar.gameObject).rectTransform;
		if (vertical) scroll.verticalScrollbar = bar; else scroll.horizontalScrollbar = bar;
		return content;
	}

	static GameObject KujiPanel(GameObject canvas)
	{
		var kuji = Kit.Obj("KujiView", canvas);
		var controller = kuji.AddComponent<KujiController>();

		var alertPrefab = Kit.Prefab("KujiAlert");
		var alert = alertPrefab.AddComponent<KujiAlert>();
		Kit.Text("Message", alertPrefab, "くじを引きますか？");
		alert.kujiPrice = Kit.Text("KujiPrice", alertPrefab);
		alert.okButton = LabelButton("KujiOkButton", alertPrefab, "引く");
		alert.cancelButton = LabelButton("KujiCancelButton", alertPrefab, "やめる");
		controller.kujiAlertPrefab = alertPrefab;

		var resultPrefab = Kit.Prefab("KujiResult");
		var result = resultPrefab.AddComponent<TestKujiResult>();
		result.resultText = Kit.Text("ResultText", resultPrefab);
		result.okButton = LabelButton("KujiResultOkButton", resultPrefab, "OK");
		controller.kujiTestResultPrefab = resultPrefab;
		return kuji;
	}

	static GameObject InteriorPanel(GameObject canvas, BackgroundController realBackground, RoomTitleMakimono makimono)
	{
		var panel = Kit.Obj("InteriorSettingView", canvas);
		var c = panel.AddComponent<InteriorSettingController>();
		Kit.Set(c, "tBtnKakejiku", Tab("KakejikuTab", panel, "掛軸", c, "DidPushTBtnKakejiku"));
		Kit.Set(c, "tBtnTsubo", Tab("TsuboTab", panel, "壷", c, "DidPushTBtnTsubo"));
		Kit.Set(c, "tBtnFusuma", Tab("FusumaTab", panel, "ふすま", c, "DidPushTBtnFusuma"));
		Kit.Set(c, "tBtnKabin", Tab("KabinTab", panel, "花瓶", c, "DidPushTBtnKabin"));
		Kit.Set(c, "tBtnClose", LabelButton("CloseButton", panel, "閉じる", c, "DidPushCloseButton").gameObject);

		var row = Kit.Prefab("InteriorRow");
		var r = row.AddComponent<RowOfInteriorItem>();
		r.button = row.AddComponent<Button>();
		row.AddComponent<Image>();
		r.button.onClick.AddPersistentListener(r, "DidPushRowOfInteriorItem");
		r.itemView = Kit.Obj("ItemView", row);
		r.itemImage = Kit.Image("ItemImage", r.itemView);
		r.itemTitle = Kit.Text("ItemTitle", r.itemView);
		r.boostText = Kit.Text("BoostText", Kit.Image("Boost", r.itemView).gameObject);
		r.karaView = Kit.Image("KaraView", row).gameObject;

		// Each list sits directly under the panel (ScrollInteriorItem asks its parent for the
		// controller); its content's parent holds the ScrollRect.
		void AddList<T>(string name, string field, bool vertical, bool grid) where T : ScrollInteriorItem
		{
			var go = Kit.Obj(name, panel);
			var list = go.AddComponent<T>();
			var content = ScrollView(go, vertical);
			if (grid) content.AddComponent<GridLayoutGroup>().cellSize = new Vector2(300, 300);
			Kit.Set(list, "rowPrefab", row);
			Kit.Set(list, "scrollContent", content);
			Kit.Set(c, field, go);
		}
		AddList<ScrollKakejikuController>("ScrollKakejiku", "scrollKakejiku", false, false);
		AddList<ScrollTsuboController>("ScrollTsubo", "scrollTsubo", false, false);
		AddList<ScrollFusumaController>("ScrollFusuma", "scrollFusuma", true, true);
		AddList<ScrollKabinController>("ScrollKabin", "scrollKabin", false, true);

		Kit.Set(c, "bgControllerPrefab", Background(Kit.Prefab("DummyBackground")).gameObject);
		Kit.Set(c, "realBackground", realBackground);
		Kit.Set(c, "roomTitleMakimono", makimono);
		return panel;
	}

	static RoomListViewController RoomListPanel(GameObject canvas, BackgroundController realBackground, RoomTitleMakimono makimono)
	{
		var panel = Kit.Obj("RoomListView", canvas);
		var c = panel.AddComponent<RoomListViewController>();
		LabelButton("CloseButton", panel, "閉じる", c, "DidPushCloseButton");
		Kit.Set(c, "scrollContent", ScrollView(Kit.Obj("RoomScroll", panel), true));

		var charaRow = Kit.Prefab("CharacterRow");
		Kit.Image("Chara", charaRow);

		var rowPrefab = Kit.Prefab("RoomListRow");
		var row = rowPrefab.AddComponent<RoomListRow>();
		rowPrefab.AddComponent<LayoutElement>();
		var normal = Kit.Button("NormalRowButton", rowPrefab, row, "DidPushNomalRowButton");
		row.normalView = normal.gameObject;
		row.normalTitle = Kit.Text("NormalTitle", normal.gameObject);
		row.karaView = Kit.Image("KaraView", rowPrefab).gameObject;
		row.selectedView = Kit.Obj("SelectedView", rowPrefab);
		row.selectedTitle = Kit.Text("SelectedTitle", row.selectedView);
		row.characterScrollViewContent = Kit.Obj("Content", Kit.Add<ScrollRect>("CharacterScroll", row.selectedView).gameObject);
		LabelButton("ChangeButton", row.selectedView, "変更", row, "DidPushChangeButton");
		row.sumiImage = Kit.Image("SumiImage", rowPrefab);
		row.characterRowPrefab = charaRow;
		Kit.Set(c, "roomListRowPrefab", rowPrefab);
		Kit.Set(c, "realBackground", realBackground);
		Kit.Set(c, "roomTitleMakimono", makimono);
		return c;
	}

	static NinmuViewController NinmuPanel(GameObject canvas)
	{
		var panel = Kit.Obj("NinmuView", canvas);
		var c = panel.AddComponent<NinmuViewController>();
		Kit.Set(c, "tBtnNikka", Tab("NikkaTab", panel, "日課", c, "DidPushBtnNikka"));
		Kit.Set(c, "tBtnSyuyo", Tab("SyuyoTab", panel, "主要", c, "DidPushBtnSyuyo"));
		Kit.Set(c, "tBtnClose", LabelButton("CloseButton", panel, "閉じる", c, "DidPushCloseButton").gameObject);
		foreach (var (scroll, content, name) in new[] { ("scrollNikka", "nikkaContent", "NikkaScroll"), ("scrollSyuyo", "syuyoContent", "SyuyoScroll") })
		{
			var go = Kit.Obj(name, panel);
			Kit.Set(c, scroll, go);
			Kit.Set(c, content, ScrollView(go, true));
		}

		var rowPrefab = Kit.Prefab("NinmuRow");
		var row = rowPrefab.AddComponent<NinmuRow>();
		row.ninmuTitle = Kit.Text("NinmuTitle", rowPrefab);
		row.progressText = Kit.Text("ProgressText", rowPrefab);
		row.progressSlider = Kit.Add<Slider>("ProgressSlider", rowPrefab);
		row.symbolImage = Kit.Image("Symbol", rowPrefab);
		row.amountText = Kit.Text("AmountText", rowPrefab);
		row.getButton = Kit.Button("GetButton", rowPrefab, row, "DidPushAchivementGetButton");
		row.buttonText = Kit.Text("ButtonText", row.getButton.gameObject, "受け取る");
		row.sumiImage = Kit.Image("SumiImage", rowPrefab);
		row.sumiImage.gameObject.SetActive(false);
		Kit.Set(c, "ninmuRowPrefab", rowPrefab);
		return c;
	}

	static KatanaChoController KatanaChoPanel(GameObject canvas)
	{
		var panel = Kit.Obj("KatanaChoView", canvas);
		var c = panel.AddComponent<KatanaChoController>();
		c.btn1 = Tab("KatanaChoTab", panel, "刀帳", c, "DidPushBtn1");
		c.btn2 = Tab("ChainTab", panel, "連鎖", c, "DidPushBtn2");
		c.kCho1 = Kit.Obj("KCho1", panel);
		c.kContent1 = ScrollView(c.kCho1, true);
		c.kCho2 = Kit.Obj("KCho2", panel);
		c.kContent2 = ScrollView(c.kCho2, false);
		LabelButton("CloseButton", panel, "閉じる", c, "DidPushCloseButton");

		// The chain tab's rows are in the scene, one per character in enum order.
		var scroll = c.kCho2.GetComponent<ScrollRectPlus>();
		for (int i = 0; i < 30; i++)
		{
			var chain = Kit.Add<CharacterChainRow>("CharacterChainRow", c.kContent2);
			chain.transform.localPosition = new Vector3(300 * i, 0, 0);
			chain.characterImage = Kit.Image("Character", chain.gameObject);
			chain.characterImage.sprite = Resources.Load<Sprite>("Textures/Character_Chain/C_C" + (i + 1));
			chain.characterImage.gameObject.AddComponent<Rigidbody2D>();
			chain.scrollView = scroll;
		}

		var rowPrefab = Kit.Prefab("KatanaChoRow");
		var row = rowPrefab.AddComponent<KatanaChoRow>();
		row.background = rowPrefab.AddComponent<Image>();
		rowPrefab.AddComponent<GUIGradient>();
		row.characterImg = Kit.Image("CharacterImg", rowPrefab);
		row.karaImg = Kit.Image("KaraImg", rowPrefab);
		row.nameBg = Kit.Image("NameBg", rowPrefab);
		row.nameText = Kit.Text("NameText", row.nameBg.gameObject);
		var share = Kit.Button("ShareButton", rowPrefab, row, "DidPushKatanaChoRowShareButton");
		row.twitterImg = share.GetComponent<Image>();
		c.trademarkRowPrefab = rowPrefab;
		return c;
	}

	static TokenShareController TokenSharePanel(GameObject canvas, Image additionalBackground)
	{
		var panel = Kit.Obj("TokenShareView", canvas);
		var c = panel.AddComponent<TokenShareController>();
		c.additionalUIBackground = additionalBackground;
		c.characterImage = Kit.Image("CharacterImage", panel);
		c.decisionText = Kit.Text("DecisionText", Kit.Image("Balloon", panel).gameObject);
		c.inputField = Kit.Add<MyInputField>("InputField", panel);
		c.inputField.textComponent = Kit.Text("Text", c.inputField.gameObject);
		c.inputField.onValueChanged.AddPersistentListener(c, "ValueChangeInputField");
		c.inputField.onEndEdit.AddPersistentListener(c, "EndEditInputField");
		LabelButton("CloseButton", panel, "閉じる", c, "DidPushCloseBtn");
		c.shareMenuView = Kit.Obj("ShareMenu", panel);
		c.twitterBtn = LabelButton("TwitterButton", c.shareMenuView, "シェア", c, "DidPushShareBtn");
		c.saveBtn = LabelButton("SaveButton", c.shareMenuView, "保存", c, "DidPushSaveAlbumBtn");
		c.saveBtn.transform.localPosition = new Vector3(0, -100, 0);
		return c;
	}
}
