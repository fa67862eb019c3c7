using System.Reflection;

[assembly: AssemblyVersion(Autodesk.InventorBuilder.VersionInfo.AssemblyVersion)]
