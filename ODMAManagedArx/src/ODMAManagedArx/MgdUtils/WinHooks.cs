namespace ODMAManagedArx.MgdUtils
{
    /// <summary>
    /// The window hooks that an IHook is attached to.
    /// </summary>
    public class WinHooks
    {
    }
}
