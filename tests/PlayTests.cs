/*
 * Drives the play-field classes directly, without pressing keys: each test loads a level into the
 * static Levels state, builds Points, Player, Enemy, Rogue or TrapsAndTreats as the game screens
 * do, and updates them with a fixed 1/60 s frame. The tile map and its collision, hole and enemy
 * lists live on Levels, so Load must run before the objects that read them are made. Dispose puts
 * the level index, difficulty, countdown flag and points back, so the next test in the shared game
 * collection starts clean. Reach walks the 32-pixel tile grid breadth first to prove each level's
 * exit can be reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using GladiatorsEscapade;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

/// <summary>
/// The play field through the real classes as the game screens join them: Levels, Enemy, Rogue,
/// TrapsAndTreats and Points. The keyboard cannot be pressed here, so the player stays where the
/// map starts it and holds what the test gives it.
/// </summary>
[Collection("Game")]
public class PlayTests : IDisposable
{
    /// <summary>
    /// One step to each of the four neighbouring tiles, tiles being 32 pixels.
    /// </summary>
    static readonly Vector2[] Steps = { new Vector2(32, 0), new Vector2(-32, 0), new Vector2(0, 32), new Vector2(0, -32) };

    readonly GameFixture m_fixture;
    ContentManager m_content;
    /// <summary>
    /// The total time stays zero and only the elapsed 1/60 s is read, so every update moves things
    /// by one frame's worth.
    /// </summary>
    GameTime m_frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));
    Levels m_level = new Levels();
    Points m_points;

    public PlayTests(GameFixture fixture)
    {
        m_fixture = fixture;
        m_content = new ContentManager(ScreenManager.Game.Services, "Content");
    }

    /// <summary>
    /// These are static and outlive the test, so later tests would otherwise see this test's level,
    /// difficulty, countdown or gold.
    /// </summary>
    public void Dispose()
    {
        Levels.m_levelIndex = 1;
        DifficultyMenuBG.Difficulty = 1;
        Points.IsCountdownOn = false;
        Points.GetCurrentPoints = 0;
        m_content.Unload();
    }

    /// <summary>
    /// Loads a level, optionally moving the player's start marker onto another tile.
    /// </summary>
    void Load(int level, Vector2? start = null)
    {
        Levels.m_levelIndex = level;
        Levels.InitialiseTiles();
        if (start != null)
        {
            // The old start marker becomes floor first, so the map keeps a single 'P', the one
            // GetStartPosition and NewPlayer use.
            m_level.changeTile(m_level.GetStartPosition(), '0');
            m_level.changeTile(start.Value, 'P');
        }
    }

    /// <summary>
    /// A player at the map's start, as the screens make it, with its rectangle placed by one update.
    /// </summary>
    Player NewPlayer()
    {
        // Points is loaded before the player because Player.LoadContent takes it by reference.
        m_points = new Points(DifficultyMenuBG.Difficulty);
        m_points.LoadContent(ref m_content);
        Player player = new Player(DifficultyMenuBG.Difficulty);
        player.LoadContent(ref m_content, ref m_points);
        // One update places the player's rectangle at the start tile; before it, collision tests
        // would see no position.
        UpdatePlayer(player);
        return player;
    }

    void UpdatePlayer(Player player)
    {
        // No rogue is in play, so null is passed for it.
        Rogue rogue = null;
        player.UpDatePlayer(ref m_frame, ref m_points, ref rogue, PlayerIndex.One);
    }

    /// <summary>
    /// The level's enemies, made as GameplayScreen.InitLevelEnemies makes them.
    /// </summary>
    Enemy[] Enemies()
    {
        // Fills rectEnemyPosition from the current map; each enemy is told the total count and the
        // walking direction the map gives its tile.
        Levels.EnemyStartPos();
        return Levels.rectEnemyPosition.Select(rect =>
        {
            Enemy enemy = new Enemy(rect, Levels.rectEnemyPosition.Count);
            enemy.GetDirWalk = m_level.GetDirection(rect);
            enemy.SetWalkPath();
            enemy.LoadContent(ref m_content);
            return enemy;
        }).ToArray();
    }

    void Step(Enemy enemy, Player player, int frames)
    {
        for (int i = 0; i < frames; i++)
            enemy.UpDateEnemy(ref m_frame, ref player, ref m_points);
    }

    static Rectangle Tile(Vector2 position)
    {
        return new Rectangle((int)position.X, (int)position.Y, 32, 32);
    }

    /// <summary>
    /// Scans a 20 by 10 grid of tiles (640 by 320 pixels) row by row and yields the matching tiles'
    /// top-left corners.
    /// </summary>
    IEnumerable<Vector2> Tiles(char tile)
    {
        for (int y = 0; y < 320; y += 32)
            for (int x = 0; x < 640; x += 32)
                if (m_level.GetTileContents(new Vector2(x, y)) == tile)
                    yield return new Vector2(x, y);
    }

    /// <summary>
    /// The tiles the player can reach from start over the given tiles.
    /// </summary>
    HashSet<Vector2> Reach(Vector2 start, string passable)
    {
        HashSet<Vector2> reached = new HashSet<Vector2> { start };
        Queue<Vector2> todo = new Queue<Vector2>(reached);
        while (todo.Count > 0)
        {
            Vector2 tile = todo.Dequeue();
            // A tile is queued only when its character is passable and it was not reached before,
            // so each tile is visited once.
            foreach (Vector2 step in Steps)
                if (passable.IndexOf(m_level.GetTileContents(tile + step)) >= 0 && reached.Add(tile + step))
                    todo.Enqueue(tile + step);
        }
        return reached;
    }

    [Fact]
    public void EveryLevelLoadsFinishable_AndChangeTileKeepsTheListsCurrent()
    {
        // walkable, plus holes (the spade is free); doors and crates once a rock can be mined
        const string walk = "0PEbBVUuSFfoO+?TMpH";
        // Each level index below MAX_LEVEL must have a start, an exit and a rogue start exactly
        // when the index is above 15.
        for (int i = 1; i < Levels.MAX_LEVEL; i++)
        {
            Load(i);
            Vector2 start = m_level.GetStartPosition(), exit = m_level.GetExitPosition();
            Assert.Equal('P', m_level.GetTileContents(start));
            Assert.Equal('E', m_level.GetTileContents(exit));
            Assert.Equal(i > 15, m_level.GetRoguePosition() != Vector2.Zero);

            HashSet<Vector2> reached = Reach(start, walk);
            // When any reached tile touches a rock, the walk is redone with x, X and C passable,
            // as the comment above gives.
            if (reached.Any(tile => Steps.Any(step => m_level.GetTileContents(tile + step) == 'R')))
                reached = Reach(start, walk + "xXC");
            Assert.True(reached.Contains(exit), "level " + i + " cannot be finished");
        }

        Load(2);
        Vector2 door = Tiles('x').First();
        // A door sits in the collision list; turning it to 'o' must take it out.
        Assert.Contains(Tile(door), Levels.rectCollision);
        m_level.changeTile(door, 'o');
        Assert.DoesNotContain(Tile(door), Levels.rectCollision);

        Vector2 floor = Tiles('0').First();
        // A hole joins the hole list but not the collision list, and filling it back with floor
        // removes it again.
        m_level.changeTile(floor, 'H');
        Assert.Contains(Tile(floor), Levels.rectHoles);
        Assert.DoesNotContain(Tile(floor), Levels.rectCollision);
        m_level.changeTile(floor, '0');
        Assert.DoesNotContain(Tile(floor), Levels.rectHoles);
    }

    [Fact]
    public void Enemy_PatrolsTurnsAtTheEdgeAndWalls_AndIsHeldByAHoleUntilItFills()
    {
        Load(4);    // one enemy walking right from a row closed on its left by a crate
        Player player = NewPlayer();
        Enemy enemy = Enemies().Single();
        Vector2 start = enemy.GetEnemyPosition;

        // 300 frames is 5 s of walking, enough to reach the field's edge and turn, so the next
        // frame moves it left.
        Step(enemy, player, 300);   // past the field's edge: it has turned back
        float x = enemy.GetEnemyPosition.X;
        Step(enemy, player, 1);
        Assert.True(enemy.GetEnemyPosition.X < x);

        Step(enemy, player, 300);   // back from the crate on its left
        x = enemy.GetEnemyPosition.X;
        Step(enemy, player, 1);
        Assert.True(enemy.GetEnemyPosition.X > x);
        Assert.True(x > Tiles('C').Single().X);

        // Two tiles to the right of where it turned off the crate, on its starting row, so it
        // walks into the hole.
        Vector2 hole = new Vector2(((int)x / 32 + 2) * 32, start.Y);
        m_level.changeTile(hole, 'H');
        // After 200 frames the enemy sits exactly on the hole tile and the hole is still there.
        Step(enemy, player, 200);
        Assert.Equal(hole, enemy.GetEnemyPosition);
        Assert.Equal('H', m_level.GetTileContents(hole));

        Step(enemy, player, 200);   // 4 s in the hole: it fills and the enemy walks on
        Assert.Equal('0', m_level.GetTileContents(hole));
        Assert.True(enemy.GetEnemyPosition.X > hole.X);
    }

    [Fact]
    public void Enemy_HurtsThePlayer_AndDiesToTheSwordPayingGold()
    {
        Load(4);
        Levels.EnemyStartPos();
        Rectangle start = Levels.rectEnemyPosition.Single();
        // The player stands two tiles (64 pixels) right of the enemy's start, in its path.
        Load(4, new Vector2(start.X + 64, start.Y));    // the player stands in the enemy's way
        Player player = NewPlayer();
        Enemy enemy = Enemies().Single();

        // 40 frames bring the enemy onto the player, so TakeHealth finds them touching.
        Step(enemy, player, 40);
        player.TakeHealth(ref enemy);
        Assert.True(player.PlayerHealth < 100);
        Assert.True(enemy.IsAlive);

        player.SlotOne = "Sword";
        // With two sword hits, one kill must use exactly one and pay gold.
        player.SwordHits = 2;
        Points.GetCurrentPoints = 0;
        Step(enemy, player, 1);
        Assert.False(enemy.IsAlive);
        Assert.Equal(1, player.SwordHits);
        Assert.True(Points.GetCurrentPoints > 0);
    }

    [Fact]
    public void Rogue_DiesToTheSwordOnlyWhenTrapped()
    {
        Load(16);
        Vector2 rogueStart = m_level.GetRoguePosition();
        Load(16, rogueStart);   // the player stands where the rogue comes in
        Player player = NewPlayer();
        player.SlotOne = "Sword";
        player.SwordHits = 2;

        // The rogue comes in on the player without a hole under it, so after three updates they
        // overlap yet the sword is not used.
        Rogue rogue = Spawn(player);
        for (int i = 0; i < 3; i++)
            rogue.UpDateRogue(ref m_frame, ref player, ref m_points);
        Assert.True(player.IsObjectCollision(rogue.ObjectRect, player.ObjectRect));
        Assert.True(rogue.IsAlive);
        Assert.Equal(2, player.SwordHits);

        // A hole on the rogue's entry tile traps it, and only then does the sword kill it for one
        // hit.
        m_level.changeTile(rogueStart, 'H');
        rogue = Spawn(player);
        for (int i = 0; i < 3; i++)
            rogue.UpDateRogue(ref m_frame, ref player, ref m_points);
        Assert.False(rogue.IsAlive);
        Assert.Equal(1, player.SwordHits);
    }

    [Fact]
    public void Rogue_HurtsMoreOnEachHarderDifficulty()
    {
        float[] damage = new float[3];
        for (int difficulty = 1; difficulty <= 3; difficulty++)
        {
            DifficultyMenuBG.Difficulty = difficulty;
            Load(16);
            // Each pass reloads level 16 and makes a new player, so every difficulty starts from
            // 100 health and one rogue contact.
            Load(16, m_level.GetRoguePosition());   // the player stands where the rogue comes in
            Player player = NewPlayer();
            Rogue rogue = Spawn(player);
            player.TakeHealthRogue(ref rogue);
            damage[difficulty - 1] = 100 - player.PlayerHealth;
        }
        Assert.True(damage[0] > 0 && damage[0] < damage[1] && damage[1] < damage[2], string.Join(", ", damage));
    }

    /// <summary>
    /// A rogue updated until it comes into the level (5 s after the start).
    /// </summary>
    Rogue Spawn(Player player)
    {
        Rogue rogue = new Rogue();
        rogue.LoadContent(ref m_content);
        // 400 frames is about 6.7 s, a margin over the 5 s the rogue takes to come in; one more
        // update follows once it is alive.
        for (int i = 0; i < 400 && !rogue.IsAlive; i++)
            rogue.UpDateRogue(ref m_frame, ref player, ref m_points);
        rogue.UpDateRogue(ref m_frame, ref player, ref m_points);
        Assert.True(rogue.IsAlive);
        return rogue;
    }

    [Fact]
    public void FireTrap_TogglesAndHurtsOnlyAnUnshieldedPlayer_AndAChestsPowerUpApplies()
    {
        Load(1);
        Player player = NewPlayer();
        Vector2 start = m_level.GetStartPosition();
        // The fire trap is placed under the player, where UpDateTraps finds it.
        m_level.changeTile(start, 'F');
        TrapsAndTreats traps = new TrapsAndTreats(DifficultyMenuBG.Difficulty);
        traps.LoadContent(ref m_content);

        player.SlotTwo = "Shield";
        traps.UpDateTraps(PlayerIndex.One, ref m_frame, ref player, ref m_points);
        Assert.Equal(100, player.PlayerHealth);

        player.SlotTwo = "Empty";
        traps.UpDateTraps(PlayerIndex.One, ref m_frame, ref player, ref m_points);
        Assert.True(player.PlayerHealth < 100);

        Vector2? chest = null;
        // Updates until the fire tile has turned into something else and a chest ('L') has
        // appeared, for at most 2000 frames, about 33 s.
        for (int i = 0; i < 2000 && (m_level.GetTileContents(start) == 'F' || chest == null); i++)
        {
            traps.UpDateTraps(PlayerIndex.One, ref m_frame, ref player, ref m_points);
            chest = chest ?? Tiles('L').Cast<Vector2?>().FirstOrDefault();
        }
        // Once the trap has turned to 'S' it does no more damage.
        Assert.Equal('S', m_level.GetTileContents(start));
        float health = player.PlayerHealth;
        traps.UpDateTraps(PlayerIndex.One, ref m_frame, ref player, ref m_points);
        Assert.Equal(health, player.PlayerHealth);

        // a chest has come up; opening it (Space, which the test cannot press) shows health
        Assert.NotNull(chest);
        // The player is moved back onto a 'P' tile and the chest is set to '+' with the private
        // open flag set, so the 40 updates below open it.
        m_level.changeTile(start, 'P');
        m_level.changeTile(chest.Value, '+');
        typeof(TrapsAndTreats).GetField("m_isChestOpen", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(traps, true);
        for (int i = 0; i < 40; i++)
            traps.UpDateTraps(PlayerIndex.One, ref m_frame, ref player, ref m_points);
        // The chest's power-up gives 50 health, capped at 100; the opened chest becomes 'l'.
        Assert.Equal(Math.Min(100, health + 50), player.PlayerHealth);
        Assert.Equal('l', m_level.GetTileContents(chest.Value));
    }

    [Fact]
    public void AtTheExit_TheTimeLeftIsPaidAndTheNextLevelLoads_AndWithFixTheCountdownRuns()
    {
        m_fixture.Clear();
        TutorialScreen screen = new TutorialScreen();
        m_fixture.ScreenManager.AddScreen(screen, PlayerIndex.One);
        Load(1);
        Load(1, m_level.GetExitPosition());
        Player player = NewPlayer();
        // The player reaches its screen through theTScreen, so the screen must be added to the
        // manager before the exit is reached.
        player.theTScreen = screen;

        // The 30 ms sleeps let real time pass between updates; the loop ends as soon as the level
        // index moves on.
        for (int i = 0; i < 200 && Levels.m_levelIndex == 1; i++)
        {
            UpdatePlayer(player);
            Thread.Sleep(30);
        }
        m_fixture.Clear();
        Assert.Equal(2500 + 10, Points.GetCurrentPoints);   // full health, then one second left at 10 gold
        Assert.Equal(2, Levels.m_levelIndex);
        Assert.Equal(m_level.GetStartPosition(), player.PlayerPosition);

        Points.IsCountdownOn = true;
        Load(6);
        player = NewPlayer();
        // With the countdown on, level 6 starts at five minutes.
        Assert.Equal(5, m_points.MinuteHand);
        // The frame passed in never advances, so the one-second tick from 5:00 to 4:59 comes from
        // the 1.1 s of real time slept.
        Thread.Sleep(1100);
        m_points.UpDatePoints(ref m_frame, ref player);
        Assert.Equal(4, m_points.MinuteHand);
        Assert.Equal(59, m_points.SecondsHand);

        // With the clock at 0:00, the next tick ends the player's life.
        m_points.MinuteHand = 0;
        m_points.SecondsHand = 0;
        Thread.Sleep(1100);
        m_points.UpDatePoints(ref m_frame, ref player);
        Assert.False(player.IsAlive);
    }
}
