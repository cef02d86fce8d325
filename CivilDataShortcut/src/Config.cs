/*
 * Declares enumerations for data shortcut object kinds, alignment kinds and matching by handle,
 * name or both; each has zero as its default value.
 */
namespace CivilDataShortcut
{
    public enum DataShortcutType
    {
        Undefined = 0,
        Alignments = 1,
        PipeNetworks = 2,
        PressurePipeNetworks = 3,
        Profiles = 4,
        Surfaces = 5,
        ViewframeGroups = 6,
        Corridors = 7,
    }

    public enum AlignmentType
    {
        Undefined = 0,
        Centerline = 1,
        Offset = 2,
        CurbReturn = 3,
        Rail = 4,
        Misc = 5,
    }
    public enum UseToMatch
    {
        HandleOrName = 0,
        NameOnly = 1,
        HandleOnly = 2,
    }
}
