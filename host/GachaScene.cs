using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>"Gacha": the lottery scene. The managers it uses live on StartLoad's kept "Manager".</summary>
	public static void Gacha()
	{
		Kit.BeginScene();
		CameraAndEventSystem().gameObject.AddComponent<Reaktion.JitterMotion>().enabled = false;

		// The canvas is laid out in reference units (1280x2272); scaled so its height spans the
		// camera's 10 world units, as a camera-space canvas is.
		var canvas = Kit.Add<Canvas>("Canvas").gameObject;
		canvas.transform.localScale = Vector3.one * CanvasScale;
		canvas.AddComponent<CanvasScaler>();
		var canvasController = canvas.AddComponent<GachaCanvasController>();

		var anim = Kit.Add<GachaAnimationController>("GachaAnimation", canvas);
		anim.backgroundPerspective = Kit.Obj("BackgroundPerspective", canvas);
		// The background holds the three bamboos: its copy goes into the slash mask as the mask's
		// first child, where the animation looks the three names up.
		var background = Kit.Image("BackgroundImage", anim.backgroundPerspective);
		anim.backgroundImage = background.gameObject;
		canvasController.backgroundRectTransform = background.rectTransform;
		Image Bamboo(string name, float x)
		{
			var b = Kit.Image(name, background.gameObject);
			b.transform.localPosition = new Vector3(x, 0, 0);
			b.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(200, 1600);
			return b;
		}
		anim.bambooNormal = Bamboo("BambooNormal", -300);
		anim.bambooGold = Bamboo("BambooGold", 0);
		anim.bambooSilver = Bamboo("BambooSilver", 300);

		anim.slashMask = Kit.Image("SlashMask", canvas).gameObject;
		anim.slashMask.SetActive(false);
		anim.slashEffect = Kit.Image("SlashEffect", canvas).gameObject;
		anim.slashEffect.SetActive(false);
		anim.bambooLeaf = Kit.Image("BambooLeaf", canvas);
		anim.bambooLeft = Kit.Image("BambooLeft", canvas);
		anim.bambooRight = Kit.Image("BambooRight", canvas);
		anim.leftShoji = Kit.Image("LeftShoji", canvas).rectTransform;
		anim.leftShoji.localPosition = new Vector3(-320, 0, 0);
		anim.rightShoji = Kit.Image("RightShoji", canvas).rectTransform;
		anim.rightShoji.localPosition = new Vector3(320, 0, 0);
		anim.topLight = Kit.Image("TopLight", canvas);
		anim.flashImage = Kit.Image("FlashImage", canvas);
		anim.flashImage.color = new Color(1, 1, 1, 0);
		anim.selectText = Kit.Text("SelectText", canvas, "斬る竹を選んでください");
		anim.selectText.gameObject.SetActive(false);

		var view = Kit.Add<ItemViewControl>("ItemView", canvas);
		var rays = Kit.Add<RayEffect>("RayEffect", view.gameObject);
		rays.particles = Kit.Add<ParticlePlayground.PlaygroundParticlesC>("Particles", rays.gameObject);
		rays.rayPrefab = Kit.Prefab("Ray");
		rays.rayPrefab.AddComponent<Image>();
		rays.rayPrefab.AddComponent<RayControl>();
		rays.gameObject.SetActive(false);
		var itemImage = Kit.Image("ItemImage", view.gameObject);
		var title = Kit.Text("TitleText", view.gameObject);
		var description = Kit.Text("DescriptionText", Kit.Image("Description", view.gameObject).gameObject);
		var ok = LabelButton("OkButton", view.gameObject, "OK", view, "didPushOKButton");
		foreach (var go in new[] { itemImage.gameObject, title.gameObject, description.transform.parent.gameObject, ok.gameObject })
			go.SetActive(false);
		Kit.Set(view, "rayEffect", rays);
		Kit.Set(view, "itemImage", itemImage);
		Kit.Set(view, "okButton", ok);
		Kit.Set(view, "titleText", title);
		Kit.Set(view, "descriptionText", description);
		anim.itemViewControl = view;

		anim.whiteScreen = Kit.Image("WhiteScreen", canvas);
		anim.whiteScreen.color = new Color(1, 1, 1, 0);

		// Light2D lights are world objects beside the canvas.
		anim.bambooLight = Kit.Add<Light2D.LightSprite>("BambooLight");
		anim.bambooLight.Color = new Color(1, 1, 1, 0);
		anim.bambooLight.transform.localScale = new Vector3(10, 100, 1);
		anim.allLight = Kit.Add<Light2D.LightSprite>("AllLight");
		anim.allLight.Color = new Color(1, 1, 1, 100f / 255f);
		anim.allLight.transform.localScale = new Vector3(100, 100, 1);

		anim.kujiSEAudioSource = Kit.Add<AudioSource>("KujiSE");
		anim.firstClip = Kit.Clip("kuji_first");
		anim.secondClip = Kit.Clip("kuji_second");
	}
}
