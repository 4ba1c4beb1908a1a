/*
 * Abstract serializable base for named definitions that records who created each one, on which
 * machine and when. The constructor sends the name through the Name setter, so a null, empty or
 * whitespace name makes construction throw. Author, domain, machine and creation time are captured
 * once from the environment and exposed read-only, while Name and Description stay editable. The
 * parameterless constructor always throws, so derived types must chain to the two-argument one.
 * ToString returns the name.
 */
using System;

namespace NORREFEN.SelraTor.Data.Definitions {
    [Serializable]
    public abstract class Definition {
        private string mName;
        private string mDescription;
        private readonly string mAuthor;
        private readonly string mDomain;
        private readonly string mMachine;
        private readonly DateTime mCreated;

        public string Name {
            get { return mName; }
            set {
                // check
                if (string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException(@"Can't set null or empty definition name.");

                // set
                mName = value;
            }
        }

        public string Description {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public string Author {
            get { return mAuthor; }
        }

        public string Domain {
            get { return mDomain; }
        }

        public string Machine {
            get { return mMachine; }
        }

        public DateTime Created {
            get { return mCreated; }
        }

        /// <summary>
        /// Any derived constructor that does not chain to the two-argument constructor lands here
        /// and fails with NotImplementedException.
        /// </summary>
        public Definition() {
            throw new NotImplementedException(@"Must not be called for definitions.");
        }


        /// <summary>
        /// Defines a definition with name and optional description. 
        /// </summary>
        public Definition(string name, string description) {
            // Set fields
            Name = name;
            // Description has no check, so null or empty is accepted.
            Description = description;

            // Taken from the running process's environment at construction and stored in readonly
            // fields, so later changes to the user or machine do not alter an existing definition.
            mAuthor = Environment.UserName;
            mDomain = Environment.UserDomainName;
            mMachine = Environment.MachineName;

            // DateTime.Now is local time, not UTC.
            mCreated = DateTime.Now;


        }



        public override string ToString() {
            return mName;
        }
    }
}
