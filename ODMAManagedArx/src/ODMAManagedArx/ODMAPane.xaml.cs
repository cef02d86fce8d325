/*
 * Declares shared enums and small interfaces: publish formats, titleblock update kinds, and
 * contracts for xref path updates, titleblock updates, DMS on/off state, persist processing and
 * command start and end notices.
 */
using System;

namespace ODMAManagedArx
{
    public enum PublishFormat
    {
        DWF,
        PDF,
        DWFx
    }

    public enum TBUpdateType
    {
        /// <summary>
        /// Explicit values start at 1, so the default value 0 of a TBUpdateType matches neither
        /// named member.
        /// </summary>
        UpdateDrawing=1,
        UpdateDMS=2
    }

    public interface IXrefPathUpdater
    {
        void UpdateXrefPaths(string path, bool readOnly);
    }

    public interface IDWGTitleblockUpdater
    {
        bool UpdateTitleblocks(string path, string odmaid, TBUpdateType updateType);
    }

    public interface IDmsOnOffProvider
    {
        bool DmsEnabled { get; set; }

        event EventHandler DmsStateChanged;

        bool CanChangeState { get; }

        bool GlobalDmsEnabled { get; }

        bool TemporaryDisabled { get; }
    }

    internal interface IPersistProcessor
    {
        bool ProcessPersist(Interop.ACSMCOMPONENTS23Lib.IAcSmPersist pPersist);
    }

    public interface ICommandHandlerProvider
    {
        void WillStart(string command);
        void Ended(string command);
    }
}
