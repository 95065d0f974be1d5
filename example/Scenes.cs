// The scene table: for each scene name the code loads, the root objects and the start classes that the code shows
// that scene holds, and nothing else. Scene objects are placeholders (scene art) carrying their classes; whatever
// else a scene shows, the scripts create themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Scenes
{
    // The app's start scene.
    public const string Start = "StartSence";

    static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        // Consent gate and version check (checkversion, whose consent panel goes under transform.root), the start-up
        // loader it calls (InitGame: prompts under the scene's UIRoot), the Escape quit prompt (AndroidCloseApp),
        // and the background music, which keeps its own object across scenes (BgAudioManage: DontDestroyOnLoad).
        { Start, () =>
            {
                Player.SceneObject("UI Root", typeof(UIRoot), typeof(checkversion), typeof(InitGame), typeof(AndroidCloseApp));
                // The app-update prompt, the server-update panel and the quit prompt: the code only ever shows them.
                foreach (string panel in new[] { "objcheckversion", "UpdateServer", "m_quit" })
                    Player.SceneObject("UI Root/" + panel).SetActive(false);
                Player.SceneObject("BgAudio", typeof(BgAudioManage));
                // The analytics session, kept across scenes (TalkingDataMgr: DontDestroyOnLoad), and the hidden
                // data wipe's corner taps (AttemptDeleteFiles).
                Player.SceneObject("TalkingData", typeof(TalkingDataMgr));
                Player.SceneObject("UI Root", typeof(AttemptDeleteFiles));
                // The catalogue panels (PanelManager: they come from this scene's UI package, m_UI[0], into its
                // PanelContainer); the scene's "多图" button runs IsOnClickSelectButton, which moves the AR and
                // ModelView menus aside (their animators) and shows the shelves.
                PanelManager panels = Player.SceneObject("UI Root/PanelManager", typeof(PanelManager)).GetComponent<PanelManager>();
                Player.SceneObject("UI Root/PanelManager/select", typeof(UIButton)).GetComponent<UIButton>().onClick.Add(new EventDelegate(panels.IsOnClickSelectButton));
                foreach (string menu in new[] { "AR", "ModelView" })
                    Player.SceneObject("UI Root/PanelManager/" + menu, typeof(Animator));
            }
        },
        // The parent variant's loading screen (SceneLoading loads SceneManager.loadingScene).
        { "SceneLoding", () => Player.SceneObject("UI Root", typeof(UIRoot), typeof(SceneLoading)) },
        { "Welcome", () => { } },
        // The parent ("Mama") variant's main menu (SceneType.MAINUI), booted by name: its buttons call MainMenu from
        // their inspector OnClick; the type buttons open their referral panels themselves; the background music.
        { "Misazo_Main_effects", () =>
            {
                MainMenu menu = Player.SceneObject("UI Root", typeof(UIRoot), typeof(MainMenu)).GetComponent<MainMenu>();
                var buttons = new Dictionary<string, EventDelegate.Callback>
                {
                    { "bearGame", menu.OnBearGameClick }, { "arCard", menu.OnARCardClick }, { "story", menu.OnStoryClick },
                    { "video", menu.OnVideoClick }, { "mamaMgr", menu.OnMamaMgrClick },
                };
                foreach (var button in buttons)
                    Player.SceneObject("UI Root/" + button.Key, typeof(UIButton)).GetComponent<UIButton>().onClick.Add(new EventDelegate(button.Value));
                Player.SceneObject("UI Root/arcardType", typeof(MamaArcardTypeButton));
                Player.SceneObject("UI Root/storyType", typeof(MamaStoryTypeButton));
                Player.SceneObject("UI Root/videoType", typeof(MamaVideoTypeButton));
                Player.SceneObject("BgAudio", typeof(BgAudioManage));
            }
        },
        { "StoryVerticalScroll", () => { } },
        { "AR_Misazo", () => { } },
        { "Vuforia-VideoPlayback", () => { } },
        { "BearGame", () => { } },
        { "1-AR", () => { } },
        // The AR quiz: the behaviour-tree root (ARMgr) on the cube rig that GYLimite keeps in the camera's view, with the
        // off-view arrow (DPrompUIMgr, its rig point "Point") and the back/download/shop buttons (FARUIManager); the cube
        // launcher on "Point" (CubeMgr: launch and end points under "11"/"12"; first of ARMgr's children, so a restart's
        // clearing, id 5008, reaches it), then the managers of the player labels, the props, the effects and the answer
        // dialogs with their behaviours, each dialog hidden until shown; the AR camera (Camera.main), away from the world's
        // origin, with the rig's rest point "CanvasPoint" in front of it, and the UI camera.
        { "1-url", () =>
            {
                CubeRig("ARMgr", typeof(ARMgr), typeof(FARUIManager));
                foreach (string button in new[] { "download", "urlobj" })
                    Player.SceneObject("ARMgr/" + button + "/0");
                foreach (var o in new (string, Type)[]
                {
                    ("UserMgr", typeof(UserMgr)), ("UserMgr/name", typeof(UNameBhv)), ("UserMgr/grade", typeof(UGradeBhv)),
                    ("UserMgr/coins", typeof(UCoinsBhv)), ("UserMgr/exp", typeof(EXPBhv)),
                    ("PropMgr", typeof(PropMgr)), ("PropMgr/AddTime", typeof(AddTimePropBhv)), ("PropMgr/FiveCoins", typeof(FiveCoinsPropBhv)),
                    ("PropMgr/AutoAns", typeof(AutoAnsPropBhv)), ("PropMgr/DoubleCoins", typeof(DoubleCoinsPropBhv)),
                    ("EFFMgr", typeof(EFFMgr)), ("EFFMgr/UIEff", typeof(UIEffBhv)), ("EFFMgr/CubeEff", typeof(CubeEffBhv)),
                    ("EFFMgr/Barbette", typeof(BarbetteEffMgr)), ("EFFMgr/Audio", typeof(AudioMgr)),
                    ("AnsMgr", typeof(AnsMgr)), ("AnsMgr/AnStBhv", typeof(AnStBhv)), ("AnsMgr/AddBhv", typeof(AddBhv)),
                    ("AnsMgr/FailedBhv", typeof(FailedBhv)), ("AnsMgr/WinBhv", typeof(WinBhv)), ("AnsMgr/UpTimerBhv", typeof(UpTimerBhv)),
                    ("AnsMgr/BarbetteBhv", typeof(BarbetteBhv)), ("AnsMgr/TouchMgr", typeof(TouchMgr)), ("AnsMgr/TouchMgr", typeof(BoxCollider)),
                })
                    Player.SceneObject("ARMgr/UI Root/" + o.Item1, o.Item2);
                Dialogs("ARMgr/UI Root/AnsMgr/", "AnStBhv", "AddBhv", "FailedBhv", "WinBhv");
                // The question's progress dots (ten, one a question) in the intro and win dialogs; the win dialog's suns.
                Player.SceneObject("ARMgr/UI Root/AnsMgr/AnStBhv/mContainer/title", typeof(UIGrid));
                Player.SceneObject("ARMgr/UI Root/AnsMgr/WinBhv/mContainer/qindex", typeof(UIGrid));
                for (int i = 1; i <= 10; i++)
                    foreach (string dots in new[] { "AnStBhv/mContainer/title/", "WinBhv/mContainer/qindex/" })
                        Player.SceneObject("ARMgr/UI Root/AnsMgr/" + dots + i, typeof(ASAnsCUIBehavoir));
                // The fail dialog's short prompt that there are not coins enough to go on.
                Player.SceneObject("ARMgr/UI Root/AnsMgr/FailedBhv/mContainer/Propmt", typeof(PromptEffBehavoir)).SetActive(false);
                Script<WinBhv>("ARMgr/UI Root/AnsMgr/WinBhv").StarReward = new[] { 1, 2, 3 }
                    .Select(i => Player.SceneObject("ARMgr/UI Root/AnsMgr/WinBhv/mContainer/sun" + i, typeof(UIToggle))).ToArray();
            }
        },
        // The quiz hub: its loop (MainSceneLoop) with the global objects it brings (the Golbal prefab, whose
        // Photon manager signs in by itself), the start-up bar (StartLoading) and the hub's UI under "Main": the
        // UI manager with its panels (player info, level lists, tier; the NGUI list's unlock message closes by its
        // button), the main buttons, the behaviour-tree root
        // (MainMgr: user labels, level select), the guide, the rank panel, the Bmob account header and forms, the
        // old sign-up form.
        { "2-Main", () =>
            {
                GameObject golbal = Resources.Load<GameObject>("Golbal");
                golbal.GetComponent<PhotonManager>().IsAutoRegistAndLogin = true;
                MainSceneLoop loop = Script<MainSceneLoop>("SceneLoop");
                loop.Golbal = golbal;
                loop.StartUI = Script<StartLoading>("Main/StartUI");
                MainUIManager ui = Script<MainUIManager>("Main/MainUI");
                loop.UIM = ui;
                ui.UIManagers = new UIBase[]
                {
                    Script<UserInfoNGUIManager>("Main/MainUI/UserInfo"), Script<UserInfoUGUIManager>("Main/MainUI/UserInfoUGUI"),
                    Script<LevelNGUIManager>("Main/Level/LevelNGUI"), Script<LevelUIManager>("Main/Level/LevelUI"),
                    Script<UserDataCtrl>("Main/MainUI/UserData"),
                };
                Player.SceneObject("Main/MainUI/UserShow", typeof(UpdateUserShowUI), typeof(UpdateSegmentShowUI), typeof(ShowUserRank));
                Button(Script<RANKBtn>("Main/MainUI/RankBtn").rankScene);
                MainUIBtnMgr btns = Script<MainUIBtnMgr>("Main/MainBtns");
                btns.RemoteBtn = Player.SceneObject("Main/MainBtns/RemoteBtn", typeof(RemoteBtn));
                btns.ShowRankBtn = Player.SceneObject("Main/MainBtns/ShowRankBtn", typeof(UIButton), typeof(RankTalkingData));
                btns.levelObj = Player.SceneObject("Main/Level", typeof(UIWidget));
                btns.levelObj.GetComponent<UIWidget>().alpha = 0;
                Player.SceneObject("Main/Level/LevelNGUI/grid", typeof(UIGrid));
                Script<UIWidget>("Main/Level/LevelNGUI/Size").width = 400;
                Script<UIWidget>("Main/MainMgr/LevelMgr/Size").width = 400;
                Player.SceneObject("Main/Level/LevelUI", typeof(ToggleGroup));
                foreach (string popup in new[] { "Level/LevelNGUI", "Level/LevelUI", "MainMgr/LevelMgr/LevelActive" })
                    Player.SceneObject("Main/" + popup + "/MessabeObj").SetActive(false);
                Button(Script<LevelNGUIManager>("Main/Level/LevelNGUI").hidejiesuo, "Main/Level/LevelNGUI/MessabeObj/btn");
                foreach (var o in new (string, Type)[]
                {
                    ("MainMgr", typeof(MainMgr)), ("MainMgr/UserMgr", typeof(UserMgr)), ("MainMgr/UserMgr/name", typeof(UNameBhv)),
                    ("MainMgr/UserMgr/grade", typeof(UGradeBhv)), ("MainMgr/UserMgr/coins", typeof(UCoinsBhv)), ("MainMgr/UserMgr/exp", typeof(EXPBhv)),
                    ("MainMgr/LevelMgr", typeof(LevelMgr)), ("MainMgr/LevelMgr/levelITems", typeof(LevelInit)),
                    ("MainMgr/LevelMgr/levelITems/grid", typeof(UIGrid)), ("MainMgr/LevelMgr/LevelActive", typeof(LevelActive)),
                    ("Guide", typeof(GuideMgr)), ("Rank", typeof(UIRank)),
                    ("UserLogin/PanelLogin", typeof(PanelLogin)), ("UserLogin/PanelSignUp", typeof(PanelSignUp)),
                })
                    Player.SceneObject("Main/" + o.Item1, o.Item2);
                Script<UserLogin>("Main/UserLogin").User = Player.SceneObject("Main/UserLogin/anchor_topLeft/User/InputAccBtn").transform.parent.gameObject;
                InforPHP form = Script<InforPHP>("Main/Register");
                form.m_text = new InputField[8];
                for (int i = 0; i < form.m_text.Length; i++) form.m_text[i] = Script<InputField>("Main/Register/field" + i);
                Button(form.UploadInfor, "Main/Register/submit");
                form.m_warningObj = Player.SceneObject("Main/Register/warning");
                form.m_warningObj.SetActive(false);
            }
        },
        // The single-player quiz: the guide's step panels (GuideMgr, ready before the loop starts the guide); the turret
        // (EffectUIManager: its effect for each coin state, the coin props' hidden until one is used, and the energy
        // gauge, which its button spends, tappable only while its animator has it out: IsIn false); the loop
        // (GameSceneLoop) and its UI (GameSUIManager: back button, level title and the panels it starts in order: player
        // info, the answer panels with their question intro, grade-up, fail and win, the timer, the question label, the
        // box launcher, the hit effects, the turret, the crosshair over the screen, the prop buttons, and last the guide,
        // which starts the first question); the camera the phone turns (gyroscope) and the answer field (CubePoint:
        // each side's launch points, its first-time launch points and end points; the guide's cube and three targets).
        { "3-Game", () =>
            {
                Player.SceneObject("UI Root", typeof(UIRoot));
                Script<GuideMgr>("UI Root/Guide");
                EffectUIManager turret = Script<EffectUIManager>("UI Root/PaoTa");
                EnergyPower energy = Script<EnergyPower>("UI Root/PaoTa/nengliang");
                Inspector(energy, "MaxPower", 10f);
                Inspector(energy, "anim", Script<Animator>("UI Root/PaoTa/nengliang/eff_nengliang"));
                Inspector(energy, "UIEffPlay", Script<PropUIEffPlay>("UI Root/PaoTa/nengliang/nengliangbaofa"));
                Button(energy.PlayPower);
                BoxCollider gauge = energy.gameObject.AddComponent<BoxCollider>();
                Player.Keys(Script<Animator>("UI Root/PaoTa/nengliang/eff_nengliang"), "IsIn", isIn => gauge.enabled = !isIn);
                Player.SceneObject("UI Root/PaoTa/normal", typeof(NormalEffectUIBehavoir));
                Player.SceneObject("UI Root/PaoTa/yellow", typeof(YellowEffectUIBehavoir));
                Player.SceneObject("UI Root/PaoTa/red", typeof(RedEffectUIBehavoir));
                foreach (string coins in new[] { "yellow", "red" }) Script<UISprite>("UI Root/PaoTa/" + coins).enabled = false;
                GameSceneLoop loop = Script<GameSceneLoop>("SceneLoop");
                GameSUIManager ui = Script<GameSUIManager>("UI Root/GameUI");
                loop.UIM = ui;
                const string Ans = "UI Root/GameUI/AnsUI/";
                foreach (var panel in new (string, Type)[] { ("StartUIObj", typeof(AnsStartUIBehavior)), ("AddGradeUIObj", typeof(AddGradeUIBeahavior)),
                    ("FailedUIObj", typeof(FailedUIBehavior)), ("WinedUIObj", typeof(AnsWniUIBehavoir)), ("FailedUIObj/Propmt", typeof(AnsEffectUIBehavoir)) })
                    Player.SceneObject(Ans + panel.Item1, panel.Item2).SetActive(false);
                for (int i = 1; i <= 6; i++)
                {
                    Player.SceneObject(Ans + "StartUIObj/title/" + i, typeof(ASAnsCUIBehavoir));
                    Player.SceneObject(Ans + "WinedUIObj/qindex/" + i, typeof(ASAnsCUIBehavoir));
                }
                Script<AnsWniUIBehavoir>(Ans + "WinedUIObj").StarReward = new[] { 1, 2, 3 }.Select(i => Player.SceneObject(Ans + "WinedUIObj/stars/" + i, typeof(UIToggle))).ToArray();
                Player.SceneObject("UI Root/GameUI/Timer/eff_daojishi").SetActive(false);
                NewAnsFactoryBehavior boxes = Script<NewAnsFactoryBehavior>("UI Root/GameUI/Boxes");
                boxes.Anims = new[] { Resources.Load<RuntimeAnimatorController>("box") };
                string[] props = { "addtime", "fivecoins", "autoans", "doublecoins" };
                PropsUIManager propButtons = Script<PropsUIManager>("UI Root/GameUI/Props");
                propButtons.PUIBehavior = new PropUIBehavior[] { Script<PropUIAddTime>("UI Root/GameUI/Props/addtime"), Script<PropUIFiveCoins>("UI Root/GameUI/Props/fivecoins"),
                    Script<PropUIAutoAns>("UI Root/GameUI/Props/autoans"), Script<PropUIdoubleCoins>("UI Root/GameUI/Props/doublecoins") };
                foreach (string prop in props) Script<UILabel>("UI Root/GameUI/Props/" + prop + "/num");
                AnsEffectManager effects = Script<AnsEffectManager>("UI Root/GameUI/Effects");
                effects.PPos = props.Select(prop => Player.SceneObject("UI Root/GameUI/Props/" + prop)).ToArray();
                ChoosePicture crosshair = Script<ChoosePicture>("UI Root/zhunxing/touch");
                crosshair.GetComponent<UIWidget>().width = 1080;
                crosshair.GetComponent<UIWidget>().height = 1920;
                crosshair.gameObject.AddComponent<BoxCollider>();
                ui.UIManagers = new UIBase[]
                {
                    Script<UserInfoNGUIManager>("UI Root/GameUI/UserInfo"), Script<AnsUICrlBehavior>("UI Root/GameUI/AnsUI"),
                    Script<AnsUITimerBehavior>("UI Root/GameUI/Timer"), Script<otherAnsUIQBehavior>("UI Root/GameUI/Question"), boxes, effects, turret,
                    crosshair, propButtons, Script<GuideManager>("UI Root/GameUI/Guide"),
                };
                Player.SceneObject("Main Camera", typeof(Camera), typeof(gyroscope)).tag = "MainCamera";
                foreach (string side in new[] { "11", "12" })
                    foreach (string points in new[] { "fashe", "nfashe", "zhongdian" })
                        Player.SceneObject("Root/CubePoint/" + side + "/" + points + "/1");
                Player.SceneObject("Root/CubePoint/guadian/Cube");
                for (int i = 1; i <= 3; i++)
                    Player.SceneObject("Root/CubePoint/guadian/" + i + "/box", typeof(MeshRenderer), typeof(BoxCollider)).transform.parent.gameObject.AddComponent<AnsGuideUI>();
            }
        },
        // The duel: the behaviour-tree root (RARMgr) on the AR quizzes' cube rig, the managers of the player's and the
        // opponent's labels, the props (the frog against the other side too), the effects (the score flights to the blue
        // and red bars) and the answer dialogs (win, draw and defeat with both sides' tiers), each dialog hidden until
        // shown; the back button and its prompt; the lobby (MainView: the player goes online, its match button opens
        // the match) and the match screen (Match: the timer, the AI after no opponent, the fight queue's view and
        // receiver, and the countdown of a match found), RARMgr's wait screen, hidden until the match button.
        { "4", () =>
            {
                const string UI = "RARMgr/UI Root/";
                CubeRig("RARMgr", typeof(RARMgr));
                foreach (var o in new (string, Type)[]
                {
                    ("RUserMgr", typeof(RUserMgr)), ("RUserMgr/name", typeof(UNameBhv)), ("RUserMgr/grade", typeof(UGradeBhv)),
                    ("RUserMgr/coins", typeof(URCoinsBhv)), ("REnemyMgr", typeof(REnemyMgr)),
                    ("PropMgr", typeof(PropMgr)), ("PropMgr/AddTime", typeof(AddTimePropBhv)), ("PropMgr/FiveCoins", typeof(FiveCoinsPropBhv)),
                    ("PropMgr/AutoAns", typeof(AutoAnsPropBhv)), ("PropMgr/DoubleCoins", typeof(DoubleCoinsPropBhv)), ("PropMgr/Frog", typeof(FrogPropBhv)),
                    ("EFFMgr", typeof(EFFMgr)), ("EFFMgr/UIEff", typeof(UIEffBhv)), ("EFFMgr/CubeEff", typeof(CubeEffBhv)),
                    ("EFFMgr/Barbette", typeof(BarbetteEffMgr)), ("EFFMgr/Audio", typeof(AudioMgr)), ("EFFMgr/Score", typeof(RGetCoinsEffBhv)),
                    ("RAnsMgr", typeof(RAnsMgr)), ("RAnsMgr/RAnStBhv", typeof(RAnStBhv)), ("RAnsMgr/AddBhv", typeof(AddBhv)),
                    ("RAnsMgr/RFailedBhv", typeof(RFailedBhv)), ("RAnsMgr/RWinBhv", typeof(RWinBhv)), ("RAnsMgr/RTied", typeof(RTied)),
                    ("RAnsMgr/UpTimerBhv", typeof(UpTimerBhv)), ("RAnsMgr/BarbetteBhv", typeof(BarbetteBhv)),
                    ("RAnsMgr/TouchMgr", typeof(TouchMgr)), ("RAnsMgr/TouchMgr", typeof(BoxCollider)),
                })
                    Player.SceneObject(UI + o.Item1, o.Item2);
                Player.SceneObject(UI + "PropMgr/Frog/FrogEFF").SetActive(false);
                Dialogs(UI + "RAnsMgr/", "RAnStBhv", "AddBhv", "RFailedBhv", "RWinBhv", "RTied");
                // The end dialogs: both sides' tiers, the next duel and the way back to the hub.
                foreach (string end in new[] { "RFailedBhv", "RWinBhv", "RTied" })
                {
                    string path = UI + "RAnsMgr/" + end + "/mContainer/";
                    Player.SceneObject(path + "tier", typeof(RaceEndSegmentShowUI));
                    Player.SceneObject(path + "enemyTier", typeof(RaceEndESegmentShowUI));
                    Component dialog = Player.SceneObject(UI + "RAnsMgr/" + end).GetComponent(end);
                    Button((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), dialog, "nextquestions"), path + "next");
                    Script<RemoteBackBhv>(path + "back").isAnsUI = false;
                }
                Script<RemoteBackBhv>(UI + "UI/back");
                Script<RemoteBackBhv>(UI + "MainView/back").isAnsUI = false;
                RemoteBackPrompt prompt = Script<RemoteBackPrompt>(UI + "UI/BackPrompt");
                Button(prompt.EnterBack, UI + "UI/BackPrompt/sure");
                Button(prompt.CancelBack, UI + "UI/BackPrompt/cancel");
                prompt.gameObject.SetActive(false);
                MainView lobby = Script<MainView>(UI + "MainView");
                lobby.gameObject.AddComponent<MatchBeforeReceive>();
                GameObject match = Player.SceneObject(UI + "Match", typeof(Match), typeof(RemoteConnectAI), typeof(FindSisterFightView), typeof(FindSisterFightReceiver));
                Script<RemoteAnsInit>(UI + "Match/labelBottom").gameObject.SetActive(false);
                UIEventListener.Get(Player.SceneObject(UI + "MainView/match")).onClick = lobby.OnMatchClick;
                lobby.match = match;
                Script<RARMgr>("RARMgr").pi = match;
                match.SetActive(false);
            }
        },
        // The tiers: the cards built from the rank table (SegmentShowMgr, one SegmentITem card a tier) and the page
        // dots it scrolls to the player's tier (UIPoint, one dot a tier; one toggle group, so one dot is lit).
        { "5-rank", () =>
            {
                Player.SceneObject("UI Root/Segment", typeof(SegmentShowMgr), typeof(UIPoint)).GetComponent<UIPoint>().point =
                    new[] { 0, 1, 2, 3 }.Select(i => Player.SceneObject("UI Root/Segment/points/" + i, typeof(UIToggle))).ToArray();
                for (int i = 0; i < 4; i++) Script<UIToggle>("UI Root/Segment/points/" + i).group = 1;
                Player.SceneObject("UI Root/Segment/uiGrid", typeof(UIGrid));
                Player.SceneObject("UI Root/Segment/rankITem", typeof(SegmentITem));
            }
        },
        // The AR scan, and the same scan opening the book chosen in the catalogue panels (SurfaceDataLoad).
        { "AR", () => ARScan(true) },
        { "ARGame", () => ARScan(false) },
        { "AR_Yong", () => { } },
        // The field browser's AR scan opens the book chosen there, as "AR" does.
        { "AR_field", () => ARScan(true) },
        // The help and settings screens load their panel from the scene's UI bundle under UIContainer.
        { "Help", () => Player.SceneObject("UI Root", typeof(UIRoot), typeof(LoadHelpUI)) },
        // The loading screen between scenes (SceneManager -> AsynLoading; the bar is the persistent LoadingView).
        { "Loading", () => Player.SceneObject("Loading", typeof(AsynLoading)) },
        // The model view: its back button (ModelViewUI.goback) returns to the scene it was opened from.
        { "ModelView", () => Player.SceneObject("UI Root", typeof(UIRoot), typeof(ModelViewUI)) },
        // "My AR" (MyARView2): the kinds with their page dots (MyARUIView), the downloaded books (BookDownPanel), and the
        // books of every kind with the title and back button (BookTypeView, BookTypesView), which MyARView2 shows.
        { "MyAR", () =>
            {
                Player.SceneObject("UI Root", typeof(UIRoot), typeof(MyARView2));
                // Ten kinds a page (BookKindList numbers them so), five a row.
                MyARUIView kinds = Player.SceneObject("UI Root/MyARUIView", typeof(MyARUIView)).GetComponent<MyARUIView>();
                kinds.panelCount = 10;
                kinds.columnLimit = 5;
                Player.SceneObject("UI Root/BookDownPanel", typeof(BookDownPanel));
                Player.SceneObject("UI Root/bookType", typeof(BookTypeView), typeof(BookTypesView)).SetActive(false);
            }
        },
        { "Setting", () => Player.SceneObject("UI Root", typeof(UIRoot), typeof(LoadSettingUI)) },
    };

    // The AR quizzes' rig: the AR camera (Camera.main), away from the world's origin, with the rig's rest point
    // "CanvasPoint" in front of it; the behaviour-tree root (ROOTCLASS, then MORE) on the cube rig that GYLimite keeps in
    // the camera's view, with the off-view arrow (DPrompUIMgr); the cube launcher on "Point" (CubeMgr: launch and end
    // points under "11"/"12"; first of the root's children, so a restart's clearing, id 5008, reaches it); the UI camera.
    static void CubeRig(string root, Type rootClass, params Type[] more)
    {
        GameObject camera = Player.SceneObject("ARCamera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -200);
        Player.SceneObject("ARCamera/CanvasPoint").transform.localPosition = new Vector3(0, 0, 100);
        Player.SceneObject(root, new[] { rootClass, typeof(GYLimite), typeof(DPrompUIMgr) }.Concat(more).ToArray());
        CubeMgr cubes = Script<CubeMgr>(root + "/Point");
        cubes.minDuration = 6;
        cubes.maxDuration = 8;
        cubes.Anims = new[] { Resources.Load<RuntimeAnimatorController>("fly") };
        cubes.Point = cubes.transform;
        cubes.AnsPoint = Player.SceneObject("ARCamera/CanvasPoint").transform;
        foreach (string point in new[] { "11/fashe", "11/zhongdian", "12/fashe", "12/zhongdian" })
            Player.SceneObject(root + "/Point/" + point + "/0");
        Player.SceneObject(root + "/UI Root/Camera", typeof(Camera));
    }

    // Each dialog's parts (its GameObject and widget fields) lie in its mContainer, which shows and hides them together.
    static void Dialogs(string parent, params string[] dialogs)
    {
        foreach (string dialog in dialogs)
        {
            string path = parent + dialog + "/mContainer";
            Component script = Player.SceneObject(path).transform.parent.GetComponent(dialog);
            foreach (var field in script.GetType().GetFields().Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && f.Name != "mContainer"))
                if (field.FieldType == typeof(GameObject)) field.SetValue(script, Player.SceneObject(path + "/" + field.Name));
                else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(script, Player.SceneObject(path + "/" + field.Name, field.FieldType).GetComponent(field.FieldType));
            Player.SceneObject(path).SetActive(false);
        }
    }

    // The script T on the scene object at PATH.
    static T Script<T>(string path) where T : Component
    {
        return Player.SceneObject(path, typeof(T)).GetComponent<T>();
    }

    // A serialized field of a scene script, as its inspector sets it.
    static void Inspector(Component script, string field, object value)
    {
        script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);
    }

    // The scene's button at PATH (the script's own object when no path is given) calls the method on a click, as
    // its OnClick list set in the editor does.
    static void Button(EventDelegate.Callback method, string path = null)
    {
        GameObject go = path == null ? ((Component)method.Target).gameObject : Player.SceneObject(path);
        (go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>()).onClick.Add(new EventDelegate(method));
    }

    // The AR scan screen. The AR camera (VuforiaBehaviour opens the camera and runs the tracker; CameraDeviceChange
    // switches it) with its "Camera", from which the tap scripts raycast, and which GameManage glides while no target
    // is tracked; the tracking loop and the card models (GameManage, SimpleManage, Modelmanage; ScriptForTest for the
    // painting cards), the covers' dataset (loadinitfaceandupdateface); the screen (ARUIView, ARUIB; the download
    // panels hold their buttons), the warning panel (errorMessage), and the scene's UI package (sceneload, which closes
    // the loading bar); and, opening a chosen book, SurfaceDataLoad. The frame books (fields 2 and 7) make one copy of
    // the region-capture prefab.
    static void ARScan(bool chosenBook)
    {
        GameObject arCamera = Player.SceneObject("ARCamera", typeof(Vuforia.VuforiaBehaviour), typeof(Vuforia.CameraDeviceChange));
        Player.SceneObject("ARCamera/Camera", typeof(Camera)).tag = "MainCamera";
        GameObject manage = Player.SceneObject("GameManage", typeof(GameManage), typeof(SimpleManage), typeof(Modelmanage),
            typeof(loadinitfaceandupdateface), typeof(ScriptForTest));
        manage.GetComponent<GameManage>().m_MainCameraOfAR = arCamera.transform;
        manage.GetComponent<Modelmanage>().mArCamera = arCamera;
        // The all-sound setting (AllAudio) over the card's narration, its shouts and its particles' sound (Modelmanage's).
        manage.AddComponent<AllAudio>().m_audio = new[] { "m_audio", "m_AudioSourceOfShout", "m_particlesource" }.Select(s => Script<AudioSource>("GameManage/" + s)).ToArray();
        GameObject regionCapture = (GameObject)Placeholders.Create(typeof(GameObject), "Region_Capture_Unity");
        regionCapture.AddComponent<Region_Capture>();
        manage.GetComponent<GameManage>().Region_capture = regionCapture;
        if (chosenBook) manage.AddComponent<SurfaceDataLoad>().Region_capture = regionCapture;
        GameObject ui = Player.SceneObject("UI Root", typeof(UIRoot), typeof(ARUIView), typeof(ARUIB), typeof(errorMessage), typeof(sceneload));
        ui.GetComponent<errorMessage>().error = (GameObject)Placeholders.Create(typeof(GameObject), "wrningplane");
        ARUIB buttons = ui.GetComponent<ARUIB>();
        buttons.downALLAsset = Player.SceneObject("UI Root/downPanel_all/downALLAsset");
        buttons.downIdentify = Player.SceneObject("UI Root/downPanel_all/downIdentify");
        buttons.closeDownPanel_all = Player.SceneObject("UI Root/downPanel_all/closeDownPanel_all");
        buttons.downModel = Player.SceneObject("UI Root/downPanel_model/downModel");
        buttons.closeDownPanel_model = Player.SceneObject("UI Root/downPanel_model/closeDownPanel_model");
        ui.GetComponent<ARUIView>().model_doingText = Player.SceneObject("UI Root/model_doing/model_doingText");
        // What the screen only shows when the code says so.
        foreach (string hidden in new[] { "downPanel_all", "downPanel_model", "downIdentifyProgess", "downModelProgress", "model_doing",
            "text_describe", "bookMask", "baike" })
            Player.SceneObject("UI Root/" + hidden).SetActive(false);
        ARExtras(ui, buttons);
    }

    // The extras of the scan screen. For a paint figure (ARPaintModel) ARUIB shows the frame scenes' menu (HuaKuangMgr on
    // its button), the reset button (GoReset; the markers it and the menu reset to are scene objects) and the voice
    // button, whose recorder (RecordingVoice, which the voice plugin answers by its name) writes on YuYingLabel while
    // the recording icon turns (ReconderAnimation). The photo (ShotView) blurs the camera's picture (BoxBlurShaderCtrl,
    // off until then) behind the photo frame, which holds the photo and the share and close buttons; the share
    // (ShareView) uploads it and shares through Demo and its ShareSDK, which the plugin answers by its object's name.
    static void ARExtras(GameObject ui, ARUIB buttons)
    {
        // The frame menu holds its sliding panel (sceneMgr, with the frame buttons and the highlight "select") and its
        // open button. HuaKuangMgr looks its children up by name, depth first: the menu holds no more than these, and
        // the panel comes first, so no blank answers for a button beside it.
        GameObject frames = new GameObject("huakuang");
        frames.transform.SetParent(ui.transform, false);
        foreach (string button in new[] { "haidi", "tonghua", "kehuan", "huahai", "zhulin", "wu", "select" })
            Player.SceneObject("sceneMgr/" + button);
        foreach (string part in new[] { "sceneMgr", "ShowAllBtn" })
            Player.SceneObject(part).transform.SetParent(frames.transform, false);
        frames.AddComponent<HuaKuangMgr>();
        Player.SceneObject("UI Root/resetBtn", typeof(GoReset));
        Player.SceneObject("resetPos");
        Player.SceneObject("huakuangResetPos");
        Player.SceneObject("RecordingVoice", typeof(RecordingVoice));
        Player.SceneObject("UI Root/YuYingLabel", typeof(UILabel));
        ReconderAnimation recording = Script<ReconderAnimation>("UI Root/reconderState");
        recording.aniCount = 3;
        recording.fRate = 0.2f;
        Script<BoxBlurShaderCtrl>("ARCamera/Camera").enabled = false;
        ui.AddComponent<ShotView>().m_tex = Script<UITexture>("UI Root/photoFrame/m_tex");
        ui.AddComponent<ShareView>();
        buttons.closeShare = Player.SceneObject("UI Root/photoFrame/closeShare");
        buttons.wechatFriend = Player.SceneObject("UI Root/photoFrame/wechatFriend");
        buttons.wechatZone = Player.SceneObject("UI Root/photoFrame/wechatZone");
        foreach (string hidden in new[] { "UI Root/PhotoUI", "UI Root/photoFrame", "UI Root/sharePanel", "UI Root/uploadSlider", "ShareSDK/failedObj", "ShareSDK/m_progress" })
            Player.SceneObject(hidden).SetActive(false);
        Player.SceneObject("ShareSDK", typeof(ShareSDK), typeof(Demo));
    }

    // Hands the table to the engine stand-in (scene names in build order: the start scene first).
    public static void Install()
    {
        Player.SceneNames = new List<string>(Table.Keys).ToArray();
        Player.SceneFiller = name =>
        {
            Action fill;
            if (Table.TryGetValue(name, out fill)) fill();
        };
    }
}
