// The baike app's scenes and Resources prefabs, built in plain C# (what its Unity scene files and
// prefabs held): the objects under the names the code looks them up by, with their components and
// every serialized reference filled. Art is blank placeholders named after what they stand for.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;
using ZalveNix;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// Builds the baike app's scenes and Resources prefabs. Register stores builder delegates, not
	/// built objects, in SceneKit's Scenes and Prefabs tables, keyed by scene name or by Resources
	/// path. Each builder creates objects under the names the game code and the host's commands
	/// look up, and wires their components together.
	/// </summary>
	public static class BaikeScenes
	{
		// lanes of the running-bunny road (x of each lane)
		static readonly float[] kRoads = { -1.5f, 0f, 1.5f };
		// the animal cards that run on the bunny's road (Resources/Animals/…)
		static readonly string[] kRunningAnimals = { "tiger", "lion", "wolf", "deer", "dog", "cat", "rabbit", "cow", "goat", "pig", "sheep", "zebra", "rhino", "hippo" };

		/// <summary>
		/// Iterates CardStore.Instance.cards, so the card store must be readable before this runs.
		/// Scene keys carry the baike_ prefix except CleanPause. Prefab keys are Resources paths,
		/// except that card models are keyed by the bare card name.
		/// </summary>
		public static void Register()
		{
			// Only method groups are stored here; a scene's objects are created when its builder
			// is invoked, not at registration.
			Scenes["baike_MainMenu"] = MainMenuScene;
			Scenes["baike_Loading"] = LoadingScene;
			Scenes["baike_MainPlay"] = MainPlayScene;
			Scenes["baike_Riddles"] = RiddlesScene;
			Scenes["baike_FindCards"] = FindCardsScene;
			Scenes["baike_RunningBunny"] = RunningBunnyScene;
			Scenes["baike_ParentsCenter"] = ParentsCenterScene;
			Scenes["baike_Lock"] = LockSceneBuild;
			Scenes["CleanPause"] = CleanPauseScene;

			Prefabs["MusicPlayer"] = MusicPlayerPrefab;
			Prefabs["ClickAgainExitGame"] = ClickAgainExitGamePrefab;
			Prefabs["halo"] = HaloPrefab;
			Prefabs["GameExit"] = GameExitPrefab;
			Prefabs["Prefabs/UI/DialogHelp"] = DialogHelpPrefab;
			Prefabs["Prefabs/SimpleAlert"] = SimpleAlertPrefab;
			Prefabs["Prefabs/UI/TakePhotoPanel"] = TakePhotoPanelPrefab;
			Prefabs["Prefabs/UI/PhotoPreviewPanel"] = PhotoPreviewPanelPrefab;
			Prefabs["Prefabs/UI/ToastPanel"] = ToastPanelPrefab;
			// The three scenery keys share one builder and differ only in the object name passed
			// to it.
			Prefabs["Sceneries/Forest"] = () => SceneryPrefab("Forest");
			Prefabs["Sceneries/Sea"] = () => SceneryPrefab("Sea");
			Prefabs["Sceneries/SpringFestival"] = () => SceneryPrefab("SpringFestival");
			// Each card's model prefab is keyed by its plain name, such as "tiger". These are the
			// keys that MainPlayScene and FindCardsScene later load through Prefab(card.name).
			foreach (Card card in CardStore.Instance.cards)
			{
				// Each lambda captures its own local c, so every key builds the model of its own
				// card rather than whichever card was iterated last.
				Card c = card;
				Prefabs[c.name] = () => CardModelPrefab(c);
			}
			foreach (string name in kRunningAnimals)
			{
				// The card is looked up once, at registration. The builder then reuses that
				// captured Card each time "Animals/" plus the name is requested.
				Card c = Array.Find(CardStore.Instance.cards, x => x.name == name);
				Prefabs["Animals/" + name] = () => AnimalPrefab(c);
			}
		}

		// ---------- building blocks ----------

		static Button Btn(string name, GameObject parent, UnityAction onClick)
		{
			// Every button gets an Image alongside it. A null onClick adds no listener, which
			// leaves the activation panel's submit and close buttons with an empty onClick.
			Button b = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
			if (onClick != null) b.onClick.AddListener(onClick);
			return b;
		}

		static Image Img(string name, GameObject parent)
		{
			return UI(name, parent, typeof(Image)).GetComponent<Image>();
		}

		/// <summary>
		/// The object carries both a Text and a BText, and the BText is returned. The host's texts
		/// command prints the Text first and falls back to the BText only when no enabled Text is
		/// found.
		/// </summary>
		static BText BTxt(string name, GameObject parent)
		{
			return UI(name, parent, typeof(Text), typeof(BText)).GetComponent<BText>();
		}

		static InputField Field(string name, GameObject parent)
		{
			return UI(name, parent, typeof(Image), typeof(InputField)).GetComponent<InputField>();
		}

		static AudioClip Clip(string name) { return Art<AudioClip>(name); }
		static Sprite Spr(string name) { return Art<Sprite>(name); }
		static Texture2D Tex(string name) { return Art<Texture2D>(name); }
		/// <summary>
		/// Loads through Resources.Load with the same path strings Register uses as Prefabs keys,
		/// such as "Prefabs/UI/DialogHelp" or a bare card name.
		/// </summary>
		static GameObject Prefab(string path) { return Resources.Load<GameObject>(path); }

		static void EventSys()
		{
			// Created without a parent. Scenes with buttons call this; LoadingScene and
			// CleanPauseScene do not.
			Obj("EventSystem", null, typeof(EventSystem));
		}

		// an image target named after its card (the trackable's name in the dataset)
		static GameObject Target(string name, GameObject parent, params Type[] handlers)
		{
			// ImageTargetBehaviour is added first, then the handler types in the order the caller
			// lists them.
			GameObject go = Obj(name, parent, new[] { typeof(ImageTargetBehaviour) }.Concat(handlers).ToArray());
			// The host's track and lose commands match a trackable by TrackableName before falling
			// back to the object name, so this name is what those commands take.
			go.GetComponent<ImageTargetBehaviour>().TrackableName = name;
			return go;
		}

		// ---------- prefabs ----------

		static GameObject MusicPlayerPrefab()
		{
			// The AudioSource is created here and handed to MusicPlayer as its source. The
			// MusicPlayer does not create one of its own in this build.
			GameObject go = Obj("MusicPlayer", null, typeof(AudioSource), typeof(MusicPlayer));
			AudioSource source = go.GetComponent<AudioSource>();
			// Looping is set on the shared source, so every clip played through it repeats.
			source.loop = true;
			MusicPlayer mp = go.GetComponent<MusicPlayer>();
			// The MusicPlayer's clips and source are assigned by member name through Set.
			Set(mp, "menuMusic", Clip("menu_music"));
			Set(mp, "runningBunnyMusic", Clip("running_bunny_music"));
			Set(mp, "source", source);
			return go;
		}

		static GameObject ClickAgainExitGamePrefab()
		{
			GameObject go = UI("ClickAgainExitGame", null, typeof(Image), typeof(DeleteOneself));
			// This prefab and halo both give DeleteOneself a MyTime of 2.
			go.GetComponent<DeleteOneself>().MyTime = 2f;
			Txt("Text", go, "再按一次退出");
			return go;
		}

		static GameObject HaloPrefab()
		{
			GameObject go = Obj("halo", null, typeof(ParticleSystem), typeof(DeleteOneself));
			go.GetComponent<DeleteOneself>().MyTime = 2f;
			return go;
		}

		static GameObject GameExitPrefab()
		{
			GameObject go = UI("GameExit", null, typeof(Image), typeof(ExitConfirmation));
			ExitConfirmation ec = go.GetComponent<ExitConfirmation>();
			GameObject plate = UI("Plate", go, typeof(Image));
			// The confirmation keeps the inner Plate's transform, not the root's. Both buttons sit
			// under the plate.
			ec.plate = plate.transform;
			ec.btnSound = Clip("button");
			Btn("BtnConfirm", plate, ec.Confirm);
			Btn("BtnCancel", plate, ec.Cancel);
			return go;
		}

		static GameObject DialogHelpPrefab()
		{
			GameObject go = UI("DialogHelp", null, typeof(Image), typeof(DialogHelp));
			DialogHelp dh = go.GetComponent<DialogHelp>();
			// The help text is a child of the dialog root, beside the link and close buttons that
			// call into the same DialogHelp.
			dh.text = Txt("Text", go);
			Btn("BtnLink", go, dh.OpenURL);
			Btn("BtnClose", go, dh.Close);
			return go;
		}

		static GameObject SimpleAlertPrefab()
		{
			// There is no script on this prefab: just an Image root with one Text child named
			// Text.
			GameObject go = UI("SimpleAlert", null, typeof(Image));
			Txt("Text", go);
			return go;
		}

		static GameObject TakePhotoPanelPrefab()
		{
			// Unlike the preview panel, this root has no Image; its three buttons call straight
			// into TakePhotoUI.
			GameObject go = UI("TakePhotoPanel", null, typeof(TakePhotoUI));
			TakePhotoUI ui = go.GetComponent<TakePhotoUI>();
			Btn("BtnBack", go, ui.ClosePanel);
			Btn("BtnSwitchCamera", go, ui.SwitchCamera);
			Btn("BtnTakePhoto", go, ui.TakeOnePhoto);
			return go;
		}

		static GameObject PhotoPreviewPanelPrefab()
		{
			GameObject go = UI("PhotoPreviewPanel", null, typeof(Image), typeof(PhotoPreviewUI));
			PhotoPreviewUI ui = go.GetComponent<PhotoPreviewUI>();
			// The preview Image is assigned to the UI, while the three buttons only carry
			// listeners.
			ui.photoPreviewImage = Img("PhotoPreviewImage", go);
			Btn("BtnClose", go, ui.ClosePanel);
			Btn("BtnWechat", go, ui.SharePhotoToWechat);
			Btn("BtnMoments", go, ui.SharePhotoToMoments);
			return go;
		}

		static GameObject ToastPanelPrefab()
		{
			GameObject go = UI("ToastPanel", null, typeof(ToastPanelUI));
			ToastPanelUI ui = go.GetComponent<ToastPanelUI>();
			ui.toastBg = Img("ToastBg", go);
			// The toast background is 600 by 100 units. The text is a child of that background, at
			// font size 40.
			ui.toastBg.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 100f);
			ui.toastText = Txt("Text", ui.toastBg.gameObject);
			ui.toastText.fontSize = 40;
			return go;
		}

		static GameObject SceneryPrefab(string name)
		{
			// A scenery is one object with a MeshRenderer, named Forest, Sea or SpringFestival.
			return Obj(name, null, typeof(MeshRenderer));
		}

		// a card's model: the root (moved to the target by ModelControl.PutModelAtCenter), the model
		// with its ModelControl, animator and collider (taps hit it), and its own environment
		static GameObject CardModelPrefab(Card card)
		{
			// The root has no components of its own. For a card named "tiger", it gets a "model"
			// child and an "Environment" sibling of that model.
			GameObject root = Obj(card.name);
			GameObject model = Obj("model", root, typeof(Animator), typeof(MeshRenderer), typeof(BoxCollider), typeof(ModelControl));
			ModelControl mc = model.GetComponent<ModelControl>();
			// The clips are named after the card. For "tiger" they are its chineseName clip, then
			// "tiger", "tiger_yell", "tiger_introduction" and "tiger_description".
			mc.modelName = Clip(card.chineseName);
			mc.modelNameEn = Clip(card.name);
			mc.modelYell = Clip(card.name + "_yell");
			mc.modelIntroduction = Clip(card.name + "_introduction");
			mc.modelDescription = Clip(card.name + "_description");
			// The Animator handed to ModelControl is the one on the model object itself.
			mc.anim = model.GetComponent<Animator>();
			// The Environment sits beside the model under the root, not under the model.
			mc.Environment = Obj("Environment", root, typeof(MeshRenderer));
			return root;
		}

		static GameObject AnimalPrefab(Card card)
		{
			// The physics parts (Rigidbody and BoxCollider) sit on the root, while the animated
			// mesh sits on the "model" child.
			GameObject go = Obj(card.name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animal));
			// the model's toon material has an outline colour, clear until the animal flashes it
			Material toon = Art<Material>(card.name + "_toon");
			toon.SetColor("_OutlineColor", new Color(1f, 1f, 0f, 0f));
			Obj("model", go, typeof(Animator), typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().material = toon;
			Animal animal = go.GetComponent<Animal>();
			// nameEn keeps the plain card name, which is also the key of the English name clip.
			animal.nameEn = card.name;
			animal.chineseNameAudio = Clip(card.chineseName);
			animal.englishNameAudio = Clip(card.name);
			return go;
		}

		// ---------- scenes ----------

		static void MainMenuScene()
		{
			// The camera sits 10 units back along z from the origin.
			MainCamera("Main Camera").transform.position = new Vector3(0f, 0f, -10f);
			EventSys();
			GameObject canvas = MakeCanvas(1080f, 1920f);
			MainMenuUI ui = canvas.AddComponent<MainMenuUI>();
			// ExitApp shares the canvas with MainMenuUI.
			canvas.AddComponent<ExitApp>();
			ui.source = canvas.AddComponent<AudioSource>();
			ui.buttonSound = Clip("button");
			ui.dialogHelpObject = Prefab("Prefabs/UI/DialogHelp");
			GameObject menu = UI("Menu", canvas);
			// Five of the menu buttons are also kept on MainMenuUI as GameObjects. The
			// parents-centre, help and back buttons only get listeners.
			ui.scanCardsButton = Btn("BtnScanCards", menu, ui.GoToMainPlay).gameObject;
			ui.riddlesButton = Btn("BtnRiddles", menu, ui.GoToRiddles).gameObject;
			ui.findCardsButton = Btn("BtnFindCards", menu, ui.GoToFindCards).gameObject;
			ui.runningButton = Btn("BtnRunning", menu, ui.GoToRunningBunny).gameObject;
			ui.activationButton = Btn("BtnActivation", menu, ui.GoToActivation).gameObject;
			Btn("BtnParentsCenter", menu, ui.OpenParentsCenter);
			Btn("BtnHelp", menu, ui.OpenDialogHelp);
			Btn("BtnBack", menu, ui.OnBackBtnClick);
			// Fill runs after all the explicit assignments above.
			Fill(ui);

			// the mascot, pressed through its collider (OnMouseDown/OnMouseUp)
			GameObject bunny = Obj("Bunny", null, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(MeshRenderer), typeof(MainMenuBunnyControl));
			MainMenuBunnyControl bc = bunny.GetComponent<MainMenuBunnyControl>();
			bc.anim = bunny.GetComponent<Animator>();
			bc.voice = bunny.GetComponent<AudioSource>();
			// The voice clip is preset on the bunny's own AudioSource, which is also kept as
			// bc.voice.
			bc.voice.clip = Clip("bunny_voice");
		}

		static void LoadingScene()
		{
			MainCamera("Main Camera");
			GameObject canvas = MakeCanvas(1080f, 1920f);
			Loading l = canvas.AddComponent<Loading>();
			// Both the background and the text are RawImages, so they take the Texture assets
			// below rather than Sprites.
			l.bg = UI("Bg", canvas, typeof(RawImage)).GetComponent<RawImage>();
			l.text = UI("Text", canvas, typeof(RawImage)).GetComponent<RawImage>();
			// Three background textures are offered to Loading as its randomBgs.
			l.randomBgs = new Texture[] { Tex("loading_bg1"), Tex("loading_bg2"), Tex("loading_bg3") };
			l.loadingCamera = Tex("loading_camera");
			l.loading = Tex("loading");
			// Only the transform of the Quan image is kept.
			l.quan = Img("Quan", canvas).transform;
		}

		static void MainPlayScene()
		{
			EventSys();
			// Every AR controller shares the camera object with VuforiaBehaviour.
			// MainPlayController and OffCardModelController are read back from it below.
			Camera cam = MainCamera("ARCamera", typeof(VuforiaBehaviour), typeof(MainPlayController), typeof(OffCardModelController),
				typeof(MainPlayInputHandler), typeof(CameraAutofocus));
			GameObject arCamera = cam.gameObject;
			MainPlayController controller = arCamera.GetComponent<MainPlayController>();
			// OffCardModelController receives the same Camera that MainCamera returned.
			arCamera.GetComponent<OffCardModelController>().vCamera = cam;

			GameObject canvas = MakeCanvas(1080f, 1920f);
			MainPlayUI ui = canvas.AddComponent<MainPlayUI>();
			// The controller reaches the UI through this link; the UI is created on the canvas
			// right above.
			controller.mainPlayUI = ui;
			ui.takePhotoPanelPrefab = Prefab("Prefabs/UI/TakePhotoPanel");
			ui.previewPanelPrefab = Prefab("Prefabs/UI/PhotoPreviewPanel");
			ui.toastPanelPrefab = Prefab("Prefabs/UI/ToastPanel");

			// PlayPanelUI lives on MainPanel, and MainPlayUI keeps that panel object as mainPanel.
			GameObject main = UI("MainPanel", canvas, typeof(PlayPanelUI));
			PlayPanelUI panel = main.GetComponent<PlayPanelUI>();
			ui.mainPanel = main;
			panel.chineseButton = Btn("BtnChinese", main, panel.PlayChineseSoundButtonPressed);
			panel.englishButton = Btn("BtnEnglish", main, panel.PlayEnglishSoundButtonPressed);
			panel.playButton = Btn("BtnPlay", main, panel.PlayStatementSoundButtonPressed);
			panel.chineseText = Txt("ChineseText", main);
			panel.englishText = Txt("EnglishText", main);
			// The play and pause sprites are assigned to the panel here.
			panel.playIcon = Spr("play_icon");
			panel.pauseIcon = Spr("pause_icon");
			Btn("BtnBack", main, panel.BackButtonPressed);
			Btn("BtnPhoto", main, panel.EnterTakePhotoModeButtonPressed);
			// Both overlay panels are direct children of the canvas. Only OnlyOncePanel gets a
			// Text.
			ui.textPanel = UI("TextPanel", canvas, typeof(Image));
			ui.onlyOncePanel = UI("OnlyOncePanel", canvas, typeof(Image));
			Txt("Text", ui.onlyOncePanel, "请扫描卡片");

			// the activation page
			GameObject act = UI("ActivationController", canvas, typeof(PritaDex.ActivationController));
			PritaDex.ActivationController ac = act.GetComponent<PritaDex.ActivationController>();
			ac.activationPanel = UI("ActivationPanel", act, typeof(Image));
			ac.codeInput = Field("CodeInput", ac.activationPanel);
			ac.submitButton = Btn("BtnSubmit", ac.activationPanel, null);
			ac.closeButton = Btn("BtnClose", ac.activationPanel, null);
			ac.messageText = Txt("MessageText", ac.activationPanel);

			// The screenshot object has no parent. Its AudioSource doubles as the take-photo sound
			// source, preset with the take_photo clip.
			GameObject shot = Obj("Screenshot", null, typeof(AudioSource), typeof(Fancy.Screenshot));
			controller.screenshot = shot.GetComponent<Fancy.Screenshot>();
			controller.screenshot.takePhotoSoundSource = shot.GetComponent<AudioSource>();
			controller.screenshot.takePhotoSoundSource.clip = Clip("take_photo");

			// the scenery card: its controller sits on the target's parent
			GameObject env = Obj("Environment", null, typeof(EnvironmentController));
			EnvironmentController ec = env.GetComponent<EnvironmentController>();
			ec.forestPrefab = Prefab("Sceneries/Forest");
			ec.seaPrefab = Prefab("Sceneries/Sea");
			ec.springFestivalPrefab = Prefab("Sceneries/SpringFestival");
			// The "environment" target is created as a child of env, so EnvironmentController is
			// on its parent.
			Target("environment", env, typeof(EnvironmentTarget));

			// one image target per card, named as in CardStore
			Card[] cards = CardStore.Instance.cards;
			for (int i = 0; i < cards.Length; i++)
			{
				GameObject t = Target(cards[i].name, null, typeof(DynamicLoadingARTrackableEventHandler), typeof(MainPlayTrackableEventHelper), typeof(CardInfo));
				DynamicLoadingARTrackableEventHandler h = t.GetComponent<DynamicLoadingARTrackableEventHandler>();
				// The model is also given directly via modelPrefab, loaded with the target's own
				// name, which is the card name.
				h.useGameObjectNameAsPrefab = true;
				Set(h, "modelPrefab", Prefab(cards[i].name));
				t.GetComponent<CardInfo>().cardIndex = i;
			}
		}

		static void RiddlesScene()
		{
			EventSys();
			// The riddles camera carries only VuforiaBehaviour, with none of MainPlay's
			// controllers.
			MainCamera("ARCamera", typeof(VuforiaBehaviour));
			// A separate RiddleStore object is created beside the canvas.
			Obj("RiddleStore", null, typeof(RiddleStore));
			GameObject canvas = MakeCanvas(1080f, 1920f);
			RiddlesLevel rl = canvas.AddComponent<RiddlesLevel>();
			rl.audioPlayer = canvas.AddComponent<AudioSource>();
			rl.maskLayer = UI("MaskLayer", canvas, typeof(Image));
			rl.rulesLayer = UI("RulesLayer", canvas, typeof(Image));
			// This BtnBack sits on the canvas, and a second one sits under ScoreLayer. A bare
			// "BtnBack" in the host's click command picks the first match in ordinal path order,
			// so the score layer's button needs its "ScoreLayer/BtnBack" path.
			rl.startButton = Btn("BtnStart", canvas, rl.StartLevel).gameObject;
			rl.backButton = Btn("BtnBack", canvas, rl.ExitLevel).gameObject;
			rl.playTitle = UI("PlayTitle", canvas, typeof(Image));
			rl.progressBar = UI("ProgressBar", canvas, typeof(Image));
			// The bunny icon is a child of the progress bar.
			rl.bunnyIcon = Img("BunnyIcon", rl.progressBar);
			rl.riddleText = Txt("RiddleText", canvas);
			rl.outlineFrameLayer = UI("OutlineFrameLayer", canvas, typeof(Image));
			rl.outlineImage = Img("OutlineImage", rl.outlineFrameLayer);
			rl.resultLayer = UI("ResultLayer", canvas, typeof(Image));
			rl.resultIconImage = Img("ResultIcon", rl.resultLayer);
			rl.resultText = Txt("ResultText", rl.resultLayer);
			rl.skipButton = Btn("BtnSkip", canvas, rl.SkipCurrentRiddle).gameObject;
			rl.replaySoundButton = Btn("BtnReplay", canvas, rl.ReplayCurrentRiddle).gameObject;
			rl.scoreLayer = UI("ScoreLayer", canvas, typeof(Image));
			rl.scoreText = Txt("ScoreText", rl.scoreLayer);
			// There are three star images, in order, under the score layer.
			rl.stars = new Image[] { Img("Star1", rl.scoreLayer), Img("Star2", rl.scoreLayer), Img("Star3", rl.scoreLayer) };
			Btn("BtnAgain", rl.scoreLayer, rl.PrepareLevel);
			Btn("BtnBack", rl.scoreLayer, rl.ExitLevelDirectly);
			rl.startRiddleClip = Clip("start_riddle");
			rl.nextRiddleClip = Clip("next_riddle");
			rl.overClip = Clip("riddle_over");
			rl.correctClip = Clip("correct");
			rl.tempWrongClip = Clip("wrong_try_again");
			rl.finalWrongClip = Clip("wrong_final");
			rl.correctIcon = Spr("correct_icon");
			rl.wrongIcon = Spr("wrong_icon");
			Fill(rl);

			// Every card in CardStore gets a riddle target with both handlers.
			foreach (Card card in CardStore.Instance.cards)
				Target(card.name, null, typeof(DefaultTrackableEventHandler), typeof(RiddleTrackingHandler));
		}

		static void FindCardsScene()
		{
			EventSys();
			MainCamera("ARCamera", typeof(VuforiaBehaviour));
			GameObject canvas = MakeCanvas(1080f, 1920f);
			FindCardsControl fc = canvas.AddComponent<FindCardsControl>();
			fc.audioS = canvas.AddComponent<AudioSource>();

			Card[] cards = CardStore.Instance.cards;
			// allCardPrefabs[i] holds the model prefab of cards[i], in CardStore order.
			fc.allCardPrefabs = new GameObject[cards.Length];
			for (int i = 0; i < cards.Length; i++) fc.allCardPrefabs[i] = Prefab(cards[i].name);

			// introduce panel: colour choice, then the prepare page
			GameObject st0 = UI("Panel_ST0", canvas);
			fc.Panel_ST0 = st0.transform;
			GameObject select = UI("Panel_Introduce_Select", st0);
			fc.Panel_Introduce_Select = select.transform;
			// The five colour choices are plain Images with no Button component; only their
			// GameObjects go to FindCardsControl.
			fc.ButtonRed = Img("ButtonRed", select).gameObject;
			fc.ButtonYellow = Img("ButtonYellow", select).gameObject;
			fc.ButtonBlue = Img("ButtonBlue", select).gameObject;
			fc.ButtonGreen = Img("ButtonGreen", select).gameObject;
			fc.ButtonPurple = Img("ButtonPurple", select).gameObject;
			fc.LabelExplain = Txt("LabelExplain", select);
			fc.LabelTotal = Txt("LabelTotal", select);
			GameObject start = UI("Panel_Introduce_Start", st0);
			fc.Panel_Introduce_Start = start.transform;
			fc.LabelExplain2 = Txt("LabelExplain2", start);
			// ButtonStart is the start image's own GameObject. Its sprite can be set to ImageStart
			// or ImagePrepare.
			fc.buttonStartImage = Img("ButtonStart", st0);
			fc.ButtonStart = fc.buttonStartImage.gameObject;
			fc.ImageStart = Spr("button_start");
			fc.ImagePrepare = Spr("button_prepare");
			Btn("BtnBack", st0, fc.ExitOrBack);

			// playing panel
			GameObject st1 = UI("Panel_ST1", canvas);
			fc.Panel_ST1 = st1.transform;
			fc.LabelTarget = Txt("LabelTarget", st1);
			fc.LabelTargetEn = Txt("LabelTargetEn", st1);
			fc.textStep = Txt("TextStep", st1);
			// ButtonNext has Button and ButtonChange but no listener added here.
			fc.ButtonNext = UI("ButtonNext", st1, typeof(Image), typeof(Button), typeof(ButtonChange));
			fc.Button_Back_ST2 = Img("Button_Back_ST2", st1).gameObject;
			Btn("BtnExit", st1, fc.ExitClick);

			// game-over panel
			GameObject st2 = UI("Panel_ST2", canvas);
			fc.Panel_ST2 = st2.transform;
			fc.Button_Exit_ST2 = Img("Button_Exit_ST2", st2).gameObject;

			fc.AudioClipYes = Clip("yes");
			fc.AudioClipNo = Clip("no");
			fc.AudioClipGameOver = Clip("find_cards_over");
			fc.AudioClipRed = Clip("red_cards");
			fc.AudioClipYellow = Clip("yellow_cards");
			fc.AudioClipBlue = Clip("blue_cards");
			fc.AudioClipGreen = Clip("green_cards");
			fc.AudioClipPurple = Clip("purple_cards");
			fc.AudioClipCard = Clip("cards");
			fc.AudioClipFindCard = Clip("find_card");
			fc.AudioClipPrepare = Clip("prepare");
			Fill(fc);

			// Each target is told which model to create, namely its own card's name.
			foreach (Card card in cards)
			{
				GameObject t = Target(card.name, null, typeof(DefaultTrackableEventHandler), typeof(CheckTheCard));
				t.GetComponent<CheckTheCard>().TheCreatModel = card.name;
			}
		}

		static void RunningBunnyScene()
		{
			EventSys();
			// The running camera sits 1 unit up and 1.5 units behind the origin.
			MainCamera("Main Camera").transform.position = new Vector3(0f, 1f, -1.5f);

			// the road: two terrain pieces leapfrogging, a fog wall that keeps ahead
			GameObject terrains = Obj("Terrains", null, typeof(Terrains));
			Terrains tr = terrains.GetComponent<Terrains>();
			tr.terrain1 = Obj("Terrain1", terrains, typeof(MeshRenderer)).transform;
			tr.terrain2 = Obj("Terrain2", terrains, typeof(MeshRenderer)).transform;
			// The fog starts 30 units ahead on z.
			Obj("Fog", null, typeof(MeshRenderer), typeof(PosChangeListen)).transform.position = new Vector3(0f, 0f, 30f);

			// the bunny: a wide trigger ahead (animals announced) and a small one at its feet (hit)
			GameObject bunnyGo = Obj("Bunny", null, typeof(AudioSource), typeof(CreateAnimals), typeof(Bunny));
			// The wide trigger reaches z 2 to 6 and x -3 to 3. That spans all three lanes (-1.5, 0
			// and 1.5).
			BoxCollider far = bunnyGo.AddComponent<BoxCollider>();
			far.isTrigger = true;
			far.center = new Vector3(0f, 0.5f, 4f);
			far.size = new Vector3(6f, 1f, 4f);
			// The small trigger reaches z 0 to 0.6 and x -0.25 to 0.25. That is narrower than the
			// 1.5 lane spacing, so it covers only the bunny's own lane. Both triggers share the
			// bunny's object.
			BoxCollider near = bunnyGo.AddComponent<BoxCollider>();
			near.isTrigger = true;
			near.center = new Vector3(0f, 0.5f, 0.3f);
			near.size = new Vector3(0.5f, 1f, 0.6f);
			Bunny bunny = bunnyGo.GetComponent<Bunny>();
			// The model, shadow, trail and hit effect are children of the bunny, so they move with
			// it.
			bunny.childModel = Obj("model", bunnyGo, typeof(Animator), typeof(SkinnedMeshRenderer)).transform;
			bunny.shadow = Obj("shadow", bunnyGo, typeof(MeshRenderer)).transform;
			bunny.trail = Obj("trail", bunnyGo, typeof(TrailRenderer)).GetComponent<TrailRenderer>();
			bunny.hitEffect = Obj("hitEffect", bunnyGo, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			bunny.hitSound = Clip("hit");

			GameObject canvas = MakeCanvas(1080f, 1920f);
			SceneRunningBunny scene = canvas.AddComponent<SceneRunningBunny>();
			scene.roads = (float[])kRoads.Clone();
			scene.bunny = bunny;

			// the running panel
			GameObject pc = UI("PanelControl", canvas, typeof(PanelControl));
			PanelControl control = pc.GetComponent<PanelControl>();
			scene.panelControl = control;
			// The score is a BText, not a Text.
			control.text = BTxt("Score", pc);
			control.nameText = Txt("NameText", pc);
			control.go = Img("GO", pc).gameObject;
			control.guide = Img("Guide", pc).gameObject;
			control.btnSetup = Btn("BtnSetup", pc, control.OnBtnSetupCli).gameObject;
			// The start button is a child of the guide.
			Btn("BtnStart", control.guide, control.OnBtnStartCli);
			Btn("BtnBack", pc, control.OnBtnBackCli);
			GameObject usr = UI("UpSpeedRemind", pc, typeof(Image), typeof(UpSpeedRemind));
			control.upSpeedRemind = usr.GetComponent<UpSpeedRemind>();
			control.upSpeedRemind.text = BTxt("Text", usr);
			GameObject rope = UI("NameRope", pc, typeof(Image), typeof(NameBgAnim));
			// Both name backgrounds use NameBgAnim, told apart only by their type. The array keeps
			// rope first, then plate.
			rope.GetComponent<NameBgAnim>().type = NameBgAnim.Type.Rope;
			GameObject plate = UI("NamePlate", pc, typeof(Image), typeof(NameBgAnim));
			plate.GetComponent<NameBgAnim>().type = NameBgAnim.Type.Plate;
			control.mameBgAnims = new NameBgAnim[] { rope.GetComponent<NameBgAnim>(), plate.GetComponent<NameBgAnim>() };

			// the difficulty panel
			GameObject po = UI("PanelOption", canvas, typeof(Image), typeof(PanelOption));
			PanelOption option = po.GetComponent<PanelOption>();
			scene.panelOption = option;
			// The host's type command sets this slider's value, parsed as a float, rather than
			// entering text.
			option.slider = UI("Slider", po, typeof(Slider)).GetComponent<Slider>();
			Btn("BtnConfirm", po, option.Confirm);
			Btn("BtnCancel", po, option.Cancel);

			// the game-over panel
			GameObject pg = UI("PanelGameOver", canvas, typeof(Image), typeof(GameOver));
			GameOver over = pg.GetComponent<GameOver>();
			scene.panelGameOver = over;
			GameObject gplate = UI("Plate", pg, typeof(Image));
			over.plate = gplate.transform;
			over.mTextCurrentRecord = BTxt("CurrentRecord", gplate);
			// The maximum record's BText is the "Text" child of a separate MaxRecord image.
			over.mTextMaxRecord = BTxt("Text", UI("MaxRecord", gplate, typeof(Image)));
			over.stars = new Image[] { Img("Star1", gplate), Img("Star2", gplate), Img("Star3", gplate) };
			over.textNanDu = Txt("TextNanDu", gplate);
			over.glow = Img("Glow", gplate).gameObject;
			over.shuaxinjilu = Img("NewRecord", gplate).gameObject;
			over.nandutishi = Img("DifficultyTip", gplate).gameObject;
			Btn("BtnAgain", gplate, over.OnAgain);
			Btn("BtnSetup", gplate, over.OnSetup);
			Btn("BtnBack", gplate, over.OnBack);
		}

		static void ParentsCenterScene()
		{
			MainCamera("Main Camera");
			EventSys();
			GameObject canvas = MakeCanvas(1080f, 1920f);
			SceneParentsCenter pc = canvas.AddComponent<SceneParentsCenter>();
			pc.btnSound = Clip("button");

			GameObject mm = UI("PanelMainMenu", canvas, typeof(Image), typeof(PanelMainMenu));
			PanelMainMenu menu = mm.GetComponent<PanelMainMenu>();
			pc.panelMainMenu = menu;
			menu.textName = Txt("TextName", mm);
			menu.textPlayTime = Txt("TextPlayTime", mm);
			// Array position sets each menu number: BtnBabyInfo passes 1, through BtnLogin passing
			// 6.
			string[] menus = { "BtnBabyInfo", "BtnSetRest", "BtnHelp", "BtnAbout", "BtnFeedback", "BtnLogin" };
			for (int i = 0; i < menus.Length; i++)
			{
				// A for loop shares one i across all iterations. Without the copy, every button
				// would pass 7.
				int num = i + 1;
				Btn(menus[i], mm, () => menu.OnMenuCli(num));
			}
			Btn("BtnExit", mm, menu.Exit);

			GameObject lg = UI("PanelLogin", canvas, typeof(Image), typeof(PanelLogin));
			pc.panelLogin = lg.GetComponent<PanelLogin>();
			Btn("BtnClose", lg, pc.panelLogin.Close);

			// baby info with its three editors
			GameObject bi = UI("PanelBabyInfo", canvas, typeof(Image), typeof(PanelBabyInfo));
			PanelBabyInfo info = bi.GetComponent<PanelBabyInfo>();
			pc.panelBabyInfo = info;
			// The three rows pass 1, 2 and 3 to OnMenuCli; num is copied for the same reason as
			// above.
			for (int i = 1; i <= 3; i++)
			{
				int num = i;
				Button item = Btn("Menu" + i, bi, () => info.OnMenuCli(num));
				Txt("Text1", item.gameObject, i == 1 ? "姓名" : i == 2 ? "生日" : "性别");
				// Only the second row starts with a value in Text2.
				Txt("Text2", item.gameObject, i == 2 ? "未设置" : "");
			}
			Btn("BtnClose", bi, info.Close);
			// The three editor panels are children of the baby-info panel and are kept on
			// PanelBabyInfo.
			GameObject sn = UI("PanelSetName", bi, typeof(Image), typeof(PanelSetName));
			info.panelSetName = sn.GetComponent<PanelSetName>();
			info.panelSetName.inputName = Field("InputName", sn);
			Btn("BtnConfirm", sn, info.panelSetName.Confirm);
			Btn("BtnCancel", sn, info.panelSetName.Cancel);
			GameObject sb = UI("PanelSetBirthday", bi, typeof(Image), typeof(PanelSetBirthday));
			PanelSetBirthday birthday = sb.GetComponent<PanelSetBirthday>();
			info.panelSetBirthday = birthday;
			birthday.inputYear = Field("InputYear", sb);
			birthday.inputMonth = Field("InputMonth", sb);
			birthday.inputDay = Field("InputDay", sb);
			Btn("BtnConfirm", sb, birthday.Confirm);
			Btn("BtnCancel", sb, birthday.Cancel);
			GameObject ss = UI("PanelSetSex", bi, typeof(Image), typeof(PanelSetSex));
			PanelSetSex sex = ss.GetComponent<PanelSetSex>();
			info.panelSetSex = sex;
			// Boy passes 1 and girl passes 0.
			Btn("BtnBoy", ss, () => sex.OnSexCli(1));
			Btn("BtnGirl", ss, () => sex.OnSexCli(0));
			Btn("BtnCancel", ss, sex.Cancel);

			// play time
			GameObject sr = UI("PanelSetRest", canvas, typeof(Image), typeof(PanelSetRest));
			PanelSetRest rest = sr.GetComponent<PanelSetRest>();
			pc.panelSetRest = rest;
			// The clocks pass 1, 2 and 3, and each keeps its Button's Image.
			rest.clock1 = Btn("Clock1", sr, () => rest.OnTimeIntervalCli(1)).image;
			rest.clock2 = Btn("Clock2", sr, () => rest.OnTimeIntervalCli(2)).image;
			rest.clock3 = Btn("Clock3", sr, () => rest.OnTimeIntervalCli(3)).image;
			// Clock1 sits 300 units left and Clock3 300 units right; Clock2 keeps its default
			// position.
			rest.clock1.transform.localPosition = new Vector3(-300f, 0f, 0f);
			rest.clock3.transform.localPosition = new Vector3(300f, 0f, 0f);
			rest.gou = Img("Gou", sr).transform;
			// Each interval has an on and an off sprite: 15, 30 and 60 for clocks 1, 2 and 3.
			rest.pic1_1 = Spr("clock15_on");
			rest.pic1_2 = Spr("clock15_off");
			rest.pic2_1 = Spr("clock30_on");
			rest.pic2_2 = Spr("clock30_off");
			rest.pic3_1 = Spr("clock60_on");
			rest.pic3_2 = Spr("clock60_off");
			Btn("BtnClose", sr, rest.Close);

			GameObject hp = UI("PanelHelp", canvas, typeof(Image), typeof(PanelHelp));
			pc.panelHelp = hp.GetComponent<PanelHelp>();
			Btn("BtnClose", hp, pc.panelHelp.Close);

			GameObject ab = UI("PanelAbout", canvas, typeof(Image), typeof(PanelAbout));
			PanelAbout about = ab.GetComponent<PanelAbout>();
			pc.panelAbout = about;
			about.versionText = Txt("VersionText", ab);
			Btn("BtnLink", ab, about.OpenURL);
			Btn("BtnClose", ab, about.Close);

			GameObject fb = UI("PanelFeedback", canvas, typeof(Image), typeof(PanelFeedback));
			PanelFeedback feedback = fb.GetComponent<PanelFeedback>();
			pc.panelFeedback = feedback;
			feedback.content = Field("InputContent", fb);
			feedback.contact = Field("InputContact", fb);
			Btn("BtnSubmit", fb, feedback.Submit);
			Btn("BtnClose", fb, feedback.Close);

			// the gate over the home panel, last so it lies on top
			GameObject ul = UI("PanelUnlock", canvas, typeof(Image), typeof(PanelUnlock));
			PanelUnlock unlock = ul.GetComponent<PanelUnlock>();
			pc.panelUnlock = unlock;
			Txt("Text", ul, "向右滑动解锁");
			Btn("BtnBack", ul, unlock.Back);
		}

		static void LockSceneBuild()
		{
			MainCamera("Main Camera");
			EventSys();
			GameObject canvas = MakeCanvas(1080f, 1920f);
			// global:: picks the LockScene type from the global namespace.
			global::LockScene ls = canvas.AddComponent<global::LockScene>();
			ls.audioClip = Clip("lock_sound");
			Btn("BtnParentsCenter", canvas, ls.OnBtnParentsCenterCli);
		}

		// the empty scene the player shows while paused behind the hosting app
		static void CleanPauseScene()
		{
			MainCamera("Main Camera");
			// The pause scene holds just a camera and the CleanPauseControl object, with no
			// EventSystem or canvas.
			Obj("CleanPause", null, typeof(CleanPauseControl));
		}
	}
}
