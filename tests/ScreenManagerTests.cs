using System.Linq;
using GladiatorsEscapade;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// The rules of the screen stack and of a menu, driven through InputState as HandleInput receives it.
/// </summary>
[Collection("Game")]
public class ScreenManagerTests
{
    readonly GameFixture fixture;

    public ScreenManagerTests(GameFixture fixture)
    {
        this.fixture = fixture;
        // The fixture keeps screens from earlier tests, so each test starts with an empty stack.
        fixture.Clear();
    }

    [Fact]
    public void OnlyTheTopActiveScreenTakesInputAndAScreenCoversThoseBelow()
    {
        MainMenuScreen menu = new MainMenuScreen();
        fixture.ScreenManager.AddScreen(menu, PlayerIndex.One);
        // 40 updates are enough for the transition on to finish.
        fixture.Step(frames: 40);
        Assert.Equal(ScreenState.Active, menu.ScreenState);

        // A popup takes the input and leaves the menu showing beneath it.
        MessageBoxScreen box = new MessageBoxScreen("Sure?");
        bool accepted = false;
        box.Accepted += (sender, e) => accepted = true;
        fixture.ScreenManager.AddScreen(box, PlayerIndex.One);
        fixture.Step(frames: 20);
        Assert.Equal(ScreenState.Active, menu.ScreenState);
        // The menu is still drawn (Active) but no longer takes input, since the popup is above it.
        Assert.False(menu.IsActive);

        // Press(Enter) also presses the pad's A, so the box accepts whichever it reads.
        fixture.Step(GameFixture.Press(Keys.Enter));
        Assert.True(accepted);
        Assert.True(box.IsExiting);
        fixture.Step(frames: 20);
        // After its fade, the box is gone and only the menu is left.
        Assert.Equal(new GameScreen[] { menu }, fixture.ScreenManager.GetScreens());

        // A screen that is not a popup covers the menu, which goes hidden until it leaves.
        ControlScreen controls = new ControlScreen();
        fixture.ScreenManager.AddScreen(controls, PlayerIndex.One);
        fixture.Step(frames: 40);
        Assert.Equal(ScreenState.Hidden, menu.ScreenState);

        controls.ExitScreen();
        // ControlScreen is removed at once, without a frame being stepped, unlike the menu exiting
        // below.
        Assert.DoesNotContain(controls, fixture.ScreenManager.GetScreens());
        fixture.Step(frames: 40);
        Assert.Equal(ScreenState.Active, menu.ScreenState);

        // Exiting with a transition off: still there while it fades, removed after.
        menu.ExitScreen();
        // One frame only starts the fade.
        fixture.Step();
        Assert.Contains(menu, fixture.ScreenManager.GetScreens());
        fixture.Step(frames: 40);
        Assert.Empty(fixture.ScreenManager.GetScreens());
    }

    [Fact]
    public void AMenuMovesWrapsSelectsAndCancels()
    {
        MainMenuScreen menu = new MainMenuScreen();
        fixture.ScreenManager.AddScreen(menu, PlayerIndex.One);
        fixture.Step(frames: 40);

        // Up from the first entry wraps to the last: Exit, which asks for confirmation.
        fixture.Step(GameFixture.Press(Keys.Up));
        fixture.Step(GameFixture.Press(Keys.Enter));
        MessageBoxScreen box = Assert.IsType<MessageBoxScreen>(fixture.ScreenManager.GetScreens().Last());
        // Escape cancels, and 20 frames let the box fade off.
        fixture.Step(GameFixture.Press(Keys.Escape), frames: 20);
        Assert.Equal(new GameScreen[] { menu }, fixture.ScreenManager.GetScreens());

        // Down from the last entry wraps to the first, then to Play Game, whose menu opens on top.
        fixture.Step(GameFixture.Press(Keys.Down));
        fixture.Step(GameFixture.Press(Keys.Down));
        // Space selects just as Enter does.
        fixture.Step(GameFixture.Press(Keys.Space), frames: 40);
        DifficultyMenuBG difficulty = Assert.IsType<DifficultyMenuBG>(fixture.ScreenManager.GetScreens().Last());

        // Cancel leaves that menu, and the main menu is active again.
        fixture.Step(GameFixture.Press(Keys.Escape), frames: 40);
        Assert.Equal(new GameScreen[] { menu }, fixture.ScreenManager.GetScreens());
        Assert.True(menu.IsActive);
    }
}
