/*
 * Starts each demo scene as the host does and checks it through the screen text and the captured
 * log. It then calls the Menu scene's boxes directly through their instance and Show methods and
 * drives them with host commands. Scene reads the active scene's name, so a scene change can be
 * checked right after each tap.
 */
using System.Linq;
using AldaRex;
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Issue 21: the demo scenes as the host starts them (J34), and the boxes of the Menu scene that
/// nothing in the code opens, called as a caller would (J35).
/// </summary>
public class DemosAndBoxesTests
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	static bool Logged(string text) { lock (Game.Log) return Game.Log.Any(l => l.Contains(text)); }

	// ---- J34: demos ----

	[Fact]
	public void TheDemoMainMenuOpensTheStoreDemoAndTheConverter()
	{
		Game.Start("Main");
		Game.Do("tap btnDingaStoreMain");
		Assert.Equal("DingaStore_Demo", Scene);
		// Escape leaves the store demo and returns to Main.
		Game.Do("key Escape");
		Assert.Equal("Main", Scene);
		Game.Do("tap btnUnicodeConverter");
		Assert.Equal("UnicodeConverter", Scene);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void TheStoreDemoStaysUnlicensedAndEncryptsAndDecrypts()
	{
		Game.Start("DingaStore_Demo");
		Game.Do("tap btnInitialise");
		string screen = Game.Screen();
		Assert.Contains("Initialisation status : False", screen);
		Assert.Contains("btnCheckStore \"Check Store\" (disabled)", screen);
		// Without a licence the store stays uninitialised, Check Store stays disabled and the log
		// says DRM is not initialised.
		Assert.True(Logged("DRM not initialised yet"));

		Game.Do("type txtEncryption hello reader", "tap btnEncrypt");
		// Encrypt stores its result in PlayerPrefs under TestEncryptionText. The result must be
		// non-empty and must not hold the plain text, and Decrypt logs the plain text back.
		string secret = PlayerPrefs.GetString("TestEncryptionText");
		Assert.NotEqual("", secret);
		Assert.DoesNotContain("hello", secret);
		Game.Do("tap btnDecrypt");
		Assert.True(Logged("hello reader"));
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void TheQRCodeDemoDecodesItsTestImages()
	{
		Game.Start("QRCodeDemo");
		Game.Do("tap Decode");
		Assert.Contains("\"QR code test 1\"", Game.Screen());
		// Selects the second test image and decodes it with the vertical-flip button.
		Game.Do("tap QRCode02", "tap Decode Flip Vertical");
		Assert.Contains("\"https://example.com/qr/2\"", Game.Screen());
	}

	[Fact]
	public void ThePoolExamplesHearTheirPoolCreatedAndTheirSpawns()
	{
		Game.Start("PoolManagerExamples");
		Assert.True(Logged("Delegate ran for pool Audio"));

		SpawnPool pool = PoolManager.Pools["Audio"];
		// The OnSpawnedExample object's own transform is spawned as the prefab, so both log lines
		// name the spawned copy.
		Transform item = pool.Spawn(Object.FindObjectOfType<OnSpawnedExample>().transform, Vector3.zero, Quaternion.identity);
		pool.Despawn(item);
		Assert.True(Logged("OnSpawned running for '" + item.name + "' in pool 'Audio'"));
		Assert.True(Logged("OnDespawned unning for '" + item.name + "' in pool 'Audio'"));

		// The scene's spawners: sounds and music in the Audio pool, particles in their own pool.
		Game.Do("wait 4");
		// Each spawner must have logged a spawn and a despawn for its first numbered item, and the
		// item name is the assert message.
		foreach (string spawned in new[] { "'OnSpawnedExample001' in pool 'Audio'", "'Music001' in pool 'Audio'", "'Particles001' in pool 'Particles'" })
		{
			Assert.True(Logged("OnSpawned running for " + spawned), spawned);
			Assert.True(Logged("OnDespawned unning for " + spawned), spawned);
		}
	}

	// ---- J35: boxes of the Menu scene ----

	[Fact]
	public void TheRatingsBoxShowsEverySixthCallUntilRatedOrNever()
	{
		Game.Start();
		Box_Ratings box = Box_Ratings.instance;
		// Five calls in a row keep the box closed, and the sixth opens it.
		for (int i = 0; i < 5; i++) box.Show();
		Game.Do("wait 1");
		Assert.False(box.bActive);
		box.Show();
		Game.Do("wait 1");
		Assert.True(box.bActive);
		Game.Do("tap btnRate");
		// Rating opens the store link. After that, six more calls show nothing.
		Assert.Equal(Config_Links.GetStoreLink(), Application.LastOpenedURL);
		for (int i = 0; i < 6; i++) box.Show();
		Game.Do("wait 1");
		Assert.False(box.bActive);

		// With AlreadyRated cleared, the sixth call shows the box again. Never then sets the flag
		// and closes the box.
		PR_Profile.AlreadyRated = false;
		for (int i = 0; i < 6; i++) box.Show();
		Game.Do("wait 1", "tap btnNever");
		Assert.True(PR_Profile.AlreadyRated);
		Assert.False(box.bActive);
	}

	[Fact]
	public void TheTrialEndedBoxLeadsToTheFullVersionBox()
	{
		Game.Start();
		Box_TrialEnded.instance.Show();
		Game.Do("wait 1", "tap Box_TrialEnded/btnEnter");
		string screen = Game.Screen();
		Assert.DoesNotContain("Box_TrialEnded", screen);
		Assert.Contains("Box_FullVersion", screen);
	}

	[Fact]
	public void TheSendCodeBoxSendsTheUnlockCodeBySms()
	{
		Game.Start();
		Box_SendCode.instance.Show("CODE-12345");
		Game.Do("wait 1", "type inputPhoneNum 0971234567", "tap btnSend");
		Assert.DoesNotContain("Box_SendCode", Game.Screen());
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void TheCustomerServiceBoxShowsTheServerNumbersAndOpensThePage()
	{
		Game.Start();
		Box_CustomerService.instance.Show();
		Game.Do("wait 1");
		string screen = Game.Screen();
		// Carriage returns are removed so the two adjacent button lines match whatever the line
		// ending. Button 2 must not show a 0979 number.
		Assert.Contains("button btnCustomerServices3 \"09790000010\"\n  button btnCustomerServices4 \"09790000011\"", screen.Replace("\r", ""));
		Assert.DoesNotContain("btnCustomerServices2 \"0979", screen);
		Game.Do("tap btnCustomerServices1");
		Assert.Equal("fb://page/100000000000001", Application.LastOpenedURL);
		Game.Do("tap btnCustomerServices3");
		Assert.Equal(0, Game.Exceptions);
	}

	/// <summary>A box's scale-and-fade picture (its image set as the inspector does): the hide takes the hide time, a new show brings it back in its own colour.</summary>
	[Fact]
	public void AnAnimatedItemShowsAgainInItsColourAfterAHide()
	{
		Game.Start();
		GameObject go = new GameObject("Item", typeof(RectTransform), typeof(UnityEngine.UI.Image));
		ItemAnimator item = go.AddComponent<ItemAnimator>();
		item.image = go.GetComponent<UnityEngine.UI.Image>();
		item.image.color = new Color(1f, 0.5f, 0f, 1f);
		item.animationType = UI_AnimationType.ScaleAndFade;
		// This first short run gives the new component frames before it is shown.
		EngineLoop.Run(0.1f);
		item.ShowAnimations();
		EngineLoop.Run(0.6f);
		item.HideAnimations();
		// The 0.35-second run covers the hide, which must end fully transparent. Showing again
		// must bring back the set colour and a scale of one.
		EngineLoop.Run(0.35f);
		Assert.Equal(0f, item.image.color.a);
		item.ShowAnimations();
		EngineLoop.Run(0.6f);
		Assert.Equal(new Color(1f, 0.5f, 0f, 1f), item.image.color);
		Assert.Equal(Vector3.one, go.transform.localScale);
	}

	[Fact]
	public void TheLoadingBoxLoadsTheLevelItIsGiven()
	{
		Game.Start();
		// StartLoading takes a build index, found from the position of "Game" among the registered
		// scene names.
		LoadingBox.instance.StartLoading(GameType.Practice, EngineLoop.SceneNames.ToList().IndexOf("Game"));
		Game.Do("wait 3");
		Assert.Equal("Game", Scene);
		Assert.Equal(GameType.Practice, Object.FindObjectOfType<LevelBehaviors>().gameType);
		Assert.Equal(0, Game.Exceptions);
	}
}
