/*
 * Plays Level 1 through the host's text commands (waits, presses, taps, touches, trigger entries
 * and hits) and reads the scene back through the GameTest helpers: objects by name, their
 * components and texts, and the TimeScoreSingleton data. The base constructor launches the engine,
 * and this class's constructor then picks Level 1 from level select, so each test begins just
 * after the level has loaded. Some tests call Play again partway through to get a fresh level.
 * Assertions come after the waits that let frames run, so the order of the commands matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs J11 to J28: playing a level.
public class LevelTests : GameTest
{
    public LevelTests()
    {
        // Play asserts that the active scene is Level 1, so a load that fails stops every test
        // here, in the constructor.
        Play(1);
    }

    /// <summary>
    /// The clock reads about 0.1 s just after loading. The 2 s and 0.1 s waits take it to 2.2,
    /// which the HUD shows as 00:02. The coin gives 100. A second spent paused leaves 2.2
    /// unchanged.
    /// </summary>
    [Fact]
    public void LevelClockCountsGameTimeAndTheHudShowsTimeAndScore()
    {
        Assert.Equal(0.1f, Data.elapsedTime, 1);
        Run("wait 2", "enter Player \"Coin 1\"", "wait 0.1");
        Assert.Equal("00:02", Text("Time Text"));
        Assert.Equal("100", Text("Score Text"));
        Run("send \"Pause Button\" TogglePause", "wait 1");
        Assert.Equal(2.2f, Data.elapsedTime, 1);
    }

    /// <summary>
    /// A held press turns gravity off, shows the vine with its first point at (4, 3, 0) and pulls
    /// the player up and right. A release sets the gravity scale to 3.3, leaves a rightward speed
    /// above 10 and recolours the point.
    /// </summary>
    [Fact]
    public void MouseGrapplePullsThePlayerAndFlingsItOnRelease()
    {
        Run("press " + Pixel("Grapple Point 1"), "wait 0.1");
        Assert.Equal(0, Get<Rigidbody2D>("Player").gravityScale);
        Assert.True(Find("PivotVine").activeSelf);
        Assert.Equal(new Vector3(4, 3, 0), Get<LineRenderer>("PivotVine").positions[0]);
        Vector3 pulled = Position("Player");
        Assert.True(pulled.x > 0.5f && pulled.y > 0.3f);
        Run("release", "wait 0.1");
        Assert.Equal(3.3f, Get<Rigidbody2D>("Player").gravityScale);
        Assert.True(Get<Rigidbody2D>("Player").velocity.x > 10);
        Assert.Equal(new Color(0.8f, 0.7f, 0.8f), Get<SpriteRenderer>("Grapple Point 1").color);

        // The level is reloaded, so Grapple Point 2 is tried from a fresh start. That grapple is
        // refused: the vine still gets an x of -1.75, but the player stays at the origin and no
        // current point is set.
        Play(1);
        Run("press " + Pixel("Grapple Point 2"), "wait 0.05");
        Vector3[] vine = Get<LineRenderer>("PivotVine").positions;
        Assert.Equal(-1.75f, vine[0].x, 2);
        Assert.Equal(Vector3.zero, Position("Player"));
        Assert.Null(Get<PlayerGrappleManager>("Player").currentGrapplePoint);

        // A pull to the left flings harder across than up, as a pull to the right does.
        Find("Player").transform.position = new Vector3(8, 0, 0);
        // The release ends the press still held from before, so the tap below starts a new grapple
        // from x = 8.
        Run("release", "wait 0.02");
        Run("tap " + Pixel("Grapple Point 1"), "wait 0.02");
        Vector2 fling = Get<Rigidbody2D>("Player").velocity;
        // For example, a fling of (-12, 5) passes, because 12 is more than 2 × 5 = 10.
        Assert.True(-fling.x > 2 * fling.y);

        // The pull ends when the player is gone while the button is still held.
        Run("press " + Pixel("Grapple Point 1"), "wait 0.02");
        Object.Destroy(Find("Player"));
        // Ends returns false if the wait is still running after 5 s. The test then fails instead
        // of hanging. isGrappling comes back through the host's get command as text, so it is
        // trimmed before the comparison.
        Assert.True(Ends("wait 0.1"));
        Assert.Equal("False", Host.Run("get \"Grapple Point 1\" GrapplePoint.isGrappling").Trim());
    }

    /// <summary>
    /// While the finger stays down, the touched point stays current and the player moves right.
    /// Lifting the finger clears the point and flings the player right at more than 10.
    /// </summary>
    [Fact]
    public void TouchGrapplePullsThePlayerUntilTheFingerLifts()
    {
        Run("touch " + Pixel("Grapple Point 1"), "wait 0.1");
        Assert.Equal(Find("Grapple Point 1"), Get<PlayerGrappleManager>("Player").currentGrapplePoint);
        Assert.True(Position("Player").x > 0.5f);
        Run("lift", "wait 0.1");
        Assert.Null(Get<PlayerGrappleManager>("Player").currentGrapplePoint);
        Assert.True(Get<Rigidbody2D>("Player").velocity.x > 10);

        // The pull ends when the player is gone while the finger stays down.
        Play(1);
        // This runs on a reloaded level, so the player being destroyed is a fresh one.
        Run("touch " + Pixel("Grapple Point 1"), "wait 0.05");
        Object.Destroy(Find("Player"));
        Assert.True(Ends("wait 0.1"));
        Assert.Equal("False", Host.Run("get \"Grapple Point 1\" GrapplePoint.isGrappling").Trim());
    }

    /// <summary>
    /// Each grapple made within the delay adds one to the chain. After 1.1 s with no grapple the
    /// count is 0 again.
    /// </summary>
    [Fact]
    public void GrapplesInARowAreCountedUntilTheDelayPasses()
    {
        Run("tap " + Pixel("Grapple Point 1"), "wait 0.02");
        Assert.Equal(1, Get<PlayerGrappleManager>("Player").grappleChainCount);
        Run("tap " + Pixel("Grapple Point 1"), "wait 0.02");
        Assert.Equal(2, Get<PlayerGrappleManager>("Player").grappleChainCount);
        Run("wait 1.1");
        Assert.Equal(0, Get<PlayerGrappleManager>("Player").grappleChainCount);
    }

    [Fact]
    public void HorizontalAxisPushesThePlayer()
    {
        // Holding the horizontal axis fully right for 0.5 s must leave both the speed and the x
        // position positive.
        Run("axis 1", "wait 0.5");
        Assert.True(Get<Rigidbody2D>("Player").velocity.x > 0);
        Assert.True(Position("Player").x > 0);
    }

    /// <summary>
    /// The coin's sprite goes off at once, but the object still exists 2.9 s after the pickup and
    /// is gone by 3.1 s. A second entry fails with no contact, so the score stays 100 and does not
    /// become 200. One second after the pickup, the popup has risen above y 0.5 and begun to fade.
    /// </summary>
    [Fact]
    public void CoinPickupScoresShowsARisingPopupAndRemovesTheCoin()
    {
        Run("enter Player \"Coin 1\"", "wait 0.1");
        Assert.Equal(100, Data.currentScore);
        Assert.Equal("+100", Text("Score Popup Text"));
        Assert.False(Get<SpriteRenderer>("Coin 1").enabled);
        Assert.StartsWith("error: no contact", Host.Run("enter Player \"Coin 1\""));
        Assert.Equal(100, Data.currentScore);
        Run("wait 1");
        Assert.True(Position("Score Popup(Clone)").y > 0.5f);
        Assert.True(Get<Text>("Score Popup Text").color.a < 1);
        Run("wait 1.8");
        Assert.NotNull(Find("Coin 1"));
        Run("wait 0.2");
        Assert.Null(Find("Coin 1"));
    }

    /// <summary>
    /// The checkpoint stores the score and the clock at the moment it is entered: 100 from the
    /// coin, and about 0.1 s at load plus the 1 s wait, which gives 1.1. Entering it also lights
    /// both of its lights, spawns a sound object and shows its popup.
    /// </summary>
    [Fact]
    public void CheckpointSavesTimeAndScoreLightsAndShowsItsPopup()
    {
        Run("enter Player \"Coin 1\"", "wait 1", "enter Player \"Checkpoint 2\"", "wait 0.1");
        Assert.Equal(Find("Checkpoint 2"), Get<PlayerCheckPointTracker>("Player").checkpointRef);
        Assert.Equal("100", Host.Run("get \"Checkpoint 2\" CheckPoint.scoreWhenReached").Trim());
        Assert.Equal(1.1f, float.Parse(Host.Run("get \"Checkpoint 2\" CheckPoint.timeWhenReached")), 1);
        Assert.True(Find("Checkpoint 2 Light 1").activeSelf && Find("Checkpoint 2 Light 2").activeSelf);
        Assert.NotNull(Find("Sound(Clone)"));
        Assert.Equal("Checkpoint Reached", Text("Checkpoint Popup Text"));
    }

    [Fact]
    public void DeathRespawnsThePlayerAtItsCheckpointAndDestroysEnemies()
    {
        // The checkpoint is taken before the coin, so it holds a score of 0. When the saw hits,
        // death particles appear and the sprite hides. Half a second later the player is back at
        // the checkpoint's (30, 0, 0) with 1 health and a score of 0, and the clock is no more
        // than 0.2 s past the saved time.
        Run("enter Player \"Checkpoint 2\"", "wait 0.1", "enter Player \"Coin 1\"", "wait 1", "hit Player \"Buzz Saw\"", "wait 0.1");
        Assert.NotNull(Find("Death Particles(Clone)"));
        Assert.False(Find("Player Sprite").activeSelf);
        Run("wait 0.5");
        Assert.Equal(new Vector3(30, 0, 0), Position("Player"));
        float saved = float.Parse(Host.Run("get \"Checkpoint 2\" CheckPoint.timeWhenReached"));
        Assert.InRange(Data.elapsedTime, saved, saved + 0.2f);
        Assert.Equal(0, Data.currentScore);
        Assert.Equal(1, Get<Health>("Player").health);
        Assert.True(Find("Player Sprite").activeSelf);
        Assert.Equal("Billy: up you get.", Text("Dialogue"));
        // The saw also destroys an enemy body it hits. A pit moves the player to (0, 2, 0) but
        // does not move the carrot.
        Run("hit \"Buzz Saw\" \"Patroller Body\"", "wait 0.1");
        Assert.Null(Find("Patroller Body"));
        Run("enter Pit Player", "enter Pit Carrot");
        Assert.Equal(new Vector3(0, 2, 0), Position("Player"));
        Assert.NotEqual(new Vector3(0, 2, 0), Position("Carrot"));
    }

    [Fact]
    public void HealthBarShowsOnePetalPerPointOfHealth()
    {
        // Shown counts only the active petals. There are three petals for three health. The saw's
        // hit hides them all, and the respawn 0.5 s later shows one, to match the 1 health point
        // after respawn.
        int Shown() => Find("Health Bar").transform.Cast<Transform>().Count(petal => petal.gameObject.activeSelf);
        Assert.Equal(3, Find("Health Bar").transform.childCount);
        Assert.Equal(3, Shown());
        Run("hit Player \"Buzz Saw\"", "wait 0.1");
        Assert.Equal(0, Shown());
        Run("wait 0.5");
        Assert.Equal(1, Shown());

        // A new player gets a new set of petals in place of the old ones.
        GameObject old = Find("Player");
        Object.Instantiate(old);
        Object.Destroy(old);
        Run("wait 0.1");
        // The count is three children, not six, so the destroyed player's petals are gone.
        Assert.Equal(3, Find("Health Bar").transform.childCount);
    }

    [Fact]
    public void BombPartFliesToItsSlotAndMarksThePlayer()
    {
        // A bomb part at once adds one item and 500 points, stops being collectable and starts to
        // rise. Within 1.5 s the part is gone, its indicator has turned from black to white, and
        // the player holds part 1. The Item Collector removes a part without the player touching
        // it.
        Run("enter Player \"Bomb Part 1\"", "wait 0.1");
        Assert.Equal(1, Get<HasKeyItem>("Player").itemsCollected);
        Assert.False(Get<KeyItemSpawn>("Bomb Part 1").isKeyItemGettable);
        Assert.Equal(500, Data.currentScore);
        Assert.True(Position("Bomb Part 1").y > 1.5f);
        Assert.Equal(Color.black, Get<Image>("KeyItemIndicator0").color);
        Run("wait 1.5");
        Assert.Null(Find("Bomb Part 1"));
        Assert.Equal(Color.white, Get<Image>("KeyItemIndicator0").color);
        Assert.True(Get<HasKeyItem>("Player").hasKeyItem1);
        Run("enter \"Item Collector\" \"Bomb Part 2\"", "wait 0.1");
        Assert.Null(Find("Bomb Part 2"));
    }

    [Fact]
    public void DoorTextCountsTheMissingPartsAndTheButtonOpensTheDoor()
    {
        // The wait lets the door text be set. The text counts the parts still missing: 3, then 1
        // after two pickups, with the singular PART. The button leaves the door in place until all
        // three parts are held. Once they are, the button hides the door, the arrow hides, and the
        // button shows its on sprite and plays its sound.
        Run("wait 0.1");
        Assert.Equal("YOU NEED:\n  3 BOMB PARTS TO \n CONTINUE", Text("Door Text"));
        Run("enter Player \"Bomb Part 1\"", "enter Player \"Bomb Part 2\"", "wait 0.1");
        Assert.Equal("YOU NEED:\n  1 BOMB PART TO \n CONTINUE", Text("Door Text"));
        Run("enter Player \"Door Button\"");
        Assert.True(Find("Door").activeSelf);
        Run("enter Player \"Bomb Part 3\"", "wait 0.1");
        Assert.Equal("\nDOOR UNLOCKED", Text("Door Text"));
        Assert.False(Find("Door Text Arrow").activeSelf);
        Run("enter Player \"Door Button\"");
        Assert.False(Find("Door").activeSelf);
        Assert.Equal("Button On", Get<SpriteRenderer>("Door Button").sprite.name);
        Assert.True(Get<AudioSource>("Door Button").isPlaying);
    }

    [Fact]
    public void OpenDoorIsPreviewedThenTheCountdownRunsAndKills()
    {
        // Pressing the button with all three parts held hands the camera to a preview. By 0.5 s
        // the follow camera is off, and by 2 s the camera sits near x 20. By 4.9 s the camera
        // follows the player again, the countdown is running and the tint is on. One second later
        // the clock reads between 13.5 and 14. After 14 s more the player has 0 health, and both
        // the clock text and the tint are cleared.
        Run("enter Player \"Bomb Part 1\"", "enter Player \"Bomb Part 2\"", "enter Player \"Bomb Part 3\"", "enter Player \"Door Button\"", "wait 0.5");
        Assert.False(Get<CameraManager>("Main Camera").enabled);
        Run("wait 1.5");
        Assert.Equal(20, Position("Main Camera").x, 1);
        Run("wait 2.9");
        Assert.True(Get<CameraManager>("Main Camera").enabled);
        Assert.Equal(Position("Player").x, Position("Main Camera").x);
        Assert.True(Get<CountdownTime>("CountdownClock").beginCountdown);
        Assert.True(Get<Image>("Tint").enabled);
        Run("wait 1");
        Assert.InRange(float.Parse(Text("CountdownClock")), 13.5f, 14);
        Run("wait 14");
        Assert.Equal(0, Get<Health>("Player").health);
        Assert.Equal("", Text("CountdownClock"));
        Assert.False(Get<Image>("Tint").enabled);
    }

    [Fact]
    public void ExitDoorWinsTheLevelAndShowsTheSummary()
    {
        // The escape trigger's countdown is running 1.8 s after entry. Entering the exit door
        // stops it and hides the pause button at once. The panel then moves down. About 2.1 s
        // after entry the level is won: time scale is 0, the camera's audio has stopped, the run's
        // time and score are stored for level 1, and levelUnlocked becomes 2.
        Run("enter Player \"Escape Trigger\"", "wait 1.8");
        Assert.True(Get<CountdownTime>("CountdownClock").beginCountdown);
        Run("enter Player \"Coin 1\"", "enter Player \"Exit Door\"");
        Assert.False(Get<CountdownTime>("CountdownClock").beginCountdown);
        Assert.False(Find("Pause Button").activeSelf);
        Run("wait 1");
        Assert.True(Position("Exit Door Panel").y < -0.9f);
        Run("wait 1.1");
        Assert.True(Get<ManageGame>("GameManager").isLevelWon);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<AudioSource>("Main Camera").isPlaying);
        Assert.Equal(Data.elapsedTime, Data.PlayerTimes[1]);
        Assert.Equal(100, Data.PlayerScores[1]);
        Assert.Equal(2, Data.levelUnlocked);
        Assert.Equal("\n Time: \n00:03", Text("Time"));
        Assert.Equal("\n Score: \n100", Text("Score"));

        // A door closed again blocks once more, and a level won with no data manager still shows
        // its summary.
        Play(1);
        Object.Destroy(Find("PlayerDataManager"));
        Run("enter Player \"Exit Door\"", "wait 0.5");
        // OnDoorClose is called directly on the open door. Its collider is enabled again by 0.6 s
        // later.
        Get<DoorOpenClose>("Exit Door").OnDoorClose();
        Run("wait 0.6");
        Assert.True(Get<BoxCollider2D>("Exit Door").enabled);
        Run("wait 1");
        Assert.True(Find("Summary Retry Button").activeSelf);
    }

    [Fact]
    public void BombExitLocksThePlayerPlaysTheAnimationsAndLoadsTheWinCredits()
    {
        // The bomb exit at once freezes the player's body, hides its sprite and disables Grapple
        // Point 4. By 2.5 s the player is within 0.4 of the standing spot and the bomb is shown
        // and assembling. By 3.5 s the exit and arm-folding animations run. The arms are hidden by
        // 5.2 s, and Win Credits has loaded by 7.1 s.
        Run("enter Player \"Bomb Exit\"");
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Get<Rigidbody2D>("Player").constraints);
        Assert.False(Get<SpriteRenderer>("Player Sprite").enabled);
        Assert.False(Get<GrapplePoint>("Grapple Point 4").enabled);
        Run("wait 2.5");
        Assert.True(Vector3.Distance(Position("Player"), Position("Bomb Standing Spot")) <= 0.4f);
        Assert.True(Find("Bomb").activeSelf);
        Assert.True(Get<Animator>("Bomb Exit").GetBool("BombAssembling"));
        Run("wait 1");
        Assert.True(Get<Animator>("Player").GetBool("isExiting"));
        Assert.True(Get<AnimateArms>("Arms").animOverride);
        Assert.True(Get<Animator>("Arms").GetBool("isFoldingIn"));
        Run("wait 1.7");
        Assert.False(Find("Arms").activeSelf);
        Run("wait 1.9");
        Assert.Equal("Win Credits", Scene);
    }

    [Fact]
    public void PauseTogglesTheMenuAndReloadCheckpointAndRetryRestart()
    {
        // Pausing sets time scale to 0, shows the menu and hides the dialogue manager. A second
        // toggle reverses all three. The two continue sends then finish the start trigger's lines.
        Run("enter Player \"Start Trigger\"", "wait 0.1", "send \"Pause Button\" TogglePause");
        Assert.True(Find("Pause Menu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("StrawBilly Manager").activeSelf);
        Run("send \"Pause Button\" TogglePause");
        Assert.False(Find("Pause Menu").activeSelf);
        Assert.True(Find("StrawBilly Manager").activeSelf);
        Run("send \"StrawBilly Manager\" incrementContinueCount", "send \"StrawBilly Manager\" incrementContinueCount", "wait 0.1");

        // No checkpoint has been taken, so Reload Checkpoint puts the player back at the origin
        // with the clock and score at 0, even after a coin and a grapple. It also sets time scale
        // back to 1 and closes the menu.
        Run("enter Player \"Coin 2\"", "press " + Pixel("Grapple Point 1"), "wait 0.1", "release", "wait 0.1", "send \"Pause Button\" TogglePause", "send \"Reload Checkpoint Button\" onReloadCheckpoint");
        Assert.Equal(Vector3.zero, Position("Player"));
        Assert.Equal(0, Data.elapsedTime);
        Assert.Equal(0, Data.currentScore);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("Pause Menu").activeSelf);

        // Retry reloads Level 1 with the coin back, the score at 0 and the clock restarted near 0.
        Run("enter Player \"Coin 1\"", "send \"Pause Button\" TogglePause", "send \"Retry Button\" onRetry", "wait 0.1");
        Assert.Equal("Level 1", Scene);
        Assert.Equal(0, Data.currentScore);
        Assert.NotNull(Find("Coin 1"));
        Assert.True(Data.elapsedTime < 0.2f);
    }

    [Fact]
    public void TriggersStartTheLinesThatContinueAdvancesWithTimeFrozen()
    {
        // Each trigger shows its first line and sets time scale to 0. Each continue send moves to
        // the next line. After the last line the dialogue hides and time runs at 1 again.
        Run("enter Player \"Start Trigger\"", "wait 0.1");
        Assert.Equal("Billy: tap a flower to grapple.", Text("Dialogue"));
        Assert.Equal(0, Time.timeScale);
        Run("send \"StrawBilly Manager\" incrementContinueCount", "wait 0.1");
        Assert.Equal("Billy: let go to fly.", Text("Dialogue"));
        Run("send \"StrawBilly Manager\" incrementContinueCount", "wait 0.1");
        Assert.False(Find("Dialogue").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The start trigger is destroyed after its lines. The escape trigger is still present 1.8
        // s after entry, and its countdown starts only between 0.1 s and 1.8 s after entry.
        Assert.Null(Find("Start Trigger"));
        Run("enter Player \"Enemy Trigger\"", "wait 0.1");
        Assert.Equal("Billy: watch out for carrots.", Text("Dialogue"));
        Run("send \"StrawBilly Manager\" incrementContinueCount", "send \"StrawBilly Manager\" incrementContinueCount", "wait 0.1", "enter Player \"Bomb Trigger\"", "wait 0.1");
        Assert.Equal("Billy: find the bomb parts.", Text("Dialogue"));
        Run("send \"StrawBilly Manager\" incrementContinueCount", "send \"StrawBilly Manager\" incrementContinueCount", "wait 0.1", "enter Player \"Escape Trigger\"", "wait 0.1");
        Assert.Equal("Billy: run, it is going to blow!", Text("Dialogue"));
        Assert.False(Get<CountdownTime>("CountdownClock").beginCountdown);
        Run("wait 1.7");
        Assert.True(Get<CountdownTime>("CountdownClock").beginCountdown);
        Assert.NotNull(Find("Escape Trigger"));
    }

    [Fact]
    public void EnemiesAimChaseRoamSpinSpawnExplodeAndDie()
    {
        Vector3 carrotStart = Position("Carrot");
        Assert.True(Position("Roamer Body").x < 0);
        int spawned = Find("Enemy Generator").transform.childCount;
        Assert.Equal(new Vector2(0, -0.5f), Get<Rigidbody2D>("Patroller Body").centerOfMass);
        // After 1.5 s, the turret's right axis points at the player to two decimal places, and its
        // bullet moves left. A bullet or seed that hits the ground is destroyed, and only the
        // bullet leaves a burst. By then the carrot is closer to the player, the roamer has moved
        // from x below 0 to between 0 and 3.1, the patroller is above y -9 and the saw has turned.
        Run("wait 1.5");
        Vector3 aim = (Position("Player") - Position("Turret")).normalized;
        Assert.Equal(aim.x, Find("Turret").transform.right.x, 2);
        Assert.Equal(aim.y, Find("Turret").transform.right.y, 2);
        Assert.True(Get<Rigidbody2D>("Bullet(Clone)").velocity.x < 0);
        Run("hit \"Bullet(Clone)\" Ground", "hit \"Seed(Clone)\" Ground", "wait 0.02");
        Assert.Null(Find("Bullet(Clone)"));
        Assert.NotNull(Find("Burst(Clone)"));
        Assert.Null(Find("Seed(Clone)"));
        Assert.True(Vector3.Distance(Position("Carrot"), Position("Player")) < Vector3.Distance(carrotStart, Position("Player")));
        Assert.InRange(Position("Roamer Body").x, 0, 3.1f);
        Assert.True(Position("Patroller Body").y > -9);
        Assert.NotEqual(Vector3.right, Find("Buzz Saw").transform.right);

        // The patroller survives touching the player. The bomb enemy and the mine are destroyed on
        // contact and leave death particles. The explosion pushes the player right, and the
        // sprite's scale is the collider radius over 3, so a radius of 1.5 gives 0.5.
        Run("hit \"Patroller Body\" Player", "hit \"Bomb Enemy\" Ground", "hit Mine Player", "wait 0.1");
        Assert.NotNull(Find("Patroller Body"));
        Assert.Null(Find("Bomb Enemy"));
        Assert.Null(Find("Mine"));
        Assert.NotNull(Find("Death Particles(Clone)"));
        Run("hit \"Explosion(Clone)\" Player", "wait 0.2");
        Assert.True(Get<Rigidbody2D>("Player").velocity.x > 1);
        Assert.InRange(Get<CircleCollider2D>("Explosion(Clone)").radius, 0.5f, 3);
        Assert.Equal(Get<CircleCollider2D>("Explosion(Clone)").radius / 3, Find("Explosion Sprite").transform.localScale.x, 3);

        // Hitting the roamer during a grapple destroys its body and its parent and scores 100. By
        // about 5.4 s after the start the carrot is gone, and the generator holds two more
        // children than it did at the start.
        Run("tap " + Pixel("Grapple Point 1"), "hit \"Roamer Body\" Player", "wait 0.1");
        Assert.Null(Find("Roamer Body"));
        Assert.Null(Find("Roamer"));
        Assert.Equal(100, Data.currentScore);
        Run("wait 3.5");
        Assert.Null(Find("Carrot"));
        Assert.Equal(spawned + 2, Find("Enemy Generator").transform.childCount);
    }

    [Fact]
    public void EffectsSpawnAndRemoveThemselvesAndTheBodyAnimates()
    {
        // The player's landing dust sits at its position plus (0, -1, -10). With the player at the
        // origin that is (0, -1, -10), and the final assertion checks the same offset after a
        // respawn. The rock makes dust and a sound pitched between 0.9 and 1.1. The glass block
        // breaks on the player. The one-sided platform and the arm animator are off at the start.
        Run("hit Player Ground", "hit Rock Ground", "hit \"Glass Block\" Player", "wait 0.02");
        Assert.Contains(Engine.AllObjects, each => each.name == "Dust(Clone)" && each.transform.position == new Vector3(0, -1, -10));
        Assert.Contains(Engine.AllObjects, each => each.name == "Dust(Clone)" && each.transform.position == new Vector3(-25, 1, 0));
        Assert.Contains(Engine.AllObjects, each => each.name == "Sound(Clone)" && each.transform.position == new Vector3(-25, 3, 0));
        Assert.InRange(Get<AudioSource>("Sound(Clone)").pitch, 0.9f, 1.1f);
        Assert.Null(Find("Glass Block"));
        Assert.False(Get<BoxCollider2D>("One Sided Platform").enabled);
        Assert.Equal("Eyes Open", Get<SpriteRenderer>("Eyes").sprite.name);
        Assert.False(Get<Animator>("Arms").enabled);
        // The dust and sound objects are gone by 0.62 s. The eyes are closed at 2.95 s and open
        // again at 3.05 s.
        Run("wait 0.6");
        Assert.Null(Find("Dust(Clone)"));
        Assert.Null(Find("Sound(Clone)"));
        Run("wait 2.33");
        Assert.Equal("Eyes Closed", Get<SpriteRenderer>("Eyes").sprite.name);
        Run("wait 0.1");
        Assert.Equal("Eyes Open", Get<SpriteRenderer>("Eyes").sprite.name);

        Run("hit \"Bullet(Clone)\" Ground", "wait 0.02");
        Assert.NotNull(Find("Burst(Clone)"));
        Run("wait 0.6");
        Assert.Null(Find("Burst(Clone)"));
        // Holding Grapple Point 3 for 0.5 s lifts the player above y 5. By then the platform's
        // collider and the arm animator are back on.
        Run("press " + Pixel("Grapple Point 3"), "wait 0.5");
        Assert.True(Position("Player").y > 5);
        Assert.True(Get<BoxCollider2D>("One Sided Platform").enabled);
        Assert.True(Get<Animator>("Arms").enabled);

        Run("release", "enter Player \"Checkpoint 2\"", "hit Player \"Buzz Saw\"", "wait 0.6", "hit Player Ground");
        Assert.Contains(Engine.AllObjects, each => each.name == "Dust(Clone)" && each.transform.position == Position("Player") + new Vector3(0, -1, -10));
    }
}
