/*
 * Internal contract exposing the metadata class type that an attribute points to.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
    internal interface IMetadataTypeAttribute
    {
        Type MetadataClassType { get; }
    }
}
