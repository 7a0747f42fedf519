/// <summary>
/// Must equal the strings Board stores in bioma, since they are used as case labels.
/// </summary>
public static class BiomaDefinition
{
    public const string Blue = "Blue";
    public const string Yellow = "Yellow";
    public const string Both = "Both";
}
