// The two scenes, built in code from the game's scripts as the engine's scene files would hold
// them: objects named as the scripts look them up, every field a script reads set to the widget
// it stands for. Scripts that observe notifications sit on objects that stay active, as the
// engine sends no message to an inactive one; the loading of the stored game comes after the
// windows' observers and before the shake meter, the order the scripts expect. Art and sound
// clips are blank placeholders.
using System;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// The object is parented before its active flag is set. Every helper below creates a new
	/// object per call.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.active = active;
		return o;
	}

	/// <summary>
	/// Returns the component; callers reach its object through .gameObject.
	/// </summary>
	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Names are numbered from first. Many("RewardImage", 9, c, 0) gives RewardImage0 to
	/// RewardImage8, and Many("PrizeImage", 10, r, 101) gives PrizeImage101 to PrizeImage110.
	/// </summary>
	static T[] Many<T>(string name, int count, GameObject parent, int first = 1, bool active = true) where T : Component
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
			items[i] = Add<T>(name + (first + i), parent, active);
		return items;
	}

	// An NGUI button: collider, image button and the script that handles its click.
	static GameObject Button<T>(string name, GameObject parent, bool active = true) where T : MonoBehaviour
	{
		// The enabled collider and T's OnClick handler are what GameHost.Clickable looks for, so
		// every object built here can be found by the click command.
		GameObject button = Obj(name, parent, active);
		button.AddComponent<Collider>();
		button.AddComponent<UIImageButton>();
		button.AddComponent<T>();
		return button;
	}

	/// <summary>
	/// For script fields typed as UIImageButton rather than GameObject.
	/// </summary>
	static UIImageButton ImageButton<T>(string name, GameObject parent, bool active = true) where T : MonoBehaviour
	{
		return Button<T>(name, parent, active).GetComponent<UIImageButton>();
	}

	static AudioSource Audio(GameObject o)
	{
		return o.AddComponent<AudioSource>();
	}

	/// <summary>
	/// At a scale of 0.0001 the object stays active, so it still gets messages, while GameHost.Show
	/// treats it as hidden because the scale is under 0.01.
	/// </summary>
	static GameObject Tiny(string name, GameObject parent)
	{
		GameObject o = Obj(name, parent);
		o.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
		return o;
	}

	public static void BuildLoadingScene()
	{
		GameObject root = Obj("UI Root", null);
		GameObject anchor = Obj("Anchor", root);
		UpdateLoading loading = anchor.AddComponent<UpdateLoading>();
		loading.loadingGeneral = Add<UISprite>("LoadingGeneral", anchor);
		loading.loadingIphone5 = Add<UISprite>("LoadingIphone5", anchor);
		loading.loadingIpad = Add<UISprite>("LoadingIpad", anchor);
		loading.loadingBar = Add<UIFilledSprite>("LoadingBar", anchor);
		loading.label = Label("Percent", anchor);

		// The popup starts inactive. UpdatePopUp sits on the always-active root so it can still
		// act on the popup.
		UIPanel popup = Add<UIPanel>("UpdatePopup", root, false);
		Label("Message", popup.gameObject, "A new version of the game is available.");
		UpdatePopUp updatePopUp = root.AddComponent<UpdatePopUp>();
		updatePopUp.popup = popup;
		// Both buttons carry UpdateEvents; they differ only in their names.
		updatePopUp.yesBtn = ImageButton<UpdateEvents>("YesBtn", popup.gameObject);
		updatePopUp.noBtn = ImageButton<UpdateEvents>("NoBtn", popup.gameObject);

		// A root object of its own that holds both NetworkHandler and LoadingScene.
		GameObject networkHandler = Obj("NetworkHandler", null);
		networkHandler.AddComponent<NetworkHandler>();
		networkHandler.AddComponent<LoadingScene>();
	}

	public static void BuildGameScene()
	{
		// ShakeMeter later receives this camera as cam.
		GameObject camera = Obj("Main Camera", null);
		camera.AddComponent<Camera>();
		GameObject root = Obj("UI Root", null);
		Obj("Anchor", root).AddComponent<UIAnchor>();

		// The HUD.
		UIPanel hud = Add<UIPanel>("HUD", root);
		GameObject h = hud.gameObject;
		UILabel coinBank = Label("CoinBank", h);
		UILabel xp = Label("XP", h);
		UILabel level = Label("Level", h);
		UIFilledSprite xpBar = Add<UIFilledSprite>("XPBar", h);
		GameObject leftPanel = Obj("LeftPanel", h);
		leftPanel.AddComponent<UIAnchor>();
		UILabel coinTimer = Label("CoinTimer", leftPanel);
		GameObject stars = Obj("Stars", leftPanel);
		stars.AddComponent<Stars>();
		UISprite[] starSprites = Many<UISprite>("Star", 4, stars);
		GameObject drawer = Obj("HudPanel", h);
		drawer.AddComponent<UIAnchor>();
		drawer.transform.localPosition = new Vector3(480, 0, 0);
		UISprite expandedBackground = Add<UISprite>("ExpandedBackground", drawer);
		expandedBackground.depth = -1;
		// These six drawer buttons all share HudEvents. Leaderboard is built apart from them
		// because it starts inactive and its object is handed to HUDScript.
		foreach (string name in new[] { "Expanded", "Collapsed", "Menu", "Prizes", "DailyChallenge", "Slots" })
			Button<HudEvents>(name, drawer);
		GameObject leaderboard = Button<HudEvents>("Leaderboard", drawer, false);
		// These HUD buttons share their names with the FreeCoins and CoinShop windows. The windows
		// carry no click handler, so "click FreeCoins" finds only HUD/FreeCoins.
		Button<HudEvents>("FreeCoins", h);
		Button<HudEvents>("CoinShop", h);
		GameObject shakeButton = Button<HudEvents>("Shake", h);
		// ShakeUI later receives this UIButtonSound.
		UIButtonSound buttonSound = shakeButton.AddComponent<UIButtonSound>();
		GameObject wallButton = Button<HudEvents>("ActivateWallCoin", h);
		// The wall sprites, tag and count are children of the wall button, so their Window paths
		// go through HUD.
		UISprite wallDisabled = Add<UISprite>("WallDisabled", wallButton);
		UISprite wallEnabled = Add<UISprite>("WallEnabled", wallButton);
		GameObject wallTag = Obj("WallTag", wallButton);
		UILabel wallCount = Label("WallCount", wallButton);
		GameObject shakeBar = Obj("ShakeBar", h);
		UIFilledSprite[] shakeSprites = Many<UIFilledSprite>("ShakeSprite", 4, shakeBar);
		// These particle objects start inactive. WallParticles is handed to both HUDScript and
		// ShakeUI.
		GameObject shakeParticle = Obj("ShakeParticle", h, false);
		GameObject wallParticles = Obj("WallParticles", h, false);
		GameObject challengeParticle = Obj("ChallengeParticle", h, false);
		// The popups are shrunk rather than deactivated, so they stay active but are left out of
		// show until something scales them up.
		GameObject[] taskPopups = { Tiny("TaskPopup1", h), Tiny("TaskPopup2", h), Tiny("TaskPopup3", h) };
		// The label sits under a shrunk parent. RedemptionEffectHandeler receives both the label
		// and that parent.
		UILabel coinAdd = Label("CoinAdd", Tiny("CoinAddAnimation", h));
		GameObject arrowsPanel = Obj("ArrowsPanel", h);
		GameObject arrows = Obj("Arrows", arrowsPanel);
		UISprite arrowsText = Add<UISprite>("ArrowsText", arrowsPanel);

		// The windows.
		UIPanel prizeCabinet = Add<UIPanel>("PrizeCabinet", root, false);
		UIPanel menu = Add<UIPanel>("Menu", root, false);
		UIPanel coinShop = Add<UIPanel>("CoinShop", root, false);
		UIPanel freeCoins = Add<UIPanel>("FreeCoins", root, false);
		UIPanel dialog = Add<UIPanel>("Dialog", root, false);
		UIPanel levelUp = Add<UIPanel>("LevelUp", root, false);
		GameObject dailyMessage = Obj("DailyMessage", root, false);
		UIPanel dailyChallenge = Add<UIPanel>("DailyChallenge", root, false);
		UIPanel dailyReward = Add<UIPanel>("DailyChallengeReward", root, false);
		UIPanel coinBankPopup = Add<UIPanel>("CoinBankPopup", root, false);
		UIPanel rateApp = Add<UIPanel>("RateAppDialog", root, false);

		// Several windows hold a close-btn. The click command needs the window prefix only when
		// more than one of them is visible.
		CloseEvent closeCabinet = Button<CloseEvent>("close-btn", prizeCabinet.gameObject).GetComponent<CloseEvent>();
		closeCabinet.HUD = hud;
		closeCabinet.PrizeCabinet = prizeCabinet;
		closeCabinet.Menu = menu;

		GameObject m = menu.gameObject;
		Button<MenuEvents>("close-btn", m);
		Button<MenuEvents>("support", m);
		GameObject musicButton = Button<MenuEvents>("BtnMusic", m);
		GameObject pushButton = Button<MenuEvents>("BtnPN", m);
		GameObject sfxButton = Button<MenuEvents>("BtnSFX", m);
		UIImageButton specialCoinButton = ImageButton<MenuEvents>("BtnSpecialCoinInfo", m);
		UIImageButton fbLoginButton = ImageButton<MenuEvents>("BtnFB", m);
		// A panel nested in Menu. Window() stops at the nearest panel, so its back button reads
		// "InfoPanel/backBtn" and not "Menu/backBtn".
		UIPanel infoPanel = Add<UIPanel>("InfoPanel", m, false);
		Label("Info", infoPanel.gameObject, "Special coins: silver, giant, bucket, shower and wall coins.");
		Button<MenuEvents>("backBtn", infoPanel.gameObject);

		GameObject shop = coinShop.gameObject;
		Button<CoinShopEvents>("close-btn", shop);
		Button<CoinShopEvents>("coin-tab", shop);
		UISprite coinTabEnabled = Add<UISprite>("CoinTabEnabled", shop);
		UISprite coinTabDisabled = Add<UISprite>("CoinTabDisabled", shop);
		UISprite spinTabEnabled = Add<UISprite>("SpinTabEnabled", shop);
		UISprite spinTabDisabled = Add<UISprite>("SpinTabDisabled", shop);
		UILabel coinCount = Label("CoinCount", shop);
		GameObject coinTab = Obj("CoinTab", shop);
		GameObject spinTab = Obj("SpinTab", shop, false);
		UILabel spinCount = Label("SpinCount", spinTab);
		UILabel[] packLabels = Many<UILabel>("Pack", 4, coinTab);
		UISprite[] saleTags = Many<UISprite>("Sale", 4, coinTab);
		// The array has seven slots. Indexes 0 to 3 hold btn01 to btn04. The loop puts the
		// inactive untagged variants at i + 3 for i from 1 to 3: i = 1 gives index 4, btn02-untag,
		// and i = 3 gives index 6, btn04-untag. There is no btn01-untag.
		UIImageButton[] packButtons = new UIImageButton[7];
		UILabel[] bonusTags = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			packButtons[i] = ImageButton<CoinShopEvents>("btn0" + (i + 1), coinTab);
			// Each bonus label is a child of its tagged pack button.
			bonusTags[i] = Label("Bonus" + (i + 1), packButtons[i].gameObject);
			if (i > 0)
				packButtons[i + 3] = ImageButton<CoinShopEvents>("btn0" + (i + 1) + "-untag", coinTab, false);
		}

		GameObject f = freeCoins.gameObject;
		foreach (string name in new[] { "close-btn", "CoinShop", "SponsoredVideo", "SponsoredApp" })
			Button<FreeCoinEvents>(name, f);
		UILabel vunglePayout = Label("VunglePayout", f);

		GameObject d = dialog.gameObject;
		UILabel message = Label("Msg", d);
		UISprite congrats = Add<UISprite>("Congrats", d);
		UIImageButton ok = ImageButton<DialogEvent>("OkBtn", d);
		UILabel okText = Label("BtnText", ok.gameObject);
		GameObject share = Obj("ShareCheck", d);
		share.AddComponent<Collider>();
		UICheckbox shareCheck = share.AddComponent<UICheckbox>();

		UILabel levelText = Label("LevelText", levelUp.gameObject);
		// The level-up window's close button uses MenuEvents, not a script of its own.
		Button<MenuEvents>("close-btn", levelUp.gameObject);

		GameObject c = dailyChallenge.gameObject;
		UILabel[] taskNames = Many<UILabel>("TaskName", 3, c);
		UILabel[] taskDescriptions = Many<UILabel>("TaskDescription", 3, c);
		UILabel[] taskAmounts = Many<UILabel>("TaskAmount", 3, c);
		UISprite[] ticks = Many<UISprite>("Tick", 3, c);
		// TaskImage0 to TaskImage19, numbered from zero, unlike Many's default first of 1.
		GameObject[] taskImages = new GameObject[20];
		for (int i = 0; i < taskImages.Length; i++)
			taskImages[i] = Obj("TaskImage" + i, c);
		UISprite[] rewardImages = Many<UISprite>("RewardImage", 9, c, 0);
		UILabel[] rewardAmounts = Many<UILabel>("RewardAmount", 2, c);
		UILabel timeLeft = Label("TimeLeft", c);
		UILabel progress = Label("Progress", c);
		UISlider progressBar = Add<UISlider>("ProgressBar", c);
		Button<DailyChallengeEvents>("close-btn", c);
		// Button returns the GameObject, so ClaimText becomes a child of ClaimBtn.
		UILabel claimText = Label("ClaimText", Button<DailyChallengeEvents>("ClaimBtn", c));

		GameObject r = dailyReward.gameObject;
		// Both reward messages start inactive, named RewardMsg1 and RewardMsg2.
		UILabel[] rewardMessages = Many<UILabel>("RewardMsg", 2, r, 1, false);
		UILabel ampersand = Label("Ampersand", r, "&");
		// Label has no active parameter, so the ampersand is hidden after it is made, like the
		// other reward parts.
		ampersand.active = false;
		GameObject coinImage = Obj("CoinImage", r, false);
		GameObject xpImage = Obj("XpImage", r, false);
		UISprite prizeBg = Add<UISprite>("PrizeBg", r, false);
		UISprite[] prizeImages = Many<UISprite>("PrizeImage", 10, r, 101, false);
		// A second object named ShareCheck, under the reward window rather than the dialog.
		GameObject rewardShare = Obj("ShareCheck", r);
		rewardShare.AddComponent<Collider>();
		UICheckbox rewardShareCheck = rewardShare.AddComponent<UICheckbox>();
		// The button only gets its function name here; its target is set at the end of the
		// DailyChallengeUI wiring, once that object exists.
		UIButtonMessage closeReward = Button<UIButtonMessage>("close-btn", r).GetComponent<UIButtonMessage>();
		closeReward.functionName = "CloseDailyReward";

		GameObject bank = coinBankPopup.gameObject;
		GameObject body = Tiny("Body", bank);
		UILabel bankTimer = Label("Timer", body);
		Label("Empty", body, "Your Coin Bank is empty!");
		foreach (string name in new[] { "close-btn", "Buy", "Free" })
			Button<EmptyBankEvent>(name, body);

		UILabel rateMessage = Label("Message", rateApp.gameObject);
		Button<RateAppDialogClickEvents>("YesBtn", rateApp.gameObject);
		Button<RateAppDialogClickEvents>("NoBtn", rateApp.gameObject);

		// The scripts that observe notifications, each on an object of its own.
		GameObject managers = Obj("Managers", null);

		HUDScript hudScript = Add<HUDScript>("HUDScript", managers);
		hudScript.wallDisabled = wallDisabled;
		hudScript.wallEnabled = wallEnabled;
		hudScript.wallTag = wallTag;
		hudScript.WallBtn = wallButton.GetComponent<UIImageButton>();
		hudScript.leaderBoardBtn = leaderboard;
		hudScript.coinBank = coinBank;
		hudScript.xpBar = xpBar;
		hudScript.xp = xp;
		hudScript.coinTimer = coinTimer;
		hudScript.wallcount = wallCount;
		hudScript.level = level;
		// The payout label lives in the FreeCoins window and not on the HUD.
		hudScript.vungleCoinPayoutLabel = vunglePayout;
		hudScript.LeftPanel = leftPanel;
		hudScript.HudPanel = drawer;
		hudScript.HUD = hud;
		hudScript.PrizeCabinet = prizeCabinet;
		hudScript.Menu = menu;
		hudScript.CoinShop = coinShop;
		hudScript.FreeCoins = freeCoins;
		hudScript.WallParticles = wallParticles;

		// Gets the HUD and every window except CoinBankPopup and RateAppDialog.
		ClosePopup closePopup = Add<ClosePopup>("ClosePopup", managers);
		closePopup.HUD = hud;
		closePopup.PrizeCabinet = prizeCabinet;
		closePopup.Menu = menu;
		closePopup.CoinShop = coinShop;
		closePopup.dialog = dialog;
		closePopup.freeCoins = freeCoins;
		closePopup.levelup = levelUp;
		closePopup.dailyMessage = dailyMessage;
		closePopup.dailyChallenge = dailyChallenge;
		closePopup.dailyChallengeReward = dailyReward;

		// Several manager objects share names with widgets, such as Dialog, CoinShop, Menu,
		// CoinBank, RateAppDialog and HudPanel. For send, trigger and hit, which one a name finds
		// is up to GameObject.Find.
		Dialog dialogScript = Add<Dialog>("Dialog", managers);
		dialogScript.dialog = dialog;
		dialogScript.msg = message;
		dialogScript.btn = ok;
		dialogScript.HUD = hud;
		dialogScript.btnText = okText;
		dialogScript.checkBtn = shareCheck;
		dialogScript.congratsLabel = congrats;

		LevelUpPopup levelUpPopup = Add<LevelUpPopup>("LevelUpPopup", managers);
		levelUpPopup.levelup = levelUp;
		levelUpPopup.level = levelText;
		levelUpPopup.HUD = hud;

		CoinShop coinShopScript = Add<CoinShop>("CoinShop", managers);
		coinShopScript.coinTabEnabled = coinTabEnabled;
		coinShopScript.coinTabDisabled = coinTabDisabled;
		coinShopScript.spinTabEnabled = spinTabEnabled;
		coinShopScript.spinTabDisabled = spinTabDisabled;
		coinShopScript.coinTab = coinTab;
		coinShopScript.spinTab = spinTab;
		coinShopScript.spinCount = spinCount;
		coinShopScript.coinCount = coinCount;

		// buttons is the seven-slot array from the pack-button loop, including its untagged
		// variants.
		UpdateCoinShopLabels shopLabels = Add<UpdateCoinShopLabels>("UpdateCoinShopLabels", managers);
		shopLabels.labels = packLabels;
		shopLabels.tags = bonusTags;
		shopLabels.saleTag = saleTags;
		shopLabels.buttons = packButtons;

		GameObject coinBankObject = Obj("CoinBank", managers);
		Audio(coinBankObject);
		// The AudioSource sits on the same object as CoinBank.
		CoinBank coinBankScript = coinBankObject.AddComponent<CoinBank>();
		coinBankScript.HUD = hud;
		coinBankScript.CoinBankPopup = coinBankPopup;
		// bj is the shrunk Body, so the popup's contents start hidden by scale as well as by the
		// inactive window.
		coinBankScript.bj = body;
		coinBankScript.timer = bankTimer;
		coinBankScript.noCoinSound = new AudioClip("noCoinSound");

		Menu menuScript = Add<Menu>("Menu", managers);
		// Each on and off sprite is created as a child of its menu button.
		menuScript.musicBtnOn = Add<UISprite>("MusicOn", musicButton);
		menuScript.musicBtnOff = Add<UISprite>("MusicOff", musicButton);
		menuScript.sfxBtnOn = Add<UISprite>("SfxOn", sfxButton);
		menuScript.sfxBtnOff = Add<UISprite>("SfxOff", sfxButton);
		menuScript.pushNotificationBtnOn = Add<UISprite>("PnOn", pushButton);
		menuScript.pushNotificationBtnOff = Add<UISprite>("PnOff", pushButton);
		menuScript.fbLoginBtn = fbLoginButton;
		menuScript.specialCoinBtn = specialCoinButton;
		menuScript.infoPanel = infoPanel;

		RateAppDialog rateAppScript = Add<RateAppDialog>("RateAppDialog", managers);
		rateAppScript.rateAppDialog = rateApp;
		rateAppScript.message = rateMessage;
		rateAppScript.Hud = hud;

		DailyChallengeUI challengeUI = Add<DailyChallengeUI>("DailyChallengeUI", managers);
		challengeUI.popups = taskPopups;
		challengeUI.taskImages = taskImages;
		challengeUI.taskNames = taskNames;
		challengeUI.taskDescriptions = taskDescriptions;
		challengeUI.taskAmounts = taskAmounts;
		challengeUI.tickMarks = ticks;
		challengeUI.rewardImages = rewardImages;
		challengeUI.rewardAmount = rewardAmounts;
		challengeUI.timeLeft = timeLeft;
		challengeUI.progressLabel = progress;
		challengeUI.progressBar = progressBar;
		challengeUI.rewardMsg = rewardMessages;
		challengeUI.ampersandLbl = ampersand;
		challengeUI.coinImage = coinImage;
		challengeUI.xpImage = xpImage;
		challengeUI.prizeBg = prizeBg;
		challengeUI.prizeRewardImages = prizeImages;
		challengeUI.chkBox = rewardShareCheck;
		challengeUI.btnText = claimText;
		challengeUI.dailyChallengeWindow = dailyChallenge;
		challengeUI.dailyRewardWindow = dailyReward;
		// Set here because the challenge UI's object did not exist yet when the close button was
		// built.
		closeReward.target = challengeUI.gameObject;

		RedemptionEffectHandeler redemption = Add<RedemptionEffectHandeler>("RedemptionEffectHandeler", managers);
		redemption.coinAdd = coinAdd;
		// The label's parent is the shrunk CoinAddAnimation object.
		redemption.labelGameObject = coinAdd.transform.parent.gameObject;

		ArrowsAnimations arrowsScript = Add<ArrowsAnimations>("ArrowsAnimations", managers);
		arrowsScript.arrows = arrows;
		arrowsScript.text = arrowsText;
		arrowsScript.panel = arrowsPanel;
		arrowsScript.colorEnd = new Color(1, 1, 1, 1);

		GameObject soundObject = Obj("SoundController", managers);
		Audio(soundObject);
		SoundController sound = soundObject.AddComponent<SoundController>();
		sound.redeemSound = new AudioClip("redeemSound");
		sound.levelUpSound = new AudioClip("levelUpSound");
		sound.timerSound = new AudioClip("timerSound");
		sound.showerSound = new AudioClip("showerSound");
		sound.giantSound = new AudioClip("giantSound");
		sound.inAppSuccessSound = new AudioClip("inAppSuccessSound");
		sound.wallSound = new AudioClip("wallSound");

		GameObject musicObject = Obj("MusicController", managers);
		Audio(musicObject);
		MusicController music = musicObject.AddComponent<MusicController>();
		music.backgroundMusic = new AudioClip("backgroundMusic");
		music.welcomeMusic = new AudioClip("welcomeMusic");

		// The AudioSource and ShakeUI sit on the HUD's ShakeBar rather than under Managers, and
		// the HUD is active.
		Audio(shakeBar).clip = new AudioClip("shakeReadySound");
		ShakeUI shakeUI = shakeBar.AddComponent<ShakeUI>();
		shakeUI.uiButtonSound = buttonSound;
		// Three clips, named shake35, shake65 and shake100.
		shakeUI.audioClips = new[] { new AudioClip("shake35"), new AudioClip("shake65"), new AudioClip("shake100") };
		shakeUI.shakeSprite = shakeSprites;
		shakeUI.shakeParticle = shakeParticle;
		shakeUI.WallParticles = wallParticles;
		shakeUI.challengeParticle = challengeParticle;

		HudPanel drawerScript = Add<HudPanel>("HudPanel", managers);
		drawerScript.hudPanel = drawer;
		drawerScript.ExpandedBackground = expandedBackground;

		// Where the video plugin reports a watched video, whether or not the free-coins window is open.
		Add<FreeCoinEvents>("FreeCoinEvents", managers);
		Add<ApsalarEvents>("ApsalarEvents", managers);
		Add<EventScheduler>("EventScheduler", managers);
		Add<GameCenterHandler>("GameCenterHandler", managers);
		Add<GCollect>("GCollect", managers);
		// The game scene builds its own NetworkHandler object, separate from the loading scene's.
		Obj("NetworkHandler", null).AddComponent<NetworkHandler>();
		GameObject tapjoy = Obj("TapjoyPlugin", null);
		tapjoy.AddComponent<TapjoyUtility>();
		tapjoy.AddComponent<TapjoySample>();

		// The stored game is read once every window observes its notifications.
		Add<GameDataLoading>("GameDataLoading", managers);

		// The board.
		GameObject table = Obj("Table", null);
		table.AddComponent<Renderer>();
		// ShakeMeter shares shakeBar and shakeParticle with ShakeUI, and is added after
		// GameDataLoading.
		ShakeMeter shakeMeter = table.AddComponent<ShakeMeter>();
		shakeMeter.cam = camera;
		shakeMeter.shake = shakeBar;
		shakeMeter.shakeParticle = shakeParticle;
		Obj("Slider", table);
		// DropCoins receives the same four star sprites that sit under Stars.
		DropCoins dropCoins = Add<DropCoins>("TapArea", null);
		dropCoins.starsArray = starSprites;
		// The basket and the gutters carry BasicCoinEvents, so they are the usual targets of
		// "trigger NAME Coins".
		Add<BasicCoinEvents>("basket", null);
		// One Material instance is shared by both gutters.
		Material gutterMaterial = new Material();
		foreach (string name in new[] { "gutter_left", "gutter_right" })
		{
			GameObject gutter = Obj(name, null);
			gutter.AddComponent<Renderer>().sharedMaterial = gutterMaterial;
			gutter.AddComponent<BasicCoinEvents>();
			GuttersGlow glow = gutter.AddComponent<GuttersGlow>();
			glow.colorStart = new Color(0.5f, 0.5f, 0.5f, 1);
			glow.colorEnd = new Color(1, 0.9f, 0.2f, 1);
		}
		GameObject giantCoin = Obj("GiantCoin", null);
		// The giant coin is tagged SpecialCoins and has a Rigidbody but no collider.
		giantCoin.tag = "SpecialCoins";
		giantCoin.AddComponent<Rigidbody>();
		giantCoin.AddComponent<GiantCoinEvent>();
		GameObject rim = Obj("Rim", null);
		rim.AddComponent<Renderer>();
		// The rim gets a Renderer together with its fader script.
		rim.AddComponent<SM_TransRimShaderFader>();
	}
}
