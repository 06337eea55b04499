// Stands in for the Unity editor's scene files and prefabs: builds the game's scenes and UI panel prefabs in code
// from the project's own components (the asset bundles of the asset server name these prefabs).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Captions for the seven category tables, indexed by table number in TixingPanel. Its loop
    /// reads indexes 0–6, so this array must keep at least seven entries.
    /// </summary>
    static readonly string[] TixingNames = { "娱乐", "百科", "音乐", "历史", "游戏", "动漫", "体育" };

    /// <summary>
    /// The scene lambdas capture both arguments and read them whenever a scene body runs, not at
    /// registration. Every scene body starts with Common. Every name passed to Panels has a
    /// matching RegisterPrefab entry further down in this method.
    /// </summary>
    public static void Register(string assetServerUrl, string gameServerAddress)
    {
        // Only this scene skips Photon. It builds the loader with the asset server URL and two
        // progress bar transforms.
        Engine.RegisterScene("Game_Start", () =>
        {
            Common();
            LoadControl load = new GameObject("LoadControl").AddComponent<LoadControl>();
            load.m_AssetServerURL = assetServerUrl;
            load.m_BarA = Child(load.gameObject, "BarA").transform;
            load.m_labelA = Child(load.gameObject, "LabelA").AddComponent<TextMesh>();
            Game_loading loading = new GameObject("Game_loading").AddComponent<Game_loading>();
            loading.m_BarB = Child(loading.gameObject, "BarB").transform;
        });
        Engine.RegisterScene("Game_Login", () =>
        {
            Common();
            // Login, Main and Play each add their own PhotonGame with the same address.
            Photon(gameServerAddress);
            GameObject login = new GameObject("UILoginControl");
            login.AddComponent<UILoginControl>();
            Label(login, "Connecting", "lbl_login_1");
            Panels("UI_Error", "UISwitchScene");
        });
        Engine.RegisterScene("Game_Main", () =>
        {
            Common();
            Photon(gameServerAddress);
            new GameObject("GameControl").AddComponent<GameControl>();
            // The panel list is handed to UIpanelLoad by name, so a name here without a
            // registration below has no factory.
            Panels("UI_TixingPanel", "UI_stageselect", "UI_Tilitips", "UI_MessageBox", "UI_unlocktips", "UI_HappyWheel",
                "UI_Finish", "UI_End", "UI_Exit", "UI_TipsOK", "UI_buytips_xiaomi", "UI_loadingicon", "UISwitchScene",
                "UI_Announcement", "UI_Error");
        });
        Engine.RegisterScene("Game_Play", () =>
        {
            Common();
            Photon(gameServerAddress);
            new GameObject("GameControl").AddComponent<GameControl>();
            Panels("UI_GamePanel", "UI_help", "UI_Tilitips", "UI_TipsOK", "UI_buytips_xiaomi", "UI_pause", "UI_loadingicon",
                "UI_Exit", "UISwitchScene", "UI_MessageBox", "UI_Error");
        });

        // Common reads this prefab through Engine.Prefab("GameSounds") in every scene.
        Engine.RegisterPrefab("GameSounds", () =>
        {
            GameObject go = new GameObject("GameSounds");
            go.tag = "Sound";
            go.AddComponent<GameSounds>();
            return go;
        });
        // 特效: 小预制体, 只转动
        foreach (string effect in new[] { "Effect_Unlock", "Effect_Star", "Effect_Wheel" })
        {
            // Each closure captures its own name, so the three factories build Effect_Unlock,
            // Effect_Star and Effect_Wheel respectively, each with only a PureRotate.
            string name = effect;
            Engine.RegisterPrefab(name, () =>
            {
                GameObject go = new GameObject(name);
                go.AddComponent<PureRotate>();
                return go;
            });
        }

        // The factory methods below build each panel. The name given to Panel<T> inside each one
        // matches its registration key here.
        Engine.RegisterPrefab("UI_TixingPanel", TixingPanel);
        Engine.RegisterPrefab("UI_stageselect", StageSelect);
        Engine.RegisterPrefab("UI_Tilitips", Tilitips);
        Engine.RegisterPrefab("UI_MessageBox", MessageBox);
        Engine.RegisterPrefab("UI_unlocktips", Unlocktips);
        Engine.RegisterPrefab("UI_HappyWheel", HappyWheel);
        Engine.RegisterPrefab("UI_Finish", Finish);
        Engine.RegisterPrefab("UI_End", End);
        Engine.RegisterPrefab("UI_Exit", Exit);
        Engine.RegisterPrefab("UI_TipsOK", TipsOK);
        Engine.RegisterPrefab("UI_buytips_xiaomi", BuytipsXiaomi);
        Engine.RegisterPrefab("UI_loadingicon", Loadingicon);
        Engine.RegisterPrefab("UISwitchScene", SwitchScene);
        Engine.RegisterPrefab("UI_Announcement", Announcement);
        Engine.RegisterPrefab("UI_Error", Error);
        Engine.RegisterPrefab("UI_GamePanel", GamePanel);
        Engine.RegisterPrefab("UI_help", Help);
        Engine.RegisterPrefab("UI_pause", Pause);
    }

    #region helpers
    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent; z is always
    /// 0. For example, Table_2 in TixingPanel sits at x = 2844 inside ScrollView.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The label lives on a new child named name, and text defaults to "". A non-null key adds
    /// LabelLocalization with that key, so a call such as Label(login, "Connecting", "lbl_login_1")
    /// starts empty and carries only the key.
    /// </summary>
    static UILabel Label(GameObject parent, string name, string key = null, string text = "")
    {
        UILabel label = Child(parent, name).AddComponent<UILabel>();
        label.text = text;
        if (key != null)
            label.gameObject.AddComponent<LabelLocalization>().m_String = key;
        return label;
    }

    /// <summary>
    /// This overload creates a child object to hold the sprite.
    /// </summary>
    static UISprite Sprite(GameObject parent, string name, string sprite)
    {
        UISprite s = Child(parent, name).AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    /// <summary>
    /// This overload puts the sprite on go itself. So Sprite(obj, "x") with two strings sets the
    /// sprite "x" on obj, while Sprite(obj, "Name", "x") makes a child called Name.
    /// </summary>
    static UISprite Sprite(GameObject go, string sprite)
    {
        UISprite s = go.AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    // 按钮: 可选一个本地化的文字
    static GameObject Button(GameObject parent, string name, string key = null, string text = null)
    {
        GameObject go = Child(parent, name);
        if (key != null || text != null)
            Label(go, "Label", key, text ?? "");
        return go;
    }

    /// <summary>
    /// The EventDelegate names the method by string, so the string must match a method on target.
    /// </summary>
    static void Wire(GameObject go, MonoBehaviour target, string method)
    {
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
    }

    // 在按钮上加脚本, 并把 UIButton 接到它的方法
    static T On<T>(GameObject go, string method) where T : MonoBehaviour, new()
    {
        T script = go.AddComponent<T>();
        Wire(go, script, method);
        return script;
    }

    // 面板: 脚本在根上 (总是激活), m_UIroot 是子物体
    static T Panel<T>(string name, out GameObject go, out GameObject root) where T : MonoBehaviour, new()
    {
        go = new GameObject(name);
        root = Child(go, "Root");
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Each entry is wired to its own Buy method. The "tili" icon and the empty texts are
    /// placeholders: UI_buytips_xiaomi.SetData overwrites the icon name, both texts and m_itemID on
    /// every open.
    /// </summary>
    static BuytipsItem BuyItem(GameObject parent, string name)
    {
        BuytipsItem item = On<BuytipsItem>(Child(parent, name), "Buy");
        item.m_icon = Sprite(item.gameObject, "Icon", "tili");
        item.m_itemNum = Label(item.gameObject, "Num");
        item.m_itemPrice = Label(item.gameObject, "Price");
        return item;
    }

    static void Common()
    {
        // Every scene gets its own tagged main camera with a listener and a playing audio source.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<AudioSource>().Play();     // 场景音乐, 像 Unity 的 play on awake
        // The GameSounds registration made in Register supplies this object.
        new GameObject("CreatGameSounds").AddComponent<CreatGameSounds>().m_GameSounds = Engine.Prefab("GameSounds");
    }

    static void Photon(string address)
    {
        new GameObject("PhotonGame").AddComponent<PhotonGame>().ServerAddress = address;
    }

    static void Panels(params string[] names)
    {
        // All panels of a scene go to one "UI Root" object as a single name array.
        new GameObject("UI Root").AddComponent<UIpanelLoad>().m_PanelPathName = names;
    }
    #endregion

    #region Game_Main panels
    static GameObject TixingPanel()
    {
        UI_TixingPanel p = Panel<UI_TixingPanel>("UI_TixingPanel", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_ScrollBar = Child(root, "ScrollBar").AddComponent<UIScrollBar>();
        p.m_ScrollView = Child(root, "ScrollView");
        // The SpringPanel starts disabled, and both arrow buttons below receive the ScrollView
        // that carries it.
        p.m_ScrollView.AddComponent<SpringPanel>().enabled = false;
        p.m_TableList = new GameObject[7];
        p.m_LockSprite = new GameObject[7];
        // Seven passes fill m_TableList and m_LockSprite, which are parallel arrays: index i in
        // both belongs to Table_i, whose m_index is also i.
        for (int i = 0; i < 7; i++)
        {
            // The tables sit 1422 apart along x, so table 6 is at 8532.
            Btn_ChooseQues table = On<Btn_ChooseQues>(Child(p.m_ScrollView, "Table_" + i, 1422 * i), "OnClick");
            table.m_index = i;
            // This is the two-argument overload, so the "Question_i" sprite goes on the table
            // object itself, not on a child.
            Sprite(table.gameObject, "Question_" + i);
            Label(table.gameObject, "Name", null, TixingNames[i]);
            // Each Unlock child keeps a reference back to its own table.
            Child(table.gameObject, "Unlock").AddComponent<Btn_Unlock>().m_chooseQues = table;
            p.m_TableList[i] = table.gameObject;
            p.m_LockSprite[i] = Sprite(table.gameObject, "Lock", "lock").gameObject;
        }
        p.m_SPCountGO = Child(root, "SPCount");
        p.m_lb_SPCD = Label(p.m_SPCountGO, "SPCD");
        p.m_lb_SP = Label(root, "SP");
        Btn_SwitchLR left = On<Btn_SwitchLR>(Button(root, "Left"), "OnClick");
        left.m_type = Btn_SwitchLR.BtnType.left;
        Btn_SwitchLR right = On<Btn_SwitchLR>(Button(root, "Right"), "OnClick");
        right.m_type = Btn_SwitchLR.BtnType.right;
        // Both arrows share the same ScrollView as spring panel and as the moved transform. They
        // differ only in m_type.
        foreach (Btn_SwitchLR b in new[] { left, right })
        {
            b.m_springpanel = p.m_ScrollView;
            b.m_Panel = p.m_ScrollView.transform;
        }
        p.m_Larrow = left.gameObject;
        p.m_Rarrow = right.gameObject;
        p.m_LR_L = Sprite(root, "LR_L", "LR_L").gameObject;
        p.m_LR_R = Sprite(root, "LR_R", "LR_R").gameObject;
        // The effect field holds whatever Engine.Prefab returns at build time.
        p.m_unlockEffect = Engine.Prefab("Effect_Unlock");
        return go;
    }

    static GameObject StageSelect()
    {
        UI_stageselect p = Panel<UI_stageselect>("UI_stageselect", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_TixingSprite = Sprite(root, "Tixing", "Question_0");
        p.m_SPCountGO = Child(root, "SPCount");
        p.m_lb_SPCD = Label(p.m_SPCountGO, "SPCD");
        p.m_lb_SP = Label(root, "SP");
        p.m_StageItemList = new StageItem[10];
        for (int i = 0; i < 10; i++)
        {
            // The stages are named by letter, 'A' + i giving A to J, and are spaced 150 apart, so
            // J sits at x = 1350.
            StageItem stage = On<StageItem>(Child(root, ((char)('A' + i)).ToString(), 150 * i), "On_Click");
            stage.m_sprite = Sprite(stage.gameObject, "Circle", "circle_1");
            stage.m_label = Label(stage.gameObject, "Count");
            stage.m_lockGameobject = Sprite(stage.gameObject, "Lock", "lock").gameObject;
            stage.m_GameStarList = new UISprite[3];
            // Every stage has three star sprites, Star1 to Star3, stored at indexes 0–2.
            for (int j = 0; j < 3; j++)
                stage.m_GameStarList[j] = Sprite(stage.gameObject, "Star" + (j + 1), "star");
            p.m_StageItemList[i] = stage;
        }
        On<Btn_returnTixing>(Button(root, "Back", null, "返回"), "OnClick");
        // The SP purchase button sets m_type on the returned Btn_Buyitem. GamePanel's button uses
        // the item type instead.
        On<Btn_Buyitem>(Button(root, "BuySP", null, "购买信心"), "check_click").m_type = Btn_Buyitem.m_itemType.sp;
        p.m_unlockEffect = Engine.Prefab("Effect_Unlock");
        p.m_StarEffect = Engine.Prefab("Effect_Star");
        return go;
    }

    static GameObject Tilitips()
    {
        UI_Tilitips p = Panel<UI_Tilitips>("UI_Tilitips", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_Titlelabel = Label(root, "TiliTitle");
        p.m_weixin1 = Label(root, "Weixin1");
        p.m_weixin2 = Label(root, "Weixin2");
        p.m_weixin3 = Label(root, "Weixin3");
        p.m_BuyItemList = new BuytipsItem[3];
        for (int i = 0; i < 3; i++)
            p.m_BuyItemList[i] = BuyItem(root, "TiliBuy_" + i);
        Btn_tiliEnter enter = On<Btn_tiliEnter>(Child(root, "Try"), "OnClick");
        // The background sprite sits on the Try object itself, through the two-argument overload.
        enter.m_background = Sprite(enter.gameObject, "button");
        // 文字由 UI_Tilitips.SetData 每次写入 (继续挑战 / 返回选关)
        enter.m_label = p.m_Btnlabel = Label(enter.gameObject, "Label");
        // The collider is stored on the button script, so that script can reach it directly.
        enter.m_collider = enter.gameObject.AddComponent<BoxCollider>();
        p.m_tilienter = enter;
        On<Btn_Close>(Button(root, "TiliClose", null, "关闭"), "OnClick");
        return go;
    }

    static GameObject MessageBox()
    {
        UI_MessageBox p = Panel<UI_MessageBox>("UI_MessageBox", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_Messages = Label(root, "MessageText");
        // These buttons are wired to the panel's own methods rather than to separate button
        // scripts. Wire adds the UIButton to each.
        p.m_Btn_Comfirm = Button(root, "Confirm", "lbl_yes");
        Wire(p.m_Btn_Comfirm, p, "OnConfirmClick");
        p.m_Btn_Cancel = Button(root, "Cancel", "lbl_no");
        Wire(p.m_Btn_Cancel, p, "OnCancelClick");
        p.m_Btn_OK = Button(root, "OK", "lbl_ok");
        Wire(p.m_Btn_OK, p, "OnOKClick");
        return go;
    }

    static GameObject Unlocktips()
    {
        UI_unlocktips p = Panel<UI_unlocktips>("UI_unlocktips", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_person = Sprite(root, "Person", "unlocknpc_1");
        p.m_unlocktype = Sprite(root, "Type", "tixing_name_1");
        p.m_Type = Label(root, "TypeText");
        p.m_textForBtn = Label(root, "Tip");
        p.m_goBtn = Label(root, "GoTip");
        // An empty array rather than null, so a loop over it runs zero times.
        p.m_toChangeColor = new GameObject[0];
        Btn_unlockTips goBtn = On<Btn_unlockTips>(Button(root, "Go", "lbl_unlock_go"), "OnClick");
        goBtn.m_type = Btn_unlockTips.exitstype.go;
        p.m_GO = Sprite(goBtn.gameObject, "btn_go");
        Btn_unlockTips stay = On<Btn_unlockTips>(Button(root, "Stay", "lbl_unlock_stay"), "OnClick");
        // Stay and Stay2 both use the state type. The only difference is that m_NowLook2 points at
        // Stay2.
        stay.m_type = Btn_unlockTips.exitstype.state;
        p.m_Stay = Sprite(stay.gameObject, "btn_stay");
        Btn_unlockTips stay2 = On<Btn_unlockTips>(Button(root, "Stay2", "lbl_unlock_stay"), "OnClick");
        stay2.m_type = Btn_unlockTips.exitstype.state;
        p.m_BtnGo = goBtn.gameObject;
        p.m_BtnStay = stay.gameObject;
        p.m_BtnStay2 = stay2.gameObject;
        // m_NowLook refers to the Go button, the same object as m_BtnGo.
        p.m_NowLook = goBtn.gameObject;
        p.m_NowLook2 = stay2.gameObject;
        return go;
    }

    static GameObject HappyWheel()
    {
        UI_HappyWheel p = Panel<UI_HappyWheel>("UI_HappyWheel", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_Wheel = Sprite(root, "Wheel", "wheel").gameObject;
        p.m_ArrowBtn = On<Btn_StartWheel>(Button(root, "Arrow"), "StartWheel").gameObject;
        // Sprites on the arrow and get buttons go on the button objects themselves.
        Sprite(p.m_ArrowBtn, "arrow");
        p.m_GetBtn = On<Btn_WheelItemGet>(Button(root, "Get"), "ItemGet").gameObject;
        Sprite(p.m_GetBtn, "Bouns_1");
        GameObject lights = Child(root, "Lights");
        // Four light sprites share the Lights parent, which also carries the animator and the
        // transform given to the panel.
        for (int i = 0; i < 4; i++)
            Sprite(lights, "Light_" + i, "light");
        p.m_lightsTransform = lights.transform;
        p.m_LightAnimator = lights.AddComponent<Animator>();
        p.m_Effect = Engine.Prefab("Effect_Wheel");
        p.m_goodEffect = Sprite(root, "GoodEffect", "good").gameObject;
        return go;
    }

    static GameObject Finish()
    {
        UI_Finish p = Panel<UI_Finish>("UI_Finish", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        Label(root, "FinishText", "lbl_finish_1");
        // The Finish panel reuses Btn_unlockTips with the CloseFinish type instead of a script of
        // its own.
        Btn_unlockTips ok = On<Btn_unlockTips>(Button(root, "FinishOK", "lbl_ok"), "OnClick");
        ok.m_type = Btn_unlockTips.exitstype.CloseFinish;
        p.m_ctlBtn = ok.gameObject;
        return go;
    }

    static GameObject End()
    {
        UI_End p = Panel<UI_End>("UI_End", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        Label(root, "EndText", "lbl_end_1");
        p.m_ctlBtn = On<Btn_end>(Button(root, "EndOK", "lbl_ok"), "On_click").gameObject;
        return go;
    }

    static GameObject Announcement()
    {
        // This panel is built without Panel<T>, so it has no Root child and sets no m_UIroot.
        GameObject go = new GameObject("UI_Announcement");
        UI_Announcement p = go.AddComponent<UI_Announcement>();
        p.m_back = Sprite(go, "Ticker", "announcement").gameObject;
        p.m_text = Label(p.m_back, "TickerText", "lbl_announcement_1");
        // The ticker text starts 640 to the right of the Ticker sprite that holds it.
        p.m_text.transform.localPosition = new Vector3(640, 0, 0);
        p.m_speed = 120;
        p.m_waitTime = 5;
        return go;
    }
    #endregion

    #region shared panels
    static GameObject Exit()
    {
        UI_Exit p = Panel<UI_Exit>("UI_Exit", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        Label(root, "ExitText", "lbl_exit_1");
        // Yes and No share one script type and differ only in m_type. Pause's Quit button reuses
        // the yes type.
        Btn_exits yes = On<Btn_exits>(Button(root, "Yes", "lbl_yes"), "OnClick");
        yes.m_type = Btn_exits.exitstype.yes;
        Btn_exits no = On<Btn_exits>(Button(root, "No", "lbl_no"), "OnClick");
        no.m_type = Btn_exits.exitstype.no;
        p.m_Confirm = yes.gameObject;
        p.m_Cancel = no.gameObject;
        return go;
    }

    static GameObject TipsOK()
    {
        UI_TipsOK p = Panel<UI_TipsOK>("UI_TipsOK", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_lable = Label(root, "AboutText");
        // The close type here pairs with the open type on Pause's About button.
        Btn_tipsok close = On<Btn_tipsok>(Button(root, "TipsOK", "lbl_ok"), "OnClick");
        close.m_type = Btn_tipsok.m_tipsType.close;
        p.m_CloseBtn = close.gameObject;
        return go;
    }

    static GameObject BuytipsXiaomi()
    {
        UI_buytips_xiaomi p = Panel<UI_buytips_xiaomi>("UI_buytips_xiaomi", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_Titlelabel = Label(root, "BuyTitle");
        p.m_BuyItemList = new BuytipsItem[3];
        // Three entries, Buy_0 to Buy_2. SetData fills ids over m_BuyItemList.Length, so the ids
        // become 100–102 or 200–202.
        for (int i = 0; i < 3; i++)
            p.m_BuyItemList[i] = BuyItem(root, "Buy_" + i);
        On<Btn_CloseBuytips>(Button(root, "BuyClose", null, "关闭"), "OnClick");
        return go;
    }

    static GameObject Loadingicon()
    {
        UI_loadingicon p = Panel<UI_loadingicon>("UI_loadingicon", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        // The spinner turns through PureRotate on the sprite's own object.
        Sprite(root, "Spinner", "loading").gameObject.AddComponent<PureRotate>();
        return go;
    }

    static GameObject SwitchScene()
    {
        UISwitchScene p = Panel<UISwitchScene>("UISwitchScene", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_blackSprite = Sprite(root, "Black", "black");
        return go;
    }

    static GameObject Error()
    {
        UI_Error p = Panel<UI_Error>("UI_Error", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_lable = Label(root, "ErrorText");
        // The OK button calls quiteGame on Btn_Error.
        p.m_CloseBtn = On<Btn_Error>(Button(root, "ErrorOK", "lbl_error_btn"), "quiteGame").gameObject;
        return go;
    }
    #endregion

    #region Game_Play panels
    static GameObject GamePanel()
    {
        UI_GamePanel p = Panel<UI_GamePanel>("UI_GamePanel", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        p.m_SoundList = new List<UI_GamePanel.SoundList>();
        // Seven entries, each with its own List instances holding the same right and wrong ids.
        for (int i = 0; i < 7; i++)
        {
            UI_GamePanel.SoundList sounds = new UI_GamePanel.SoundList();
            sounds.m_right = new List<int> { 21000, 31000 };
            sounds.m_wrong = new List<int> { 22000, 32000 };
            p.m_SoundList.Add(sounds);
        }
        p.m_PersonSprite = Sprite(root, "Person", "NPC_0");
        p.m_PersonName = Sprite(root, "PersonName", "person_name_0");
        p.m_QuestionDone = Label(root, "Progress");
        p.m_Questions = Label(root, "Question");
        p.m_CDtime = Label(root, "Time");
        p.m_SPcount = Label(root, "SP");
        p.m_ItemCount = Label(root, "Items");
        p.m_DialogOB = Child(root, "Dialog");
        p.m_dialogSprite = Sprite(p.m_DialogOB, "Mark", "correct");
        p.m_flash = Sprite(root, "Flash", "flash").gameObject;
        // The animator sits on root, the object that m_UIroot also refers to.
        p.m_animator = root.AddComponent<Animator>();
        p.m_QuestionItemList = new QuestionItem[4];
        for (int i = 0; i < 4; i++)
        {
            // The answers are named A to D and stacked downward at y = 0, −100, −200 and −300.
            QuestionItem answer = On<QuestionItem>(Child(root, ((char)('A' + i)).ToString(), 0, -100 * i), "On_Click");
            answer.m_background = Sprite(answer.gameObject, "normal");
            answer.m_checksprite = Sprite(answer.gameObject, "Check", "yes");
            answer.m_label = Label(answer.gameObject, "Label");
            p.m_QuestionItemList[i] = answer;
        }
        // The item button and HelpItem in Help both use Btn_Useitem with OnClick.
        p.m_ItemSprite = On<Btn_Useitem>(Button(root, "Item"), "OnClick").gameObject;
        Sprite(p.m_ItemSprite, "item");
        On<Btn_Buyitem>(Button(root, "BuyItem", null, "购买智慧皇冠"), "check_click").m_type = Btn_Buyitem.m_itemType.item;
        return go;
    }

    static GameObject Help()
    {
        UI_help p = Panel<UI_help>("UI_help", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        GameObject help = Child(root, "Help_0");
        Label(help, "HelpText", "lbl_help_1");
        // The help page list holds a single page, Help_0.
        p.m_helps = new[] { help };
        // 提示里的道具图标: 按下即使用道具
        p.m_ItemIcon = On<Btn_Useitem>(Button(root, "HelpItem"), "OnClick").gameObject;
        Sprite(p.m_ItemIcon, "item");
        return go;
    }

    static GameObject Pause()
    {
        UI_pause p = Panel<UI_pause>("UI_pause", out GameObject go, out GameObject root);
        p.m_UIroot = root;
        Label(root, "PauseTitle", "lbl_pause_1");
        Btn_tipsok about = On<Btn_tipsok>(Button(root, "About", "lbl_about_btn"), "OnClick");
        about.m_type = Btn_tipsok.m_tipsType.open;
        p.m_AboutBtn = about.gameObject;
        // Quit reuses Btn_exits with the yes type, like the Yes button of the Exit panel.
        On<Btn_exits>(Button(root, "Quit", null, "退出游戏"), "OnClick").m_type = Btn_exits.exitstype.yes;
        return go;
    }
    #endregion
}
