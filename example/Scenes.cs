// Unity's part: builds each scene and prefab in code, with the objects, names and tags that the
// scripts' fields, FindChild calls and CompareTag calls need, wired as the scene would wire them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    // Half the view of the game's camera: orthographic size 5 on a 720 x 1280 screen.
    public const float HalfHeight = 5f;
    /// <summary>
    /// With the 720 x 1280 screen this is 5 * 720 / 1280 = 2.8125, so the view spans x -2.8125 to
    /// 2.8125 and y -5 to 5; Game sizes the playground and walls from these two values.
    /// </summary>
    public const float HalfWidth = HalfHeight * Camera.ScreenWidth / Camera.ScreenHeight;

    /// <summary>
    /// Scenes get build indices 0 to 5 in this order, and both game scenes share one builder that
    /// differs only in withAI; each prefab factory builds a new object every time it is invoked.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(Constants.LOGO_SCENE, 0, Logo);
        Engine.RegisterScene(Constants.TITLE_SCENE, 1, Title);
        Engine.RegisterScene(Constants.LEVEL_SELECT_SCENE, 2, LevelSelect);
        Engine.RegisterScene(Constants.GAME_1PLAY_SCENE, 3, () => Game(true));
        Engine.RegisterScene(Constants.GAME_2PLAY_SCENE, 4, () => Game(false));
        Engine.RegisterScene(Constants.SKIN_SHOP, 5, SkinShopScene);

        Engine.RegisterPrefab("Prefabs/Effect/Eff_hit", () => Effect<Eff_DelC>("Eff_hit"));
        Engine.RegisterPrefab("Prefabs/Effect/Eff_HitWall_circle", () => Effect<Eff_DelC>("Eff_HitWall_circle"));
        Engine.RegisterPrefab("Prefabs/Effect/Eff_HitWall", () => Effect<Eff_Wall>("Eff_HitWall"));
        Engine.RegisterPrefab("Prefabs/Effect/Eff_Goal", () => Effect<Eff_Goal>("Eff_Goal"));
        Engine.RegisterPrefab("Prefabs/Effect/Whate", () => Effect<SpriteRenderer>("Whate"));
        Engine.RegisterPrefab("Prefabs/Effect/GoalText", () => Effect<SpriteRenderer>("GoalText"));
        // In C# a foreach variable is a new variable on each pass, so each lambda captures its own
        // name rather than the last one in the list.
        foreach (string name in new[] { "Effect_Smoke", "Effect_Smoke_2", "Effect_Smoke_3", "Effect_rain", "Effect_WaterPlane", "Effect_Twinkle", "Effect_Dust" })
            Engine.RegisterPrefab("Prefabs/Bakc_Effect/" + name, () => Obj(name).AddComponent<ParticleSystem>().gameObject);
        Engine.RegisterPrefab("Analytics/GAv3", () => Obj("GAv3").AddComponent<GoogleAnalyticsV3>().gameObject);
    }

    /// <summary>
    /// The sprite always comes from Image/Effect/ plus the name; T is the script to attach, and
    /// SpriteRenderer stands for none, since the renderer is already there and Unity allows one
    /// renderer per object.
    /// </summary>
    static GameObject Effect<T>(string name) where T : Component
    {
        GameObject go = Obj(name);
        go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Image/Effect/" + name);
        if (typeof(T) != typeof(SpriteRenderer))
            go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Objects given no parent sit at the scene root, where Program's show command starts its walk;
    /// every object gets a tag, Untagged unless one is named, for the scripts' CompareTag calls.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
            go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Position is set after parenting and is the world position, so x and y are not offsets from
    /// the parent.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y)
    {
        GameObject go = Obj(name, parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>A button named after its field, or after the public handler the scene wires it to.</summary>
    static Button Btn(string name, Transform parent, UnityAction handler = null)
    {
        // Each button carries an Image as its look; Program's tap finds it by name and invokes
        // onClick, so a button built without a handler reacts only to listeners that a script
        // adds.
        Button b = Picture(name, parent).gameObject.AddComponent<Button>();
        if (handler != null)
            b.onClick.AddListener(handler);
        return b;
    }

    static SpriteRenderer Sprite(string name, Transform parent, string path)
    {
        SpriteRenderer r = Obj(name, parent).AddComponent<SpriteRenderer>();
        r.sprite = Resources.Load<Sprite>(path);
        return r;
    }

    /// <summary>
    /// Every scene gets a MainCamera-tagged camera at z -10, in front of the z 0 plane where the
    /// bodies lie; the Canvas object returned is a plain parent for the UI, with no Canvas
    /// component.
    /// </summary>
    static Transform Canvas()
    {
        Obj("Main Camera", null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        return Obj("Canvas").transform;
    }

    // A full-screen background that ScreenScale stretches to the view.
    static void Background(string path)
    {
        SpriteRenderer back = Sprite("Background", null, path);
        back.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(7.2f, 12.8f);
        back.gameObject.AddComponent<ScreenScale>();
    }

    static void Logo()
    {
        Canvas();
        GameObject logo = Obj("Logo");
        CharAlpaAni alpha = logo.AddComponent<CharAlpaAni>();
        alpha.ChildSPR = new[] { Sprite("LogoChar", logo.transform, "Image/Logo/Char"), Sprite("LogoText", logo.transform, "Image/Logo/Text") };
        alpha.AlpaValue = 1f;
        // LogoUI's Start brings up the managers and asks for the title scene; the two frames that
        // Program.Start runs after loading Logo carry the game through to it.
        Obj("LogoUI").AddComponent<LogoUI>();
    }

    /// <summary>
    /// Shared by the title and the skin shop, which have the same four reward fields; the +750 text
    /// starts inactive, so it shows only when a script turns it on.
    /// </summary>
    static void RewardParts(Transform canvas, out GameObject light, out Button button, out Transform text, out Text time)
    {
        light = Picture("RewardLight", canvas).gameObject;
        button = Btn("RewardBut", canvas);
        text = Label("RewordText", canvas, "+750").transform;
        text.gameObject.SetActive(false);
        time = Label("RewardTime", canvas, "00:00");
    }

    /// <summary>
    /// Buttons given a handler are wired here as the scene would wire them; soundOn, soundOff,
    /// Eff_On, Eff_Off, RewardBut and UrlButton get none here.
    /// </summary>
    static void Title()
    {
        Transform canvas = Canvas();
        Background("Image/Title/Background");
        Picture("TitleLight", canvas).gameObject.AddComponent<titleBackLightMove>();
        TitleUI ui = Obj("TitleUI").AddComponent<TitleUI>();
        ui.MyPoint = Label("MyPoint", canvas, "");
        ui.soundOn = Btn("soundOn", canvas);
        ui.soundOff = Btn("soundOff", canvas);
        ui.Eff_On = Btn("Eff_On", canvas);
        ui.Eff_Off = Btn("Eff_Off", canvas);
        Btn("GoOnePlayer", canvas, ui.GoOnePlayer);
        Btn("GoTwoPlayer", canvas, ui.GoTwoPlayer);
        Btn("OneClick_SkinShop", canvas, ui.OneClick_SkinShop);
        Btn("OnClick_Leaderboard", canvas, ui.OnClick_Leaderboard);
        Btn("OnClick_Achievements", canvas, ui.OnClick_Achievements);
        Btn("OnClick_MoreGames", canvas, ui.OnClick_MoreGames);
        Btn("ExitGame", canvas, ui.ExitGame);
        Btn("TestGoogle", canvas, ui.TestGoogle);
        Btn("TestGoogle2", canvas, ui.TestGoogle2);
        Btn("UrlButton", canvas).gameObject.AddComponent<UrlButton>();
        ui.NoAdsIcon = Btn("OnClcick_NoAdsBut", canvas, ui.OnClcick_NoAdsBut).gameObject;
        RewardParts(canvas, out ui.RewardLight, out ui.RewardBut, out ui.RewordText, out ui.RewardTime);

        // The exit dialog's buttons and the banner's close button are children of these holders,
        // so when a script hides a holder its buttons are inactive in hierarchy and tap reports no
        // active button.
        ui.EndGameShowObj = Obj("EndGameShowObj", canvas);
        Btn("ExitGame_Out", ui.EndGameShowObj.transform, ui.ExitGame_Out);
        Btn("ExitGame_Ok", ui.EndGameShowObj.transform, ui.ExitGame_Ok);
        Btn("ExitWebViewClick", ui.EndGameShowObj.transform, ui.ExitWebViewClick);
        ui.CloseBanner = Obj("CloseBanner", canvas);
        Btn("OneClick_CloseBannerEnd", ui.CloseBanner.transform, ui.OneClick_CloseBannerEnd);
    }

    static void LevelSelect()
    {
        Transform canvas = Canvas();
        LevelSelectUI ui = Obj("LevelSelectUI").AddComponent<LevelSelectUI>();
        Btn("StartEasyGame", canvas, ui.StartEasyGame);
        Btn("StartMediumGame", canvas, ui.StartMediumGame);
        Btn("StartHardGame", canvas, ui.StartHardGame);
        Btn("BackToTitle", canvas, ui.BackToTitle);
    }

    /// <summary>
    /// The pause and game-over buttons sit under their panels, so they can be tapped only while
    /// their panel is active; none of the buttons here gets a handler.
    /// </summary>
    static void GameScreen(Transform canvas, GameUI ui)
    {
        ui.score1 = Label("score1", canvas, "0");
        ui.score2 = Label("score2", canvas, "0");
        ui.pauseButton = Btn("pauseButton", canvas);
        ui.PausePanel = Obj("PausePanel", canvas);
        Transform pause = ui.PausePanel.transform;
        ui.resumeButton = Btn("resumeButton", pause);
        ui.restartButton = Btn("restartButton", pause);
        ui.quitOnPauseButton = Btn("quitOnPauseButton", pause);
        ui.GameOverPanel = Obj("GameOverPanel", canvas);
        Transform over = ui.GameOverPanel.transform;
        ui.winner1 = Picture("winner1", over).gameObject;
        ui.loser1 = Picture("loser1", over).gameObject;
        ui.winner2 = Picture("winner2", over).gameObject;
        ui.loser2 = Picture("loser2", over).gameObject;
        ui.GetPointText = Label("GetPointText", over, "");
        ui.NowPointText = Label("NowPointText", over, "");
        ui.quitOnGameOverButton = Btn("quitOnGameOverButton", over);
        ui.retryButton = Btn("retryButton", over);
    }

    /// <summary>
    /// Trigger boxes (playground, goals, attack area) only report overlaps, while solid ones are
    /// walls the puck bounces off.
    /// </summary>
    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger)
    {
        GameObject go = Obj(name, null, tag);
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// The body's own SpriteRenderer is left without a sprite and handed out through look for
    /// GameController's fields; only the shadow child gets the given sprite. Mallets pass mass 1000
    /// and the puck 1.
    /// </summary>
    static GameObject Round(string name, string tag, float x, float y, float radius, float mass, string sprite, out SpriteRenderer look, out SpriteRenderer shadow)
    {
        GameObject go = Obj(name, null, tag);
        go.transform.position = new Vector3(x, y, 0);
        look = go.AddComponent<SpriteRenderer>();
        shadow = Sprite(name + "_Shadow", go.transform, sprite);
        go.AddComponent<Rigidbody2D>().mass = mass;
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    /// <summary>
    /// The table: eight walls around the view with a goal gap at each end, Goal2 at the top (player 1
    /// scores there) and Goal1 at the bottom, the player's mallet at the bottom, the other mallet
    /// (the computer's in 1PlayerMode) at the top.
    /// </summary>
    static void Game(bool withAI)
    {
        Transform canvas = Canvas();
        GameUI ui = Obj("GameUI").AddComponent<GameUI>();
        GameScreen(canvas, ui);

        float w = HalfWidth;
        float h = HalfHeight;
        // Walls are t = 2 thick, and each goal opening runs from x -gap to gap, 1.2 either side of
        // the centre, 2.4 wide.
        float t = 2f;
        float gap = 1.2f;
        // A trigger covering the whole view, 5.625 x 10, which also carries the table's background
        // sprite.
        GameObject playground = Box("Playground", "Untagged", 0, 0, 2 * w, 2 * h, true);
        GameController gc = Obj("GameController").AddComponent<GameController>();
        gc.GameBack = playground.AddComponent<SpriteRenderer>();
        gc.EffBox = Obj("EffBox");
        gc.puckOnMiddle = Obj("puckOnMiddle", null, 0, 0).transform;
        gc.puckOnTop = Obj("puckOnTop", null, 0, 2).transform;
        gc.puckOnBottom = Obj("puckOnBottom", null, 0, -2).transform;

        // Each top or bottom wall piece runs from the goal edge to the outer edge of the side
        // walls: top = 2.8125 + 2 - 1.2 = 3.6125, centred at 1.2 + 1.80625 = 3.00625, so it spans
        // x 1.2 to 4.8125, the same outer edge as the side walls at x 2.8125 to 4.8125.
        float top = w + t - gap;
        GameObject[] walls =
        {
            Box("LeftTopWall", Constants.WALL_TAG, -w - t / 2, h / 2, t, h, false),
            Box("LeftBottomWall", Constants.WALL_TAG, -w - t / 2, -h / 2, t, h, false),
            Box("RightTopWall", Constants.WALL_TAG, w + t / 2, h / 2, t, h, false),
            Box("RightBottomWall", Constants.WALL_TAG, w + t / 2, -h / 2, t, h, false),
            Box("TopLeftWall", Constants.WALL_TAG, -(gap + top / 2), h + t / 2, top, t, false),
            Box("TopRightWall", Constants.WALL_TAG, gap + top / 2, h + t / 2, top, t, false),
            Box("BottomLeftWall", Constants.WALL_TAG, -(gap + top / 2), -h - t / 2, top, t, false),
            Box("BottomRightWall", Constants.WALL_TAG, gap + top / 2, -h - t / 2, top, t, false),
        };
        foreach (GameObject wall in walls)
            Sprite("Render", wall.transform, "Image/Wall");
        // Each goal is a 2.4 x 1 trigger centred 1 beyond the edge, at y 6 or -6, so it spans y
        // 5.5 to 6.5 inside the gap between the wall pieces (y 5 to 7); the puck reaches it only
        // after leaving the view through the gap.
        Box("Goal2", "Goal2", 0, h + 1f, 2 * gap, 1f, true);
        Box("Goal1", "Goal1", 0, -h - 1f, 2 * gap, 1f, true);

        GameObject player1 = Round("Player1", Constants.PLAYER_TAG, 0, -3.5f, 0.45f, 1000f, "Image/Shadow", out gc.player1, out gc.player1_Shadow);
        // A mallet that a finger drags is kinematic: the puck bounces off it but cannot push it.
        player1.GetComponent<Rigidbody2D>().isKinematic = true;
        player1.AddComponent<PlayerController>();
        // The top mallet mirrors the bottom one at y 3.5; in 1PlayerMode it stays dynamic, moved
        // by AIPlayer, and its mass of 1000 against the puck's 1 means the puck barely moves it.
        GameObject player2 = Round(withAI ? "AIPlayer" : "Player2", withAI ? Constants.AIPLAYER_TAG : Constants.PLAYER_TAG, 0, 3.5f, 0.45f, 1000f, "Image/Shadow", out gc.player2, out gc.player2_Shadow);
        GameObject puck = Round("Puck", Constants.PUCK_TAG, 0, 0, 0.3f, 1f, "Image/Shadow", out gc._puck, out gc.puck_Shadow);

        // PlaygroundScaling gets the same renderers that went into GameController's fields, so
        // both scripts work on one set of components.
        PlaygroundScaling scaling = playground.AddComponent<PlaygroundScaling>();
        scaling.background = playground;
        scaling.PuckImage = gc._puck;
        scaling.Player_1 = gc.player1;
        scaling.Player_2 = gc.player2;

        NormalPuck normalPuck;
        if (withAI)
        {
            AIPlayer ai = player2.AddComponent<AIPlayer>();
            ai.player = player1.GetComponent<PlayerController>();
            ai.puck = puck;
            ai.defensePos = Obj("DefensePos", null, 0, 3.5f).transform;
            ai.background = playground;
            // AttackArea is a trigger over the top half: centred at y 2.5 and 5 high, it spans y 0
            // to 5 across the whole width.
            Box("AttackArea", Constants.ATTACK_AREA_TAG, 0, h / 2, 2 * w, h, true);
            // WithAIPuck is stored in a NormalPuck variable, so it derives from NormalPuck, and
            // the wiring after the branch serves both modes.
            WithAIPuck aiPuck = puck.AddComponent<WithAIPuck>();
            aiPuck.ai = ai;
            normalPuck = aiPuck;
        }
        else
        {
            // In 2PlayerMode both mallets are kinematic and finger-driven, so the puck can push
            // neither.
            player2.GetComponent<Rigidbody2D>().isKinematic = true;
            player2.AddComponent<PlayerController>();
            normalPuck = puck.AddComponent<NormalPuck>();
        }
        normalPuck.gameController = gc;
        normalPuck.gameUI = ui;
    }

    /// <summary>
    /// Every page has Equip, Lock and the two price labels; the background and ball pages hold one
    /// Skin picture, and the mallet page instead holds P1 and P2, each with its own Skin and Image.
    /// </summary>
    static GameObject Page(string name, Transform canvas, bool mallets)
    {
        Transform page = Obj(name, canvas).transform;
        Picture("Equip", page);
        Picture("Lock", page);
        Label("BuyPoint", page, "");
        Label("BuyPointTitle", page, "BUY POINT");
        if (!mallets)
            Picture("Skin", page);
        // With mallets false this is an empty array, so no P1 or P2 is made.
        foreach (string p in mallets ? new[] { "P1", "P2" } : new string[0])
        {
            Transform mallet = Obj(p, page).transform;
            Picture("Skin", mallet);
            Picture("Image", mallet);
        }
        return page.gameObject;
    }

    static GameObject BuyPopup(string name, Transform canvas, SkinShop shop)
    {
        Transform popup = Obj(name, canvas).transform;
        Picture("Image", popup);
        Label("BuyPoint", popup, "");
        Transform buy = Obj("Popup", popup).transform;
        Btn("OneClick_BuyItemOk", buy, shop.OneClick_BuyItemOk);
        Btn("OneClick_BuyItemNo", buy, shop.OneClick_BuyItemNo);
        // Two buttons are named OneClick_BuyItemNo, under Popup and under PopupNoMoney; tap takes
        // the first active one in Engine.Objects, and as both call the same handler either gives
        // the same result.
        Btn("OneClick_BuyItemNo", Obj("PopupNoMoney", popup).transform, shop.OneClick_BuyItemNo);
        return popup.gameObject;
    }

    static void SkinShopScene()
    {
        Transform canvas = Canvas();
        SkinShop shop = Obj("SkinShop").AddComponent<SkinShop>();
        shop.GamePoint = Label("GamePoint", canvas, "");
        shop.BackSkin = Page("BackSkin", canvas, false);
        shop.PlaySkin = Page("PlaySkin", canvas, true);
        shop.BallSkin = Page("BallSkin", canvas, false);
        shop.BallShow = Picture("BallShow", canvas).gameObject;
        // BuyPopup and BuyPopup2 are built alike, each with a confirm holder and a no-money holder
        // whose buttons go to the shop's handlers.
        shop.BuyPopup = BuyPopup("BuyPopup", canvas, shop);
        shop.BuyPopup2 = BuyPopup("BuyPopup2", canvas, shop);
        Btn("OneClick_ExitSkinShop", canvas, shop.OneClick_ExitSkinShop);
        Btn("OneClick_BackSkin", canvas, shop.OneClick_BackSkin);
        Btn("OneClick_CharSkin", canvas, shop.OneClick_CharSkin);
        Btn("OneClick_BallSkin", canvas, shop.OneClick_BallSkin);
        Btn("OneClick_LL_Click", canvas, shop.OneClick_LL_Click);
        Btn("OneClick_RR_Click", canvas, shop.OneClick_RR_Click);
        Btn("OneClick_OK_Click", canvas, shop.OneClick_OK_Click);
        shop.NoAdsIcon = Btn("OnClick_NoAdsBut", canvas, shop.OnClick_NoAdsBut).gameObject;
        shop.SkinNoAdsSet = Btn("OnClick_Set_AdsSkin", canvas, shop.OnClick_Set_AdsSkin).gameObject;
        shop.AllStage = Btn("OnClick_All_Stage", canvas, shop.OnClick_All_Stage).gameObject;
        shop.AllPlayer = Btn("OnClick_All_Player", canvas, shop.OnClick_All_Player).gameObject;
        shop.AllBall = Btn("OnClick_All_Ball", canvas, shop.OnClick_All_Ball).gameObject;
        RewardParts(canvas, out shop.RewardLight, out shop.RewardBut, out shop.RewordText, out shop.RewardTime);
    }
}
