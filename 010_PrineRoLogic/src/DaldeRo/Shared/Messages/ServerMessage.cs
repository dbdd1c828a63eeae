using System.IO;

namespace PrineRo.Logic.DaldeRo.Shared.Messages
{
    /// <summary>
    /// A message the server sends to the client; each subclass also has a static Read that reads
    /// the fields in the order Write wrote them.
    /// </summary>
    public abstract class ServerMessage
    {
        public abstract void Write(BinaryWriter writer);
    }
}
