namespace Com.Game
{
    /// <summary>
    /// Marker interface with no members, used only as a type tag.
    /// </summary>
    public interface IPoolObject
    {
    }
}
