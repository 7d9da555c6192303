/*
 * Runs one play session as a screen: LoadContent builds the level, points, player, rogue, traps,
 * HUD and enemies, Update advances them each frame, and Draw renders them or shows cutscene text
 * while isCutScene is set. Progress is carried in static state shared with other classes, chiefly
 * Levels.m_levelIndex, which decides whether a level is played or the win sequence runs, together
 * with the static cutscene index and flags held here. Each playing frame updates the player first,
 * then the HUD, rogue and enemies, applies contact damage, checks for death, and then updates
 * traps and points. When the player dies or the last level is passed, a one-second wait on
 * timeNowTrans comes before the score is saved, this screen exits and a game-over or victory
 * screen is added.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Linq;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// This screen implements the actual game logic.
    /// </Summary>
    
    #region Screen Initialisation
    class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Created on the first LoadContent and emptied in UnloadContent. Every texture and font
        /// below loads through it, and it is passed by ref to the game objects so their content
        /// lands in the same manager.
        /// </summary>
        ContentManager content;
        SpriteFont gameFont;
        Texture2D background;
        /// <summary>
        /// Five instruction sprite sheets, one for each tutorial level index from 1 to 5. Draw
        /// slices them into 144-by-127 cells.
        /// </summary>
        Texture2D[] tutorial;

        KeyboardState curKey;
        KeyboardState preKey;

        /// <summary>
        /// Static, so it persists across GameplayScreen instances. While it is true, LoadContent
        /// skips loading and starting the gameplay music. UnloadContent sets it back to false.
        /// </summary>
        public static bool loaded = false;
        
        Levels theLevel;
        Points thePoints;
        HUD theHud;
        Player thePlayer;
        Enemy[] theEnemy;
        Rogue theRogue;
        TrapsAndTreats theTnT;

        /// <summary>
        /// Timer passed by ref to Util.Wait in both Update and Draw while a cutscene shows. The
        /// A-button gate and the "PRESS A!" prompt therefore read and advance the same value.
        /// </summary>
        float timeNowCutScene = 0f;
        /// <summary>
        /// Pad state from the previous cutscene frame. Only a Released-to-Pressed edge of A is
        /// acted on, so one held press cannot dismiss two cutscenes.
        /// </summary>
        GamePadState theOldPad;
        /// <summary>
        /// Static and public, so code outside this class can read it. While it is true, Update
        /// skips all gameplay and Draw shows cutscene text instead of the level.
        /// </summary>
        public static bool isCutScene = false;
        /// <summary>
        /// Selects which story text Draw shows (cases 1 to 4). It is incremented each time a
        /// cutscene is dismissed, and LoadContent resets it to 2.
        /// </summary>
        static int cut_SceneIDX = 1;
        /// <summary>
        /// Latches once a cutscene starts, so the same level boundary cannot start it again. It is
        /// cleared once prevLevel is no longer a multiple of 5.
        /// </summary>
        bool cutsceneDone = false;

        /// <summary>
        /// Always Levels.m_levelIndex minus one, recomputed at the top of each in-range Update. The
        /// cutscene test checks it modulo 5.
        /// </summary>
        int prevLevel;

        /// <summary>
        /// Timer shared by DeathSequence and WinSequence for their one-second delay before leaving
        /// the screen.
        /// </summary>
        float timeNowTrans;

        bool IsActive
        {
            get
            {
                return base.IsActive;
            }
        }
        #endregion
        #region Initialisation
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public GameplayScreen()
        {
            // The screen fades in over 1.5 seconds and leaves with no transition.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <Summary>
        /// Load graphics content for the game.
        /// </Summary>
        public override void LoadContent()
        {
            // The manager is created only once per instance, so a repeated LoadContent reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            HighScoreTable.f_LoadHighScoreTable();

            if (loaded == false)
            {
                MyGame.audioMusic.LoadSound("GamePlayMusic", "Audio/Music/GamePlayMusic");
                MyGame.audioMusic.PlaySound("GamePlayMusic", true);
                loaded = true;
            }

            // gameFont draws the level labels and the "PRESS A!" prompt. Cutscene text uses
            // ScreenManager.HUDSmall instead.
            gameFont = content.Load<SpriteFont>(@"Fonts/HUDSmall");

            background = content.Load<Texture2D>(@"BackGrounds/GamePlayBG");

            MyGame.audioSoundFX.LoadSound("Scroll", "Audio/ScrollEffect");

            Fonts.LoadContent(ScreenManager.GraphicsDevice, content);

            // Play starts at level index 6, the first non-tutorial level; Draw labels it "Level 1"
            // because it subtracts 5. The cutscene index is set to 2, so the first story text
            // shown is case 2.
            Levels.m_levelIndex = 6;
            GameplayScreen.cut_SceneIDX = 2;
            
            Levels.InitialiseTiles();

            theLevel = new Levels();
            // With the index at 6, prevLevel is 5, and 5 % 5 == 0, so the first Update starts a
            // cutscene.
            prevLevel = Levels.m_levelIndex - 1;

            // Points, Player and TrapsAndTreats are each built with the difficulty chosen on the
            // difficulty menu.
            thePoints = new Points(DifficultyMenuBG.Difficulty);
            thePoints.LoadContent(ref content);

            thePlayer = new Player(DifficultyMenuBG.Difficulty);
            thePlayer.theScreen = this;
            // The player loads after thePoints exists because it receives thePoints by ref.
            thePlayer.LoadContent(ref content, ref thePoints);

            theRogue = new Rogue();
            theRogue.LoadContent(ref content);

            theTnT = new TrapsAndTreats(DifficultyMenuBG.Difficulty);
            theTnT.LoadContent(ref content);

            // EnemyStartPos runs here and again at the start of InitLevelEnemies. theLevel must
            // already exist, because InitLevelEnemies asks it for walk directions.
            Levels.EnemyStartPos();
            InitLevelEnemies();

            theHud = new HUD();
            theHud.LoadContent(ref content);
 
            // Clears any score recorded from a previous session before play begins.
            HighScoreTable.NewHighScore = 0;

            // Index n-1 holds the sheet for tutorial level n. Draw picks the sheet from
            // Levels.m_levelIndex.
            tutorial = new Texture2D[5];
            tutorial[0] = content.Load<Texture2D>(@"Sprites/tut01");
            tutorial[1] = content.Load<Texture2D>(@"Sprites/tut02");
            tutorial[2] = content.Load<Texture2D>(@"Sprites/tut03");
            tutorial[3] = content.Load<Texture2D>(@"Sprites/tut04");
            tutorial[4] = content.Load<Texture2D>(@"Sprites/tut05");
            // A real game would probably have more content than this sample, so
            // it would take longer to load. We simulate that by delaying for a
            // while, giving you a chance to admire the beautiful loading screen.
            Thread.Sleep(1000);

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }
        #endregion

        #region Initialise Initial Level
        /// <Summary>
        /// sets up the current level
        /// </Summary>
        public void InitLevelEnemies()
        {
            Levels.EnemyStartPos();

            int pos = 0;
            // The array is sized from rectEnemyPosition, while Update and Draw loop up to that
            // list's Count. This method must therefore run again whenever the list changes, or the
            // two get out of step. An empty list gives an empty array, and those loops then do
            // nothing.
            theEnemy = new Enemy[Levels.rectEnemyPosition.Count];

            foreach (Rectangle rectEnemy in Levels.rectEnemyPosition)
            {
                // Each enemy gets its start rectangle and the total enemy count. Its walk
                // direction comes from theLevel.GetDirection for that rectangle and is set before
                // SetWalkPath is called. The post-increment moves pos to the next slot only after
                // the enemy is fully set up.
                theEnemy[pos] = new Enemy(rectEnemy,Levels.rectEnemyPosition.Count);
                theEnemy[pos].GetDirWalk = theLevel.GetDirection(rectEnemy);
                theEnemy[pos++].SetWalkPath();
            }

            // Content loads in a second pass, after every enemy has been constructed.
            for (int i = 0; i < Levels.rectEnemyPosition.Count; i++)
            {
                theEnemy[i].LoadContent(ref content);
            }
        }
        #endregion
        #region Unload
        /// <Summary>
        /// release content for the game.
        /// </Summary>
        public override void UnloadContent()
        {
            // Vibration is zeroed on all MaxInputs pads, not only the controlling one.
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                // Stop the controller from vibration.
                GamePad.SetVibration((PlayerIndex)i, 0.0f, 0.0f);
            }

            // Any exception from stopping or unloading audio is swallowed, so content.Unload below
            // still runs. loaded is reset only when all three audio calls succeed, so a failure
            // leaves it true and the next LoadContent will not reload the music.
            try
            {
                MyGame.audioMusic.StopAllSounds();
                MyGame.audioSoundFX.UnloadContent();
                MyGame.audioMusic.UnloadContent();
                loaded = false;
            }
            catch
            {
            }

            // Releases everything loaded through this screen's manager, including content the game
            // objects loaded through the ref they were given.
            content.Unload();
        }
        #endregion
        
        #region Update
        /// <Summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </Summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // base.Update runs first on every frame, including during cutscenes and the win
            // sequence.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Once m_levelIndex reaches MAX_LEVEL, the else branch calls WinSequence every frame,
            // regardless of IsActive.
            if (Levels.m_levelIndex < Levels.MAX_LEVEL)
            {
                prevLevel = Levels.m_levelIndex - 1;

                // When the screen is inactive nothing below runs, so gameplay, cutscene timing and
                // the buy-game check are all frozen.
                if (IsActive == true)
                {
                    if (Player.goBuyGame == true)
                    {
                        // The static flag is cleared before switching screens so it does not fire
                        // again. Draw also skips the level while the flag is set.
                        Player.goBuyGame = false;

                        ExitScreen();

                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                            new BuyGameScreen());
                    }
                    else
                    {
                        #region Playing Segment
                        if (isCutScene == false)
                        {
                            // Example: at index 6 prevLevel is 5, so a cutscene starts and
                            // cutsceneDone latches true. At index 7 prevLevel is 6, so the second
                            // test clears cutsceneDone, ready for index 11, where prevLevel 10
                            // starts the next one. Index 1 gives prevLevel 0, which also passes
                            // the modulo test. The rest of this branch still runs on the frame the
                            // cutscene is set.
                            if (((prevLevel % 5) == 0 && cutsceneDone == false) || ((Levels.m_levelIndex == 1) && cutsceneDone == false))
                            {
                                isCutScene = true;
                                cutsceneDone = true;
                            }

                            if ((prevLevel % 5) != 0 && cutsceneDone == true)
                            {
                                cutsceneDone = false;
                            }

                            // The player updates first, so the HUD, rogue and enemies see its new
                            // state this frame. Damage checks follow the enemy updates.
                            thePlayer.UpDatePlayer(ref gameTime, ref thePoints,
                                ref theRogue, ControllingPlayer.Value);

                            // used to hold the logic in regard to all in game HUD
                            theHud.UpDateHUD(ref gameTime, ref thePlayer);
                            // used to hold all in game rogue movements and methods
                            theRogue.UpDateRogue(ref gameTime, ref thePlayer, ref thePoints);
                            
                            #region Enemy Update
                            // used to hold the logic in regard to the enemies
                            for (int i = 0; i < Levels.rectEnemyPosition.Count; i++)
                            {
                                // The loop bound is the list's Count, which must match theEnemy's
                                // length as built by InitLevelEnemies.
                                theEnemy[i].UpDateEnemy(ref gameTime, ref thePlayer
                                    ,ref thePoints);

                                // Contact damage from an enemy applies only while both the player
                                // and that enemy are alive.
                                if (thePlayer.IsAlive == true && theEnemy[i].IsAlive == true)
                                {
                                    thePlayer.TakeHealth(ref theEnemy[i]);
                                }
                            }

                            // Unlike the enemy check, this one tests only whether the rogue is
                            // alive.
                            if (theRogue.IsAlive == true)
                            {
                                thePlayer.TakeHealthRogue(ref theRogue);
                            }
                            #endregion

                            // Runs after all of the frame's damage, so a death caused this frame
                            // is seen at once.
                            DeathSequence(ref gameTime);

                            // used to hold all in game trap logic
                            theTnT.UpDateTraps(ControllingPlayer.Value, ref gameTime, ref thePlayer,
                                ref thePoints);

                            // used to hold all score updates
                            thePoints.UpDatePoints(ref gameTime, ref thePlayer);
                        }
                        #endregion
                        #region CutsceneSegment
                        else if (isCutScene == true)
                        {
                            // A presses are ignored until Util.Wait returns true for the 5f span
                            // tracked in timeNowCutScene. theOldPad is also refreshed only inside
                            // this branch.
                            if (Util.Wait(gameTime, ref timeNowCutScene, 5f) == true)
                            {
                                GamePadState theCurrentPad = GamePad.GetState(
                                    this.ControllingPlayer.Value);

                                // The state is read straight from GamePad, so only a pad can end
                                // the cutscene, not the keyboard. On the edge, cut_SceneIDX moves
                                // to the next text; for example, 2 becomes 3.
                                if (theCurrentPad.Buttons.A == ButtonState.Pressed)
                                {
                                    if (theOldPad.Buttons.A == ButtonState.Released)
                                    {
                                        isCutScene = false;
                                        cut_SceneIDX++;
                                    }
                                }
                                theOldPad = theCurrentPad;
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                // Entered only when the level index is at or past MAX_LEVEL.
                WinSequence(ref gameTime);
            }
        }

        /// <Summary>
        /// Handles Input
        /// </Summary>
        public override void HandleInput(InputState input)
        {
            // A null input throws here. ControllingPlayer.Value also throws if no controlling
            // player is set.
            if (input == null)
                throw new ArgumentNullException("input");

            HandlePlayerInput(input, ControllingPlayer.Value);
        }
        #region Player Input

        /// <Summary>
        /// Handler input specific to single player
        /// </Summary>
        bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // Look up inputs for the active player profile.
            KeyboardState keyboardState =
                input.CurrentKeyboardStates[(int)playerIndex];
            GamePadState gamepadState =
                input.CurrentGamePadStates[(int)playerIndex];
            
            // A pad counts as disconnected only if it was connected before and is not now. A pad
            // that was never plugged in does not pause the game.
            bool gamePadDisconnected = !gamepadState.IsConnected &&
                input.GamePadWasConnected[(int)playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                // Adds a pause menu for the same player index on top of this screen.
                ScreenManager.AddScreen(new PauseMenuScreen(this.ScreenManager),
                    playerIndex);
                
                return false;
            }
            else
            {
                // otherwise carry on playing
                return true;
            }

        }
        #endregion
        #endregion
        #region Draw
        /// <Summary>
        /// Draws the gameplay screen.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            #region level 1-5 playing

            // Clears to black. The background is then drawn in its own Begin/End batch, so it sits
            // beneath everything in the second batch.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // draws the gameplay background
            spriteBatch.Draw(background, new Rectangle(0, 0, 800,600), Color.White);
            spriteBatch.End();

            // Everything else is drawn in one batch, in call order, so later items overlap earlier
            // ones: HUD sand, tiles, HUD, label, tool image, points, player, rogue and enemies.
            spriteBatch.Begin();

            // Past the last level, or while the buy-game flag is set, only the background is
            // drawn.
            if (Levels.m_levelIndex < Levels.MAX_LEVEL && Player.goBuyGame == false)
            {
                if (isCutScene == false)
                {
                    // draws the portion that appears at the left of the screen
                    theHud.DrawHUDSand(ref gameTime, ref spriteBatch);

                    // draws the level
                    theLevel.DrawAllTiles(spriteBatch, content);

                    // draws the bottom of the screen in game HUD
                    theHud.DrawHUD(ref gameTime, ref spriteBatch);

                    // Each label is drawn twice: first in black, shifted one pixel down and right,
                    // then in gold, which gives a drop shadow. Indexes 1 to 5 show "Tutorial n".
                    // From 6 on the index minus 5 is shown, so index 6 reads "Level 1".
                    if (Levels.m_levelIndex < 6)
                    {
                        spriteBatch.DrawString(gameFont,
                            "Tutorial " + Levels.m_levelIndex.ToString(),
                            new Vector2(MyGame.SafetyBoundsBG.Center.X - 90, MyGame.SafetyBoundsBG.Center.Y - 70) + Vector2.One,
                            Color.Black);

                        spriteBatch.DrawString(gameFont,
                            "Tutorial " + Levels.m_levelIndex.ToString(),
                            new Vector2(MyGame.SafetyBoundsBG.Center.X - 90, MyGame.SafetyBoundsBG.Center.Y - 70),
                            Color.Gold);
                    }
                    else
                    {
                        spriteBatch.DrawString(gameFont,
                            "Level " + (Levels.m_levelIndex - 5).ToString(),
                            new Vector2(MyGame.SafetyBoundsBG.Center.X - 50, MyGame.SafetyBoundsBG.Center.Y - 70) + Vector2.One,
                            Color.Black);

                        spriteBatch.DrawString(gameFont,
                            "Level " + (Levels.m_levelIndex - 5).ToString(),
                            new Vector2(MyGame.SafetyBoundsBG.Center.X - 50, MyGame.SafetyBoundsBG.Center.Y - 70),
                            Color.Gold);
                    }
                        
                    // Draws the tool image in game HUD
                    theHud.ToolImage(ref content);

                    // draws the score
                    thePoints.DrawPoints(ref gameTime, ref spriteBatch);

                    // check if dead
                    if (thePlayer.IsAlive == true)
                    {
                        // Draws the players
                        thePlayer.DrawPlayer(ref gameTime, ref spriteBatch);
                    }

                    // check if alive before drawing
                    if (theRogue.IsAlive == true && thePlayer.IsAlive == true)
                    {
                        // draw rogue
                        theRogue.DrawRogue(ref gameTime, ref spriteBatch);
                    }

                    // draws the enemies
                    for (int i = 0; i < Levels.rectEnemyPosition.Count; i++)
                    {
                        // Enemies, like the rogue above, are hidden once the player dies, even if
                        // they are still alive.
                        if (theEnemy[i].IsAlive == true && thePlayer.IsAlive == true)
                        {
                            theEnemy[i].DrawEnemy(ref gameTime, ref spriteBatch);
                        }
                    }
                }
                else if (isCutScene == true)
                {
                    // Cases 1 to 4 have text. Any other index draws no story text but still draws
                    // the prompt below.
                    switch (cut_SceneIDX)
                    {
                        #region cut scene 1
                        case 1:
                            // Story text is drawn at 0.70 scale from a fixed y of 200. Its x
                            // offset from SafetyBoundsBG.X varies per scene.
                            spriteBatch.DrawString(ScreenManager.HUDSmall,
                                "                            Tutorial Levels" +
                                "\n\n Get Xanthus to the exit before the time runs out" +
                                "\n or die by the order of Caesar.\n\n Mine rocks to gain the ability to create tools to"+
                                "\n help with your escape, " +
                                "\n\n defeat any enemies that lay before you" +
                                "\n and collect chest items to gain bonuses!!!.\"  ",
                                new Vector2(MyGame.SafetyBoundsBG.X + 70, 200),
                                Color.White, 0f, Vector2.Zero, .70f, SpriteEffects.None, 0);
                            break;
                        #endregion
                        #region cut scene 2
                        case 2:
                            spriteBatch.DrawString(ScreenManager.HUDSmall,
                                "\"Many Battles I have fought in vain, the teachings" +
                                "\nof my Ancestors will become a valuable asset" +
                                "\nas i wipe the blood from my sword one last time" +
                                "\nthe Ceasar will fall and the blood of Rome Run Cold" +
                                "\n\nXanthus escapes his holding cell and enters into" +
                                "\nthe mine which will not be his last resting place.\"  ",
                                new Vector2(MyGame.SafetyBoundsBG.X + 70, 200),
                                Color.White, 0f, Vector2.Zero, .70f, SpriteEffects.None, 0);
                            break;
                        #endregion
                        #region cut scene3
                        case 3:
                            spriteBatch.DrawString(ScreenManager.HUDSmall,
                                "\"Electrum is in abundance within this rock," + 
                                "\nthe heavens have truely blessed our way of life"+
                                "\nand means of survival\""+

                                "\n\nElectrum is a mixture of metals, composed of"+
                                "\ngold and silver.",
                                new Vector2(MyGame.SafetyBoundsBG.X + 100, 200),
                                Color.White, 0f, Vector2.Zero, .70f, SpriteEffects.None, 0);
                            break;
                        #endregion
                        #region cut scene 4
                        case 4:
                            spriteBatch.DrawString(ScreenManager.HUDSmall,
                                "\"The Rock face is cold, as cold as a thousand souls" +
                                "\nslaughtered on Romes Quest For Glory." +
                                "\nMany slaves promised the same freedom as I, " +
                                "\nyet my brethren now betray me. " +
                                "\n\nThousands of Carthage's died in the first " +
                                "\nPunic war alone.\"",
                                new Vector2(MyGame.SafetyBoundsBG.X + 90, 200),
                                Color.White, 0f, Vector2.Zero, .70f, SpriteEffects.None, 0);
                            break;
                        #endregion
                    }

                    double time = gameTime.TotalGameTime.TotalSeconds;

                    // Math.Sin ranges from -1 to 1, so pulsate runs from 0 to 2 and scale from 1.0
                    // to 1.1, repeating about every 1.57 seconds (2π/4). Example: when sin is 0,
                    // the scale is 1.05.
                    float pulsate = (float)Math.Sin(time * 4) + 1;
                    float scale = 1 + pulsate * 0.05f * 1;

                    // This is the same Util.Wait call and timer that gate the A press in Update,
                    // so the prompt appears when A starts to count.
                    if (Util.Wait(gameTime, ref timeNowCutScene, 5f) == true)
                    {
                        // Subtracting half the measured size centres the unscaled text 200 pixels
                        // below the safe-area centre. The scale is applied about a top-left
                        // origin, so the pulse grows right and down from that point.
                        Vector2 center = gameFont.MeasureString("PRESS A!") / 2f;
                        spriteBatch.DrawString(gameFont, "PRESS A!",
                            new Vector2(MyGame.SafetyBoundsBG.Center.X, MyGame.SafetyBoundsBG.Center.Y + 200) - center,
                            Color.White, 0, Vector2.Zero,scale, SpriteEffects.None, 0);
                    }
                }

               
                // Tutorial illustrations appear only while playing levels 1 to 5, drawn over the
                // level.
                if (isCutScene == false && Levels.m_levelIndex < 6)
                {
                    switch (Levels.m_levelIndex)
                    {
                        #region draw level 1 text
                        // Each sheet is a row of 144-by-127 cells: cell k starts at x = 144k and
                        // is drawn shrunk into a 96-by-96 square. Level 1 lays cells 0 to 3 144
                        // pixels apart, on one row 250 pixels below the top of the safe text area.
                        case 1:
                            spriteBatch.Draw(tutorial[0],
                                new Rectangle(MyGame.SafetyBoundsText.X,
                                    MyGame.SafetyBoundsText.Y + 250,
                                    96,
                                    96),
                                new Rectangle(0, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[0],
                                new Rectangle(MyGame.SafetyBoundsText.X + 144,
                                    MyGame.SafetyBoundsText.Y + 250,
                                    96,
                                    96),
                                new Rectangle(144, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[0],
                                new Rectangle(MyGame.SafetyBoundsText.X + 288,
                                    MyGame.SafetyBoundsText.Y + 250,
                                    96,
                                    96),
                                new Rectangle(288, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[0],
                                new Rectangle(MyGame.SafetyBoundsText.X + 432,
                                    MyGame.SafetyBoundsText.Y + 250,
                                    96,
                                    96),
                                new Rectangle(432, 0, 144, 127),
                                Color.White);
                            break;
                        #endregion
                        #region draw level 2 text
                        // Level 2 draws three cells from tutorial[1], starting 70 pixels in from
                        // the safe text area's left edge.
                        case 2:
                            spriteBatch.Draw(tutorial[1],
                                new Rectangle(MyGame.SafetyBoundsText.X + 70,
                                    MyGame.SafetyBoundsText.Y + 220,
                                    96,
                                    96),
                                new Rectangle(0, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[1],
                                new Rectangle(MyGame.SafetyBoundsText.X + 224, 
                                    MyGame.SafetyBoundsText.Y + 220,
                                    96, 
                                    96),
                                new Rectangle(144, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[1],
                                new Rectangle(MyGame.SafetyBoundsText.X + 368, 
                                    MyGame.SafetyBoundsText.Y + 220,
                                    96,
                                    96),
                                new Rectangle(288, 0, 144, 127),
                                Color.White);
                    	    break;
                        #endregion
                        #region draw level 3 text
                        case 3:
                            spriteBatch.Draw(tutorial[2],
                                new Rectangle(MyGame.SafetyBoundsText.X + 70, 
                                    MyGame.SafetyBoundsText.Y + 210,
                                    96,
                                    96),
                                new Rectangle(0, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[2],
                                new Rectangle(MyGame.SafetyBoundsText.X + 224, 
                                    MyGame.SafetyBoundsText.Y + 210,
                                    96, 
                                    96),
                                new Rectangle(144, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[2],
                                new Rectangle(MyGame.SafetyBoundsText.X + 368, 
                                    MyGame.SafetyBoundsText.Y + 210,
                                    96,
                                    96),
                                new Rectangle(288, 0, 144, 127),
                                Color.White);
                    	    break;
                        #endregion
                        #region draw level 4 text
                        // Level 4 places its third cell under the first, at y + 330, instead of
                        // continuing the row.
                        case 4:
                            spriteBatch.Draw(tutorial[3],
                                new Rectangle(MyGame.SafetyBoundsText.X, 
                                    MyGame.SafetyBoundsText.Y + 210,
                                    96,
                                    96),
                                new Rectangle(0, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[3],
                                new Rectangle(MyGame.SafetyBoundsText.X + 144, 
                                    MyGame.SafetyBoundsText.Y + 210,
                                    96, 
                                    96),
                                new Rectangle(144, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[3],
                                new Rectangle(MyGame.SafetyBoundsText.X, 
                                    MyGame.SafetyBoundsText.Y + 330,
                                    96,
                                    96),
                                new Rectangle(288, 0, 144, 127),
                                Color.White);
                    	    break;
                        #endregion
                        #region draw level 5 text
                        // Level 5 uses six cells of tutorial[4], with source x up to 864: a row of
                        // four at y + 180, then two lower cells at x + 432 and one at x + 288.
                        case 5:
                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X, 
                                    MyGame.SafetyBoundsText.Y + 180,
                                    96,
                                    96),
                                new Rectangle(0, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X + 144, 
                                    MyGame.SafetyBoundsText.Y + 180,
                                    96,
                                    96),
                                new Rectangle(144, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X + 288, 
                                    MyGame.SafetyBoundsText.Y + 180,
                                    96,
                                    96),
                                new Rectangle(288, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X + 432, 
                                    MyGame.SafetyBoundsText.Y + 180,
                                    96,
                                    96),
                                new Rectangle(432, 0, 144, 127),
                                Color.White);

                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X + 288, 
                                    MyGame.SafetyBoundsText.Y + 280,
                                    96,
                                    96),
                                new Rectangle(576, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X + 432, 
                                    MyGame.SafetyBoundsText.Y + 280,
                                    96,
                                    96),
                                new Rectangle(720, 0, 144, 127),
                                Color.White);
                            spriteBatch.Draw(tutorial[4],
                                new Rectangle(MyGame.SafetyBoundsText.X + 432, 
                                    MyGame.SafetyBoundsText.Y + 380,
                                    96,
                                    96),
                                new Rectangle(864, 0, 144, 127),
                                Color.White);
                            break;
                        #endregion
                    }
                }
            }
                
            // Closes the second batch on every path, whether the level, a cutscene or only the
            // background was drawn.
            spriteBatch.End();

            #endregion

            // If the game is transitioning on or off, fade it out to black.
            #region if loading occuring
            if (this.IsActive == false)
            {
                // While a pause or other screen is active, rumble is zeroed on all pads every
                // frame.
                for (int i = 0; i < InputState.MaxInputs; i++)
                {
                    // Stop the controller from vibration.
                    GamePad.SetVibration((PlayerIndex)i, 0.0f, 0.0f);
                }
            }

            // During a transition the back buffer is darkened by 255 - TransitionAlpha, fading the
            // screen in over the 1.5-second TransitionOnTime.
            if (TransitionPosition > 0)
            {
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
                
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Called on every playing frame and does nothing while the player lives. Once the player
        /// is dead, the Util.Wait on timeNowTrans with 1f and true gates the exit. After that, the
        /// current points become the new high score, the table is saved unless in trial mode, and
        /// the game-over screen is added. Guide.IsTrialMode and the save sit in a try with an empty
        /// catch, so a failure there skips the save but still shows the game-over screen.
        /// </summary>
        private void DeathSequence(ref GameTime theGameTime)
        {
            if (thePlayer.IsAlive == false)
            {
                if (Util.Wait(theGameTime, ref timeNowTrans, 1f, true) == true)
                {
                    HighScoreTable.NewHighScore = Points.GetCurrentPoints;
                    ExitScreen();

                    try
                    {
                        if (Guide.IsTrialMode == false)
                        {
                            HighScoreTable.f_SaveHighScoreTable(BackgroundScreen.Name, Points.GetCurrentPoints);
                        }
                    }
                    catch
                    {
                    }

                    ScreenManager.AddScreen(new GameOverScreen(), ControllingPlayer);
                    // LoadContent on the next GameplayScreen sets the index to 6 again.
                    Levels.m_levelIndex = 1;
                }
            }
        }

        /// <summary>
        /// Called from Update every frame once the level index reaches MAX_LEVEL. After the
        /// one-second wait on timeNowTrans it adds a 50000-point bonus (12000 becomes 62000),
        /// records and saves that total, and replaces this screen with the victory screen. Unlike
        /// in DeathSequence, this save has no trial-mode check and no try.
        /// </summary>
        public void WinSequence(ref GameTime theGameTime)
        {
            if (Util.Wait(theGameTime, ref timeNowTrans, 1f, true) == true)
            {
                Points.GetCurrentPoints += 50000;
                HighScoreTable.NewHighScore = Points.GetCurrentPoints;
                HighScoreTable.f_SaveHighScoreTable(BackgroundScreen.Name, Points.GetCurrentPoints);

                ExitScreen();
               
                ScreenManager.AddScreen(new VictoryScreen(), ControllingPlayer);
                // Setting the index back to 1 puts it below MAX_LEVEL, so later Updates stop
                // calling this method.
                Levels.m_levelIndex = 1;
            }
        }
    }
}
