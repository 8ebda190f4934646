// The scenes: one builder per scene the code loads by name, registered in build order. A builder
// creates the scene's root objects with the project's components and sets the references between
// them, as the scene files of the Unity project did; it runs inside EngineLoop's DeferAwake, so
// Awake runs once every reference is set.
using System.Collections.Generic;
using System.Linq;
using AldaRex;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
	static class Scenes
	{
		// Prefabs and assets of src/Resources that the scenes' inspector fields hold.
		const string TilePrefab = "Prefabs/UI/ContentButton";
		const string SoundClipPrefab = "Prefabs/SoundClip";
		const string MinigamePrefabs = "Prefabs/Minigames/";
		const string ItemPrefabs = "Prefabs/UI/";
		static readonly string[] QRImages = { "QRCodes/QRCode01", "QRCodes/QRCode02" };

		public static void Register()
		{
			EngineLoop.AddScene("Splash", Splash);
			EngineLoop.AddScene("Menu", MenuScene);
			EngineLoop.AddScene("Game_Reading", () => Game(GameType.Reading));
			EngineLoop.AddScene("Game_Practice", () => Game(GameType.Practice));
			EngineLoop.AddScene("Game_Minigames", () => Game(GameType.Minigames));
			EngineLoop.AddScene("Game", () => Game(GameType.None));
			EngineLoop.AddScene("Main", DingaMain);
			EngineLoop.AddScene("DingaStore_Demo", DingaStoreDemo);
			EngineLoop.AddScene("UnicodeConverter", UnicodeConverterDemo);
			EngineLoop.AddScene("QRCodeDemo", QRCodeDemo);
			EngineLoop.AddScene("PoolManagerExamples", PoolManagerExamples);
		}

		static Dictionary<string, int> Count(string field, int n) { return new Dictionary<string, int> { { field, n } }; }

		/// <summary>The three stars of a HUD or summary (a star scaled to zero is gone).</summary>
		static RectTransform[] Stars(Transform parent)
		{
			return Enumerable.Range(1, 3).Select(i => (RectTransform)B.Label(parent, "Star" + i, "*").transform).ToArray();
		}

		// ---- what every scene holds ----

		/// <summary>
		/// The managers and boxes the scripts find as singletons. Those that keep themselves across
		/// scenes (GameResources, PR_Connector) are made only once; the others belong to each scene, as in Unity.
		/// </summary>
		static void Common(bool menu = false)
		{
			B.Single<PR_Config>();
			B.Single<UI_FontManager>();
			B.Single<GameResources>();
			B.Single<PR_Connector>();
			B.Single<AldaRex.AldaRex>("AldaRex");
			B.Single<AldaRexManager>();
			B.Single<PR_OfflineCacheManagerExtended>("PR_OfflineCacheManager");
			B.Single<MyConfigurationsManager>();
			B.Single<AnalyticsManager>();
			B.Single<FacebookManager>();
			B.Single<PermissionsManager>();
			B.Single<CheatDetector>();
			B.Root<EventSystem>("EventSystem");

			GameObject sound = B.Go("SoundManager");
			sound.Add<AudioSource>();
			SoundManager soundManager = sound.Add<SoundManager>();
			soundManager.soundClip = B.Prefab(SoundClipPrefab);
			soundManager.bMenu = menu;

			SpawnManager spawn = B.Root<SpawnManager>();
			spawn.shopItem = B.Prefab(ItemPrefabs + "ShopItem")?.transform;
			spawn.providerItem = B.Prefab(ItemPrefabs + "ProviderItem")?.transform;
			spawn.moreGameItem = B.Prefab(ItemPrefabs + "MoreGameItem")?.transform;
			spawn.txtAnswer006 = B.Prefab(MinigamePrefabs + "txtAnswer006")?.transform;
			spawn.txtAnswer007 = B.Prefab(MinigamePrefabs + "txtAnswer007")?.transform;
			spawn.SpawnpointCloud = B.Go("SpawnpointCloud", spawn.transform).transform;
			B.Root<SpawnPool>("ObjectPool").poolName = "ObjectPool";

			B.Panel<FadeManager>(back: null, set: f => f.objQuad = B.Go("Quad", f.transform).Add<Image>().gameObject);
			B.Panel<Box_Message>(back: "Cancel", enter: "OK");
			B.Panel<Box_BusyIndicator>(back: null);
			B.Panel<Box_Toast>(back: null);
			B.Panel<Box_FullVersion>(back: "Close", enter: "Buy");
		}

		static void Splash()
		{
			Common();
			B.Root<PR_ResourcesManager>().ManageResources = B.Prefab("Prefabs/MyManagedResources");
			B.Root<SplashMenu>();
		}

		// ---- Menu ----

		static void MenuScene()
		{
			Common(true);
			B.Root<PR_IAPManager>();
			B.Root<HiyPay>();

			MainMenuManager manager = B.Root<MainMenuManager>();
			MainMenu main = B.Panel<MainMenu>(back: null);
			PlayerInfoSetter badge = B.Root<PlayerInfoSetter>("PlayerInfo");
			badge.defaultAvater = B.Asset<Sprite>("Sprites/DefaultAvatar");
			B.Fill(badge);

			SettingsMenu settings = B.Panel<SettingsMenu>();
			ToggleGroup languages = settings.gameObject.Add<ToggleGroup>();
			settings.btnMyanmar.GetComponent<Toggle>().group = languages;
			settings.btnEnglish.GetComponent<Toggle>().group = languages;
			settings.btnMyanmar.GetComponent<Toggle>().isOn = true;

			GameObject tile = B.Prefab(TilePrefab);
			manager.objMainMenu = main.gameObject;
			manager.objSettingsMenu = settings.gameObject;
			manager.objCreditsMenu = B.Panel<CreditsMenu>().gameObject;
			manager.objPauseMenu = B.Panel<PauseMenu>(back: null).gameObject;
			manager.objSummaryMenu = B.Panel<SummaryMenu>(back: null, set: m => m.stars = Stars(m.transform)).gameObject;
			manager.objReadingsSelectionMenu = B.Panel<ReadingsSelectionMenu>(set: m => m.objReading = tile).gameObject;
			manager.objPoemsSelectionMenu = B.Panel<PracticesSelectionMenu>(set: m => m.objPractice = tile).gameObject;
			manager.objMinigamesSelectionMenu = B.Panel<MinigamesSelectionMenu>(set: m => m.objReading = tile).gameObject;
			manager.objLoginMenu = LoginMenu().gameObject;
			manager.objLoginWithOthersMenu = LoginWithOthersMenu().gameObject;
			Statistics();

			B.Panel<Box_SSOLogin>(back: null);
			B.Panel<Box_MyProfileExtended>(back: "Close", set: ProfileRows);
			B.Panel<Box_MoreProfile>(back: null);
			B.Panel<Box_Download>(back: "Later", enter: "Download");
			B.Panel<Box_MoreGames>();
			B.Panel<Box_PaymentProviders>();
			B.Panel<Box_SubscriptionRules>();
			B.Panel<Box_BelverexPayment>();
			B.Panel<Box_PhoneNumber>();
			B.Panel<Box_Shop>();
			B.Panel<Box_WaitingSMS>(set: w => B.Label(w.transform, "txtMessage", "Waiting for the payment SMS..."));
			B.Panel<Box_PaymentMode>();
			B.Panel<Box_Easypoint>();
			B.Panel<Box_KBZPay>();
			B.Panel<Box_CBPay>();
			B.Panel<Box_WavePay>();
			B.Panel<Box_CustomerService>(counts: Count("btnCustomerServices", 4));
			B.Panel<Box_Ratings>(back: null);
			B.Panel<Box_TrialEnded>(back: "Close", enter: "Buy");
			B.Panel<Box_SendCode>();
			B.Panel<LoadingBox>(back: null);
			Keyboard();
		}

		/// <summary>No login screen class exists: the scene's LoginMenu is a Menu whose buttons the scene wires.</summary>
		static Menu LoginMenu()
		{
			Menu login = B.Panel<Menu>(name: "LoginMenu");
			B.Txt<FontSelector>(login.transform, "txtTitle", "Login");
			Button facebook = B.Btn(login.transform, "btnFacebook", "Login with Facebook").GetComponent<Button>();
			facebook.onClick.AddListener(AldaRex.AldaRex.LoginWithFacebook);
			Button others = B.Btn(login.transform, "btnOthers", "Login with phone number").GetComponent<Button>();
			others.onClick.AddListener(login.DestroyMenu);
			others.onClick.AddListener(() => MainMenuManager.instance.CreateMenu(MenuType.LoginWithOthersMenu));
			return login;
		}

		static Menu LoginWithOthersMenu()
		{
			Menu others = B.Panel<Menu>(name: "LoginWithOthersMenu");
			Menu_AccountKit kit = others.gameObject.Add<Menu_AccountKit>();
			kit.btnStart = B.Btn(others.transform, "btnStart", "Login with phone number");
			// the profile panel sits below a holder, so that opening the menu does not show it
			kit.objProfile = B.Marker(B.Go("Holder", others.transform).transform, "objProfile");
			kit.txtPhoneNumber = B.Label(kit.objProfile.transform, "txtPhoneNumber", "");
			return others;
		}

		/// <summary>Each telecom row of the profile holds its number and its verified mark.</summary>
		static void ProfileRows(Box_MyProfileExtended p)
		{
			foreach (string t in new[] { "Ooredoo", "Belverex", "MPT", "MyTel" })
			{
				GameObject row = B.Marker(p.transform, "obj" + t);
				typeof(Box_MyProfileExtended).GetField("obj" + t).SetValue(p, row);
				typeof(Box_MyProfileExtended).GetField("txtPhNo" + t).SetValue(p, B.Txt<FontSelector>(row.transform, "txtPhNo" + t));
				typeof(Box_MyProfileExtended).GetField("objVerified" + t).SetValue(p, B.Marker(row.transform, "objVerified" + t));
			}
		}

		/// <summary>The statistics panels (one per game type, and the overall one): nothing in the code opens them, so they sit in the scene hidden; shown, they read the stored statistics.</summary>
		static void Statistics()
		{
			GameObject statistics = B.Go("Statistics");
			statistics.SetActive(false);
			foreach (GameType type in new[] { GameType.Reading, GameType.Practice, GameType.Minigames })
			{
				Analytics_Generic panel = B.Go("Analytics_" + type, statistics.transform).Add<Analytics_Generic>();
				panel.gameType = type;
				panel.progressBar = Bar(panel.transform, "progressBar");
				B.Fill(panel);
			}
			Analytics_Overall overall = B.Go("Analytics_Overall", statistics.transform).Add<Analytics_Overall>();
			overall.progressBarReadings = Bar(overall.transform, "progressBarReadings");
			overall.progressBarPoems = Bar(overall.transform, "progressBarPoems");
			overall.progressBarMinigames = Bar(overall.transform, "progressBarMinigames");
		}

		static UI_ProgressBar Bar(Transform parent, string name)
		{
			UI_ProgressBar bar = B.Go(name, parent).Add<UI_ProgressBar>();
			bar.imgProgressBar = bar.gameObject.Add<Image>();
			return bar;
		}

		/// <summary>Box_Keyboard: 36 letter keys and the Shift, Language, Delete, Space and Enter keys; the keys tell the box by SendMessageUpwards.</summary>
		static void Keyboard()
		{
			B.Panel<Box_Keyboard>(back: null, set: k =>
			{
				k.keyboardButtons = Enumerable.Range(1, 36).Select(i => Key(k.transform, "Key" + i.ToString("00"), KeyboardKeyType.Keys)).ToArray();
				k.txtShift = Key(k.transform, "Shift", KeyboardKeyType.Shift).txtFont;
				k.txtLanguage = Key(k.transform, "Language", KeyboardKeyType.Language).txtFont;
				Key(k.transform, "Delete", KeyboardKeyType.Delete);
				Key(k.transform, "Space", KeyboardKeyType.Spacebar);
				Key(k.transform, "Enter", KeyboardKeyType.Enter);
			});
		}

		static KeyboardButton Key(Transform parent, string name, KeyboardKeyType type)
		{
			KeyboardButton key = B.Btn<KeyboardButton>(parent, name, type == KeyboardKeyType.Keys ? "" : name);
			key.keyboardType = type;
			if (type == KeyboardKeyType.Keys) key.txtFont = null; // a letter key's label is its own (ApplyText), not a localised text
			key.objMiddleBreak = B.Go("MiddleBreak", key.transform);
			key.objMiddleBreak.SetActive(false);
			return key;
		}

		// ---- game scenes ----

		/// <summary>Game_Reading, Game_Practice, Game_Minigames, and "Game" (the type the menu chose).</summary>
		static void Game(GameType type)
		{
			Common();
			GameObject cameraObject = B.Go("Main Camera");
			cameraObject.tag = "MainCamera";
			cameraObject.transform.position = new Vector3(0, 0, -10);
			Camera camera = cameraObject.Add<Camera>();
			camera.orthographicSize = 5.4f;
			cameraObject.Add<AudioListener>();

			InputManager input = B.Root<InputManager>();
			input.cam2D = camera;
			input.cam3D = camera;
			B.Root<QuadUI>().cam = camera;

			IngameMenuManager manager = B.Root<IngameMenuManager>();
			HUDMinigamesMenu hudMinigames = B.Panel<HUDMinigamesMenu>(back: null, set: m => m.stars = Stars(m.transform));
			manager.objHUDLessons = B.Panel<HUDLessonsMenu>(back: null, set: m => m.bDisableBackButton = true).gameObject;
			manager.objHUDMinigames = Enumerable.Repeat(hudMinigames.gameObject, (int)MinigameType.Max).ToArray();
			manager.objPauseMenu = B.Panel<PauseMenu>(back: null).gameObject;
			manager.objSummaryLessonsMenu = B.Panel<SummaryLessonsMenu>(back: null, set: m => { m.stars = Stars(m.transform); m.bDisableBackButton = true; }).gameObject;
			manager.objSummaryMenu = B.Panel<SummaryMenu>(back: null, set: m => m.stars = Stars(m.transform)).gameObject;
			manager.objQuadBlack = B.Panel<Menu>(back: null, name: "QuadBlack").gameObject;

			LevelBehaviors level = B.Root<LevelBehaviors>();
			level.CurIndex = -1;
			level.gameType = type;
			level.MaxIndex = type == GameType.Reading ? PlayerProfile.maxLevelReadings : type == GameType.Practice ? PlayerProfile.maxLevelPoems : PlayerProfile.maxLevelMinigames;
			level.objHUD_Small = B.Go("HUD_Small", level.transform);
			level.objHUD_Full = B.Go("HUD_Full", level.transform);

			B.Fill(B.Root<Timer>());

			// The end of a reading or poem: its content (absent here) opens the lessons summary, which saves the progress.
			if (type == GameType.Reading || type == GameType.Practice)
				B.Btn(null, "btnFinished").GetComponent<Button>().onClick.AddListener(() => IngameMenuManager.instance.CreateBox(IngameMenuType.SummaryLessonsMenu));

			if (type == GameType.None)
			{
				GameObject uiCamera = B.Go("UI Camera");
				uiCamera.tag = "Camera_UI";
				uiCamera.Add<Camera>();
				B.Root<InputManager3D>().cam = camera;
				B.Fill(B.Root<GameTapTap>());
			}
		}

		// ---- demo scenes ----

		static void DingaMain()
		{
			Common();
			B.Fill(B.Root<Dinga_MainMenu>());
		}

		static void DingaStoreDemo()
		{
			Common();
			B.Fill(B.Root<TestDingaStore>());
		}

		static void UnicodeConverterDemo()
		{
			Common();
			B.Fill(B.Root<UnicodeConverter>());
		}

		static void QRCodeDemo()
		{
			Common();
			B.Root<QRCodeDemo2>().testImages = QRImages.Select(B.Asset<Texture2D>).ToArray();
		}

		/// <summary>PoolManager's example scripts: the delegate that runs when the "Audio" pool is made, and a spawnable item that logs its spawns.</summary>
		static void PoolManagerExamples()
		{
			Common();
			B.Root<OnCreatedDelegateExample>();
			SpawnPool audio = B.Root<SpawnPool>("AudioPool");
			audio.poolName = "Audio";
			AudioSource sound = B.Root<OnSpawnedExample>().gameObject.Add<AudioSource>();
			sound.clip = B.Asset<AudioClip>("Sounds/Example");
			AudioSource music = B.Root<OnSpawnedExample>("Music").gameObject.Add<AudioSource>();
			music.clip = sound.clip;
			music.loop = true;
			ReallySimpleAudioSpawner audioSpawner = audio.gameObject.Add<ReallySimpleAudioSpawner>();
			audioSpawner.prefab = sound;
			audioSpawner.musicPrefab = music;

			B.Root<SpawnPool>("ParticlesPool");
			ParticleSystem particles = B.Root<ParticleSystem>("Particles");
			particles.gameObject.Add<OnSpawnedExample>();
			ReallySimpleParticleSpawner particleSpawner = B.Root<ReallySimpleParticleSpawner>();
			particleSpawner.poolName = "Particles";
			particleSpawner.prefab = particles;
			ParticleWaitTest waitTest = B.Root<ParticleWaitTest>();
			waitTest.particlesPoolName = "Particles";
			waitTest.particleSystemPrefab = particles;
		}
	}
}
