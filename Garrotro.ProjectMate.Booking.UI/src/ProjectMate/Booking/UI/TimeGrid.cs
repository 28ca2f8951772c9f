/*
 * A time-line control that stacks a header layer over a cell layer, hands their placement to its
 * own layout manager, and keeps the time series shown as rows along with the first visible row and
 * the selected row. The series list is built on first use and reports back to this control after
 * each change so FirstRow stays in range. Each change of FirstRow or SelectedRow repaints the
 * control.
 */
using System;

namespace Garrotro.ProjectMate.Booking.UI
{
    public class TimeGrid : TimeLineControl
    {
        private TimeGridHeader header;
        private TimeGridCells cells;
        private TimeSeriesList timeSeries;
        private int firstRow;
        private int selectedRow=1;

        public TimeGrid()
        {
            header = new TimeGridHeader();
            cells = new TimeGridCells();
            Layers.Add(header);
            Layers.Add(cells);
        }

        internal TimeGridHeader Header
        {
            get { return this.header; }
        }

        internal TimeGridCells Cells
        {
            get { return this.cells; }
        }

        protected override Adf.UI.LayeredLayoutManager CreateLayoutManager()
        {
            return new TimeGridLayoutManager(this);
        }

        /// <summary>
        /// Created on first read, so RowCount stays 0 until something asks for this list.
        /// </summary>
        public TimeSeriesList TimeSeries
        {
            get
            {
                if (timeSeries == null)
                {
                    timeSeries = new TimeSeriesList(this);
                }
                return timeSeries;
            }
        }

        /// <summary>
        /// Hidden from the designer grid and, because ShouldSerializeFirstRow returns false, kept
        /// out of designer-generated code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int FirstRow
        {
            set
            {
                if (value > RowCount)
                {
                    value = RowCount - 1;
                }
                if (firstRow != value)
                {
                    firstRow = value;
                    OnFirstRowChanged(EventArgs.Empty);
                }
            }
            get
            {
                return firstRow;
            }
        }

        private bool ShouldSerializeFirstRow()
        {
            return false;
        }

        /// <summary>
        /// Repaints the control so the cell layer draws again from the new first row.
        /// </summary>
        protected virtual void OnFirstRowChanged(EventArgs e)
        {
            Invalidate();
        }

        [System.ComponentModel.Browsable(false)]
        public int SelectedRow
        {
            set
            {
                if (selectedRow != value)
                {
                    selectedRow = value;
                    OnSelectionChanged(EventArgs.Empty);
                }
            }
            get { return selectedRow; }
        }

        private bool ShouldSerializeSelectedRow()
        {
            return false;
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Reads the field rather than the TimeSeries property, so counting rows never creates the
        /// list.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (timeSeries != null)
                    return timeSeries.Count;
                else
                    return 0;
            }
        }
    }
}
