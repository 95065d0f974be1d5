// The scene table: for each scene name the code loads, the root objects and the start classes that the code shows
// that scene holds, and nothing else. Scene objects are placeholders (scene art) carrying their classes; whatever
// else a scene shows, the scripts create themselves.
using System;
using System.Collections.Generic;
using System.Linq;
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
        { "1-url", () => { } },
        // The quiz hub: its loop (MainSceneLoop) with the global objects it brings (the Golbal prefab, whose
        // Photon manager signs in by itself), the start-up bar (StartLoading) and the hub's UI under "Main": the
        // UI manager with its panels (player info, level lists, tier), the main buttons, the behaviour-tree root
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
        // (EffectUIManager: its effect for each coin state, and the energy gauge, which its button spends); the loop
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
                Player.SceneObject("UI Root/PaoTa/normal", typeof(NormalEffectUIBehavoir));
                Player.SceneObject("UI Root/PaoTa/yellow", typeof(YellowEffectUIBehavoir));
                Player.SceneObject("UI Root/PaoTa/red", typeof(RedEffectUIBehavoir));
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
        { "4", () => { } },
        // The tiers: the cards built from the rank table (SegmentShowMgr, one SegmentITem card a tier) and the page
        // dots it scrolls to the player's tier (UIPoint, one dot a tier).
        { "5-rank", () =>
            {
                Player.SceneObject("UI Root/Segment", typeof(SegmentShowMgr), typeof(UIPoint)).GetComponent<UIPoint>().point =
                    new[] { 0, 1, 2, 3 }.Select(i => Player.SceneObject("UI Root/Segment/points/" + i, typeof(UIToggle))).ToArray();
                Player.SceneObject("UI Root/Segment/uiGrid", typeof(UIGrid));
                Player.SceneObject("UI Root/Segment/rankITem", typeof(SegmentITem));
            }
        },
        { "AR", () => { } },
        { "ARGame", () => { } },
        { "AR_Yong", () => { } },
        { "AR_field", () => { } },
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
