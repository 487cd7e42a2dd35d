/*
 * Declares an empty sealed class that has no members or behavior.
 */
namespace Ixvinix.Application;

public sealed class ApplicationAssemblyMarker;
