// Not an engine API: lets the tests use the stand-in's internal helpers (AnimationCurve.FromKeys, the Touch ctor).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
