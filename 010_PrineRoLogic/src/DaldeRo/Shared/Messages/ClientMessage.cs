using System.IO;

namespace PrineRo.Logic.DaldeRo.Shared.Messages
{
    /// <summary>
    /// A message the client sends to the server; each subclass also has a static Read that reads
    /// the fields in the order Write wrote them.
    /// </summary>
    public abstract class ClientMessage
    {
        public abstract void Write(BinaryWriter writer);
    }
}
