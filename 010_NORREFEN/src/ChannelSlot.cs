/// <summary>
/// A channel slot
/// </summary>
internal enum ChannelSlot : byte
{
   /// <summary>
   /// Members run contiguously from 0 to 16, so casting any byte above 16 yields an unnamed value.
   /// </summary>
   Slot0 = 0,
   Slot1 = 1,
   Slot2 = 2,
   Slot3 = 3,
   Slot4 = 4,
   Slot5 = 5,
   Slot6 = 6,
   Slot7 = 7,
   Slot8 = 8,
   Slot9 = 9,
   Slot10 = 10,
   Slot11 = 11,
   Slot12 = 12,
   Slot13 = 13,
   Slot14 = 14,
   Slot15 = 15,
   Slot16 = 16,
}
