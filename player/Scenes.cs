// Digit Drop's scenes, built in code as Unity would load them from the scene files: each object
// with the components and references its scripts read. Art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Must run before the first scene load, and Player.Start calls it just before loading
    /// StartScene. Engine.Build runs each entry while it is building a scene, so scripts added
    /// inside an entry get Awake only after the whole scene exists. The fields assigned after each
    /// AddComponent are therefore already set when Awake reads them.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["StartScene"] = StartScene;
        Engine.scenes["MenuScene"] = MenuScene;
        // The tutorial uses the plain board layout, and the lambda drops the Board that BoardScene
        // returns because no pause menu is attached here.
        Engine.scenes["TutorialScene"] = () => BoardScene();
        Engine.scenes["TutorialScene2"] = () => Make<TutorialScript>("Tutorial");
        Engine.scenes["DigitsScene"] = DigitsScene;
        Engine.scenes["GameOverScene"] = GameOverScene;
        Engine.scenes["ShopScene"] = ShopScene;
        Engine.scenes["DailyChallengeScene"] = DailyChallengeScene;
        Engine.scenes["EndlessScene"] = EndlessScene;
    }

    static void StartScene()
    {
        var app = Make<App>("App");
        app.gameObject.AddComponent<DDOL>();
        app.adManager = app.gameObject.AddComponent<AdManager>();
        app.leaderBoardManager = app.gameObject.AddComponent<LeaderBoardManager>();
        // The managers share App's object, and Awake waits until the scene is built, so
        // Purchase.Awake can already find App with FindObjectOfType.
        app.IAPManager = app.gameObject.AddComponent<Purchase>();
        app.scoreClip = new AudioClip { name = "Score", length = 1f };
        app.gameOverClip = new AudioClip { name = "GameOver", length = 2f };
        app.tapClip = new AudioClip { name = "Tap", length = 0.2f };
        app.fiveSecondClip = new AudioClip { name = "FiveSeconds", length = 5f };
        Make<LoadScene>("Loader");
    }

    static void MenuScene()
    {
        var menu = Make<ButtonScripts>("Menu");
        menu.mainCamera = Make<Camera>("Main Camera");
        menu.fadeBackGround = new GameObject("FadeBackground");
        menu.fadeAnim = MakeAnimation(menu.fadeBackGround, "MenuFade", 0.5f);
        menu.soundImage = Make<Image>("SoundButton");
        menu.audioOnSprite = new Sprite { name = "AudioOn" };
        menu.audioOffSprite = new Sprite { name = "AudioOff" };
        var title = MakeText("Title", null, "Digit Drop");
        title.transform.position = new Vector3(0f, 8f, 0f);
        title.gameObject.AddComponent<MenuTitleSript>();
    }

    /// <summary>
    /// Returns the Board so DigitsScene can attach the pause menu to the same canvas.
    /// </summary>
    static Board BoardScene()
    {
        Make<Camera>("Main Camera").gameObject.AddComponent<TouchController>();
        var board = Make<Board>("Board");
        board.c = Make<Canvas>("Canvas");
        var ui = board.c.transform;
        // The tile and number templates are made like scene objects, so their scripts first join
        // the running list, and Engine.KeepOut then takes them out again. Without that, the
        // template tile would be found by FindObjectsOfType, hit by Physics2D.Raycast and updated
        // each frame; Instantiate puts copies back in.
        var tile = new GameObject("Tile", typeof(Tile), typeof(Animation), typeof(SpriteRenderer), typeof(BoxCollider2D));
        // RectTransform is listed so the GameObject constructor uses it as the transform instead
        // of a plain Transform.
        var number = new GameObject("Number", typeof(RectTransform), typeof(Text), typeof(Animation), typeof(Number));
        // The clip set on the template goes with every copy, since Instantiate clones each
        // component.
        number.GetComponent<Animation>().clip = new AnimationClip { name = "NumberOut", length = 0.1f };
        Engine.KeepOut(tile);
        Engine.KeepOut(number);
        board.tilePrefab = tile;
        board.numberPrefab = number;
        board.gameText = MakeText("Target", ui);
        board.timeLabelText = MakeText("TimeLabel", ui, "Time");
        board.timeText = MakeText("Time", ui);
        board.scoreText = MakeText("Score", ui);
        board.powerL1 = MakeText("PowerLabel1", ui);
        board.powerL2 = MakeText("PowerLabel2", ui);
        MakeAnimation(board.powerL1.gameObject, "PowerLabel1Anim", 0.3f);
        MakeAnimation(board.powerL2.gameObject, "PowerLabel2Anim", 0.3f);
        board.timePUButton = new GameObject("TimePUButton");
        board.shufflePUButton = new GameObject("ShufflePUButton");
        board.doubleDigitPUButton = new GameObject("DoubleDigitPUButton");
        // Each power-up count is a child of its button object, so it is inactive whenever the
        // button is and is destroyed along with it.
        board.timePUText = MakeText("TimePowerUps", board.timePUButton.transform);
        board.shufflePUText = MakeText("ShufflePowerUps", board.shufflePUButton.transform);
        board.doubleDigitPUText = MakeText("DoubleDigitPowerUps", board.doubleDigitPUButton.transform);
        board.pauseButton = Make<Button>("PauseButton", ui);
        board.tutorialFadeOutAnimation = MakeAnimation(board.gameObject, "TutorialFadeOut", 1f);
        return board;
    }

    static void DigitsScene()
    {
        var board = BoardScene();
        var pause = Make<PauseMenu>("PauseMenu", board.c.transform);
        MakeAnimation(pause.gameObject, "IAPModalAnimation", 0.3f);
        pause._board = board;
        pause.panel = Make<Image>("PausePanel", board.c.transform);
        pause.middleButtonText = MakeText("MiddleButton", pause.transform, "Restart");
        pause.bottomButton = new GameObject("HomeButton");
        // HomeButton is made at the root and then moved under the pause menu, so hiding the menu
        // hides it too.
        pause.bottomButton.transform.SetParent(pause.transform);
    }

    static void GameOverScene()
    {
        var over = Make<GameOverScript>("GameOver");
        over.gameObject.AddComponent<TouchControllerGameOVer>();
        over.scoreLabelText = MakeText("ScoreLabel");
        over.currentScoreText = MakeText("Score");
        over.highScoreText = MakeText("HighScore");
        over.digitVaultText = MakeText("DigitVault");
        over.timePUText = MakeText("TimePowerUps");
        over.shufflePUText = MakeText("ShufflePowerUps");
        over.doubleDigitPUText = MakeText("DoubleDigitPowerUps");
    }

    static void ShopScene()
    {
        var shop = Make<ShopSceneScript>("Shop");
        shop.digitVaultText = MakeText("DigitVault");
        shop.timePUText = MakeText("TimePowerUps");
        shop.shufflePUText = MakeText("ShufflePowerUps");
        shop.doubleDigitPUText = MakeText("DoubleDigitPowerUps");
        shop.iapView = MakeIAPScreen();
        shop.iapDigitVaultText = MakeText("IAPDigitVault", shop.iapView.transform);
    }

    static void DailyChallengeScene()
    {
        var daily = Make<DailyChallengeScript>("DailyChallenge");
        daily.playsLeftText = MakeText("PlaysLeft");
        daily.highScoreText = MakeText("HighScore");
        daily.digitVaultText = MakeText("DigitVault");
        daily.buyPlayScreen = MakeIAPScreen();
    }

    static void EndlessScene()
    {
        var endless = Make<EndlessModeScript>("Endless");
        endless.playButtonText = MakeText("PlayButton", null, "Buy");
        endless.restorePurchaseButton = new GameObject("RestorePurchaseButton");
    }

    /// <summary>
    /// Shared by the shop and the daily challenge: a screen object with its modal animation and a
    /// panel image under it.
    /// </summary>
    static IAPScreen MakeIAPScreen()
    {
        var screen = Make<IAPScreen>("IAPScreen");
        MakeAnimation(screen.gameObject, "IAPModalAnimation", 0.3f);
        screen.panel = Make<Image>("IAPPanel", screen.transform);
        // Disabled so the player's show command, which lists only enabled images, does not report
        // the panel until a script enables it.
        screen.panel.enabled = false;
        return screen;
    }

    /// <summary>
    /// Sets the parent before adding the component, so the new script's object is already in place;
    /// a null parent leaves a root object.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    static Text MakeText(string name, Transform parent = null, string text = "")
    {
        var label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Animation MakeAnimation(GameObject go, string clip, float length)
    {
        var animation = go.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = clip, length = length };
        return animation;
    }
}
