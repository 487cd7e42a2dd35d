/*
 * An empty sealed class whose only use is its type and the assembly that contains it.
 */
namespace Ixvinix.Sync;

public sealed class SyncAssemblyMarker {
}
