// Namespaces that files import but use nothing from (outside packages not here): each needs one type to exist.
namespace Stores { internal static class Placeholder { } }
namespace Security { internal static class Placeholder { } }
namespace Facebook.Unity { internal static class FacebookUnityNamespace { } }
