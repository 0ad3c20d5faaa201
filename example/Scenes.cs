/*
 * Builds the object trees of the two scenes in code: Register ties each scene name to a builder,
 * and each builder first calls Common for the config and audio objects, then lays out a Canvas of
 * panels. Small helpers each make one named child under a parent and add one component such as an
 * Image, Text or Button. The builders fill the scripts' fields with what the helpers return and
 * wire each Button's onClick to a handler. Panels that scripts open later are built inactive, and
 * the level cell template sits under an inactive root, so Commands.Show and Find never reach it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The scenes Level_01 and Level_Shop, built in code as the Unity editor would lay them out: only
/// the objects and fields that the scripts use, each Button wired to the handler that the inspector
/// would name. Sprites and clips are blank placeholders known by their names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before SceneManager.LoadScene names either scene, as Program.Main does.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Level_01", Level01);
        Host.RegisterScene("Level_Shop", LevelShop);
    }

    /// Main menu, with its settings and other-games panels.
    static void Level01()
    {
        // Common's music source becomes FyberUIManger.m_bgMusic; this Ads object is built only in
        // Level_01.
        AudioSource music = Common();
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<FyberUIManger>().m_bgMusic = music;
        ads.AddComponent<FyberBanner>();

        Transform canvas = new GameObject("Canvas").transform;
        GameObject menu = Make("MainPage", canvas);
        Panel_Level01 panel = menu.AddComponent<Panel_Level01>();
        // Asset makes a new object on each call, so LogoEn is a different Sprite from the one the
        // logo starts with; they only share the name logo_en.
        panel.m_Logo = Img("Logo", menu.transform, "logo_en");
        panel.LogoEn = Asset<Sprite>("logo_en");
        panel.LogoCh = Asset<Sprite>("logo_ch");
        panel.CoinText = Label("StarCount", menu.transform, "0");
        panel.m_MainPageEffect = Make("MainPageEffect", menu.transform).transform;
        // Each menu button carries its AppConfig id through UI_ImageButtonItem rather than a
        // direct handler.
        Command("Start", menu.transform, AppConfig.Button_1_StartGame);
        Command("Setting", menu.transform, AppConfig.Button_2_GameSetting);
        Command("Shop", menu.transform, AppConfig.Button_3_Shop);
        Command("OtherGame", menu.transform, AppConfig.Button_4_OtherGame);
        Command("WatchAd", menu.transform, AppConfig.Button_101_OpenADforShop);

        GameObject other = Make("OtherGames", canvas, false);
        panel.m_OurGameAn = other.AddComponent<Animator>();
        Command("CloseOtherGames", other.transform, AppConfig.Button_8_CloseOurGame);
        Command("TheEggs", other.transform, AppConfig.Button_9_OpenTheEggs);
        Command("SuShi", other.transform, AppConfig.Button_10_OpenSuShi);
        Command("Fish", other.transform, AppConfig.Button_11_OpenFish);
        Command("Path", other.transform, AppConfig.Button_12_OpenPath);

        GameObject set = Make("Settings", canvas, false);
        panel.m_UI_Setting = set.transform;
        Panel_GameSettings settings = set.AddComponent<Panel_GameSettings>();
        settings.m_SetAninator = set.AddComponent<Animator>();
        Localised("SettingsTitle", set.transform, 1);
        settings.dropdownLan = Make("LanguageDropdown", set.transform).AddComponent<Dropdown>();
        // The localised label is made a child of the button by passing the button's transform as
        // its parent.
        Localised("LanguageLabel", Btn("Language", set.transform, settings.OnClickChangeLuang).transform, 7);
        settings.TeamPan = Make("Team", set.transform, false);
        Label("TeamNames", settings.TeamPan.transform, "Design, art, code, sound");
        Localised("TeamLabel", Btn("TeamButton", set.transform, settings.SetTeamActive).transform, 8);
        Btn("CloseSetting", set.transform, settings.ClickCloseSetting);
        Btn("AppStore", set.transform, settings.OnClick_AppStore);
        // Toggle returns the toggle's transform so the label becomes its child.
        Localised("SoundLabel", Toggle("SoundToggle", set.transform, 1), 2);
        Localised("MusicLabel", Toggle("MusicToggle", set.transform, 2), 6);
        Command("Home", set.transform, AppConfig.Button_5_GoMainPage);
        Command("Share", set.transform, AppConfig.Button_6_Share);
        // The rank button and the NoRank image are both built active; the panel gets both objects.
        panel.m_PaiHangBnagHave = Command("Rank", set.transform, AppConfig.Button_7_OpenRank).gameObject;
        panel.m_PaiHangBnagNot = Img("NoRank", set.transform, "rank_none").gameObject;

        // RemoveAds gets its Button by hand rather than through Btn, so it keeps the noads_en
        // sprite instead of the button sprite.
        Image removeAds = Img("RemoveAds", set.transform, "noads_en");
        IapVerifyTest iap = removeAds.gameObject.AddComponent<IapVerifyTest>();
        removeAds.gameObject.AddComponent<Button>().onClick.AddListener(iap.butBtnP1);
        iap.m_image = removeAds;
        // RemoveAdsDone starts with the same sprite name; En_sprite and Ch_sprite are separate
        // objects again.
        iap.m_image_not = Img("RemoveAdsDone", set.transform, "noads_en");
        iap.En_sprite = Asset<Sprite>("noads_en");
        iap.Ch_sprite = Asset<Sprite>("noads_ch");
        iap.debText = Label("Receipt", set.transform, "");
    }

    /// Theme shop, role window and level select.
    static void LevelShop()
    {
        // Common's music source is unused here, as no ads object is built in this scene.
        Common();
        Transform canvas = new GameObject("Canvas").transform;
        Command("Home", canvas, AppConfig.Button_5_GoMainPage);

        GameObject shopObject = Make("Shop", canvas);
        Panel_Shop shop = shopObject.AddComponent<Panel_Shop>();
        Localised("ShopTitle", shopObject.transform, 9);
        // ThemeBg starts with no sprite, so Show prints none for it until one is set.
        shop.ThemeBg = Img("ThemeBg", shopObject.transform, null);
        shop.GoldRMBCount = Label("Coins", shopObject.transform, "0");
        // Four tiles, ids 1 to 4, enter ThemeItemList in id order; each tile is both the Image and
        // the Button, and StateTrans points at its own State label.
        for (int id = 1; id <= 4; id++)
        {
            Image tile = Img("Theme" + id, shopObject.transform, "theme" + id);
            ShopThemeItem item = tile.gameObject.AddComponent<ShopThemeItem>();
            tile.gameObject.AddComponent<Button>().onClick.AddListener(item.Btn_OnClick);
            item.ThemeID = id;
            item.StateText = Label("State", tile.transform, "");
            item.StateTrans = item.StateText.transform;
            item.MaskImg = Img("Mask", tile.transform, "mask").transform;
            shop.ThemeItemList.Add(item);
        }

        GameObject roleObject = Make("RoleWindow", canvas);
        Panel_Shop_RoleWindow roles = roleObject.AddComponent<Panel_Shop_RoleWindow>();
        roles.m_ContentTable = Make("Roles", roleObject.transform).transform;
        // One tile per role from 1 to ShopMaxRoleCount inclusive, in id order; the lock image is
        // not stored on the item, only present as a child named lock.
        for (int id = 1; id <= AppConfig.ShopMaxRoleCount; id++)
        {
            Image tile = Img("Role" + id, roles.m_ContentTable, "role_tile");
            Panel_Shop_RoleItem item = tile.gameObject.AddComponent<Panel_Shop_RoleItem>();
            item.RoleID = id;
            item.m_Icon = Img("Icon", tile.transform, "role" + id);
            Img("lock", tile.transform, "lock");
            roles.m_RoleItemList.Add(item);
        }
        Image buy = Img("Buy", roleObject.transform, "btn_buy");
        roles.m_BtnBuy = buy.gameObject.AddComponent<Button>();
        roles.m_BtnBuyText = Label("BuyText", buy.transform, "");
        roles.m_GoldRMBIcon = Img("CoinIcon", buy.transform, "coin");
        roles.m_BtnDefaultBig = Btn("DefaultBig", roleObject.transform, null);
        GameObject timelines = Make("Timelines", roleObject.transform);
        PlayableDirectorBO director = timelines.AddComponent<PlayableDirectorBO>();
        director.Log = Label("TimelineLog", timelines.transform, "");
        // Each neighbouring pair of roles gets two directors, one each way: id 1 gives 12 and 21,
        // id 2 gives 23 and 32, so n roles make n − 1 pairs and twice that many entries.
        for (int id = 1; id < AppConfig.ShopMaxRoleCount; id++)
        {
            foreach (int pair in new[] { id * 10 + id + 1, (id + 1) * 10 + id })
            {
                PlayableDirector d = Make("Timeline" + pair, timelines.transform).AddComponent<PlayableDirector>();
                director.AnimList.Add(new AnimPlayableInfo { ID = pair, Cur_PlayableDirector = d });
            }
        }
        // The listener drops the scroll value and just calls OnValueChanged_Click.
        ScrollRect heads = Make("HeadIcons", canvas).AddComponent<ScrollRect>();
        Panel_RoleHeadIcon headIcon = heads.gameObject.AddComponent<Panel_RoleHeadIcon>();
        headIcon.CurrentScrollRect = heads;
        heads.onValueChanged.AddListener(v => headIcon.OnValueChanged_Click());

        SelectLevel(canvas);
    }

    static void SelectLevel(Transform canvas)
    {
        GameObject panelObject = Make("SelectLevel", canvas);
        Panel_SelectLevel panel = panelObject.AddComponent<Panel_SelectLevel>();
        panelObject.AddComponent<UIButton_OnEndDrag>();
        Transform at = panelObject.transform;
        // These are set as plain numbers here, not read from the config tables.
        panel.levelMedian = 9;
        panel.levelThree = 18;
        panel.levelEnd = 25;
        panel.m_PageTran = at;
        Localised("SelectTitle", at, 10);
        panel.StarCountText = Label("Stars", at, "");
        panel.LevelObj = Make("PageInfo", at);
        panel.PageText = Label("PageText", panel.LevelObj.transform, "");
        panel.NeedStaObj = Make("NeedStarInfo", at, false);
        panel.NeedStarText = Label("NeedStar", panel.NeedStaObj.transform, "");
        // Row holds the three page parents and the page Animator, which belongs to Row rather than
        // the panel object.
        GameObject row = Make("Row", at);
        panel.RowBgTransform = row.transform;
        panel.m_pageAnimator = row.AddComponent<Animator>();
        panel.cellLevelPrefabParent_1 = Make("Page1", row.transform).transform;
        panel.cellLevelPrefabParent_2 = Make("Page2", row.transform).transform;
        panel.cellLevelPrefabParent_3 = Make("Page3", row.transform).transform;
        Btn("Forward", at, panel.ClickForward);
        Btn("Back", at, panel.ClickBack);
        // Of the four buttons, only Return is kept on the panel.
        panel.btnBackPage = Btn("Return", at, panel.OnClick_BackMainPage);
        Btn("Play", at, panel.SetQieChang);
        Text hint = Label("Hint", at, "");
        // Hint is switched off after its Text is made; its UIText_Language gets no LanguageID
        // here.
        hint.gameObject.SetActive(false);
        panel.uIText_Language = hint.gameObject.AddComponent<UIText_Language>();
        hint.gameObject.AddComponent<Animator>();
        panel.m_unlockAnimator = Make("Unlock", at).AddComponent<Animator>();

        // Prefabs are assets, not shown: they wait under an inactive object until copied.
        Transform prefabs = Make("Prefabs", null, false).transform;
        // Transition is active itself but lies under the inactive Prefabs root.
        panel.m_QieChangObj = Img("Transition", prefabs, "transition").gameObject;
        Image cellImage = Img("Cell", prefabs, "cell");
        // The cell is switched off as well, on top of its inactive parent.
        cellImage.gameObject.SetActive(false);
        SelectLevelCell cell = cellImage.gameObject.AddComponent<SelectLevelCell>();
        cellImage.gameObject.AddComponent<Button>().onClick.AddListener(cell.OnClick_Level);
        // m_Button holds the cell's Image, not the Button added just before.
        cell.m_Button = cellImage;
        cell.m_Bg = Img("Bg", cellImage.transform, "cell_bg");
        cell.m_ImageFinishBg = Asset<Sprite>("cell_finished");
        cell.m_ImageUnlockBg = Asset<Sprite>("cell_locked");
        cell.m_TextLevel = Label("Level", cellImage.transform, "");
        cell.MuBanObj = Make("Example", cellImage.transform);
        for (int i = 1; i <= 3; i++) cell.ExpAllImageLst.Add(Img("Colour" + i, cell.MuBanObj.transform, "block"));
        cell.color_1 = Color.red;
        cell.color_2 = Color.blue;
        cell.color_3 = Color.green;
        cell.color_4 = Color.white;
        cell.color_5 = Color.black;
        // Star1 to Star3 start with star_empty; m_ImageStar is the star_full sprite.
        for (int i = 1; i <= 3; i++) cell.starList.Add(Img("Star" + i, cellImage.transform, "star_empty"));
        cell.m_ImageStar = Asset<Sprite>("star_full");
        cell.NeedStarText = Label("NeedStar", cellImage.transform, "");
        GameObject spine = Make("Spine", cellImage.transform);
        cell.m_UI_SelectSpine = spine.AddComponent<UI_SelectSpine>();
        // ShowSpine plays on m_Animator, so this field is set right after the component is added.
        cell.m_UI_SelectSpine.m_Animator = spine.AddComponent<Animator>();
        // The panel gets the template cell itself, not a copy.
        panel.cellLevelPrefab = cell;
    }

    /// The config tables and the audio, in both scenes: returns the music source.
    static AudioSource Common()
    {
        new GameObject("Config").AddComponent<LoadGameConfigDB>();
        GameObject audio = new GameObject("Audio");
        HandleSystemCommonEvent handle = audio.AddComponent<HandleSystemCommonEvent>();
        handle.AudioSourceMusic = Make("Music", audio.transform).AddComponent<AudioSource>();
        handle.AudioSourceMusic.clip = Asset<AudioClip>("bgm");
        handle.AudioSourceSound = Make("SoundEffects", audio.transform).AddComponent<AudioSource>();
        // VoiceContorller's Awake looks up the AudioSource on its own object, so it goes on
        // SoundEffects after that source is added.
        VoiceContorller voice = handle.AudioSourceSound.gameObject.AddComponent<VoiceContorller>();
        voice.m_DiJi = Asset<AudioClip>("click");
        voice.m_NotCanUse = Asset<AudioClip>("refuse");
        return handle.AudioSourceMusic;
    }

    /// <summary>
    /// Each call returns a new object with only its name set; two calls with one name give two
    /// distinct objects.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// A null parent leaves the object at the root; the parent is set before the active state.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Image Img(string name, Transform parent, string sprite)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Asset<Sprite>(sprite);
        return image;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Localised(string name, Transform parent, int languageId)
    {
        // The text starts empty; only LanguageID ties the label to a table entry.
        Label(name, parent, "").gameObject.AddComponent<UIText_Language>().LanguageID = languageId;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        // Every Btn button is an Image with the button sprite; a null onClick leaves it with no
        // listener.
        Button button = Img(name, parent, "button").gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// A menu button that sends its command on the UI event.
    static UI_ImageButtonItem Command(string name, Transform parent, int id)
    {
        Button button = Btn(name, parent, null);
        UI_ImageButtonItem item = button.gameObject.AddComponent<UI_ImageButtonItem>();
        item.ButtonID = id;
        // Btn got no handler, so Btn_OnClick is the only listener, added after ButtonID is set.
        button.onClick.AddListener(item.Btn_OnClick);
        return item;
    }

    /// A sound (1) or music (2) toggle.
    static Transform Toggle(string name, Transform parent, int id)
    {
        // The toggle image starts with no sprite; toggle_on and toggle_off go to m_spriteOpen and
        // m_spriteClose.
        Image image = Img(name, parent, null);
        UIButton_SingleBox box = image.gameObject.AddComponent<UIButton_SingleBox>();
        image.gameObject.AddComponent<Button>().onClick.AddListener(box.OnClick_btnSound);
        box.ID = id;
        box.btnSoundBG = image;
        box.m_spriteOpen = Asset<Sprite>("toggle_on");
        box.m_spriteClose = Asset<Sprite>("toggle_off");
        return image.transform;
    }
}
