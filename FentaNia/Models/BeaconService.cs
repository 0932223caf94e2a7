/*
 * Declares a disposable type whose constructor and Dispose have empty bodies.
 */
using System;

namespace FentaNia.Models
{
    class BeaconService : IDisposable
    {
        public BeaconService()
        {
        }

        public void Dispose()
        {
        }
    }
}
