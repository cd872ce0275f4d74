/*
 * Event handler signature that takes a sender and System.ComponentModel AddingNewEventArgs.
 */
using System.ComponentModel;

namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
