namespace AppleMusic
{
    /// <summary>
    /// Whether the player has let the game use the music library, as AppleMusicManager reports it.
    /// </summary>
    public enum CloudServiceAuthorizationStatus
    {
        CloudServiceAuthorizationStatusNotDetermined = 0,
        CloudServiceAuthorizationStatusAuthorized = 3
    }
}
