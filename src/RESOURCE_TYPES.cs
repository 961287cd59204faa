namespace Nomad.Structures
{
    /// <summary>
    /// Host's "call" command parses these by member name, so a rename breaks test commands.
    /// </summary>
    public enum RESOURCE_TYPES
    {
        FUEL,
        FOOD,
        WATER,
        AMMO
    }
}
