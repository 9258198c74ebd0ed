using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Geometry
{
    public sealed partial class VertexTesselator
    {
        /// <summary>
        /// Vertex data made by TessCombineCB; GLU reads it until the tessellation ends, so it is
        /// freed with the tesselator.
        /// </summary>
        private readonly List<IntPtr> combinedVertexData = new List<IntPtr>();

        /// <summary>
        ///     Callback, called where contours cross or vertices merge: makes the new vertex in
        ///     the 8-double layout of Tesselate2, position from GLU, normal and texture
        ///     coordinates weighted from the up to four neighbours.
        /// </summary>
        private unsafe void TessCombineCB( IntPtr coords, IntPtr vertex_data, IntPtr weight, IntPtr[] outData )
        {
            IntPtr block = Marshal.AllocHGlobal( 8 * sizeof( double ) );
            combinedVertexData.Add( block );

            double* result = (double*)block;
            double* position = (double*)coords;
            IntPtr* neighbours = (IntPtr*)vertex_data;
            float* weights = (float*)weight;

            result[0] = position[0];
            result[1] = position[1];
            result[2] = position[2];
            for( int k = 3; k < 8; k++ )
            {
                result[k] = 0.0;
            }
            for( int i = 0; i < 4; i++ )
            {
                if( neighbours[i] == IntPtr.Zero )
                {
                    continue;
                }
                double* data = (double*)neighbours[i];
                for( int k = 3; k < 8; k++ )
                {
                    result[k] += weights[i] * data[k];
                }
            }
            outData[0] = block;
        }

        ~VertexTesselator()
        {
            foreach( IntPtr block in combinedVertexData )
            {
                Marshal.FreeHGlobal( block );
            }
        }
    }
}
