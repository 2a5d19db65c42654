/*
 * The project's start. TheGame builds the Main_page layout in code, as the scene would hold it,
 * with the fields the inspector would set, and sets the game going: GameManager loads on its first
 * frame, and the story reloads whenever game data loads.
 */
using System.Linq;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Static and stateless, so every call to TheGame builds a whole new layout; the host calls it once
/// at start and again each time the Phantom_Assets scene loads.
/// </summary>
public static class Start
{
    public static void TheGame()
    {
        // The composite resolver tries TextAssetFormatter before StandardResolver, so a TextAsset
        // is read and written as its text while every other type falls through to the standard
        // formatters; this is set before any component is added.
        MessagePackSerializer.DefaultOptions = MessagePackSerializerOptions.Standard.WithResolver(CompositeResolver.Create(
            new IMessagePackFormatter[] { new TextAssetFormatter() }, new IFormatterResolver[] { StandardResolver.Instance }));

        // The game state comes first: the systems that wake after it fill it.
        GameManager gameManager = Add<GameManager>("GameManager", null);
        // The local reference is used directly below for the canvas scaler and the phone's click
        // handler, instead of going through GameFunctionsInstance, which Awake fills only when it
        // is still unset.
        GameFunctions functions = Add<GameFunctions>("GameFunctions", null);
        Add<StoryManager>("StoryManager", null);
        Add<InputManager>("InputManager", null);
        // AudioManager goes on the same object as the AudioSource.
        Add<AudioSource>("AudioManager", null).gameObject.AddComponent<AudioManager>();
        Add<UnityMainThread>("UnityMainThread", null);

        // Canvas is created first so every visible system below can be parented under its
        // transform.
        Transform canvas = Add<Canvas>("Canvas", null).transform;
        functions.MainCanvasScaler = canvas.gameObject.AddComponent<CanvasScaler>();
        // The 1920 by 1080 reference matches InUnitySpritePartsSource's default canvas size.
        functions.MainCanvasScaler.referenceResolution = new Vector2(1920, 1080);

        BackgroundSystem backgrounds = Add<BackgroundSystem>("BackgroundSystem", canvas);
        backgrounds.MainGameBackgroundRootGameObject = Node("Backgrounds", backgrounds.transform);
        // BackgroundBehavior loads Resources/Backgrounds/Name_State, so City in state Day would
        // look for Backgrounds/City_Day.
        backgrounds.Backgrounds = new() { new BackgroundDefinition { Name = "City" }, new BackgroundDefinition { Name = "ClassRoom" } };

        CharacterSystem characters = Add<CharacterSystem>("Characters", canvas);
        characters.AvailableCharacters = new() { new CharacterDefinition { Name = "Akari" }, new CharacterDefinition { Name = "Ren" } };

        DialogueSystem dialogue = Add<DialogueSystem>("DialogueSystem", canvas);
        GameObject dialogueBox = Node("DialogueBox", dialogue.transform, typeof(Image));
        // RevealDialogue writes the revealed characters into dialogueText, so this container must
        // be set before any dialogue is built.
        dialogue.dialogueContainer = new DialogueContainer
        {
            root = dialogueBox,
            nameText = Add<TextMeshProUGUI>("NameText", dialogueBox.transform),
            dialogueText = Add<TextMeshProUGUI>("DialogueText", dialogueBox.transform),
        };

        ChoiceSystem choices = Add<ChoiceSystem>("ChoiceSystem", canvas);
        GameObject choiceMenu = Node("ChoiceMenu", choices.transform, typeof(Image));
        choices.choiceMenuContainer = new ChoiceMenuContainer
        {
            root = choiceMenu,
            title = Add<TextMeshProUGUI>("Title", choiceMenu.transform),
            prompt = Add<TextMeshProUGUI>("Prompt", choiceMenu.transform),
            list = Node("ChoiceList", choiceMenu.transform),
        };
        // The menu starts hidden, with the list node ready for choice items.
        choiceMenu.SetActive(false);

        // The Animator and OverlaySystem share one object, so GetComponent<Animator> on that
        // object finds the animator passed in below.
        OverlaySystem overlay = Add<Animator>("Overlay", canvas).gameObject.AddComponent<OverlaySystem>();
        TextMeshProUGUI alert = Add<TextMeshProUGUI>("PopupAlert", overlay.transform);
        // The alert text starts disabled and is used by the phone's restriction message.
        alert.enabled = false;
        // Fields are set by their names as strings, so these names must match the fields declared
        // in OverlaySystem.
        StandIn.SetSerializedField(overlay, "dialogueHistoryAnimator", overlay.GetComponent<Animator>());
        StandIn.SetSerializedField(overlay, "dialogueHistoryText", Add<TextMeshProUGUI>("HistoryText", overlay.transform));
        StandIn.SetSerializedField(overlay, "popupAlert", alert.gameObject.AddComponent<PopupAlertManager>());

        DialogueHistoryManager history = Add<Image>("DialogueHistory", canvas).gameObject.AddComponent<DialogueHistoryManager>();
        history.DialogueHistoryText = Node("DialogueHistoryText", history.transform, typeof(TextMeshProUGUI));

        MessageBox messageBox = Add<MessageBox>("MessageBox", canvas);
        messageBox.RootGameObject = Node("MessageBoxRoot", messageBox.transform, typeof(Image));
        messageBox.tmpro = Add<TextMeshProUGUI>("Message", messageBox.RootGameObject.transform);
        messageBox.okbtntmpro = Add<TextMeshProUGUI>("OK", messageBox.RootGameObject.transform);
        messageBox.cancelbtntmpro = Add<TextMeshProUGUI>("Cancel", messageBox.RootGameObject.transform);
        // Hide runs only after RootGameObject and the three texts are set.
        messageBox.Hide();

        MessageBoxSpriteController spriteBox = Add<Animator>("MessageBoxSprite", canvas).gameObject.AddComponent<MessageBoxSpriteController>();
        StandIn.SetSerializedField(spriteBox, "messageBoxAnimator", spriteBox.GetComponent<Animator>());
        StandIn.SetSerializedField(spriteBox, "text", Add<TextMeshProUGUI>("Message", spriteBox.transform));
        StandIn.SetSerializedField(spriteBox, "btnOK", Add<TextMeshProUGUI>("OK", spriteBox.transform));
        StandIn.SetSerializedField(spriteBox, "btnCancel", Add<TextMeshProUGUI>("Cancel", spriteBox.transform));

        // The parts source is filled before the Default state is made, so Default lists every key
        // the source has.
        InUnitySpritePartsSource parts = ScriptableObject.CreateInstance<InUnitySpritePartsSource>();
        parts.AutoPopulateSprites();
        PartialSpriteScrObj spriteObject = ScriptableObject.CreateInstance<PartialSpriteScrObj>();
        StandIn.SetSerializedField(spriteObject, "partsSource", parts);
        spriteObject.AddOrUpdateState("Default", parts.Keys().ToArray());
        PartialSpriteManager partialSprite = Add<RawImage>("PartialSprite", canvas).gameObject.AddComponent<PartialSpriteManager>();
        // The preview target is the RawImage on the manager's own object.
        partialSprite.previewImage = partialSprite.GetComponent<RawImage>();
        partialSprite.PartialSpriteSource = spriteObject;

        BuildPhone(canvas, functions, overlay);
        BuildHomeScreen(canvas);

        // OnLoaded is raised from GameManager.Start on the first frame, after this subscription is
        // made; StateBusy is set before Reload so taps wait while the story reloads.
        gameManager.OnLoaded += (sender, state) =>
        {
            PartialSpriteManager.StateBusy = true;
            StoryManager.instance.Reload();
        };

        // The first state renders, so images count as loaded for the story's taps.
        partialSprite.RenderPreview(spriteObject.GetState("Default").stateKeys);
    }

    static void BuildPhone(Transform canvas, GameFunctions functions, OverlaySystem overlay)
    {
        InGameCellphoneSystem phone = Add<InGameCellphoneSystem>("Phone", canvas);
        PAnimationManager phoneAnimation = Add<PAnimationManager>("PhoneAnimation", phone.transform);
        phoneAnimation.BackgroundImage = Node("PhoneBackground", phone.transform, typeof(RawImage));
        phoneAnimation.BackgroundImage.GetComponent<RawImage>().enabled = false;
        GameObject body = phoneAnimation.UIImagePrefab = Node("PhoneBody", phone.transform, typeof(Image));
        // An x of about 2077 puts the body past the right edge of the 1920-wide reference canvas,
        // and it stays inactive until PAnimationManager opens the phone.
        body.transform.localPosition = new Vector3(2076.7f, 241.25f, 0f);
        body.SetActive(false);

        // Checks run in order: ReqOpenPhone can refuse first; a paused clock then shows the
        // restriction message for two seconds and refuses; only then does the phone open and the
        // handler return true.
        phone.OnPhoneClicked = () =>
        {
            if (!functions.ReqOpenPhone())
                return false;
            if (Clock.Pause)
            {
                overlay.DisplayAlert(functions.PhoneRestrictionMessage, 2f);
                return false;
            }
            phoneAnimation.OpenPhone();
            return true;
        };

        // Signal and battery share the status bar object, which also carries the clock and date
        // managers.
        GameObject status = Node("StatusBar", body.transform, typeof(PSignalManager), typeof(InGamePhoneBatteryMgr));
        PClockManager clock = status.AddComponent<PClockManager>();
        clock.HoursText = Node("Hours", status.transform, typeof(TextMeshProUGUI));
        clock.MinsColonText = Node("MinsColon", status.transform, typeof(TextMeshProUGUI));
        clock.MinutesText = Node("Minutes", status.transform, typeof(TextMeshProUGUI));
        status.AddComponent<PDateManager>().DateText = Node("Date", status.transform, typeof(TextMeshProUGUI));

        PPageManager pages = phone.PhonePageManager = Add<PPageManager>("Pages", body.transform);
        // The handler's name is kept as spelled because the type is declared with that name.
        PNagivationHandler navigation = Add<PNagivationHandler>("PNagivationHandler", body.transform);
        navigation.PhonePageManager = pages;
        // Two pages: Page0 holds Messages and Photos in slots 0 and 1, and Page1 holds Contacts in
        // slot 0.
        string[][] apps = { new[] { "Messages", "Photos" }, new[] { "Contacts" } };
        for (int i = 0; i < apps.Length; i++)
        {
            PPageItemManager page = Add<PPageItemManager>("Page" + i, pages.transform);
            for (int j = 0; j < apps[i].Length; j++)
            {
                // Each listener captures its own app string; capturing the shared loop counter
                // instead would read the wrong value when clicked.
                string app = apps[i][j];
                page.PageItems.pageItems[j] = Node(app, page.transform, typeof(Image), typeof(Button));
                page.PageItems.pageItems[j].GetComponent<Button>().onClick.AddListener(() => pages.ButtonClicked(app));
            }
            pages.Pages.Add(page.gameObject);

            // The copy fixes the page number per dot; a lambda capturing i would see its final
            // value, so every dot would call GoToPage(2).
            int index = i;
            GameObject dot = Node("Dot" + i, navigation.transform, typeof(Button));
            // Each dot gets SmallDot and BigDot image children.
            Node("SmallDot", dot.transform, typeof(Image));
            Node("BigDot", dot.transform, typeof(Image));
            dot.GetComponent<Button>().onClick.AddListener(() => navigation.GoToPage(index));
            // Pages and Dots gain entries in the same order, so index i of one matches index i of
            // the other.
            pages.Dots.Add(dot.AddComponent<PPageDotPrefabMgr>());
        }
        // The first page is shown only after all pages and dots exist.
        pages.GoToPage(0);
    }

    static void BuildHomeScreen(Transform canvas)
    {
        HomeScreenManager home = Add<HomeScreenManager>("HomeScreen", canvas);
        // Each label names a button created under the home screen and wired to its handler;
        // clicking by name goes through Button.onClick.
        var buttons = new (string, UnityAction)[]
        {
            ("Continue", home.OnContinueBtn), ("NewGame", home.OnNewGameBtn), ("Start", home.OnStartBtn), ("Load", home.OnLoadBtn),
            ("Gallery", home.OnGalleryBtn), ("Settings", home.OnSettingsBtn),
        };
        foreach (var (label, action) in buttons)
            Add<Button>(label, home.transform).onClick.AddListener(action);
        // Exit leads back from the menus, so it stays when Start hides the home screen's buttons.
        Add<Button>("Exit", canvas).onClick.AddListener(home.OnExitBtn);

        GameObject savesMenu = Node("Saves Menu", canvas);
        // SavePrefabMgr.PlaySound needs an AudioSource on its own object, so the slot is built
        // with one; the manager is put into HomeScreenManager's private field by name.
        StandIn.SetSerializedField(home, "SavePrefabMgrField", Add<AudioSource>("SaveSlot", savesMenu.transform).gameObject.AddComponent<SavePrefabMgr>());
        // The saves, gallery and settings menus start hidden, while the title image stays shown.
        savesMenu.SetActive(false);
        Add<GalleryManager>("Gallery Menu", canvas).gameObject.SetActive(false);
        Node("Settings Menu", canvas).SetActive(false);
        Node("titlescreen_image", canvas, typeof(Image));
    }

    /// <summary>
    /// A null parent leaves the new object at the scene root, as the non-canvas managers are.
    /// </summary>
    static GameObject Node(string name, Transform parent, params System.Type[] components)
    {
        var node = new GameObject(name, components);
        node.transform.SetParent(parent);
        return node;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        // Node adds T while creating the object, so GetComponent<T> returns that same component.
        return Node(name, parent, typeof(T)).GetComponent<T>();
    }
}
