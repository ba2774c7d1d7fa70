/*
 * Contract for types that write to a Writer and read back from a Reader.
 */
using UnityEngine;
namespace DataModel
{
    public interface ISerializable
    {
        ISerializable New();
        void Serialize(Writer w);
        void Deserialize(Reader r);
    }
}
