using System.Collections.Generic;
using System.Collections;


namespace NORREFEN.SelraTor.Data.Comparer
{
    /// <summary>
    /// Generic alphanumeric comparer for values of type <typeparamref name="T"/>
    /// </summary> 
    public class AlphaNumericComparer<T> : IComparer<T>  
    {
        public static AlphaNumericComparer<T> Default { get; } = new AlphaNumericComparer<T>();
       
        #region Constructor
        private AlphaNumericComparer()
        {
        }
       
        #endregion


        #region Methods
        /// <summary>
        ///  Verwendet den nicht generischen AlphaNumericComparer für den Vergleich.
        /// </summary>
        public int Compare(T x, T y)
        {
            return AlphaNumericComparer<T>.NonGenericComparer.Compare(x, y);
        }
        #endregion

        /// <summary>
        /// One instance is shared by every closed generic type, and it holds no state.
        /// </summary>
        private static readonly AlphaNumericComparer NonGenericComparer=AlphaNumericComparer.Default; 
    }
}
