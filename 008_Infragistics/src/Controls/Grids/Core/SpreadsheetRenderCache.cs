/*
 * Keeps objects for spreadsheet rendering in two dictionaries: a short-term one, emptied when
 * measuring ends or when the object from GetShortTermDisposableCache is disposed, and a long-term
 * one, emptied only by Clear. An entry is keyed by its type unless the caller passes a key, so
 * without keys each type has one slot per dictionary. BeginMeasure and EndMeasure nest through a
 * counter, and only the call that brings it back to zero runs OnEndMeasure. Short-term values that
 * implement IDisposable are disposed when released. Subclasses supply text measurement and text
 * creation.
 */
using Infragistics.Documents.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// An abstract cache where objects are relevant between
	/// paint (for better performance) and end of use.
	/// </summary>
	internal abstract class SpreadsheetRenderCache
	{
		#region Member Variables

		/// <summary>
		/// Number of BeginMeasure calls not yet matched by EndMeasure.
		/// </summary>
		private int _measureCount;
		private readonly Dictionary<object, object> _shortCachedResources;
		private readonly Dictionary<object, object> _longCachedResources;
		private DisposableCache _disposableCache; 
		internal readonly bool ShouldRemeasureAfterZoomLevelChanged;
		#endregion // Member Variables

		#region Constructor

		protected SpreadsheetRenderCache(bool shouldRemeasureAfterZoomLevelChanged)
		{
			this.ShouldRemeasureAfterZoomLevelChanged = shouldRemeasureAfterZoomLevelChanged;

			this._shortCachedResources = new Dictionary<object, object>();
			this._longCachedResources = new Dictionary<object, object>();
		}

		#endregion // Constructor

		#region Methods

		#region Internal Methods

		public abstract double CalculateHeaderTextWidth(SpreadsheetScrollRegion scrollRegion, string text);
		public abstract TextMetricsProviderBase CreateDisplayTextMetricsProvider();
		public abstract double GetUnderlineHeight(Infragistics.Documents.Excel.WorksheetCellFormatData format, double dpiY);
		public abstract SpreadsheetText CreateSpreadsheetText(FormattedString fs, Infragistics.Documents.Excel.WorksheetCellFormatData format, double availableWidth, IGTextAlignment textAlignment, bool wrapText, bool isVisitedHyperlink, double zoomFactor, ref Color foreground);
		public abstract SpreadsheetText CreateSpreadsheetText(string text, Infragistics.Documents.Excel.WorksheetCellFormatData format, double availableWidth, IGTextAlignment textAlignment, bool wrapText, bool isVisitedHyperlink, double zoomFactor, ref Color foreground);
		public abstract bool IsTransparentResource(SpreadsheetResourceId id);

		#endregion // Internal Methods

		#region Protected Methods

		internal void BeginMeasure()
		{
			this._measureCount++;
		}

		/// <summary>
		/// Overwrites any earlier value under the same key without disposing it. It returns the
		/// value passed in, so a caller can store and use it in one expression.
		/// </summary>
		public T CacheResource<T>(bool isShortTerm, T value, object key = null) where T : class
		{
			Dictionary<object, object> dictionary = isShortTerm
				? this._shortCachedResources
				: this._longCachedResources;

			key = key ?? typeof(T);

			return CacheResource(dictionary, value, key);
		}

		private T CacheResource<T>(Dictionary<object, object> dictionary, T value, object key) where T : class
		{
			dictionary[key] = value;

			return value;
		}

		/// <summary>
		/// Long-term entries are dropped without being disposed; short-term ones are disposed
		/// through ReleaseShortTermResources.
		/// </summary>
		public void Clear()
		{
			this._longCachedResources.Clear();
			this.ReleaseShortTermResources();

			this.ClearOverride();
		}

		protected abstract void ClearOverride();

		/// <summary>
		/// Only the outermost pair releases resources. For example, Begin, Begin, End, End gives
		/// counts 1, 2, 1, 0, and OnEndMeasure runs once, at the last End.
		/// </summary>
		internal void EndMeasure()
		{
			this._measureCount--;

			if (this._measureCount == 0)
				this.OnEndMeasure();
		}

		/// <summary>
		/// Creates one instance lazily and returns the same one after that. Disposing it only
		/// releases short-term resources, so it stays usable and can be wrapped in a using block
		/// for each paint.
		/// </summary>
		internal IDisposable GetShortTermDisposableCache()
		{
			return _disposableCache ?? (_disposableCache = new DisposableCache(this));
		}

		public T GetCachedResource<T>(bool isShortTerm, object key = null) where T : class
		{
			Dictionary<object, object> dictionary = isShortTerm
				? this._shortCachedResources
				: this._longCachedResources;

			key = key ?? typeof(T);

			return this.GetCachedResource<T>(dictionary, key);

		}

		/// <summary>
		/// A missing key yields null. A stored value of another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		private T GetCachedResource<T>(Dictionary<object, object> dictionary, object key) where T : class
		{
			object value;
			dictionary.TryGetValue(key, out value);
			return (T)value;
		}

		public virtual void OnEndMeasure()
		{
			// the end of a measure should throw out all short-term cached resources
			this.ReleaseShortTermResources();
		}

		#endregion // Protected Methods

		#region Private Methods

		internal void ReleaseShortTermResources()
		{
			// The values are copied and the dictionary is emptied before any Dispose runs. The
			// loop then enumerates a copy that cannot change under it.
			object[] values = this._shortCachedResources.Values.ToArray();
			this._shortCachedResources.Clear();

			foreach (object resource in values)
			{
				IDisposable disposable = resource as IDisposable;

				if (disposable != null)
					disposable.Dispose();
			}
		}

		#endregion // Private Methods

		#endregion // Methods

		#region Nested Types

		#region DisposableCache Class

		private class DisposableCache : IDisposable
		{
			readonly SpreadsheetRenderCache _cache;

			internal DisposableCache(SpreadsheetRenderCache cache)
			{
				_cache = cache;
			}

			public void Dispose()
			{
				_cache.ReleaseShortTermResources();
			}
		}

		#endregion // DisposableCache Class

		#endregion // Nested Types

		#region Properties

		#region Protected Properties

		/// <summary>
		/// True between a BeginMeasure and its matching outermost EndMeasure.
		/// </summary>
		protected bool IsInMeasure
		{
			get { return this._measureCount > 0; }
		}

		#endregion // Protected Properties

		#endregion // Properties
	}
}
