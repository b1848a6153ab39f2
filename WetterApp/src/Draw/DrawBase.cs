using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SkiaSharp;

namespace WetterApp.Draw
{
    /// <summary>
    /// Base of the drawn backgrounds: the paints are made once when the object is built, then
    /// Update draws each frame.
    /// </summary>
    public abstract class DrawBase : IDisposable
    {
        protected DrawBase()
        {
            InitPaint();
        }

        public virtual List<SKPaint> InitPaint()
        {
            return new List<SKPaint>();
        }

        public virtual Task Update(SKSurface surface, SKImageInfo info)
        {
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
