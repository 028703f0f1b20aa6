    /// <summary>
    /// Plain per-seat record held by the user manager; a userNo of 0 marks an empty seat, whose
    /// userSocialPoint is then set to -1.
    /// </summary>
    public class VideoPokerUserData
    {
        public string name = string.Empty;
        public sbyte seatNo;
        public int userNo;
        public UnityEngine.Texture2D userPicTexture;
        public string userUrl;
        public long userAccount;
        public long userSocialPoint;
        public int rank;
        public int jackpotCount;
        public int gameRank;
    }
