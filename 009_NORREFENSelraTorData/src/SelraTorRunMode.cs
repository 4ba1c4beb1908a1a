namespace NORREFEN.SelraTor.Data
{
    public enum   SelraTorRunMode
    {
        /// <summary>
        /// Never is 0, so a default run mode never runs.
        /// </summary>
        Never = 0,
        Always = 1,
        Cycle = 2,
        Change = 3,

        // Name the structure editor uses for Cycle (same value).
        Cyclic = Cycle,
    }
}
