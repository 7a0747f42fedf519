namespace _Scripts.MiniGames._3.NPC
{
    public enum NpcType
    {
        Blind,
        Old1,
        Old2
    }
}
