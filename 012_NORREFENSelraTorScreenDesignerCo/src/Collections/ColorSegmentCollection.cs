/*
 * An observable list of color segments whose Sort orders them by ascending Value.
 */
using System;
using System.Collections.ObjectModel;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections {
    [Serializable]
    public class ColorSegmentCollection : ObservableCollection<ColorSegment> {
        /// <summary>
        /// Swaps Value and Color between existing segment objects instead of moving them, so each
        /// object keeps its index. Trace for values 3,1,2: x=1 swaps with y=0 giving 1,3,2, and x=2
        /// swaps with y=1 giving 1,2,3.
        /// </summary>
        public void Sort() {
            Double v = 0;
            System.Drawing.Color c;

            for (int x = 0; (x < Count); x++) {
                for (int y = 0; (y < Count); y++) {
                    if ((this[y].Value > this[x].Value)) {
                        v = this[x].Value;
                        c = this[x].Color;
                        this[x].Value = this[y].Value;
                        this[x].Color = this[y].Color;
                        this[y].Value = v;
                        this[y].Color = c;
                    }
                }
            }
        }
    }
}
