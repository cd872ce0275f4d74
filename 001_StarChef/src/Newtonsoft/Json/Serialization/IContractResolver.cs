/*
 * Contract mapping a .NET Type to the JsonContract that describes its serialization.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
    public interface IContractResolver
    {
        JsonContract ResolveContract(Type type);
    }
}
