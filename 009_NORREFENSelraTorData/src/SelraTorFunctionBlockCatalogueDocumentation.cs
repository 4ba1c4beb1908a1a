/*
 * Holds two editable lists of documentation languages, one for support instructions and one for
 * descriptions, and repairs them after deserialization. The properties expose the backing
 * collections directly. After deserialization, a callback replaces any null list with an empty one
 * and moves entries from the legacy field into the descriptions list.
 */
namespace NORREFEN.SelraTor.Data
{
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.Reflection;
   using System.Runtime.Serialization;

   [   System.Serializable]
   public sealed class SelraTorFunctionBlockCatalogueDocumentation : IDeserializationCallback
   {
      #region fields

      /// <summary>
      /// Legacy list of documentation languages, moved into <see cref="descriptions"/> on deserialization.
      /// </summary>
      [System.Obsolete()]
      private Collection<Language> documentation;

      /// <summary>
      /// The properties return this same instance, so callers add and remove entries in place
      /// rather than replacing the list.
      /// </summary>
      private readonly Collection<Language> supports = new Collection<Language>();

      private readonly Collection<Language> descriptions = new Collection<Language>();

      #endregion

      #region properties
      [Description("List of languages for support instructions.")]
      public IList<Language> Supports
      {
         [DebuggerStepThrough]
         get
         {
            return this.supports;
         }
      }
      [Description("List of languages for description.")]
      public IList<Language> Descriptions
      {
         [DebuggerStepThrough]
         get
         {
            return this.descriptions;
         }
      }
      #endregion

      #region constructor and destructor

      public SelraTorFunctionBlockCatalogueDocumentation()
         : base()
      {

      }

      #endregion

      /// <summary>
      /// Formatter-based deserialization can create the object without running the constructor or
      /// field initializers, so either readonly list may arrive null here.
      /// </summary>
      void IDeserializationCallback.OnDeserialization(object sender)
      {
         if (null == this.descriptions)
         {
            // A readonly field cannot be assigned outside a constructor, so reflection looks it up
            // by name and writes an empty collection into it.
            typeof(SelraTorFunctionBlockCatalogueDocumentation).GetField(
               Module1.bq<string>(2412146210u), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, new Collection<Language>());
         }

         bool isNull = null == this.supports;
         if (isNull)
         {
            typeof(SelraTorFunctionBlockCatalogueDocumentation).GetField(
               Module1.br<string>(1660550899u), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, new Collection<Language>());
         }

         if (this.documentation == null)
            return;

         // This runs only after descriptions is known to be non-null, and legacy entries are
         // appended after any existing ones.
         foreach (Language item in this.documentation)
            this.descriptions.Add(item);

         // Clearing the legacy list means a second callback migrates nothing and adds no
         // duplicates.
         this.documentation = null;
      }
   }
}
