// Stand-in for the maker's authorisation server, which is not part of this project and cannot be
// reached here: it refuses every player.
public static class AuthServer
{
    public static bool IsAuthorized(object player) => false;
}
