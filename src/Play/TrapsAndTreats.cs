/*
 * Runs the level's hazards and its random treasure chest on each update. Fire tiles flip between
 * 'F' and 'S' every 2500 ms, and an unshielded player touching a burning one loses health and
 * gold. A chest ('L') may appear at random and opens into one of four power-up tiles when the
 * player faces it and presses Space or the right trigger. Its effect lands 500 ms later and leaves
 * an 'l' tile. While no chest is open, ClearChest waits on a 7000 ms delay, then resets the tile
 * to '0' so a new chest can appear. m_treatAvailable, m_isChestOpen and m_powerUpPos carry the
 * chest's state between these steps.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
#endregion End of Using Statements

namespace GladiatorsEscapade
{
class TrapsAndTreats
{
#region Fields

private const int CHEST_CONTROLLER = 30;
private const int GOLD_BONUS       = 1000;

// Power Up Type
private const float HEALTH_BONUS   = 50f;
private const float HEALTH_DAMAGE = 25f;

/// <summary>
/// Health lost per update while standing in fire; this and LOSE_GOLD stay zero unless difficulty is
/// 1, 2 or 3.
/// </summary>
private float RUN_DAMAGE;

private int LOSE_GOLD;

private bool m_isChestOpen;

private SoundEffect m_playerHurt;
private SoundEffectInstance m_hurtInstance;

private Vector2 m_powerUpPos;

private bool m_treatAvailable;

private KeyboardState m_curKey;
private KeyboardState m_preKey;
private GamePadState m_currentPad;

private Levels theLevel = new Levels();

private Utilities m_TnTDelay = new Utilities();
private Utilities m_powerUPDelay = new Utilities();
private Utilities m_powUseDelay = new Utilities();

private Random m_powerUp = new Random();
private Rumble m_rumble = new Rumble();

#endregion

#region Constructors and Destructors

public TrapsAndTreats(int difficulty)
{
m_treatAvailable = true;
switch(difficulty)
{
case 1:
RUN_DAMAGE = 0.3f;
LOSE_GOLD = 2;
break;

case 2:
RUN_DAMAGE = 0.4f;
LOSE_GOLD = 3;
break;

case 3:
RUN_DAMAGE = 0.5f;
LOSE_GOLD = 4;
break;
}
}

#endregion

/// <summary>
/// Loads the content
/// </summary>
/// <param name="content"></param>
public void LoadContent(ref ContentManager content)
{
m_playerHurt = content.Load<SoundEffect>("SoundLibrary/PlayerHurt");

}

/// <summary>
/// Checks the status for the traps
/// And controls whether the player can open a chest.
/// </summary>
/// <param name="theGameTime"></param>
/// <param name="playerLocation"></param>
/// <param name="thePlayer"></param>
public void UpDateTraps(PlayerIndex p , ref GameTime theGameTime , ref Player thePlayer , ref Points thePoints)
{
m_curKey = Keyboard.GetState();
m_currentPad = GamePad.GetState(p);

FireTrap(theGameTime);
HurtPlayer(ref thePlayer, p);
m_rumble.RumblePad(theGameTime, p);

CreatePowerUp(ref thePlayer);

ClearChest(ref theGameTime);

GetPowerUp(ref thePlayer , m_curKey , m_preKey , m_currentPad);

if(m_isChestOpen)
{
PowerUpUsed(ref thePlayer , ref theGameTime , ref thePoints);
}


// Saved last so that the next update's Space test sees this update's keys as the previous state.
m_preKey = m_curKey;
}

public void DrawTraps(ref GameTime theGameTime , ref SpriteBatch spriteBatch)
{
}

#region Fire Trap & Hole Handling

private void FireTrap(GameTime theGameTime)
{
if(m_TnTDelay.isDelay(theGameTime , 2500f, true))
{
foreach(Rectangle rect in Levels.rectFireTrap)
{
Vector2 vectTrap = new Vector2(rect.X , rect.Y);

if(theLevel.GetTileContents(vectTrap) == 'F')
{
theLevel.changeTile(vectTrap , 'S');
}
else if(theLevel.GetTileContents(vectTrap) == 'S')
{
theLevel.changeTile(vectTrap , 'F');
}
}
}
}

private void HurtPlayer(ref Player thePlayer, PlayerIndex p)
{

foreach (Rectangle rect in Levels.rectFireTrap)
{
Vector2 vectTrap = new Vector2(rect.X, rect.Y);
if (thePlayer.IsAlive)
{

if (theLevel.GetTileContents(vectTrap) == 'F' || theLevel.GetTileContents(vectTrap) == 'f')
{
bool unshielded = (thePlayer.SlotOne != "Shield" && thePlayer.SlotTwo != "Shield");

if (unshielded && thePlayer.IsObjectCollision(thePlayer.ObjectRect, rect))
{
// Applied on every update of overlap: at 60 updates a second on difficulty 1 this is 18 health per
// second, and the soft rumble restarts each time.
thePlayer.PlayerHealth -= RUN_DAMAGE;
m_rumble.SoftRumble(p);
if (Points.GetCurrentPoints > 0)
{
// Gold drops by LOSE_GOLD but is clamped at zero, so 3 gold at difficulty 3 becomes 0, not -1.
Points.GetCurrentPoints = Math.Max(0, Points.GetCurrentPoints - LOSE_GOLD);
}
}
}
}
}
}

public Vector2 TrapEnemy(ref Vector2 vectEnemy, Rectangle enemy, ref bool istrapped)
{
    foreach (Rectangle rect in Levels.rectHoles)
    {
        Vector2 vect = new Vector2(rect.X, rect.Y);
        
        // The enemy must match a hole's rectangle exactly, position and size, and the tile must
        // still read 'H'; the enemy is then snapped to the hole.
        if (theLevel.GetTileContents(vect) == 'H' && enemy == rect)
        {
            vectEnemy = vect;
            istrapped = true;
            return vect;
        }
    }
    istrapped = false;

    return vectEnemy;
}
#endregion End of Fire Trap & Hole Handling


#region Power UpHandling

/// <summary>
/// Gets the power Up when the player collides with the chest
/// The user will decide when the player want to use the power up.
/// </summary>
/// <param name="thePlayer"></param>
/// <param name="current"></param>
/// <param name="previous"></param>
/// <param name="curPad"></param>
private void GetPowerUp(ref Player thePlayer , KeyboardState current , KeyboardState previous , GamePadState curPad)
{
// Next(1, 5) gives 1 to 4, so '+', 'T', 'M' and '?' each have one chance in four; the roll happens
// even on updates that open no chest.
int seed = m_powerUp.Next(1 , 5);

// && binds tighter than ||, so either input needs the faced tile to be a closed chest; Space must
// be a fresh press, while a held right trigger counts on every update.
if(current.IsKeyDown(Keys.Space) && !previous.IsKeyDown(Keys.Space) && theLevel.GetTileContents(thePlayer.NextTile) == 'L'
   || curPad.Triggers.Right > 0 && theLevel.GetTileContents(thePlayer.NextTile) == 'L')
{
switch (seed)
{
case 1:
theLevel.changeTile(theLevel.PowerUpPos,'+');
m_powerUpPos = theLevel.PowerUpPos;
m_isChestOpen = true;
break;

case 2:
theLevel.changeTile(theLevel.PowerUpPos, 'T');
m_powerUpPos = theLevel.PowerUpPos;
m_isChestOpen = true;
break;

case 3:
theLevel.changeTile(theLevel.PowerUpPos, 'M');
m_powerUpPos = theLevel.PowerUpPos;
m_isChestOpen = true;
break;

case 4:
case 5:
theLevel.changeTile(theLevel.PowerUpPos, '?');
m_powerUpPos = theLevel.PowerUpPos;
m_isChestOpen = true;
break;
}
}
}


/// <summary>
/// Creates the power up chest
/// </summary>
/// <param name="thePlayer"></param>
private void CreatePowerUp(ref Player thePlayer)
{
// Next(1, 1000) gives 1 to 999, so a chest is tried on 29 of 999 updates, about 3%, while none is
// placed or open.
int seed = m_powerUp.Next(1,GOLD_BONUS);

if(seed < CHEST_CONTROLLER && m_treatAvailable && !m_isChestOpen)
{
Vector2 vectTemp = new Vector2(m_powerUp.Next(0,20) * 32 , m_powerUp.Next(0 , 10) * 32);

// Skips the tile the player faces, unless that tile is also the player's own position.
if(vectTemp != thePlayer.NextTile || vectTemp == thePlayer.PlayerPosition)
{
switch(theLevel.GetPowerUp(vectTemp))
{
case '0':
case 'P':
case 'b':
case 'B':
case 'V':
// Only these tile kinds take a chest; on any other the roll is wasted and a later update tries
// again. The chest is written at the level's PowerUpPos.
theLevel.changeTile(theLevel.PowerUpPos , 'L');
m_powerUpPos = theLevel.PowerUpPos;
m_treatAvailable = false;
break;
}
}
}
}
/// <summary>
/// Applies the effect of the opened chest after a short delay
/// and marks the chest as used.
/// </summary>
/// <param name="thePlayer"></param>
/// <param name="theGameTime"></param>
/// <param name="thePoints"></param>
private void PowerUpUsed(ref Player thePlayer , ref GameTime theGameTime , ref Points thePoints)
{


// The effect and the 'l' tile are applied together once the 500 ms delay check reports true;
// clearing m_isChestOpen then lets ClearChest begin its wait.
if(m_powUseDelay.isDelay(theGameTime , 500f, true))
{
PowerUpEffect(ref thePlayer , ref thePoints);
theLevel.changeTile(m_powerUpPos , 'l');
m_isChestOpen = false;
}
}

/// <summary>
/// Clears the chest which has not been open for sometime
/// Resets the availability to open new chests
/// </summary>
/// <param name="theGameTime"></param>
private void ClearChest(ref GameTime theGameTime)
{
if(!m_treatAvailable && !m_isChestOpen)
{
m_treatAvailable = m_powerUPDelay.isDelay(theGameTime , 7000f, true);

if(m_treatAvailable)
{
theLevel.changeTile(m_powerUpPos , 'L');
theLevel.changeTile(m_powerUpPos , '0');
}
}
}

// Power Up Effect //

private void PowerUpEffect(ref Player thePlayer , ref Points thePoints)
{
switch(theLevel.GetPowerUp(m_powerUpPos))
{
case '+':
thePlayer.PlayerHealth += HEALTH_BONUS;
break;

case 'T':
thePoints.IsTimeActive = false;
break;

case 'M':
Points.GetCurrentPoints += GOLD_BONUS;
break;

case '?':
// Next(1, 6) gives 1 to 5: heal, hurt, freeze the clock, gold or rocks, each with one chance in
// five.
int seed = m_powerUp.Next(1,6);
switch(seed)
{
case 1:
thePlayer.PlayerHealth += HEALTH_BONUS;
break;

case 2:
thePlayer.PlayerHealth -= HEALTH_DAMAGE;
// A new hurt sound starts only when none exists or the last one has stopped, so hits that come
// close together don't stack the sound.
if(m_hurtInstance == null || m_hurtInstance.State == SoundState.Stopped)
{
m_hurtInstance = m_playerHurt.CreateInstance();
m_hurtInstance.Play();
}
if(m_hurtInstance.State == SoundState.Stopped)
{
m_hurtInstance = null;
}
break;

case 3:
thePoints.IsTimeActive = false;
break;

case 4:
Points.GetCurrentPoints += GOLD_BONUS;
break;

case 5:
if(thePlayer.RockCount < 5)
thePlayer.RockCount = 5;
break;
}
break;
}
}
#endregion End of PowerupHandling
}

}
