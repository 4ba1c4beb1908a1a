namespace NORREFEN.SelraTor.Data
{
    public enum ClientTypes
    {
        /// <summary>
        /// These values start at 0; TargetClientTypes uses flag bits 1 and 2 instead.
        /// </summary>
        Server = 0,
        MiniServer = 1,

        // Client types that the diagram layer (014) colours and describes on its own: a
        // controller shows its data-logging flags, MEDIA and TASKBASIC get their own fill.
        Controller = 2,
        MEDIA = 3,
        TASKBASIC = 4,
    }
}
