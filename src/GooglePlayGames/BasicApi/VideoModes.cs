namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video capture mode.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown capture mode is not supported.
        /// This should be treated the same as capture not being supported.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Capture mode is file.  Video will be written locally to a file.
        /// </summary>
        File = 0,

        /// <summary>
        /// Capture mode is stream.  Video will be streamed to youtube in real time.
        /// </summary>
        Stream = 1,
    }

    /// <summary>
    /// Video quality level.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown quality level is not supported.
        /// This should be treated the same as capture not being supported.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Quality level is standard definition(480p).
        /// </summary>
        SD = 0,

        /// <summary>
        /// Quality level is high definition(720p).
        /// </summary>
        HD = 1,

        /// <summary>
        /// Quality level is extra high definition(1440p).
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Quality level is full high definition(1080p).
        /// </summary>
        FullHD = 3,
    }

    /// <summary>
    /// Screen recording overlay state.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Unknown state.  Should be treated the same as video capture not being supported.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video capture overlay was shown.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// User initiated video capture.
        /// </summary>
        Started = 2,

        /// <summary>
        /// User stopped video capture.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// Video capture overlay was dismissed.
        /// </summary>
        Dismissed = 4,
    }
}
