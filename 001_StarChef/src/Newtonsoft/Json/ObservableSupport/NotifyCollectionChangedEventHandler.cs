/*
 * Handler signature for collection changes, using System.Collections.Specialized event arguments.
 */
using System.Collections.Specialized;

namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
