// The iTween and uTools stand-ins, seen through the game's scripts that rely on them.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uTools;
using Xunit;

public class TweenTests
{
	/// <summary>
	/// Fresh.Start runs before each test, because xUnit makes a new instance for every test.
	/// </summary>
	public TweenTests() { Fresh.Start(); }

	[Fact]
	public void UchikoIsGoneAfterFourLegs()
	{
		var go = new GameObject("Uchiko");
		go.AddComponent<Uchiko>().maxUchikoCount = 3;
		// With a maximum of 3 the swing runs four legs of 0.1 s each, 0.4 s in all; 0.06 s in, the
		// z angle is partway through the first leg.
		Engine.Wait(0.06f, 0.01f);
		float z = go.transform.localEulerAngles.z;
		Assert.InRange(z, 1f, 44f);
		Engine.Wait(0.32f, 0.01f); // three legs of 0.1 s are done
		Assert.True(go != null);
		Engine.Wait(0.08f, 0.01f); // the fourth ends
		Assert.True(go == null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CoinTextIsDestroyedAfterItsFade()
	{
		var go = new GameObject("CoinText");
		var text = go.AddComponent<Text>();
		var group = go.AddComponent<CanvasGroup>();
		var coinText = go.AddComponent<CoinTextController>();
		// The text shows the amount with a plus sign, then fades and moves, and it is destroyed
		// between 1.1 s and 1.25 s.
		Engine.Run(() => coinText.HideCointText(120));
		Assert.Equal("+120", text.text);
		Engine.Wait(1.1f);
		Assert.True(go != null);
		Assert.InRange(group.alpha, 0.01f, 0.99f);
		Assert.InRange(text.rectTransform.anchoredPosition.y, 150f, 200f);
		Engine.Wait(0.15f);
		Assert.True(go == null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DragMovesTheTargetByTheDelta()
	{
		var go = new GameObject("Handle");
		go.AddComponent<uDragObject>();
		go.transform.localPosition = new Vector3(10f, 20f, 0f);
		Engine.Step();
		// The drag adds its delta to the local position: (10, 20) + (30, -40) = (40, -20).
		EventSystem.Drag(go, new Vector2(30f, -40f));
		Engine.Wait(0.1f);
		Assert.Equal(new Vector3(40f, -20f, 0f), go.transform.localPosition);
		// The uTweenPosition is present although only uDragObject was added, and it must be idle
		// once the drag has moved the handle.
		Assert.False(go.GetComponent<uTweenPosition>().enabled);
		Assert.Empty(Engine.errors);
	}

	/// <summary>Starts the game as the host does and waits for the Top scene.</summary>
	static void StartTop()
	{
		Program.Start();
		// Waits at most 20 × 0.5 = 10 s for Top.
		for (int i = 0; i < 20 && Engine.loadedScene != "Top"; i++) Engine.Wait(0.5f);
		Assert.Equal("Top", Engine.loadedScene);
	}

	[Fact]
	public void GatheredCoinIsCreditedOnceAfterGatherDuration()
	{
		StartTop();
		var coins = SingletonMonoBehaviour<CoinSystemManager>.Instance;
		Engine.Run(() => coins.GenerateCoin(300, 1, new Vector2(0f, -200f), false));
		Engine.Step();
		var coin = coins.GetComponentInChildren<CoinController>();
		int before = coins.coinData.currentCoin;
		// Gathering twice must still credit the coin only once.
		Engine.Run(() => { coin.GatherIntoSymbol(); coin.GatherIntoSymbol(); });
		Engine.Wait(0.9f);
		Assert.Equal(before, coins.coinData.currentCoin);
		Engine.Wait(0.2f);
		Assert.Equal(before + 300, coins.coinData.currentCoin);
		Assert.True(coin == null);
		// Five more seconds with no change show that the second gather added nothing later.
		Engine.Wait(5f);
		Assert.Equal(before + 300, coins.coinData.currentCoin);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BrokenSwordFreesItsSlotOnlyAfterDelayAndDuration()
	{
		StartTop();
		var katanas = SingletonMonoBehaviour<KatanaSystem>.Instance;
		int before = katanas.CurrentKatanaCount();
		Assert.True(before > 0);
		var katana = katanas.GetComponentInChildren<Katana>();
		float scale = katana.transform.localScale.x;
		// A 0.5 s delay and a 0.3 s shrink end at 0.8 s, so the slot is still counted at 0.7 s and
		// freed by 0.9 s.
		Engine.Run(() => katanas.DestroyKatanaWithIndex(katana.katanaIndex, 0.5f, 0.3f));
		Engine.Wait(0.7f);
		Assert.Equal(before, katanas.CurrentKatanaCount());
		Assert.True(katana != null);
		Assert.True(katana.transform.localScale.x < scale); // shrinking
		Engine.Wait(0.2f);
		Assert.Equal(before - 1, katanas.CurrentKatanaCount());
		Assert.True(katana == null);
		Assert.Empty(Engine.errors);
	}
}
