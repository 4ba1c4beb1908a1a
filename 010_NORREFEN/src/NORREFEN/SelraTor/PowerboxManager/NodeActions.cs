   namespace NORREFEN.SelraTor.PowerboxManager
   {
      /// <summary>
      ///  Controls what can be done for a node
      /// </summary>
      public enum NodeActions : int
      {
         /// <summary>
         /// Start
         /// </summary>
         Start,

         /// <summary>
         /// Restart
         /// </summary>
         Restart,

         /// <summary>
         /// Stop
         /// </summary>
         Stop,

         /// <summary>
         /// Download
         /// </summary>
         Download,

         /// <summary>
         /// Upload
         /// </summary>
         Upload,

         /// <summary>
         /// UploadStart
         /// </summary>
         UploadStart,

         /// <summary>
         /// Values are implicit, so inserting a member shifts every later number.
         /// </summary>
         StartPending,

         /// <summary>
         /// Delete
         /// </summary>
         Delete,

         /// <summary>
         /// The flash
         /// </summary>
         Flash,

         /// <summary>
         /// The view live data
         /// </summary>
         ViewLiveData
      }
   }
