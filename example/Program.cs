// The host's part, in place of the gameplay scene: builds the scene's objects in code and wires
// their fields as the scene would, drives frames, and turns typed commands into a player's presses.
using System;
using System.Globalization;
using System.Linq;
using Constant;
using Gameplay;
using Gameplay.GemShop;
using Gameplay.ItemShop;
using Gameplay.Map;
using Gameplay.Spawners;
using Gameplay.TowerShop;
using Message;
using Unit.Bullet;
using Unit.Enemy;
using Unit.Explosion;
using Unit.Item;
using Unit.Tower;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Game
{
    /// <summary>
    /// Seconds per frame for every Engine.Frame call here; `wait` divides its seconds by it, so one
    /// second of waiting is 20 frames.
    /// </summary>
    public const float Step = 0.05f;
    /// <summary>
    /// Popups whose names Hud lists under "shown". They are filled in at the end of Build, in the
    /// order they are printed.
    /// </summary>
    public BasePopup[] popups;
    public EndGameBoard board;
    /// <summary>
    /// The shop popup that BuildShop returns; Hud reads its tabs and texts.
    /// </summary>
    public ShopPopupController shop;

    /// <summary>
    /// The optional first argument is the mission index, read with int.Parse, so a non-number fails
    /// at start; without one, mission 0 is played. The HUD prints once, then once more after each
    /// input line until input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        var game = new Game(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine(game.Hud());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(game.Run(line));
    }

    /// <summary>Plays the mission that the world map chose.</summary>
    public Game(int mission = 0)
    {
        // Stored on the GameData singleton, which outlives scene loads, before the load starts.
        // Build maps Map0 to Map9 to the same map, so indexes 0 to 9 share one layout.
        Singleton<GameData>.Instance.MapId = mission;
        Engine.LoadScene("Gameplay", Build);
        // One frame runs before the constructor returns, so the first HUD already reflects that
        // frame.
        Engine.Frame(Step);
        // Hidden here because BuildTowerOption creates the description box active.
        ActionDescription.Instance.Hide();
    }

    /// <summary>`wait S`, `down X Y`, `drag X Y`, `up`, or the name of a button or tower point to press.</summary>
    public string Run(string command)
    {
        // Empty entries are dropped, so repeated spaces are harmless, and a blank line returns the
        // HUD without running a frame.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return Hud();
        // Parsed with the invariant culture, so "0.5" reads the same under any locale; a missing
        // or non-numeric word throws.
        float Arg(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        // Every command other than wait advances exactly one frame after its input is applied.
        int frames = 1;
        switch (w[0])
        {
            // Rounded to whole frames: `wait 1` runs 20 frames, while `wait 0.02` rounds 0.4 to 0
            // and runs none.
            case "wait": frames = (int)Math.Round(Arg(1) / Step); break;
            // A press sets the position and both the down and held flags; `drag` moves only the
            // position, and `up` clears held and raises up.
            case "down": Input.mousePosition = new Vector3(Arg(1), Arg(2)); Input.mouseDown = Input.mouseHeld = true; break;
            case "drag": Input.mousePosition = new Vector3(Arg(1), Arg(2)); break;
            case "up": Input.mouseHeld = false; Input.mouseUp = true; break;
            default:
                // Matches the exact, case-sensitive name, so `item0` reaches the item bar's button
                // and not the Item0 prefab; where several objects qualify, the first one found
                // wins.
                GameObject target = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == w[0] && (g.GetComponent<Button>() || g.GetComponent<TowerPointController>()));
                // When no target is found, no frame runs.
                if (target == null) return "no " + w[0] + " to press\n" + Hud();
                // A Button takes priority over a tower point on the same object; invoking onClick
                // runs the listeners that Press attached.
                if (target.GetComponent<Button>()) target.GetComponent<Button>().onClick.Invoke();
                else target.GetComponent<TowerPointController>().OnMouseClick();
                break;
        }
        // Frames run after the input, so the returned HUD shows its effect.
        for (int i = 0; i < frames; i++) Engine.Frame(Step);
        return Hud();
    }

    public string Hud()
    {
        UIManager ui = UIManager.Instance;
        // The first line holds the four HUD texts as last written, the gem count from UserData and
        // the active scene's name.
        string hud = $"{ui.textMissionName.text} | {ui.textWaveStatus.text} | health {ui.textHealthStatus.text} | gold {ui.textCrystal.text} | gems {Singleton<UserData>.Instance.Gem} | scene {SceneManager.GetActiveScene().name}";
        // activeInHierarchy makes a tab such as the item shop count only while the shop popup
        // around it is active too; the start-wave button is tested on its own flag.
        hud += "\nshown:" + string.Concat(popups.Where(p => p.gameObject.activeInHierarchy).Select(p => " " + p.name)) + (ui.buttonStartWave.activeSelf ? " startwave" : "");
        // The board line shows its animator state, how many of its three stars are active and its
        // gem text.
        if (board.gameObject.activeSelf)
            hud += $"\nboard: {board.myAnim.state} stars {board.stars.Count(s => s.activeSelf)} gems {board.gemText.text}";
        // The panel line gives the shared range object's x scale when it is shown. It then lists
        // each visible button as name, cost text and icon sprite name, and each visible function
        // with its icon.
        if (TowerOption.instance.gameObject.activeSelf)
            hud += "\npanel:" + (TowerOption.instance.tpc.range.activeSelf ? $" range {TowerOption.instance.tpc.range.transform.localScale.x}" : "") + " " + string.Join(" ", TowerOption.instance.buttons.Where(b => b.gameObject.activeSelf).Select(b => $"{b.name}:{b.cost.text}:{b.icon.sprite.name}")
                .Concat(TowerOption.instance.functions.Where(f => f.gameObject.activeSelf).Select(f => $"{f.name}:{f.icon.sprite.name}")));
        // Instance is checked first because the description object may not be found.
        if (ActionDescription.Instance && ActionDescription.Instance.gameObject.activeSelf)
            hud += $"\ndescription: {ActionDescription.Instance.action.text} {ActionDescription.Instance.range.text} {ActionDescription.Instance.duration.text}";
        // A button whose text box is hidden prints "locked". Only the first button's cover is
        // read, since Build gives all five buttons the same cover object.
        if (ui.moreItem.gameObject.activeSelf)
            hud += "\nitems: " + string.Join(" ", ui.moreItem.itemBtn.Select(b => b.textBox.activeSelf ? b.quantity.text : "locked")) + $" | camera {CameraController.Instance.cameraState}" + (ui.moreItem.itemBtn[0].cover.activeSelf ? " | cover" : "");
        // Every BaseItem found is listed with its position, with "working" added while isActive is
        // set.
        foreach (BaseItem item in Object.FindObjectsOfType<BaseItem>())
            hud += $"\n{item.myName} at {item.transform.position}" + (item.isActive ? " working" : "");
        // Quantities are appended only while the item tab is active, and owned or locked marks
        // only while the tower tab is; a slot reads owned while its "owned" object is active.
        if (shop.gameObject.activeSelf)
            hud += $"\nshop: gems {shop.gemText.text} | {shop.description.text} | " + (shop.itemShop.gameObject.activeSelf ? string.Join(", ", shop.itemShop.items.Select(i => i.currentQuantity.text)) : "")
                + (shop.towerShop.gameObject.activeSelf ? "towers " + string.Join(" ", shop.towerShop.itemSlot.Select(t => t.unlocked.activeSelf ? "owned" : "locked")) : "");
        // Each tower point shows its tower's name and level, adds "building" while isBuild holds,
        // or else shows "empty".
        foreach (TowerPointController point in Object.FindObjectsOfType<TowerPointController>())
            hud += $"\n{point.name}: " + (point.tower ? $"{point.tower.myName} level {point.tower.level}" + (point.isBuild ? " building" : "") : "empty");
        return hud;
    }

    /// <summary>
    /// Sprites carry only a name, which is what Hud prints for icons.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The parent is set first, then the active flag; popups that start hidden pass active false.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Go(name, parent, active).AddComponent<T>();

    /// <summary>
    /// An Image already on the object is reused, otherwise one is added, and it becomes the
    /// button's image. The action is appended to onClick, which Run invokes by the object's name.
    /// </summary>
    static Button Press(GameObject go, UnityAction action)
    {
        Button button = go.AddComponent<Button>();
        button.image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// Wires a BaseButton's virtual OnClick to a new Button on the same object, so Run can press it
    /// by name.
    /// </summary>
    static T Btn<T>(string name, GameObject parent) where T : BaseButton, new()
    {
        T b = Add<T>(name, parent);
        Press(b.gameObject, b.OnClick);
        return b;
    }

    /// <summary>
    /// set configures the fresh object before Engine.Prefab registers it, and the same object is
    /// returned for the spawner lists.
    /// </summary>
    static T Prefab<T>(string name, Action<T> set) where T : Component, new()
    {
        T t = Add<T>(name);
        set(t);
        Engine.Prefab(t.gameObject);
        return t;
    }

    /// <summary>
    /// Damage is 10 per level and reload time is 1 for every tower made here, so the level 2 Archer
    /// deals 20; the single icon sprite is named after the tower.
    /// </summary>
    static T Tower<T>(string name, int id, int level, int branch, int price, float range) where T : BaseTower, new() =>
        Prefab<T>(name, t => { t.myName = name; t.description = name + " tower"; t.id = id; t.level = level; t.branch = branch; t.price = price; t.rangeRadius = range; t.damage = 10 * level; t.reloadTime = 1; t.icon = new[] { Art(name) }; });

    void Build()
    {
        Add<UserDataManager>("userData");
        Add<UnitParameterManager>("parameters");
        Add<MessageManager>("messages");
        Add<Camera>("camera").gameObject.AddComponent<CameraController>();
        UISoundManager sound = Add<UISoundManager>("sound");
        sound.click = Add<AudioSource>("click", sound.gameObject);
        sound.confirm = Add<AudioSource>("confirm", sound.gameObject);
        sound.itemSelect = Add<AudioSource>("itemSelect", sound.gameObject);
        sound.victory = Add<AudioSource>("victory", sound.gameObject);
        sound.defeat = Add<AudioSource>("defeat", sound.gameObject);
        ChangeSceneEffect cloud = Add<ChangeSceneEffect>("cloud");
        cloud.myAnim = cloud.gameObject.AddComponent<Animator>();

        // Prefabs and their pools.
        ArcherTower archer = Tower<ArcherTower>("Archer", 1, 1, 0, 50, 2);
        archer.slowTime = 1;
        LiquidTower liquid = Tower<LiquidTower>("Liquid", 2, 1, 0, 70, 4.5f);
        liquid.timeSlow = 2;
        // Two main tower prefabs with id 0 at level 1, on branches 1 and 2. TowerOption looks up
        // main choices by id, level 1 and branch, so a choice with id 0 and branch 2 resolves to
        // Fortress.
        BaseTower[] mainTowers = { Tower<MainTower>("Castle", 0, 1, 1, 100, 3), Tower<MainTower>("Fortress", 0, 1, 2, 150, 5) };
        // Each main tower gets two names, one for each of the two function buttons; their ids 0
        // and 1 index this array.
        foreach (MainTower m in mainTowers) m.functionName = new[] { "Arrows", "Fire" };
        // Archer exists at levels 1 and 2 under id 1, so upgrading a level 1 Archer finds the
        // level 2 prefab at price 40. The level 2 Archer and Liquid have no next level, so their
        // UPGRADE button shows locked at cost 0. Selling refunds half the price, so 50 gives 25.
        Add<TowerSpawner>("towerSpawner").prefabs = new BaseTower[] { archer, Tower<ArcherTower>("Archer", 1, 2, 0, 40, 3), liquid }.Concat(mainTowers).ToArray();
        Add<EnemySpawner>("enemySpawner").prefabs = new[] { Prefab<EnemyController>("Goblin", e => e.speed = 2), Prefab<EnemyController>("Wolf", e => { e.id = 1; e.speed = 3; }) };
        Add<BulletSpawner>("bulletSpawner").prefabs = new[] { Prefab<BaseBullet>("Arrow", b => { }) };
        Add<ExplosionSpawner>("explosionSpawner").prefabs = new[] { Prefab<BaseExplosion>("Blast", b => { }) };
        // Five items with ids 0 to 4, each priced 50, matching the five item buttons and the five
        // item-shop slots.
        BaseItem[] items = Enumerable.Range(0, 5).Select(i => Prefab<BaseItem>("Item" + i, t => { t.id = i; t.myName = "Item" + i; t.description = "Item" + i + " use"; t.price = 50; t.normalSprite = Art("item"); t.selectedSprite = Art("itemSelected"); })).ToArray();
        Add<ItemSpawner>("itemSpawner").prefabs = items;

        // The map prefab: two lines, a director, a tower point and the main tower point.
        MapController map = Add<MapController>("map");
        map.gameObject.tag = "map";
        // Two lines, each with two nodes running from x -3 to x 3, at y 0 for line0 and y 2 for
        // line1.
        for (int l = 0; l < 2; l++)
        {
            LineController line = Add<LineController>("line" + l, map.gameObject);
            for (int n = 0; n < 2; n++) line.listNode.Add(Go("node" + n, line.gameObject));
            (line.listNode[0].transform.position, line.listNode[1].transform.position) = (new Vector3(-3, 2 * l), new Vector3(3, 2 * l));
            map.ListLine.Add(line);
        }
        map.listDirector = new[] { Add<Director>("director", map.gameObject) };
        // One range object, created hidden, is shared by both points; TowerOption hides it through
        // tpc.range when it closes.
        GameObject range = Go("range", map.gameObject, false);
        TowerPointController point = Add<TowerPointController>("point", map.gameObject);
        point.transform.position = new Vector3(0, 1);
        MainTowerPoint mainPoint = Add<MainTowerPoint>("mainpoint", map.gameObject);
        mainPoint.transform.position = new Vector3(3, 1);
        point.range = mainPoint.range = range;
        // Registered as a prefab only after all its children are in place.
        Engine.Prefab(map.gameObject);
        // Paths Map0 to Map9 all resolve to this one map, so any mission from 0 to 9 loads it.
        for (int i = 0; i < 10; i++) Resources.prefabs[PrefabPath.Map(i)] = map.gameObject;

        // The HUD and its popups.
        UIManager ui = Add<UIManager>("ui");
        GameObject u = ui.gameObject;
        ui.textMissionName = Add<Text>("mission", u);
        ui.textWaveStatus = Add<Text>("wave", u);
        ui.textHealthStatus = Add<Text>("health", u);
        ui.textCrystal = Add<Text>("gold", u);
        ui.buttonPause = Btn<ButtonPauseController>("pause", u);
        ui.buttonPause.spritePause = Art("pause");
        ui.buttonPause.spriteResume = Art("resume");
        StartWaveButtonController start = Btn<StartWaveButtonController>("startwave", u);
        start.goldBonusText = Add<Text>("bonus", start.gameObject);
        start.myAnim = start.gameObject.AddComponent<Animator>();
        ui.buttonStartWave = start.gameObject;
        Btn<ButtonMoreItemController>("moreitem", u);

        // Starts hidden and is also kept in the board field for Hud.
        ui.endGameBoard = board = Add<EndGameBoard>("board", u, false);
        board.myAnim = board.gameObject.AddComponent<Animator>();
        board.myAnim.events["win"] = "OnWinAnimFinish";
        board.myAnim.events["lose"] = "OnLoseAnimFinish";
        // Three hidden stars, each with an Animator; soundStar holds one AudioSource per star, in
        // the same order.
        board.stars = Enumerable.Range(0, 3).Select(i => Add<Animator>("star" + i, board.gameObject, false).gameObject).ToArray();
        board.soundStar = board.stars.Select(s => s.AddComponent<AudioSource>()).ToArray();
        board.starEffect = Add<ParticleSystem>("starEffect", board.gameObject);
        board.gemText = Add<Text>("gems", board.gameObject);
        Press(Go("replay", board.gameObject), board.Replay);
        Press(Go("next", board.gameObject), board.NextMission);
        Press(Go("boardhome", board.gameObject), board.Home);
        Press(Go("shop", board.gameObject), board.Shop);
        Press(Go("rate", board.gameObject), board.OnClickButtonRate);

        ui.option = Add<OptionController>("option", u, false);
        ui.option.pauseButton = ui.buttonPause;
        Btn<Gameplay.UI.Option.ButtonHomeController>("home", ui.option.gameObject);
        Btn<Gameplay.UI.Option.ButtonRestartController>("restart", ui.option.gameObject);
        ui.quitPopup = Add<QuitPopupController>("quit", u, false);
        // Each accept and cancel button of both popups gets the board through end.
        Btn<Gameplay.UI.QuitPopup.ButtonAcceptController>("quitaccept", ui.quitPopup.gameObject).end = board;
        Btn<Gameplay.UI.QuitPopup.ButtonCancelController>("quitcancel", ui.quitPopup.gameObject).end = board;
        ui.restartPopup = Add<RestartPopupController>("restartpopup", u, false);
        Btn<Gameplay.UI.RestartPopup.ButtonAcceptController>("restartaccept", ui.restartPopup.gameObject).end = board;
        Btn<Gameplay.UI.RestartPopup.ButtonCancelController>("restartcancel", ui.restartPopup.gameObject).end = board;
        ui.unitInfomation = Add<UnitInfomationController>("unitinfo", u, false);
        (ui.unitInfomation.shortRange, ui.unitInfomation.mediumRange) = (2, 4);

        // The shop is built before the item bar, whose buttons need it and which becomes its
        // itemList.
        shop = BuildShop(u, items, mainTowers);
        board.shop = shop;

        // The item bar; a press on the cover, under the raycaster, starts placing an item.
        GameObject canvas = Add<GraphicRaycaster>("canvas", u).gameObject;
        // One hidden cover, tagged "cover", with a 100 by 100 rect centred on the origin. All five
        // item buttons share it, together with the canvas raycaster.
        GameObject cover = Go("cover", canvas, false);
        cover.tag = "cover";
        cover.AddComponent<Image>();
        cover.AddComponent<RectTransform>().rect = new Rect(-50, -50, 100, 100);
        ui.moreItem = Add<MoreItemPopupController>("moreitems", u, false);
        shop.itemList = ui.moreItem;
        for (int i = 0; i < 5; i++)
        {
            ItemButton b = Btn<ItemButton>("item" + i, ui.moreItem.gameObject);
            (b.myImage, b.myItem, b.cover, b.gr, b.shopPopup, b.lockImage) = (b.GetComponent<Image>(), items[i], cover, canvas.GetComponent<GraphicRaycaster>(), shop, Art("lock"));
            // quantity lives under textbox; Hud reports a button as locked while that box is
            // hidden.
            b.textBox = Go("textbox", b.gameObject);
            b.quantity = Add<Text>("quantity", b.textBox);
            // Buttons are stored by index, so itemBtn[i] holds items[i].
            ui.moreItem.itemBtn[i] = b;
        }

        // Archer and Liquid become BUILD1 and BUILD2, so an empty point shows their prices of 50
        // and 70.
        BuildTowerOption(u, shop, archer, liquid);
        Add<GameplayManager>("gameplay").moreItem = ui.moreItem;
        // The spawners added above are read back through their Instance properties, so they must
        // exist before this line.
        PrepareObject prepare = Add<PrepareObject>("prepare");
        (prepare.AllTower, prepare.AllEnemy, prepare.AllBullet, prepare.AllExplosion, prepare.AllItem, prepare.range) = (TowerSpawner.Instance.prefabs, EnemySpawner.Instance.prefabs, BulletSpawner.Instance.prefabs, ExplosionSpawner.Instance.prefabs, items, range);
        // The order here is the order of names in Hud's shown line.
        popups = new BasePopup[] { ui.option, ui.quitPopup, ui.restartPopup, ui.moreItem, board, shop, shop.itemShop, shop.towerShop, shop.gemShop };
    }

    ShopPopupController BuildShop(GameObject u, BaseItem[] items, BaseTower[] towers)
    {
        ShopPopupController shop = Add<ShopPopupController>("shoppopup", u, false);
        GameObject s = shop.gameObject;
        (shop.gemText, shop.description, shop.towerText, shop.itemText, shop.gemT) = (Add<Text>("gems", s), Add<Text>("description", s), Add<Text>("towerlabel", s), Add<Text>("itemlabel", s), Add<Text>("gemlabel", s));
        (shop.normal, shop.selected, shop.normalSprite, shop.selectedSprite) = (new Color(1, 1, 1), new Color(1, 0.8f, 0), Art("tab"), Art("tabSelected"));
        // The three tab buttons are stored on the shop; closeshop hides it.
        shop.itemBtn = Press(Go("itemtab", s), shop.OpenItemShop);
        shop.towerBtn = Press(Go("towertab", s), shop.OpenTowerShop);
        shop.gemBtn = Press(Go("gemtab", s), shop.OpenGemShop);
        Press(Go("closeshop", s), shop.Hide);

        shop.itemShop = Add<ItemShopPopupController>("itemshop", s, false);
        // Item descriptions go to the shop's shared description text.
        shop.itemShop.itemDescription = shop.description;
        // One slot per item, named with its index, so buyitem0 buys items[0].
        shop.itemShop.items = items.Select((item, i) =>
        {
            Gameplay.ItemShop.ItemSlot slot = Add<Gameplay.ItemShop.ItemSlot>("itemslot" + i, shop.itemShop.gameObject);
            (slot.myManager, slot.myItem, slot.itemName, slot.itemImage, slot.currentQuantity, slot.priceText) = (shop.itemShop, item, Add<Text>("name", slot.gameObject), Add<Image>("image", slot.gameObject), Add<Text>("quantity", slot.gameObject), Add<Text>("price", slot.gameObject));
            Press(Go("buyitem" + i, slot.gameObject), slot.Buy);
            Press(Go("infoitem" + i, slot.gameObject), slot.ShowItemInfo);
            return slot;
        }).ToArray();

        shop.towerShop = Add<TowerShopController>("towershop", s, false);
        // One slot per main tower, with product IDs tower0 and tower1 in the order the towers are
        // passed.
        shop.towerShop.itemSlot = towers.Select((tower, i) =>
        {
            Gameplay.TowerShop.ItemSlot slot = Add<Gameplay.TowerShop.ItemSlot>("towerslot" + i, shop.towerShop.gameObject);
            (slot.myTower, slot.productID, slot.description, slot.towerName, slot.towerImage) = (tower, "tower" + i, shop.description, Add<Text>("name", slot.gameObject), Add<Image>("image", slot.gameObject));
            slot.buyButton = Press(Go("buytower" + i, slot.gameObject), slot.OnClickBuy);
            // The owned marker starts active, and Hud reports the slot as owned while it stays so.
            slot.unlocked = Go("owned", slot.gameObject);
            Press(Go("infotower" + i, slot.gameObject), slot.ShowTowerInfo);
            return slot;
        }).ToArray();

        shop.gemShop = Add<GemShopPopupController>("gemshop", s, false);
        // Two gem packs: i 0 gives product gems500 with text "500 gems", and i 1 gives gems1000
        // with "1000 gems".
        for (int i = 0; i < 2; i++)
        {
            Gameplay.GemShop.ItemSlot slot = Add<Gameplay.GemShop.ItemSlot>("gemslot" + i, shop.gemShop.gameObject);
            (slot.productID, slot.description, slot.info) = ("gems" + (i + 1) * 500, shop.description, (i + 1) * 500 + " gems");
            Press(Go("buygem" + i, slot.gameObject), slot.OnClickBuy);
        }
        return shop;
    }

    void BuildTowerOption(GameObject u, ShopPopupController shop, params BaseTower[] towers)
    {
        // Created active; the constructor hides it after the first frame.
        ActionDescription description = Add<ActionDescription>("description", u);
        GameObject d = description.gameObject;
        (description.title, description.body, description.towerStat) = (Go("title", d), Go("body", d), Go("stats", d));
        (description.action, description.description, description.damage, description.range, description.speed, description.duration) = (Add<Text>("action", d), Add<Text>("text", d), Add<Text>("damage", d), Add<Text>("range", d), Add<Text>("speed", d), Add<Text>("duration", d));
        description.myRectTransform = d.AddComponent<RectTransform>();
        (description.shortRange, description.mediumRange) = (2, 4);

        // TowerOption's Awake sets the static instance and hides the panel.
        TowerOption option = Add<TowerOption>("toweroption", u);
        option.towers = towers;
        // Enum.GetValues returns the actions in ascending order, so buttons[(int)action] in
        // ShowButton finds each button. The names are the lowercased actions, build1 to main2,
        // which Run presses.
        option.buttons = Enum.GetValues<TowerOption.ButtonAction>().Select(action =>
        {
            TowerButton b = Add<TowerButton>(action.ToString().ToLower(), option.gameObject);
            (b.myAction, b.shop, b.icon, b.costBoard) = (action, shop, b.gameObject.AddComponent<Image>(), Go("costboard", b.gameObject));
            b.cost = Add<Text>("cost", b.costBoard);
            (b.lockImage, b.confirmImage, b.mainConfirmImage, b.OriginImage, b.notEnoughImage) = (Art("lock"), Art("confirm"), Art("mainConfirm"), Art("origin"), Art("notEnough"));
            b.myButton = Press(b.gameObject, b.OnPressed);
            return b;
        }).ToArray();
        // Two functions with ids 0 and 1, matching the two function names of each main tower.
        option.functions = Enumerable.Range(0, 2).Select(i =>
        {
            MainTowerFunction f = Add<MainTowerFunction>("function" + i, option.gameObject);
            (f.id, f.icon, f.confirmImage, f.OriginImage, f.SelectedImage) = (i, f.gameObject.AddComponent<Image>(), Art("confirm"), Art("origin"), Art("selected"));
            f.myButton = Press(f.gameObject, f.OnPressed);
            return f;
        }).ToArray();
    }
}
