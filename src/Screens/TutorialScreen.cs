/*
 * Runs the tutorial levels as a screen: LoadContent resets the level index to 1, builds the level,
 * points, player, rogue, traps, enemies and HUD, and loads five tutorial sprite sheets. Update
 * runs normal play while the static isCutScene is false; while it is true, gameplay is frozen
 * until A is pressed, and Draw shows cut-scene text instead of the level. isCutScene and
 * cut_SceneIDX are shared by Update and Draw. Update leaves for TutorialVictoryScreen once the
 * level index reaches 6, for GameOverScreen after the player dies (via DeathSequence) and for
 * BuyGameScreen when Player.goBuyGame is set, and HandleInput opens the pause menu.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Threading;

namespace GladiatorsEscapade
{
    class TutorialScreen : GameScreen
    {
        #region Fields

        // Some statics to setup the cut scene in the level
        static public bool loaded = false;
        /// <summary>
        /// Static flag read by both Update and Draw. While it is true, Update skips all gameplay
        /// updates and Draw shows the cut-scene text instead of the level.
        /// </summary>
        static public bool isCutScene = false;
        /// <summary>
        /// Selects which cut-scene case Draw shows. LoadContent resets it to 1, and each A press
        /// that ends a cut scene adds one. Case 2 in Draw exits to the victory screen.
        /// </summary>
        static int cut_SceneIDX = 1;

        /// <summary>
        /// Created on the first LoadContent and emptied by content.Unload in UnloadContent, so
        /// every asset loaded through it lasts only as long as this screen.
        /// </summary>
        private ContentManager content;
        private SpriteFont gameFont;
        private Texture2D background;
        /// <summary>
        /// One sheet per tutorial level 1–5; Draw picks the sheet at level index minus one.
        /// </summary>
        private Texture2D[] tutorial;

        KeyboardState curKey, preKey;
        private Levels theLevel;
        private Points thePoints;
        private HUD theHud;
        private Player thePlayer;
        /// <summary>
        /// Sized to Levels.rectEnemyPosition.Count in InitLevelEnemies. Update and Draw loop to
        /// that same count, so the array has to be rebuilt whenever that list changes.
        /// </summary>
        private Enemy[] theEnemy;
        private Rogue theRogue;
        private TrapsAndTreats theTnT;

        /// <summary>
        /// Both the Update and Draw cut-scene paths pass this same field by ref to Util.Wait, so
        /// any timing state that call keeps is shared between them.
        /// </summary>
        private float timeNowCutScene;
        /// <summary>
        /// Pad state from the previous cut-scene update. A counts only on a released-to-pressed
        /// change, so holding A ends at most one cut scene.
        /// </summary>
        private GamePadState last;
        /// <summary>
        /// Latch so a cut scene triggers once per qualifying level. It is cleared once prevLevel is
        /// no longer a multiple of 5.
        /// </summary>
        private bool cutsceneDone = false;
        /// <summary>
        /// Level index minus one, recomputed each Update. Level 1 gives 0, which satisfies
        /// prevLevel % 5 == 0.
        /// </summary>
        int prevLevel;
        /// <summary>
        /// Timer field that DeathSequence passes to Util.Wait for the delay before game over.
        /// </summary>
        private float timeNowTrans;
        #endregion
        #region Init

        /// <summary>
        /// The game screen
        /// </summary>
        private bool IsActive
        {
            // Update runs gameplay only while this is true, and Draw stops pad vibration when it
            // is false.
            get { return base.IsActive; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TutorialScreen()
        {
            // A zero off-time makes the screen disappear at once when ExitScreen is called.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Created only once, so calling LoadContent again reuses the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Ok to load the high score table right away, doesnt make that much difference where it is setup.
            HighScoreTable.f_LoadHighScoreTable();

            // Guarded so the looping music is not loaded and restarted a second time while it is
            // already playing.
            if (loaded == false)
            {
                MyGame.audioMusic.LoadSound("GamePlayMusic", "Audio/Music/GamePlayMusic");
                MyGame.audioMusic.PlaySound("GamePlayMusic", true);
                
                loaded = true; // once the game is not restarted
            }

            gameFont = content.Load<SpriteFont>("Fonts/HUDSmall");
            background = content.Load<Texture2D>("BackGrounds/GamePlayBG");

            // The level index is forced to 1 so the tutorial always starts at tutorial 1, whatever
            // a previous run left in the static.
            Fonts.LoadContent(this.ScreenManager.GraphicsDevice, content);
            Levels.m_levelIndex = 1;
            cut_SceneIDX = 1; // for the cut scene

            // Order matters: tiles are set up and theLevel is built before InitLevelEnemies runs,
            // because that method asks theLevel for each enemy's walking direction.
            Levels.InitialiseTiles();
            theLevel = new Levels();

            // With index 1 this gives 0, so the first active Update triggers the opening cut
            // scene.
            prevLevel = (Levels.m_levelIndex - 1);

            // Points are built before Player because the player's LoadContent takes thePoints by
            // ref.
            thePoints = new Points(DifficultyMenuBG.Difficulty);
            thePoints.LoadContent(ref content);

            thePlayer = new Player(DifficultyMenuBG.Difficulty);
            thePlayer.theTScreen = this; // Send a copy of the screen through.
            thePlayer.LoadContent(ref content, ref thePoints);

            theRogue = new Rogue();
            theRogue.LoadContent(ref content);

            theTnT = new TrapsAndTreats(DifficultyMenuBG.Difficulty);
            theTnT.LoadContent(ref content);

            // InitLevelEnemies calls EnemyStartPos again itself before it reads the positions.
            Levels.EnemyStartPos();
            InitLevelEnemies();

            theHud = new HUD();
            theHud.LoadContent(ref content);

            // Clears any pending new high score from an earlier game.
            HighScoreTable.NewHighScore = 0;

            tutorial = new Texture2D[5];
            tutorial[0] = content.Load<Texture2D>("Sprites/tut01");
            tutorial[1] = content.Load<Texture2D>("Sprites/tut02");
            tutorial[2] = content.Load<Texture2D>("Sprites/tut03");
            tutorial[3] = content.Load<Texture2D>("Sprites/tut04");
            tutorial[4] = content.Load<Texture2D>("Sprites/tut05");

            // Blocks the thread for a second. ResetElapsedTime then drops that gap so the next
            // frame's elapsed time does not include it.
            Thread.Sleep(1000); // Makes the transition look better
            ScreenManager.Game.ResetElapsedTime(); // to stop the slow motion effect
        }

        /// <summary>
        /// Builds one Enemy per start rectangle, passing the total count to each. Each enemy gets
        /// its walking direction from theLevel for its position, then SetWalkPath. Content is
        /// loaded in a second pass. An empty position list gives a zero-length array, and the
        /// Update and Draw loops then do nothing.
        /// </summary>
        public void InitLevelEnemies()
        {
            Levels.EnemyStartPos();

            theEnemy = new Enemy[Levels.rectEnemyPosition.Count];
            int index = 0;
            // Inititialise each enemy
            foreach (Rectangle pos in Levels.rectEnemyPosition)
            {
                theEnemy[index] = new Enemy(pos, Levels.rectEnemyPosition.Count);
                theEnemy[index].GetDirWalk = theLevel.GetDirection(pos);
                // The post-increment calls SetWalkPath on the current enemy, then moves the index
                // on for the next rectangle.
                theEnemy[index++].SetWalkPath();
            }

            for (int i = 0; i < Levels.rectEnemyPosition.Count; i++)
            {
                theEnemy[i].LoadContent(ref content);
            }
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Stops vibration on every pad slot up to InputState.MaxInputs, not only the
            // controlling player's.
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                GamePad.SetVibration((PlayerIndex)i, (0.0f), (0.0f));
            }
           
            // Any exception from stopping or unloading audio is swallowed, so the statements after
            // the failing call are skipped but content.Unload below still runs.
            try
            {
                MyGame.audioMusic.StopAllSounds();
                MyGame.audioSoundFX.UnloadContent();
                MyGame.audioMusic.UnloadContent();
                loaded = false; // so the audio dont cut out when switching levels
            }
            catch{}

            // Frees every asset loaded through this screen's own manager.
            content.Unload();
        }
        #endregion

        #region UpDate and Draw

        /// <summary>
        /// Updates the state of the game. dont perform any operations while game paused
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so transition state and IsActive are current before
            // gameplay checks them.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Only run the game if the Victory screen is not active
            if (Levels.m_levelIndex < 6) 
            {
                // Reached only while the level index is below 6, that is, tutorial levels 1 to 5.
                prevLevel = (Levels.m_levelIndex - 1);

                if (IsActive)
                {
                    // Deducted the Buy screen if, any time left
                    if (Player.goBuyGame == true)
                    {
                        // The flag is cleared before exiting so it cannot fire again. Draw also
                        // skips the level while it is set.
                        Player.goBuyGame = false;
                        ExitScreen();
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new BuyGameScreen());
                    }
                    else if (isCutScene == false)  // run the game if not cut scene
                    {
                        // I am doing this here so it wont crash up by the one below it
                        if ((prevLevel % 5 == 0 && cutsceneDone == false) || (Levels.m_levelIndex == 1 && cutsceneDone == false))
                        {
                            // For indexes below 6, prevLevel % 5 is zero only on level 1, so the
                            // cut scene fires once there. The rest of this branch still runs for
                            // this frame.
                            isCutScene = true;
                            cutsceneDone = true;
                        }
                        else if (prevLevel % 5 != 0 && cutsceneDone == true)
                        {
                            // Re-arms the latch on levels 2 to 5, where prevLevel is 1 to 4.
                            cutsceneDone = false;
                        }

                        // Order of updates: player, HUD, rogue, then each enemy followed by its
                        // contact-damage check, rogue contact damage, death check, traps and
                        // points.
                        thePlayer.UpDatePlayer(ref gameTime, ref thePoints, ref theRogue, (PlayerIndex)ControllingPlayer);

                        theHud.UpDateHUD(ref gameTime, ref thePlayer);

                        theRogue.UpDateRogue(ref gameTime, ref thePlayer, ref thePoints);

                        // while the number of enemies has been loaded up
                        for (int i = 0; i < Levels.rectEnemyPosition.Count; i++)
                        {
                            // Each enemy is updated before the player is checked against it, so
                            // contact uses this frame's positions. Dead enemies are skipped for
                            // damage.
                            theEnemy[i].UpDateEnemy(ref gameTime, ref thePlayer, ref thePoints);

                            // Check the enemy hasnt been destroyed
                            if (thePlayer.IsAlive && theEnemy[i].IsAlive)
                                thePlayer.TakeHealth(ref theEnemy[i]); // check if touched the player
                        }

                        // Check if the trap has accidentally got Xanthus
                        if (theRogue.IsAlive)
                            thePlayer.TakeHealthRogue(ref theRogue); // check if touched the player

                        // Runs after all damage checks, so a death caused this frame is seen in
                        // the same update.
                        DeathSequence(ref gameTime);
                        theTnT.UpDateTraps((PlayerIndex)ControllingPlayer, ref gameTime, ref thePlayer, ref thePoints);

                        thePoints.UpDatePoints(ref gameTime, ref thePlayer);
                    }
                    else if (isCutScene == true) // dont update the game while a cutscene is running
                    {
                        // Setting up a timer for the cut scene
                        if (Util.Wait(gameTime, ref timeNowCutScene, 5f, false)) // yep true straight away, much easier that way
                        {
                            // Reads the pad directly rather than through InputState, and only
                            // after Util.Wait returns true.
                            GamePadState current = GamePad.GetState((PlayerIndex)ControllingPlayer);
                            
                            // So player can scroll throw modals
                            if (current.Buttons.A == ButtonState.Pressed && last.Buttons.A == ButtonState.Released)
                            {
                                // Ends the cut scene and moves the index on. Gameplay resumes on
                                // the next Update.
                                isCutScene = false;
                                cut_SceneIDX++;
                            }

                            // Stored only while the wait has passed, so the edge check compares
                            // cut-scene frames only.
                            last = current;
                        }
                    }
                }
            }
            else
            {
                // Index 6 or more: leave for the victory screen and reset the static index to 1.
                ExitScreen();
                ScreenManager.AddScreen(new TutorialVictoryScreen(), ControllingPlayer);
                Levels.m_levelIndex = 1;
            }
        }
        #endregion

        #region Input Handling

        /// <summary>
        /// Handles user input. dont worry about the Controls Screen, that is 1 level higher
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Null input is rejected before any player state is read.
            if (input == null)
                throw new ArgumentNullException("input");

            // here i do a procedural call to another method.
            HandlePlayerInput(input, (PlayerIndex)ControllingPlayer);
        }

        /// <summary>
        /// MAIN INPUT CONTROL
        /// Handles user input. 
        /// </summary>
        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // Store the current keyboard state into local variable
            KeyboardState keyboardState = input.CurrentKeyboardStates[(int)playerIndex];
            // Input arrays are indexed by the controlling player, so only that pad and keyboard
            // slot are checked.
            GamePadState gamepadState = input.CurrentGamePadStates[(int)playerIndex];
            // True only when the pad is not connected now but was connected earlier, so a pad that
            // was never plugged in does not pause the game.
            bool gamePadDisconnected = !gamepadState.IsConnected && input.GamePadWasConnected[(int)playerIndex];

            // The game can either be paused or the controller has been disconnected! Then activate
            if (input.IsPauseGame(playerIndex) || gamePadDisconnected)
            {
                // Enter a new screen when pausing the game
                ScreenManager.AddScreen(new PauseMenuScreen(ScreenManager), playerIndex);
                // Pushes the pause menu over this screen. Update then stops gameplay because
                // IsActive becomes false.
                return false;
            }

            return true;
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears only the colour target to black before the background is drawn.
            this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            ScreenManager.SpriteBatch.Begin();
            // The background is drawn in its own batch at a fixed 800x600, beneath everything
            // else.
            ScreenManager.SpriteBatch.Draw(background, new Rectangle(0, 0, 800, 600), Color.White);
            ScreenManager.SpriteBatch.End();

            ScreenManager.SpriteBatch.Begin();

            // When the index is at MAX_LEVEL or above, or the buy flag is set, only the background
            // is drawn.
            if (Levels.m_levelIndex < Levels.MAX_LEVEL && Player.goBuyGame == false)
            {
                if (isCutScene == false)
                {
                    // Inside one batch, calls draw in order: HUD sand, then tiles, then the HUD on
                    // top.
                    theHud.DrawHUDSand(ref gameTime, ref spriteBatch);
                    theLevel.DrawAllTiles(ScreenManager.SpriteBatch, content);
                    theHud.DrawHUD(ref gameTime, ref spriteBatch);

                    if (Levels.m_levelIndex < 6)
                    {
                        // Each caption is drawn twice, black offset by (1,1) and then gold on top,
                        // giving a drop shadow. The Level branch shows the index minus 5, so index
                        // 7 reads "Level 2".
                        ScreenManager.SpriteBatch.DrawString(gameFont, "Tutorial " + Levels.m_levelIndex.ToString(), new Vector2(MyGame.SafetyBoundsBG.Center.X - 90, MyGame.SafetyBoundsBG.Center.Y - 70) + Vector2.One, Color.Black);
                        ScreenManager.SpriteBatch.DrawString(gameFont, "Tutorial " + Levels.m_levelIndex.ToString(), new Vector2(MyGame.SafetyBoundsBG.Center.X - 90, MyGame.SafetyBoundsBG.Center.Y - 70), Color.Gold);
                    }
                    else
                    {
                        ScreenManager.SpriteBatch.DrawString(gameFont, "Level " + (Levels.m_levelIndex - 5).ToString(), new Vector2(MyGame.SafetyBoundsBG.Center.X - 50, MyGame.SafetyBoundsBG.Center.Y - 70) + Vector2.One, Color.Black);
                        ScreenManager.SpriteBatch.DrawString(gameFont, "Level " + (Levels.m_levelIndex - 5).ToString(), new Vector2(MyGame.SafetyBoundsBG.Center.X - 50, MyGame.SafetyBoundsBG.Center.Y - 70), Color.Gold);
                    }

                    theHud.ToolImage(ref content);

                    // The rogue and enemies are drawn only while the player is alive, so a dead
                    // player leaves only the level and HUD on screen.
                    if (thePlayer.IsAlive)
                        thePlayer.DrawPlayer(ref gameTime, ref spriteBatch);

                    if (theRogue.IsAlive && thePlayer.IsAlive)
                        theRogue.DrawRogue(ref gameTime, ref spriteBatch);

                    for (int i = 0; i < Levels.rectEnemyPosition.Count; i++)
                    {
                        if (theEnemy[i].IsAlive && thePlayer.IsAlive)
                            theEnemy[i].DrawEnemy(ref gameTime, ref spriteBatch);
                    }
                }
                // Cut scene is running
                else if (isCutScene == true)
                {
                    // Case 1 shows the opening tutorial text. Any value not listed draws nothing.
                    switch (cut_SceneIDX)
                    {
                        case 1:
                            // Modal for Level 1
                            ScreenManager.SpriteBatch.DrawString(ScreenManager.HUDSmall, "                            Tutorial Levels\n\n Get Xanthus to the exit before the time runs out\n or die by the order of Caesar.\n\n Mine rocks to gain the ability to create tools to\n help with your escape, \n\n defeat any enemies that lay before you\n and collect chest items to gain bonuses!!!.\"  ",
                                new Vector2((MyGame.SafetyBoundsBG.X + 70), 200), Color.White, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                            break;
                        case 2:
                            // Case 2 exits and queues the victory screen from inside Draw, resets
                            // the index, and still draws the closing line this frame.
                            ExitScreen();
                            ScreenManager.AddScreen(new TutorialVictoryScreen(), ControllingPlayer);
                            Levels.m_levelIndex = 1;
                            ScreenManager.SpriteBatch.DrawString(ScreenManager.HUDSmall, "Thanks for playing!",
                            new Vector2((MyGame.SafetyBoundsBG.X + 70), 200), Color.White, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                            break;
                    }

                    // Setting up a timer for the cut scene.
                    double time = gameTime.TotalGameTime.TotalSeconds;
                    // sin(time*4)+1 runs from 0 to 2, so scale runs from 1.0 to 1.1. At time 0 the
                    // pulse is 1 and the scale is 1.05, and one cycle takes about 1.57 seconds.
                    float pulsate = (float)Math.Sin(time * 4) + 1;
                    float scale = 1 + pulsate * 0.05f * 1;

                    if (Util.Wait(gameTime, ref timeNowCutScene, 5f, false)) // yep true straight away, much easier that way
                    {
                        //PRESS BUTTON
                        Vector2 textOrigin = gameFont.MeasureString("PRESS A!") / 2;
                        // The half-size measured at scale 1 is subtracted to centre the prompt.
                        // With a zero origin, the pulse scaling grows from the top-left corner.
                        ScreenManager.SpriteBatch.DrawString(gameFont, "PRESS A!", new Vector2(MyGame.SafetyBoundsBG.Center.X, MyGame.SafetyBoundsBG.Center.Y + 200) - textOrigin, Color.White,
                            0, Vector2.Zero, scale, SpriteEffects.None, 0);

                    }
                }

                // Create dialog  boxex for the tutorial, per level
                if (isCutScene == false &&  Levels.m_levelIndex < 6)
                {
                    // Each sheet is a row of 144x127 cells, and a source x of n*144 picks cell n.
                    // Level 1 lays cells 0–3 side by side, 144 pixels apart. Level 5 shows six
                    // cells, the last two on a second row at Y+290.
                    switch (Levels.m_levelIndex)
                    {
                        case 1:

                            ScreenManager.SpriteBatch.Draw(tutorial[0], new Rectangle(MyGame.SafetyBoundsText.X - 20, MyGame.SafetyBoundsText.Y + 250, 144, 127), new Rectangle(0, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[0], new Rectangle(MyGame.SafetyBoundsText.X + 124, MyGame.SafetyBoundsText.Y + 250, 144, 127), new Rectangle(144, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[0], new Rectangle(MyGame.SafetyBoundsText.X + 268, MyGame.SafetyBoundsText.Y + 250, 144, 127), new Rectangle(288, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[0], new Rectangle(MyGame.SafetyBoundsText.X + 412, MyGame.SafetyBoundsText.Y + 250, 144, 127), new Rectangle(432, 0, 144, 127), Color.White);
                            break;
                        case 2:
                            ScreenManager.SpriteBatch.Draw(tutorial[1], new Rectangle(MyGame.SafetyBoundsText.X + 30, MyGame.SafetyBoundsText.Y + 220, 144, 127), new Rectangle(0, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[1], new Rectangle(MyGame.SafetyBoundsText.X + 184, MyGame.SafetyBoundsText.Y + 220, 144, 127), new Rectangle(144, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[1], new Rectangle(MyGame.SafetyBoundsText.X + 338, MyGame.SafetyBoundsText.Y + 220, 144, 127), new Rectangle(288, 0, 144, 127), Color.White);
                            break;
                        case 3:

                            ScreenManager.SpriteBatch.Draw(tutorial[2], new Rectangle(MyGame.SafetyBoundsText.X + 60, MyGame.SafetyBoundsText.Y + 185, 144, 127), new Rectangle(0, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[2], new Rectangle(MyGame.SafetyBoundsText.X + 214, MyGame.SafetyBoundsText.Y + 185, 144, 127), new Rectangle(144, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[2], new Rectangle(MyGame.SafetyBoundsText.X + 368, MyGame.SafetyBoundsText.Y + 185, 144, 127), new Rectangle(288, 0, 144, 127), Color.White);
                            break;
                        case 4:

                            ScreenManager.SpriteBatch.Draw(tutorial[3], new Rectangle(MyGame.SafetyBoundsText.X - 10, MyGame.SafetyBoundsText.Y + 180, 144, 127), new Rectangle(0, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[3], new Rectangle(MyGame.SafetyBoundsText.X + 144, MyGame.SafetyBoundsText.Y + 180, 144, 127), new Rectangle(144, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[3], new Rectangle(MyGame.SafetyBoundsText.X - 10, MyGame.SafetyBoundsText.Y + 330, 144, 127), new Rectangle(288, 0, 144, 127), Color.White);
                            break;
                        case 5:
                            ScreenManager.SpriteBatch.Draw(tutorial[4], new Rectangle(MyGame.SafetyBoundsText.X - 30, MyGame.SafetyBoundsText.Y + 175, 144, 127), new Rectangle(0, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[4], new Rectangle(MyGame.SafetyBoundsText.X + 114, MyGame.SafetyBoundsText.Y + 175, 144, 127), new Rectangle(144, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[4], new Rectangle(MyGame.SafetyBoundsText.X + 258, MyGame.SafetyBoundsText.Y + 175, 144, 127), new Rectangle(288, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[4], new Rectangle(MyGame.SafetyBoundsText.X + 402, MyGame.SafetyBoundsText.Y + 175, 144, 127), new Rectangle(432, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[4], new Rectangle(MyGame.SafetyBoundsText.X + 288, MyGame.SafetyBoundsText.Y + 290, 144, 127), new Rectangle(576, 0, 144, 127), Color.White);
                            ScreenManager.SpriteBatch.Draw(tutorial[4], new Rectangle(MyGame.SafetyBoundsText.X + 432, MyGame.SafetyBoundsText.Y + 290, 144, 127), new Rectangle(720, 0, 144, 127), Color.White);
                            break;
                    }
                }
            }

            // Closes the batch opened before the level checks, whichever branch ran.
            ScreenManager.SpriteBatch.End();

            // Stop any vibration while the screen is not active
            if (IsActive == false)
            {
                // Covers pause and covered states, so vibration left from play stops while another
                // screen is in front.
                for (int i = 0; i < InputState.MaxInputs; i++)
                {
                    GamePad.SetVibration((PlayerIndex)i, (0.0f), (0.0f));
                }
            }

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                this.ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
        #endregion

        // the death sequence
        private void DeathSequence(ref GameTime theGameTime)
        {
            // Through short-circuiting, Util.Wait is evaluated only once the player is dead, so
            // timeNowTrans is not advanced during play. When the wait passes, the screen switches
            // to GameOverScreen and resets the level index to 1.
            if (thePlayer.IsAlive == false && Util.Wait(theGameTime, ref timeNowTrans, 1, true))
            {
                ExitScreen();
                ScreenManager.AddScreen(new GameOverScreen(), ControllingPlayer);
                Levels.m_levelIndex = 1;
            }
        }
    }
}
