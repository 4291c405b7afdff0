// The app imports these namespaces and takes nothing from them; a namespace exists in a referenced
// assembly only through a type, so each holds one empty one.
namespace Java.Net { internal static class Unused { } }
namespace Java.Security.Cert { internal static class Unused { } }
namespace Javax.Security.Auth { internal static class Unused { } }
namespace Google.Android.Material.FloatingActionButton { internal static class Unused { } }
namespace AndroidX.Core.View { internal static class Unused { } }
namespace Android.Media { internal static class Unused { } }
namespace Android.Text { internal static class Unused { } }
namespace Firebase.Iid { internal static class Unused { } }
