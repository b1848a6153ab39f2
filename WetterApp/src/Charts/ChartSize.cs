/*
 * Splits a chart area into equal-width columns: an optional leading column when hasPrevious is
 * set, baseColCount data columns, and an optional trailing column when hasNext is set. UpdateSize
 * and the HasPrevious, HasNext and BaseColCount setters recompute ColumnWidth and the data index
 * range through UpdateValues. The ForEachColumn and ForEachRow methods hand each cell rectangle to
 * a callback, and the remaining methods build new rectangles from existing ones without changing
 * their inputs.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace WetterApp.Charts
{
    public class ChartSize
    {
        /// <summary>
        /// Setting hasPrevious or hasNext directly leaves ColumnWidth and the index range stale;
        /// the HasPrevious and HasNext setters also call UpdateValues.
        /// </summary>
        public bool hasPrevious { get; set; } = true;
        public bool hasNext { get; set; } = true;

        int baseColCount { get; set; } = 8;

        public float Width { get; private set; }
        public float Height { get; private set; }

        /// <summary>
        /// With both flags set, 8 base columns and a width of 500, ColumnWidth is 50,
        /// FirstDataIndex 1 and LastDataIndex 9, which is one past the last data column. A ColCount
        /// of zero gives a non-finite float width rather than an exception.
        /// </summary>
        public void UpdateValues()
        {
            ColumnWidth = Width / ColCount;
            FirstDataIndex = hasPrevious ? 1 : 0;
            LastDataIndex = (hasPrevious ? 1 : 0) + baseColCount;
        }

        public void UpdateSize(float w, float h)
        {
            Width = w;
            Height = h;

            UpdateValues();
        }

        public bool HasPrevious
        {
            set
            {
                hasPrevious = value;
                UpdateValues();
            }
            get
            {
                return hasPrevious;
            }
        }

        public bool HasNext
        {
            set
            {
                hasNext = value;
                UpdateValues();
            }
            get
            {
                return hasNext;
            }
        }

        public int BaseColCount
        {
            set
            {
                baseColCount = value;
                UpdateValues();
            }
            get
            {
                return baseColCount;
            }
        }

        public int ColCount
        {
            get
            {
                int c = BaseColCount;
                if (HasPrevious) c++;
                if (HasNext) c++;
                return c;
            }
        }

        public float ColumnWidth { get; private set; }
        public int LastDataIndex { get; private set; }
        public int FirstDataIndex { get; private set; }

        /// <summary>
        /// Reports the leading column as index 0 with a null data index, then each data column with
        /// its screen index and a zero-based data index, sized from the stored ColumnWidth and
        /// Height; with both flags and 8 base columns the loop covers screen indices 1 to 8 and
        /// data indices 0 to 7.
        /// </summary>
        public void ForEachColumn(Action<int, int?, SKRect> action)
        {
            int cols = ColCount;

            int dataOffset = 0;
            int nextOffset = 0;

            if (HasPrevious)
            {
                action(0, null, new SKRect(0, 0, ColumnWidth, Height));
                dataOffset++;
            }
            if (HasNext)
            {
                nextOffset--;
            }
            for (int i = dataOffset; i < cols + nextOffset; i++)
            {
                action(i, i - dataOffset, new SKRect(ColumnWidth * (i), 0, ColumnWidth * (i) + ColumnWidth, Height));
            }
            if (HasNext)
            {
                // With both flags set and 8 base columns, cols is 10 and this rectangle starts at
                // 9 * ColumnWidth, the last slot, which the loop leaves free; the index passed is
                // still cols.
                action(cols, null, new SKRect(ColumnWidth * (cols - 1), 0, ColumnWidth * (cols - 1) + ColumnWidth, Height));
            }
        }

        /// <summary>
        /// Lays the same column scheme over rec instead of the stored size, dividing rec.Width by
        /// ColCount itself, so it does not depend on UpdateSize having been called.
        /// </summary>
        public void ForEachColumn(SKRect rec, Action<int, int?, SKRect> action)
        {
            int cols = ColCount;
            float w = rec.Width / cols;

            int dataOffset = 0;
            int nextOffset = 0;

            if (HasPrevious)
            {
                action(0, null, new SKRect(rec.Left, rec.Top, rec.Left + w, rec.Top + rec.Height));
                dataOffset++;
            }
            if (HasNext)
            {
                nextOffset--;
            }
            for (int i = dataOffset; i < cols + nextOffset; i++)
            {
                action(i, i - dataOffset, new SKRect(rec.Left + w * (i), rec.Top, rec.Left + w * (i) + w, rec.Top + rec.Height));
            }
            if (HasNext)
            {
                action(cols, null, new SKRect(rec.Left + w * (cols - 1), rec.Top, rec.Left + w * cols, rec.Top + rec.Height));
            }
        }

        /// <summary>
        /// Splits col into rows of equal height; with zero or fewer rows the action is not called.
        /// </summary>
        public void ForEachRow(int rows, SKRect col, Action<int, SKRect> action)
        {
            float h = col.Height / rows;
            for (int i = 0; i < rows; i++)
            {
                action(i, new SKRect(col.Left, col.Top + h * i, col.Right, col.Top + h * i + h));
            }
        }

        /// <summary>
        /// Stacks rows from the top, each entry a fraction of col.Height: {0.6, 0.4} on a height of
        /// 100 gives rows 0 to 60 and 60 to 100. The fractions are not normalised, so a sum above 1
        /// runs past col.Bottom.
        /// </summary>
        public void ForEachRow(List<float> rows, SKRect col, Action<int, SKRect> action)
        {
            int i = 0;
            float last = 0;
            foreach (var item in rows)
            {
                float h = col.Height * item;
                action(i, new SKRect(col.Left, col.Top + last, col.Right, col.Top + last + h));
                last += h;
                i++;
            }
        }

        /// <summary>
        /// Insets each side by a fraction of the rectangle's own size: x = 0.3 on a width of 100
        /// trims 30 from both left and right, leaving 40.
        /// </summary>
        public SKRect PaddRect(SKRect rec, float x, float y)
        {
            return new SKRect(rec.Left + rec.Width * x, rec.Top + rec.Height * y, rec.Right - rec.Width * x, rec.Bottom - rec.Height * y);
        }

        public SKRect PaddRect(SKRect rec, float left = 0, float top = 0, float right = 0, float bottom = 0)
        {
            return new SKRect(rec.Left + rec.Width * left, rec.Top + rec.Height * top, rec.Right - rec.Width * right, rec.Bottom - rec.Height * bottom);
        }

        public SKRect CenterRect(SKRect rec, SKRect targ)
        {
            return new SKRect(targ.MidX - rec.Width / 2, targ.MidY - rec.Height / 2, targ.MidX + rec.Width / 2, targ.MidY + rec.Height / 2);
        }

        public SKRect CenterRectVertical(SKRect rec, SKRect targ)
        {
            return new SKRect(rec.Left, targ.MidY - rec.Height / 2, rec.Right, targ.MidY + rec.Height / 2);
        }

        public SKRect CenterRectHorizontal(SKRect rec, SKRect targ)
        {
            return new SKRect(targ.MidX - rec.Width / 2, rec.Top, targ.MidX + rec.Width / 2, rec.Bottom);
        }

        /// <summary>
        /// Places rec directly right of targ, keeping rec's width and vertical span.
        /// </summary>
        public SKRect OffsetToRight(SKRect rec, SKRect targ)
        {
            return new SKRect(targ.Right, rec.Top, targ.Right + rec.Width, rec.Bottom);
        }

        /// <summary>
        /// Unlike OffsetToRight, this aligns rec's left edge with targ's left edge instead of
        /// placing rec outside targ.
        /// </summary>
        public SKRect OffsetToLeft(SKRect rec, SKRect targ)
        {
            return new SKRect(targ.Left, rec.Top, targ.Left + rec.Width, rec.Bottom);
        }

        /// <summary>
        /// Aligns rec's top edge with targ's top, whereas OffsetToBottom places rec just below
        /// targ.
        /// </summary>
        public SKRect OffsetToTop(SKRect rec, SKRect targ)
        {
            return new SKRect(rec.Left, targ.Top, rec.Right, targ.Top + rec.Height);
        }

        public SKRect OffsetToBottom(SKRect rec, SKRect targ)
        {
            return new SKRect(rec.Left, targ.Bottom, rec.Right, targ.Bottom + rec.Height);
        }

        public SKRect AllignBottom(SKRect rec, SKRect targ)
        {
            return new SKRect(rec.Left, targ.Bottom - rec.Height, rec.Right, targ.Bottom);
        }

        /// <summary>
        /// Scales the height by mod while keeping the top edge; ChangeWidth likewise keeps the left
        /// edge.
        /// </summary>
        public SKRect ChangeHeight(SKRect rec, float mod)
        {
            return new SKRect(rec.Left, rec.Top, rec.Right, rec.Top + rec.Height * mod);
        }

        public SKRect ChangeWidth(SKRect rec, float mod)
        {
            return new SKRect(rec.Left, rec.Top, rec.Left + rec.Width * mod, rec.Bottom);
        }
    }
}
