// The roof elements of FenviVan set the crease of the surfaces they copy (CyRoofSurface.Crease's
// internal setter). Written here because the build generates no assembly attributes
// (GenerateAssemblyInfo is off in Directory.Build.props), so the project's InternalsVisibleTo item
// is not emitted.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("FenviVan")]
