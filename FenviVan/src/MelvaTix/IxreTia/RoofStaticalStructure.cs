using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
#if !NCADNC
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using System.Text;
#endif

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.IxreTia
{
    public partial class RoofStaticalStructure
    {
        protected AECRoofElement roof = null;

        protected BaseObjectCollList constuctAgainList = null;

        static internal string purlinStr = null;
        static internal string purlinDoubleStr = null;
        static internal string jackrafterStr = null;

        public RoofStaticalStructure( AECRoofElement roof )
        {
            this.roof = roof;
            if (purlinStr == null)
                purlinStr = ResourceHelper.GetString("strJackrafter");
            if (purlinDoubleStr == null)
                purlinDoubleStr = ResourceHelper.GetString("strJackrafterDouble");
            if (jackrafterStr == null)
                jackrafterStr = ResourceHelper.GetString("strJackrafterValley");
        }

        RayXYZ ConstructStandardPurlin( Matrix34 mWorld, double length,
            int typ, int index, TemplatePurlin purlin, BaseRoofCrease crease)
        {
                // elimino las cumbreras
                if (crease.CreaseProperties.Data.Typ == eCreaseTyp.RIDGE)
                    return null;

                Matrix34 mPurAxis = Crease.GetPurAxisMatrix( purlin, crease.CreaseProperties.Data ) * mWorld;
                RoofStatics.PurlinInfo type = new RoofStatics.PurlinInfo( typ, mPurAxis, purlin, crease, index );
                return new RayXYZ( false, mPurAxis.Origin, mPurAxis.MultNormalNotNormalize( new Vector3( length, 0, 0 ) ), type );
        }

        RayXYZ GetPlumpLineAxisPurlin( Matrix34 mWorld, CyRoofEdge edge, TemplatePurlin purlin, BaseRoofCrease baseCrease )
        {
            try
            {
                Crease crease = baseCrease.CreaseProperties.Data;
                CyRoofEdgeInfo edgeInfo = edge.Info;
                CyRoofSurface roofSurfParent = edgeInfo.ParentSurface;
                CyRoofSurface roofSurfNeigh = edgeInfo.NeighbourSurface;
                // hallo los planos comunes a ambos faldones
                Matrix34 mLocalTest = Matrix34.FromTwoPoints( new Vector3( (Vector3)edge ), new Vector3( edge.P2 ) );
                Matrix34 mLocalTestInv = Matrix34.Invert( mLocalTest );
                PlanePN planeParentLocal = (new PlanePN( roofSurfParent.Points[0],
                    roofSurfParent.GetPolygonPlane().Normal ) * mLocalTestInv);
                PlanePN planeNeighLocal = (new PlanePN( roofSurfNeigh.Points[0],
                    roofSurfNeigh.GetPolygonPlane().Normal ) * mLocalTestInv);

                planeParentLocal.InParallelDisplace( -purlin.PlumbDis );
                planeNeighLocal.InParallelDisplace( -purlin.PlumbDis );

                RayXYZ rayLocal = RayXYZ.GetInterRay( planeParentLocal, planeNeighLocal );
                if ( rayLocal == null )
                    return null;
                rayLocal.Org.x = 0;

                Vector3 intPointLocal = null;
                Vector3 vectorPlumb = null;
                RayXYZ rayCenterLocal = null;

                // con el centro
                if ( purlin.Alignment == ePurlinAlignment.CENTER )
                {
                    intPointLocal = mLocalTest.MultNormalNotNormalize( rayLocal.Org );

                    PlanePN planeLocal = new PlanePN( new Vector3(), planeParentLocal.Normal );

                    PlanePN planeLateralNeighLocal = new PlanePN( new Vector3( 0, purlin.Size.x, 0 ), planeNeighLocal.Normal );
                    RayXYZ rayCent = RayXYZ.GetInterRay( planeLocal, planeLateralNeighLocal );
                    rayCent.Org.x = 0;
                    vectorPlumb = new Vector3( rayCent.Org );
                    if ( vectorPlumb.z < -0.0001 )
                        vectorPlumb *= -1;

                    vectorPlumb = mLocalTest.MultNormalNotNormalize( vectorPlumb );
                    rayCenterLocal = new RayXYZ( false, new Vector3( edge ) - vectorPlumb + intPointLocal,
                        new Vector3( edge.P2 - edge ), null );
                }
                else // localizacion media
                {
                    PlanePN planePlumbLocal = new PlanePN( 0, purlin.Size.x * 0.5, 0, 0, 1, 0 );

                    rayLocal = RayXYZ.GetInterRay( planeParentLocal, planePlumbLocal );
                    if ( rayLocal == null )
                        return null;

                    rayLocal.Trans( mLocalTest );

                    vectorPlumb = rayLocal.GetPlumbPoint( edge );
                    if ( vectorPlumb == null )
                        return null;

                    vectorPlumb = edge - vectorPlumb;

                    rayCenterLocal = new RayXYZ( false, new Vector3( edge ) - vectorPlumb,
                        new Vector3( edge.P2 - edge ), null );

                }


                const double tol = 0.15;
                double disNeighGenLine = 0;
                double disParGenLine = 0;
                CyRoofEdge edgePrev = edge.PrevEdge;
                CyRoofEdge edgeNext = edge.NextEdge;
                if ( ((Vector3)edgePrev) != null )
                {
                    if (edgePrev.Info.TypeID == (int)eRoofCreaseType.FoldLine ||
                        edgePrev.Info.TypeID == (int)eRoofCreaseType.Valley)
                        disParGenLine = tol;
                }
                if ( ((Vector3)edgeNext) != null )
                {
                    if (edgeNext.Info.TypeID == (int)eRoofCreaseType.FoldLine ||
                        edgeNext.Info.TypeID == (int)eRoofCreaseType.Valley )
                        disNeighGenLine = tol;
                }

                Vector3 direccion = Vector3.Normalize( rayCenterLocal.Dir );
                Vector3 dirPrev = direccion * disParGenLine;
                Vector3 dirNeigh = direccion * disNeighGenLine;
                rayCenterLocal.Org -= dirPrev;
                rayCenterLocal.Dir += dirPrev;
                rayCenterLocal.Dir += dirNeigh;

                Matrix34 mAxisPurlinLoc = null;
                if (Util.Abs(purlin.AngleX) > 1e-05)
                    mAxisPurlinLoc = Matrix34.Translation(0, -purlin.Size.x, 0) *
                        Matrix34.RotationX( purlin.AngleX - Math.PI / 2 ) * Matrix34.FromTwoPoints( rayCenterLocal.Org, rayCenterLocal.End ) *
                        Matrix34.Translation(0, 0, mWorld.Origin.z);
                else
                    mAxisPurlinLoc = Matrix34.Translation( 0, -purlin.Size.x, 0 ) *
                        Matrix34.FromTwoPoints( rayCenterLocal.Org, rayCenterLocal.End ) *
                        Matrix34.Translation(0,0, mWorld.Origin.z);
                RoofStatics.PurlinInfo type = new RoofStatics.PurlinInfo(
                    3, mAxisPurlinLoc, purlin, baseCrease );
                purlin.ParentCrease = (RoofCrease)crease;
                type.IsInsideSurface = true;
                rayCenterLocal.Org.CopyValuesFrom( mAxisPurlinLoc.Origin );
                rayCenterLocal.Tag = type;
                return rayCenterLocal;
            }
            catch ( Exception ex )
            {
                Logging.Log( this, ex );
                return null;
            }
        }

        bool FindCompleteIntersections( RayXYZ ray, BaseObjectCollList listBaseSurface,
            BaseObjectCollList listBaseOccults, ref Vector2List pointsList )
        {
            // Compruebo primero que interseca con la cresta
            try
            {
                RoofStatics.PurlinInfo typePurlin = ray.Tag as RoofStatics.PurlinInfo;
                bool lsIntCumbreras = FindCompleteIntersections( ray, listBaseSurface, ref pointsList, typePurlin.crease );
                if ( lsIntCumbreras )
                    return true;
                if ( listBaseOccults.Count > 1 )
                {
                    foreach ( IBaseObject baseObj in listBaseOccults )
                    {
                        BaseRoofCrease crease = (BaseRoofCrease)baseObj;
                        if ( !typePurlin.crease.Equals( crease ) )
                        {

                            lsIntCumbreras = FindCompleteIntersections( ray, listBaseSurface, ref pointsList, crease );
                            if ( lsIntCumbreras )
                                return true;
                        } 
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }

        bool FindCompleteIntersections( RayXYZ ray, BaseObjectCollList listBaseSurface, ref Vector2List pointsList,
            BaseRoofCrease crease )
        {
            try
            {
                pointsList.Clear();
                RayXYZ ray2d = new RayXYZ( ray.Org.x, ray.Org.y, ray.Dir.x, ray.Dir.y );
                const double tol = 0.0001;
                Vector3 newVector = new Vector3();
                double lambda1 = 0;
                double newLong = 0;
                Vector3List listInter = new Vector3List();
                foreach ( IBaseObject baseObj in listBaseSurface )
                {
                    BaseRoofSurface baseSurface = (BaseRoofSurface)baseObj;
                    CyRoofSurface roofSurface = baseSurface.RoofSurface;
                    if ( roofSurface == null )
                        continue;
                    if ( !( (AECElement)baseSurface ).Parent.Equals( crease ) )
                        continue;
                    
                    for ( int j = 0; j < roofSurface.PointCount; j++ )
                    {
                        CyRoofEdge edge1 = roofSurface.GetEdge(j);
                        int next = j + 1;
                        if ( next >= roofSurface.PointCount )
                            next = 0;
                        CyRoofEdge edge2 = roofSurface.GetEdge(next);
                        RayXYZ rayRoofEdge = 
                            new RayXYZ(edge1.x,edge1.y, edge2.x-edge1.x, edge2.y-edge1.y);
                        newVector = RayXYZ.InterSectionTwoRays(rayRoofEdge, ray2d, ref lambda1);
                        if (newVector != null)
                        {
                            if (lambda1 > -tol && lambda1 < rayRoofEdge.Dir.Length + tol)
                            {
                                newLong = RayXYZ.GetLambdaPlumb(ray2d, newVector);
                                newVector.z = newLong;
                                newVector.Tag = edge1;
                                listInter.Add(newVector);
                            }
                        }
                    }
                }
                AxisClipping .sortVector3DList( ref listInter );
                foreach (Vector3 vector in listInter)
                {
                    pointsList.Add(new Vector2(vector.x, vector.y, vector.Tag));
                }
                return (pointsList.Count > 1);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }

        void OrganizeIntersectionList( Matrix34 invMatrix, ref Vector2List points,
            out int min, out int max )
        {
            min = -1;
            max = -1;
            // Convert to local ray
            foreach (Vector2 vect  in points)
            {
                Vector2 vect2 = new Vector2(vect);
                vect.x = vect2.x * invMatrix[0, 0] + vect2.y * invMatrix[1, 0] +
                         invMatrix[3, 0];
                vect.y = vect2.x * invMatrix[0, 1] + vect2.y * invMatrix[1, 1] +
                         invMatrix[3, 1];
            }

            int n = points.Count;
            //
            // Sort pints list in incremental order
            //
            for (int gap = n / 2; gap > 0; gap /= 2)
            {
                for (int i = gap; i < n; i++)
                {
                    for (int j = i - gap; j >= 0 && points[j].x > points[j + gap].x;
                         j -= gap)
                    {
                        Object tag = points[j].Tag;
                        Vector2 aux = new Vector2(points[j]);
                        points[j].CopyValuesFrom(points[j + gap]);
                        points[j].Tag = points[j + gap].Tag;
                        points[j + gap].CopyValuesFrom(aux);
                        points[j + gap].Tag = tag;
                    }
                }
            }
            min = 0;
            max = n - 1;
        }

        void SetLengthLinesInvolved(bool begin, CyRoofEdge edge, RayXYZ ray)
        {
            if ( ( (Vector3)edge ) == null )
                return;
            double disSeek = 0;
            switch ( edge.Info.TypeID )
            {
                case ( int )eRoofCreaseType.CeilingPlane:
                case ( int )eRoofCreaseType.OccultLine:
                    disSeek = 0.1;
                    break;
                case ( int )eRoofCreaseType.FoldLine:
                case ( int )eRoofCreaseType.Valley:
                    disSeek = 0.1;
                    break;
                case ( int )eRoofCreaseType.Ridge:
                    break;
                case ( int )eRoofCreaseType.RidgeToHip:
                    break;
                case ( int )eRoofCreaseType.HidingLine:
                    break;
            }
            if ( disSeek > 0.0001 )
            {
                Vector3 dirAux = Vector3.Normalize( ray.Dir ) * disSeek;
                if ( begin )
                {
                    ray.Org -= dirAux;
                    ray.Dir += dirAux;
                }
                else
                {
                    ray.Dir += dirAux;
                }
            }
        }

        private RoofSection ReturnCreaseRoofSection( CyRoofSurface surface )
        {
            try
            {
                RoofCrease crease = surface.Crease.CreaseDataReference as RoofCrease;
                return crease.ParentSection;
            }
            catch
            {
                return null;
            }
        }

        bool JointPurlinIntersections( RayXYZArray purlinRaysArray )
        {
            try
            {
                double tolRaysExtDist = 0.25;
                double tolrRaysParalelDist = 0.001;
                double distRayIntPoint = 0;
                Vector3 intPoint = null;

                foreach ( RayXYZ ray in purlinRaysArray.Rays )
                {
                    RoofStatics.PurlinInfo typePurlinRay = ray.Tag as RoofStatics.PurlinInfo;
                    typePurlinRay.jointedAxisBegin = (typePurlinRay.jointedAxisEnd = null );
                    Vector2 localSizePurlin = typePurlinRay.purlin.Size;
                    double lastLambda = ray.Dir.Length;
                    foreach ( RayXYZ purlinRay in purlinRaysArray.Rays )
                    {
                        if ( ray.Equals( purlinRay ) )
                            continue;
                        RoofStatics.PurlinInfo  purlinType = purlinRay.Tag as RoofStatics.PurlinInfo;
                        Vector2 auxLocalSizePurlin = purlinType.purlin.Size;
                        if ( purlinRay.Org.z - auxLocalSizePurlin.y > ray.Org.z - tolrRaysParalelDist ||
                             purlinRay.Org.z + tolrRaysParalelDist < ray.Org.z- localSizePurlin.y)
                         continue;
                        intPoint = RayXYZ.InterSectionTwoRays( ray, purlinRay, ref distRayIntPoint );
                        if ( intPoint == null )
                            continue;
                        if ( distRayIntPoint < -tolRaysExtDist ||
                            distRayIntPoint > lastLambda + tolRaysExtDist )
                            continue;

                        double lambdaPoint = RayXYZ.GetLambdaPlumb( purlinRay, intPoint );
                        double mLastLambda = purlinRay.Dir.Length;
                        if ( lambdaPoint < -tolRaysExtDist ||
                            lambdaPoint > mLastLambda + tolRaysExtDist )
                            continue;

                        if (Math.Abs(distRayIntPoint - lastLambda) < 0.01)
                            continue;

                        double latLength1Loc = distRayIntPoint;
                        double latLength2Loc = lastLambda- distRayIntPoint;
                        Vector3 vectorLong = null;
                        CyRoofEdge crease = null;
                        NcNodeEdgeRefs extremeType = typePurlinRay.tag as NcNodeEdgeRefs;
                        if ( extremeType != null )
                        {
                            if ( latLength2Loc > latLength1Loc )
                            {
                                vectorLong = ray.End - intPoint;
                                crease = extremeType.mEdgeOnBegin;
                            }
                            else
                            {
                                vectorLong = intPoint - ray.Org;
                                crease = extremeType.mEdgeOnEnd;
                            }

                            double vectorLongLength = vectorLong.Length;
                            if ( vectorLongLength < 0.001 )
                                continue;
                            double auxSeekDist = tolRaysExtDist;
                            double dist = lastLambda - vectorLongLength;
                            if ( ((Vector3)crease) != null )
                            {
                                switch ( crease.Info.TypeID )
                                {
                                    case ( int )eRoofCreaseType.FoldLine:
                                    case ( int )eRoofCreaseType.CeilingPlane:
                                    case ( int )eRoofCreaseType.OccultLine:
                                        auxSeekDist = 0;
                                        try
                                        {
                                            RoofSection currentSection = purlinType.purlin.ParentCrease.ParentSection;
                                            RoofSection neighbourSection = ReturnCreaseRoofSection( crease.Info.NeighbourSurface );
                                            if ( currentSection.Equals( neighbourSection ) )
                                            {
                                                auxSeekDist = double.MaxValue;
                                            }
                                        }
                                        catch ( Exception ex )
                                        {
                                            Logging.Log( this, ex );
                                        }
                                        break;
                                }
                            }

                            if ( Math.Abs( dist ) > auxSeekDist )
                                continue;

                            if ( latLength2Loc > latLength1Loc)
                            {
                                ray.Org = new Vector3( intPoint );
                                ray.Dir = new Vector3( vectorLong );
                                typePurlinRay.jointedAxisBegin = purlinRay;
                            }
                            else
                            {
                                ray.Dir = intPoint - ray.Org;
                                typePurlinRay.jointedAxisEnd = purlinRay;
                            }
                        }
                    }
                }
                return true;
            }
            catch ( Exception ex )
            {
                Logging.Log( this, ex );
                return false;
            }
        }

        bool FillPurlinRaysArray( BaseRoofSection section, ref RayXYZArray produceRays )
        {
            // Obtengo el vector que determina la direccion de la seccion
            Line3 sectionLine = section.SectionProperties.Data.ReferenceEdge ;
            if ( sectionLine.Length < 1e-08 )
                return false;

            BaseObjectCollList listBaseSurface = section.FindChildren( typeof( BaseRoofSurface ), true, typeof( BaseDormerShape ) );

            // Obtengo la matriz de posicion de la seccion
            double xLongLine = sectionLine.p2.x - sectionLine.p1.x;
            double yLongLine = sectionLine.p2.y - sectionLine.p1.y;
            double newAngle = Util.Atan2( yLongLine, xLongLine );
            Matrix34 mWorld =
                Matrix34.RotationZ( -newAngle ) * Matrix34.Translation( sectionLine.p1.x,
                    sectionLine.p1.y, roof.GetLevelZ() );
            Matrix34 mWorldInv = Matrix34.Invert( mWorld );

            Section sectionData = section.SectionProperties.Data;
            RayXYZArray purlinRaysArray = new RayXYZArray();
            BaseObjectCollList ridges = section.FindChildren( typeof( BaseRoofCrease ), true, typeof( BaseDormerShape ) );
            for ( int index = 0; index < ridges.Count; index++ )
            {
                BaseRoofCrease ridge = (BaseRoofCrease)ridges[index];
                ridge.purlinRays = new RayXYZArray();
                Crease creaseData = ridge.CreaseProperties.Data;
                if (!creaseData.IsVerge)
                {
                    BaseObjectCollList ridgeSurfaces = ridge.FindChildren( typeof( BaseRoofSurface ), false );
                    if ( ridgeSurfaces.Count >= 1 )
                    {
                        if ( index == 0 )
                        {
                            // comienzo insertando la correa inferior
                            TemplatePurlin purlin = sectionData.InferiorPurlin;
                            if ( purlin != null && purlin.ToCreate && purlin.Size.x > 0.0001 && purlin.Size.y > 0.0001 )
                            {
                                RayXYZ ray = ConstructStandardPurlin( mWorld, sectionLine.Length, 1, 0, purlin, ridge );
                                if ( ray != null )
                                {
                                    ridge.purlinRays.Add( ray );
                                }
                            }
                        }

                        // y continuo con las posiciones intermedias
                        if ( creaseData.Purlins != null )
                        {
                            for ( int i = 0; i < creaseData.Purlins.Count; i++ )
                            {
                                TemplatePurlin purlin = creaseData.Purlins[i];
                                if ( purlin.ToCreate && purlin.Size.x > 0.0001 && purlin.Size.y > 0.0001 )
                                {
                                    RayXYZ ray = ConstructStandardPurlin( mWorld, sectionLine.Length, 2, i, purlin, ridge );
                                    if ( ray != null )
                                    {
                                        ridge.purlinRays.Add( ray );
                                    }
                                }
                            }
                        }

                        if ( index == ridges.Count - 1 )
                        {
                            if ( sectionData.RidgePurlin != null && sectionData.RidgePurlin.ToCreate &&
                                sectionData.RidgePurlin.Size.x > 0.0001 && sectionData.RidgePurlin.Size.y > 0.0001 )
                            {
                                CyRoofCrease cyRoofCrease = creaseData.CreaseReference as CyRoofCrease;
                                if ( cyRoofCrease != null )
                                {
                                    TemplatePurlinRidge purlin = new TemplatePurlinRidge( (RoofCrease)creaseData,
                                        ResourceHelper.GetString( "strRidgePurlin" ), 
                                        sectionData.RidgePurlin.PlumbDis, roof.MatRidgePurlin );
                                    foreach ( IBaseObject cB in ridgeSurfaces )
                                    {
                                        BaseRoofSurface auxBase = (BaseRoofSurface)cB;
                                        CyRoofSurface roofSurface = auxBase.RoofSurface;
                                        if ( roofSurface == null )
                                            continue;

                                        for ( int i = 0; i < roofSurface.EdgeCount; i++ )
                                        {
                                            CyRoofEdgeInfo edgeInfo = roofSurface.GetEdgeInfo(i);
                                            // Directamente en cumbrera seleccionamos las aristas del tipo 2
                                            if (edgeInfo != null && edgeInfo.IsActive &&
                                                edgeInfo.TypeID == ( int )eRoofCreaseType.Ridge)
                                            {
                                                    RayXYZ ray = GetPlumpLineAxisPurlin( mWorld,
                                                        roofSurface.GetEdge(i), sectionData.RidgePurlin, ridge);
                                                    if ( ray != null )
                                                    {    
                                                        ridge.purlinRays.Add( ray );
                                                    }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        purlinRaysArray.AddRange( ridge.purlinRays );
                    }
                }
            }

            //-----------------------------------------
            // comienzo calculando la recta exacta de correas, intersectando con cada una de las faldas.
            if ( listBaseSurface.Count > 0 )
            {
                RayXYZArray rayList = new RayXYZArray();
                foreach ( RayXYZ ray in purlinRaysArray.Rays )
                {
                    RoofStatics.PurlinInfo type = ray.Tag as RoofStatics.PurlinInfo;
                    if ( type.typ == 3 )
                        continue;
                    Vector3 dirNorm = Vector3.Normalize( ray.Dir ) * 10.0;
                    RayXYZ purlinRay = new RayXYZ( false, ray.Org - dirNorm, ray.Dir + dirNorm * 2, ray.Tag );

                    Vector2List auxPoints = new Vector2List();
                    if ( !FindCompleteIntersections( purlinRay, listBaseSurface, ridges, ref auxPoints ) )
                        continue;
                    if ( auxPoints.Count < 2 )
                        continue;

                    type.IsInsideSurface = true;

                    int min;
                    int max;
                    OrganizeIntersectionList( mWorldInv, ref auxPoints, out min,out max );
                    if (min < 0 || max < 0)
                        continue;
                    if (auxPoints.Count < 2)
                        continue;

                    CyRoofEdge edge1 = auxPoints[min].Tag as CyRoofEdge;
                    CyRoofEdge edge2 = auxPoints[min + 1].Tag as CyRoofEdge;
                    if ( ((Vector3)edge1) != null && ((Vector3)edge2) != null )
                    {
                        Vector3 vi1 = mWorld.MultPoint( new Vector3( auxPoints[min].x, auxPoints[min].y,
                            purlinRay.Org.z ) );
                        Vector3 vi2 = mWorld.MultPoint( new Vector3( auxPoints[min + 1].x, auxPoints[min + 1].y,
                            purlinRay.Org.z  ) );
                        ray.Org = vi1;
                        ray.Dir = vi2 - vi1;
                        type.tag = new NcNodeEdgeRefs( edge1, edge2 );

                        SetLengthLinesInvolved( true, edge1, ray );
                        SetLengthLinesInvolved( false, edge2, ray );

                        rayList.Add( ray );
                    }

                    for ( int k = 2; k < auxPoints.Count - 1; k += 2 )
                    {
                        Vector3 vi1 = mWorld.MultPoint( new Vector3( auxPoints[k].x, auxPoints[k].y,
                            purlinRay.Org.z ) );
                        Vector3 vi2 = mWorld.MultPoint( new Vector3( auxPoints[k+ 1].x, auxPoints[k + 1].y,
                            purlinRay.Org.z ) );
                        edge1 = auxPoints[k].Tag as CyRoofEdge;
                        edge2 = auxPoints[k+1].Tag as CyRoofEdge;

                        RoofStatics.PurlinInfo type2 = new RoofStatics.PurlinInfo( type );
                        type2.tag = new NcNodeEdgeRefs( edge1, edge2 );

                        RayXYZ ray2 = new RayXYZ( true, vi1, vi2, type2 );

                        SetLengthLinesInvolved( true, edge1, ray2 );
                        SetLengthLinesInvolved( false, edge2, ray2 );

                        rayList.Add( ray2 );
                        if ( type.crease != null)
                            type.crease.purlinRays.Add( ray2 );
                    }
                    
                }
                produceRays.AddRange( rayList );
            }

            return true;
        }

        void SimplifyPurlinRaysArray( RayXYZArray produceRays )
        {

            double auxParalelTol = 0;
            RayXYZArray arrayRemove = new RayXYZArray();
            for ( int i = 0; i < produceRays.Rays.Count; i++ )
            {
                RayXYZ ray1 = produceRays.Item(i);
                for ( int j = i + 1; j < produceRays.Rays.Count; j++ )
                {
                    if (RayXYZ.LineAboutLine( ray1, produceRays.Item( j ), 0.001, ref auxParalelTol ) )
                        arrayRemove.Add( produceRays.Item( j ) );
                }
            }
            if ( arrayRemove.Count > 0 )
            {
                foreach ( RayXYZ ray in arrayRemove.Rays )
                    produceRays.Rays.Remove(ray);
            }
        }

        void Execute894_PurlinClosestIntersectionOf( eRefPageTyp frontTyp, RayXYZ start,
            int methodTyp, RayXYZ end, ref bool isPurHole )
        {
            try
            {
                NcNode startNcNode = start.Org.Tag as NcNode;
                NcNode endNcNode = end.Org.Tag as NcNode;
                if ( startNcNode == null || endNcNode == null )
                    return;

                NcPage test = new NcPage( endNcNode, frontTyp, false );
                PlanePN refPlaneSide = test.GetPlaneXY( 0 );

                Vector3 orgVectAux = null;
                if ( methodTyp == 0 )
                    orgVectAux = start.Org - start.Dir;
                else
                    orgVectAux = start.End + start.Dir;

                if ( CncSaws.CNC_PlaceSaw( startNcNode, orgVectAux, refPlaneSide, null, 0, false ) != null )
                    isPurHole = true; 
            }
            catch ( Exception ex )
            {
                Logging.Log( this, ex );
            }
        }
    }
}
