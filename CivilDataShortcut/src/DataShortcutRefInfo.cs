namespace CivilDataShortcut
{
    /// <summary>
    /// One reference of a drawing to a data shortcut, as registered through
    /// DmsInterface.RegisterReference.
    /// </summary>
    public class DataShortcutRefInfo
    {
    }
}
