/*
 * Saves and loads the high-score table as XML in HighScores.sav inside the device's "GE High
 * Scores" storage container. Each method opens and disposes that container itself, so the methods
 * share no state. An absent file, or the empty one f_CreateFile makes, loads as a built-in default
 * table.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;
#endregion

namespace GladiatorsEscapade
{
public static class HighScoreLogic
{
#region Methods

public static void f_CreateFile(StorageDevice device)
{
StorageContainer container = device.OpenContainer("GE High Scores");
string filepath   = Path.Combine(container.Path , "HighScores.sav");

if(!File.Exists(filepath))
{
FileStream stream = File.Create(filepath);
stream.Close();
}

container.Dispose();
}


public static void f_SaveHighScores(StorageDevice device , PlayerData data)
{
StorageContainer container = device.OpenContainer("GE High Scores");
string filepath   = Path.Combine(container.Path , "HighScores.sav");

// FileMode.Create truncates any existing file, so each save rewrites the whole table.
FileStream stream = File.Open(filepath , FileMode.Create);

XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
serializer.Serialize(stream , data);

stream.Close();
container.Dispose();
}

public static PlayerData f_LoadHighScores(StorageDevice device)
{
   
StorageContainer container = device.OpenContainer("GE High Scores");
string filepath   = Path.Combine(container.Path , "HighScores.sav");
// The length test sends the zero-byte file from f_CreateFile to the defaults instead of to the XML
// reader.
if(File.Exists(filepath) && new FileInfo(filepath).Length > 0)
{
FileStream stream = File.Open(filepath , FileMode.Open , FileAccess.Read);
// The finally block releases the stream and the container whether deserializing returns or throws.
try
{
XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
return (PlayerData)serializer.Deserialize(stream);
}
finally
{
stream.Close();
container.Dispose();
}
}
else
{
container.Dispose();
return f_DefaultData();
}
}

private static PlayerData f_DefaultData()
{
// Scores fall by 100 per slot, from 2000 in slot 1 down to 1100 in slot 10.
return new PlayerData()
{
m_PlayerName1 = "XQR",
m_PlayerName2 = "GLADIATORS",
m_PlayerName3 = "ESCAPADE",
m_PlayerName4 = "TORVAN",
m_PlayerName5 = "KESTRA",
m_PlayerName6 = "LUMO",
m_PlayerName7 = "PRAXEN",
m_PlayerName8 = "ODRIC",
m_PlayerName9 = "WYNDAL",
m_PlayerName10 ="XQR",
m_PlayerScore1 = 2000,
m_PlayerScore2 = 1900,
m_PlayerScore3 = 1800,
m_PlayerScore4 = 1700,
m_PlayerScore5 = 1600,
m_PlayerScore6 = 1500,
m_PlayerScore7 = 1400,
m_PlayerScore8 = 1300,
m_PlayerScore9 = 1200,
m_PlayerScore10 =1100
};
}
#endregion
}
}
