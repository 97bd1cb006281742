// The scenes and prefabs of the game, built in code as the editor would load them from its asset files:
// each holds the objects, names and references that the scripts look up, and wires the handlers to its buttons.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every scene and prefab is built here in code. Register pairs each scene name or resource path
/// with a builder method. The builders create objects, set the script fields and add button
/// listeners.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.Start calls this before loading "Login", so every scene name and prefab path must be
    /// registered first. Each Engine.Scene or Engine.Prefab call passes a builder, not objects that
    /// are already built.
    /// </summary>
    public static void Register()
    {
        Engine.Scene("Login", LoginScene);
        Engine.Scene("Main", MainScene);
        Engine.Scene("Battle", BattleScene);
        // Story stage 2 gets the boss layout, stage 20 the timed layout, and every other number
        // the plain layout. If GameData.singleStoryStageMax is below 20, no timed stage is
        // registered.
        for (int i = 1; i <= GameData.singleStoryStageMax; i++)
        {
            // Copying the counter gives each lambda its own number. A C# for loop has one shared
            // variable, so capturing i directly would make every builder see the value left after
            // the loop ends.
            int stage = i;
            Engine.Prefab("Stage/Story/Stage_" + stage, () => stage == 2 ? BossStage() : stage == 20 ? TimedStage() : PlainStage(stage));
        }
        Engine.Prefab("Stage/Endless/Stage_1", DropStage);
        Engine.Prefab("Stage/Endless/Stage_2", RunningStage);
        foreach (eBullet bullet in new eBullet[] { eBullet.General, eBullet.Laser, eBullet.Thunder })
        {
            eBullet kind = bullet;
            // The format repeats the kind's name, so eBullet.Laser gives
            // "Battle/Bullet/Laser/LaserBullet". eBullet.None is not in the array, so it gets no
            // bullet or effect prefab.
            Engine.Prefab(string.Format("Battle/Bullet/{0}/{0}Bullet", kind), () => Bullet(kind));
            // Effects are bare sprites with no collider, so they take part in no collisions.
            Engine.Prefab(string.Format("Battle/Bullet/{0}/{0}Effect", kind), () => Sprite(kind + "Effect", null, 0, 0));
        }
        Engine.Prefab("Battle/Prefab/DeathEffect/DeathEffect", () => DeathEffect("DeathEffect"));
        Engine.Prefab("Battle/Prefab/DeathEffect/DeathEffectProtagonist", () => DeathEffect("DeathEffectProtagonist"));
        Engine.Prefab("Battle/Prefab/Obstacle/Spiked", () => Trigger(Block("Spiked", null, 0, 0, 1, 1, "Spiked")));
        Engine.Prefab("Battle/Prefab/Obstacle/SpikedPillar", SpikedPillar);
        Engine.Prefab("Battle/Prefab/Obstacle/Box", Box);
        Engine.Prefab("Battle/Prefab/SpecialBullet/CloudThunder", CloudThunder);
    }

    static GameObject Obj(string name, GameObject parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the given coordinates local, so every x and y in this file is
            // relative to the parent. With no parent the object is a scene root and x, y are world
            // coordinates.
            go.transform.SetParent(parent.transform, false);
        }
        // z is always 0, because only x and y are given.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y)
    {
        GameObject go = Obj(name, parent, x, y);
        // The renderer is added without any sprite image set.
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>A sprite with a solid box collider of that size and tag.</summary>
    static GameObject Block(string name, GameObject parent, float x, float y, float width, float height, string tag)
    {
        GameObject go = Sprite(name, parent, x, y);
        go.tag = tag;
        // Size is in local units centred on the object, so Block("Floor", root, -5.5f, -4, 11,
        // 1.5f, ...) spans x -11 to 0 and y -4.75 to -3.25.
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static GameObject Trigger(GameObject go)
    {
        // The object must already carry a BoxCollider2D, otherwise GetComponent gives null and
        // this line throws. Every call in this file passes a Block result. A trigger collider
        // reports overlaps without blocking movement.
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static Text Label(string name, GameObject parent, float x, float y, string text)
    {
        Text label = Obj(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, float x, float y)
    {
        return Obj(name, parent, x, y).AddComponent<Image>();
    }

    static Button Btn(string name, GameObject parent, float x, float y, UnityAction onClick)
    {
        // The Button goes on the same object as the Image made by Picture, so every button here is
        // also a picture. A null onClick leaves the button with no listener from this file, as
        // with the stage buttons.
        Button button = Picture(name, parent, x, y).gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static GameObject Hidden(GameObject go)
    {
        // GameObject.Find skips inactive objects, so Program's commands cannot reach a hidden
        // panel or anything under it until it is activated.
        go.SetActive(false);
        return go;
    }

    static void LoginScene()
    {
        GameObject gpg = Obj("GPG", null, 0, 0);
        GPGController controller = gpg.AddComponent<GPGController>();
        controller.loadingPanel = Hidden(Obj("LoadingPanel", gpg, 0, 0));
        // The loading text is a child of the loading panel, so it starts hidden along with it.
        controller.loadingText = Label("LoadingText", controller.loadingPanel, 0, 0, "");
    }

    static void MainScene()
    {
        // Only Main is a scene root. The three panels and their buttons are all created active
        // under it.
        GameObject main = Obj("Main", null, 0, 0);
        MainController menu = main.AddComponent<MainController>();
        menu.nickNameText = Label("NickNameText", main, -500, 320, "");
        menu.versionText = Label("VersionText", main, 500, -320, "");
        Btn("PlayGameBtn", main, 0, 0, menu.OnPlayGameBtn);
        Btn("QuitBtn", main, 0, -120, menu.OnQuitBtn);
        Btn("AchievementBtn", main, 0, -240, menu.OnAchievementBtn);

        menu.selectModePanel = Obj("SelectModePanel", main, 0, 0);
        Btn("StoryBtn", menu.selectModePanel, -200, 0, menu.OnStoryBtn);
        Btn("EndlessBtn", menu.selectModePanel, 200, 0, menu.OnEndlessBtn);
        Btn("MenuBtn", menu.selectModePanel, 0, -200, menu.OnMenuBtn);

        menu.playGamePanel = Obj("PlayGamePanel", main, 0, 0);
        Btn("SelectModeBtn", menu.playGamePanel, -560, 320, menu.OnSelectMode);
        menu.storyPanel = Obj("StoryPanel", menu.playGamePanel, 0, 0);
        menu.stageTitleNameText = Label("StageTitleNameText", menu.storyPanel, 0, 320, "");
        // The left arrow passes false and the right arrow passes true to the same handler.
        menu.mapArrowLeftBtn = Btn("ArrowLeftBtn", menu.storyPanel, -560, 0, () => menu.OnArrowBtn(false));
        menu.mapArrowRightBtn = Btn("ArrowRightBtn", menu.storyPanel, 560, 0, () => menu.OnArrowBtn(true));
        Btn("StoryLeaderboardBtn", menu.storyPanel, 560, 320, menu.OnStoryLeaderboardBtn);
        menu.storyStagePanel = Obj("StoryStagePanel", menu.storyPanel, 0, 0);
        // The ten story buttons form two rows of five. x is -400 + (i % 5) * 200, and y is 100 for
        // the first five and -100 after. For example, i = 7 gives StageBtn8 at (0, -100).
        for (int i = 0; i < 10; i++)
        {
            GameObject stageBtn = Btn("StageBtn" + (i + 1), menu.storyStagePanel, -400 + i % 5 * 200, i < 5 ? 100 : -100, null).gameObject;
            // Each story button gets children named LevelText and ContentText, but no leaderboard
            // button. These names repeat across buttons and across the story and endless panels,
            // so finding them by name alone is ambiguous while both panels are active.
            Label("LevelText", stageBtn, 0, 20, "");
            Label("ContentText", stageBtn, 0, -40, "");
        }
        menu.endlessPanel = Obj("EndlessPanel", menu.playGamePanel, 0, 0);
        menu.endlessStagePanel = Obj("EndlessStagePanel", menu.endlessPanel, 0, 0);
        // Endless buttons sit 400 apart starting at x -200, so two stages give -200 and 200. The
        // first is labelled "Easy" and every later one "Hard".
        for (int i = 0; i < GameData.singleEndlessStageMax; i++)
        {
            GameObject stageBtn = Btn("StageBtn" + (i + 1), menu.endlessStagePanel, -200 + i * 400, 0, null).gameObject;
            Label("LevelText", stageBtn, 0, 20, i == 0 ? "Easy" : "Hard");
            Label("ContentText", stageBtn, 0, -40, "");
            // Only endless stage buttons carry a LeaderboardBtn, and it gets no listener here.
            Btn("LeaderboardBtn", stageBtn, 0, -120, null);
        }
    }

    static void BattleScene()
    {
        GameObject cameraRoot = Obj("CameraRoot", null, 0, 0);
        CameraRootCtrl cameraCtrl = cameraRoot.AddComponent<CameraRootCtrl>();
        cameraCtrl.anim = cameraRoot.AddComponent<Animator>();
        // The camera hangs under CameraRoot, which also carries the Animator handed to
        // CameraRootCtrl.
        cameraCtrl.mainCamera = Obj("MainCamera", cameraRoot, 0, 0).AddComponent<Camera>();
        Obj("Ad", null, 0, 0).AddComponent<AdmobCtrl>();
        // GameController receives the camera, stage root, protagonist and the UI pieces below, and
        // most battle buttons call its methods.
        GameController game = Obj("GameController", null, 0, 0).AddComponent<GameController>();
        game.cameraRootCtrl = cameraCtrl;
        game.stageRoot = Obj("StageRoot", null, 0, 0);

        GameObject protagonist = Obj("Protagonist", null, 0, 0);
        protagonist.tag = "Protagonist";
        ProtagonistCtrl hero = protagonist.AddComponent<ProtagonistCtrl>();
        hero.rbody2D = protagonist.AddComponent<Rigidbody2D>();
        // This collider keeps its default size, unlike the sized blocks. The sprite lives on the
        // Body child.
        protagonist.AddComponent<BoxCollider2D>();
        hero.anim = protagonist.AddComponent<Animator>();
        Sprite("Body", protagonist, 0, 0);
        game.protagonistCtrl = hero;

        GameObject canvas = Obj("Canvas", null, 0, 0);
        game.protagonistHp = Obj("ProtagonistHp", canvas, -480, 320);
        hero.virtualHpImage = Picture("VirtualHpImage", game.protagonistHp, 0, 0);
        hero.hpImage = Picture("HpImage", game.protagonistHp, 0, 0);
        game.gameTimerText = Label("GameTimerText", canvas, 0, 0, "");
        game.settingPanel = Hidden(Obj("SettingPanel", canvas, 0, 0));
        // Opening and resuming share OnSettingBtn, passing true and false. ResumeBtn and ExitBtn
        // sit inside the hidden settings panel.
        Btn("SettingBtn", canvas, 560, 320, () => game.OnSettingBtn(true));
        Btn("ResumeBtn", game.settingPanel, 0, 60, () => game.OnSettingBtn(false));
        Btn("ExitBtn", game.settingPanel, 0, -60, game.OnExitBtn);

        game.remoteObj = Obj("Remote", canvas, 0, 0);
        game.remoteWalk = Obj("RemoteWalk", game.remoteObj, -480, -300);
        game.walkSlider = Obj("WalkSlider", game.remoteWalk, 0, 0).AddComponent<Slider>();
        // Every value change calls OnWalkSliderDown and drops the value itself. Letting go is
        // reported separately by the PointerUp entry below, which the release command fires.
        game.walkSlider.onValueChanged.AddListener((value) => game.OnWalkSliderDown());
        EventTrigger.Entry release = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        release.callback.AddListener((eventData) => game.OnWalkSliderUp());
        game.walkSlider.gameObject.AddComponent<EventTrigger>().triggers.Add(release);
        game.remoteJump = Obj("RemoteJump", game.remoteObj, 480, -300);
        Btn("JumpBtn", game.remoteJump, 0, 0, game.OnJumpBtn);
        game.remoteFireBtn = Btn("FireBtn", game.remoteObj, 300, -500, game.OnFireBtn);
        // Btn returns the Button, so its object is hidden in a separate step.
        Hidden(game.remoteFireBtn.gameObject);
        Picture("BulletIcon", game.remoteFireBtn.gameObject, 0, 0);
        game.fireCDBlack = Picture("FireCDBlack", game.remoteFireBtn.gameObject, 0, 0);
        // A fill of zero starts the cooldown overlay empty.
        game.fireCDBlack.fillAmount = 0;

        // The result panel starts hidden. Its three buttons call GameController; ResultCtrl only
        // holds references to them.
        GameObject result = Hidden(Obj("Result", canvas, 0, 0));
        game.resultCtrl = result.AddComponent<ResultCtrl>();
        game.resultCtrl.contentText = Label("ContentText", result, 0, 100, "");
        game.resultCtrl.menuBtn = Btn("MenuBtn", result, -200, -100, game.OnMenuBtn);
        game.resultCtrl.nextBtn = Btn("NextBtn", result, 0, -100, game.OnNextBtn);
        game.resultCtrl.againBtn = Btn("AgainBtn", result, 200, -100, game.OnAgain);
    }

    /// <summary>A stage root with its script, a floor under the protagonist's place and a deadly edge on the left.</summary>
    static T Stage<T>(string name, eBullet bullet, float mapWidth, float mapHeight, bool isShowHp) where T : StageBase, new()
    {
        T stage = new GameObject(name).AddComponent<T>();
        stage.bullet = bullet;
        stage.mapWidth = mapWidth;
        stage.mapHeight = mapHeight;
        stage.isShowProtagontHp = isShowHp;
        // The death zone is 1 wide and 40 tall at x -15, covering y -20 to 20.
        Trigger(Block("DeathZone", stage.gameObject, -15, 0, 1, 40, "Death"));
        return stage;
    }

    static GameObject PlainStage(int number)
    {
        // Every story stage except 2 and 20 gets this same layout, with General bullets and a 20
        // by 4 map. Only the object name follows the number.
        StageBase stage = Stage<StageBase>("Stage_" + number, eBullet.General, 20, 4, true);
        GameObject root = stage.gameObject;
        // The floor spans x -11 to 0 and the ice floor x 0 to 6, both with their top at y -3.25.
        Block("Floor", root, -5.5f, -4, 11, 1.5f, "Floor");
        Block("IceFloor", root, 3, -4, 6, 1.5f, "Floor").AddComponent<IceFloorCtrl>();
        MoveCtrl platform = Obj("MovingPlatform", root, 7.5f, 0).AddComponent<MoveCtrl>();
        // The collider sits on the Body child, which MoveCtrl receives as bodyTrans. The
        // MovingPlatform object itself has no collider.
        platform.bodyTrans = Block("Body", platform.gameObject, 0, 0, 3, 1.5f, "Floor").transform;
        platform.isGameStartMove = true;
        platform.isMove = true;
        platform.moveDirection = MoveDirectionEnum.Right;
        platform.distance = 2;
        platform.speed = 1;
        platform.endStopTime = 1;
        MoveCtrl windmill = Obj("Windmill", root, 3, 2).AddComponent<MoveCtrl>();
        windmill.bodyTrans = Block("Body", windmill.gameObject, 0, 0, 3, 0.5f, "Floor").transform;
        windmill.isGameStartMove = true;
        windmill.isRotate = true;
        windmill.rotateSpped = 2;
        Block("Floor2", root, 14, -4, 16, 1.5f, "Floor");
        // Box() also builds the standalone "Battle/Prefab/Obstacle/Box" prefab, so it is made
        // without a parent. Here it is attached first and then placed in local coordinates.
        GameObject box = Box();
        box.transform.SetParent(root.transform, false);
        box.transform.localPosition = new Vector3(-3, -2.8f);

        GameObject gate = Block("Gate", root, 14, -1, 1, 3, "Untagged");
        // The switch is a trigger, so it does not block movement. Its switchSR is the renderer
        // that Block already added.
        SwitchBtnCtrl switchCtrl = Trigger(Block("SwitchBtn", root, 12, -3, 1, 0.5f, "Untagged")).AddComponent<SwitchBtnCtrl>();
        switchCtrl.switchSR = switchCtrl.GetComponent<SpriteRenderer>();
        // The single entry targets the gate, which starts at (14, -1) unrotated, and gives it (14,
        // 2) and 90 degrees about z.
        switchCtrl.switchBtn = new SSwitchBtn[]
        {
            new SSwitchBtn { targetTrans = gate.transform, targetPos = new Vector3(14, 2), targetRotate = new Vector3(0, 0, 90), speed = 3, rotateSpeed = 90 },
        };
        CloudCtrl cloud = Sprite("Cloud", root, 7, 4).AddComponent<CloudCtrl>();
        cloud.speed = 0.5f;
        cloud.isThunder = true;
        cloud.thunderStartTime = 30;
        cloud.thunderDelayTime = 5;
        Trigger(Block("VictoryDoor", root, 16, -2.8f, 1, 2, "VictoryDoor"));
        return root;
    }

    static GameObject BossStage()
    {
        // The object is named "Stage_2" to match the story path it is registered under. This stage
        // uses Thunder bullets and a 10 by 4 map.
        StageBaseBoss stage = Stage<StageBaseBoss>("Stage_2", eBullet.Thunder, 10, 4, true);
        GameObject root = stage.gameObject;
        Block("Floor", root, -2, -4, 24, 1.5f, "Floor");
        GameObject walls = Block("Walls", root, 10, 0, 2, 10, "Untagged");
        walls.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        WallsCtrl wallsCtrl = walls.AddComponent<WallsCtrl>();
        wallsCtrl.enemyEnum = eEnemy.Walls;
        wallsCtrl.bullet = eBullet.General;
        wallsCtrl.attackTime = 3;
        // The three Borehole_n points hang under the walls' Body sprite, at x 1 and heights 2.8, 0
        // and -2. Each Gather child starts at zero scale, and none of them has a controller.
        GameObject boreholeRoot = Obj("BoreholeRoot", Sprite("Body", walls, 0, 0), 0, 0);
        float[] heights = { 2.8f, 0, -2 };
        for (int i = 0; i < heights.Length; i++)
        {
            Obj("Gather", Obj("Borehole_" + (i + 1), boreholeRoot, 1, heights[i]), 0, 0).transform.localScale = Vector3.zero;
        }
        // The separate Borehole at x -12 is its own enemy with a BoreholeCtrl, with attackTime 4
        // against the walls' 3.
        GameObject borehole = Block("Borehole", root, -12, -2.8f, 1, 1, "Untagged");
        Sprite("Body", borehole, 0, 0);
        BoreholeCtrl boreholeCtrl = borehole.AddComponent<BoreholeCtrl>();
        boreholeCtrl.enemyEnum = eEnemy.Borehole;
        boreholeCtrl.bullet = eBullet.General;
        boreholeCtrl.attackTime = 4;
        stage.isBossDeathVictory = true;
        stage.bossTarget = wallsCtrl;
        // The boss hp bar starts hidden under the stage's own Canvas object, at y 520.
        stage.hpBarRT = (RectTransform)Hidden(Obj("BossHp", Obj("Canvas", root, 0, 0), 0, 520)).transform;
        stage.virtualHpImage = Picture("VirtualHpImage", stage.hpBarRT.gameObject, 0, 0);
        stage.hpImage = Picture("HpImage", stage.hpBarRT.gameObject, 0, 0);
        return root;
    }

    static GameObject TimedStage()
    {
        StoryStage_20 stage = Stage<StoryStage_20>("Stage_20", eBullet.Laser, 10, 4, true);
        GameObject root = stage.gameObject;
        Block("Floor", root, -2, -4, 24, 1.5f, "Floor");
        stage.victoryDoorTime = 10;
        // The victory door starts hidden, and victoryDoorTime is set to 10 beside it.
        stage.victoryDoor = Hidden(Trigger(Block("VictoryDoor", root, -4, -2.8f, 1, 2, "VictoryDoor")));
        stage.timePanelRT = (RectTransform)Obj("TimePanel", Obj("Canvas", root, 0, 0), 0, 440).transform;
        stage.timeText = Label("TimeText", stage.timePanelRT.gameObject, 0, 0, "");
        return root;
    }

    static GameObject DropStage()
    {
        // This stage has no bullet kind and no protagonist hp bar. Its floor is 40 wide, spanning
        // x -20 to 20.
        EndlessStage_1 stage = Stage<EndlessStage_1>("Stage_1", eBullet.None, 10, 3, false);
        GameObject root = stage.gameObject;
        Block("Floor", root, 0, -4, 40, 1.5f, "Floor");
        stage.scoreText = Label("ScoreText", Obj("Canvas", root, 0, 0), 0, 320, "");
        stage.dropSpeed = 3;
        stage.dropMax = 2;
        stage.dropTime = 2;
        stage.addSpeedTime = 5;
        stage.addSpeedC = 1.2f;
        stage.addSpeedMax = 8;
        stage.boxTime = 5;
        return root;
    }

    static GameObject RunningStage()
    {
        EndlessStage_2 stage = Stage<EndlessStage_2>("Stage_2", eBullet.None, 0, 0, false);
        GameObject root = stage.gameObject;
        stage.moveObjectTrans = Obj("MoveObject", root, 0, 0).transform;
        // The floor is a child of MoveObject, so moving that transform carries the floor with it.
        Block("Floor", stage.moveObjectTrans.gameObject, 0, -4, 80, 1.5f, "Floor");
        GameObject canvas = Obj("Canvas", root, 0, 0);
        stage.scoreText = Label("ScoreText", canvas, 0, 320, "");
        // SlowBtn is only an Image with no Button, so "click SlowBtn" reports that it is not an
        // interactable button.
        Picture("SlowBtn", canvas, -480, -300);
        // SpikedPillar is registered later in Register than this builder. So this load finds it
        // only if the builder runs after Register has finished.
        GameObject pillar = Resources.Load<GameObject>("Battle/Prefab/Obstacle/SpikedPillar");
        // Both slots hold the same pillar prefab.
        stage.obstaclePrefab = new GameObject[] { pillar, pillar };
        stage.isObatacleLoop = true;
        stage.addSpeedTime = 3;
        stage.addSpeedValue = 1.2f;
        return root;
    }

    static GameObject Bullet(eBullet kind)
    {
        // Bullets are 0.5 by 0.5 triggers named like "ThunderBullet", and they carry their kind on
        // BulletBase.
        GameObject go = Trigger(Block(kind + "Bullet", null, 0, 0, 0.5f, 0.5f, "Untagged"));
        go.AddComponent<BulletBase>().bullet = kind;
        return go;
    }

    static GameObject DeathEffect(string name)
    {
        GameObject go = Obj(name, null, 0, 0);
        // Both death effects get six Piece sprites at the origin; only the object name differs.
        for (int i = 0; i < 6; i++)
        {
            Sprite("Piece", go, 0, 0);
        }
        go.AddComponent<DeathEffectCtrl>();
        return go;
    }

    static GameObject Box()
    {
        // The root carries the collider, the "Box" tag and a Rigidbody2D of the default dynamic
        // type, so gravity and collisions move it.
        GameObject go = Block("Box", null, 0, 0, 1, 1, "Box");
        Sprite("Body", go, 0, 0);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCtrl>();
        return go;
    }

    /// <summary>A low spiked block under the root that the running stage places at height 0.</summary>
    static GameObject SpikedPillar()
    {
        GameObject go = Obj("SpikedPillar", null, 0, 0);
        // The spike is centred at y -2.5 and is 1.5 tall, so its bottom is at -3.25. That matches
        // the top of the 1.5-tall floor blocks placed at y -4.
        Trigger(Block("Spiked", go, 0, -2.5f, 1, 1.5f, "Spiked"));
        return go;
    }

    static GameObject CloudThunder()
    {
        GameObject go = Obj("CloudThunder", null, 0, 0);
        // A kinematic body is not moved by gravity or forces. The Body child below is a 1.5 by 1.6
        // trigger.
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        ThunderCtrl thunder = go.AddComponent<ThunderCtrl>();
        thunder.body = Trigger(Block("Body", go, 0, 0, 1.5f, 1.6f, "Untagged"));
        thunder.bodySR = thunder.body.GetComponent<SpriteRenderer>();
        return go;
    }
}
