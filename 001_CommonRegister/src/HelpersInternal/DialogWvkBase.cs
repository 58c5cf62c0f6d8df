namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// The key under which DialogHelper keeps its one singleton dialog, whatever view it shows.
    /// </summary>
    internal static class DialogWvkBase
    {
    }
}
