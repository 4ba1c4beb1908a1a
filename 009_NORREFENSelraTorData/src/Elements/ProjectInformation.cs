/*
 * Holds descriptive metadata for a project: text fields, two PersonalData records, a task list and
 * a bounded history of user entries. AddUserInformation appends one entry for the current user and
 * machine and drops the oldest once the cap is exceeded. Modified is derived from the newest
 * entry. After binary deserialization, the callback refills any readonly field the stored data
 * left unset.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using NORREFEN.Data;

    /// <summary>
    /// Project information instance associated with <see cref="SelraTorElements"/> instance.
    /// </summary>
    [Serializable()]
    public sealed class ProjectInformation : System.Runtime.Serialization.IDeserializationCallback
    {
        /// <summary>
        /// Cap on the user history. When an append brings the count to 1025, the first entry is
        /// removed, which leaves 1024.
        /// </summary>
        private const Int32 MaximumStoragedUserEntries = 1024;

        /// <summary>
        /// Set at construction; a deserialized instance keeps the stored value instead.
        /// </summary>
        private readonly DateTime mCreated = DateTime.Now;
        private readonly List<UserInformation> mStoragedUsers = new List<UserInformation>();
        private readonly PersonalData mCustomer = new PersonalData();
        private readonly PersonalData mCreator = new PersonalData();

        private String mTitle;
        private String mKeywords;
        private String mComments;
        private String mNotes;

        private readonly List<TaskItem> mTasks = new List<TaskItem>();

        /// <summary>
        /// Gets information item creation date and time.
        /// </summary>
        public DateTime Created
        {
            get { return (this.mCreated); }
        }

        /// <summary>
        /// Gets last modify date and time.
        /// </summary>
        public DateTime Modified
        {
            // With no user entries this falls back to the creation time. Otherwise it is the
            // Created of the last entry, which is the newest because entries are only appended.
            get { return (this.mStoragedUsers.Count == 0 ? this.mCreated : this.mStoragedUsers.Last().Created); }
        }

        /// <summary>
        /// Gets the collection of storaged users.
        /// </summary>
        public IEnumerable<UserInformation> StoragedUsers
        {
            get { return (this.mStoragedUsers); }
        }

        /// <summary>
        /// Gets the <see cref="PersonalData"/> instance.
        /// </summary>
        public PersonalData Customer
        {
            get { return (this.mCustomer); }
        }

        /// <summary>
        /// Gets the <see cref="PersonalData"/> instance.
        /// </summary>
        public PersonalData Creator
        {
            get { return (this.mCreator); }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public String Title
        {
            get { return (this.mTitle); }
            // Surrounding whitespace is removed on assignment, and null stays null.
            set { this.mTitle = value?.Trim(); }
        }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        public String Keywords
        {
            get { return (this.mKeywords); }
            set { this.mKeywords = value?.Trim(); }
        }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        public String Comments
        {
            get { return (this.mComments); }
            set { this.mComments = value?.Trim(); }
        }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public String Notes
        {
            get { return (this.mNotes); }
            set { this.mNotes = value?.Trim(); }
        }

        /// <summary>
        /// Gets the collection of tasks.
        /// </summary>
        public IList<TaskItem> Tasks
        {
            // The live list is returned, so callers add and remove tasks directly.
            get { return (this.mTasks); }
        }

        internal void AddUserInformation()
        {
            // Each call appends one entry built from the user, domain and machine names that
            // System.Environment reports at call time.
            this.mStoragedUsers.Add(new UserInformation(System.Environment.UserName, System.Environment.UserDomainName, System.Environment.MachineName));

            if (this.mStoragedUsers.Count <= MaximumStoragedUserEntries)
            {
                return;
            }

            // Removing only the oldest entry at index 0 is enough, because each call adds exactly
            // one entry.
            this.mStoragedUsers.RemoveAt(0);
        }

        /// <summary>
        /// The serializer does not run field initializers, so fields absent from the stored data
        /// arrive as null or DateTime.MinValue. Reflection is needed because these fields are
        /// readonly and cannot be assigned outside a constructor.
        /// </summary>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(Object sender)
        {
            if (this.mStoragedUsers == null)
            {
                typeof(ProjectInformation).GetField("mStoragedUsers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new List<UserInformation>());
            }

            if (this.mCustomer == null)
            {
                typeof(ProjectInformation).GetField("mCustomer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new PersonalData());
            }

            if (this.mCreator == null)
            {
                typeof(ProjectInformation).GetField("mCreator", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new PersonalData());
            }

            if (this.mCreated == DateTime.MinValue)
            {
                // An unset creation time becomes the load time, which Modified also reports while
                // there are no user entries.
                typeof(ProjectInformation).GetField("mCreated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, System.DateTime.Now);
            }

            if (this.mTasks == null)
            {
                typeof(ProjectInformation).GetField("mTasks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new List<TaskItem>());
            }
        }
    }
}
