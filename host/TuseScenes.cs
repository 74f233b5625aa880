// The tuse app's scenes (the AR colouring book) built in plain C#: the part its Unity scene files
// play in a Unity build. Each builder creates the objects under the names the code looks them up by,
// with the components the scene holds, fills their serialized references and sets the values the
// logic depends on. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// Builders for the tuse app's scenes, and the book prefabs its menu and play scenes share.
	/// </summary>
	public static class TuseScenes
	{
		// BookStore.bookIds order: book index i has the play scene with sceneNum i + 1
		static readonly string[] BookCodes = { "SW", "LA", "AC", "TT" };
		// the names BookContentManager gives the loader scene and the play scenes
		const string LoaderScene = "tuse_LoadPScene";
		/// <summary>
		/// PlayScenes[i] belongs to BookCodes[i] and is built with sceneNum i + 1.
		/// </summary>
		static readonly string[] PlayScenes = { "tuse_PScene_SW", "tuse_PScene_LA", "tuse_PScene_AC", "tuse_PScene_TT" };

		// each book's eight pages in the order of the reward flags btn<code>Pic1..8 (PSceneManager.TCRecord)
		static readonly string[][] BookModels =
		{
			new[] { "clownfish", "dolphin", "octopus", "seaturtle", "mantarays", "hippocampus", "shark", "whale" },
			new[] { "elephant", "camel", "rooster", "dog", "cow", "cat", "lion", "tiger" },
			new[] { "tyrannosaurus", "triceratops", "stegosaurus", "ankylosaur", "hadrosaurs", "spinosaurus", "pterosaur", "brontosaurus" },
			new[] { "policecar", "ambulance", "firetruck", "airplane", "tank", "train", "hotairballoon", "ship" },
		};

		public static void Register()
		{
			Scenes["tuse_MainMenuScene_v002"] = MainMenuScene;
			Scenes["tuse_BookContent"] = BookContentScene;
			Scenes[LoaderScene] = LoadPSScene;
			for (int i = 0; i < PlayScenes.Length; i++)
			{
				// Without the copy every play scene would read the final i, building sceneNum 5
				// and indexing past the four books.
				int sceneNum = i + 1;
				Scenes[PlayScenes[i]] = () => PlayScene(sceneNum);
			}
			Scenes["tuse_Help_v001"] = HelpScene;
			Scenes["tuse_RewardWall_v002"] = RewardWallScene;
			Scenes["tuse_ParentsCenter_v001"] = ParentsCenterScene;
			Scenes["tuse_LockScene_v001"] = LockScene;
			// NMMUIManager.allBooks: prefab assets, so the Book BookStore holds outlives the menu scene
			foreach (string code in BookCodes)
			{
				// Each book prefab lives at tuse/Books/<code>, e.g. tuse/Books/SW, and is named
				// Book<code>.
				string c = code;
				Prefabs[BookPath(c)] = () => Obj("Book" + c, null, typeof(Book));
			}
		}

		static string BookPath(string code) { return "tuse/Books/" + code; }

		static GameObject[] BookAssets()
		{
			// The result follows BookCodes order, so allBooks[i] is book index i.
			return BookCodes.Select(c => Resources.Load<GameObject>(BookPath(c))).ToArray();
		}

		// ---------------------------------------------------------------- common parts

		static void UICamera()
		{
			// The camera sits 10 units in front of the canvas.
			MainCamera("Main Camera").transform.position = new Vector3(0, 0, -10);
			Obj("EventSystem", null, typeof(EventSystem));
		}

		static GameObject Img(string name, GameObject parent, float x = 0, float y = 0)
		{
			GameObject go = UI(name, parent, typeof(Image));
			// x and y are offsets from the parent's centre in canvas units.
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		// a button whose onClick calls the handler with the button's name, as the scene's
		// inspector-wired OnButtonClick("btn...") calls do
		static GameObject Btn(string name, GameObject parent, Action<string> onClick, float x = 0, float y = 0)
		{
			GameObject go = UI(name, parent, typeof(Image), typeof(Button));
			go.transform.localPosition = new Vector3(x, y, 0);
			// The handler gets the button's own name, so these names must equal the strings the
			// managers compare against.
			go.GetComponent<Button>().onClick.AddListener(() => onClick(name));
			return go;
		}

		// SoundManager registers its children marked with SoundLable by name
		static SoundManager Sounds(params string[] names)
		{
			// The sound children are made before SoundManager is added, so they are already in
			// place when its first callback runs.
			GameObject sm = Obj("SoundManager");
			foreach (string n in names)
			{
				GameObject s = Obj(n, sm, typeof(SoundLable), typeof(AudioSource));
				s.GetComponent<AudioSource>().clip = Art<AudioClip>(n);
			}
			return sm.AddComponent<SoundManager>();
		}

		static AudioSource Source(string name, GameObject parent)
		{
			AudioSource a = Comp<AudioSource>(name, parent);
			// The clip has the same name as the object it plays on.
			a.clip = Art<AudioClip>(name);
			return a;
		}

		// the "quit?" panel of the menu and the lock scene, hidden until Escape
		static GameObject QuitPanel(GameObject canvas, Action<string> click)
		{
			GameObject quit = Img("QuitAppPanel", canvas);
			Txt("QuitText", quit, "确定退出吗？");
			Btn("QuitYes", quit, click, -150, -100);
			Btn("QuitNo", quit, click, 150, -100);
			// The panel starts hidden; its two buttons report QuitYes or QuitNo to the given
			// handler.
			quit.SetActive(false);
			return quit;
		}

		static GameObject FingerInput(string name)
		{
			return Obj(name, null, typeof(FingerDownDetector), typeof(FingerUpDetector));
		}

		// ---------------------------------------------------------------- tuse_MainMenuScene_v002

		static void MainMenuScene()
		{
			UICamera();
			Sounds("choosebook", "choose", "button");
			// The click lambdas read ui and lg when a button fires, by which time both are set
			// further down.
			NMMUIManager ui = null;
			LanguageSelectionController lg = null;
			Action<string> click = n => ui.OnButtonClick(n);

			GameObject canvas = MakeCanvas(1920, 1080);
			GameObject bg = Img("UIBGPanel", canvas);
			GameObject cloud = UI("cloud", bg, typeof(Image), typeof(CloudMoveController));
			// The inactive cloud is the template BGANManager takes clouds from.
			cloud.SetActive(false);
			// a cloud already drifting when the menu opens
			GameObject cloud0 = UI("cloud0", bg, typeof(Image), typeof(CloudMoveController));
			cloud0.transform.localPosition = new Vector3(300, 300, 0);
			cloud0.GetComponent<CloudMoveController>().isInitializeLoad = true;

			GameObject title = Img("Title", canvas, 0, 450);
			GameObject strip = UI("BookCtrl", canvas);
			strip.transform.localPosition = new Vector3(0, -50, 0);
			GameObject[] books = new GameObject[4];
			// Book i sits at slotX[i]: SW at the centre, LA and AC to its right, TT to its left.
			float[] slotX = { 0, 600, 1200, -600 };
			for (int i = 0; i < 4; i++) books[i] = Btn("btn" + BookCodes[i], strip, click, slotX[i], 0);
			GameObject left = Btn("btnLeft", canvas, click, -880, -50);
			GameObject right = Btn("btnRight", canvas, click, 880, -50);
			GameObject help = Btn("btnHelp", canvas, click, 860, 450);
			GameObject pc = Btn("btnPC", canvas, click, 720, 450);
			GameObject rw = Btn("btnRW", canvas, click, 580, 450);
			Btn("btnBack", canvas, click, -860, 450);
			// The language button ignores its name and opens the language frame.
			Btn("btnLanguage", canvas, n => ui.LGSelectionFrame(true), -860, -450);

			GameObject lgPanel = Img("LGPanel", canvas);
			// The sign starts over the first language button.
			GameObject lgSign = Img("LGSign", lgPanel, -300, 0);
			GameObject[] lgButtons = new GameObject[3];
			for (int k = 1; k <= 3; k++)
			{
				int num = k;
				// The buttons sit at x -300, 0 and 300; each passes its own 1-based number.
				lgButtons[k - 1] = Btn("btnLG" + k, lgPanel, n => lg.LGButtonClick(num), -300 + 300 * (k - 1), 0);
			}
			Btn("btnLGClose", lgPanel, n => ui.LGSelectionFrame(false), 450, 250);

			GameObject quit = QuitPanel(canvas, click);

			GameObject mgr = FingerInput("UIManager");
			// The manager is made after the buttons, and the click lambdas pick it up through ui.
			ui = mgr.AddComponent<NMMUIManager>();
			ui.bookCtrlObj = strip;
			ui.bookObjGrp = books;
			ui.allBooks = BookAssets();
			ui.QuitAppPanel = quit;
			ui.LGPanel = lgPanel;
			Fill(ui);
			NMMFitUIPosHandle fit = mgr.AddComponent<NMMFitUIPosHandle>();
			fit.UIGrp = new[] { title, left, right, help, pc, rw, lgPanel };
			lg = mgr.AddComponent<LanguageSelectionController>();
			// The sign comes first, then the three language buttons in order.
			lg.LGSelectUIGrp = new[] { lgSign, lgButtons[0], lgButtons[1], lgButtons[2] };

			BGANManager bgan = Comp<BGANManager>("BGANManager");
			bgan.UIBGPanel = bg;
			bgan.cloudObj = cloud;
			Obj("ChildLockTimeManager", null, typeof(ChildLockTimeManager));
		}

		// ---------------------------------------------------------------- tuse_BookContent

		static void BookContentScene()
		{
			UICamera();
			Sounds("button");
			BookContentManager bc = null;
			Action<string> click = n => bc.OnButtonClick(n);
			GameObject canvas = MakeCanvas(1920, 1080);
			GameObject pagesRoot = UI("BookPages", canvas);
			GameObject[] pages = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// Pages are in BookCodes order, so page i shows book index i.
				pages[i] = Img("Page" + BookCodes[i], pagesRoot);
				Txt("BookName", pages[i], BookCodes[i]);
			}
			Btn("btnPlay", canvas, click, 0, -400);
			Btn("btnBack", canvas, click, -860, 450);
			bc = Comp<BookContentManager>("BookContentManager");
			bc.bookPages = pages;
			Fill(bc);
			Obj("ChildLockTimeManager", null, typeof(ChildLockTimeManager));
		}

		// ---------------------------------------------------------------- the play-scene loader

		static void LoadPSScene()
		{
			UICamera();
			GameObject canvas = MakeCanvas(1920, 1080);
			Txt("LoadingText", canvas, "Loading...");
			Obj("LoadPSSceneManager", null, typeof(LoadPSSceneManager));
		}

		// ---------------------------------------------------------------- the four play scenes

		static void PlayScene(int sceneNum)
		{
			// sceneNum is 1 to 4 and selects the book at sceneNum - 1.
			string code = BookCodes[sceneNum - 1];
			string[] models = BookModels[sceneNum - 1];

			Sounds("button", "takePhoto", "PSFX", "waterSound");

			// BookStore resolves a book index through NMMUIManager.allBooks; a play scene opened
			// without the menu holds the same book list on a disabled NMMUIManager
			GameObject shelf = Obj("BookShelf");
			NMMUIManager books = shelf.AddComponent<NMMUIManager>();
			// Disabled, the manager only holds the book list, so its Start and Update don't run in
			// a play scene.
			books.enabled = false;
			books.allBooks = BookAssets();
			books.bookObjGrp = Enumerable.Range(0, 4).Select(i => UI("Book" + BookCodes[i], shelf, typeof(Image))).ToArray();
			Fill(books);

			// the AR camera (Vuforia's) and the camera the page is captured from
			GameObject arCamera = MainCamera("ARCamera", typeof(VuforiaBehaviour)).gameObject;
			// The scene opens with no page tracked.
			PageOutOfView(arCamera.transform);
			GameObject arpPos = Obj("ARPPos", arCamera);
			// ARPPos rides 135 units ahead of the camera along its view axis.
			arpPos.transform.localPosition = new Vector3(0, 0, 135);
			GameObject arpPosOffset = Obj("ARPPosOffset", arpPos);
			Camera androidCamera = Comp<Camera>("AndroidCamera", arCamera);

			// the region capture over the page: its four corners and the red check quad
			GameObject region = Obj("RegionCapture", null, typeof(RegionCapture.Region_Capture));
			GameObject[] corners = new GameObject[4];
			for (int i = 0; i < 4; i++) corners[i] = Obj("TrackPoint" + (i + 1), region);
			// The corners frame a page of 1 by 0.64 centred on the region: TrackPoint1 +x-z, 2
			// -x-z, 3 +x+z, 4 -x+z.
			corners[0].transform.localPosition = new Vector3(0.5f, 0, -0.32f);
			corners[1].transform.localPosition = new Vector3(-0.5f, 0, -0.32f);
			corners[2].transform.localPosition = new Vector3(0.5f, 0, 0.32f);
			corners[3].transform.localPosition = new Vector3(-0.5f, 0, 0.32f);
			Obj("CheckQuad", region, typeof(MeshRenderer));
			FitPointHandle fitPoints = region.AddComponent<FitPointHandle>();
			fitPoints.orientationObjGrp = new[] { arCamera };
			fitPoints.pointGrp = corners;
			// PSceneManager and TakeTextureManager get this same array, so they read the corners
			// in one order.
			Transform[] trackPoints = corners.Select(c => c.transform).ToArray();

			// one image target per page of the book and one for the scene card
			foreach (string target in models.Concat(new[] { code + "SceneAll" }))
			{
				GameObject it = Obj("ImageTarget_" + target, null, typeof(ImageTargetBehaviour),
					typeof(DefaultTrackableEventHandler), typeof(TuseARCameraPose));
				it.GetComponent<ImageTargetBehaviour>().TrackableName = "painting_" + target;
			}

			// the page's floor: points a tap can walk the character to (ProtagonistMoveManager
			// scales their local position by 10 into the character's space, which is 1/10 of the page)
			GameObject floor = Obj("FloorGrp");
			Obj("Floor", floor, typeof(MeshRenderer));
			GameObject floorPoints = Obj("FloorPointGrp", floor);
			int p = 0;
			// This makes 15 points in a 5 by 3 grid, FloorPoint1 to 15, row by row from -z.
			for (int iz = -1; iz <= 1; iz++)
				for (int ix = -2; ix <= 2; ix++)
				{
					GameObject pt = Obj("FloorPoint" + (++p), floorPoints, typeof(BoxCollider));
					// Boxes are 0.2 by 0.2133 and touch edge to edge, so the grid covers x -0.5 to
					// 0.5 and z -0.32 to 0.32, the same rectangle as the track points.
					pt.transform.localPosition = new Vector3(0.2f * ix, 0, 0.2133f * iz);
					pt.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.01f, 0.2133f);
				}
			GameObject haicao = Obj("haicaoGrp");
			Decorations(sceneNum, floor, haicao);

			// the characters, one per page
			GameObject pGrp = Obj("ProtagonistObjGrp");
			// The group's 0.1 scale makes the character space 1/10 of the page; PObjOffset adds a
			// further 0.75.
			pGrp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			GameObject pmr = Obj("ProtagonistMR", pGrp);
			GameObject pOffset = Obj("PObjOffset", pmr);
			pOffset.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			GameObject rota = Obj("rotaObj", pGrp);
			// rotaObj starts inactive.
			rota.SetActive(false);
			List<GameObject> paintMeshes = new List<GameObject>();
			// PaintMeshGrp, PObjGrp and models share one order, so entry i of each is page i.
			GameObject[] characters = models.Select(m => Character(m, pOffset, paintMeshes)).ToArray();

			// the scene card's big scene
			GameObject sceneAll = Obj("SceneAllGrp");
			GameObject[] bigMods = BigScene(sceneNum, sceneAll);

			PSceneManager ps = Comp<PSceneManager>("PSceneManager");
			ps.sceneNum = sceneNum;
			ps.FloorGrp = floor;
			ps.RegionCaptureObj = region;
			ps.haicaoGrp = haicao;
			ps.ARPPosObj = arpPos;
			ps.ARPPosOffsetObj = arpPosOffset;
			ps.PObjOffsetObj = pOffset;
			ps.PObjGrp = characters;
			ps.PaintMeshGrp = paintMeshes.ToArray();
			ps.SceneAllGrp = sceneAll;
			ps.ProtagonistObjGrp = pGrp;
			ps.trackPointGrp = trackPoints;
			Fill(ps);

			BigSceneShowModManager bs = Comp<BigSceneShowModManager>("BigSceneShowModManager");
			bs.BigSceneSoundsGrp = new[] { Source("BigSceneSound", bs.gameObject) };
			bs.BigSceneModGrp = bigMods;

			ProtagonistMoveManager pm = FingerInput("ProtagonistMoveManager").AddComponent<ProtagonistMoveManager>();
			pm.ProtagonistMRObj = pmr;
			pm.rotaObj = rota;

			TakeTextureManager tt = Comp<TakeTextureManager>("TakeTextureManager");
			tt.AndroidCamera = androidCamera;
			tt.RegionObjGrp = region;
			tt.testMod = Obj("testMod", tt.gameObject, typeof(MeshRenderer));
			tt.trackPointGrp = trackPoints;

			// the play UI
			PSUIManager psui = null;
			// psui is read when a button fires and is set once the panels exist.
			Action<string> click = n => psui.OnButtonClick(n);
			GameObject canvas = MakeCanvas(1920, 1080);
			GameObject top = UI("UIPanelTop", canvas);
			GameObject frame = Img("ScanFrame", top);
			GameObject scan = UI("UIPanelScan", canvas);
			Txt("ScanTip", scan, "请将图画放入框内");
			GameObject back1 = Btn("btnBack1", scan, click, 822, 450);
			GameObject play = UI("UIPanelPlay", canvas);
			GameObject back2 = Btn("btnBack2", play, click, 822, 450);
			GameObject photo = Btn("btnTakePhoto", play, click, 822, -450);
			GameObject reget = Btn("btnReGetTex", play, click, 822, 200);
			GameObject read = Btn("btnReadName", play, click, 822, -200);
			// Switching camera ignores the button's name.
			Btn("btnSwitchCamera", play, n => psui.SwitchCamera());
			Text sign = Txt("SignText", play);
			GameObject share = UI("UIPanelShare", canvas);
			GameObject photoImage = Img("PhotoImage", share);
			Btn("btnShareWCSession", share, click, -200, -400);
			Btn("btnShareWCTimeline", share, click, 200, -400);
			Btn("btnCancle", share, click, 822, 450);
			GameObject noAct = Img("UIPanelNoActivate", canvas);
			Txt("NoActivateText", noAct, "本书尚未激活");
			Btn("btnConfirm", noAct, click, 0, -200);

			GameObject uiMgr = Obj("PSUIManager");
			psui = uiMgr.AddComponent<PSUIManager>();
			// The panel order is top, scan, play, share, not activated; PSUIManager picks panels
			// by position in this array.
			psui.UIPanelGrp = new[] { top, scan, play, share, noAct };
			psui.UIPhotoImage = photoImage;
			SignTextManager st = uiMgr.AddComponent<SignTextManager>();
			st.SignTextObj = sign.gameObject;
			PSFitUIPosHandle fit = canvas.AddComponent<PSFitUIPosHandle>();
			fit.UIScaleGrp = new[] { back1, frame, photo, reget, back2, read };

			Obj("ChildLockTimeManager", null, typeof(ChildLockTimeManager));
		}

		// the camera's pose while no page is before it: level, the page below and behind it
		internal static void PageOutOfView(Transform camera)
		{
			// The page at the origin lies straight below a camera that faces +z, so it is outside
			// the view.
			camera.position = new Vector3(0, 1.3f, 0);
			camera.rotation = Quaternion.identity;
		}

		// the camera's pose while a page is tracked: straight above the page, the whole page in view
		internal static void PageInView(Transform camera)
		{
			camera.position = new Vector3(0, 1.3f, 0);
			// Only the rotation differs from PageOutOfView: a 90° pitch turns the view from +z to
			// -y, straight down onto the page at the origin 1.3 below.
			camera.rotation = Quaternion.Euler(90, 0, 0);
		}

		// a character: <model> with CharController, <model>_AN with the Animator and the animation
		// events, the tappable <model>body and the painted <model>PaintMesh
		static GameObject Character(string model, GameObject parent, List<GameObject> paintMeshes)
		{
			GameObject ch = Obj(model, parent);
			GameObject an = Obj(model + "_AN", ch, typeof(Animator));
			GameObject body = Obj(model + "body", an, typeof(MeshRenderer), typeof(BoxCollider));
			// The tap box spans y 0 to 2 and x, z -1 to 1 in the character's own space.
			body.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
			body.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			paintMeshes.Add(Obj(model + "PaintMesh", an, typeof(MeshRenderer)));
			// Both prop groups start hidden.
			GameObject props = Obj("PropsGrp", an, typeof(Animation), typeof(MeshRenderer));
			props.SetActive(false);
			GameObject props1 = Obj("An1PropsGrp", an, typeof(Animation), typeof(MeshRenderer));
			props1.SetActive(false);
			AnEventController ev = an.AddComponent<AnEventController>();
			ev.PropsGrp = props;
			ev.An1PropsGrp = props1;
			ev.FXCopyGrp = Obj("FXCopyGrp", an);
			ev.AnFX1Grp = new[] { Effect("AnFX1", an) };
			ev.AnFX2Grp = new[] { Effect("AnFX2", an) };
			ev.AnFX3Grp = new[] { Effect("AnFX3", an) };
			ev.OnePlayFXGrp = new[] { Effect("OnePlayFX", an) };
			// The sounds are <model>_sound0 and <model>_sound1, in that order.
			ev.AudioSourceGrp = new[] { Source(model + "_sound0", an), Source(model + "_sound1", an) };
			CharController cc = ch.AddComponent<CharController>();
			cc.AnObj = an;
			cc.AnSpeed = 1f;
			return ch;
		}

		// an effect template: copies live DTime frames
		static GameObject Effect(string name, GameObject parent)
		{
			GameObject fx = Obj(name, parent, typeof(FXController), typeof(MeshRenderer));
			// The template stays inactive; only its copies show.
			fx.SetActive(false);
			return fx;
		}

		static void Decorations(int sceneNum, GameObject floor, GameObject haicao)
		{
			// Only book 1, SW, gets water and animated seaweed; the others get three still
			// decorations in the same slots.
			if (sceneNum == 1)
			{
				// flowing water on the sea floor and swaying seaweed
				GameObject water = Obj("water", floor, typeof(MeshRenderer));
				TexOffsetController flow = water.AddComponent<TexOffsetController>();
				flow.isFlow = true;
				flow.isColFlow = true;
				flow.flowSpeed = 0.05f;
				for (int i = 1; i <= 3; i++)
				{
					GameObject weed = Obj("haicao" + i, haicao, typeof(MeshRenderer), typeof(Animation));
					// The weeds sit at x -0.4, 0 and 0.4, z 0.25, with animation speeds 0.75, 1
					// and 1.25.
					weed.transform.localPosition = new Vector3(-0.4f + 0.4f * (i - 1), 0, 0.25f);
					weed.AddComponent<haicaoAnimationSpeedController>().AnSpeed = 0.5f + 0.25f * i;
				}
			}
			else
			{
				for (int i = 1; i <= 3; i++)
				{
					GameObject decor = Obj("decor" + i, haicao, typeof(MeshRenderer));
					decor.transform.localPosition = new Vector3(-0.4f + 0.4f * (i - 1), 0, 0.25f);
				}
			}
		}

		// the scene card's models in the order of the reward flags, and the vehicles book's traffic
		static GameObject[] BigScene(int sceneNum, GameObject sceneAll)
		{
			string[] models = BookModels[sceneNum - 1];
			GameObject[] mods = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				mods[i] = Obj("BS_" + models[i], sceneAll, typeof(MeshRenderer));
				// The models run from x -0.35 to 0.35 in steps of 0.1, alternating z -0.15 and
				// 0.15 so neighbours don't overlap.
				mods[i].transform.localPosition = new Vector3(-0.35f + 0.1f * i, 0, (i % 2 == 0) ? -0.15f : 0.15f);
			}
			if (sceneNum == 3)
			{
				// the pterosaur flies between waypoints; ATOGrp[0] is the heading probe
				GameObject sky = Obj("PterosaurSky", sceneAll);
				// mods[6] is AC's pterosaur; it stays in the returned array after moving under
				// PterosaurSky.
				mods[6].transform.parent = sky.transform;
				mods[6].transform.localPosition = new Vector3(0, 0.3f, 0);
				pterosaurMoveController fly = mods[6].AddComponent<pterosaurMoveController>();
				GameObject[] ato = new GameObject[8];
				ato[0] = Obj("ATOProbe", sky);
				ato[0].SetActive(false);
				for (int i = 1; i < 8; i++)
				{
					ato[i] = Obj("ATO" + i, sky);
					// The seven waypoints lie on an ellipse of 0.4 by 0.25 at angle steps of 2π/7,
					// at heights 0.35, 0.4, 0.3, and so on by i % 3.
					float a = i * Mathf.PI * 2 / 7;
					ato[i].transform.localPosition = new Vector3(0.4f * Mathf.Cos(a), 0.3f + 0.05f * (i % 3), 0.25f * Mathf.Sin(a));
				}
				fly.ATOGrp = ato;
			}
			if (sceneNum == 4)
			{
				// the airplane circles and rolls
				GameObject airplaneAn = Obj("airplaneAn", mods[3], typeof(MeshRenderer));
				// mods[3] is TT's airplane.
				mods[3].AddComponent<airplaneController>().airplaneAnObj = airplaneAn;

				// road cars of the flags btnTTPic1, 2, 3 and 5
				GameObject road = Obj("Road", sceneAll);
				// Slots 0, 1, 2 and 4 are policecar, ambulance, firetruck and tank.
				int[] carSlots = { 0, 1, 2, 4 };
				RndCreateTTManager cars = road.AddComponent<RndCreateTTManager>();
				cars.RoadCarGrp = carSlots.Select(s => Template("RoadCar_" + models[s], road, typeof(RoadCarMoveController))).ToArray();
				GameObject rail = Obj("Rail", sceneAll);
				rail.AddComponent<RndCreatTrainManager>().TrainMoveObj = Template("TrainMove", rail, typeof(TrainMoveController));
				GameObject sea = Obj("Sea", sceneAll);
				sea.AddComponent<RndCteateShipManager>().MoveObj = Template("ShipMove", sea, typeof(ShipMoveController));
			}
			return mods;
		}

		static GameObject Template(string name, GameObject parent, Type mover)
		{
			GameObject t = Obj(name, parent, typeof(MeshRenderer), mover);
			// The templates are inactive; the random managers show copies of them.
			t.SetActive(false);
			return t;
		}

		// ---------------------------------------------------------------- tuse_Help_v001

		static void HelpScene()
		{
			UICamera();
			Sounds("button");
			HelpUIManager hu = null;
			Action<string> click = n => hu.OnButtonClick(n);
			GameObject canvas = MakeCanvas(1920, 1080);
			GameObject helpBG = Img("HelpBG", canvas);
			GameObject pages = UI("HelpPages", canvas);
			Img("HelpPage1", pages, 0, 0);
			// Page 2 waits 1600 units to the right of page 1.
			Img("HelpPage2", pages, 1600, 0);
			GameObject topBar = Img("TopBar", canvas, 0, 450);
			GameObject title = Img("Title", canvas, 0, 465);
			GameObject bottomBar = Img("BottomBar", canvas, 0, -450);
			Text version = Txt("VersionText", canvas, "");
			GameObject dots = UI("PageDots", canvas);
			dots.transform.localPosition = new Vector3(0, -450, 0);
			GameObject[] dot = { Img("Dot1", dots, -30, 0), Img("Dot2", dots, 30, 0) };
			GameObject back = Btn("btnHelpBack", canvas, click, -860, 450);
			GameObject left = Btn("btnLeft", canvas, click, -900, 0);
			GameObject right = Btn("btnRight", canvas, click, 900, 0);

			GameObject mgr = Obj("HelpUIManager");
			hu = mgr.AddComponent<HelpUIManager>();
			hu.UIGrp = new[] { helpBG, pages };
			hu.UIsignGrp = dot;
			hu.UIBtnGrp = new[] { left, right };
			// Fill is asked for two sign sprites; the lines below use both.
			Fill(hu, ("signSpriteGrp", 2));
			// the scene opens on page 1: its dot shows the current-page sprite, signSpriteGrp[1]
			dot[0].GetComponent<Image>().sprite = hu.signSpriteGrp[1];
			dot[1].GetComponent<Image>().sprite = hu.signSpriteGrp[0];
			HelpFitUIPosHandle fit = canvas.AddComponent<HelpFitUIPosHandle>();
			fit.UIScaleGrp = new[] { topBar, title, bottomBar, version.gameObject, back, left, right };
			HelpManager hm = FingerInput("HelpManager").AddComponent<HelpManager>();
			Set(hm, "versionText", version);
			Obj("ChildLockTimeManager", null, typeof(ChildLockTimeManager));
		}

		// ---------------------------------------------------------------- tuse_RewardWall_v002

		static void RewardWallScene()
		{
			UICamera();
			Sounds("button");
			NRWUIManager rw = null;
			Action<string> click = n => rw.OnButtonClick(n);
			// groups in NRWUIManager's order: 1 SW, 2 AC, 3 LA, 4 TT
			string[] groups = { "SW", "AC", "LA", "TT" };
			GameObject canvas = MakeCanvas(1920, 1080);
			GameObject bg = Img("RWBG", canvas);
			GameObject back = Btn("btnBack", canvas, click, -860, 450);
			GameObject names = UI("Names", canvas);
			names.transform.localPosition = new Vector3(0, 450, 0);
			GameObject title = Img("Title", canvas, 0, 470);

			GameObject tabs = UI("ElementPartsBtns", canvas);
			GameObject[] tabButtons = new GameObject[4];
			// Tabs run down from y 300 in steps of 200.
			for (int g = 0; g < 4; g++) tabButtons[g] = Btn("btn" + groups[g], tabs, click, 0, 300 - 200 * g);
			GameObject btnSign = Img("BtnSign", tabs, 270, 285);

			GameObject parts = UI("ElementParts", canvas);
			GameObject light = UI("LightFXGrp", parts);
			float[] cx = { -455, -135, 185, 515 };
			GameObject[] lights = new GameObject[8];
			for (int s = 0; s < 8; s++)
			{
				// The light slots take the same 4 by 2 layout as the pictures, so LightFX s+1 sits
				// over picture s+1 of whichever group shows.
				lights[s] = Img("LightFX" + (s + 1), light, cx[s % 4], s < 4 ? 170 : -210);
				lights[s].AddComponent<LightFXController>();
			}
			GameObject[] partGrp = new GameObject[4];
			GameObject[] nameGrp = new GameObject[4];
			List<GameObject> pics = new List<GameObject>();
			for (int g = 0; g < 4; g++)
			{
				partGrp[g] = UI(groups[g] + "Parts", parts);
				for (int s = 0; s < 8; s++)
					pics.Add(Img("btn" + groups[g] + "Pic" + (s + 1), partGrp[g], cx[s % 4], s < 4 ? 170 : -210));
				nameGrp[g] = Img(groups[g] + "Name", names);
			}
			GameObject fxCopy = UI("FXCopyGrp", parts);
			GameObject epfx = UI("EPFX", parts, typeof(Image), typeof(EPFXController));
			// Both effect objects start hidden.
			epfx.SetActive(false);
			GameObject btfx = UI("BTFX", tabs, typeof(Image), typeof(BTFXContorller));
			btfx.SetActive(false);

			GameObject mgr = Obj("NRWUIManager");
			rw = mgr.AddComponent<NRWUIManager>();
			rw.BtnSignObj = btnSign;
			rw.EPFX = epfx;
			rw.BTFX = btfx;
			rw.FXCopyGrp = fxCopy;
			rw.LightFXGrp = lights;
			rw.PicGrp = pics.ToArray();
			rw.ElementParts = partGrp;
			rw.NameGrp = nameGrp;
			rw.ElementPartsBtnGrp = tabButtons;
			NRWFitUIPosHandle fit = canvas.AddComponent<NRWFitUIPosHandle>();
			fit.UIScaleGrp = new[] { bg, back, names, tabs, title, parts };
			Obj("ChildLockTimeManager", null, typeof(ChildLockTimeManager));
		}

		// ---------------------------------------------------------------- tuse_ParentsCenter_v001

		static void ParentsCenterScene()
		{
			UICamera();
			Sounds("button");
			PCUIManager pc = null;
			Action<string> click = n => pc.OnButtonClick(n);
			GameObject canvas = MakeCanvas(1920, 1080);

			// panel 0: the gate
			GameObject unlock = Img("UnlockPanel", canvas);
			Txt("UnlockTip", unlock, "家长请按住按钮向右滑动解锁");
			GameObject unlockBtn = Btn("btnUnlock", unlock, click, 0, -200);
			GameObject unlockBack = Btn("btnUnlockBack", unlock, click, -750, 330);

			// panel 1: the parents' area and its five pages
			GameObject area = Img("PCPanel", canvas);
			GameObject main = Img("PCMain", area);
			Btn("btnBabyMessage", main, click, -450, 0);
			Btn("btnSetRest", main, click, -150, 0);
			Btn("btnAbout", main, click, 150, 0);
			Btn("btnFeedback", main, click, 450, 0);
			GameObject pcBack = Btn("btnPCBack", main, click, -750, 450);

			GameObject baby = Img("BabyInfo", area);
			Text nameText = Txt("NameText", baby);
			Text birthdayText = Txt("BirthdayText", baby);
			Text genderText = Txt("GenderText", baby);
			Btn("btnBabyName", baby, click, 0, 150);
			Btn("btnBabyBirthday", baby, click, 0, 0);
			Btn("btnBabyGender", baby, click, 0, -150);
			GameObject biBack = Btn("btnBIBack", baby, click, -750, 450);

			GameObject rest = Img("SetRest", area);
			// restGrp order: the three time buttons, the tick, then the time readout.
			GameObject[] restGrp = new GameObject[5];
			restGrp[0] = Btn("btnSetTime1", rest, click, -460, 0);
			restGrp[1] = Btn("btnSetTime2", rest, click, 0, 0);
			restGrp[2] = Btn("btnSetTime3", rest, click, 460, 0);
			// The tick starts at x 6000, outside the 1920-wide canvas.
			restGrp[3] = Img("RestTick", rest, 6000, -228);
			restGrp[4] = UI("RestTime", rest);
			Text showTime = Txt("ShowTimeText", restGrp[4]);
			Text showAddTime = Txt("ShowAddTimeText", restGrp[4]);
			Text resetTime = Txt("ResetTimeText", rest);
			Btn("btnCancelRest", rest, click, 0, -300);
			GameObject srBack = Btn("btnSRBack", rest, click, -750, 450);

			GameObject about = Img("About", area);
			Btn("btnCall", about, click, 0, -200);
			GameObject auBack = Btn("btnAUBack", about, click, -750, 450);

			GameObject feedback = Img("Feedback", area);
			InputField content = UI("Content", feedback, typeof(Image), typeof(InputField)).GetComponent<InputField>();
			InputField contact = UI("Contact", feedback, typeof(Image), typeof(InputField)).GetComponent<InputField>();
			Text message = Txt("ShowMessageText", feedback);
			Btn("btnSubmit", feedback, click, 0, -350);
			GameObject fbBack = Btn("btnFBBack", feedback, click, -750, 450);

			// panel 2: the baby-info menu rising from the bottom, with its three editors
			GameObject menuPanel = UI("BabyMenuPanel", canvas);
			GameObject menu = Img("BabyMenu", menuPanel);
			Btn("btnBICancel", menu, click, -300, 250);
			Btn("btnBIConfirm", menu, click, 300, 250);
			GameObject babyName = UI("BabyName", menu);
			GameObject input = UI("InputName", babyName, typeof(Image), typeof(InputField));
			Text inputText = Txt("Text", input);
			// The field writes into the same Text that UITextObjGrp holds last.
			input.GetComponent<InputField>().textComponent = inputText;
			GameObject babyBirthday = UI("BabyBirthday", menu);
			DateSelector dates = babyBirthday.AddComponent<DateSelector>();
			dates.yearScroll = Wheel("YearScroll", babyBirthday, -300);
			dates.monthScroll = Wheel("MonthScroll", babyBirthday, 0);
			dates.dayScroll = Wheel("DayScroll", babyBirthday, 300);
			GameObject babyGender = UI("BabyGender", menu);
			GameObject boy = Btn("btnBoy", babyGender, click, -200, 0);
			GameObject girl = Btn("btnGirl", babyGender, click, 200, 0);

			// panel 3: the call confirmation
			GameObject callPanel = UI("CallConfirmPanel", canvas);
			GameObject callConfirm = Img("CallConfirm", callPanel);
			Txt("CallText", callConfirm, "拨打客服电话？");
			Btn("btnYes", callConfirm, click, -150, -100);
			Btn("btnNo", callConfirm, click, 150, -100);
			GameObject msg = Img("MessageBox", callPanel);

			GameObject mgr = Obj("PCUIManager");
			pc = mgr.AddComponent<PCUIManager>();
			pc.content = content;
			pc.contact = contact;
			pc.ShowMessageText = message.gameObject;
			pc.ShowTimeText = showTime.gameObject;
			pc.ShowAddTimeText = showAddTime.gameObject;
			pc.ResetTimeText = resetTime.gameObject;
			// The panel order is 0 gate, 1 parents' area, 2 baby menu, 3 call confirmation, as
			// marked above.
			pc.UIPanelGrp = new[] { unlock, area, menuPanel, callPanel };
			pc.UIGrp = new[] { main, baby, rest, about, feedback };
			pc.UIBabyMenuGrp = new[] { menu, babyName, babyBirthday, babyGender };
			// The text order is name, birthday, gender, then the name editor's input text.
			pc.UITextObjGrp = new[] { nameText.gameObject, birthdayText.gameObject, genderText.gameObject, inputText.gameObject };
			pc.UIConfirmGrp = new[] { callConfirm, msg };
			pc.UIGenderGrp = new[] { boy, girl };
			pc.UIRestGrp = restGrp;
			pc.dateSelector = dates;
			// Fill is asked for 4 gender sprites and 6 rest sprites.
			Fill(pc, ("GenderSpritGrp", 4), ("RestSpritGrp", 6));
			PCFitUIPosHandle fit = canvas.AddComponent<PCFitUIPosHandle>();
			fit.UIScaleGrp = new[] { pcBack, biBack, srBack, auBack, fbBack, unlockBack, unlockBtn };
			FingerInput("ParentsCenterManager").AddComponent<ParentsCenterManager>();
		}

		// one wheel of the birthday picker
		static DateScroll Wheel(string name, GameObject parent, float x)
		{
			GameObject w = UI(name, parent, typeof(Image));
			// The wheels sit at x -300, 0 and 300: year, month, day.
			w.transform.localPosition = new Vector3(x, 0, 0);
			DateScroll s = w.AddComponent<DateScroll>();
			s.valueText = Txt("Value", w);
			return s;
		}

		// ---------------------------------------------------------------- tuse_LockScene_v001

		static void LockScene()
		{
			UICamera();
			LockSceneUIManager ls = null;
			Action<string> click = n => ls.OnButtonClick(n);
			GameObject canvas = MakeCanvas(1920, 1080);
			GameObject stars = UI("StarFXGrp", canvas);
			GameObject star = UI("LSStarFX", stars, typeof(Image), typeof(LSStarFXController));
			star.SetActive(false);
			GameObject trail = UI("LSStarFXii", stars, typeof(Image), typeof(LSStarFXiiController));
			trail.SetActive(false);
			Txt("LockText", canvas, "休息一下吧");
			GameObject back = Btn("btnBackParenCenter", canvas, click, 650, 450);
			GameObject quit = QuitPanel(canvas, click);

			GameObject mgr = Obj("LockSceneUIManager");
			ls = mgr.AddComponent<LockSceneUIManager>();
			ls.QuitAppPanel = quit;
			LSFitUIPosHandle fit = canvas.AddComponent<LSFitUIPosHandle>();
			fit.UIScaleGrp = new[] { back };
			LSStarFXManager fx = Comp<LSStarFXManager>("LSStarFXManager");
			fx.LSStarFX = star;
			fx.LSStarFXii = trail;
			fx.DelegateObj = stars;
			// Fill is asked for 4 star sprites.
			Fill(fx, ("StarSprite", 4));
		}
	}

	// Vuforia's pose tracking, which the stand-in leaves out: while a page of the play scene is
	// tracked the AR camera looks straight down on it (every image target sits at the origin);
	// once no page is tracked the page is out of the camera's view again.
	public class TuseARCameraPose : MonoBehaviour, ITrackableEventHandler
	{
		TrackableBehaviour trackable;

		void Start()
		{
			trackable = GetComponent<TrackableBehaviour>();
			// On an object without a trackable the component does nothing.
			if (trackable != null) trackable.RegisterTrackableEventHandler(this);
		}

		void OnDestroy()
		{
			// Unregistering keeps a destroyed handler from being called.
			if (trackable != null) trackable.UnregisterTrackableEventHandler(this);
		}

		public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
		{
			Camera cam = Camera.main;
			// With no main camera there is no pose to set.
			if (cam == null) return;
			// Every target is checked, not just this one, so losing one page while another is
			// still seen keeps the view down; any status but NOT_FOUND counts as seen.
			bool anyTracked = FindObjectsOfType<TrackableBehaviour>().Any(t => t.CurrentStatus != TrackableBehaviour.Status.NOT_FOUND);
			if (anyTracked) TuseScenes.PageInView(cam.transform);
			else TuseScenes.PageOutOfView(cam.transform);
		}
	}
}
