// Namespaces that files name in a using directive but take nothing from; each needs one member
// to exist. Nothing here may share a name with a type those files use.

namespace Checkmates.Model
{
    internal static class NamespaceMarker { }
}

namespace Checkmates.Properties
{
    internal static class NamespaceMarker { }
}

namespace Checkmates.Entity.Option
{
    internal static class NamespaceMarker { }
}

namespace GeneralClass.Entity
{
    internal static class NamespaceMarker { }
}
