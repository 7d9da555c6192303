#region Using Statements
using System;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
#endregion End of Using Statements

namespace GladiatorsEscapade
{
    /// <summary>
    /// The table of the ten best scores, kept on the storage device through HighScoreLogic.
    /// </summary>
    static class HighScoreTable
    {
        #region Fields

        /// <summary>
        /// How many entries the table holds.
        /// </summary>
        const int TABLE_SIZE = 10;

        /// <summary>
        /// The storage device the table is kept on.
        /// </summary>
        static StorageDevice m_device;

        /// <summary>
        /// The table as last loaded or saved.
        /// </summary>
        static PlayerData m_data;

        /// <summary>
        /// The score of the last game played.
        /// </summary>
        public static int NewHighScore = 0;

        #endregion

        #region Properties

        /// <summary>
        /// The ten entries of the table, best first.
        /// </summary>
        public static ScoreRecord[] Scores
        {
            // A new array on every read, so changing it changes nothing kept. f_LoadHighScoreTable
            // must have run first, or m_data is null.
            get { return f_ToRecords(m_data); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the table from the storage device (the defaults when there is no file yet),
        /// choosing the device the first time.
        /// </summary>
        public static void f_LoadHighScoreTable()
        {
            if (m_device == null)
            {
                // Ending right after beginning waits here until the player picks a device; that
                // device is then kept for every later load and save.
                IAsyncResult result = Guide.BeginShowStorageDeviceSelector(null, null);
                m_device = Guide.EndShowStorageDeviceSelector(result);
            }

            m_data = HighScoreLogic.f_LoadHighScores(m_device);
        }

        /// <summary>
        /// Puts a score that beats an entry in at its place (the entries below move down and
        /// the last drops off) and saves the table.
        /// </summary>
        public static void f_SaveHighScoreTable(string name, int score)
        {
            // Reloading first compares the score with the table on the device, and picks a device
            // if none is chosen yet.
            f_LoadHighScoreTable();

            ScoreRecord[] records = f_ToRecords(m_data);

            for (int place = 0; place < TABLE_SIZE; place++)
            {
                // Strictly greater: a score equal to an entry goes below it, and one no better
                // than the tenth entry saves nothing.
                if (score > records[place].m_Score)
                {
                    // Example: place 3 copies entries 3..8 to 4..9 and the tenth drops off;
                    // Array.Copy handles the overlap as if through a temporary copy.
                    Array.Copy(records, place, records, place + 1, TABLE_SIZE - place - 1);
                    records[place].m_Name = name;
                    records[place].m_Score = score;

                    // m_data is set before saving so Scores shows the new table.
                    m_data = f_ToData(records);
                    HighScoreLogic.f_SaveHighScores(m_device, m_data);
                    return;
                }
            }
        }

        /// <summary>
        /// The entries of the saved data, best first.
        /// </summary>
        static ScoreRecord[] f_ToRecords(PlayerData data)
        {
            // The order here is the ranking: name and score 1 are the best entry, and f_ToData
            // writes them back in the same order.
            string[] names = { data.m_PlayerName1, data.m_PlayerName2, data.m_PlayerName3,
                               data.m_PlayerName4, data.m_PlayerName5, data.m_PlayerName6,
                               data.m_PlayerName7, data.m_PlayerName8, data.m_PlayerName9,
                               data.m_PlayerName10 };
            int[] scores = { data.m_PlayerScore1, data.m_PlayerScore2, data.m_PlayerScore3,
                             data.m_PlayerScore4, data.m_PlayerScore5, data.m_PlayerScore6,
                             data.m_PlayerScore7, data.m_PlayerScore8, data.m_PlayerScore9,
                             data.m_PlayerScore10 };

            ScoreRecord[] records = new ScoreRecord[TABLE_SIZE];
            for (int i = 0; i < TABLE_SIZE; i++)
            {
                records[i].m_Name = names[i];
                records[i].m_Score = scores[i];
            }
            return records;
        }

        /// <summary>
        /// The data to save for the entries, best first.
        /// </summary>
        static PlayerData f_ToData(ScoreRecord[] records)
        {
            return new PlayerData()
            {
                m_PlayerName1 = records[0].m_Name,
                m_PlayerName2 = records[1].m_Name,
                m_PlayerName3 = records[2].m_Name,
                m_PlayerName4 = records[3].m_Name,
                m_PlayerName5 = records[4].m_Name,
                m_PlayerName6 = records[5].m_Name,
                m_PlayerName7 = records[6].m_Name,
                m_PlayerName8 = records[7].m_Name,
                m_PlayerName9 = records[8].m_Name,
                m_PlayerName10 = records[9].m_Name,
                m_PlayerScore1 = records[0].m_Score,
                m_PlayerScore2 = records[1].m_Score,
                m_PlayerScore3 = records[2].m_Score,
                m_PlayerScore4 = records[3].m_Score,
                m_PlayerScore5 = records[4].m_Score,
                m_PlayerScore6 = records[5].m_Score,
                m_PlayerScore7 = records[6].m_Score,
                m_PlayerScore8 = records[7].m_Score,
                m_PlayerScore9 = records[8].m_Score,
                m_PlayerScore10 = records[9].m_Score
            };
        }

        #endregion
    }
}
