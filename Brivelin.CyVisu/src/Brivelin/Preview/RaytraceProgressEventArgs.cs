/*
 * Event data for raytrace progress, holding a progress value and an Abort flag that any handler
 * can read or set.
 */
using System;
using System.Runtime.InteropServices;

namespace Brivelin.Preview
{
    /// <summary>
    /// COM clients get no generated class interface, so they see these members only through
    /// IRaytraceProgressEventArgs.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RaytraceProgressEventArgs : EventArgs, IRaytraceProgressEventArgs
    {
        private bool m_fAbort;
        private double m_fProgress;

        /// <summary>
        /// Starts with Abort false and Progress zero.
        /// </summary>
        public RaytraceProgressEventArgs()
        {
            this.m_fAbort = false;
            this.m_fProgress = 0.0;
        }

        public bool Abort
        {
            get { return this.m_fAbort; }
            set { this.m_fAbort = value; }
        }

        public double Progress
        {
            get { return this.m_fProgress; }
            set { this.m_fProgress = value; }
        }
    }
}
