/*
 * Drives small game scripts directly on the engine host: a second singleton manager removing
 * itself, a delayed call that fires only once its time has passed, and a loader that fills an
 * Image from a zip bundle on disk. Objects are made inside Build or Run, and the clock moves with
 * Step or Wait.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The engine's jobs as the game's own scripts use them.</summary>
public class EngineTests
{
	[Fact]
	public void SecondManagerCopyRemovesItself()
	{
		Fresh.Start();
		CustomMethodManager first = null, second = null;
		// Both copies are made in one Build, so after one Step the first holds Instance and only
		// the second's GameObject is gone.
		Engine.Build(() =>
		{
			first = new GameObject("Manager").AddComponent<CustomMethodManager>();
			second = new GameObject("Manager").AddComponent<CustomMethodManager>();
		});
		Engine.Step();
		Assert.Same(first, SingletonMonoBehaviour<CustomMethodManager>.Instance);
		Assert.True(first.gameObject != null);
		// Unity's overloaded == reports a destroyed object as null even while the reference is
		// still held.
		Assert.True(second.gameObject == null);
	}

	[Fact]
	public void DelayedMethodRunsOnlyAfterItsDelay()
	{
		Fresh.Start();
		var manager = new GameObject("Manager").AddComponent<CustomMethodManager>();
		int calls = 0;
		Engine.Run(() => manager.DoDelayMethod(() => calls++, 2f));
		// At 1.9 s the 2 s delay has not yet passed; 0.2 s more brings the clock to 2.1 s, and by
		// then the action has run exactly once.
		Engine.Wait(1.9f, 0.1f);
		Assert.Equal(0, calls);
		Engine.Wait(0.2f, 0.1f);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void CachingLoadPutsTheBundlesTextureOnItsImage()
	{
		string dir = Fresh.Start();
		string bundle = Path.Combine(dir, "bundle.zip");
		// Two 512 by 512 PNG entries go into the bundle; with AssetName empty, the image ends up
		// showing the T_C25 one at full width.
		using (var zip = ZipFile.Open(bundle, ZipArchiveMode.Create))
			foreach (string name in new[] { "T_C24", "T_C25" })
				using (Stream s = zip.CreateEntry(name + ".png").Open())
					s.Write(new Texture2D(512, 512).EncodeToPNG());
		Image image = null;
		Engine.Build(() =>
		{
			image = new GameObject("Image").AddComponent<Image>();
			var loader = new GameObject("Loader").AddComponent<CachingLoadExample>();
			loader.BundleURL = "file://" + bundle;
			loader.AssetName = "";
			loader.image = image;
		});
		Engine.Wait(0.2f);
		Assert.Equal("T_C25", image.sprite.name);
		Assert.Equal(512f, image.sprite.rect.width);
	}
}
