/*
 * Handler signature for property-changing notifications, using System.ComponentModel event
 * arguments.
 */
using System.ComponentModel;

namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
