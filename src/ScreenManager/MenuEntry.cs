#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
#endregion End of Using Statements

namespace GladiatorsEscapade
{
/// <summary>
/// Helper class represents a single entry in a MenuScreen. By default this
/// just draws the entry text string, but it can be customized to display menu
/// entries in different ways. This also provides an event that will be raised
/// when the menu entry is selected.
/// </summary>
class MenuEntry
{
private string text;

private float selectionFade;

/// <summary>
/// Gets or sets the text of this menu entry.
/// </summary>
public string Text
{
get {return text;}
set {text = value;}
}

public event EventHandler<PlayerIndexEventArgs> Selected;

/// <summary>
/// Method for raising the Selected event.
/// </summary>
protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
{
// With no subscribers, selecting the entry does nothing.
if (Selected != null)
Selected(this , new PlayerIndexEventArgs(playerIndex));
}

/// <summary>
/// Constructs a new menu entry with the specified text.
/// </summary>
public MenuEntry (string text)
{
this.text       = text;
}

/// <summary>
/// Updates the menu entry.
/// </summary>
public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
{
// The fade moves 4 units a second, so going fully in or out takes 0.25 s. It is clamped to 0..1.
float fadeSpeed     = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

if (isSelected)
selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
else
selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
}

/// <summary>
/// Draws the menu entry. This can be overridden to customize the appearance.
/// </summary>
public virtual void Draw(MenuScreen screen , Vector2 position, bool isSelected, GameTime gameTime)
{
Color color              = isSelected ? Color.Gold : Color.Red;

// Modify the alpha to fade text out during transitions.
color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

// Draw text, centered on the middle of each line.
ScreenManager screenManager     = screen.ScreenManager;
SpriteBatch spriteBatch         = screenManager.SpriteBatch;
SpriteFont font                 = screenManager.Font;

// Half the text size at the 0.8 draw scale. Subtracting it from position centres the text on that
// point.
Vector2 origin                  = screenManager.Font.MeasureString(text)/2 * 0.8f;
             // LineSpacing/2 is integer division before the 0.8 multiply. Example: 25 gives 12,
             // then 9.6.
             Vector2 origin2 = new Vector2(0, font.LineSpacing/2 * 0.8f);
             float scale                     = 0.8f;
             // The black shadow goes first, one pixel down and right, so the coloured text lands
             // on top of it.
             spriteBatch.DrawString(font, text, position - origin + Vector2.One,
                Color.Black, 0, origin2, scale, SpriteEffects.None, 0);
             spriteBatch.DrawString(font, text, position - origin, color, 0,
                    origin2, scale, SpriteEffects.None, 0);
}

/// <summary>
/// Queries how much space this menu entry requires.
/// </summary>
public virtual int GetHeight(MenuScreen screen)
{
// Entries are packed 10 pixels tighter than the font's line spacing.
return screen.ScreenManager.Font.LineSpacing - 10;
}

}
}
