// Replacement for SmartFoxServer 2X client namespaces that src only imports (nothing in them is used).
namespace Sfs2X.Entities.Variables { internal static class VariablesNamespace { } }
namespace Sfs2X.Requests { internal static class RequestsNamespace { } }
namespace Sfs2X.Util { internal static class UtilNamespace { } }
namespace Sfs2X.LogicLayer { internal static class LogicLayerNamespace { } }
