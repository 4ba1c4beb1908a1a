/*
 * Stores a driver's serializable settings plus the live component loaded for it. The component
 * field is not serialized, so it is null after deserialization until this assembly sets Instance
 * again, and Dispose releases it.
 */
using System;
using NORREFEN.SelraTor.Data.Interface.V1;
using NORREFEN.SelraTor.Data.Reflection;

namespace NORREFEN.SelraTor.Data.Elements
{
    [Serializable]
    public sealed class SelraTorDriver : IDisposable
    {
        #region Settings

        private string mName;
        /// <summary>
        /// The setter stores a trimmed copy only when the ordinal comparison finds a difference, so
        /// " Main " is stored as "Main" and null stays null.
        /// </summary>
        public string Name { get { return mName; } set { if (!(string.Compare(mName, value, StringComparison.Ordinal) == 0)) mName = value == null ? null : value.Trim(); } }

        private string mDescription;
        public string Description { get { return mDescription; } set { if (!(string.Compare(mDescription, value, StringComparison.Ordinal) == 0)) mDescription = value == null ? null : value.Trim(); } }

        private string mDllName;
        public string DllName { get { return mDllName; } set { if (!(string.Compare(mDllName, value, StringComparison.Ordinal) == 0)) mDllName = value == null ? null : value.Trim(); } }

        private bool mIsDllNameOverwrite;
        public bool IsDllNameOverwrite { get { return mIsDllNameOverwrite; } set { mIsDllNameOverwrite = value; } }

        [NonSerialized]
        private ISelraTorComponent mSelraTorComponent;
        /// <summary>
        /// Only code in this assembly can attach the component.
        /// </summary>
        public ISelraTorComponent Instance { get { return mSelraTorComponent; } internal set { mSelraTorComponent = value; } }

        #endregion

        #region Overrides

        /// <summary>
        /// A null, empty or whitespace-only name falls back to a value from __Token.
        /// </summary>
        public override string ToString() { return string.IsNullOrWhiteSpace(mName) ? __Token.g<string>(3951843151L) : mName; }

        #endregion

        #region Dispose Object

        public void Dispose()
        {
            _Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void _Dispose(bool dispose)
        {
            if (dispose)
            {
                if (mSelraTorComponent != null) mSelraTorComponent.DisposeComponent();
                // Clearing the reference makes a repeated Dispose call do nothing.
                mSelraTorComponent = null;
            }
        }

        #endregion
    }
}
