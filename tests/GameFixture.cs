using System;
using System.Linq;
using GladiatorsEscapade;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// Every class in the "Game" collection shares one GameFixture, and xUnit runs them one after
/// another, so the one window and the game's static state are never used by two tests at once.
/// </summary>
[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

/// <summary>
/// One real game (window under xvfb, content loaded) shared by the tests, whose screens the tests
/// step frame by frame with the input they choose.
/// </summary>
public class GameFixture : IDisposable
{
    TimeSpan m_total;

    public GameFixture()
    {
        Game = new MyGame();
        // One frame initialises the game and loads its content, so its components exist before the
        // ScreenManager is looked up. Single() throws if there is none or more than one.
        Game.RunOneFrame();
        ScreenManager = Game.Components.OfType<ScreenManager>().Single();
    }

    public MyGame Game { get; private set; }

    public ScreenManager ScreenManager { get; private set; }

    /// <summary>
    /// Removes every screen.
    /// </summary>
    public void Clear()
    {
        foreach (GameScreen screen in ScreenManager.GetScreens())
            ScreenManager.RemoveScreen(screen);
    }

    /// <summary>
    /// Input in which those keys are newly pressed (Enter also presses the pad's A, as the pad stand-in does).
    /// </summary>
    public static InputState Press(params Keys[] keys)
    {
        InputState input = new InputState();
        // The same keys are set for every player index, so a screen sees them whichever player it
        // listens to. The previous states stay empty, so each key counts as newly pressed.
        for (int i = 0; i < InputState.MaxInputs; i++)
            input.CurrentKeyboardStates[i] = new KeyboardState(keys);
        if (keys.Contains(Keys.Enter))
            input.CurrentGamePadStates[0] = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(),
                new GamePadButtons(Buttons.A), new GamePadDPad());
        return input;
    }

    /// <summary>
    /// Updates and draws the screens for some frames; the input comes on the first frame only.
    /// </summary>
    public void Step(InputState input = null, int frames = 1, double secondsPerFrame = 1.0 / 60)
    {
        for (int i = 0; i < frames; i++)
        {
            TimeSpan elapsed = TimeSpan.FromSeconds(secondsPerFrame);
            // The total keeps growing across calls and across tests that share the fixture, so
            // game time never runs backwards.
            m_total += elapsed;
            GameTime gameTime = new GameTime(m_total, elapsed);
            // Only the first frame gets the given input and later frames get an empty InputState,
            // so one Press acts once however many frames follow.
            ScreenManager.UpdateScreens(gameTime, i == 0 && input != null ? input : new InputState());
            ScreenManager.Draw(gameTime);
        }
    }

    public void Dispose()
    {
        Game.Dispose();
    }
}
