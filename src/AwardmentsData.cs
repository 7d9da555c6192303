namespace GladiatorsEscapade
{
    //Store awardments earned for playing different levels
    public struct AwardmentsData
    {
        /// <summary>
        /// Five fixed award slots; a default instance holds zero in each.
        /// </summary>
        public int m_Award1;
        public int m_Award2;
        public int m_Award3;
        public int m_Award4;
        public int m_Award5;
    }
}
