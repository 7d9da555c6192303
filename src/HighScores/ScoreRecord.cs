namespace GladiatorsEscapade
{
    //Store player score
    internal struct ScoreRecord
    {
        /// <summary>
        /// By default the name is null and the score zero.
        /// </summary>
        public string m_Name;	
        public int m_Score;
    }
}
