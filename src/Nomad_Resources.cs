namespace Nomad.Structures
{
    /// <summary>
    /// Supply counts carried between the session, the levels and the rest screen.
    /// </summary>
    public struct Nomad_Resources
    {
        public int fuel;
        public int food;
        public int water;
        public int ammo;
    }
}
