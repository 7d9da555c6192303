/*
 * Runs one timed gamepad vibration at a time. Each preset method sets both motors to one strength
 * and loads a duration in seconds, replacing any vibration already running. RumblePad must be
 * called every update to count that duration down by elapsed game time and to switch the motors
 * off when it runs out.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
#endregion

namespace GladiatorsEscapade
{
public class Rumble
{
#region Fields

private const float SOFT_RUMBLE = 0.1f;
private const float SOFT_DURATION = 0.1f;

private const float MEDIUM_RUMBLE = 0.2f;
private const float MEDIUM_DURATION = 0.2f;

private const float HARD_RUMBLE = 0.3f;
private const float HARD_DURATION = 0.1f;

private const float LENGTHY_RUMBLE = 0.2f;
private const float LENGTHY_DURATION = 0.3f;

private float m_RumbleTimer;

private bool m_IsRumble;

#endregion
#region Constructors and Destructores

public Rumble()
{
m_IsRumble = false;
m_RumbleTimer = 0f;
}

#endregion
#region Methods

public void RumblePad(GameTime theGameTime , PlayerIndex playerIndex)
{
if(m_IsRumble)
{
// Example: SoftRumble loads 0.1 s; at 60 updates a second about six calls bring it to zero or
// below, and the next call stops the pad.
if(m_RumbleTimer > 0f)
{
m_RumbleTimer -=   (float)theGameTime.ElapsedGameTime.TotalSeconds;
}
else if(m_RumbleTimer <= 0f)
{
m_IsRumble = false;
m_RumbleTimer = 0f;
GamePad.SetVibration(playerIndex , 0f , 0f);
}
}
}

public void SoftRumble(PlayerIndex playerIndex)
{
m_RumbleTimer = SOFT_DURATION;
m_IsRumble = true;
GamePad.SetVibration(playerIndex ,
SOFT_RUMBLE, SOFT_RUMBLE);
}

public void MediumRumble(PlayerIndex playerIndex)
{
m_RumbleTimer = MEDIUM_DURATION;
m_IsRumble = true;
GamePad.SetVibration(playerIndex ,
MEDIUM_RUMBLE, MEDIUM_RUMBLE);
}


public void HardRumble(PlayerIndex playerIndex)
{
m_RumbleTimer = HARD_DURATION;
m_IsRumble = true;
GamePad.SetVibration(playerIndex ,
HARD_RUMBLE, HARD_RUMBLE);
}

public void LengthyRumble(PlayerIndex playerIndex)
{
m_RumbleTimer = LENGTHY_DURATION;
m_IsRumble = true;
GamePad.SetVibration(playerIndex ,
LENGTHY_RUMBLE, LENGTHY_RUMBLE);
}

#endregion
}
}
