/// <summary>
/// The saved Google Play sign-in state.
/// </summary>
public enum GooglePlayLoginStatus
{
    NotLoggedIn, LoggedIn,
}
