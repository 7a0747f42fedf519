namespace _Scripts.MiniGames._3.NPC
{
    public enum NpcState
    {
        Walking,
        Stopped,
        Crossing,
        Exiting
    }
}
