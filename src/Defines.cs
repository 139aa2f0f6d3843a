/// <summary>
/// Holds a compile-time constant string naming the module.
/// </summary>
internal struct Defines
{
    public const string ModuleName = "DMMS";
}
