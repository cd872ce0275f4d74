namespace AppleMusic
{
    /// <summary>
    /// State of the music player, as AppleMusicManager reports it.
    /// </summary>
    public enum AppleMusicPlaybackState
    {
        AppleMusicPlaybackStateStopped = 0,
        AppleMusicPlaybackStatePlaying = 1
    }
}
