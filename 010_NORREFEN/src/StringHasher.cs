/// <summary>
/// FNV-1a over UTF-16 code units, one char per step; arithmetic wraps modulo 2^32.
/// </summary>
internal sealed class StringHasher
{
   /// <summary>
   /// The FNV offset basis
   /// </summary>
   private const uint OffsetBasis = 2166136261u;

   /// <summary>
   /// The FNV prime
   /// </summary>
   private const uint FnvPrime = 16777619u;

   /// <summary>
   /// Computes the FNV-1a hash of the given string.
   /// </summary>
   /// <param name="ps">The string to hash.</param>
   /// <returns>UInt32, 0 for null.</returns>
   internal static uint ComputeFnvHash(string ps)
   {
      // Null yields 0, while an empty string yields the offset basis 2166136261.
      uint hash = 0;
      if (ps != null)
      {
         hash = OffsetBasis;
         for (var i = 0; i < ps.Length; i++)
         {
            // XOR before multiply is what makes this 1a rather than FNV-1.
            hash = (ps[i] ^ hash) * FnvPrime;
         }
      }

      return hash;
   }
}
