// Stand-in for the Janus UI common types (outside code that can't be had): a three-valued boolean.
namespace Janus.Windows.UI
{
    public enum InheritableBoolean
    {
        Default,
        True,
        False
    }
}
