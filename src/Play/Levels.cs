using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// The play field: the map of the current level, 20 x 10 tiles of 32 px, and the rectangles the
    /// player, the enemies and the traps test against. Map and lists are shared by every Levels
    /// (Player, Rogue, TrapsAndTreats and the screens each make one); changeTile keeps them current.
    /// Levels 1-5 are the tutorial, 6-20 the game; each is a plain text file Content/Levels/LevelNN.txt
    /// of 10 lines of 20 characters:
    /// '0' floor, 'W' wall, 'R' rock (mined with Space, it stays), 'x'/'X' locked doors (a key opens
    /// them to 'o'/'O'), 'H' hole, 'C' crate (the sword breaks it to 'c', which clears to '0'),
    /// 'F' fire trap burning / 'S' fire trap off (they swap every 2.5 s), 'f' fire that always burns,
    /// 'L' chest (opened to '+' health, 'T' time, 'M' gold, '?' mystery, then 'l'),
    /// 'P' the player's start, 'E' the exit, 'U' the rogue's start (levels 16-20),
    /// and the enemies' starts with their first walk direction: 'b' right, 'B' left, 'V' down.
    /// Start markers are floor. Collision is every tile the enemies may not walk on except 'P'
    /// and 'H': holes have their own list, the player collides with them, enemies fall in.
    /// Outside the field GetTileContents answers 'W'.
    /// </summary>
    class Levels
    {
        #region Constants

        /// <summary>
        /// One past the last level.
        /// </summary>
        public const int MAX_LEVEL = 21;

        /// <summary>
        /// The field is 20 x 32 = 640 px wide and 10 x 32 = 320 px high.
        /// </summary>
        const int TILE_SIZE = 32;
        const int COLUMNS = 20;
        const int ROWS = 10;

        // the tiles an enemy may walk on (Rogue.PathFinder's list)
        const string WALKABLE = "0BVbp+?TMuUoOESFf";
        const string FIRE = "FSf";
        const string ENEMY_STARTS = "bBV";

        #endregion

        #region Fields

        /// <summary>
        /// The level being played (1-5 tutorial, 6-20 game).
        /// </summary>
        public static int m_levelIndex = 1;

        /// <summary>
        /// The tiles the player and the enemies cannot walk through.
        /// </summary>
        public static List<Rectangle> rectCollision = new List<Rectangle>();

        /// <summary>
        /// The holes ('H').
        /// </summary>
        public static List<Rectangle> rectHoles = new List<Rectangle>();

        /// <summary>
        /// The fire traps and fires ('F', 'S', 'f').
        /// </summary>
        public static List<Rectangle> rectFireTrap = new List<Rectangle>();

        /// <summary>
        /// The enemies' starts in the level, filled by EnemyStartPos.
        /// </summary>
        public static List<Rectangle> rectEnemyPosition = new List<Rectangle>();

        // the level as its file has it, and the map as it is now
        static string[] m_levelRows = new string[0];
        /// <summary>
        /// This is indexed [column, row], x first, unlike the row strings of m_levelRows. It holds
        /// the map with the player's changes, while m_levelRows stays as the file had it.
        /// </summary>
        static char[,] m_tiles = new char[COLUMNS, ROWS];

        Vector2 m_powerUpPos;

        #endregion

        #region Properties

        /// <summary>
        /// The tile last asked about through GetPowerUp: where a chest goes or is.
        /// </summary>
        public Vector2 PowerUpPos
        {
            get { return m_powerUpPos; }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads the map of level m_levelIndex from its file and rebuilds the lists; past the last
        /// level the field is left empty floor.
        /// </summary>
        public static void InitialiseTiles()
        {
            string[] rows = new string[ROWS];

            if (m_levelIndex < MAX_LEVEL)
            {
                // The level number is written with two digits, so level 6 reads
                // Content/Levels/Level06.txt.
                string file = "Content/Levels/Level" + m_levelIndex.ToString("00") + ".txt";
                using (Stream stream = TitleContainer.OpenStream(file))
                using (StreamReader reader = new StreamReader(stream))
                {
                    for (int y = 0; y < ROWS; y++)
                    {
                        // The file needs at least 10 lines of at least 20 characters. Past the end
                        // ReadLine returns null and the copy below throws; a short line throws
                        // too.
                        rows[y] = reader.ReadLine();
                    }
                }
            }
            else
            {
                // There is no file for MAX_LEVEL and beyond. An all-floor field has no 'P', 'E' or
                // 'U', so the player starts at (0, 0) and the exit is placed off the field.
                for (int y = 0; y < ROWS; y++)
                {
                    rows[y] = new string('0', COLUMNS);
                }
            }

            m_levelRows = rows;
            for (int y = 0; y < ROWS; y++)
            {
                for (int x = 0; x < COLUMNS; x++)
                {
                    m_tiles[x, y] = rows[y][x];
                }
            }
            BuildLists();
        }

        /// <summary>
        /// Fills rectEnemyPosition with the enemies' start markers of the level.
        /// </summary>
        public static void EnemyStartPos()
        {
            List<Rectangle> starts = new List<Rectangle>();

            for (int y = 0; y < m_levelRows.Length; y++)
            {
                for (int x = 0; x < COLUMNS; x++)
                {
                    // This reads the file rows, so an enemy's start is still found after the tile
                    // there has been dug.
                    if (ENEMY_STARTS.IndexOf(m_levelRows[y][x]) >= 0)
                    {
                        starts.Add(new Rectangle(x * TILE_SIZE, y * TILE_SIZE, TILE_SIZE, TILE_SIZE));
                    }
                }
            }
            // A new list is assigned rather than the old one cleared, so a caller still going
            // through the old list is not disturbed.
            rectEnemyPosition = starts;
        }

        /// <summary>
        /// Rebuilds the collision, hole and fire trap lists from the map, as new lists
        /// (a caller may be going through the old ones).
        /// </summary>
        static void BuildLists()
        {
            List<Rectangle> collision = new List<Rectangle>();
            List<Rectangle> holes = new List<Rectangle>();
            List<Rectangle> fireTraps = new List<Rectangle>();

            for (int y = 0; y < ROWS; y++)
            {
                for (int x = 0; x < COLUMNS; x++)
                {
                    char tile = m_tiles[x, y];
                    Rectangle rect = new Rectangle(x * TILE_SIZE, y * TILE_SIZE, TILE_SIZE, TILE_SIZE);

                    // Holes go only to their own list. The else keeps them out of collision,
                    // though 'H' is not walkable.
                    if (tile == 'H')
                    {
                        holes.Add(rect);
                    }
                    else if (tile != 'P' && WALKABLE.IndexOf(tile) < 0)
                    {
                        collision.Add(rect);
                    }

                    // 'F', 'S' and 'f' are all in WALKABLE, so a fire tile is listed here and
                    // never in collision.
                    if (FIRE.IndexOf(tile) >= 0)
                    {
                        fireTraps.Add(rect);
                    }
                }
            }

            // Whole new lists are swapped in rather than the old ones cleared. A foreach over an
            // old list, as in Player.CheckCollision, keeps running on an unchanged list.
            rectCollision = collision;
            rectHoles = holes;
            rectFireTrap = fireTraps;
        }

        #endregion

        #region Tiles

        /// <summary>
        /// The tile at a play-field position ('W' outside the field).
        /// </summary>
        public char GetTileContents(Vector2 position)
        {
            // Floor rather than a plain cast: at X = -16 the cast gives column 0, while Floor
            // gives -1, which the test below answers with 'W'.
            int x = (int)Math.Floor(position.X / TILE_SIZE);
            int y = (int)Math.Floor(position.Y / TILE_SIZE);

            if (x < 0 || x >= COLUMNS || y < 0 || y >= ROWS)
            {
                return 'W';
            }
            return m_tiles[x, y];
        }

        /// <summary>
        /// Puts a tile at a play-field position and brings the lists up to date.
        /// </summary>
        public void changeTile(Vector2 position, char tile)
        {
            // Integer division truncates, so X = 95.5 falls in column 2. The position must lie on
            // the field, or the array index throws.
            m_tiles[(int)position.X / TILE_SIZE, (int)position.Y / TILE_SIZE] = tile;
            // Every single change rebuilds all three lists from the 200 tiles.
            BuildLists();
        }

        /// <summary>
        /// Remembers the position in PowerUpPos and returns the tile there.
        /// </summary>
        public char GetPowerUp(Vector2 position)
        {
            m_powerUpPos = position;
            return GetTileContents(position);
        }

        #endregion

        #region Markers

        /// <summary>
        /// The player's start ('P' on the map as the level loads).
        /// </summary>
        public Vector2 GetStartPosition()
        {
            // This reads the current map. Once the 'P' tile has been dug or changed, nothing is
            // found and Vector2.Zero is returned.
            for (int y = 0; y < ROWS; y++)
            {
                for (int x = 0; x < COLUMNS; x++)
                {
                    if (m_tiles[x, y] == 'P')
                    {
                        return new Vector2(x * TILE_SIZE, y * TILE_SIZE);
                    }
                }
            }
            return Vector2.Zero;
        }

        /// <summary>
        /// The exit ('E' in the level's file, so nothing put over it loses it); off the field when
        /// the level has none.
        /// </summary>
        public Vector2 GetExitPosition()
        {
            // (-32, -32) lies outside the field, so a player kept within the field never stands on
            // an exit the level lacks.
            return FindMarker('E', new Vector2(-TILE_SIZE, -TILE_SIZE));
        }

        /// <summary>
        /// The rogue's start ('U' in the level's file), Vector2.Zero when the level has none.
        /// </summary>
        public Vector2 GetRoguePosition()
        {
            return FindMarker('U', Vector2.Zero);
        }

        /// <summary>
        /// The first walk direction of the enemy starting at that rectangle: 'b' right, 'B' left, 'V' down.
        /// </summary>
        public Enemy.EnemyFacing GetDirection(Rectangle start)
        {
            // This reads the file rows, so the direction holds after the start tile changes. 'b'
            // and any other character give Right.
            switch (m_levelRows[start.Y / TILE_SIZE][start.X / TILE_SIZE])
            {
                case 'B':
                    return Enemy.EnemyFacing.Left;
                case 'V':
                    return Enemy.EnemyFacing.Down;
                default:
                    return Enemy.EnemyFacing.Right;
            }
        }

        Vector2 FindMarker(char marker, Vector2 none)
        {
            for (int y = 0; y < m_levelRows.Length; y++)
            {
                // The first marker wins, searching rows top to bottom and each row left to right.
                int x = m_levelRows[y].IndexOf(marker);
                if (x >= 0)
                {
                    return new Vector2(x * TILE_SIZE, y * TILE_SIZE);
                }
            }
            return none;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws every tile at the play field's place on screen, SafetyBoundsBG + (14, 190).
        /// </summary>
        public void DrawAllTiles(SpriteBatch spriteBatch, ContentManager content)
        {
            for (int y = 0; y < ROWS; y++)
            {
                for (int x = 0; x < COLUMNS; x++)
                {
                    // ContentManager returns its cached texture after the first Load, so loading
                    // per tile per frame does not read the file again. The offset is the same one
                    // Player.DrawPlayer uses.
                    spriteBatch.Draw(content.Load<Texture2D>(TileAsset(m_tiles[x, y])),
                        new Vector2(MyGame.SafetyBoundsBG.X + 14 + x * TILE_SIZE,
                            MyGame.SafetyBoundsBG.Y + 190 + y * TILE_SIZE), Color.White);
                }
            }
        }

        static string TileAsset(char tile)
        {
            switch (tile)
            {
                case 'W': return "Tiles/Wall";
                case 'R': return "Tiles/Rock";
                case 'H': return "Tiles/Hole";
                case 'x':
                case 'X': return "Tiles/DoorLocked";
                case 'o':
                case 'O': return "Tiles/DoorOpen";
                case 'C': return "Tiles/Crate";
                case 'c': return "Tiles/CrateBroken";
                case 'L': return "Tiles/Chest";
                case 'l': return "Tiles/ChestOpen";
                case 'S': return "Tiles/FireTrap";
                case 'F':
                case 'f': return "Tiles/Fire";
                case 'E': return "Tiles/Exit";
                case '+': return "Tiles/Health";
                case 'T': return "Tiles/Time";
                case 'M': return "Tiles/Gold";
                case '?': return "Tiles/Mystery";
                // '0', 'P', 'U', the enemy starts and any unlisted character all draw as floor.
                default: return "Tiles/Floor";
            }
        }

        #endregion
    }
}
