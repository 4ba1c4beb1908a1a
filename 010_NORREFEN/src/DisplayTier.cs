/// <summary>
/// A display tier
/// </summary>
internal enum DisplayTier : byte
{
   /// <summary>
   /// Stored as a byte; four tiers numbered 0-3.
   /// </summary>
   Tier0 = 0,
   Tier1 = 1,
   Tier2 = 2,
   Tier3 = 3,
}
