public enum Biome
{
    Yellow,
    Blue
}
