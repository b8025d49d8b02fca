/*
 * Builds both scenes in code: each builder creates its objects with Make and then sets the fields
 * the game's scripts read, as an inspector would. SceneManager.LoadScene runs a builder completely
 * before sending Awake to the root objects, so every reference set here is in place when the
 * scripts wake. The game scene keeps its templates, such as the projectile, item, walls and six
 * enemies, under an inactive Prefabs object, so those objects get no Awake and no updates while
 * they serve as templates. Shared objects are passed by reference: the projectile reaches the
 * projectile array, the player and the shooting enemies, and one volume slider serves both pause
 * panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// The two scenes, built from the game's classes and wired as a scene's inspector would wire them.
/// </summary>
public static class Scenes
{
    public static void MainMenu()
    {
        // The tag is what Camera.main searches for, so this camera is the one Program.Run uses for
        // aim.
        Make("Main Camera", null, typeof(Camera), typeof(AutoCameraPan)).tag = "MainCamera";
        // Each scene makes its own AudioManager, since loading a scene destroys the previous
        // scene's root objects.
        Audio();
        // The canvas carries the four menu scripts, so click commands aimed at "Canvas" reach all
        // of them.
        GameObject canvas = Make("Canvas", null, typeof(DisplayScore), typeof(LoadSceneOnClick), typeof(LoadAudioOptionsOnClick), typeof(ExitApp));
        DisplayScore scores = canvas.GetComponent<DisplayScore>();
        // The title label's object is what DisplayScore receives, not the Text component.
        scores.textAM = Label("Title", canvas, "Main menu").gameObject;
        scores.menu = Make("MenuPanel", canvas.transform, typeof(RectTransform));
        Label("MenuText", scores.menu, "Play | Scores | Options | Exit");
        scores.button = Label("BackButton", canvas, "Back").gameObject;
        scores.highScoreText = Label("ScoreNames", canvas, "");
        scores.highScoreText2 = Label("ScoreValues", canvas, "");
        // scoreText and scoreText2 are the objects of the same two labels assigned just above, so
        // hiding them hides the score lists.
        scores.scoreText = scores.highScoreText.gameObject;
        scores.scoreText2 = scores.highScoreText2.gameObject;
        // Only the title and the menu panel start visible; the back button and both score lists
        // are shown when the scores view opens.
        foreach (GameObject hidden in new[] { scores.button, scores.scoreText, scores.scoreText2 })
            hidden.SetActive(false);
        LoadAudioOptionsOnClick options = canvas.GetComponent<LoadAudioOptionsOnClick>();
        // The options script and DisplayScore share the same menu panel object.
        options.menu = scores.menu.transform as RectTransform;
        // The out argument writes the new slider straight into options.volumeSlider.
        options.audioMenu = AudioPanel(canvas.transform, out options.volumeSlider);
        // The listener reads AudioManager.instance each time the value changes, not the manager
        // built above.
        options.volumeSlider.onValueChanged.AddListener(volume => AudioManager.instance.SetMasterVolume(volume));
    }

    public static void Game()
    {
        // Both layer numbers come from the names Program.Start registered, so projectiles pass
        // through the player.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Projectiles"), LayerMask.NameToLayer("Player"));
        Physics2D.IgnoreLayerCollision(9, LayerMask.NameToLayer("Enemies"));
        Transform prefabs = Make("Prefabs", null).transform;
        // Deactivating the parent before adding templates keeps every template below it out of
        // Awake, Start and Update.
        prefabs.gameObject.SetActive(false);
        // A small ball of radius 0.1 with no drag, made fully bouncy by the material set below.
        GameObject projectile = Body(Make("Projectile", prefabs, typeof(SpriteRenderer), typeof(TrailRenderer)), 0.1f, 0);
        projectile.tag = "Projectile";
        projectile.layer = LayerMask.NameToLayer("Projectiles");
        projectile.GetComponent<Rigidbody2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 1 };
        Make("Particle System", projectile.transform, typeof(ParticleSystem));
        GameObject item = Make("Item", prefabs, typeof(SpriteRenderer), typeof(ItemHolder));
        // A trigger collider, so the player can stand on an item without being stopped by it.
        item.AddComponent<Collider2D>().isTrigger = true;
        item.tag = "Item";

        // These three names must match what Program.Screen looks up when it lists enemies, items
        // and shots.
        Make("Enemies", null);
        Make("Projectiles", null);
        Make("Items", null);
        // The array holds the single projectile template.
        Make("ProjectilePrefabArray", null).AddComponent<ProjectilePrefabArray>().prefabs = new[] { projectile };
        AudioManager audio = Audio();
        RoomGenerator room = Make("Room", null).AddComponent<RoomGenerator>();
        // The entry door reference is the Room object itself.
        room.door_in_instance = room.gameObject;
        room.genericItem = item;
        // Walls, rocks and pillars are solid and tagged "Obstacle"; the door is solid but keeps
        // the "Untagged" tag.
        room.wall = Solid(Make("Wall", prefabs, typeof(SpriteRenderer)), "Obstacle");
        room.floor = Make("Floor", prefabs, typeof(SpriteRenderer));
        room.obstacles = new[] { Solid(Make("Rock", prefabs, typeof(SpriteRenderer)), "Obstacle"), Solid(Make("Pillar", prefabs, typeof(SpriteRenderer)), "Obstacle") };
        room.door = Solid(Make("Door", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(DoorController)), "Untagged");
        room.rune = Make("Rune", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(RuneSpawn));
        // All six enemies get the same stats from Enemy; they differ in element and in the
        // movement and shooting scripts, and the totem has no movement script at all.
        room.enemies = new[] {
            Enemy("FireMage", prefabs, ElementalTypes.elements.fire, projectile, typeof(BasicEnemyMovement), typeof(EnemyShootAi)),
            Enemy("EarthGolem", prefabs, ElementalTypes.elements.earth, projectile, typeof(AggressiveEnemyMovement), typeof(EnemyShootAi)),
            Enemy("AirSpirit", prefabs, ElementalTypes.elements.air, projectile, typeof(RandomEnemyMovement), typeof(EnemyShootAi)),
            Enemy("WaterMage", prefabs, ElementalTypes.elements.water, projectile, typeof(EnemyMovementAI), typeof(EnemyShootAi)),
            Enemy("LightningMage", prefabs, ElementalTypes.elements.lightning, projectile, typeof(EnemyMovementAI), typeof(EnemyShootAi)),
            Enemy("Totem", prefabs, ElementalTypes.elements.arcana, projectile, typeof(TotemShootAI)) };

        GameObject canvas = Make("Canvas", null);
        GameObject crosshair = Make("Crosshair", canvas.transform, typeof(Image), typeof(Crosshair));
        // Radius 0.4 and drag 10, the same body as every enemy.
        GameObject player = Body(Make("Player", null, typeof(Animator), typeof(SpriteRenderer), typeof(PlayerController), typeof(PlayerStats), typeof(PlayerItemHolder)), 0.4f, 10);
        player.tag = "Player";
        // Placing the player on this layer is what makes the projectile collision rule above
        // apply.
        player.layer = LayerMask.NameToLayer("Player");
        Make("Weapon", player.transform, typeof(SpriteRenderer), typeof(WeaponRotate));
        PlayerController controller = player.GetComponent<PlayerController>();
        controller.projectile = projectile;
        // A clip is a name and a length in seconds, so this shot sound plays for 0.2 s.
        controller.shotSound = new AudioClip("shot", 0.2f);
        PlayerStats stats = player.GetComponent<PlayerStats>();
        stats._hp = 10;
        stats._mp = 50;
        stats._movementSpeed = 3;
        stats._attackSpeed = 2;
        stats._accuracy = 5;
        stats.invulnerabilityTime = 1;
        stats.fireSound = new AudioClip("fire", 1);
        stats.iceSound = new AudioClip("ice", 1);
        // Ten heart images; Program.Screen reports hearts as the number still enabled.
        stats.img = new Image[10];
        for (int i = 0; i < 10; i++)
            stats.img[i] = Make("Heart" + i, canvas.transform, typeof(Image)).GetComponent<Image>();
        stats.manaBar = Make("ManaBar", canvas.transform, typeof(Image)).GetComponent<Image>();
        stats.manaText = Label("ManaText", canvas, "");
        stats.dmgText = Label("PowerText", canvas, "");
        stats.accuracyText = Label("AccuracyText", canvas, "");
        stats.attackSpeedText = Label("AttackSpeedText", canvas, "");
        stats.movementSpeedText = Label("MovementSpeedText", canvas, "");
        stats.RangeText = Label("RangeText", canvas, "");
        PlayerItemHolder holder = player.GetComponent<PlayerItemHolder>();
        holder.activeSlot = Make("ActiveSlot", canvas.transform, typeof(Image)).GetComponent<Image>();
        holder.activeSlot.sprite = Resources.Load<Sprite>("Sprites/overcharger");
        // Three gem slots, each starting with the empty-slot sprite.
        holder.gems = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            holder.gems[i] = Make("Gem" + i, canvas.transform, typeof(Image)).GetComponent<Image>();
            holder.gems[i].sprite = Resources.Load<Sprite>("Sprites/emptyslot");
        }
        holder.textInfo = Label("InfoText", canvas, "");
        // The info label starts hidden.
        holder.textInfo.gameObject.SetActive(false);
        holder.genericItem = item;
        // The help panel's ExitHelpInfo gets the crosshair object made at the top of the canvas.
        holder.helpInfo = Make("HelpPanel", canvas.transform, typeof(ExitHelpInfo));
        holder.helpInfo.GetComponent<ExitHelpInfo>().crosshair = crosshair;
        Label("HelpText", holder.helpInfo, "Items: F takes the item you stand on, G drops the oldest gem, Space uses the active item.");

        // Placed at z = -10 so the orthographic camera looks at the z = 0 plane, and told to
        // follow the player.
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraController), typeof(CameraFollowTarget), typeof(LensAberrations));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<CameraFollowTarget>().target = player;

        GameManager manager = Make("GameManager", null).AddComponent<GameManager>();
        manager.LevelTransitionPanel = Make("LevelPanel", canvas.transform);
        manager.levelText = Label("LevelText", manager.LevelTransitionPanel, "");
        manager.gameOverText = Label("GameOverText", manager.LevelTransitionPanel, "");
        manager.scorePanel = Make("ScorePanel", canvas.transform, typeof(RectTransform)).transform as RectTransform;
        manager.nameInput = Make("NameInput", manager.scorePanel, typeof(InputField)).GetComponent<InputField>();
        manager.highScoreText = Label("HighScoreText", manager.scorePanel.gameObject, "");
        manager.newGameButton = Label("NewGameButton", manager.scorePanel.gameObject, "New game").gameObject;
        // The send button label is not stored in any field.
        Label("SendButton", manager.scorePanel.gameObject, "Send score");
        manager.timeText = Label("TimeText", canvas, "");
        manager.scoreText = Label("ScoreText", canvas, "Score: 0");
        // Two success clips.
        manager.successClips = new[] { new AudioClip("success1", 1), new AudioClip("success2", 1) };
        manager.gameOverClip = new AudioClip("gameover", 2);

        MenuActive pause = Make("PauseMenu", canvas.transform, typeof(MenuActive)).GetComponent<MenuActive>();
        // The pause panel carries its own LoadAudioOptionsOnClick, and the audio panel gets a
        // second one below.
        pause.menu = Make("PausePanel", pause.transform, typeof(RectTransform), typeof(LoadAudioOptionsOnClick)).transform as RectTransform;
        Make("EndGameButton", pause.menu, typeof(OnClickButton));
        Label("PauseText", pause.menu.gameObject, "Paused: Options | End game");
        // The out argument puts the pause slider into GameManager, which then shares it with both
        // options scripts.
        pause.audioPanel = AudioPanel(pause.transform, out manager.volumeSlider);
        pause.audioPanel.gameObject.AddComponent<LoadAudioOptionsOnClick>();
        // Both options scripts get the same menu, audio panel and slider, so switching works from
        // either panel.
        foreach (LoadAudioOptionsOnClick options in new[] { pause.menu.GetComponent<LoadAudioOptionsOnClick>(), pause.audioPanel.GetComponent<LoadAudioOptionsOnClick>() })
        {
            options.menu = pause.menu;
            options.audioMenu = pause.audioPanel;
            options.volumeSlider = manager.volumeSlider;
        }
    }

    /// <summary>
    /// A null parent makes a root object; only root objects are awakened directly by the scene
    /// load, and their children are reached through them.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent);
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        // A label is a RectTransform and a Text, already holding its starting text.
        Text label = Make(name, parent.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The panel starts hidden; the slider comes back through the out parameter and the panel as
    /// the return value.
    /// </summary>
    static RectTransform AudioPanel(Transform parent, out Slider slider)
    {
        GameObject panel = Make("AudioPanel", parent, typeof(RectTransform));
        slider = Make("VolumeSlider", panel.transform, typeof(Slider)).GetComponent<Slider>();
        Label("VolumeText", panel, "Volume");
        panel.SetActive(false);
        return (RectTransform)panel.transform;
    }

    /// <summary>
    /// One object holds the music source and four sound sources.
    /// </summary>
    static AudioManager Audio()
    {
        GameObject go = Make("AudioManager", null, typeof(AudioManager), typeof(AudioSource));
        AudioManager audio = go.GetComponent<AudioManager>();
        // Read before the AddComponent loop, when the source added by Make is the only AudioSource
        // on the object.
        audio.musicSource = go.GetComponent<AudioSource>();
        audio.soundSources = new AudioSource[4];
        for (int i = 0; i < audio.soundSources.Length; i++)
            audio.soundSources[i] = go.AddComponent<AudioSource>();
        return audio;
    }

    static GameObject Solid(GameObject go, string tag)
    {
        // A collider with its default size; only Body sets a radius.
        go.AddComponent<Collider2D>();
        go.tag = tag;
        return go;
    }

    static GameObject Body(GameObject go, float radius, float drag)
    {
        // Drag and collider radius are the only body settings; enemies and the player use 0.4 and
        // 10.
        go.AddComponent<Rigidbody2D>().drag = drag;
        go.AddComponent<Collider2D>().radius = radius;
        return go;
    }

    /// <summary>
    /// Every enemy starts with 3 hp, 50 mp, speed 1.5, attack speed 0.5, range 6 and is worth 10
    /// points; the element and scripts are what set them apart.
    /// </summary>
    static GameObject Enemy(string name, Transform prefabs, ElementalTypes.elements element, GameObject projectile, params Type[] scripts)
    {
        GameObject enemy = Body(Make(name, prefabs, typeof(Animator), typeof(SpriteRenderer), typeof(EnemyStats)), 0.4f, 10);
        enemy.tag = "Enemy";
        enemy.layer = LayerMask.NameToLayer("Enemies");
        EnemyStats stats = enemy.GetComponent<EnemyStats>();
        stats.element = element;
        stats._hp = 3;
        stats._mp = 50;
        stats._movementSpeed = 1.5f;
        stats._attackSpeed = 0.5f;
        stats._range = 6;
        stats.scoreValue = 10;
        foreach (Type script in scripts)
            enemy.AddComponent(script);
        // Only enemies with EnemyShootAi get the projectile, so the totem, which uses
        // TotemShootAI, receives none here.
        if (enemy.GetComponent<EnemyShootAi>() != null)
            enemy.GetComponent<EnemyShootAi>().projectile = projectile;
        return enemy;
    }
}
