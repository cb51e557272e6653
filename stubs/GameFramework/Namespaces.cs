// Stand-in for namespaces of the Game Framework that src/ imports without using their members: one marker each so the usings resolve.
namespace GameFramework.Core.Collections.Lists { internal static class NamespaceMarker { } }
namespace GameFramework.GameStructure.Characters.Components { internal static class NamespaceMarker { } }
namespace GameFramework.GameStructure.Characters.ObjectModel { internal static class NamespaceMarker { } }
namespace GameFramework.GameStructure.Levels.LevelParts { internal static class NamespaceMarker { } }
namespace GameFramework.UI.Dialogs.Style.Components { internal static class NamespaceMarker { } }
namespace GameFramework.UI.Interfaces { internal static class NamespaceMarker { } }
