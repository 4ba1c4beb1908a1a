using System;
using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.Common {
	/// <summary>
	/// Helpers that list the indices of arrays of any rank and non-zero lower bounds, and copy
	/// values between arrays.
	/// </summary>
	public static class ArrayOperations {
		/// <summary>
		/// Gets all indices of the specified <see cref="Array"/>.
		/// </summary>
		/// <param name="array">
		/// The <see cref="Array"/> object to retrieve all indices for.
		/// </param>
		/// <returns>
		/// A <see cref="List{Int32[]}"/> whose elements are the indices of the specified <see cref="Array"/>.
		/// </returns>
		public static List<int[]> GetAllIndices(Array array) {
			if (array is null)
				throw new ArgumentNullException(nameof(array));
			List<int[]> ret = new List<int[]>();
			if (array.Length == 0)
				return ret;
			int rank = array.Rank;
			int[] indices = new int[rank];
			int i;

			for (i = 0; i < rank; i++)
				indices[i] = array.GetLowerBound(i);

			// step back once so the first increment lands on the lower bound
			indices[indices.Length - 1]--;
			// Indices are produced in row-major order, with the last dimension changing fastest. A
			// 2x2 array yields [0,0], [0,1], [1,0], [1,1].
			bool isDone = false;

			while (!isDone) {
				indices[rank - 1]++;

				for (int dimension = rank - 1; dimension >= 0; dimension--) {
					bool indexExceedsUpperBound = indices[dimension] > array.GetUpperBound(dimension);
					if (!indexExceedsUpperBound)
						continue;

					// Overflow in the most major dimension means every combination has been
					// produced.
					if (dimension == 0) {
						isDone = true;
						break;
					}

					// Resets the overflowed dimension and all more minor ones to their lower
					// bounds before carrying.
					for (int minorDimension = dimension; minorDimension < rank; minorDimension++)
						indices[minorDimension] = array.GetLowerBound(minorDimension);

					// carry into the next more major dimension
					indices[dimension - 1]++;
				}

				// The overflowed state past the final index is not added. Each entry is a copy,
				// because the indices array keeps changing.
				if (!isDone)
					ret.Add(indices.ToArray());
			}

			return ret;
		}

		public static bool ContainsIndices(Array array, int[] indices) {
			if (array is null)
				throw new ArgumentNullException(nameof(array));
			bool ret = false;
			if (indices is null) {
				throw new ArgumentNullException(nameof(indices));
			} else {
				List<int[]> allIndex = GetAllIndices(array);
				ret = ContainsIndices(allIndex, indices);
			}
			return ret;
		}

		public static bool ContainsIndices(List<int[]> allIndices, int[] indices) {
			if (allIndices is null)
				throw new ArgumentNullException(nameof(allIndices));
			if (indices is null)
				throw new ArgumentNullException(nameof(indices));

			bool ret = false;
			foreach (int[] allIndex in allIndices) {
				// An index of a different rank never matches.
				bool dimensionMismatch = !(allIndex.Length == indices.Length);
				if (dimensionMismatch)
					continue;

				bool isDifferent = false;

				for (int i = 0; i < allIndex.Length; i++) {
					isDifferent = !(allIndex[i] == indices[i]);

					if (isDifferent)
						break;
				}

				if (isDifferent)
					continue;

				ret = true;
				break;
			}

			return ret;
		}

		/// <summary>
		/// Merges the values of an <see cref="Array"/> to another <see cref="Array"/> provided both 
		/// <see cref="Array">s</see> match in rank, and indexed values.
		/// </summary>
		/// <param name="source">The <see cref="Array"/> whose values will be merged with the second 
		/// <see cref="Array"/> argument value.</param>
		/// <param name="destination">The <see cref="Array"/> to merge the first <see cref="Array"/>'s values to.</param>
		public static void MergeValues(Array source, Array destination) {
			if (source is null)
				throw new ArgumentNullException(nameof(source));
			List<int[]> sourceIndices = GetAllIndices(source);
			if (destination is null)
				throw new ArgumentNullException(nameof(destination));
			List<int[]> destinationIndices = GetAllIndices(destination);

			// Only indices that exist in both arrays are copied. Destination elements outside the
			// source bounds keep their values. Each lookup scans the whole source list.
			foreach (int[] index in destinationIndices) {
				bool containsIndexWithinSource = ContainsIndices(sourceIndices, index);

				if (!containsIndexWithinSource)
					continue;

				object sourceValue = source.GetValue(index);
				destination.SetValue(sourceValue, index);
			}
		}
	}
}
