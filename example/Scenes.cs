// The game's scenes, built from the scripts and the stand-in with every reference the inspector would set.
// Art and sound are blank placeholders; prefabs are objects in no scene, made before the first load.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code. Register makes the shared mixers, snapshots and prefabs once, then
/// gives Engine one builder per scene name; each builder creates its objects and sets their fields
/// through the Make and Add helpers below. The static fields carry those shared objects from
/// Register into every later build, so Register must run before any scene loads, as Host.Start does
/// before loading "Splash Screen".
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Four separate mixers: the groups in Options are made on them, but all four snapshots belong
    /// to the master mixer alone.
    /// </summary>
    private static AudioMixer masterMixer;
    private static AudioMixer musicMixer;
    private static AudioMixer sfxMixer;
    private static AudioMixer voMixer;
    /// <summary>
    /// Kept in a fixed order so PlayerDataManager can pick them by index: 0 is music and effects
    /// on, 1 music on and effects off, 2 music off and effects on, 3 both off.
    /// </summary>
    private static AudioMixerSnapshot[] snapshots;

    /// <summary>
    /// Prefabs live in no scene; each scene that stores one of these fields gets the same object.
    /// </summary>
    private static GameObject sound;
    private static GameObject dust;
    private static GameObject deathParticles;
    private static GameObject burst;
    private static GameObject scorePopup;
    private static GameObject checkpointPopup;
    private static GameObject bullet;
    private static GameObject seed;
    private static GameObject coin;
    private static GameObject petal;
    private static GameObject explosion;
    private static GameObject spawnedEnemy;

    public static void Register()
    {
        // Grapple points test for platforms on layer 12; the player is on layer 8 and bomb parts on 11.
        Engine.SetLayerName(12, "Platform");
        masterMixer = new AudioMixer("Master Mixer");
        musicMixer = new AudioMixer("Music Mixer");
        sfxMixer = new AudioMixer("SFX Mixer");
        voMixer = new AudioMixer("VO Mixer");
        // The order of these names fixes the indices PlayerDataManager reads, so reordering them
        // would pair each toggle state with the wrong snapshot.
        snapshots = new[] { "Music On FX On", "Music On FX Off", "Music Off FX On", "Music Off FX Off" }.Select(name => new AudioMixerSnapshot(name, masterMixer)).ToArray();
        // The prefabs must exist before any builder runs, because builders copy these fields; a
        // builder run earlier would store null.
        MakePrefabs();

        // These names are the keys a load asks for, such as "Splash Screen" from Host.Start or the
        // name given to Host's load command, so they must be spelt the same on both sides.
        Engine.RegisterScene("Splash Screen", SplashScreen);
        Engine.RegisterScene("Main Menu", MainMenu);
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("Level Select", LevelSelect);
        Engine.RegisterScene("Options", Options);
        Engine.RegisterScene("Credits", Credits);
        Engine.RegisterScene("Win Credits", WinCredits);
        for (int level = 1; level <= 3; level++)
        {
            // Copied on each pass because the lambda runs later. Capturing level itself would
            // share the one loop variable, which ends at 4, so every level scene would build
            // Level(4).
            int number = level;
            Engine.RegisterScene("Level " + number, () => Level(number));
        }
    }

    /// <summary>
    /// The position is set after parenting, so x and y are local to the parent: Make("Eyes", 0,
    /// 0.3f, playerSprite) sits 0.3 above the player sprite. z is always 0.
    /// </summary>
    private static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// The setter runs right after AddComponent, on the new component. The component is returned so
    /// a caller can keep it, as Level keeps the checkpoint tracker.
    /// </summary>
    private static T Add<T>(GameObject gameObject, Action<T> set = null) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// A named object with one Text. Host's show command prints that text while the object is
    /// active and the Text is enabled.
    /// </summary>
    private static GameObject Label(string name, string text, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject label = Make(name, x, y, parent);
        Add<Text>(label, t => t.text = text);
        return label;
    }

    /// <summary>
    /// Each call makes a new sprite named after its argument, so two calls with the same name give
    /// two distinct sprites.
    /// </summary>
    private static Sprite Art(string name)
    {
        return new Sprite(name);
    }

    /// <summary>
    /// A rigidbody plus a box collider of default size. Gravity scale defaults to 0; the coin
    /// prefab is the only Body given 1.
    /// </summary>
    private static GameObject Body(string name, float x, float y, GameObject parent = null, float gravityScale = 0)
    {
        GameObject body = Make(name, x, y, parent);
        Add<Rigidbody2D>(body, r => r.gravityScale = gravityScale);
        Add<BoxCollider2D>(body);
        return body;
    }

    /// <summary>
    /// Names the sprite after the object and returns the same object, so it can wrap the other
    /// helpers, as in Sprite(Body("Carrot", 15, 10)).
    /// </summary>
    private static GameObject Sprite(GameObject gameObject)
    {
        Add<SpriteRenderer>(gameObject, s => s.sprite = Art(gameObject.name));
        return gameObject;
    }

    /// <summary>
    /// A trigger box with no rigidbody of its own.
    /// </summary>
    private static GameObject Trigger(string name, float x, float y, GameObject parent = null)
    {
        GameObject trigger = Make(name, x, y, parent);
        Add<BoxCollider2D>(trigger, b => b.isTrigger = true);
        return trigger;
    }

    /// <summary>
    /// Duration and start lifetime get the same value: Particles("Dust", 0.5f) sets both to 0.5.
    /// </summary>
    private static GameObject Particles(string name, float lifetime, GameObject parent = null)
    {
        GameObject particles = Make(name, 0, 0, parent);
        Add<ParticleSystem>(particles, p => p.main = new ParticleSystem.MainModule { duration = lifetime, startLifetimeMultiplier = lifetime });
        return particles;
    }

    /// <summary>
    /// Order matters here: sound comes first because later prefabs store it, burst comes before the
    /// bullet that lists it, scorePopup before coin, and deathParticles before spawnedEnemy.
    /// </summary>
    private static void MakePrefabs()
    {
        sound = Make("Sound");
        Add<AudioSource>(sound, a => a.clip = new AudioClip("Blank Clip", 0.5f));
        // Bounds of 0.9 and 1.1 sit ten percent either side of a pitch of 1.
        Add<RandomizePitch>(sound, r => { r.pitchRangeMin = 0.9f; r.pitchRangeMax = 1.1f; });
        Add<DestroyAudioAfterDuration>(sound);

        dust = Particles("Dust", 0.5f);
        Add<DestroyParticleSystemAfterDuration>(dust);
        deathParticles = Particles("Death Particles", 0.5f);
        Add<DestroyParticleSystemAfterDeath>(deathParticles);
        // The bullet stores the parent Burst object, but the destroying component goes on its
        // child particle system.
        burst = Make("Burst");
        Add<DestroyParticleSystemAndParentAfterDuration>(Particles("Burst Particles", 0.5f, burst));

        // Each popup is a parent that holds its script, with an empty child Text.
        scorePopup = Make("Score Popup");
        Add<TextParticle>(scorePopup);
        Label("Score Popup Text", "", scorePopup);
        checkpointPopup = Make("Checkpoint Popup");
        Add<CheckpointMarker>(checkpointPopup);
        Label("Checkpoint Popup Text", "", checkpointPopup);

        // Bullet and seed are both gravity-free Bodies, and each lists one effect prefab: burst
        // for the bullet, dust for the seed.
        bullet = Body("Bullet", 0, 0);
        Add<BulletOnCollision>(bullet, b => b.particles = new[] { burst });
        Add<AudioSource>(Make("Bullet Sound", 0, 0, bullet));
        seed = Body("Seed", 0, 0);
        Add<BulletDie>(seed, b => b.particles = new[] { dust });

        // A gravity scale of 1 makes this the one falling body built here. WinCredits hands it to
        // the coin launcher.
        coin = Sprite(Body("Coin", 0, 0, null, 1));
        Add<CoinScoreIncrease>(coin, c => { c.scoreParticle = scorePopup; c.audioPrefab = sound; });
        petal = Make("Petal");
        Add<SpriteRenderer>(petal, s => s.sprite = Art("Petal"));

        // A gravity-free body whose circle collider starts at radius 0, with a child sprite.
        explosion = Make("Explosion");
        Add<Rigidbody2D>(explosion, r => r.gravityScale = 0);
        Add<CircleCollider2D>(explosion, c => c.radius = 0);
        Add<ExplosionExpandOverTime>(explosion);
        Add<KnockbackOnCollide>(explosion);
        Add<SpriteRenderer>(Make("Explosion Sprite", 0, 0, explosion));

        // Unlike the enemies that Enemy builds, this one carries HazardDamage and no
        // KillOnPlayerGrappleCollision. Each level's GenerateEnemies receives it.
        spawnedEnemy = Sprite(Body("Spawned Enemy", 0, 0));
        Add<Health>(spawnedEnemy);
        Add<DestroyOnDeath>(spawnedEnemy, d => { d.particles = new[] { deathParticles }; d.deathSoundPrefabs = new[] { sound }; });
        Add<HazardDamage>(spawnedEnemy);
    }

    // Every scene holds one, as the scripts expect one wherever the game starts; the singleton keeps the first.
    private static void PlayerDataManager()
    {
        // Every builder calls PlayerDataManager first, so this is the first object each scene
        // creates; Host's name lookup therefore reaches it before any other object with the same
        // name.
        GameObject manager = Make("PlayerDataManager");
        Add<TimeScoreSingleton>(manager);
        Add<SetAudioMixerSnapshot>(manager, s =>
        {
            s.musicOnFXOn = snapshots[0];
            s.musicOnFXOff = snapshots[1];
            s.musicOffFXOn = snapshots[2];
            s.musicOffFXOff = snapshots[3];
        });
    }

    /// <summary>
    /// A label with ButtonConfig and an AudioSource but no Button. Host's send command refuses only
    /// a Button that is present and disabled, so it accepts these whenever they are active.
    /// </summary>
    private static GameObject MenuButton(string name, string text, GameObject parent = null)
    {
        GameObject button = Label(name, text, parent);
        Add<ButtonConfig>(button);
        Add<AudioSource>(button);
        return button;
    }

    private static void SplashScreen()
    {
        PlayerDataManager();
        GameObject tap = Label("Tap To Start", "TAP TO START");
        // Points to "Main Menu", a name registered in Register.
        Add<TapToStart>(tap, t => { t.audioPrefab = sound; t.nextScene = "Main Menu"; });
    }

    private static void MainMenu()
    {
        PlayerDataManager();
        MenuButton("Start Button", "START");
        MenuButton("Credits Button", "CREDITS");
        MenuButton("Settings Button", "SETTINGS");
        MenuButton("Reset Data Button", "RESET DATA");
        MenuButton("Quit Button", "QUIT");
    }

    private static void Intro()
    {
        PlayerDataManager();
        GameObject tapPrompt = Label("Tap Prompt", "TAP TO CONTINUE");
        GameObject continuePrompt = Label("Continue Prompt", "TAP TO PLAY");
        // Built inactive, so Host's show lists only the tap prompt until something activates this
        // one.
        continuePrompt.SetActive(false);
        // Here the dialogue label is the only child of its StrawBilly Manager, which has no
        // UITextDisplay, unlike the one Dialogue builds.
        Label("Intro Dialogue", "Billy: the garden needs you.", Make("StrawBilly Manager"));
        GameObject intro = Make("Intro Manager");
        // The intro starts on picture 1; picture 2 is handed to IntroManager.
        Add<SpriteRenderer>(intro, s => s.sprite = Art("Intro Picture 1"));
        Add<AudioSource>(intro);
        Add<IntroManager>(intro, i =>
        {
            i.secondSprite = Art("Intro Picture 2");
            i.continueButton = continuePrompt;
            i.continueButtonInitial = tapPrompt;
        });
    }

    private static void LevelSelect()
    {
        PlayerDataManager();
        // Only the label is made inactive; its parent stays active.
        Label("Loading Screen", "LOADING", Make("Loading Screen Parent")).SetActive(false);
        for (int level = 1; level <= 3; level++)
        {
            GameObject button = Make("Level " + level + " Button");
            Add<ButtonConfig>(button);
            Add<Image>(button);
            Add<Button>(button);
            Label("Level " + level + " Title", "LEVEL " + level, button);
            // The "Best Score:" and "Best Time:" labels repeat under every level button, so a
            // lookup by name, as Host's Find does, reaches only the ones under Level 1 Button.
            Label("Best Score:", "", button);
            Label("Best Time:", "", button);
            GameObject rating = Label("Level " + level + " Rating", "", button);
            // Copied per pass for the same reason as number in Register, so the three displays get
            // levelIndex 1, 2 and 3.
            int index = level;
            Add<LevelSelectDisplay>(button, l => { l.levelIndex = index; l.rating = rating; });
        }
        MenuButton("Menu Button", "MENU");
    }

    /// <summary>
    /// This method shares its name with the Slider type. In Add&lt;Slider&gt; and
    /// GetComponent&lt;Slider&gt; the name is a type argument, so it means the component.
    /// </summary>
    private static GameObject Slider(string name)
    {
        GameObject slider = Make(name);
        Add<Slider>(slider);
        Add<SetMixerGain>(slider);
        return slider;
    }

    private static void Options()
    {
        PlayerDataManager();
        GameObject control = Make("Audio Mix Control");
        Add<AudioMixControl>(control, a =>
        {
            a.audioMasterMixer = new AudioMixerGroup("Master", masterMixer);
            a.audioMusicMixer = new AudioMixerGroup("Music", musicMixer);
            a.audioSFXMixer = new AudioMixerGroup("SFX", sfxMixer);
            a.audioVOMixer = new AudioMixerGroup("VO", voMixer);
            // Each slider is its own root object, made inside the setter, and AudioMixControl
            // stores its Slider component.
            a.masterVolumeSlider = Slider("Master Slider").GetComponent<Slider>();
            a.musicVolumeSlider = Slider("Music Slider").GetComponent<Slider>();
            a.sfxVolumeSlider = Slider("SFX Slider").GetComponent<Slider>();
            a.voVolumeSlider = Slider("VO Slider").GetComponent<Slider>();
        });
        // A foreach variable is new on every pass, so each setter sees its own pair's mixer: MUSIC
        // for the first button, FX for the second.
        foreach ((string name, AUDIO_MIXER_ID mixer) in new[] { ("Music Mute Button", AUDIO_MIXER_ID.MUSIC), ("Effects Mute Button", AUDIO_MIXER_ID.FX) })
        {
            GameObject button = Make(name);
            Add<Image>(button);
            Add<MuteButton>(button, m => { m.thisMixer = mixer; m.muteSprite = Art("Muted"); m.unmuteSprite = Art("Unmuted"); });
        }
        MenuButton("Close Button", "CLOSE");
    }

    /// <summary>
    /// Shared by Credits and WinCredits, so both scenes get the same roll and text.
    /// </summary>
    private static void CreditsRoll()
    {
        GameObject roll = Make("Credits Roll");
        Add<CreditsMove>(roll);
        Label("Credits Text", "THANKS FOR PLAYING", roll);
    }

    private static void Credits()
    {
        PlayerDataManager();
        CreditsRoll();
        MenuButton("Menu Button", "MENU");
    }

    private static void WinCredits()
    {
        PlayerDataManager();
        // This GameManager gets the quote lines but no ManageGame and no tag, unlike the one in a
        // level.
        Lines(Make("GameManager"));
        Dialogue();
        CreditsRoll();
        // Ten units above the origin.
        GameObject launcher = Make("Coin Launcher", 0, 10);
        Add<AudioSource>(launcher);
        Add<CoinLauncher>(launcher, c => c.coinPrefab = coin);
    }

    private static void Lines(GameObject gameManager)
    {
        Add<ManageGameText>(gameManager, m =>
        {
            // Each quote list holds one or two lines.
            m.strawBillyDeathQuotes = new[] { "Billy: up you get.", "Billy: try again." };
            m.strawBillyEscapeQuotes = new[] { "Billy: run, it is going to blow!" };
            m.strawBillyFinalPiece = new[] { "Billy: that is the last part." };
            m.strawBillyTutorialStart = new[] { "Billy: tap a flower to grapple.", "Billy: let go to fly." };
            m.strawBillyTutorialEnemy = new[] { "Billy: watch out for carrots.", "Billy: hit them fast." };
            m.strawBillyTutorialBombAssembly = new[] { "Billy: find the bomb parts.", "Billy: three open the door." };
        });
    }

    private static void Dialogue()
    {
        GameObject manager = Make("StrawBilly Manager");
        Add<UITextDisplay>(manager);
        Label("Dialogue", "", manager);
        GameObject next = Label("Continue", "CONTINUE", manager);
        // Label has already added the Text, so GetComponent finds the Continue label's own Text.
        Add<ContinueScript>(next, c => c.txt = next.GetComponent<Text>());
    }

    // "Level 1" to "Level 3" share one layout; the bomb exit leads to "Win Credits", the game's ending.
    private static void Level(int number)
    {
        PlayerDataManager();
        GameObject gameManager = Make("GameManager");
        gameManager.tag = "GameManager";
        Add<ManageGame>(gameManager);
        Lines(gameManager);
        Add<TrackElapsedTimeForLevel>(gameManager);

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        // Set after Make, so z becomes -10, behind the z = 0 plane that everything else gets from
        // Make.
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(camera);
        // Played as soon as the scene is built; no clip is set here.
        Add<AudioSource>(camera).Play();
        Add<CameraManager>(camera);

        // There is no collision solving here, so the player, standing on the ground, starts with
        // gravity off; the first fling gives it the game's gravity.
        GameObject player = Body("Player", 0, 0);
        player.tag = "Player";
        player.layer = 8;
        // The player gets 3 health; every other Health keeps its default.
        Add<Health>(player, h => h.maxhealth = 3);
        Add<DestroyOnDeath>(player, d => { d.particles = new[] { deathParticles }; d.deathSoundPrefabs = new[] { sound }; });
        Add<HasKeyItem>(player, h => h.audioPrefab = sound);
        // Kept so checkpointRef can be set once the start checkpoint exists further down.
        PlayerCheckPointTracker tracker = Add<PlayerCheckPointTracker>(player);
        Add<PlayerGrappleManager>(player, g => { g.particleLeavesPrefab = dust; g.vineEmissionPrefab = dust; g.grappleSoundPrefab = sound; });
        Add<MovePlayer>(player);
        Add<PlayLandingSound>(player, l => { l.landingParticlePrefab = dust; l.landingSoundPrefab = sound; });
        Add<Animator>(player);
        Make("Trail", 0, 0, player);
        // The hierarchy is Player, then Player Sprite, then Arms and Eyes, with Eyes 0.3 up; Trail
        // and PivotVine hang directly off Player.
        GameObject playerSprite = Sprite(Make("Player Sprite", 0, 0, player));
        GameObject arms = Make("Arms", 0, 0, playerSprite);
        Add<Animator>(arms);
        Add<AnimateArms>(arms);
        GameObject eyes = Sprite(Make("Eyes", 0, 0.3f, playerSprite));
        Add<AnimateBlink>(eyes, b => { b.eyeOpen = Art("Eyes Open"); b.eyeClosed = Art("Eyes Closed"); });
        Add<LineRenderer>(Make("PivotVine", 0, 0, player));

        // The ground, 100 by 1 at y -1, spans x -50 to 50 and y -1.5 to -0.5. The wall, 4 tall
        // centred at y 1.5, spans -0.5 to 3.5, so its foot meets the ground's top.
        Platform("Ground", 0, -1, 100, 1);
        Platform("Wall", -2, 1.5f, 0.5f, 4);
        Add<OneSidedPlatform>(Platform("One Sided Platform", -10, 4, 4, 0.5f));
        GrapplePoint("Grapple Point 1", 4, 3);
        GrapplePoint("Grapple Point 2", -4, 3);
        GrapplePoint("Grapple Point 3", 1, 5);
        // Only the fourth point is kept, for BombManager. It sits at x 12, over the bomb exit and
        // its standing spot.
        GameObject bombGrapple = GrapplePoint("Grapple Point 4", 12, 4);

        for (int i = 1; i <= 2; i++)
        {
            // Coins at x 2 and 3 on y 0. They are triggers, not Bodies, so unlike the prefab coin
            // they have no rigidbody.
            GameObject pickup = Sprite(Trigger("Coin " + i, 1 + i, 0));
            Add<AudioSource>(pickup);
            Add<CoinScoreIncrease>(pickup, c => { c.scoreParticle = scorePopup; c.audioPrefab = sound; });
        }

        // Checkpoint 1 at x 0 is where the player starts; Checkpoint 2 is at x 30.
        GameObject startCheckpoint = Checkpoint("Checkpoint 1", 0);
        Checkpoint("Checkpoint 2", 30);
        // The player starts standing in the start checkpoint.
        tracker.checkpointRef = startCheckpoint;

        GameObject indicator = Make("KeyItemsIndicator");
        for (int i = 0; i < 3; i++)
        {
            // 1100 + 60 * i gives x 1100, 1160 and 1220 at y 660: three indicators, one for each
            // bomb part.
            Add<Image>(Make("KeyItemIndicator" + i, 1100 + 60 * i, 660, indicator));
        }
        Add<ShowKeyItemsOnUI>(indicator);
        for (int i = 1; i <= 3; i++)
        {
            int id = i;
            // Parts sit at x 7, 9 and 11 (5 + 2 * i), with ids 1 to 3 copied per pass. Each is
            // worth 500 score and starts with PanToSpot disabled.
            GameObject part = Sprite(Trigger("Bomb Part " + i, 5 + 2 * i, 1));
            part.layer = 11;
            Add<Animator>(part);
            Add<KeyItemSpawn>(part, k => k.itemID = id);
            Add<CoinScoreIncrease>(part, c => { c.ScoreToGain = 500; c.scoreParticle = scorePopup; c.audioPrefab = sound; });
            Add<PanToSpot>(part, p => { p.enabled = false; p.moveSpeed = 10; });
        }

        GameObject door = Sprite(Make("Door", 20, 0));
        Add<BoxCollider2D>(door);
        GameObject doorButton = Sprite(Trigger("Door Button", 16, 0));
        Add<AudioSource>(doorButton);
        // keyItemsRequired is 3, matching the three bomb parts built above.
        Add<PlayerButtonActivate>(doorButton, b => { b.door = door; b.keyItemsRequired = 3; b.buttonOn = Art("Button On"); b.buttonOff = Art("Button Off"); });
        GameObject doorText = Label("Door Text", "", null, 18, 3);
        Add<DisableDoorText>(doorText, d => d.button = doorButton);
        Sprite(Make("Door Text Arrow", 0, -1, doorText));
        Add<Image>(Make("Tint"), i => i.enabled = false);
        GameObject clock = Label("CountdownClock", "");
        Add<CountdownTime>(clock);
        Add<PreviewDoor>(clock, p => p.previewDoor = door);

        // The exit is far right at x 40, with its bomb graphic one unit above and its panel at its
        // centre.
        GameObject exitDoor = Trigger("Exit Door", 40, 0);
        GameObject bombGraphic = Sprite(Make("Exit Bomb Graphic", 0, 1, exitDoor));
        GameObject panel = Sprite(Make("Exit Door Panel", 0, 0, exitDoor));
        Add<DoorExit>(exitDoor, d => d.keyitemgraphic = bombGraphic);
        Add<DoorOpenClose>(exitDoor, d => d.door = panel);
        GameObject bombExit = Trigger("Bomb Exit", 12, 0);
        Add<Animator>(bombExit);
        // The bomb sprite starts inactive under the bomb exit.
        Sprite(Make("Bomb", 0, 1, bombExit)).SetActive(false);
        GameObject standingSpot = Make("Bomb Standing Spot", 12, 0.5f);
        Add<BombManager>(bombExit, b =>
        {
            b.offsetPlayerStandingAt = standingSpot;
            b.grapple = bombGrapple;
            b.exitDoor = exitDoor;
            // The level's way out is "Win Credits", a registered scene name.
            b.nextString = "Win Credits";
        });

        Dialogue();
        // All four triggers sit at the origin. Host's enter command picks objects by name and
        // checks only that they are active with an enabled collider, so each can still be reached
        // on its own.
        Add<TriggerDialogue>(Trigger("Start Trigger", 0, 0), t => t.startQuote = true);
        Add<TriggerDialogue>(Trigger("Enemy Trigger", 0, 0), t => t.enemyQuote = true);
        Add<TriggerDialogue>(Trigger("Bomb Trigger", 0, 0), t => t.bombQuote = true);
        Add<TriggerDialogue>(Trigger("Escape Trigger", 0, 0), t => t.escapeQuote = true);

        // TimeOrScore is false on the time text and true on the score text.
        Add<UIHUDTimeScore>(Label("Time Text", ""), h => h.TimeOrScore = false);
        Add<UIHUDTimeScore>(Label("Score Text", ""), h => h.TimeOrScore = true);
        Add<HealthBarManager>(Make("Health Bar"), h => h.petalPrefab = petal);
        GameObject pauseButton = Make("Pause Button");
        Add<Image>(pauseButton);
        Add<PauseUI>(pauseButton, p => { p.pauseSprite = Art("Pause"); p.unpauseSprite = Art("Unpause"); });
        GameObject pauseMenu = Make("Pause Menu");
        MenuButton("Retry Button", "RETRY", pauseMenu);
        MenuButton("Reload Checkpoint Button", "RELOAD CHECKPOINT", pauseMenu);
        MenuButton("Level Select Button", "LEVEL SELECT", pauseMenu);
        GameObject summary = Make("Summary");
        summary.tag = "Summary";
        GameObject time = Label("Time", "", summary);
        Label("Score", "", summary);
        // Summary buttons get names that differ from the pause menu's, so a lookup by name can
        // tell them apart.
        MenuButton("Summary Retry Button", "RETRY", summary);
        MenuButton("Summary Level Select Button", "LEVEL SELECT", summary);
        MenuButton("Win Game Button", "WIN GAME", summary);
        Add<SummaryMenu>(summary, m => m.timeText = time);

        Add<ItemPickup>(Trigger("Item Collector", -20, 0));
        GameObject respawnPoint = Make("Pit Respawn Point", 0, 2);
        // The pit is 30 units below the origin; its respawn point is 2 above.
        Add<RespawnPit>(Trigger("Pit", 0, -30, null), r => r.respawnPoint = respawnPoint);

        Enemies();
    }

    private static GameObject Platform(string name, float x, float y, float width, float height)
    {
        GameObject platform = Sprite(Make(name, x, y));
        platform.layer = 12;
        Add<BoxCollider2D>(platform, b => b.size = new Vector2(width, height));
        return platform;
    }

    private static GameObject GrapplePoint(string name, float x, float y)
    {
        GameObject point = Sprite(Make(name, x, y));
        Add<GrapplePoint>(point);
        return point;
    }

    private static GameObject Checkpoint(string name, float x)
    {
        GameObject checkpoint = Trigger(name, x, 0);
        Add<CheckPoint>(checkpoint, c => { c.audioPrefab = sound; c.particleText = checkpointPopup; });
        for (int i = 1; i <= 2; i++)
        {
            Sprite(Make(name + " Light " + i, i - 1.5f, 1, checkpoint)).SetActive(false);
        }
        return checkpoint;
    }

    // One of each enemy and effect.
    private static void Enemies()
    {
        // Both turrets sit at height 2, mirrored at x 9 and -9, and each fires its own prefab.
        Turret("Turret", 9, bullet);
        Turret("Seed Turret", -9, seed);

        GameObject carrot = Sprite(Body("Carrot", 15, 10));
        Add<CarrotMovementScript>(carrot);
        // This carrot is given a lifetime duration of 5.
        Add<DestroyAfterDelay>(carrot, d => d.lifetimeDuration = 5);
        Add<HazardDamage>(carrot);

        // The Roamer is a parent at (0, -10); its body and roam ends are children, so the ends
        // land at world x -3 and 3 on y -10.
        GameObject roamer = Make("Roamer", 0, -10);
        GameObject roamerBody = Enemy(Sprite(Body("Roamer Body", 0, 0, roamer)));
        Add<RoamingSimple>(roamer, r =>
        {
            r.entityTransform = roamerBody.transform;
            r.roamPositionLeftTransform = Make("Roam Left", -3, 0, roamer).transform;
            r.roamPositionRightTransform = Make("Roam Right", 3, 0, roamer).transform;
        });
        Add<DestroyEnemyGameObject>(roamer, d => { d.entityObject = roamerBody; d.scoreParticle = scorePopup; });

        GameObject patroller = Make("Patroller", 20, -10);
        GameObject patrollerBody = Enemy(Sprite(Body("Patroller Body", 0, 0, patroller)));
        // Puts the centre of mass half a unit below the body's origin.
        Add<SetCenterOfMass>(patrollerBody, c => c.centerOfMass = new Vector2(0, -0.5f));
        // The patrol points, local (0, 0), (4, 0) and (4, 4), land at world (20, -10), (24, -10)
        // and (24, -6).
        Add<RoamingNPatrolPoints>(patroller, r =>
        {
            r.entityTransform = patrollerBody.transform;
            r.patrolPoints = new[] { Make("Patrol Point A", 0, 0, patroller).transform, Make("Patrol Point B", 4, 0, patroller).transform, Make("Patrol Point C", 4, 4, patroller).transform };
        });

        // Not a Body: a circle collider with no rigidbody.
        GameObject saw = Sprite(Make("Buzz Saw", 25, 2));
        Add<CircleCollider2D>(saw);
        Add<RotateBuzzSaw>(saw, r => r.rotationSpeed = 5);
        Add<HazardDamage>(saw);
        Add<GenerateEnemies>(Make("Enemy Generator", 30, -10), g => { g.enemyPrefab = spawnedEnemy; g.audioPrefabs = new[] { sound }; });

        GameObject bomb = Sprite(Body("Bomb Enemy", -15, 0));
        // Explodes with blast radius 3 and force 5; the explosion prefab's collider starts at
        // radius 0.
        Add<ExplodeOnCollide>(bomb, e => { e.explosionColliderPrefab = explosion; e.blastRadius = 3; e.blastForce = 5; });
        Add<KillOnCollide>(bomb, k => { k.particles = new[] { deathParticles }; k.deathSoundPrefab = sound; });
        // The mine carries only KillOnCollide, with no ExplodeOnCollide.
        Add<KillOnCollide>(Sprite(Body("Mine", -18, 0)), k => { k.particles = new[] { deathParticles }; k.deathSoundPrefab = sound; });

        GameObject rock = Sprite(Body("Rock", -25, 3));
        Add<ParticlesOnCollide>(rock, p => p.particleSystemPrefabs = new[] { dust });
        Add<PlayAudioOnCollide>(rock, p => p.audioSourcePrefabs = new[] { sound });
        // A solid box with no rigidbody.
        GameObject glass = Sprite(Make("Glass Block", -28, 0));
        Add<BoxCollider2D>(glass);
        Add<DestroyOnCollide>(glass);
    }

    private static void Turret(string name, float x, GameObject bulletPrefab)
    {
        // Every turret sits at height 2 and aims with range 12.
        GameObject turret = Sprite(Make(name, x, 2));
        Add<AimTowardPlayer>(turret);
        Add<BulletFire>(turret, b => { b.bulletPrefab = bulletPrefab; b.shootSoundPrefab = sound; b.fireRange = 12; });
    }

    // An enemy that a fast hit from the player kills.
    private static GameObject Enemy(GameObject body)
    {
        // Health keeps its default here, unlike the player's 3.
        Add<Health>(body);
        Add<DestroyOnDeath>(body, d => { d.particles = new[] { deathParticles }; d.deathSoundPrefabs = new[] { sound }; });
        Add<KillOnPlayerGrappleCollision>(body);
        return body;
    }
}
