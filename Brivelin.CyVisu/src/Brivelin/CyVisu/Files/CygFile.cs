using System;
using System.IO;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.SceneGraph;

using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace Brivelin.CyVisu.Files
{
    /// <summary>
    /// Class of static methods for reading and writing files in the Brivelin format.
    /// </summary>
    public class CygFile
    {
        #region GeoHead Flags
        /// <summary>
        /// Drop mode: fixed.
        /// </summary>
        internal const uint DropFixedFlag = 0x00000001;
        /// <summary>
        /// Drop mode: floor.
        /// </summary>
        internal const uint DropFloorFlag = 0x00000002;
        /// <summary>
        /// Drop mode: ceiling.
        /// </summary>
        internal const uint DropCeilingFlag = 0x00000004;

        /// <summary>
        /// Drop mode: none.
        /// </summary>
        internal const uint DropNoneFlag = 0x00000008;
        #endregion
        #region GeoData Flags
        /// <summary>
        /// GeoData flags: hidden
        /// </summary>
        internal const ushort NodeHiddenFlag = 0x0001;
        #endregion
        #region Face Normal Flags
        /// <summary>
        /// First vertex normal differs from the face normal.
        /// </summary>
        internal const byte NormalDiffersFlag1 = 0x01;
        /// <summary>
        /// Second vertex normal differs from the face normal.
        /// </summary>
        internal const byte NormalDiffersFlag2 = 0x02;
        /// <summary>
        /// Third vertex normal differs from the face normal.
        /// </summary>
        internal const byte NormalDiffersFlag3 = 0x04;
        #endregion
        #region Face Vertex Flags
        /// <summary>
        /// First vertex is stored as an index.
        /// </summary>
        internal const byte VertexIndexedFlag1 = 0x01;
        /// <summary>
        /// First vertex index is 32-bit.
        /// </summary>
        internal const byte VertexWideFlag1 = 0x02;
        /// <summary>
        /// Second vertex is stored as an index.
        /// </summary>
        internal const byte VertexIndexedFlag2 = 0x04;
        /// <summary>
        /// Second vertex index is 32-bit.
        /// </summary>
        internal const byte VertexWideFlag2 = 0x08;
        /// <summary>
        /// Third vertex is stored as an index.
        /// </summary>
        internal const byte VertexIndexedFlag3 = 0x10;
        /// <summary>
        /// Third vertex index is 32-bit.
        /// </summary>
        internal const byte VertexWideFlag3 = 0x20;
        #endregion

        #region Light Flags
        /// <summary>
        /// Is this light enabled?
        /// </summary>
        internal const ushort LightEnabledFlag = 0x0001;
        /// <summary>
        /// Has ambient lighting?
        /// </summary>
        internal const ushort LightAmbientFlag = 0x0002;
        /// <summary>
        /// Has positional lighting?
        /// </summary>
        internal const ushort LightPositionFlag = 0x0004;
        /// <summary>
        /// Has directional lighting?
        /// </summary>
        internal const ushort LightDirectionFlag = 0x0008;
        /// <summary>
        /// Has distant attenuation lighting?
        /// </summary>
        internal const ushort LightAttenuationFlag = 0x0010;
        /// <summary>
        /// Has spot cone lighting?
        /// </summary>
        internal const ushort LightConeFlag = 0x0020;
        /// <summary>
        /// Has soft shadow parameters?
        /// </summary>
        internal const ushort LightShadowFlag = 0x0040;
        #endregion
        #region Material Flags
        /// <summary>
        /// Is this a two sided material?
        /// </summary>
        internal const ushort MaterialTwoSidedFlag = 0x0001;
        /// <summary>
        /// Has color properties?
        /// </summary>
        internal const ushort MaterialColorFlag = 0x0002;
        /// <summary>
        /// Has specular properties?
        /// </summary>
        internal const ushort MaterialSpecularFlag = 0x0004;
        /// <summary>
        /// Reflective material?
        /// </summary>
        internal const ushort MaterialReflectiveFlag = 0x0008;
        /// <summary>
        /// Emissive color?
        /// </summary>
        internal const ushort MaterialEmissiveFlag = 0x0010;
        /// <summary>
        /// Material has transparency properties?
        /// </summary>
        internal const ushort MaterialTransparencyFlag = 0x0020;
        /// <summary>
        /// Does material have texture data?
        /// </summary>
        internal const ushort MaterialTextureFlag = 0x0040;
        /// <summary>
        /// Is this a reflection map?
        /// </summary>
        internal const ushort MaterialReflectionMapFlag = 0x0080;
        /// <summary>
        /// Does texture use modulation?
        /// </summary>
        internal const ushort MaterialTextureModulationFlag = 0x0100;
        /// <summary>
        /// Does this material has a normal map?
        /// </summary>
        internal const ushort MaterialNormalMapFlag = 0x0200;
        #endregion
        #region Normal and Point Packing Utilities
        /// <summary>
        /// Signed chunk normal encoding.
        /// </summary>
        private const ushort NormalSignX = 0x8000;
        /// <summary>
        /// Signed chunk normal encoding.
        /// </summary>
        private const ushort NormalSignY = 0x4000;
        /// <summary>
        /// Signed chunk normal encoding.
        /// </summary>
        private const ushort NormalSignZ = 0x2000;

        /// <summary>
        /// Magnitude chunk normal encoding.
        /// </summary>
        private const ushort NormalMagnitudeX = 0x1F80;
        /// <summary>
        /// Magnitudechunk normal encoding.
        /// </summary>
        private const ushort NormalMagnitudeY = 0x7F;

        /// <summary>
        /// Packs the unit vector normal into a 16 bit short.
        /// </summary>
        /// <param name="x">Normal x component</param>
        /// <param name="y">Normal y component</param>
        /// <param name="z">Normal z component</param>
        /// <returns>Packed normal short</returns>
        internal static ushort EncodeNormal( double x, double y, double z )
        {
	        ushort normalChunk = 0;

	        // set the sign
	        if ( x < 0 )
	        {
		        normalChunk |= NormalSignX;
		        x = -x;
	        }
	        if ( y < 0 )
	        {
		        normalChunk |= NormalSignY;
		        y = -y;
	        }
	        if ( z < 0 )
	        {
		        normalChunk |= NormalSignZ;
		        z = -z;
	        }

	        // unitize for 7 bit positive encoding
	        double scale = 126.0 / (x + y + z);

	        int x7 = (int) (x * scale);
	        int y7 = (int) (y * scale);

	        // fold the hemisphere encoding
	        if ( x7 >= 64 )
	        {
		        x7 = 127 - x7;
		        y7 = 127 - y7;
	        }

	        // set the magnitude
	        normalChunk |= (ushort) (x7 << 7);
	        normalChunk |= (ushort) y7;

	        return normalChunk;
        }

        /// <summary>
        /// Unpacks the normal from a 16-bit normal short encoding.
        /// </summary>
        /// <param name="chunk">Encoded normal value</param>
        /// <param name="x">Normal x component</param>
        /// <param name="y">Normal y component</param>
        /// <param name="z">Normal z component</param>
        internal static void DecodeNormal( ushort chunk, ref double x, ref double y, ref double z )
        {
	        long x7 = (chunk & NormalMagnitudeX) >> 7;
	        long y7 = chunk & NormalMagnitudeY;

	        // unfold the hemisphere encoding
	        if ( x7 + y7 >= 127 )
	        {
		        x7 = 127 - x7;
		        y7 = 127 - y7;
	        }

	        long z7 = 126 - x7 - y7;
	        double mag = Math.Sqrt( (double) (x7 * x7 + y7 * y7 + z7 * z7) );

	        x = x7 / mag;
	        y = y7 / mag;
	        z = z7 / mag;

	        // set the sign
	        if ( (chunk & NormalSignX) != 0 )
	        {
		        x = -x;
	        }
	        if ( (chunk & NormalSignY) != 0 )
	        {
		        y = -y;
	        }
	        if ( (chunk & NormalSignZ) != 0 )
	        {
		        z = -z;
	        }
        }

        /// <summary>
        /// Finds a point in its particular point list from the global point list
        /// </summary>
        /// <param name="globalList">Global point list</param>
        /// <param name="search">Point to find</param>
        /// <returns>Index to the point in the global list or -1 on failure.</returns>
        internal static int IndexOfNearVector3( Vector3List globalList, Vector3 search )
        {
	        for ( int i = 0; (i < globalList.Count); ++i )
	        {
		        if ( globalList[i].NearEqual( search ) )
		        {
			        return i;
		        }
	        }

	        return -1;
        }

        /// <summary>
        /// Finds a texture point in its particular texture point list from the global point list.
        /// </summary>
        /// <param name="globalList">Global point list</param>
        /// <param name="search">Texture Point to find</param>
        /// <returns>Index to the texture point in the global list or -1 on failure.</returns>
        internal static int IndexOfNearVector2( Vector2List globalList, Vector2 search )
        {
	        for ( int i = 0; (i < globalList.Count); ++i )
	        {
		        if ( Vector2.NearEqual( globalList[i], search ) )
		        {
			        return i;
		        }
	        }

	        return -1;
        }
        #endregion
        #region Chunk Creators
        /// <summary>
        /// Creates a new FileChunk object for the GeoHeader.
        /// </summary>
        /// <param name="list">Node list.</param>
        /// <param name="vertexCount">Unique vertex count.</param>
        /// <param name="facesCount">Total faces count.</param>
        /// <param name="normalsCount">Total normals count.</param>
        /// <param name="texCount">Total texture points count.</param>
        /// <param name="nameStr">Name of the object.</param>
        /// <param name="file_id">File ID guid.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        internal static FileChunk CreateGeometryHeaderChunk( ISceneNodeList list, int vertexCount, int facesCount, int normalsCount, int texCount, string nameStr, Guid file_id )
        {
	        FileChunk chunk = null;
	        try
	        {
		        // create the GeoHead chunk file
		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_GEOHEAD );
		        BinaryWriter bw = chunk.OpenWrite();

		        // write the file id
		        bw.Write( file_id.ToByteArray() );

		        // write the data type
		        bw.Write( nameStr );
		        bw.Write( (uint) 0 );
		        bw.Write( (ushort) normalsCount );
		        bw.Write( (ushort) texCount );
		        bw.Write( (ushort) vertexCount );
		        bw.Write( (ushort) facesCount );

		        // get the world bounds
		        IBounds wb = new BoundingBox();
		        foreach ( ISceneNode node in list )
		        {
			        wb.AddBounds( node.WorldBounds );
		        }

		        // write the box extents
		        Vector3 min = wb.BoxMin;
		        Vector3 max = wb.BoxMax;
		        bw.Write( min.x );
		        bw.Write( min.y );
		        bw.Write( min.z );
		        bw.Write( max.x );
		        bw.Write( max.y );
		        bw.Write( max.z );

		        // figure out the parent transform
		        Transform3D txParent;
		        if ( list.Count == 1 && list[0].Parent != null )
		        {
			        txParent = list[0].Parent.WorldTransform;
		        }
		        else
		        {
			        txParent = new Transform3D();
			        txParent.Reset();
		        }

		        // write the transform
		        Matrix4 mtx = txParent.Matrix;
		        for ( int i = 0; (i < 16); ++i )
		        {
			        bw.Write( mtx[i] );
		        }

		        // write the default z offset
		        bw.Write( list[0].DefaultZ );

		        // write its drop mode
		        uint drop_mode = 0;
		        if ( list[0].DropMode == DropMode.Fixed )
		        {
			        drop_mode |= DropFixedFlag;
		        }
		        else if ( list[0].DropMode == DropMode.Floor )
		        {
			        drop_mode |= DropFloorFlag;
		        }
		        else if ( list[0].DropMode == DropMode.Ceiling )
		        {
			        drop_mode |= DropCeilingFlag;
		        }
		        else if ( list[0].DropMode == DropMode.Snap )
		        {
			        drop_mode |= DropNoneFlag;
		        }
		        bw.Write( drop_mode );

		        // close the chunk file and return it
		        chunk.Close();
		        return chunk;
	        }
	        // on failure
	        catch
	        {
		        if ( chunk != null )
		        {
			        chunk.Close();
			        chunk.Dispose();
		        }
		        chunk = null;
		        return null;
	        }
        }

        /// <summary>
        /// Creates a new FileChunk object containing the Name and Flags.
        /// </summary>
        /// <param name="node">Scene node.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        internal static FileChunk CreateGeometryDataChunk( ISceneNode node )
        {
	        FileChunk chunk = null;
	        try
	        {
		        //---------------------------------------------
		        // create the scene node chunk file
		        //---------------------------------------------

		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_GEODATA );
		        BinaryWriter bw = chunk.OpenWrite();

		        // store the offset to the start of this chunk
		        long chunk_start = bw.BaseStream.Position;

		        // 2-bytes for the GeoData Length (to be filled out later)
		        bw.Write( (ushort) 0 );

		        // write the node name
		        bw.Write( node.NameGUID.ToByteArray() );
		        bw.Write( node.Name );

		        // write the object id of the scene node
		        bw.Write( node.GUID.ToByteArray() );

		        // write the module name of the node
		        bw.Write( node.Factory.Name );

		        // write its local tx
		        Matrix4 mtx = node.LocalTransform.Matrix;
		        for ( int i = 0; (i < 16); ++i )
		        {
			        bw.Write( mtx[i] );
		        }

		        // store the material id;
		        if ( node.Material != null )
		        {
			        bw.Write( node.Material.GUID.ToByteArray() );
		        }
		        else
		        {
			        bw.Write( Guid.Empty.ToByteArray() );
		        }

		        // number of faces
		        IDisplayList iList = node.DisplayList;
		        if ( iList != null )
		        {
			        bw.Write( (uint) iList.FaceCount );
		        }
		        else
		        {
			        bw.Write( (uint) 0 );
		        }

		        // store the geo flags
		        ushort flags = 0;

		        // hidden flag
		        if ( !node.Visible )
		        {
			        flags |= NodeHiddenFlag;
		        }
		        bw.Write( flags );

		        //---------------------------------------------
		        // store the parent id
		        //---------------------------------------------

		        // store the parent guid
		        if ( node.Parent != null )
		        {
			        bw.Write( node.Parent.GUID.ToByteArray() );
		        }
		        else
		        {
			        bw.Write( Guid.Empty.ToByteArray() );
		        }

		        //---------------------------------------------
		        // write chunk data
		        //---------------------------------------------

		        // store the offset to to save the child data size later
		        long chunkstart = bw.BaseStream.Position;
		        bw.Write( (ushort) 0 );

		        // write the node chunk data
		        int size = node.WriteChunk( bw.BaseStream );
		        if ( size > 0 )
		        {
			        // update with the scene node extended chunk size.
			        bw.BaseStream.Position = chunkstart;
			        bw.Write( (ushort) size );
			        bw.BaseStream.Position += (long) size;
		        }

		        // store the file offset to the end of the chunk
		        long chunk_end = bw.BaseStream.Position;

		        // fill out the geodata chunck length
		        bw.BaseStream.Position = chunk_start;
		        bw.Write( (ushort) chunk_end );		// the data chunck size

		        // return to the original position
		        bw.BaseStream.Position = chunk_end;

		        //---------------------------------------------
		        // write geometry data
		        //---------------------------------------------

		        // only if geometry chunk
		        if ( iList != null )
		        {
			        // create a vertex list
			        Vector3List vertexList = new Vector3List();
			        Vector2List texPointList = new Vector2List();
			        MemoryStream ms = new MemoryStream();
			        ICSharpCode.SharpZipLib.Zip.Compression.Deflater def = new ICSharpCode.SharpZipLib.Zip.Compression.Deflater( ICSharpCode.SharpZipLib.Zip.Compression.Deflater.BEST_COMPRESSION );
			        ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream def_out = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream( ms, def );
			        BinaryWriter z_writer = new BinaryWriter( def_out, System.Text.Encoding.Default );

			        Vector3 vert = new Vector3();
			        Vector3 keyVert = new Vector3();
			        Vector3 trigVert = new Vector3();
			        Vector3 edgeVert = new Vector3();
			        Vector3 normal = new Vector3();
			        Vector3 triNormal = new Vector3();
			        Vector3 norm = new Vector3();
			        Vector2 texPoint = new Vector2();
			        Vector2 edgeTexPoint = new Vector2();
			        Vector2 trigTexPoint = new Vector2();

			        for ( int i = 0; (i < iList.Vertices.Count); ++i )
			        {
				        // get the vertex and insert in the vertex list
				        iList.GetVertex( i, vert );
				        iList.GetTexcoord( i, texPoint );

				        // insert the vertex in the vertex list if not found
				        if ( vertexList.Count > 0 )
				        {
					        int index = vertexList.BinarySearch( vert, vert );
					        if ( index < 0 )
					        {
						        if ( ~index == vertexList.Count )
						        {
							        vertexList.Add( (Vector3) vert.Clone() );
						        }
						        else
						        {
							        vertexList.Insert( ~index, (Vector3) vert.Clone() );
						        }
					        }
				        }
				        else
				        {
					        vertexList.Add( (Vector3) vert.Clone() );
				        }

				        // insert the texturepoint in the textur point list if not found
				        if ( texPointList.Count > 0 )
				        {
					        int index = texPointList.BinarySearch( texPoint, texPoint );
					        if ( index < 0 )
					        {
						        if ( ~index == texPointList.Count )
						        {
							        texPointList.Add( (Vector2) texPoint.Clone() );
						        }
						        else
						        {
							        texPointList.Insert( ~index, (Vector2) texPoint.Clone() );
						        }
					        }
				        }
				        else
				        {
					        texPointList.Add( (Vector2) texPoint.Clone() );
				        }
			        }

			        // find the trip encodings
			        int vcount = 0;
			        int tcount = 0;

			        int numVerts = iList.FaceCount * 3;
			        int[] faceVertIndex = new int[numVerts];
			        int[] faceTexIndex = new int[numVerts];
			        for ( int i = 0; (i < numVerts); ++i )
			        {
				        faceVertIndex[i] = -1;
				        faceTexIndex[i] = -1;
			        }

			        for ( int id = 0; (id < iList.FaceCount); ++id )
			        {
				        // get a face
				        int key = 0;
				        int edge1 = 0;
				        int edge2 = 0;
				        iList.GetFace( id, ref key, ref edge1, ref edge2 );
				        iList.GetFaceNormal( id, triNormal );

				        // get the face vertices, normals and tex points
				        iList.GetVertex( key, vert );
				        iList.GetVertex( edge1, keyVert );
				        iList.GetVertex( edge2, trigVert );

				        iList.GetNormal( key, normal );
				        iList.GetNormal( edge1, edgeVert );
				        iList.GetNormal( edge2, norm );

				        iList.GetTexcoord( key, texPoint );
				        iList.GetTexcoord( edge1, edgeTexPoint );
				        iList.GetTexcoord( edge2, trigTexPoint );

				        // encode the normals
				        ushort fchunk = EncodeNormal( triNormal.x, triNormal.y, triNormal.z );
				        ushort nchunk = EncodeNormal( normal.x, normal.y, normal.z );
				        ushort chunk1 = EncodeNormal( edgeVert.x, edgeVert.y, edgeVert.z );
				        ushort chunk2 = EncodeNormal( norm.x, norm.y, norm.z );

				        // create the normals encoding in the face normals
				        byte normalEncode = 0;
				        if ( nchunk != fchunk )
				        {
					        normalEncode |= 0x01;
				        }
				        if ( chunk1 != fchunk )
				        {
					        normalEncode |= 0x02;
				        }
				        if ( chunk2 != fchunk )
				        {
					        normalEncode |= 0x04;
				        }

				        // find the vertex indices
				        int vindex = vertexList.BinarySearch( vert, vert );
				        if ( vindex < 0 )
				        {
					        vindex = IndexOfNearVector3( vertexList, vert );
				        }
				        if ( vindex < 0 )
				        {
					        vindex = vertexList.Add( vert );
				        }

				        int evindex = vertexList.BinarySearch( keyVert, keyVert );
				        if ( evindex < 0 )
				        {
					        evindex = IndexOfNearVector3( vertexList, keyVert );
				        }
				        if ( evindex < 0 )
				        {
					        evindex = vertexList.Add( keyVert );
				        }

				        int tvindex = vertexList.BinarySearch( trigVert, trigVert );
				        if ( tvindex < 0 )
				        {
					        tvindex = IndexOfNearVector3( vertexList, trigVert );
				        }
				        if ( tvindex < 0 )
				        {
					        tvindex = vertexList.Add( trigVert );
				        }

				        // create the vertex encoding in the face vertex
				        byte vertEncode = 0;
				        if ( faceVertIndex[vindex] >= 0 )
				        {
					        vertEncode |= 0x01;
				        }
				        if ( faceVertIndex[vindex] >= 65536 )
				        {
					        vertEncode |= 0x02;
				        }
				        if ( faceVertIndex[evindex] >= 0 )
				        {
					        vertEncode |= 0x04;
				        }
				        if ( faceVertIndex[evindex] >= 65536 )
				        {
					        vertEncode |= 0x08;
				        }
				        if ( faceVertIndex[tvindex] >= 0 )
				        {
					        vertEncode |= 0x10;
				        }
				        if ( faceVertIndex[tvindex] >= 65536 )
				        {
					        vertEncode |= 0x20;
				        }

				        // find the texture encoding indices
				        int tindex = texPointList.BinarySearch( texPoint, texPoint );
				        if ( tindex < 0 )
				        {
					        tindex = IndexOfNearVector2( texPointList, texPoint );
				        }
				        if ( tindex < 0 )
				        {
					        tindex = texPointList.Add( texPoint );
				        }

				        int etindex = texPointList.BinarySearch( edgeTexPoint, edgeTexPoint );
				        if ( etindex < 0 )
				        {
					        etindex = texPointList.Add( edgeTexPoint );
				        }
				        if ( etindex < 0 )
				        {
					        etindex = IndexOfNearVector2( texPointList, edgeTexPoint );
				        }

				        int ttindex = texPointList.BinarySearch( trigTexPoint, trigTexPoint );
				        if ( ttindex < 0 )
				        {
					        ttindex = IndexOfNearVector2( texPointList, trigTexPoint );
				        }
				        if ( ttindex < 0 )
				        {
					        ttindex = texPointList.Add( trigTexPoint );
				        }

				        // create the vertex encoding in the face vertex
				        byte texEncode = 0;
				        if ( faceTexIndex[tindex] >= 0 )
				        {
					        texEncode |= 0x01;
				        }
				        if ( faceTexIndex[tindex] >= 65536 )
				        {
					        texEncode |= 0x02;
				        }
				        if ( faceTexIndex[etindex] >= 0 )
				        {
					        texEncode |= 0x04;
				        }
				        if ( faceTexIndex[etindex] >= 65536 )
				        {
					        texEncode |= 0x08;
				        }
				        if ( faceTexIndex[ttindex] >= 0 )
				        {
					        texEncode |= 0x10;
				        }
				        if ( faceTexIndex[ttindex] >= 65536 )
				        {
					        texEncode |= 0x20;
				        }

				        //---------------------------------------------------------
				        // now write the face data
				        //---------------------------------------------------------

				        z_writer.Write( normalEncode );
				        z_writer.Write( vertEncode );

				        if ( ( vertEncode & 0x01 ) != 0 )
				        {
					        if ( ( vertEncode & 0x02 ) != 0 )
					        {
						        z_writer.Write( (uint) faceVertIndex[vindex] );
					        }
					        else
					        {
						        z_writer.Write( (ushort) faceVertIndex[vindex] );
					        }
				        }
				        else
				        {
					        z_writer.Write( vert.x );
					        z_writer.Write( vert.y );
					        z_writer.Write( vert.z );
					        faceVertIndex[vindex] = vcount++;
				        }

				        if ( ( vertEncode & 0x04 ) != 0 )
				        {
					        if ( ( vertEncode & 0x08 ) != 0 )
					        {
						        z_writer.Write( (uint) faceVertIndex[evindex] );
					        }
					        else
					        {
						        z_writer.Write( (ushort) faceVertIndex[evindex] );
					        }
				        }
				        else
				        {
					        z_writer.Write( keyVert.x );
					        z_writer.Write( keyVert.y );
					        z_writer.Write( keyVert.z );
					        faceVertIndex[evindex] = vcount++;
				        }

				        if ( ( vertEncode & 0x10 ) != 0 )
				        {
					        if ( ( vertEncode & 0x20 ) != 0 )
					        {
						        z_writer.Write( (uint) faceVertIndex[tvindex] );
					        }
					        else
					        {
						        z_writer.Write( (ushort) faceVertIndex[tvindex] );
					        }
				        }
				        else
				        {
					        z_writer.Write( trigVert.x );
					        z_writer.Write( trigVert.y );
					        z_writer.Write( trigVert.z );
					        faceVertIndex[tvindex] = vcount++;
				        }

				        // if they are different, write the normals
				        if ( (normalEncode & 0x01) != 0 )
				        {
					        z_writer.Write( nchunk );
				        }
				        if ( (normalEncode & 0x02) != 0 )
				        {
					        z_writer.Write( chunk1 );
				        }
				        if ( (normalEncode & 0x04) != 0 )
				        {
					        z_writer.Write( chunk2 );
				        }

				        // face texture indices.
				        z_writer.Write( texEncode );

				        if ( ( texEncode & 0x01 ) != 0 )
				        {
					        if ( ( texEncode & 0x02 ) != 0 )
					        {
						        z_writer.Write( (uint) faceTexIndex[tindex] );
					        }
					        else
					        {
						        z_writer.Write( (ushort) faceTexIndex[tindex] );
					        }
				        }
				        else
				        {
					        z_writer.Write( texPoint.x );
					        z_writer.Write( texPoint.y );
					        faceTexIndex[tindex] = tcount++;
				        }

				        if ( ( texEncode & 0x04 ) != 0 )
				        {
					        if ( ( texEncode & 0x08 ) != 0 )
					        {
						        z_writer.Write( (uint) faceTexIndex[etindex] );
					        }
					        else
					        {
						        z_writer.Write( (ushort) faceTexIndex[etindex] );
					        }
				        }
				        else
				        {
					        z_writer.Write( edgeTexPoint.x );
					        z_writer.Write( edgeTexPoint.y );
					        faceTexIndex[etindex] = tcount++;
				        }

				        if ( ( texEncode & 0x10 ) != 0 )
				        {
					        if ( ( texEncode & 0x20 ) != 0 )
					        {
						        z_writer.Write( (uint) faceTexIndex[ttindex] );
					        }
					        else
					        {
						        z_writer.Write( (ushort) faceTexIndex[ttindex] );
					        }
				        }
				        else
				        {
					        z_writer.Write( trigTexPoint.x );
					        z_writer.Write( trigTexPoint.y );
					        faceTexIndex[ttindex] = tcount++;
				        }
			        }

			        // close the uncompressor
			        def_out.Finish();
			        def_out.Flush();

			        // copy to the chunk stream
			        bw.Write( ms.GetBuffer(), 0, (int) def_out.Length );

			        // close the uncompressors
			        def_out.Close();
			        ms.Close();
		        }

		        // close the chunk file and return it
		        chunk.Close();
		        return chunk;
	        }
	        // on failure
	        catch
	        {
		        if ( chunk != null )
		        {
			        chunk.Close();
			        chunk.Dispose();
		        }
		        chunk = null;
		        return null;
	        }
        }
        #endregion
        #region Chunk Decoders
        /// <summary>
        /// Decoder function for the geodata chunk.
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <param name="nodeID">The scene graph object id (used for updating)</param>
        /// <param name="parentID">The scene graph parent id (used for updating)</param>
        /// <param name="stringID">The scene graph string id (used for updating)</param>
        /// <param name="materialID">The scene graph material id (used for updating)</param>
        /// <param name="load_guid">If TRUE, GUIDs are loaded from cygfile, if FALSE, new GUIDs are generated for each object.</param>
        /// <returns>A new SceneNode or NULL on failure.</returns>
        internal static ISceneNode DecodeGeometryChunk( FileChunk theChunk, out Guid nodeID, out Guid parentID, out Guid stringID, out Guid materialID, bool load_guid )
        {
	        Guid zero = Guid.Empty;

	        ISceneNode node = null;
	        nodeID = zero;
	        parentID = zero;
	        materialID = zero;
	        stringID = zero;

	        try
	        {
		        // unpack the header
		        BinaryReader br = theChunk.OpenRead();
		        try
		        {
			        //-----------------------------------------------------------
			        // get the GeoData flags
			        //-----------------------------------------------------------

			        // get the chunk data length
			        uint chunk_data_length = br.ReadUInt16();

			        // get the string ID
			        stringID = new Guid( br.ReadBytes( 16 ) );

			        // get the name and guid of the node object
			        br.ReadString();
			        nodeID = new Guid( br.ReadBytes( 16 ) );

			        // decode its type
			        String typeStr = br.ReadString();

			        // get its local transform
			        Matrix4 mtx = new Matrix4();
			        for ( int i = 0; (i < 16); ++i )
			        {
				        mtx[i] = br.ReadDouble();
			        }

			        // read the material guid
			        materialID = new Guid( br.ReadBytes( 16 ) );

			        // get the number of faces
			        uint nv = br.ReadUInt32();

			        //-----------------------------------------------------------
			        // create the node
			        //-----------------------------------------------------------

			        // create the node
			        node = SceneManager.CreateSceneNode( typeStr );
			        if ( node == null )
			        {
				        if ( nv == 0 )
				        {
					        node = SceneManager.CreateGroupNode();
				        }
				        else
				        {
					        node = SceneManager.CreateGeometryNode();
				        }

				        if ( node == null )
				        {
					        throw new Exception();
				        }
			        }

			        //-----------------------------------------------------------
			        // only on success
			        //-----------------------------------------------------------

			        // see if this is a geometry node
			        IDisplayList iList = node.DisplayList;
			        if ( iList == null )
			        {
				        materialID = zero;
			        }

			        // set the transform
			        node.LocalTransform.Reset();
			        node.LocalTransform.Transform( mtx );

			        // restore the flags
			        ushort flags = br.ReadUInt16();
			        if ( ( flags & NodeHiddenFlag ) != 0 )
			        {
				        node.Visible = false;
			        }

			        //-----------------------------------------------------------
			        // read the parent id
			        //-----------------------------------------------------------

			        // read the parent guid
			        parentID = new Guid( br.ReadBytes( 16 ) );

                    //-----------------------------------------------------------
                    // read the node chunk data
                    //-----------------------------------------------------------

			        // get the chunk size
			        ushort cs = br.ReadUInt16();

			        // only if not zero
			        if ( cs != 0 )
			        {
				        // decode it
				        node.ReadChunk( br.BaseStream, cs );
			        }

			        // seek back to the start of the data and see if there is anything left to read
			        br.BaseStream.Position = chunk_data_length;
			        long dif_len = br.BaseStream.Length - chunk_data_length;
			        if ( dif_len < 0 )
			        {
				        throw new Exception();
			        }

			        // uncompress the remainder of the chunk
			        if ( dif_len > 0 )
			        {
				        IGeometryNode geoNode = (IGeometryNode) node;

				        // decompressed values
				        Vector3List vertexList = new Vector3List();
				        Vector2List texPointList = new Vector2List();

				        // read the compressed data
				        byte[] data = br.ReadBytes( (int) dif_len );

				        // open a memory stream
				        MemoryStream ms = new MemoryStream( data, false );

				        // open an uncompressor
				        ICSharpCode.SharpZipLib.Zip.Compression.Inflater inf = new ICSharpCode.SharpZipLib.Zip.Compression.Inflater(false);
				        ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream iis = new InflaterInputStream( ms, inf, (int) dif_len );
				        BinaryReader z_reader = new BinaryReader( iis, System.Text.Encoding.Default );

				        // loop through each face
				        for ( int i = 0; (i < nv); ++i )
				        {
					        Vector3 n3 = new Vector3();
					        Vector3 edge = new Vector3();
					        Vector3 trig = new Vector3();
					        Vector3 edge1 = new Vector3();
					        Vector3 edge2 = new Vector3();
					        Vector3 edge3 = new Vector3();
					        Vector3 n = new Vector3();
					        Vector3 n1 = new Vector3();
					        Vector3 n2 = new Vector3();

					        Vector2 tex = new Vector2();
					        Vector2 tex1 = new Vector2();
					        Vector2 tex2 = new Vector2();

					        // read the normal and vertex encoding
					        byte nchunk = z_reader.ReadByte();
					        byte vchunk = z_reader.ReadByte();
					        uint pindex;

					        // check if reusing points
					        if ( ( vchunk & 0x03 ) != 0 )
					        {
						        // get the index
						        if ( ( vchunk & 0x02 ) != 0 )
						        {
							        pindex = z_reader.ReadUInt32();
						        }
						        else
						        {
							        pindex = z_reader.ReadUInt16();
						        }

						        // reference the existing point
						        trig.CopyValuesFrom( vertexList[(int) pindex] );
					        }
					        else
					        {
						        trig.x = z_reader.ReadDouble();
						        trig.y = z_reader.ReadDouble();
						        trig.z = z_reader.ReadDouble();

						        // store it
						        vertexList.Add( trig );
					        }

					        // check if reusing points
					        if ( ( vchunk & 0x0c ) != 0 )
					        {
						        // get the index
						        if ( ( vchunk & 0x08 ) != 0 )
						        {
							        pindex = z_reader.ReadUInt32();
						        }
						        else
						        {
							        pindex = z_reader.ReadUInt16();
						        }

						        // reference the existing point
						        edge.CopyValuesFrom( vertexList[(int) pindex] );
					        }
					        else
					        {
						        edge.x = z_reader.ReadDouble();
						        edge.y = z_reader.ReadDouble();
						        edge.z = z_reader.ReadDouble();

						        // store it
						        vertexList.Add( edge );
					        }

					        // check if reusing points
					        if ( ( vchunk & 0x30 ) != 0 )
					        {
						        // get the index
						        if ( ( vchunk & 0x20 ) != 0 )
						        {
							        pindex = z_reader.ReadUInt32();
						        }
						        else
						        {
							        pindex = z_reader.ReadUInt16();
						        }

						        // reference the existing point
						        edge3.CopyValuesFrom( vertexList[(int) pindex] );
					        }
					        else
					        {
						        edge3.x = z_reader.ReadDouble();
						        edge3.y = z_reader.ReadDouble();
						        edge3.z = z_reader.ReadDouble();

						        // store it
						        vertexList.Add( edge3 );
					        }

					        // build the face edges
					        edge1.x = edge.x - trig.x;
					        edge1.y = edge.y - trig.y;
					        edge1.z = edge.z - trig.z;

					        edge2.x = edge3.x - trig.x;
					        edge2.y = edge3.y - trig.y;
					        edge2.z = edge3.z - trig.z;

					        // build normal.
					        n.x = edge1.y * edge2.z - edge2.y * edge1.z;
					        n.y = edge1.z * edge2.x - edge2.z * edge1.x;
					        n.z = edge1.x * edge2.y - edge2.x * edge1.y;

					        if ( n.Normalize() < double.Epsilon )
					        {
						        n.y = 1.0;
					        }

					        // build the normals
					        if ( ( nchunk & 0x01 ) != 0 )
					        {
						        ushort chunk = z_reader.ReadUInt16();
						        DecodeNormal( chunk, ref n1.x, ref n1.y, ref n1.z );
					        }
					        else
					        {
						        n1 = n;
					        }

					        if ( ( nchunk & 0x02 ) != 0 )
					        {
						        ushort chunk = z_reader.ReadUInt16();
						        DecodeNormal( chunk, ref n2.x, ref n2.y, ref n2.z );
					        }
					        else
					        {
						        n2 = n;
					        }

					        if ( ( nchunk & 0x04 ) != 0 )
					        {
						        ushort chunk = z_reader.ReadUInt16();
						        DecodeNormal( chunk, ref n3.x, ref n3.y, ref n3.z );
					        }
					        else
					        {
						        n3 = n;
					        }

					        //------------------------------------------------------
					        // read the texture points
					        //------------------------------------------------------

					        // check if reusing points
					        byte tchunk = z_reader.ReadByte();
					        if ( ( tchunk & 0x03 ) != 0 )
					        {
						        // get the index
						        if ( ( tchunk & 0x02 ) != 0 )
						        {
							        pindex = z_reader.ReadUInt32();
						        }
						        else
						        {
							        pindex = z_reader.ReadUInt16();
						        }

						        // reference the existing point
						        tex.CopyValuesFrom( texPointList[(int) pindex] );
					        }
					        else
					        {
						        tex.x = z_reader.ReadDouble();
						        tex.y = z_reader.ReadDouble();

						        // store it
						        texPointList.Add( tex );
					        }

					        // check if reusing points
					        if ( ( tchunk & 0x0c ) != 0 )
					        {
						        // get the index
						        if ( ( tchunk & 0x08 ) != 0 )
						        {
							        pindex = z_reader.ReadUInt32();
						        }
						        else
						        {
							        pindex = z_reader.ReadUInt16();
						        }

						        // reference the existing point
						        tex1.CopyValuesFrom( texPointList[(int) pindex] );
					        }
					        else
					        {
						        tex1.x = z_reader.ReadDouble();
						        tex1.y = z_reader.ReadDouble();

						        // store it
						        texPointList.Add( tex1 );
					        }

					        // check if reusing points
					        if ( ( tchunk & 0x30 ) != 0 )
					        {
						        // get the index
						        if ( ( tchunk & 0x20 ) != 0 )
						        {
							        pindex = z_reader.ReadUInt32();
						        }
						        else
						        {
							        pindex = z_reader.ReadUInt16();
						        }

						        // reference the existing point
						        tex2.CopyValuesFrom( texPointList[(int) pindex] );
					        }
					        else
					        {
						        tex2.x = z_reader.ReadDouble();
						        tex2.y = z_reader.ReadDouble();
						        // store it
						        texPointList.Add( tex2 );
					        }

					        // create the new face
					        geoNode.AddVertex( trig, n1, tex );
					        geoNode.AddVertex( edge, n2, tex1 );
					        geoNode.AddVertex( edge3, n3, tex2 );
					        geoNode.AddFace();
				        }
			        }
		        }
		        finally
		        {
			        theChunk.Close();
		        }

		        // change the guid on-the-fly
		        if ( load_guid )
		        {
			        node.GUID = nodeID;
		        }

		        // return the new scene node
		        return node;
	        }
	        // on failure
	        catch
	        {
		        if ( node != null )
		        {
			        SceneManager.DisposeSceneNode( node );
		        }
		        return null;
	        }
        }
        #endregion
        #region Droppoint Utility Methods
        /// <summary>
        /// Creates a new FileChunk file containing snap points for the specified node lists
        /// </summary>
        /// <param name="scene">List of scene nodes</param>
        /// <param name="scene2">Second list of scene nodes</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        internal static FileChunk CreateSnapPointsChunk( SceneNodeList scene, SceneNodeList scene2 )
        {
            //-----------------------------------
	        // count the number of snap points
            int totalPoints = 0;
            foreach (ISceneNode node in scene)
            {
                if (node.HasSnapPoints)
                {
                    totalPoints += node.SnapPoints.Count;
                }
            }

            foreach( ISceneNode node in scene2 )
            {
                if (node.HasSnapPoints)
                {
                    totalPoints += node.SnapPoints.Count;
                }
            }

            // check if empty
            if (totalPoints == 0)
            {
                return null;
            }

            //-----------------------------------
	        // create the drop point chunk file
	        FileChunk chunk = null;
	        try
	        {
		        // create the snap point chunk file
		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_SNAPPOINTS );
		        BinaryWriter bw = chunk.OpenWrite();

		        //-----------------------------------
		        // write each list of snap points
                foreach (ISceneNode node in scene)
                {
                    // check if empty
                    if (node.HasSnapPoints)
                    {
			            // write the node object id
			            bw.Write( node.GUID.ToByteArray() );

                        // write the number of snap points
                        bw.Write((UInt32)node.SnapPoints.Count);

                        // write each point
                        foreach (Vector3 point in node.SnapPoints)
                        {
                            bw.Write(point.x);
                            bw.Write(point.y);
                            bw.Write(point.z);
                        }
                    }
                }

                foreach (ISceneNode node in scene2)
                {
                    // check if empty
                    if (node.HasSnapPoints)
                    {
			            // write the node object id
			            bw.Write( node.GUID.ToByteArray() );

                        // write the number of snap points
                        bw.Write((UInt32)node.SnapPoints.Count);

                        // write each point
                        foreach (Vector3 point in node.SnapPoints)
                        {
                            bw.Write(point.x);
                            bw.Write(point.y);
                            bw.Write(point.z);
                        }
                    }
                }

		        //-----------------------------------
		        // close the chunk file and return it
		        chunk.Close();
		        return chunk;
	        }
	        // on failure
	        catch
	        {
		        if ( chunk != null )
		        {
			        chunk.Close();
			        chunk.Dispose();
		        }
		        chunk = null;
		        return null;
	        }
        }

        /// <summary>
        /// Decodes a new droppoint file chunk.
        /// </summary>
        /// <param name="chunk">The snap point file chunk.</param>
        /// <param name="nodeCount">Node reference count.</param>
        /// <param name="nodeIDs">Node ID reference array.</param>
        /// <returns>New array of snap point containers.</returns>
        internal static Vector3List[] DecodeSnapPointsChunk( FileChunk chunk, int nodeCount, out Guid[] nodeIDs )
        {
            nodeIDs = null;

            // check for empty
            if (chunk.ChunkData == null || chunk.ChunkData.Length == 0)
            {
                return null;
            }

            try
            {
                // create the reference arrays
                Vector3List[] snapPoints = new Vector3List[nodeCount];
                nodeIDs = new Guid[nodeCount];
                for (int i = 0; i < nodeCount; ++i)
                {
                    snapPoints[i] = null;
                    nodeIDs[i] = Guid.Empty;
                }

                // create the reader
                BinaryReader br = chunk.OpenRead();
                try
                {
                    for (int i = 0; br.BaseStream.Position < br.BaseStream.Length; ++i)
                    {
                        // get the node id
                        nodeIDs[i] = new Guid(br.ReadBytes(16));

                        // create a new list
                        snapPoints[i] = new Vector3List();

                        // get the size
                        int size = (int)br.ReadUInt32();
                        for (int j = 0; j < size; ++j)
                        {
                            // get the snap point
                            Vector3 pt = new Vector3();
                            pt.x = br.ReadDouble();
                            pt.y = br.ReadDouble();
                            pt.z = br.ReadDouble();

                            // store it
                            snapPoints[i].Add(pt);
                        }
                    }
                }
                // close the chunk
                finally
                {
                    chunk.Close();
                }

                // return the snap point lists
                return snapPoints;
            }
            // on failure
            catch
            {
                nodeIDs = null;
                return null;
            }
        }
        #endregion
        #region Light Utility Methods
        /// <summary>
        /// Creates a new FileChunk object for a light.
        /// </summary>
        /// <param name="lt">Light node.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        public static FileChunk CreateLightChunk( ILightNode lt )
        {
	        FileChunk chunk = null;
	        try
	        {
		        // create the material chunk file
		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_LIGHT );
		        BinaryWriter bw = chunk.OpenWrite();

		        //---------------------------------------
		        // Write the Object and Data GUIDs and the name module
		        bw.Write( lt.GUID.ToByteArray() );
		        bw.Write( lt.Factory.Name );

		        //---------------------------------------
		        // write the string node name
		        bw.Write( lt.NameGUID.ToByteArray() );
		        bw.Write( lt.Name );

		        //---------------------------------------
		        // write the local tx
		        Matrix4 mtx = lt.LocalTransform.Matrix;
		        for ( int i = 0; i < 16; ++i )
		        {
			        bw.Write( mtx[i] );
		        }

		        //---------------------------------------
		        // Write the common data:
		        ushort data = 0;

		        // write the data flags
		        if ( lt.Enabled )
		        {
			        data |= LightEnabledFlag;
		        }

		        if ( lt.HasAmbient )
		        {
			        data |= LightAmbientFlag;
		        }

		        if ( lt.HasPosition )
		        {
			        data |= LightPositionFlag;
		        }

		        if ( lt.HasDirection )
		        {
			        data |= LightDirectionFlag;
		        }

		        if ( lt.HasDistanceAttenuation )
		        {
			        data |= LightAttenuationFlag;
		        }

		        if ( lt.HasCone )
		        {
			        data |= LightConeFlag;
		        }

		        if ( lt.HasPosition || lt.HasDirection )
		        {
			        if ( lt.Radius > 0.01 || lt.ShadowSamples != 1 )
			        {
				        data |= 0x40;
			        }
		        }

		        // write the flags
		        bw.Write( (ushort) data );

		        // write the light color
		        Color4 color = lt.LightColor;
		        bw.Write( (byte) ( color.r * 255 ) );
		        bw.Write( (byte) ( color.g * 255 ) );
		        bw.Write( (byte) ( color.b * 255 ) );

		        // write the diffuse light intensity
		        bw.Write( (byte) ( lt.Intensity * 255 ) );
		        bw.Write( (byte) ( lt.AmbientIntensity * 255 ) );

		        // write the power multiplier
		        bw.Write( lt.Power );

		        //---------------------------------------
		        // write the position
		        Vector3 vector = lt.Position;
		        bw.Write( vector.x );
		        bw.Write( vector.y );
		        bw.Write( vector.z );

		        //---------------------------------------
		        // write the direction
		        vector = lt.Direction;
		        bw.Write( vector.x );
		        bw.Write( vector.y );
		        bw.Write( vector.z );

		        //---------------------------------------
		        // write the spot light cone attributes
		        bw.Write( Brivelin.CyMath.Util.RadiansToDegrees( lt.CutoffAngle ) );
		        bw.Write( lt.CutoffExponent );

		        //---------------------------------------
		        // write the distance attenuation
		        bw.Write( lt.ConstantAttenuation );
		        bw.Write( lt.LinearAttenuation );
		        bw.Write( lt.QuadraticAttenuation );

		        //---------------------------------------
		        // store the parent id
		        if ( lt.Parent != null )
		        {
			        bw.Write( lt.Parent.GUID.ToByteArray() );
		        }
		        else
		        {
			        bw.Write( Guid.Empty.ToByteArray() );
		        }

		        // store the offset to to save the child data size later
		        long chunkstart = bw.BaseStream.Position;
		        bw.Write( (ushort) 0 );

		        // write the material extended chunk size.
		        int size = lt.WriteChunk( bw.BaseStream );
		        if ( size > 0 )
		        {
			        // update with the scene node extended chunk size.
			        bw.BaseStream.Position = chunkstart;
			        bw.Write( (ushort) size );
			        bw.BaseStream.Position += (long) size;
		        }

		        //---------------------------------------
		        // write the soft shadows if used
		        if ( ( data & 0x40 ) != 0 )
		        {
			        bw.Write( (float) lt.Radius );
			        bw.Write( (uint) lt.ShadowSamples );
			        bw.Write( (bool) lt.CastsSmoothShadows );
		        }

		        // close the chunk file and return it
		        chunk.Close();
		        return chunk;
	        }
	        // on failure
	        catch
	        {
		        if ( chunk != null )
		        {
			        chunk.Close();
			        chunk.Dispose();
		        }
		        chunk = null;
		        return null;
	        }
        }

        /// <summary>
        /// Retrieves a scene node from the material chunk file
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <param name="objID">Output light file id (used for updating).</param>
        /// <param name="nameID">GUID of the node name record.</param>
        /// <param name="parentID">Node parent ID.</param>
        /// <param name="loadGuid">Load or create (new) GUIDs.</param>
        /// <returns>A new scene node or NULL on failure.</returns>
        public static ILightNode DecodeLightChunk( FileChunk theChunk, out Guid objID, out Guid nameID, out Guid parentID, bool loadGuid )
        {
	        ILightNode light = null;

	        // init output
	        objID = Guid.Empty;
	        nameID = Guid.Empty;

	        // init output
	        parentID = Guid.Empty;
	        try
	        {
		        // unpack the header
		        BinaryReader br = theChunk.OpenRead();
		        try
		        {
			        //-----------------------------------------------------------
			        // Read the Data GUID and import module name
			        objID = new Guid( br.ReadBytes( 16 ) );
			        string type = br.ReadString();

			        // create the light node
			        light = (ILightNode) SceneManager.CreateSceneNode( type );
			        if ( light == null )
			        {
				        light = (ILightNode) SceneManager.CreateSceneNode( "BaseLight" );
				        if ( light == null )
				        {
					        throw new Exception();
				        }
			        }

			        //-----------------------------------------------------------
			        // Read the string table data and store the scene node name
			        nameID = new Guid( br.ReadBytes( 16 ) );
			        light.Name = br.ReadString();

			        //-----------------------------------------------------------
			        // read the scene node local tx
			        Matrix4 mtx = new Matrix4();
			        for ( int i = 0; i < 16; ++i )
			        {
				        mtx[i] = br.ReadDouble();
			        }
			        light.LocalTransform.Reset();
			        light.LocalTransform.Transform( mtx );

			        //-----------------------------------------------------------
			        // read the common data flags
			        ushort data = br.ReadUInt16();

			        // only on success
			        light.Enabled = ( data & LightEnabledFlag ) != 0 ? true : false;

			        // read the light color
			        Color4 color = new Color4();
			        color.r = br.ReadByte() / 255.0;
			        color.g = br.ReadByte() / 255.0;
			        color.b = br.ReadByte() / 255.0;
			        color.a = 0;
			        light.LightColor = color;

			        // read the diffuse light intensity
			        light.Intensity = br.ReadByte() / 255.0;
			        double intensity = br.ReadByte() / 255.0;
			        if ( ( data & LightAmbientFlag ) != 0 )
			        {
				        light.AmbientIntensity = intensity;
			        }

			        // read the power multiplier
			        light.Power = br.ReadDouble();

			        //-----------------------------------------------------------
			        // read the position
			        Vector3 vector = new Vector3();
			        vector.x = br.ReadDouble();
			        vector.y = br.ReadDouble();
			        vector.z = br.ReadDouble();
			        if ( ( data & LightPositionFlag ) != 0 )
			        {
				        light.Position = vector;
			        }

			        //-----------------------------------------------------------
			        // read the direction
			        vector = new Vector3();
			        vector.x = br.ReadDouble();
			        vector.y = br.ReadDouble();
			        vector.z = br.ReadDouble();
			        if ( ( data & LightDirectionFlag ) != 0 )
			        {
				        light.Direction = vector;
			        }

			        //-----------------------------------------------------------
			        // read the spot light cone attributes
			        double cutoff = br.ReadDouble();
			        double exponent = br.ReadDouble();
			        if ( ( data & LightConeFlag ) != 0 )
			        {
				        light.CutoffAngle = Brivelin.CyMath.Util.DegreesToRadians( cutoff );
				        light.CutoffExponent = exponent;
			        }

			        //-----------------------------------------------------------
			        // read the distance attenuation
			        cutoff = br.ReadDouble();
			        double cutoff1 = br.ReadDouble();
			        double cutoff2 = br.ReadDouble();
			        if ( ( data & LightAttenuationFlag ) != 0 )
			        {
				        light.ConstantAttenuation = cutoff;
				        light.LinearAttenuation = cutoff1;
				        light.QuadraticAttenuation = cutoff2;
			        }

			        //-----------------------------------------------------------
			        // read the parent guid
			        parentID = new Guid( br.ReadBytes( 16 ) );

			        //-----------------------------------------------------------
			        // read extended chunk data
			        ushort chunk_size = br.ReadUInt16();
			        if ( chunk_size != 0 )
			        {
				        light.ReadChunk( br.BaseStream, chunk_size );
			        }

			        //-----------------------------------------------------------
			        // read the advanced shadow parameters
			        if ( ( data & 0x40 ) != 0 )
			        {
				        light.Radius = br.ReadSingle();
				        light.ShadowSamples = (int) br.ReadUInt32();
				        light.CastsSmoothShadows = br.ReadBoolean();
			        }
		        }
		        // close the chunk
		        finally
		        {
			        theChunk.Close();
		        }

		        // change the guid on-the-fly
		        if ( loadGuid )
		        {
			        light.GUID = objID;
		        }

		        // success
		        return light;
	        }
	        // on failure
	        catch
	        {
		        if ( light != null )
		        {
			        SceneManager.DisposeSceneNode( light );
		        }
		        nameID = Guid.Empty;
		        parentID = Guid.Empty;
		        return null;
	        }
        }
        #endregion
        #region Material Utility Methods
        /// <summary>
        /// Creates a new FileChunk object for a texture.
        /// </summary>
        /// <param name="mat">Material node.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        public static FileChunk CreateMaterialChunk( IMaterial mat )
        {
	        FileChunk chunk = null;
	        try
	        {
		        // create the material chunk file
		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_MATERIAL );
		        BinaryWriter bw = chunk.OpenWrite();

		        //---------------------------------------
		        // write the material id
		        bw.Write( mat.GUID.ToByteArray() );

		        // write the module name
		        bw.Write( mat.Factory.Name );

		        // write the string table id
		        bw.Write( mat.NameGUID.ToByteArray() );
		        bw.Write( mat.Name );

		        ushort data = 0;
		        // write the common data:
		        if ( mat.TwoSided )
		        {
			        data |= MaterialTwoSidedFlag;
		        }

		        if ( mat.HasColor )
		        {
			        data |= MaterialColorFlag;
		        }

		        if ( mat.HasSpecular )
		        {
			        data |= MaterialSpecularFlag;
		        }

		        if ( mat.IsReflective )
		        {
			        data |= MaterialReflectiveFlag;
		        }

		        if ( mat.HasEmissive )
		        {
			        data |= MaterialEmissiveFlag;
		        }

		        if ( mat.HasTransparency )
		        {
			        data |= MaterialTransparencyFlag;
		        }

		        if ( mat.HasTexture && mat.BaseTexture != null )
		        {
			        data |= MaterialTextureFlag;
		        }

		        if ( mat.ReflectionMap )
		        {
			        data |= MaterialReflectionMapFlag;
		        }

		        if ( mat.TextureModulation )
		        {
			        data |= MaterialTextureModulationFlag;
		        }

		        if ( mat.HasNormalMap )
		        {
			        data |= MaterialNormalMapFlag;
		        }

		        // write the flags
		        bw.Write( data );

		        //---------------------------------------
		        // write the color data
		        Color4 color = mat.BaseColor;
		        bw.Write( (byte) ( color.r * 255 ) );
		        bw.Write( (byte) ( color.g * 255 ) );
		        bw.Write( (byte) ( color.b * 255 ) );
		        bw.Write( (byte) ( Math.Min( 1, mat.DiffuseIntensity ) * 255 ) );
		        bw.Write( (byte) ( Math.Min( 1, mat.DiffuseIntensity ) * 255 ) );

		        // write the specular color data
		        color = mat.SpecularColor;
		        bw.Write( (byte) ( color.r * 255 ) );
		        bw.Write( (byte) ( color.g * 255 ) );
		        bw.Write( (byte) ( color.b * 255 ) );
		        bw.Write( (byte) ( Math.Min( 1, mat.SpecularIntensity ) * 255 ) );
		        bw.Write( (byte) ( mat.Shininess * 255 ) );

		        // write the emissive color data
		        color = mat.EmissiveColor;
		        bw.Write( (byte) ( color.r * 255 ) );
		        bw.Write( (byte) ( color.g * 255 ) );
		        bw.Write( (byte) ( color.b * 255 ) );
		        bw.Write( (byte) ( mat.EmissiveIntensity * 255 ) );

		        //---------------------------------------
		        // write the transparency data
		        bw.Write( (byte) ( mat.Transparency * 255 ) );
		        bw.Write( mat.Refraction );

		        //---------------------------------------
		        // write the texture guid or zero
		        if ( mat.BaseTexture != null )
		        {
			        bw.Write( mat.BaseTexture.GUID.ToByteArray() );
		        }
		        else
		        {
			        bw.Write( Guid.Empty.ToByteArray() );
		        }

		        // write the normal map or zero
		        if ( mat.NormalMap != null )
		        {
			        bw.Write( mat.NormalMap.GUID.ToByteArray() );
		        }
		        else
		        {
			        bw.Write( Guid.Empty.ToByteArray() );
		        }
		        bw.Write( mat.NormalMapGain );

		        // store the offset to to save the child data size later
		        long chunkstart = bw.BaseStream.Position;
		        bw.Write( (ushort) 0 );

		        // write the material extended chunk size.
		        int size = mat.WriteChunk( bw.BaseStream );
		        if ( size > 0 )
		        {
			        // update with the scene node extended chunk size.
			        bw.BaseStream.Position = chunkstart;
			        bw.Write( (ushort) size );
			        bw.BaseStream.Position += (long) size;
		        }

		        // close the chunk file and return it
		        chunk.Close();
		        return chunk;
	        }
	        // on failure
	        catch
	        {
		        if ( chunk != null )
		        {
			        chunk.Close();
			        chunk.Dispose();
		        }
		        chunk = null;
		        return null;
	        }
        }

        /// <summary>
        /// Retrieves a scene node from the material chunk file
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <param name="matID">Output material id (used for updating).</param>
        /// <param name="texID">Texture id (used for updating).</param>
        /// <param name="nrmID">Normal map id (used for updating).</param>
        /// <param name="stringID">Output string id (used for updating).</param>
        /// <param name="loadGuid">If TRUE, GUIDS are loaded from file, if FALSE, new GUIDs are created.</param>
        /// <param name="alreadyLoaded">If TRUE, material is already loaded and guid matched.</param>
        /// <returns>A new scene node on success or NULL on failure.</returns>
        public static IMaterial DecodeMaterialChunk( FileChunk theChunk, out Guid matID, out Guid texID, out Guid nrmID, out Guid stringID, bool loadGuid, out bool alreadyLoaded )
        {
	        IMaterial mat = null;

	        // init output
	        matID = Guid.Empty;
	        texID = Guid.Empty;
	        nrmID = Guid.Empty;
	        stringID = Guid.Empty;

	        alreadyLoaded = false;
	        try
	        {
		        // unpack the header
		        BinaryReader br = theChunk.OpenRead();

		        // read the material guid and see if alreay loaded
		        matID = new Guid( br.ReadBytes( 16 ) );
		        if ( loadGuid )
		        {
			        mat = SceneManager.FindMaterial( matID );
			        if ( mat != null )
			        {
				        // increment the reference count
				        matID = mat.GUID;

				        // update the texture and normal maps
				        if ( mat.BaseTexture != null )
				        {
					        texID = mat.BaseTexture.GUID;
				        }
				        if ( mat.NormalMap != null )
				        {
					        nrmID = mat.NormalMap.GUID;
				        }
				        stringID = mat.NameGUID;
				        alreadyLoaded = true;
				        return mat;
			        }
		        }

		        //-----------------------------------------------------------
		        // create a new material since not already loaded
		        String type = br.ReadString();
		        mat = SceneManager.CreateMaterial( type );
		        if ( mat == null )
		        {
			        mat = SceneManager.CreateBaseMaterial();
			        if ( mat == null )
			        {
				        throw new Exception();
			        }
		        }
		        stringID = new Guid( br.ReadBytes( 16 ) );
		        mat.Name = br.ReadString();

		        //-----------------------------------------------------------
		        // read the common data flags
		        ushort data = br.ReadUInt16();

		        //-----------------------------------------------------------
		        // read the two sided data
		        mat.TwoSided = ( data & MaterialTwoSidedFlag ) != 0 ? true : false;
		        mat.IsReflective = ( data & MaterialReflectiveFlag ) != 0 ? true : false;
		        mat.ReflectionMap = ( data & MaterialReflectionMapFlag ) != 0 ? true : false;
		        mat.TextureModulation = ( data & MaterialTextureModulationFlag ) != 0 ? true : false;

		        //-----------------------------------------------------------
		        // read the color data
		        Color4 color = new Color4();
		        color.r = br.ReadByte() / 255.0;
		        color.g = br.ReadByte() / 255.0;
		        color.b = br.ReadByte() / 255.0;
		        color.a = 1.0;
		        mat.BaseColor = color;

		        // diffuse color intensity
		        double intensity = br.ReadByte();
		        intensity = (double) ( br.ReadByte() / 255.0 );
		        mat.DiffuseIntensity = intensity;

		        // read the specular color data
		        color = new Color4();
		        color.r = br.ReadByte() / 255.0;
		        color.g = br.ReadByte() / 255.0;
		        color.b = br.ReadByte() / 255.0;
		        color.a = 1.0;
		        mat.SpecularColor = color;

		        intensity = br.ReadByte() / 255.0;
		        double shiny = br.ReadByte() / 255.0;
		        mat.SpecularIntensity = intensity;
		        mat.Shininess = shiny;

		        // read the emissive color data
		        color = new Color4();
		        color.r = br.ReadByte() / 255.0;
		        color.g = br.ReadByte() / 255.0;
		        color.b = br.ReadByte() / 255.0;
		        color.a = 1.0;
		        mat.EmissiveColor = color;
		        double emissive = br.ReadByte() / 255.0;
		        mat.EmissiveIntensity = emissive;

		        //-----------------------------------------------------------
		        // read the transparency data
		        double transparency = br.ReadByte() / 255.0;
		        double refraction = br.ReadDouble();
		        mat.Transparency = transparency;
		        mat.Refraction = refraction;

		        //-----------------------------------------------------------
		        // read the texture and normal map guids
		        texID = new Guid( br.ReadBytes( 16 ) );
		        nrmID = new Guid( br.ReadBytes( 16 ) );
		        if ( ( data & MaterialTextureFlag ) == 0 )
		        {
			        texID = Guid.Empty;
		        }
		        if ( ( data & MaterialNormalMapFlag ) == 0 )
		        {
			        nrmID = Guid.Empty;
		        }
		        double gain = br.ReadDouble();
		        if ( ( data & MaterialNormalMapFlag ) != 0 )
		        {
			        mat.NormalMapGain = gain;
		        }

		        //-----------------------------------------------------------
		        // read extended chunk data
		        ushort chunk_size = br.ReadUInt16();
		        if ( chunk_size != 0 )
		        {
			        mat.ReadChunk( br.BaseStream, chunk_size );
		        }

		        //-----------------------------------------------------------
		        // close the chunk
		        theChunk.Close();

		        //-----------------------------------------------------------
		        // change the guid on-the-fly
		        if ( loadGuid )
		        {
			        mat.GUID = matID;
		        }

		        // success
		        return mat;
	        }
	        // on failure
	        catch
	        {
		        if ( mat != null )
		        {
			        mat.ReferenceCount--;
		        }
		        theChunk.Close();

		        matID = Guid.Empty;
		        texID = Guid.Empty;
		        nrmID = Guid.Empty;
		        stringID = Guid.Empty;
		        return null;
	        }
        }
        #endregion
        #region Texture Utility Methods	        
        /// <summary>
        /// Creates a new FileChunk object with the texture data.
        /// </summary>
        /// <param name="tex">Texture object (pixels cannot be NULL).</param>
        /// <param name="includeTextures">Embedding mode.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        public static FileChunk CreateTextureChunk( ITexture tex, FileEmbeddingType includeTextures )
        {
            return CreateTextureChunk( tex, includeTextures, FileTypeCategoryType.ANY );
        }

        /// <summary>
        /// Creates a new FileChunk object with the texture data.
        /// </summary>
        /// <param name="tex">Texture object (pixels cannot be NULL).</param>
        /// <param name="includeTextures">Flag to copy image data.</param>
        /// <param name="fileTypeCategory">Category used to resolve relative paths.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        public static FileChunk CreateTextureChunk( ITexture tex, FileEmbeddingType includeTextures, FileTypeCategoryType fileTypeCategory )
        {
	        if ( tex == null || tex.Pixels == null )
	        {
		        return null;
	        }

	        //----------------------------------------------
	        // see if should write the out the pixels
	        bool write_pixels = false;
	        if ( includeTextures == FileEmbeddingType.ALWAYS )
	        {
		        write_pixels = true;
	        }

	        //----------------------------------------------
	        // get the texture name
	        string path = tex.Name;
	        if ( path == null )
	        {
		        path = string.Empty;
	        }
	        else if ( path.Length > 0 )
	        {
		        // get the absolute path
		        try
		        {
			        // see if relative or absolute path
			        string filePath = null;
			        if ( PathListItem.IsRelativePath( tex.Name ) )
			        {
				        if( fileTypeCategory == FileTypeCategoryType.MODEL )
				        {
					        filePath = IOManager.IOCategories[ FileTypeCategoryType.MODEL ].DefaultPaths.GetAbsolutePath( tex.Name );
				        }
				        else if( fileTypeCategory == FileTypeCategoryType.TEXTURE )
				        {
					        filePath = IOManager.IOCategories[ FileTypeCategoryType.TEXTURE ].DefaultPaths.GetAbsolutePath( tex.Name );
				        }

				        if( fileTypeCategory == FileTypeCategoryType.ANY || filePath == null )
				        {
					        // check if the texture input path exists
					        filePath = IOManager.IORegistry[CyFileType.Texture].DefaultPaths.GetAbsolutePath( tex.Name );
				        }
			        }
			        else if ( File.Exists( tex.Name ) )
			        {
				        filePath = tex.Name;
			        }

			        // check if the file exists
			        bool fileExists = filePath != null;

			        switch ( includeTextures )
			        {
				        // if absolute and the file cannot be found, don't write
				        case FileEmbeddingType.ABSOLUTE:
					        if ( !fileExists )
					        {
						        return null;
					        }
					        break;

				        // include the texture up if doesn't exist
				        case FileEmbeddingType.MISSING:
				        case FileEmbeddingType.RELATIVE:
					        if ( !fileExists )
					        {
						        write_pixels = true;
					        }
					        break;
			        }
		        }
		        catch ( Exception ex )
		        {
			        Logging.Log( null, "CreateTextureChunk", ex.Message, LoggingType.ERROR );
		        }
	        }

	        //----------------------------------------------
	        // save image type: jpeg or png
	        string extension = ".jpg";
	        if ( tex.AlphaChannel )
	        {
		        if ( write_pixels )
		        {
			        extension = ".png";
		        }
	        }

	        //----------------------------------------------
	        // create the material chunk file
	        FileChunk chunk = null;
	        try
	        {
		        // create the Vertex chunk file
		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_TEXTURE );
		        BinaryWriter bw = chunk.OpenWrite();

		        // write the GUID of the texture
		        bw.Write( tex.GUID.ToByteArray() );

		        // write the name of the module
		        bw.Write( tex.Factory.Name );

		        // store the offset to to save the child data size later
		        long chunkstart = bw.BaseStream.Position;
		        bw.Write( (ushort) 0 );

		        // write the texture extended chunk size.
		        int size = tex.WriteChunk( bw.BaseStream );
		        if ( size > 0 )
		        {
			        // update with the scene node extended chunk size.
			        bw.BaseStream.Position = chunkstart;
			        bw.Write( (ushort) size );
			        bw.BaseStream.Position += (long) size;
		        }

		        // write the texture path (relative to the cygfile)
		        if ( path != null )
		        {
			        bw.Write( path );
		        }
		        else
		        {
			        bw.Write( "" );
		        }

		        // store the file extension used to decompress the pixels
		        bw.Write( (byte) extension[1] );
		        bw.Write( (byte) extension[2] );
		        bw.Write( (byte) extension[3] );
		        bw.Write( (byte) 32 );

		        // if writing pixels, create a compressed stream for the pixels
		        if ( write_pixels )
		        {
			        // open a memory stream
			        MemoryStream ms = new MemoryStream();

			        // write the net image to the chunk file.
			        SceneManager.WriteTexture( tex, ms, extension );

			        // write the pixels out to the chunk file.
			        bw.Write( ms.GetBuffer(), 0, (int) ms.Length );
		        }

		        // close the chunk file and return it
		        chunk.Close();
		        return chunk;
	        }
	        // on failure
	        catch
	        {
		        if ( chunk != null )
		        {
			        chunk.Close();
			        chunk.Dispose();
		        }
		        chunk = null;
		        return null;
	        }
        }

        /// <summary>
        /// Retrieves a scene node from the Texture chunk file
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <param name="texID">Output texture file id (used for updating).</param>
        /// <param name="loadGuid">TRUE to load Guid from file.</param>
        /// <param name="texFile">Pathname to the texture (if relative, valid only for the copy of the cygfile)</param>
        /// <returns>A new scene node on success or NULL on failure.</returns>
        public static ITexture DecodeTextureChunk( FileChunk theChunk, out Guid texID, bool loadGuid, out string texFile )
        {
	        ITexture texture = null;

	        // init output
	        texID = Guid.Empty;
	        texFile = String.Empty;
	        try
	        {
		        // unpack the header
		        BinaryReader br = theChunk.OpenRead();

		        // read the texture guid
		        texID = new Guid( br.ReadBytes( 16 ) );
		        if ( loadGuid )
		        {
			        texture = SceneManager.FindTexture( texID );
			        if ( texture != null )
			        {
				        // increment the reference count
				        texID = texture.GUID;
				        return texture;
			        }
		        }
		        //---------------------------------------------
		        // extract the texture
		        br.ReadString();

		        // read extended chunk data
		        ushort data_size = br.ReadUInt16();
		        long position = br.BaseStream.Position;
		        if ( data_size != 0 )
		        {
			        br.BaseStream.Position = position + data_size;
		        }

		        // check if the texture file exists
		        texFile = br.ReadString();

		        // read the needed extension type
		        string extension = ".";
		        for ( int i = 0; i < 4; ++i )
		        {
			        char x = (char) br.ReadByte();
			        if ( x == 0 || x == ' ' )
			        {
				        continue;
			        }
			        extension += x;
		        }

		        //---------------------------------------------
		        // reload the texture from a file if it exists
		        String fname = texFile;
		        if ( !String.IsNullOrEmpty( fname ) )
		        {
			        // convert relative path to absolute path (currently associated with the cygfile)
			        if ( PathListItem.IsRelativePath( texFile ) )
			        {
				        // convert relative path to absolute path
				        fname = IOManager.IORegistry[CyFileType.Texture].DefaultPaths.GetAbsolutePath( texFile );
			        }
			        // open the image texture file
			        try
			        {
				        // if missing, see if relative path with an associated texture folder...
				        bool file_exists = File.Exists( fname );
				        if ( !file_exists )
				        {
					        // get the context and try to reopen the file a second time (the last one worked!
					        SerializationContext context = Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Context.Context as SerializationContext;
					        if ( context != null )
					        {
						        IFileInfo info = context.Tag as IFileInfo;
						        if ( info != null )
						        {
							        // re-get the texture
							        texFile = info.FileName;

							        // convert relative path to absolute path
							        if ( PathListItem.IsRelativePath( texFile ) )
							        {
								        fname = IOManager.IORegistry[CyFileType.Texture].DefaultPaths.GetAbsolutePath( texFile );
							        }
							        else
							        {
								        fname = texFile;
							        }
						        }
					        }
				        }

				        // load the file from the image file on the disk
				        if ( File.Exists( fname ) )
				        {
					        texture = SceneManager.LoadTexture( fname );
				        }

			        }
			        // on failure, deal with it below
			        catch
			        {
				        texture = null;
			        }
		        }

		        // if still cannot find it, read in the embedded data
		        long count;
		        byte[] buffer;
		        MemoryStream ms;
		        long left_over;
		        if ( texture == null )
		        {
			        while ( texture == null )
			        {
				        count = br.BaseStream.Length - br.BaseStream.Position;
				        if ( count <= 0 )
				        {
					        break;
				        }
				        buffer = br.ReadBytes( (int) count );

				        // reopen the memory stream (we hope...)
				        ms = new MemoryStream( buffer );

				        // create the image file
				        texture = SceneManager.LoadTexture( ms, extension );
				        ms.Close();

				        if ( texture == null )
				        {
					        break;
				        }
			        }
		        }
		        else
		        {
			        // skip to the next position
			        left_over = br.BaseStream.Length - br.BaseStream.Position;
			        if ( left_over > 0 )
			        {
				        br.ReadBytes( (int) left_over );
			        }
		        }

		        // on success, try to create a matching texture state
		        if ( texture != null )
		        {
			        // just in case...
			        if ( !String.IsNullOrEmpty( texFile ) )
			        {
				        texture.Name = texFile;
			        }

			        // read in the extended chunk size
			        if ( data_size > 0 )
			        {
				        br.BaseStream.Position = position;
				        texture.ReadChunk( br.BaseStream, (int) data_size );
			        }

			        // update the texture guid
			        if ( loadGuid )
			        {
				        texture.GUID = texID;
			        }
			        else
			        {
				        texture.GUID = Guid.NewGuid();
			        }
		        }

		        // return the new texture
		        return texture;
	        }
	        // on failure
	        catch
	        {
		        if ( texture != null )
		        {
			        texture.ReferenceCount--;
		        }
		        return null;
	        }
	        finally
	        {
		        theChunk.Close();
	        }
        }

        /// <summary>
        /// Retrieves a scene node from the Texture chunk file
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <param name="texID">Output texture file id (used for updating).</param>
        /// <param name="loadGuid">TRUE to load Guid from file.</param>
        /// <returns>A new scene node on success or NULL on failure.</returns>
        public static ITexture DecodeTextureChunk( FileChunk theChunk, out Guid texID, bool loadGuid )
        {
	        String texFile;
	        return DecodeTextureChunk( theChunk, out texID, loadGuid, out texFile );
        }

        /// <summary>
        /// Retrieves a scene node from the Texture chunk file
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <returns>A new scene node on success or NULL on failure.</returns>
        public static ITexture DecodeTextureChunk( FileChunk theChunk )
        {
	        Guid objID;
	        return DecodeTextureChunk( theChunk, out objID, true );
        }

        /// <summary>
        /// Retrieves a scene node from the Texture chunk file
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <param name="texID">Output texture file id.</param>
        /// <returns>A new scene node on success or NULL on failure.</returns>
        public static ITexture DecodeTextureChunk( FileChunk theChunk, out Guid texID )
        {
	        return DecodeTextureChunk( theChunk, out texID, false );
        }
        #endregion
        #region CygFileInfo Utility Methods	        
        /// <summary>
        /// Creates a new FileChunk object with file user and machine data.
        /// </summary>
        /// <param name="info">Info descriptor.</param>
        /// <returns>New FileChunk or NULL on failure.</returns>
        public static FileChunk CreateInfoChunk( CygFileInfo info )
        {
	        if ( info == null )
	        {
		        return null;
	        }

	        // create the material chunk file
	        FileChunk chunk = null;
	        try
	        {
		        // unpack the header
		        MemoryStream ms = new MemoryStream();
		        BinaryWriter bw = new BinaryWriter( ms );

		        // first serialize the object into a memory stream
		        MemoryStream mm = new MemoryStream();
		        Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Serialize( mm, info );

		        // write out the binary data
		        bw.Write( (int) mm.Length );
		        bw.Write( mm.GetBuffer(), 0, (int) mm.Length );
		        mm.Close();

		        // close the chunk file
		        chunk = new FileChunk( BrivelinChunkIDs.CYG_CHUNK_ID_INFO, ms.ToArray() );

		        // close the memory stream
		        ms.Close();
	        }
	        catch ( Exception ex )
	        {
		        Logging.Log( null, "CreateInfoChunk", ex.Message, LoggingType.ERROR );
	        }
	        return chunk;
        }

        /// <summary>
        /// Retrieves a new file info descriptor from the file info chunk.
        /// </summary>
        /// <param name="theChunk">Input file chunk</param>
        /// <returns>A new file info object or NULL on failure.</returns>
        public static CygFileInfo DecodeInfoChunk( FileChunk theChunk )
        {
	        try
	        {
		        // unpack the header
		        BinaryReader br = theChunk.OpenRead();

		        // read the size of the data
		        int size = br.ReadInt32();

		        // read the data and turn it into a new memory stream
		        MemoryStream ms = new MemoryStream( br.ReadBytes( size ) );

		        // deserialize it from the memory stream
		        CygFileInfo info = (CygFileInfo) Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize( ms );

		        // close the memory stream
		        ms.Close();

		        // close the chunk
		        theChunk.Close();
		        return info;
	        }
	        // on failure
	        catch ( Exception ex )
	        {
		        Logging.Log( null, "DecodeInfoChunk", ex.Message, LoggingType.ERROR );
		        theChunk.Close();
		        return null;
	        }
        }
        #endregion
    }
}
