// The engine's part, played in code: it lists the scenes, builds each one with the scripts of src/
// wired as a scene wires them, runs the frame loop and passes typed clicks, hits and triggers on.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Arguments: "iphone" plays an iPhone player instead of an Android one; "signed-in" signs the player in.</summary>
    public static void Main(string[] args)
    {
        // Both are set before the first scene is built, so scripts that read the platform or the
        // sign-in state on waking already see them. Any other argument is ignored.
        Application.platform = args.Contains("iphone") ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
        Social.localUser.authenticated = args.Contains("signed-in");
        Setup();
        Engine.Load("MainMenu");
        string line;
        // Each typed line runs, and then Engine.Run(0f) still advances one 0.02 s frame, because
        // Run always does at least one. The loop ends at the end of input or once something sets
        // Engine.Quit.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Engine.Run(0f, sleep: 20);
        }
    }

    /// <summary>The scenes: "MainMenu" at build index 0, then "Level1", "Level2", ... (one level, built alike).</summary>
    public static void Setup()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add("MainMenu");
        // Level1 to Level9 take build indices 1 to 9, so loading a level by a number up to 9 finds
        // a listed scene.
        for (int i = 1; i <= 9; i++) Engine.Scenes.Add("Level" + i);
        // Engine.Load calls this with the scene's name, and every name other than MainMenu gets
        // the same level.
        Engine.Build = scene => { if (scene == "MainMenu") MainMenu(); else Level(); };
    }

    public static void Command(string line)
    {
        // Splits into at most three words, and the third keeps the rest of the line with its
        // spaces, so "type TempLoad two words" gives the text "two words".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            // The seconds are cut into 0.02 s frames: "wait 1.5" runs Math.Round(1.5 / 0.02) = 75
            // frames, sleeping 20 ms after each.
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), sleep: 20); return;
            case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value); return;
            case "show":
                Console.WriteLine($"[{Engine.Scene}] time {Time.time:0.00}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
                // The name is everything after "show", spaces included. A bare "show" looks up "",
                // for which Find prints no warning, so only the status line appears.
                var shown = Find(line.Trim().Substring(4).Trim());
                if (shown != null) Show(shown, "");
                return;
            case "type":
                var field = Find(words[1]);
                // The text goes straight into the field, and with no third word the field is
                // emptied.
                if (field != null) field.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                return;
        }
        // Any other line is "<object> <message> [argument]", for example "Player StopMove true".
        var target = Find(words[0]);
        if (target == null || words.Length < 2) return;
        // The first behaviour whose type has a method of that name with at most one parameter
        // decides the argument's type; for StopMove that type is bool.
        var method = target.GetComponents<MonoBehaviour>().Select(b => Engine.Method(b.GetType(), words[1])).FirstOrDefault(m => m != null);
        var parameter = method?.GetParameters().FirstOrDefault();
        // SendMessage calls the message on every behaviour of the object. When no method is found
        // or no third word is typed, the argument is null, and a one-parameter method gets its
        // declared default or null.
        target.SendMessage(words[1], parameter == null || words.Length < 3 ? null : Value(words[2], parameter.ParameterType));
    }

    /// <summary>Any object by name, active or not.</summary>
    public static GameObject Find(string name)
    {
        // Unlike GameObject.Find, inactive objects match too. With duplicate names the earliest
        // created object wins, so "Strip1" is FireStrip's child, not the fire InteractiveObject's.
        var found = Engine.Objects.FirstOrDefault(g => g.name == name);
        if (found == null && name != "") Console.WriteLine("no object named " + name);
        return found;
    }

    /// <summary>Typed text as the method's argument: a number, a word, or a component of the named object.</summary>
    static object Value(string text, Type type)
    {
        // Plain values are handled here: enum members by their exact name, and anything else
        // through Convert with the invariant culture, so "0.5" parses the same in every locale and
        // "true" becomes the bool for StopMove.
        if (!typeof(Component).IsAssignableFrom(type))
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        // For a component parameter the word names an object, and that object's first component of
        // the wanted type is passed, or null if either is missing.
        var component = Find(text)?.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        if (component is Toggle toggle) toggle.isOn = true; // a click turns the toggle on
        return component;
    }

    static void Show(GameObject go, string indent)
    {
        Console.WriteLine(indent + go.name + (go.activeSelf ? " (active)" : " (inactive)"));
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Only public instance fields declared on Component subclasses are listed, which
            // leaves out gameObject and name, since those are declared on Component and Object.
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.IsSubclassOf(typeof(Component)));
            Console.WriteLine(indent + "  " + c.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Text(f.GetValue(c)))));
        }
        // Each child level is indented four more spaces.
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "    ");
    }

    /// <summary>
    /// Order matters here: string comes before IEnumerable, or a string would print as a list of
    /// its characters. A destroyed engine object tests false and shows as null.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => s,
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };

    /// <summary>
    /// While Engine.Load builds a scene, SetActive and AddComponent wake nothing, so the fields a
    /// builder sets after Add are in place before Awake runs.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// A bare asset with only a name, which is enough for Show and Text to print it.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>A button with its label as child 0, as the menu's lists expect.</summary>
    static GameObject Button(string name, Transform parent)
    {
        var button = Add<Button>(name, parent);
        Add<Text>("Text", button.transform);
        return button.gameObject;
    }

    static void MainMenu()
    {
        // Game keeps itself across loads, so on a return to the menu its Instance is already set
        // and these three objects are not made again. On the first load Awake has not run yet and
        // Instance is null.
        if (Game.Instance == null)
        {
            Add<Game>("Game");
            Add<HSController>("HSController");
            Add<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript");
        }
        // Made anew with every menu load.
        Add<TestScript>("TestScript");
        var menu = Add<MainMenuUGUI>("MainMenuUGUI");
        menu.gameObject.AddComponent<AudioSource>().clip = Asset<AudioClip>("MenuMusic");
        menu.ButtonSound = Asset<AudioClip>("ButtonSound");
        menu.Android_Link = "market://details?id=com.example.game";
        menu.iOS_Link = "itms-apps://apps.example/game";
        foreach (var name in new[] { "Play", "Settings", "Credits", "Help", "Shop", "Exit" })
            menu.MainMenuButtons.Add(Button(name, menu.transform));
        var difficulty = Make("DifficultyPanel", menu.transform);
        foreach (var name in new[] { "Easy", "Normal", "Hard" })
            menu.NewGameSubMenuButtons.Add(Button(name, difficulty.transform));
        var settings = Make("SettingsPanel", menu.transform);
        var languages = Make("LangPanel", settings.transform);
        menu.LangPanel.Add(languages);
        menu.EnglishToggle = Add<Toggle>("English", languages.transform);
        menu.PunjabiToggle = Add<Toggle>("Punjabi", languages.transform);
        var credits = Make("CreditsPanel", menu.transform);
        Add<Scrollbar>("Scrollbar Vertical", credits.transform);
        // The difficulty, settings and credits panels go in OtherPanels, while the help panel
        // starts inactive and is held on its own.
        menu.OtherPanels.AddRange(new[] { difficulty, settings, credits });
        menu.HelpPanel = Make("HelpPanel", menu.transform, false);
        menu.AdFree = Button("AdFree", menu.transform).GetComponent<Button>();
        // Inactive at first; its five items are its children and are listed in panelItems.
        var shop = Add<IAPShop>("IAPShop", menu.transform, false);
        menu.IAP_ShopPanel = shop.gameObject;
        for (int i = 0; i < 5; i++)
        {
            var item = Add<ShopItem>("ShopItem" + i, shop.transform);
            item.DressNumber = i;
            // Item 0 keeps ShopItem's default status, while items 1 to 4 start as available to
            // buy.
            if (i > 0) item.buttonStatus = ShopItem.ButtonStatus.AvliableToBuy;
            item.buyButton = Add<Button>("Buy", item.transform);
            item.applyButton = Add<Button>("Apply", item.transform);
            shop.panelItems.Add(item);
        }
    }

    static void Level()
    {
        var gui = Add<GuiManager>("GuiManager");
        gui.ScreenFader = Add<Image>("ScreenFader", gui.transform);
        // Alpha 0, so the fader starts fully clear; GuiManager's fades tween this alpha.
        gui.ScreenFader.color = new Color(0f, 0f, 0f, 0f);
        var pause = Add<PauseMenu>("PauseMenu");
        pause.PausePanel = Make("PausePanel", pause.transform);
        pause.ResumeButton = Button("ResumeButton", pause.PausePanel.transform);
        pause.MainMenuButton = Button("MainMenuButton", pause.PausePanel.transform);
        // Inactive at first: ClickAsync activates it before calling StartCoroutine, which refuses
        // an inactive object.
        var progress = Add<ClickToLoadAsync>("ProgressBar", pause.PausePanel.transform, false);
        progress.LoadingBar = Add<Image>("LoadingBar", progress.transform);
        pause.ProgressBar = progress.gameObject;
        pause.playerHalo = Add<Image>("PlayerHalo", pause.transform);

        var player = Add<Player>("Player").gameObject;
        player.AddComponent<CharacterController>();
        player.AddComponent<Renderer>();
        var outfits = player.AddComponent<PlayerCustomization>();
        // Every public Material field gets its own asset, found by reflection and named after the
        // field, so added fields are covered too.
        foreach (var f in typeof(PlayerCustomization).GetFields().Where(f => f.FieldType == typeof(Material)))
            f.SetValue(outfits, Asset<Material>(f.Name));
        var mission = Add<Mission>("Mission").gameObject.AddComponent<AudioSource>();
        mission.clip = Asset<AudioClip>("LevelMusic");
        // Started here so the music is already playing when the level wakes.
        mission.Play(); // plays on awake

        Add<FirstLevelStuff>("FirstLevelStuff").HelpPanel = Make("HelpPanel", null, false);
        var health = Add<SetSliderBackGround>("SetSliderBackGround");
        // Three inactive backgrounds fill slots 0 to 2 of the array.
        for (int i = 0; i < 3; i++) health.HealhBackgrounds[i] = Add<Image>("HealthBackground" + (i + 1), health.transform, false);
        Add<SortingOrderScript>("SortingOrderScript").gameObject.AddComponent<SpriteRenderer>();
        var loader = Add<TempLoad>("TempLoad");
        // The InputField sits on TempLoad's own object, so "type TempLoad <text>" fills txt.
        loader.txt = loader.gameObject.AddComponent<InputField>();

        Add<BoxCollider>("FireIgnitior");
        var strip = Add<FireStrip>("FireStrip");
        // Three inactive strips are made here, and the final fire lasts 3 s.
        for (int i = 1; i <= 3; i++) strip.FireStrips.Add(Add<ParticleSystem>("Strip" + i, strip.transform, false));
        strip.FinalFire = Add<ParticleSystem>("FinalFire", strip.transform, false);
        strip.FinalFire.duration = 3f;
        for (int i = 1; i <= 2; i++)
        {
            var box = Add<BoxCrush>("BoxCrush" + i);
            box.anim = box.gameObject.AddComponent<Animator>();
            box.CompleteBox = Make("CompleteBox", box.transform);
            box.DestroyBox = Make("DestroyBox", box.transform);
            box.DestroyParticle = Add<ParticleSystem>("DestroyParticle", box.transform);
            // Both boxes are registered with the strip.
            strip.Boxes.Add(box);
        }

        InteractiveObject hidden = null;
        // One object is made per Action value and named after it, so a command can address each
        // one, for example "InteractiveObject-Fire".
        foreach (InteractiveObject.Action action in Enum.GetValues(typeof(InteractiveObject.Action)))
        {
            var io = Add<InteractiveObject>("InteractiveObject-" + action);
            io.ActionType = action;
            if (action == InteractiveObject.Action.Fire)
            {
                for (int i = 1; i <= 2; i++) io.FireStrips.Add(Add<ParticleSystem>("Strip" + i, io.transform, false));
                io.FinalFire = Add<ParticleSystem>("FinalFire", io.transform, false);
                io.FinalFire.duration = 2f;
                // AfterFire is an inactive root object, not a child.
                io.AfterFire = Add<EllipsoidParticleEmitter>("AfterFire", null, false).gameObject;
                io.BurnObjects.Add(Make("BurntObject"));
            }
            if (action == InteractiveObject.Action.PlayAnimation)
                io.gameObject.AddComponent<Animation>().clip = io.Anim = new AnimationClip { name = "Open", length = 1f };
            if (action == InteractiveObject.Action.SwitchGravity) io.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            // The HideObject one is kept so that HitInteraction can be pointed at it.
            if (action == InteractiveObject.Action.HideObject) hidden = io;
        }
        var hit = Add<HitInteraction>("HitInteraction");
        // The hit object's Animation gets a Break clip of 0.5 s.
        hit.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Break", length = 0.5f };
        hit.IobObject = hidden;

        var falling = Add<FallingItems>("FallingItems");
        falling.gameObject.AddComponent<Animator>();
        var trigger = Add<TriggerObject>("TriggerObject");
        // The trigger animates FallingItems through its Animator.
        trigger.OjecttoAnimate = falling.gameObject;
        trigger.Particle = Make("Particle", trigger.transform);
        var spawner = Add<FireSpawner>("FireSpawner");
        // The prefab is an active root object of the scene, which Instantiate copies.
        spawner.FireballPrefab = Make("Fireball");
        spawner.FireballPrefab.AddComponent<Rigidbody>();
        var flame = Add<FlameThrower>("FlameThrower");
        // Fire starts inactive, and the flame sound is a clip on the thrower's own AudioSource.
        flame.Fire = Make("Fire", flame.transform, false);
        flame.audioSource = flame.gameObject.AddComponent<AudioSource>();
        flame.audioSource.clip = Asset<AudioClip>("FlameSound");
    }
}
