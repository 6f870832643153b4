// Stand-ins for namespaces of outside SDKs that the project only names in using lines. A namespace
// must hold a type to be seen from another assembly, so each holds one empty internal marker.
namespace Kit { internal static class Marker { } }
namespace WNPlatformSDK { internal static class Marker { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class Marker { } }
