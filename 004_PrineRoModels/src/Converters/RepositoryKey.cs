using System;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters
{
    public class RepositoryKey
    {
        public RepositoryKey(Type type1, Type type2)
        {
            Type1 = type1;
            Type2 = type2;
        }

        public Type Type1 { get; }

        public Type Type2 { get; }

        public override string ToString()
        {
            return $"{Type1} + {Type2}";
        }

        public override bool Equals(object obj)
        {
            if(obj == null)
            {
                return false;
            }

            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            if(!(obj is RepositoryKey key))
            {
                return false;
            }

            // Pairs match in either order, so (A, B) and (B, A) are the same key.
            return (Type1 == key.Type1 && Type2 == key.Type2) || (Type1 == key.Type2 && Type2 == key.Type1);
        }

        public override int GetHashCode()
        {
            // XOR is symmetric, which keeps it consistent with Equals. A pair of the same type
            // hashes to 0, and so do two null types.
            return (Type1?.GetHashCode() ?? 0) ^ (Type2?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// Typed shortcut that equals a plain RepositoryKey holding the same two types.
    /// </summary>
    public class RepositoryKey<TType1, TType2> : RepositoryKey
        where TType1 : LSignal
        where TType2 : LSignal
    {
        public RepositoryKey() : base(typeof(TType1), typeof(TType2))
        {
        }
    }
}
