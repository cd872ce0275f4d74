/*
 * Enumerates collection change kinds: add, remove, replace, move, and reset.
 */
namespace Newtonsoft.Json.ObservableSupport
{
    public enum NotifyCollectionChangedAction
    {
        Add,
        Remove,
        Replace,
        Move,
        Reset
    }
}
