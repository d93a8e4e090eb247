/*
 * Marker attribute with no members, allowed on any program element.
 */
namespace CalsaNix.Annotations
{
    [System.AttributeUsage (System.AttributeTargets.All)]
    public sealed class NoReorder : System.Attribute
    {
        public NoReorder ()
        {
        }
    }
}
