/*
 * Handler signature receiving schema validation event arguments from a sender.
 */
namespace Newtonsoft.Json.Schema
{
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
