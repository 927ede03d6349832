/*
 * xUnit facts that play the game's scenes through typed commands and engine frames, then check the
 * objects, tween alphas, prefs and log lines that the stubs keep. Each fact starts with Scene,
 * which calls Engine.Reset and Program.Setup, runs an optional hook, loads MainMenu and then the
 * wanted scene, and steps one 0.02 s frame. The hook runs before MainMenu loads, so prefs or saves
 * written there are already in place when the menu's scripts start. Do sends one command and steps
 * one frame, and Wait runs the engine for a span. All facts share static engine state, PlayerPrefs
 * and HttpClient.DefaultProxy, so the assembly attribute turns parallel runs off.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using TheSikhEmpire.Persistent;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the player can do, each through the example's scenes as the program builds and drives
/// them: typed commands, the frame loop, then what the scene shows.
/// </summary>
public class GameTests
{
    /// <summary>
    /// This is the default proxy for every fact, and the scores-page fact puts it back in its
    /// finally block after pointing the proxy at its own server.
    /// </summary>
    static readonly WebProxy Closed;

    static GameTests()
    {
        // No test reaches outside this machine: the scores page goes through a loopback proxy that is closed.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the system pick a free loopback port, and stopping the listener straight
        // away leaves nothing listening there, so requests sent through Closed fail to connect.
        listener.Start();
        Closed = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        listener.Stop();
        // WWW builds a new HttpClient with no proxy of its own, so this default reaches every
        // request the game makes.
        HttpClient.DefaultProxy = Closed;
    }

    static void Scene(string scene = "MainMenu", Action before = null)
    {
        Engine.Reset();
        Program.Setup();
        before?.Invoke();
        Engine.Load("MainMenu");
        // A level is loaded only after MainMenu has loaded, and asking for MainMenu itself loads
        // it once, not twice.
        if (scene != "MainMenu") Engine.Load(scene);
        Engine.Step(0.02f);
    }

    static void Do(string command) { Program.Command(command); Engine.Step(0.02f); }
    static void Wait(float seconds) => Engine.Run(seconds);
    /// <summary>
    /// The path is split on '/': the first name goes to Program.Find, and each later name is a
    /// child found by FindChild, as in "ShopItem2/Apply". A single name returns Find's result
    /// unchanged, which is null for a destroyed object such as BoxCrush1. A missing child makes the
    /// next step throw.
    /// </summary>
    static GameObject Obj(string path)
    {
        var names = path.Split('/');
        var go = Program.Find(names[0]);
        for (int i = 1; i < names.Length; i++) go = go.transform.FindChild(names[i]).gameObject;
        return go;
    }
    static T Get<T>(string name) => Obj(name).GetComponent<T>();
    static bool Active(string name) => Obj(name).activeSelf;
    static bool Said(string text) => Engine.Output.Contains(text);
    /// <summary>
    /// This reads the alpha of the Text on the button's first child, which is the label that fades
    /// in.
    /// </summary>
    static float Label(string button) => Obj(button).transform.GetChild(0).GetComponent<Text>().color.a;

    [Fact]
    public void Opening_FadesInAndSavesTheDefaultLanguage()
    {
        Scene();
        Assert.False(Active("DifficultyPanel") || Active("SettingsPanel") || Active("CreditsPanel"));
        Wait(0.5f);
        // Half a second in, the label's alpha is still partway through its fade-in, and by ten
        // seconds it has reached 1.
        Assert.InRange(Label("Play"), 0.2f, 0.8f);
        Wait(10f);
        Assert.Equal(1f, Label("Play"));
        // The precision of 3 compares the volume to three decimal places, so float rounding does
        // not fail the check.
        Assert.Equal(0.7f, Get<AudioSource>("MainMenuUGUI").volume, 3);
        Assert.Equal("Panjabi", PlayerPrefs.GetString("Language"));
        Assert.True(Get<Toggle>("Punjabi").isOn && !Get<Toggle>("English").isOn);
    }

    [Fact]
    public void SavedLanguage_TurnsItsToggleOn()
    {
        Scene(before: () => PlayerPrefs.SetString("Language", "English"));
        Assert.True(Get<Toggle>("English").isOn && !Get<Toggle>("Punjabi").isOn);
        Scene(before: () => PlayerPrefs.SetString("Language", "Punjabi"));
        Assert.True(Get<Toggle>("Punjabi").isOn && !Get<Toggle>("English").isOn);
    }

    [Fact]
    public void NewGame_ShowsDifficultiesThenLoadsTheFirstLevel()
    {
        // With AdsStatus at 1, pressing Play shows an interstitial.
        Scene(before: () => PlayerPrefs.SetInt("AdsStatus", 1));
        Assert.False(Game.Instance.IsResumePossible(E_GameType.SinglePlayer));
        Wait(0.5f);
        Do("MainMenuUGUI OnPlay");
        Assert.True(Said("[ads] InterstitialDisplay"));
        Wait(0.4f);
        // By 0.4 s after Play, the Play button no longer responds and the difficulty panel is
        // showing.
        Assert.False(Get<Button>("Play").interactable);
        Assert.True(Active("DifficultyPanel") && Active("Hard"));
        Do("MainMenuUGUI NewHardGame");
        Wait(0.5f);
        Assert.Equal("Level1", Engine.Scene);
        Assert.Equal((int)E_GameDifficulty.Hard, PlayerPrefs.GetInt("SinglePlayerDifficulty"));
        Assert.True(Game.Instance.IsResumePossible(E_GameType.SinglePlayer));
    }

    [Fact]
    public void SavedGame_PlayLoadsItsLevel()
    {
        // When a saved game exists, Play goes straight to that save's level and skips the
        // difficulty panel.
        Scene(before: () => SinglePlayerSave.Save(2, E_GameDifficulty.Easy));
        Do("MainMenuUGUI OnPlay");
        Wait(0.4f);
        Assert.Equal("Level2", Engine.Scene);
    }

    [Fact]
    public void Panels_OpenAndGoBack()
    {
        Scene();
        Do("MainMenuUGUI OnSettings");
        Assert.True(Active("SettingsPanel"));
        Do("MainMenuUGUI OnBackSettingsMenu");
        Assert.False(Active("SettingsPanel"));
        Do("MainMenuUGUI OnCredits");
        Assert.True(Active("CreditsPanel"));
        // Opening the credits sets the scrollbar value to 1.
        Assert.Equal(1f, Get<Scrollbar>("Scrollbar Vertical").value);
        Do("MainMenuUGUI OnBackCreditsMenu");
        Assert.False(Active("CreditsPanel"));
        Do("MainMenuUGUI OnHelp");
        Assert.True(Active("HelpPanel"));
        Do("MainMenuUGUI OnHelpBack");
        Do("MainMenuUGUI OnShop");
        // Going back from Help and then opening the Shop leaves only the shop showing.
        Assert.True(Active("IAPShop") && !Active("HelpPanel"));
        Do("MainMenuUGUI OnShopBack");
        Assert.False(Active("IAPShop"));
    }

    [Fact]
    public void LanguageToggles_SaveTheirLanguage()
    {
        Scene();
        Do("MainMenuUGUI ToggleSound English");
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
        Do("MainMenuUGUI ToggleSound Punjabi");
        Assert.Equal("Punjabi", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void Reset_ClearsEverythingAndReloads()
    {
        Scene(before: () => { PlayerPrefs.SetInt("AdsStatus", 1); SinglePlayerSave.Save(3, E_GameDifficulty.Hard); });
        Game.Instance.HealthLevel = E_HealthLevel.Three;
        Do("MainMenuUGUI ResetGame");
        // One MainMenu load comes from Scene and the second comes from the reset, so the count is
        // exactly 2.
        Assert.Equal(2, Engine.Output.FindAll(s => s == "[engine] scene loaded: MainMenu").Count);
        Assert.False(PlayerPrefs.HasKey("AdsStatus") || SinglePlayerSave.Exists);
        Assert.Equal(E_HealthLevel.One, Game.Instance.HealthLevel);
    }

    [Fact]
    public void LinksExitAndLeaderboard()
    {
        Scene();
        Do("MainMenuUGUI OnRateUs");
        Do("MainMenuUGUI OnFacebook");
        Do("MainMenuUGUI OnLeaderBoard");
        Social.localUser.authenticated = true;
        Do("MainMenuUGUI OnLeaderBoard");
        // On Android, being signed in still does not open the leaderboard; it opens only on
        // IPhonePlayer.
        Assert.False(Said("[engine] ShowLeaderboardUI"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Do("MainMenuUGUI OnLeaderBoard");
        Get<MainMenuUGUI>("MainMenuUGUI").iOS_Link = "";
        Do("MainMenuUGUI OnRateUs");
        Do("MainMenuUGUI OnExit");
        // Only lines beginning "[engine] " without "scene" are kept. So the iOS rate call with an
        // empty link adds no OpenURL line, and the signed-out and Android leaderboard calls add
        // nothing either.
        Assert.Equal(new[] { "[engine] OpenURL market://details?id=com.example.game", "[engine] OpenURL https://www.facebook.com/examplestudio",
            "[engine] ShowLeaderboardUI", "[engine] Quit" }, Engine.Output.FindAll(s => s.StartsWith("[engine] ") && !s.Contains("scene")));
    }

    [Fact]
    public void ShopButtonsFollowOwnedAndWornOutfits()
    {
        // Outfit 2 is owned, outfit 4 is saved as not owned, outfit 1 has no key, and outfit 0 is
        // being worn.
        Scene(before: () => { PlayerPrefs.SetString("dress2", "true"); PlayerPrefs.SetString("dress4", "false"); PlayerPrefs.SetInt("CurrentDress", 0); });
        // Items 3 and 4 keep the class default (Applied), as a scene that sets no status would.
        Get<ShopItem>("ShopItem3").buttonStatus = Get<ShopItem>("ShopItem4").buttonStatus = ShopItem.ButtonStatus.Applied;
        Do("MainMenuUGUI OnShop");
        // The outfit being worn shows neither button, an owned outfit shows Apply, and one with no
        // "true" key shows Buy.
        Assert.False(Active("ShopItem0/Apply") || Active("ShopItem0/Buy"));
        Assert.True(Active("ShopItem2/Apply") && !Active("ShopItem2/Buy"));
        Assert.True(Active("ShopItem1/Buy") && !Active("ShopItem1/Apply"));
        Assert.True(Active("ShopItem3/Buy") && Active("ShopItem4/Buy"));
        Get<ShopItem>("ShopItem1").buttonStatus = ShopItem.ButtonStatus.Applied; // stale: a refresh puts it right
        Do("IAPShop Apply 2");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentDress"));
        Assert.Equal(0, PlayerPrefs.GetInt("PreviousDress"));
        // At 0.4 s the buttons still show the state from before the apply, and by 0.6 s the
        // refresh has run: the new outfit 2 hides both buttons, the previous outfit 0 offers
        // Apply, and the stale item 1 is back to Buy.
        Wait(0.4f);
        Assert.True(Active("ShopItem2/Apply"));
        Wait(0.2f);
        Assert.False(Active("ShopItem2/Apply") || Active("ShopItem2/Buy"));
        Assert.True(Active("ShopItem0/Apply") && Active("ShopItem1/Buy"));
        Do("IAPShop Apply 2");
        Wait(0.6f);
        Assert.True(Active("ShopItem2/Apply")); // worn and worn before: the earlier outfit's rule wins
    }

    [Fact]
    public void PlayerWearsTheSavedOutfit()
    {
        Scene("Level1");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentDress"));
        Assert.Equal("BlueOutfit", Get<Renderer>("Player").material.name);
        // Dresses 4 and 5 both map to WhiteOutfit, and each transparent material is named
        // "Transperent" followed by the outfit name.
        string[] outfits = { "BlueOutfit", "YellowOutfit", "GreenOutfit", "RedOutfit", "WhiteOutfit", "WhiteOutfit" };
        for (int dress = 0; dress <= 5; dress++)
        {
            PlayerPrefs.SetInt("CurrentDress", dress);
            // The outfit is applied on the next frame, and only after isDressChanged is raised.
            Get<PlayerCustomization>("Player").isDressChanged = true;
            Engine.Step(0.02f);
            Assert.Equal(outfits[dress], Get<Renderer>("Player").material.name);
            Assert.Equal("Transperent" + outfits[dress], Get<Agent>("Player").TransparentMaterial.name);
        }
        Obj("Player").SetActive(false);
        PlayerPrefs.SetInt("CurrentDress", 2);
        // Turning the player back on applies the saved dress without the flag. A fresh scene
        // likewise starts in the saved dress, so dress 3 gives RedOutfit.
        Obj("Player").SetActive(true);
        Assert.Equal("GreenOutfit", Get<Renderer>("Player").material.name);
        Scene("Level1", () => PlayerPrefs.SetInt("CurrentDress", 3));
        Assert.Equal("RedOutfit", Get<Renderer>("Player").material.name);
    }

    [Fact]
    public void ScoresPage_SavesField0AndKeepsTheValueOnAnError()
    {
        string file = System.IO.Path.GetTempFileName();
        // The server answers "1;300;200", and field 0 (here 1) is what ends up in AdsStatus.
        System.IO.File.WriteAllText(file, "1;300;200");
        HttpClient.DefaultProxy = new WebProxy("127.0.0.1", ScoresServer.Start(0, file));
        try
        {
            Scene();
            // This polls for up to 250 frames with a 20 ms sleep each, about five seconds, because
            // the request completes on another thread.
            for (int i = 0; i < 250 && !PlayerPrefs.HasKey("AdsStatus"); i++) { Engine.Step(0.02f); Thread.Sleep(20); }
            Assert.Equal(1, PlayerPrefs.GetInt("AdsStatus"));
        }
        finally { HttpClient.DefaultProxy = Closed; }
        var scores = HSController.Instance;
        Engine.Load("Level1");
        // The scores controller survives the load of Level1, so HSController.Instance is still the
        // same object.
        Assert.Same(scores, HSController.Instance);
        // With the closed proxy back in place the request fails, and the 5 set beforehand is kept.
        Scene(before: () => PlayerPrefs.SetInt("AdsStatus", 5));
        Engine.Run(1f, 0.02f, 20);
        Assert.Equal(5, PlayerPrefs.GetInt("AdsStatus"));
    }

    [Fact]
    public void Pause_StopsThePlayerDimsAndFreezesTimeAfterItsWait()
    {
        Scene("Level1");
        Do("PauseMenu Show");
        Assert.True(Said("[ads] DisplayBanner") && Active("PausePanel"));
        Assert.Equal(E_GameState.IngameMenu, Game.Instance.GameState);
        Assert.False(Get<CharacterController>("Player").enabled);
        Assert.Equal(0.3f, AudioListener.volume);
        // At 0.25 s time still runs and the screen fader has already reached 0.7. By 0.35 s the
        // pause's wait has ended and timeScale is 0.
        Wait(0.25f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.7f, Get<Image>("ScreenFader").color.a, 3);
        Wait(0.1f);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Resume_LetsTheGameRunAgain()
    {
        Scene("Level1");
        Do("PauseMenu Show");
        Wait(0.5f);
        Engine.Output.Clear();
        Do("PauseMenu Resume");
        // Resuming hides the banner at once, but the interstitial request is made only after the
        // fade-out, which is checked 0.25 s later.
        Assert.True(Said("[ads] BannerHide") && !Said("[ads] InterstitialRequest"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Get<CharacterController>("Player").enabled);
        Assert.False(Active("PausePanel"));
        Assert.Equal(E_GameState.Game, Game.Instance.GameState);
        Wait(0.25f);
        Assert.True(Said("[ads] InterstitialRequest"));
        Assert.Equal(0f, Get<Image>("ScreenFader").color.a);
        Do("PauseMenu Show");
        Do("PauseMenu Resume"); // within the pause's 0.3 s wait: time still runs after it
        Wait(0.5f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Quit_FadesOutAndLoadsTheMainMenu()
    {
        Scene("Level1");
        Do("PauseMenu Show");
        Wait(0.5f);
        Do("PauseMenu Quit");
        // At 1.06 s the mission audio has stopped and the fader is fully opaque, but Level1 is
        // still loaded. About 0.1 s later MainMenu has loaded and Mission.Instance is null.
        Wait(1.06f);
        Assert.False(Get<AudioSource>("Mission").isPlaying);
        Assert.Equal(1f, Get<Image>("ScreenFader").color.a);
        Assert.Equal("Level1", Engine.Scene);
        Wait(0.1f);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Null(Mission.Instance);
    }

    [Fact]
    public void MainMenuButton_LoadsThroughTheProgressBar()
    {
        Scene("Level1");
        Do("PauseMenu Show");
        Wait(0.5f);
        Do("PauseMenu OnMainMenu");
        Assert.True(Said("[ads] InterstitialDisplay") && Active("ProgressBar"));
        Assert.False(Active("ResumeButton") || Active("MainMenuButton"));
        Wait(0.5f);
        // Half a second in, the loading bar sits between 0.3 and 0.7, and MainMenu has loaded by
        // 1.1 s with volume back at 1.
        Assert.InRange(Get<Image>("LoadingBar").fillAmount, 0.3f, 0.7f);
        Wait(0.6f);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(1f, AudioListener.volume);
        Scene("Level1");
        Do("PauseMenu Show");
        Do("PauseMenu OnMainMenu"); // within the pause's 0.3 s wait: the menu does not arrive frozen
        Wait(1.2f);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HaloBlinksAndControlsClearTheFade()
    {
        Scene("Level1");
        Do("PauseMenu ToggleHalo");
        // The halo blinks: its alpha is 1 at 0.3 s, below 0.3 at 0.78 s, above 0.5 at 0.94 s, and
        // 0 at 1.34 s.
        Wait(0.3f);
        Assert.Equal(1f, Get<Image>("PlayerHalo").color.a);
        Wait(0.48f);
        Assert.True(Get<Image>("PlayerHalo").color.a < 0.3f);
        Wait(0.16f);
        Assert.True(Get<Image>("PlayerHalo").color.a > 0.5f);
        Wait(0.4f);
        Assert.Equal(0f, Get<Image>("PlayerHalo").color.a);
        Do("PauseMenu Show");
        Wait(0.3f);
        // Opening the controls clears the pause's screen fade.
        Do("PauseMenu ShowControls");
        Assert.Equal(0f, Get<Image>("ScreenFader").color.a);
    }

    [Fact]
    public void FireStrip_LightsOnlyForTheIgniterThenCrushesTheBoxes()
    {
        Scene("Level1");
        // Only the object named FireIgnitior lights the strip, and the player entering does
        // nothing.
        Do("FireStrip OnTriggerEnter Player");
        Wait(1f);
        Assert.False(Active("FireStrip/Strip1"));
        Do("FireStrip OnTriggerEnter FireIgnitior");
        Assert.True(Active("FireStrip/Strip1") && !Active("FireStrip/Strip2"));
        Wait(0.9f);
        // At 0.9 s after lighting, the last strip and FinalFire are on. About 1.5 s later the box
        // crush has fired "Bang" and swapped the complete box for the broken one, and 2 s after
        // that BoxCrush1 is gone, so Obj returns null.
        Assert.True(Active("FireStrip/Strip3") && Active("FireStrip/FinalFire"));
        Wait(1.5f);
        Assert.True(Active("BoxCrush1/DestroyBox") && !Active("BoxCrush1/CompleteBox") && Get<Animator>("BoxCrush1").parameters["Bang"]);
        Wait(2f);
        Assert.Null(Obj("BoxCrush1"));
    }

    [Fact]
    public void InteractiveObject_DoesItsAction()
    {
        Scene("Level1");
        Do("InteractiveObject-PlayAnimation DoInteraction");
        Assert.Equal("Open", Get<Animation>("InteractiveObject-PlayAnimation").playing);
        Do("InteractiveObject-HideObject DoInteraction");
        Assert.False(Active("InteractiveObject-HideObject"));
        Do("InteractiveObject-SwitchGravity DoInteraction");
        Assert.False(Get<Rigidbody>("InteractiveObject-SwitchGravity").isKinematic);
        Do("InteractiveObject-Fire OnTriggerEnter Player");
        // The fire object follows the same rule as FireStrip: the player's entry is ignored and
        // the igniter sets it off.
        Do("InteractiveObject-Fire OnTriggerEnter FireIgnitior");
        Wait(0.8f);
        Assert.True(Active("InteractiveObject-Fire/Strip2") && Active("InteractiveObject-Fire/FinalFire"));
        Wait(1.1f);
        // At 1.9 s after ignition the after-fire is showing and emitting, and 1 s later both the
        // fire object and the burnt object are hidden.
        Assert.True(Get<EllipsoidParticleEmitter>("AfterFire").emit && Active("AfterFire"));
        Wait(1f);
        Assert.False(Active("InteractiveObject-Fire") || Active("BurntObject"));
    }

    [Fact]
    public void Hit_BreaksAndTheLinkedObjectReacts()
    {
        Scene("Level1");
        Do("HitInteraction Break");
        Assert.Equal("Break", Get<Animation>("HitInteraction").playing);
        // The linked object is still visible right after the break and hides by 0.55 s, when
        // HitInteraction itself has been destroyed.
        Assert.True(Active("InteractiveObject-HideObject"));
        Wait(0.55f);
        Assert.False(Active("InteractiveObject-HideObject"));
        Assert.Null(Obj("HitInteraction"));
    }

    [Fact]
    public void Trigger_OnlyThePlayerSetsOffTheObstacle()
    {
        Scene("Level1");
        Assert.True(Get<BoxCollider>("TriggerObject").isTrigger);
        // The igniter entering the trigger leaves the particle showing, and only the player's
        // entry turns it off and raises isTrigger.
        Do("TriggerObject OnTriggerEnter FireIgnitior");
        Assert.True(Active("Particle"));
        Do("TriggerObject OnTriggerEnter Player");
        Assert.False(Active("Particle"));
        Assert.True(Get<Animator>("FallingItems").parameters["isTrigger"]);
        Do("FallingItems Restart");
        Assert.False(Get<Animator>("FallingItems").parameters["isTrigger"]);
        // Restart lowers isTrigger and sets the Reset trigger.
        Assert.True(Get<Animator>("FallingItems").parameters["Reset"]);
    }

    [Fact]
    public void SpawnerAndFlameThrowerKeepTime()
    {
        Scene("Level1");
        Assert.True(Active("FlameThrower/Fire") && Get<AudioSource>("FlameThrower").isPlaying);
        Wait(0.55f);
        // A fireball has been spawned with a nonzero force by 0.55 s, and a second one exists by
        // 2.35 s.
        Assert.NotEqual(default(Vector3), Get<Rigidbody>("Fireball(Clone)").force);
        Wait(1.8f);
        Assert.Equal(2, Engine.Objects.FindAll(g => g.name == "Fireball(Clone)").Count);
        Wait(0.75f);
        // The flame is off and silent by 3.1 s and back on by 6.1 s.
        Assert.False(Active("FlameThrower/Fire") || Get<AudioSource>("FlameThrower").isPlaying);
        Wait(3f);
        Assert.True(Active("FlameThrower/Fire") && Get<AudioSource>("FlameThrower").isPlaying);
    }

    [Fact]
    public void LevelProps()
    {
        Scene("Level1");
        Assert.Equal(2, Get<SpriteRenderer>("SortingOrderScript").sortingOrder);
        Assert.Equal("Default", Get<SpriteRenderer>("SortingOrderScript").sortingLayerName);
        // At HealthLevel One the first health background shows. After the level is set to Two and
        // Level1 reloads without Scene, the second one shows.
        Assert.True(Active("HealthBackground1") && !Active("HealthBackground2"));
        Wait(1.9f);
        Assert.False(Active("HelpPanel"));
        Wait(0.2f);
        // The help panel appears between 1.9 s and 2.1 s into the level.
        Assert.True(Active("HelpPanel"));
        Game.Instance.HealthLevel = E_HealthLevel.Two;
        Engine.Load("Level1");
        Engine.Step(0.02f);
        Assert.True(Active("HealthBackground2") && !Active("HealthBackground1"));
        Do("type TempLoad 3");
        Do("TempLoad OnClick");
        // After "type TempLoad 3", the OnClick leads to Level3.
        Assert.Equal("Level3", Engine.Scene);
    }
}
