namespace GladiatorsEscapade
{
    //Store player high scores
    public struct PlayerData
    {
        /// <summary>
        /// Each name field pairs with the score field of the same number, giving ten fixed ranked
        /// slots. A default instance holds null names, so check before using them.
        /// </summary>
        public string m_PlayerName1;   // 1st high score name.
        public string m_PlayerName2;   // 2nd high score name.
        public string m_PlayerName3;   // 3rd high score name.
        public string m_PlayerName4;   // 4th high score name.
        public string m_PlayerName5;   // 5th high score name.
        public string m_PlayerName6;   // 6th high score name.
        public string m_PlayerName7;   // 7th high score name.
        public string m_PlayerName8;   // 8th high score name.
        public string m_PlayerName9;   // 9th high score name.
        public string m_PlayerName10;   // 10th high score name.
        /// <summary>
        /// Scores in a default instance are all zero.
        /// </summary>
        public int m_PlayerScore1;   // 1st high score.
        public int m_PlayerScore2;   // 2nd high score.
        public int m_PlayerScore3;   // 3rd high score.
        public int m_PlayerScore4;   // 4th high score.
        public int m_PlayerScore5;   // 5th high score.
        public int m_PlayerScore6;   // 6th high score.
        public int m_PlayerScore7;   // 7th high score.
        public int m_PlayerScore8;   // 8th high score.
        public int m_PlayerScore9;   // 9th high score.
        public int m_PlayerScore10;// 10th high score.
    }
}
