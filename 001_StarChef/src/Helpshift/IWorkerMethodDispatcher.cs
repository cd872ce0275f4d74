/*
 * Contract for routing a call, named by a method identifier and an API name, along with an
 * argument array.
 */
using UnityEngine;

namespace Helpshift
{
    public interface IWorkerMethodDispatcher
    {
        void resolveAndCallApi(string methodIdentifier, string api, object[] args);
    }
}
