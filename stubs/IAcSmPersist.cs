// Stand-in for the CAD host's sheet-set COM type library, which no package registry serves.
// It declares only the type that IPersistProcessor names; nothing calls a member of it.
namespace Interop.ACSMCOMPONENTS23Lib
{
    public interface IAcSmPersist
    {
    }
}
