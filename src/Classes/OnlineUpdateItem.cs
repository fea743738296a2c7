/*
 * Data contract with one filename member for JSON serialization.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace AntiSpy.Classes
{
    [DataContract]
    internal class OnlineUpdateItem
    {
        [DataMember]
        internal string filename;
    }
}
