/*
 * Tracks the player's gold and a minutes:seconds level countdown, and draws both on the HUD with a
 * one-pixel black shadow. Gold lives in a static field, so every instance and other classes such
 * as TrapsAndTreats share one total, and each new instance zeroes it. While the static
 * IsCountdownOn flag is set, UpDatePoints steps the clock once per real second and kills the
 * player at 0:00; IsTimeActive can freeze it. At level end, EndGameBonus drains the remaining time
 * quickly, turning each second into bonus gold.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion End of Using Statements

namespace GladiatorsEscapade
{
class Points
{
#region Fields

private const int ADDTIME = 1000;
private const int ADDENDTIME = 25;
/// <summary>
/// Gold added per second of time left at level end; set from difficulty in the constructor, and
/// zero for any difficulty other than 1 to 3.
/// </summary>
private int END_OF_LVL_BONUS;

private SpriteFont m_fontTitle;

private SpriteFont m_fontText;

private Vector2 m_vectGold = new Vector2(310f, 40f);
private Vector2 m_vectTimeLeft = new Vector2(740f, 90f);

private static int m_currentGold;

private int m_timeSeconds = 10;
private int m_timeMinutes = 1;

private int lastTickCount;

private bool m_isTimeActive;

private bool m_isEndOfLvL;

private Utilities isTimeActiveDelay = new Utilities();
private Utilities m_colorChangerDelay = new Utilities();

private Color m_currentColor = new Color();

#endregion

#region Properties

public static int GetCurrentPoints
{
get {return m_currentGold;}
set{m_currentGold = value;}
}

public int SecondsHand
{
get{return m_timeSeconds;}
set{m_timeSeconds = value;}
}

public int MinuteHand
{
get{return m_timeMinutes;}
set{m_timeMinutes = value;}
}

public bool IsTimeActive
{
get{return m_isTimeActive;}
set{m_isTimeActive = value;}
}

public bool IsEndOfLvL
{
get{return m_isEndOfLvL; }
set{ m_isEndOfLvL = value; }
}

#endregion

#region Constructors and Destructors

public Points(int difficulty)
{
m_currentGold   = 0;
m_isTimeActive  = true;
m_isEndOfLvL    = false;
switch(difficulty)
{
case 1:
END_OF_LVL_BONUS = 10;
break;
case 2:
END_OF_LVL_BONUS = 20;
break;

case 3:
END_OF_LVL_BONUS = 40;
break;
}
}

#endregion

#region Methods

public void LoadContent(ref ContentManager content)
{
m_fontTitle     = content.Load<SpriteFont>("Fonts/HUDLarge");

m_fontText      = content.Load<SpriteFont>("Fonts/HUDSmall");

lastTickCount = Environment.TickCount;
m_currentColor = Color.Gold;
}

public void UpDatePoints(ref GameTime theGameTime, ref Player thePlayer)
{
if(IsCountdownOn)
checkTime(theGameTime , ref thePlayer);

}

public void DrawPoints(ref GameTime theGameTime , ref SpriteBatch spriteBatch)
{   
// Gold Text
spriteBatch.DrawString(m_fontText, m_currentGold.ToString() ,
new Vector2(MyGame.SafetyBoundsBG.X + 60, MyGame.SafetyBoundsBG.Y + 195) + Vector2.One, Color.Black);
                               spriteBatch.DrawString(m_fontText, m_currentGold.ToString() ,
new Vector2(MyGame.SafetyBoundsBG.X + 60 , MyGame.SafetyBoundsBG.Y + 195), Color.Gold);
// End of Gold text


// Time Text //
if(m_timeMinutes < 1 && !m_isEndOfLvL && m_isTimeActive)
{
// With under a minute left, the clock text swaps between gold and red each time the 500 ms delay
// fires; while the clock is frozen it swaps between gold and green instead.
if(m_colorChangerDelay.isDelay(theGameTime , 500f, true))
{
if(m_currentColor == Color.Gold)
{
m_currentColor = Color.Red;
}
else
{
m_currentColor = Color.Gold;
}
}
}
else if(!m_isTimeActive && !m_isEndOfLvL)
{
if(m_colorChangerDelay.isDelay(theGameTime , 500f, true))
{
if(m_currentColor == Color.Gold)
{
m_currentColor = Color.Green;
}
else
{
m_currentColor = Color.Gold;
}
}
}
else
{
m_currentColor = Color.Gold;
}

// MInute Hand //
spriteBatch.DrawString(m_fontText, m_timeMinutes.ToString("00") ,
                       new Vector2(MyGame.SafetyBoundsBG.X + 530, MyGame.SafetyBoundsBG.Y + 195) + Vector2.One, Color.Black);
                               spriteBatch.DrawString(m_fontText, m_timeMinutes.ToString("00") ,
                                                      new Vector2(MyGame.SafetyBoundsBG.X + 530 , MyGame.SafetyBoundsBG.Y + 195), m_currentColor);
// End of Minute hand //

// :
spriteBatch.DrawString(m_fontText, ":" ,
                       new Vector2(MyGame.SafetyBoundsBG.X + 560 , MyGame.SafetyBoundsBG.Y + 195) + Vector2.One, Color.Black);
                               spriteBatch.DrawString(m_fontText, ":" ,
                                                      new Vector2(MyGame.SafetyBoundsBG.X + 560 , MyGame.SafetyBoundsBG.Y + 195), m_currentColor);



// Seconds Hand //
spriteBatch.DrawString(m_fontText, m_timeSeconds.ToString("00") ,
new Vector2(MyGame.SafetyBoundsBG.X + 570, MyGame.SafetyBoundsBG.Y + 195) + Vector2.One, Color.Black);
                               spriteBatch.DrawString(m_fontText, m_timeSeconds.ToString("00") ,
new Vector2(MyGame.SafetyBoundsBG.X + 570, MyGame.SafetyBoundsBG.Y + 195), m_currentColor);
// End of Seconds Hand//

// End of Time Text //
}

private void checkTime(GameTime theGameTime , ref Player thePlayer)
{
if(m_isTimeActive)
{


// Steps on real Environment.TickCount milliseconds, not GameTime, once more than 1000 ms have
// passed; lastTickCount isn't advanced while frozen, so the first check after resuming drops a
// second at once.
if(Environment.TickCount - lastTickCount > ADDTIME)
{
lastTickCount = Environment.TickCount; // Resets the clock

if(m_timeMinutes >= 0)
{
// Example: 1:00 becomes 0:59 here, 0:59 down to 0:00 step in the final else, and a further step at
// 0:00 before the level ends kills the player.
if(m_timeSeconds == 0 && m_timeMinutes > 0)
{
m_timeMinutes--;
m_timeSeconds = 59;
}
else if(m_timeMinutes != 0 && m_timeSeconds != 0)
{
m_timeSeconds--;
}
else if(m_timeSeconds == 0 && m_timeMinutes == 0 && !IsEndOfLvL)
{
m_timeMinutes = 0;
m_timeSeconds = 0;
thePlayer.IsAlive = false;
}
else
{
m_timeSeconds--;
}
}
}
}

if(!m_isTimeActive && !m_isEndOfLvL)
{
// While frozen, the clock stays stopped until the 15000 ms delay check reports true, which
// restarts it.
m_isTimeActive = isTimeActiveDelay.isDelay(theGameTime , 15000f, true);
}
}

public bool EndGameBonus(GameTime theGameTime)
{
// Each step needs just over 25 ms, so 1:10 left at difficulty 2 drains in 70 steps, under two
// seconds, and pays 70 × 20 = 1400 gold.
if(Environment.TickCount - lastTickCount > ADDENDTIME)
{
lastTickCount = Environment.TickCount; // Resets the clock

if(m_timeMinutes >= 0)
{
if(m_timeSeconds == 0 && m_timeMinutes > 0)
{
m_timeMinutes--;
m_timeSeconds = 59;
}
else if(m_timeMinutes != 0 && m_timeSeconds != 0)
{
m_timeSeconds--;
}
else if(m_timeSeconds == 0 && m_timeMinutes == 0)
{
m_timeMinutes = 0;
m_timeSeconds = 0;
m_isTimeActive = true;
return false;
}
else
{
m_timeSeconds--;
}
m_currentGold += END_OF_LVL_BONUS;
}
}

return true;
}

public static bool IsCountdownOn = false;

#endregion
}
}
