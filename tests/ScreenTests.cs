/*
 * Each test starts from a cleared fixture, pushes a screen, sends key presses through fixture.Step
 * with enough extra frames for transitions to finish, then checks the stack. Static flags changed
 * by a test are put back in Dispose, so tests in the shared "Game" collection see the same
 * starting values.
 */
using System;
using System.Linq;
using GladiatorsEscapade;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// The menus and screens, driven through the real ScreenManager with the keyboard.
/// </summary>
[Collection("Game")]
public class ScreenTests : IDisposable
{
    readonly GameFixture fixture;

    public ScreenTests(GameFixture fixture)
    {
        this.fixture = fixture;
        fixture.Clear();
    }

    /// <summary>
    /// The fixture and these statics outlive each test, so they are restored here: trial mode on,
    /// difficulty 1, and no buy or cut-scene flags.
    /// </summary>
    public void Dispose()
    {
        fixture.Clear();
        Guide.IsTrialMode = true;
        DifficultyMenuBG.Difficulty = 1;
        Player.goBuyGame = false;
        GameplayScreen.isCutScene = false;
        TutorialScreen.isCutScene = false;
    }

    /// <summary>
    /// Types are listed bottom to top, so Last() is the screen on top.
    /// </summary>
    Type[] Screens()
    {
        return fixture.ScreenManager.GetScreens().Select(screen => screen.GetType()).ToArray();
    }

    /// <summary>
    /// Frames defaults to one; callers pass more when a screen must finish opening or closing
    /// before the assertion.
    /// </summary>
    void Press(Keys key, int frames = 1)
    {
        fixture.Step(GameFixture.Press(key), frames);
    }

    /// <summary>
    /// Downs counts Down presses from the first entry. In the full game three presses reach the
    /// Exit confirmation, as if the Buy entry were absent.
    /// </summary>
    [Theory]
    [InlineData(true, 0, typeof(TutorialScreen))]
    [InlineData(true, 1, typeof(DifficultyMenuBG))]
    [InlineData(true, 2, typeof(HighScoresScreen))]
    [InlineData(true, 3, typeof(BuyGameScreen))]
    [InlineData(true, 4, typeof(MessageBoxScreen))]
    [InlineData(false, 3, typeof(MessageBoxScreen))]
    public void EachMainMenuChoiceOpensItsScreen(bool trial, int downs, Type opened)
    {
        Guide.IsTrialMode = trial;
        fixture.ScreenManager.AddScreen(new MainMenuScreen(), PlayerIndex.One);
        for (int i = 0; i < downs; i++)
            Press(Keys.Down);
        Press(Keys.Enter, 80);

        Assert.Equal(opened, Screens().Last());
    }

    [Fact]
    public void DifficultyChoiceSetsDifficultyThenShowsTheControls()
    {
        fixture.ScreenManager.AddScreen(new DifficultyMenuBG(), PlayerIndex.One);
        Press(Keys.Down);
        Press(Keys.Down);
        Press(Keys.Enter, 80);

        // Two Down presses select the third entry, which sets difficulty 3.
        Assert.Equal(3, DifficultyMenuBG.Difficulty);
        Assert.Equal(new[] { typeof(ControlScreen) }, Screens());
    }

    [Fact]
    public void PauseThenConfirmedQuitGoesBackToTheMainMenu()
    {
        fixture.ScreenManager.AddScreen(new GameplayScreen(), PlayerIndex.One);
        Press(Keys.Escape, 30);
        Assert.Equal(new[] { typeof(GameplayScreen), typeof(PauseMenuScreen) }, Screens());

        // The second pause entry asks for confirmation before quitting.
        Press(Keys.Down);
        Press(Keys.Enter, 20);
        Assert.Equal(typeof(MessageBoxScreen), Screens().Last());
        Press(Keys.Enter, 80);

        Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, Screens());
    }

    [Fact]
    public void TrialEndShowsBuyGameWhoseBackGoesToTheMainMenu()
    {
        fixture.ScreenManager.AddScreen(new GameplayScreen(), PlayerIndex.One);
        // Setting this static alone is enough for the gameplay screen to switch to the buy screen
        // within the frames that follow.
        Player.goBuyGame = true;
        fixture.Step(frames: 80);
        Assert.Equal(new[] { typeof(BuyGameScreen) }, Screens());

        Press(Keys.Escape, 80);
        Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, Screens());
    }
}
