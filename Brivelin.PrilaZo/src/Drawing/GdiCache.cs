namespace Brivelin.PrilaZo.Drawing
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Central cache for GDI resources.
    /// </summary>
    public class GdiCache : Singleton<GdiCache>
    {
        /// <summary>
        /// Pen cache.
        /// </summary>
        private readonly Dictionary<int, Pen> _cachedPens = new Dictionary<int, Pen>();

        /// <summary>
        /// Prevents a default instance of the <see cref="GdiCache"/> class from being created.
        /// </summary>
        protected GdiCache()
        {
        }

        /// <summary>
        /// Gets the specified pen.
        /// </summary>
        /// <param name="color">
        /// The color.
        /// </param>
        /// <returns>
        /// The Pen of color <paramref name="color"/>
        /// </returns>
        public Pen GetPen(Color color)
        {
            lock (this._cachedPens)
            {
                // The key is the 32-bit ARGB value, so a named color and an unnamed color with the
                // same ARGB share one pen.
                var key = color.ToArgb();
                Pen pen;

                if (this._cachedPens.TryGetValue(key, out pen))
                {
                    // The same Pen object goes to every caller, so a change to its width or caps
                    // shows up everywhere it is used.
                    return pen;
                }

                pen = new Pen(color);
                pen.StartCap = pen.EndCap = LineCap.Round;

                this._cachedPens.Add(key, pen);
                
                return pen;
            }
        }

        /// <summary>
        /// Disposes every cached pen, so pens handed out earlier become unusable. Later GetPen
        /// calls build new ones.
        /// </summary>
        public void ClearCache()
        {
            lock (this._cachedPens)
            {
                foreach (var pen in this._cachedPens)
                {
                  pen.Value.Dispose();  
                }

                this._cachedPens.Clear();
            }
        }
    }
}
