/*
 * Checks the paid kuji draw in three ways: the whole flow through the host from Top into the Gacha
 * scene and back, the drawn item's mission completing at once, and the private picker that chooses
 * which interior item a draw gives.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The kuji and the Gacha scene.</summary>
public class GachaTests
{
	[Fact]
	public void PaidDrawPlaysTheGachaAndOkReturnsToTop()
	{
		Fresh.Start();
		Program.Start();
		Program.Command("wait 5");
		Program.Command("click Kuji");
		Program.Command("click KujiOkButton");
		Program.Command("wait 1");
		Assert.Equal("Gacha", Engine.loadedScene);
		Program.Command("wait 6");
		Program.Command("tap BambooSilver");
		Program.Command("wait 10");
		Assert.NotEmpty(GameObject.Find("TitleText").GetComponent<Text>().text);
		Assert.True(Object.FindObjectOfType<ParticlePlayground.PlaygroundParticlesC>().emit);
		Program.Command("click OkButton");
		Program.Command("wait 1");
		Assert.Equal("Top", Engine.loadedScene);
		// The paid draw leaves the balance at 0.
		Assert.Equal(0, CoinSystemManager.Instance.coinData.currentCoin);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PaidDrawCompletesTheDrawnItemsMissionAtOnce()
	{
		Fresh.Start();
		Program.Start();
		Player.Play("wait 3", "click Footer/Kuji");
		// Every other item is drawn out, so the draw gives the Heian scroll, whose mission is in the first list.
		foreach (InteriorItemData data in InteriorItemManager.Instance.InteriorItemList)
			if (data.itemSpot != TypeOfInteriorSpot.Kakejiku || data.itemType != TypeOfInteriorItem.Heian) data.getCount = 11;
		Player.Play("click KujiOkButton");
		NinmuData mission = NinmuDataManager.Instance.PrimaryNinmuList.Find(n => n.typeOfNinmu == TypeOfNinmu.GetInterior_Kakejiku_Heian);
		Assert.True(mission.didComplete);
		Assert.False(mission.didGetReward);
	}

	[Fact]
	public void DrawNeverGivesAnItemAtElevenCopiesAndNullWhenAllAreDrawn()
	{
		Fresh.Start();
		var items = new List<InteriorItemData>();
		// Forty items make four spots by ten types, all at the 11-copy cap. Index 37 is spot 37 %
		// 4 = 1 and type 37 / 4 = 9, which the assertion below names Tsubo and Heian.
		for (int i = 0; i < 40; i++) items.Add(new InteriorItemData((TypeOfInteriorSpot)(i % 4), (TypeOfInteriorItem)(i / 4), 11, false));
		items[37].getCount = 10;
		KujiController kuji = null;
		Engine.Build(() =>
		{
			var go = new GameObject("Manager");
			go.AddComponent<InteriorItemManager>().InteriorItemList = items;
			kuji = go.AddComponent<KujiController>();
		});
		MethodInfo draw = typeof(KujiController).GetMethod("DoGachaGetItem", BindingFlags.Instance | BindingFlags.NonPublic);
		// Twenty draws in a row return that one item, so the picker itself does not raise the
		// item's count.
		for (int n = 0; n < 20; n++)
		{
			var item = (InteriorItem)draw.Invoke(kuji, null);
			Assert.Equal((TypeOfInteriorSpot.Tsubo, TypeOfInteriorItem.Heian), (item.itemSpot, item.itemType));
		}
		items[37].getCount = 11;
		// Once that item also reaches 11, there is nothing left to draw.
		Assert.Null(draw.Invoke(kuji, null));
	}
}
