/*
 * Builds the Main scene in code. Register hands Build to SceneManager under that name, and Build
 * creates the objects the game scripts expect and fills their fields as an inspector would. Build
 * makes the managers' object and the pool first. It then makes the two cameras for CarmerMgr,
 * three house groups spaced along -x whose SpawnCar and Animation go into HouseMgr's arrays, and a
 * canvas holding every UI panel. Panels and guide steps start inactive and are later found by name
 * or by child index, so the names and creation order here are part of the contract. Last, ten car
 * prefabs and the floating money text are registered with Resources under the paths the game
 * loads.
 */
using PathologicalGames;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's scene file "Main" and the prefab files: builds in code the objects the
/// scripts bind, look up or reach by index, with their inspector values, and registers the
/// prefabs that the code loads.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Houses are 11.74 units apart along -x, as HouseMgr and CarmerMgr assume.
    /// </summary>
    private const float HouseSpacing = -11.74f;

    /// <summary>
    /// The two lanes run along x in front of the house (toward the camera, at -z).
    /// </summary>
    private const float LaneZ_1 = -2.5f;
    /// <summary>
    /// Lane 2 lies 1.5 units nearer the camera than lane 1. The cash and stop triggers sit at their
    /// midpoint, z = (-2.5 + -4) / 2 = -3.25, and reach both lanes.
    /// </summary>
    private const float LaneZ_2 = -4f;
    /// <summary>
    /// Each lane runs from x -4.5 to 4.5 in its group, 9 units, which is less than the 11.74
    /// spacing. Group 1 spans -4.5 to 4.5 and group 2 spans -16.24 to -7.24, so the lanes and
    /// triggers of neighbouring groups never overlap.
    /// </summary>
    private const float LaneHalfLength = 4.5f;

    /// <summary>
    /// Passes Build as a delegate rather than calling it, so this call creates no object; the
    /// objects appear only when Build is run for the name Main.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Main", Build);
    }

    private static void Build()
    {
        // The managers' object comes first, so its Awake runs first.
        GameObject managers = new GameObject("GameManager");
        GameManager gameManager = managers.AddComponent<GameManager>();
        managers.AddComponent<DataMgr>();
        HouseMgr houseMgr = managers.AddComponent<HouseMgr>();
        CarmerMgr carmerMgr = managers.AddComponent<CarmerMgr>();
        UIPanelManager panelManager = managers.AddComponent<UIPanelManager>();
        managers.AddComponent<SpawnMgr>();
        managers.AddComponent<ADController>();
        managers.AddComponent<ADMgr>();
        // The AudioSource is added before MusicController, whose Awake fetches it with
        // GetComponent. AddComponent on an active object runs Awake at once, so the reverse order
        // would leave MusicController without a source.
        managers.AddComponent<AudioSource>();
        managers.AddComponent<MusicController>();
        GMTools tools = managers.AddComponent<GMTools>();

        new GameObject("PoolMgr").AddComponent<SpawnPool>();

        // Both cameras go straight into CarmerMgr's fields rather than being looked up. The main
        // one also carries the MainCamera tag, so Camera.main finds it.
        carmerMgr.MainCamera = BuildMainCamera();
        carmerMgr.RenderCamer = BuildRenderCamera();

        // Each type's enum value becomes that house's SpawnCar.HouseIndex, and the array order
        // sets the group order: Father_01 gets group 1 at x 0.
        HouseType[] houseTypes = { HouseType.Father_01, HouseType.Father_02, HouseType.Father_03 };
        houseMgr.HouseTrans = new SpawnCar[houseTypes.Length];
        houseMgr.HouseAnima = new Animation[houseTypes.Length];
        for (int i = 0; i < houseTypes.Length; i++)
        {
            houseMgr.HouseTrans[i] = BuildHouse(i, houseTypes[i]);
            // This is the Animation that BuildHouse put on the same object as HouseTrans[i], so
            // the two arrays stay index-aligned.
            houseMgr.HouseAnima[i] = houseMgr.HouseTrans[i].GetComponent<Animation>();
        }
        // HouseTrans[0] is House_1, whose parent is HouseGroup_1 at x 0, so the stop trigger is
        // placed in that group's coordinates. This line must run after the loop that builds the
        // houses.
        gameManager.StopGoldCarGo = BuildStopGoldCar(houseMgr.HouseTrans[0].transform.parent);

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        // A 1080 by 1920 portrait size; the guide root copies it so its full-screen children line
        // up.
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        // ShowUI finds panels with UIRoot.Find(id.ToString()), which searches only direct children
        // by name. Every panel below is therefore built straight under this canvas and named
        // exactly after its UiId.
        panelManager.UIRoot = canvas.transform;

        BuildMainView(canvas.transform);
        BuildGoldCarDialog(canvas.transform);
        BuildHouseLevelUpDialog(canvas.transform);
        BuildNetWarningDialog(canvas.transform);
        BuildOfflineDialog(canvas.transform);
        BuildPlayerLevelUpView(canvas.transform);
        BuildSuperStarDialog(canvas.transform);
        // Only the guide's root is handed to GameManager; the steps inside it are reached through
        // the Guid component's fields.
        gameManager.GuidGO = BuildGuid(canvas.transform);
        // The cheat panel is built last among the UI. As a later sibling it draws over the earlier
        // panels until ShowUI moves a panel to the end.
        BuildGMTools(canvas.transform, tools);

        for (int i = 1; i <= 9; i++)
        {
            // Gives two-digit names: i = 3 yields Car_03 and the path Prefabs/Car/Car_03. The
            // format adds a fixed 0, so i must stay at 9 or below to keep two digits.
            string name = string.Format("Car_0{0}", i);
            Resources.AddAsset("Prefabs/Car/" + name, BuildCar(name, false));
        }
        // The gold car is the only prefab built with isGold true, which gives it the GoldCar tag
        // and the slow-down sign.
        Resources.AddAsset("Prefabs/Car/Gold", BuildCar("Gold", true));
        Resources.AddAsset("Prefabs/Other/MoneyText", BuildMoneyText());
    }

    #region World

    /// <summary>
    /// In front of and above the first house, pitched down at it with no yaw: its right is +x, so
    /// the next houses lie to the left.
    /// </summary>
    private static Camera BuildMainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        // Seven units up and twelve back. With the 30 degree pitch below, the view axis drops 7
        // units over 7 / tan 30 ≈ 12.1 units of z, so it meets the ground near z 0.1, at the first
        // house's base.
        go.transform.position = new Vector3(0, 7, -12);
        go.transform.rotation = Quaternion.Euler(30, 0, 0);
        Camera camera = go.AddComponent<Camera>();
        // Perspective with a 60 degree vertical field of view, unlike the orthographic render
        // camera.
        camera.orthographic = false;
        camera.fieldOfView = 60;
        return camera;
    }

    /// <summary>
    /// Frames the house being built; HouseMgr sets its size and height.
    /// </summary>
    private static Camera BuildRenderCamera()
    {
        GameObject go = new GameObject("Render Camera");
        // Centred on x 0 like the first house and 10 units in front of it; with no rotation set it
        // looks along +z.
        go.transform.position = new Vector3(0, 1.37f, -10);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        // A half-height of 1.9 centred at y 1.37 shows y -0.53 to 3.27, or 3.8 units, which covers
        // the 3-unit-tall house box. These are only starting values.
        camera.orthographicSize = 1.9f;
        return camera;
    }

    /// <summary>
    /// A house group: [0] the house with its parts, [1] the effects by HouseMgr.Start's paths, then
    /// the two lanes and the triggers.
    /// </summary>
    private static SpawnCar BuildHouse(int index, HouseType houseType)
    {
        GameObject group = new GameObject(string.Format("HouseGroup_{0}", index + 1));
        // Group i sits at x = i * -11.74: index 0 at 0, index 1 at -11.74, index 2 at -23.48.
        // Everything else in the group is placed relative to it.
        group.transform.position = new Vector3(index * HouseSpacing, 0, 0);

        GameObject house = World(string.Format("House_{0}", index + 1), group.transform, Vector3.zero);
        // Unity throws when a tag is not defined in the project, and that holds for every tag set
        // in this file: House, Cash, Destory, StopGoldCar and GoldCar.
        house.tag = "House";
        // Tall enough that a tap at its middle passes above the cars on the lanes.
        BoxCollider box = house.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1.5f, 0);
        // The box spans y 0 to 3, x -2 to 2 and z -1.5 to 1.5. It ends a unit short of lane 1 at z
        // -2.5, so it does not cover the lanes.
        box.size = new Vector3(4, 3, 3);
        house.AddComponent<Animation>();
        SpawnCar spawnCar = house.AddComponent<SpawnCar>();
        // The index comes from the HouseType enum's value, not from the loop position passed in as
        // index.
        spawnCar.HouseIndex = (int)houseType;
        // i runs from 0 to 10 inclusive, giving eleven parts, Part_0 to Part_10, all under the
        // house.
        for (int i = 0; i <= 10; i++)
        {
            GameObject part = World(string.Format("Part_{0}", i), house.transform, Vector3.zero);
            // Part_0 is the base that bounces on a tap (RecordHouseAnim.txt holds its position).
            if (i == 0)
            {
                part.layer = 9;
            }
            // Every part, and then the house itself, starts inactive; nothing in Build turns them
            // on.
            part.SetActive(false);
        }
        house.SetActive(false);

        // Effects is created right after the house, so it is the group's child [1], with the house
        // at [0].
        Transform effects = World("Effects", group.transform, Vector3.zero).transform;
        World("LevelUp_AnyLevel", effects, Vector3.zero).SetActive(false);
        World("LevelUp_10", effects, Vector3.zero).SetActive(false);
        // Each name becomes a chain Effects/<name>/Holder/Effect/Particle, for example
        // Effects/CashMoney/Holder/Effect/Particle, with the ParticleSystem only on the last node.
        // Every effect is therefore reached at the same depth.
        string[] particles = { "SpeedLevelUp", "GainLevelUp", "CarTimeRate", "FameLevelUp", "PopUp", "HouseWithGoldCar", "HouseSpeed", "CashMoney" };
        for (int i = 0; i < particles.Length; i++)
        {
            Transform holder = World(particles[i], effects, Vector3.zero).transform;
            Transform effect = World("Effect", World("Holder", holder, Vector3.zero).transform, Vector3.zero).transform;
            World("Particle", effect, Vector3.zero).AddComponent<ParticleSystem>();
        }

        // Lane 1's waypoints run from x 4.5 to -4.5 and lane 2's from -4.5 to 4.5, so the two
        // lanes list their ends in opposite orders. The lanes are the group's children [2] and
        // [3].
        spawnCar.PathManager1 = BuildLane("Lane_1", group.transform, LaneZ_1, LaneHalfLength, -LaneHalfLength);
        spawnCar.PathManager2 = BuildLane("Lane_2", group.transform, LaneZ_2, -LaneHalfLength, LaneHalfLength);
        // The cash trigger is 0.5 wide at x 0 and 3 deep around z -3.25, covering z -4.75 to
        // -1.75, so both lanes pass through it at the middle of their run.
        Trigger("Cash", "Cash", group.transform, new Vector3(0, 0.5f, (LaneZ_1 + LaneZ_2) / 2), new Vector3(0.5f, 1, 3));
        // Each Destory trigger is a one-unit cube at the end of its lane: x -4.5 on lane 1 and x
        // 4.5 on lane 2.
        Trigger("Destory_1", "Destory", group.transform, new Vector3(-LaneHalfLength, 0.5f, LaneZ_1), Vector3.one);
        Trigger("Destory_2", "Destory", group.transform, new Vector3(LaneHalfLength, 0.5f, LaneZ_2), Vector3.one);
        return spawnCar;
    }

    /// <summary>
    /// A straight lane along x from fromX to toX (local to the house group).
    /// </summary>
    private static PathManager BuildLane(string name, Transform group, float z, float fromX, float toX)
    {
        // The lane object sits at the group's origin, so the waypoints' local positions equal
        // group coordinates.
        GameObject lane = World(name, group, Vector3.zero);
        PathManager path = lane.AddComponent<PathManager>();
        path.waypoints = new Transform[]
        {
            World("Waypoint_0", lane.transform, new Vector3(fromX, 0, z)).transform,
            World("Waypoint_1", lane.transform, new Vector3(toX, 0, z)).transform
        };
        return path;
    }

    /// <summary>
    /// Across both lanes of the first house, 2.5 units to the right of its cash trigger: before it
    /// for a car on lane 1, which drives toward -x.
    /// </summary>
    private static GameObject BuildStopGoldCar(Transform group)
    {
        // Placed at group x 2.5 and z -3.25, with the same 0.5 by 1 by 3 size as the cash trigger,
        // so it also spans both lanes.
        GameObject stop = Trigger("StopGoldCar", "StopGoldCar", group, new Vector3(2.5f, 0.5f, (LaneZ_1 + LaneZ_2) / 2), new Vector3(0.5f, 1, 3)).gameObject;
        // It is built inactive and only returned; Build stores it in GameManager.StopGoldCarGo.
        stop.SetActive(false);
        return stop;
    }

    /// <summary>
    /// Places a BoxCollider trigger of the given size under parent. The box centre stays at the
    /// object's origin, so localPosition is the trigger's centre.
    /// </summary>
    private static BoxCollider Trigger(string name, string tag, Transform parent, Vector3 localPosition, Vector3 size)
    {
        GameObject go = World(name, parent, localPosition);
        go.tag = tag;
        BoxCollider box = go.AddComponent<BoxCollider>();
        // As a trigger, the box reports overlaps instead of blocking what enters it.
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    #endregion

    #region UI

    /// <summary>
    /// Every reference UI_MainView uses is set here. Its OnInit adds listeners to the four buttons,
    /// which would throw on a null one.
    /// </summary>
    private static void BuildMainView(Transform canvas)
    {
        GameObject panel = Panel("MainView", canvas);
        UI_MainView view = panel.AddComponent<UI_MainView>();
        view.GoldText = AddText("GoldText", panel.transform);
        view.TimeLevelText = AddText("TimeLevelText", panel.transform);
        view.ExpImage = Ui("ExpImage", panel.transform).AddComponent<Image>();
        view.HouseNameText = AddText("HouseNameText", panel.transform);

        view.HouseLevelUpBtn = AddButton("HouseLevelUpBtn", panel.transform);
        view.HouseLevelText = AddText("HouseLevelText", view.HouseLevelUpBtn.transform);
        view.HouseCostText = AddText("HouseCostText", view.HouseLevelUpBtn.transform);
        view.HouseLockGo = Ui("HouseLockGo", view.HouseLevelUpBtn.transform);

        view.GainLevelUpBtn = AddButton("GainLevelUpBtn", panel.transform);
        view.GainLevelText = AddText("GainLevelText", view.GainLevelUpBtn.transform);
        view.GainCostText = AddText("GainCostText", view.GainLevelUpBtn.transform);

        view.TimeLevelUpBtn = AddButton("TimeLevelUpBtn", panel.transform);
        view.SuperStarBtn = AddButton("SuperStarBtn", panel.transform);
        view.SuperStarCar = Ui("SuperStarCar", panel.transform);
        view.SuperStarCar.AddComponent<Image>();
        // Seconds for InvokSuperStar: 60 before an ordinary star button and 120 while a star's car
        // is on show. They repeat the field defaults.
        view.SuperStarTime = 60;
        view.SuperStarCarTime = 120;
    }

    private static void BuildGoldCarDialog(Transform canvas)
    {
        GameObject panel = Panel("Gold_car_Dialog", canvas);
        // A 60% opaque black backdrop over the whole panel; the dialog's text and buttons sit in
        // the BG child.
        panel.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        UI_Gold_Car_Dialog dialog = panel.AddComponent<UI_Gold_Car_Dialog>();
        Transform box = Ui("BG", panel.transform).transform;
        dialog.DesText = AddText("DesText", box);
        dialog.CollectButton = AddButton("Gold_car_Dialog_CollectButton", box);
        dialog.DoubleButton = AddButton("DoubleButton", box);
    }

    /// <summary>
    /// The whole panel is the button that moves on to the next house.
    /// </summary>
    private static void BuildHouseLevelUpDialog(Transform canvas)
    {
        GameObject panel = Panel("house_Level_up_Dialog", canvas);
        panel.AddComponent<Button>();
        panel.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        panel.AddComponent<UI_House_Level_Up>();
        Ui("BG", panel.transform);
    }

    private static void BuildNetWarningDialog(Transform canvas)
    {
        GameObject panel = Panel("NetWarning_Dialog", canvas);
        panel.AddComponent<UI_NetWarning>();
        // The text is filled in here, and UI_NetWarning is given no field for it.
        AddText("Text", panel.transform).text = "No network";
    }

    private static void BuildOfflineDialog(Transform canvas)
    {
        GameObject panel = Panel("Offline_Dialog", canvas);
        panel.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        UI_OffineDialog dialog = panel.AddComponent<UI_OffineDialog>();
        Transform box = Ui("BG", panel.transform).transform;
        dialog.MoneyText = AddText("MoneyText", box);
        dialog.CollectButton = AddButton("Offline_Dialog_CollectButton", box);
        dialog.DoubleCollectButton = AddButton("DoubleCollectButton", box);
    }

    /// <summary>
    /// Its buttons are wired here, as the inspector would.
    /// </summary>
    private static void BuildPlayerLevelUpView(Transform canvas)
    {
        GameObject panel = Panel("Player_Level_up_View", canvas);
        UI_Player_LevelUp view = panel.AddComponent<UI_Player_LevelUp>();
        view.CollectText = AddText("CollectText", panel.transform);
        // This collect button is kept only through its listener, while DoubButton is also stored
        // in a field.
        AddButton("Player_Level_up_View_CollectButton", panel.transform).onClick.AddListener(view.OnCollectClick);
        view.DoubButton = AddButton("DoubButton", panel.transform);
        view.DoubButton.onClick.AddListener(view.OnDoubleClick);
    }

    /// <summary>
    /// The panel is the close button; its box holds DesText at [1], GoldText at [3] and Icon at
    /// [5], as OnInit reaches them.
    /// </summary>
    private static void BuildSuperStarDialog(Transform canvas)
    {
        GameObject panel = Panel("Super_star_Dialog", canvas);
        panel.AddComponent<Button>();
        panel.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        UI_Super_Star_Dialog dialog = panel.AddComponent<UI_Super_Star_Dialog>();
        Transform box = Ui("BG", panel.transform).transform;
        // Title, Coin and IconBG only hold places so that DesText, GoldText and Icon land at child
        // indexes 1, 3 and 5. Adding or moving a child before them shifts those indexes.
        Ui("Title", box);
        AddText("DesText", box);
        Ui("Coin", box);
        AddText("GoldText", box);
        Ui("IconBG", box);
        Ui("Icon", box).AddComponent<Image>();

        // The two states are stored in fields, so nothing relies on their positions [6] and [7]
        // after Icon.
        dialog.State_01 = Ui("State_01", box).transform;
        dialog.State_01_CollectBtn = AddButton("State_01_CollectBtn", dialog.State_01);
        dialog.State_02 = Ui("State_02", box).transform;
        dialog.State_02_CollectBtn = AddButton("State_02_CollectBtn", dialog.State_02);
        dialog.State_02_Double_CollectBtn = AddButton("State_02_Double_CollectBtn", dialog.State_02);
    }

    /// <summary>
    /// The first-run guide: inactive until GameManager shows it; every step starts hidden and is
    /// shown by Guid.
    /// </summary>
    private static GameObject BuildGuid(Transform canvas)
    {
        GameObject go = Ui("Guid", canvas);
        // Sized like the canvas so the guide covers the whole screen.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        Guid guid = go.AddComponent<Guid>();
        Ui("BG", go.transform);

        Button guid01 = AddButton("Guid_01", go.transform);
        guid01.onClick.AddListener(guid.OnGuidClick);
        guid01.gameObject.SetActive(false);
        guid.Guid_01 = guid01.transform;

        guid.Guid_02 = Hidden(Ui("Guid_02", go.transform));
        Button cell02 = AddButton("Guid_02_Cell", guid.Guid_02);
        cell02.onClick.AddListener(guid.Guid_02_HouseLevel);
        guid.HouseLevelText = AddText("HouseLevelText", cell02.transform);
        guid.HouseCostText = AddText("HouseCostText", cell02.transform);
        // Each step and its cell are both built hidden, so a step shows only once both are active.
        guid.Guid_02_Cell = Hidden(cell02.gameObject);
        guid.Guid_02_Arrow = Hidden(Ui("Guid_02_Arrow", guid.Guid_02));

        guid.Guid_03 = Hidden(Ui("Guid_03", go.transform));
        Button cell03 = AddButton("Guid_03_Cell", guid.Guid_03);
        cell03.onClick.AddListener(guid.OnGainLevelUp_Click);
        guid.GainLevelText = AddText("GainLevelText", cell03.transform);
        guid.GainCostText = AddText("GainCostText", cell03.transform);
        guid.Guid_03_Cell = Hidden(cell03.gameObject);
        guid.Guid_03_Arrow = Hidden(Ui("Guid_03_Arrow", guid.Guid_03));

        guid.Guid_04 = Hidden(Ui("Guid_04", go.transform));
        Button levelUp = AddButton("LevelUp_Btn", guid.Guid_04);
        levelUp.onClick.AddListener(guid.OnPlayerLevel_Up_Click);
        guid.LevelUp_Btn = Hidden(levelUp.gameObject);

        // The arrow over the first house that the tap-house step shows.
        GameObject arrow = new GameObject("ThreeD_Arrow");
        // At world (0, 4, 0), one unit above the top of the first house's 3-unit box. It is a
        // world object, not a child of the canvas.
        arrow.transform.position = new Vector3(0, 4, 0);
        CommonRotate rotate = arrow.AddComponent<CommonRotate>();
        rotate.Axis = Vector3.up;
        rotate.Speed = 90;
        arrow.SetActive(false);
        guid.ThreeD_Arrow = arrow;

        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The cheat panel: one button per GMTools method, named after it.
    /// </summary>
    private static void BuildGMTools(Transform canvas, GMTools tools)
    {
        // Built with Ui rather than Panel, so it is active from the start. Having no UIBase, it is
        // never shown or hidden by UIPanelManager.
        Transform panel = Ui("GMTools", canvas).transform;
        AddButton("ResetPlayerData", panel).onClick.AddListener(tools.ResetPlayerData);
        AddButton("Add_1_TimeLevel", panel).onClick.AddListener(tools.Add_1_TimeLevel);
        AddButton("Add_10_TimeLevel", panel).onClick.AddListener(tools.Add_10_TimeLevel);
        AddButton("M_1_TimeLevel", panel).onClick.AddListener(tools.M_1_TimeLevel);
        AddButton("M_10_TimeLevel", panel).onClick.AddListener(tools.M_10_TimeLevel);
        AddButton("InfiGole", panel).onClick.AddListener(tools.InfiGole);
        AddButton("Add_1_HouseLevel", panel).onClick.AddListener(tools.Add_1_HouseLevel);
    }

    #endregion

    #region Prefabs

    /// <summary>
    /// [0] the food bubble ([0] background, [1] food), [1] the icons ([0] normal and speeded
    /// visual, [1] grey and yellow icon); the gold car also [2] the slow-down sign and [3] its text.
    /// </summary>
    private static GameObject BuildCar(string name, bool isGold)
    {
        GameObject car = new GameObject(name);
        car.AddComponent<Car>();
        car.AddComponent<splineMove>();
        BoxCollider box = car.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.25f, 0);
        // The car box spans y 0 to 0.5 and 0.8 units across, well below the house box's middle at
        // y 1.5.
        box.size = new Vector3(0.8f, 0.5f, 0.8f);

        // The bubble is a RectTransform node under a world object, one unit above the car and
        // turned by LookAtCamera. It is the car's child [0].
        GameObject bubble = Ui("FoodBubble", car.transform);
        bubble.transform.localPosition = new Vector3(0, 1, 0);
        bubble.AddComponent<LookAtCamera>();
        Ui("BG", bubble.transform).AddComponent<Image>();
        Ui("Food", bubble.transform).AddComponent<Image>();

        // Icons is child [1]. Under it, Visual holds Normal and Speeded, and SpeedIcon holds Grey
        // and Yellow, each pair in that order.
        Transform icons = World("Icons", car.transform, Vector3.zero).transform;
        Transform visuals = World("Visual", icons, Vector3.zero).transform;
        World("Normal", visuals, Vector3.zero);
        // Normal and Grey start active while Speeded and Yellow start hidden, so a new car shows
        // its unspeeded look.
        World("Speeded", visuals, Vector3.zero).SetActive(false);
        Transform speedIcons = World("SpeedIcon", icons, Vector3.zero).transform;
        World("Grey", speedIcons, Vector3.zero);
        World("Yellow", speedIcons, Vector3.zero).SetActive(false);

        if (isGold)
        {
            car.tag = "GoldCar";
            // SlowSign becomes child [2] and SlowText child [3] because they are added after
            // Icons.
            World("SlowSign", car.transform, new Vector3(0, 1, 0));
            AddText("SlowText", car.transform).text = "SLOW";
        }
        return car;
    }

    private static GameObject BuildMoneyText()
    {
        // The text ends up at MoneyText/Canvas/Text, where Canvas is only a RectTransform node.
        GameObject moneyText = new GameObject("MoneyText");
        moneyText.AddComponent<AutoDestoryMoneyText>();
        AddText("Text", Ui("Canvas", moneyText.transform).transform);
        return moneyText;
    }

    #endregion

    #region Helpers

    private static GameObject World(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false the new object keeps an identity local transform, so the
        // localPosition set next is measured from the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    private static GameObject Ui(string name, Transform parent)
    {
        // Created with a RectTransform so that it is a UI node. No position is set, so it sits at
        // the parent's origin.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// A UiId panel: inactive until UIPanelManager shows it.
    /// </summary>
    private static GameObject Panel(string name, Transform canvas)
    {
        GameObject panel = Ui(name, canvas);
        panel.SetActive(false);
        return panel;
    }

    private static Transform Hidden(GameObject go)
    {
        // Returns the transform so that one expression can hide a node and store it in a Transform
        // field.
        go.SetActive(false);
        return go.transform;
    }

    private static Text AddText(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Text>();
    }

    private static Button AddButton(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Button>();
    }

    #endregion
}
