namespace Ixvinix.Domain;

/// <summary>
/// Explicit anchor type for the Ixvinix.Domain assembly.
/// </summary>
public sealed class DomainAssemblyMarker;
