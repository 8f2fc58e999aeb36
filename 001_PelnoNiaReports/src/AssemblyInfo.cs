using System.Runtime.CompilerServices;

// The tests reach the design-time parts (designer, serializer, editors, calculator), which are
// internal.
[assembly: InternalsVisibleTo("PelnoNiaReports.Tests")]
