namespace Ixvinix.Infrastructure;

// Marker so unit tests can reference this assembly through the
// public composition root without depending on its internal contents.
public sealed class InfrastructureAssemblyMarker;
