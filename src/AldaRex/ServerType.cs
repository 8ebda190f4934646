namespace AldaRex
{
    //The server the game talks to (PR_Events.onServerChanged)
    public enum ServerType
    {
        Production,
        Development
    }
}
