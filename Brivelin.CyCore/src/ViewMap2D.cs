using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D; 
using System.Drawing.Printing; 
using System.Runtime.Serialization; 
using System.Security.Permissions;
using System.Threading;

using System.Windows.Forms;

using Brivelin.CyGUI.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections; 

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Settings;

using Brivelin.CyVisu.Public; 

namespace Brivelin.CyCore
{ 
	#region ViewMap2D
	/// <summary>
	/// This class represents a central object for every view, which is membered in a class derived from the base class <see cref="ViewFoil"/>. 
	/// </summary>
	public class ViewMap2D : ViewMapGeo
	{ 
		#region CoordTrans

		/// <summary>
		/// Provides the abilitiy of coordinate transformation between viewport coordinates and world coordinates (OCS). 
		/// </summary>
		/// <remarks>
		/// For further information to the general structure of the core's coordinate system, please refer to the 
		/// developer's guide.
		/// </remarks>
		[Serializable]
		public struct CoordTrans: ISerializable
		{
			#region Variables
 
			private const double zoomThresholdMinNormal = 0.1;

			private const double zoomThresholdMaxNormal = 100000.0;

			/// <summary>
			/// Both modes keep the same maximum; only the minimum scale changes, from 0.1 to 1E-6.
			/// </summary>
			private const double zoomThresholdMinPermissive = 1E-6;

			private const double zoomThresholdMaxPermissive = 100000.0;

			/// <summary>
			/// These are static, so the limits are shared by every CoordTrans. Setting
			/// ZoomThresholdPermissive on any one instance changes the range for all views.
			/// </summary>
			private static double zoomThresholdMin = zoomThresholdMinNormal; 
			private static double zoomThresholdMax = zoomThresholdMaxNormal;

			private double scaleX;

			private double scaleY; 

			private double offsetX;

			private double offsetY; 

			private bool zoomThresholdPermissive;

			#endregion

			/// <remarks/>
			public static readonly CoordTrans Empty;

			#region Constructor(s)

			/// <summary>
			/// 	<para>Creates an <strong>Instance</strong> of the <strong>CoordTrans</strong>.</para>
			/// </summary>
			/// <param name="viewRect">\referto{viewrect}</param>
			/// <param name="ocMin">\referto{ocmin}</param>
			/// <param name="ocMax">\referto{ocmax}</param>
			public CoordTrans(Rectangle viewRect, Vector3 ocMin, Vector3 ocMax): this() 
			{ 
 
				// The y scale is negative because device y grows downward while view y grows
				// upward. Construct overwrites all four values.
				this.scaleX = 1.0;
				this.scaleY = -1.0; 
				this.offsetX = 0.0;
				this.offsetY = 0.0; 

				this.zoomThresholdPermissive = false;

				Construct(viewRect, ocMin, ocMax);  
			}

			/// <summary>
			/// 	<para>Creates an <strong>Instance</strong> of the <strong>CoordTrans</strong>.</para>
			/// </summary>
			/// <param name="info">\referto{serializationInfo}</param>
			/// <param name="context">\referto{streamingContext}</param>
			public CoordTrans (SerializationInfo info, StreamingContext context): this() 
			{ 
				this.offsetX = (double)info.GetValue("OffsetX", typeof(double));    
				this.offsetY = (double)info.GetValue("OffsetY", typeof(double));
				this.scaleX = (double)info.GetValue("ScaleX", typeof(double));    
				this.scaleY = (double)info.GetValue("ScaleY", typeof(double)); 

				// GetObjectData does not store the permissive flag, so a deserialized transform
				// always starts with it false, while the static limits stay as they are.
				this.zoomThresholdPermissive = false;
			} 

			#endregion

			#region Methods

			/// <summary>
			/// 	<para>Initializes the member variable.</para>
			/// </summary>
			/// <param name="viewRect">\referto{viewrect}</param>
			/// <param name="ocMin">\referto{ocmin}</param>
			/// <param name="ocMax">\referto{ocmax}</param>
			public void Construct(Rectangle viewRect, Vector3 ocMin, Vector3 ocMax) 
			{
				double viewWidth = viewRect.Width;
				double viewHeight = viewRect.Height; 

				// A zero x extent makes the width ratio infinite, so a non-zero y extent decides
				// the scale.
				double spaceXAbs = Util.Abs(ocMax.x - ocMin.x);
				double spaceYAbs = Util.Abs(ocMax.y - ocMin.y); 

				// The smaller of the width and height ratios wins, so the whole range fits. View
				// 800x600 and range 200x100: 800/200 = 4, and 4*100 = 400 fits in 600, so 4 stays.
				// For a range of 100x200, 8*200 = 1600 exceeds 600, and the ratio becomes 600/200
				// = 3.
				double scaleRatio = viewWidth / spaceXAbs;

				//
				// apply new scale ratios
				//

				if(scaleRatio * spaceYAbs > viewHeight)
				{
					scaleRatio = viewHeight / spaceYAbs; 
				}

				//
				// determine new offset positions
				//

				double fieldMiddleX = ocMin.x + 0.5*(ocMax.x - ocMin.x); 
				double fieldMiddleY = ocMin.y + 0.5*(ocMax.y - ocMin.y);

				// Only the size of viewRect is used. Its location is ignored, so the mapping
				// always targets pixels counted from 0,0.
				double viewMiddleX = viewRect.Width/2.0; 
				double viewMiddleY = viewRect.Height/2.0; 

				this.scaleX = scaleRatio;
				this.scaleY = -scaleRatio; 
				// These put the middle of the range at the middle of the view. Range x 0..200,
				// ratio 4, width 800: offsetX = -400 + 400 = 0, so x 0 maps to pixel 0 and x 200
				// to pixel 800.
				this.offsetX = -fieldMiddleX * scaleRatio + viewMiddleX;
				this.offsetY = fieldMiddleY * scaleRatio + viewMiddleY; 
			}

			/// <summary>
			/// 	<para>Zooms out or in, specified by the <paramref name="zoomFactor"/>.</para>
			/// </summary>
			/// <param name="zoomFactor">\referto{zoomFactor}</param>
			/// <param name="viewRect">\referto{viewRect}</param>
			public bool ZoomFactor(double zoomFactor, Rectangle viewRect) 
			{ 
				//
				// get current middle point of viewport
				// in viewport coordinates (VPCS)
				//

				Vector2 center = DCtoViewManC(new Vector2(viewRect.Width/2.0, viewRect.Height/2.0));

				//
				// don't zoom out/in too much
				// (only if threshold is enabled)
				//

				if( Util.Abs(scaleX*zoomFactor) < zoomThresholdMin ||
					Util.Abs(scaleY*zoomFactor) < zoomThresholdMin || 
					Util.Abs(scaleX*zoomFactor) > zoomThresholdMax || 
					Util.Abs(scaleY*zoomFactor) > zoomThresholdMax)
				{ 
					User32Api.MessageBeep(0x30U); 
					return false;
				} 
				else
				{
					scaleX *= zoomFactor;
					scaleY *= zoomFactor; 
					offsetX = -center.x * scaleX + viewRect.Width/2.0;
					// scaleY is negative, so -scaleY is positive; this is the same offsetY formula
					// Construct uses.
					offsetY =  center.y * -scaleY + viewRect.Height/2.0; 
				}

				return true; 
			}

			/// <summary>
			/// 	<para>Pan by a relative amount of pixels in x-direction.</para>
			/// </summary>
			/// <param name="panStep">\referto{panStep}</param>
			public void PanStepX(int panStep) 
			{
				// Device x is x*scaleX + offsetX, so a positive step moves everything panStep
				// pixels left and brings content from the right into view.
				offsetX -= panStep; 
			}

			/// <summary>
			/// 	<para>Pan by a relative amount of pixels in y-direction.</para>
			/// </summary>
			/// <param name="panStep">\referto{panStep}</param>
			public void PanStepY(int panStep) 
			{
				offsetY -= panStep; 
			} 

			/// <summary>
			/// 	<para>Converts a <see cref="DC3"/> as <paramref name="pixPoint"/> to a <see cref="VPC3"/>.</para>
			/// </summary>
			/// <param name="pixPoint">\referto{pixPoint}</param>
			/// <returns>Returns a <see cref="VPC3"/>.</returns>
			public Vector2 DCtoViewManC(Point pixPoint)   
			{  
				// This is the inverse of ViewManCtoDC without rounding: (pixel - offset) / scale.
				// A default CoordTrans has zero scales, which make these reciprocals infinite.
				double oX = 1/scaleX;
				double oY = 1/scaleY; 

				double x = pixPoint.X*oX + -oX*offsetX;
				double y = pixPoint.Y*oY + -oY*offsetY;  

				return new Vector2(x, y); 
			} 

			/// <summary>
			/// 	<para>Converts a <see cref="DC3"/> as <paramref name="pixPoint"/> to a <see cref="VPC3"/>.</para>
			/// </summary>
			/// <param name="pixPoint">\referto{pixPoint}</param>
			/// <returns>Returns a <see cref="VPC3"/>.</returns>
			public Vector2 DCtoViewManC(Vector2 pixPoint)  
			{  
				double oX = 1/scaleX;
				double oY = 1/scaleY; 

				return new Vector2(pixPoint.x*oX + -oX*offsetX, pixPoint.y*oY + -oY*offsetY);
			}

			/// <summary>
			/// 	<para>\referto{ViewManc2DctwomtH}</para>
			/// </summary>
			/// <param name="ocPoint">\referto{ocPoint}</param>
			/// <returns>Returns a <see cref="DC3"/>.</returns>
			public Point ViewManCtoDC(Vector2 ocPoint)  
			{ 
				double x = ocPoint.x*scaleX + offsetX;
				double y = ocPoint.y*scaleY + offsetY; 

				// The result is rounded and clamped to -16384..16384, so points far outside the
				// view still give a bounded pixel. Everything beyond that range lands on its edge:
				// with scaleX 1000 and offset 0, x 100 gives 100000, which becomes 16384.
				return new Point(Util.Clamp(Util.RoundToInt(x), -16384, 16384), Util.Clamp(Util.RoundToInt(y), -16384, 16384));
			}

			/// <summary>
			/// 	<para>\referto{iserializableGOD}</para>
			/// </summary>
			/// <param name="info">\referto{serializationInfo}</param>
			/// <param name="context">\referto{streamingContext}</param>
			public void GetObjectData(SerializationInfo info, StreamingContext context) 
			{
				info.AddValue("OffsetX", offsetX);
				info.AddValue("OffsetY", offsetY); 
				info.AddValue("ScaleX", scaleX); 
				info.AddValue("ScaleY", scaleY); 
			} 
 
			#endregion 

			#region Properties

			/// <summary>
			/// 	<para>\referto{scaleX}</para>
			/// </summary>
			public double ScaleX 
			{ 
				get { return this.scaleX; }
			} 

			/// <summary>
			/// 	<para>\referto{scaleY}</para>
			/// </summary>
			public double ScaleY 
			{ 
				get { return this.scaleY; }
			}

			/// <summary>
			/// 	<para>\referto{offsetX}</para>
			/// </summary>
			public double OffsetX 
			{ 
				get { return this.offsetX;  }
			} 

			/// <summary>
			/// 	<para>\referto{offsetY}</para>
			/// </summary>
			public double OffsetY 
			{ 				
				get { return this.offsetY; } 
			}

			/// <summary>
			/// 	<para>\referto{zoomThresholdPermissive}</para>
			/// </summary>
			public bool ZoomThresholdPermissive
			{
				get
				{
					return zoomThresholdPermissive;
				}
				set
				{
					// The flag is stored per instance, but the limits it selects are static.
					zoomThresholdPermissive = value; 

					if(zoomThresholdPermissive)
					{
						zoomThresholdMin = zoomThresholdMinPermissive; 
						zoomThresholdMax = zoomThresholdMaxPermissive; 
					} 
					else
					{ 
						zoomThresholdMin = zoomThresholdMinNormal; 
						zoomThresholdMax = zoomThresholdMaxNormal; 
					}
				}
			}

			#endregion 
		}

		#endregion

		#region HookInformation

		/// <summary>
		/// Represents a class for storing hook information for hookable <see cref="BaseObject"/> in 2D views.
		/// </summary>
		public class HookInformation
		{
			/// <summary>
			/// A reference to the parent-count <see cref="ViewMap2D"/> instance.
			/// </summary>
			public ViewMap2D viewMap;
			/// <summary>
			/// A reference to the hookable <see cref="BaseObject"/>.
			/// </summary>
			public BaseObject baseObject;
			/// <summary>
			/// A reference to the hookable geometry data. The referenced geometry data must implement the <see cref="IGeo3D"/> interface.
			/// </summary>
			public IGeo3D geometry;
			/// <summary>
			/// This <see cref="Vector2List"/> contains the hook point coordinates of type <see cref="Vector2"/> in view coordinates (VPCS).
			/// </summary>
			public Vector2List hookPoints2D = new Vector2List(); 
  
			/// <summary>
			/// Creates a new instance and calculates the hook points of the <paramref name="geometry"/>.
			/// </summary>
			/// <param name="viewMap">\referto{viewMap}</param>
			/// <param name="baseObject">\referto{baseObject}</param>
			/// <param name="geometry">\referto{geometry}</param>
			public HookInformation(ViewMap2D viewMap, BaseObject baseObject, IGeo3D geometry)
			{
				if(viewMap == null)
				{
					throw new BaseArgumentNullException("viewMap"); 
				}

				if(baseObject == null)
				{ 
					throw new BaseArgumentNullException("baseObject");
				} 

				if(geometry == null) 
				{
					throw new BaseArgumentNullException("geometry"); 
				} 

				this.viewMap = viewMap;
				this.baseObject = baseObject; 
				this.geometry = geometry;

				CreateHookPoints();
			}

			private void CreateHookPoints() 
			{
				// Without a 2D view manager the list stays empty and no hook can be hit.
				ViewMan2D viewMan = viewMap.ViewMan2D;

				if(viewMan == null)
				{
					return;
				}  

				// Only the first matching geometry type is used; any other geometry gives no hook
				// points.
				Vector3 singlePoint = geometry as Vector3;

				if(singlePoint != null)
				{
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(singlePoint)));

					return;
				}

				Line3 line = geometry as Line3;

				if(line != null)
				{
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(line.p1))); 
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(line.p2)));

					return;
				}

				Rect3 rect = geometry as Rect3;

				if(rect != null)
				{
					Vector3 rightBottom = rect.RightBottom;

					// Eight points go around the rectangle, corners and edge midpoints, in the
					// order left-top, left, left-bottom, bottom, right-bottom, right, right-top,
					// top. Hook indices refer to this order.
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rect.leftTop))); 
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rect.leftTop.MidPoint(rect.leftBottom)))); 
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rect.leftBottom)));
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rect.leftBottom.MidPoint(rightBottom)))); 
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rightBottom)));
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rightBottom.MidPoint(rect.rightTop)))); 
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rect.rightTop))); 
					hookPoints2D.Add(new Vector2(viewMan.WCtoViewManC(rect.rightTop.MidPoint(rect.leftTop))));

					return; 
				}

				Poly3 poly = geometry as Poly3;

				if(poly != null) 
				{
					// There is one hook per polygon point, in point order.
					Poly3 viewPoly = viewMan.WCtoViewManC(poly); 

					foreach(Vector3 vector in viewPoly.Points)
					{ 
						hookPoints2D.Add(new Vector2(vector));
					} 
				} 
			}
		} 
		
		#endregion

		#region Variables

		/// <summary>
		/// This <see cref="Dictionary"/> maps hookable <see cref="BaseObject"/> instances to their <see cref="HookInformation"/>.
		/// </summary>
		protected Dictionary<BaseObject, ViewMap2D.HookInformation> objHookInfos = new Dictionary<BaseObject, ViewMap2D.HookInformation>();

		/// <summary>
		/// This <see cref="CoordTrans"/> contains coordinate transformation data for the current 2D viewport.
		/// </summary>
		protected CoordTrans coordTrans;

		/// <summary>
		/// The back buffer bitmap the content of the viewport is rendered into.
		/// </summary>
		protected internal Bitmap backBuffer;

		/// <summary>
		/// This <see cref="Graphics"/> instance is used for accessing the GDI+ functions. The used back buffer can be found in the 
		/// variable called <see cref="backBuffer"/>.
		/// </summary>
		protected internal Graphics backGraphics;

		/// <summary>
		/// The sender of the last delayed mouse down event.
		/// </summary>
		protected object mouseDownSender;

		/// <summary>
		/// The arguments of the last delayed mouse down event.
		/// </summary>
		protected MouseEventArgs mouseDownEventArgs;

		/// <summary>
		/// The sender of the last delayed mouse up event.
		/// </summary>
		protected object mouseUpSender;

		/// <summary>
		/// The arguments of the last delayed mouse up event.
		/// </summary>
		protected MouseEventArgs mouseUpEventArgs; 
 
		private Rectangle metafileRect = new Rectangle();
		private Matrix metafileRC1Matrix = new Matrix();
		private Matrix metafileRC3Matrix = new Matrix();
		/// <summary>
		/// Resolution of the printer's page that metafileRect is laid out in.
		/// </summary>
		private PointF printResolution;
		
		private bool isRenderingPrintPreview = false; 

		private BBox2 clipBox = null; 
				
		private readonly ViewMap2DRenderer renderThread;

		private Thread thread = null;

		/// <summary>
		/// These are Thread.Join timeouts in milliseconds, read from GlobalConfig once for the
		/// class.
		/// </summary>
		private static readonly int RenderDrawThreadJoinTimeOut = GlobalConfig.RenderDrawTimeOut;

		private static readonly int RenderDrawFastThreadJoinTimeOut = GlobalConfig.RenderDrawFastTimeOut;

		private static readonly int RenderAbortThreadJoinTimeOut = GlobalConfig.RenderAbortTimeOut;

		internal bool interactiveDrawing;

		#endregion
 
		#region Method(s) 

		/// <summary>
		///	<para>Initializes this instance.</para>
		/// </summary>
		/// <param name="view">\referto{view}</param>
		/// <param name="viewMan">\referto{viewMan}</param>
		public ViewMap2D(IView view, ViewMan2D viewMan) : base(view, viewMan) 
		{ 
			// The parameterless struct constructor leaves both scales at zero. Conversions give
			// usable values only after InitViewMap builds the transform.
			this.coordTrans = new CoordTrans();

			// Without a form, or with a zero-sized client area, there is no back buffer.
			// OnSizeChanged creates one once the area has a size.
			if(viewForm == null ||
				viewForm.ClientRectangle.Width == 0 || 
				viewForm.ClientRectangle.Height == 0)
			{
				this.backBuffer = null;  
				this.backGraphics = null;  
			}
			else
			{
				this.backBuffer = new Bitmap(viewForm.ClientRectangle.Width, viewForm.ClientRectangle.Height);
				this.backGraphics = Graphics.FromImage(backBuffer);  
			}

			this.renderThread = new ViewMap2DRenderer(this);
		} 

		/// <summary>
		///	<para>Initializes this instance.</para> 
		/// </summary>
		/// <param name="wcMin">\referto{zeroVal2}\referto{minVect}</param>
		/// <param name="wcMax">\referto{meaningfull2}\referto{maxVect}</param>
		public override void InitViewMap(Vector3 wcMin, Vector3 wcMax) 
		{
			Rectangle clientRectangle = viewForm.ClientRectangle; 

			Vector3 minVectViewManC = ((ViewMan2D)this.ViewMan).WCtoViewManC(wcMin); 
			Vector3 maxVectViewManC = ((ViewMan2D)this.ViewMan).WCtoViewManC(wcMax); 

			// In a section view the range can have almost no height, below 1E-05. The y range is
			// then replaced so it starts at the working plane's z and spans as much as the x
			// range: x extent 10 and plane z 2 give y from 2 to 12.
			if(ViewMan is ViewManSection && Util.Abs(maxVectViewManC.y - minVectViewManC.y) < 1E-05) 
			{
				double offsetX = Util.Abs(maxVectViewManC.x - minVectViewManC.x); 

				double minPlaneZ = this.WorkingPlane.PlanePoint.z;

				minVectViewManC.y = minPlaneZ; 
				maxVectViewManC.y = minPlaneZ + offsetX; 
			} 

			this.coordTrans.Construct(clientRectangle, minVectViewManC, maxVectViewManC); 
		} 

		/// <summary>
		///	<para>Converts a <see cref="DC3"/> as <paramref name="pixPoint"/> to a <see cref="WC3"/>.</para>  
		/// </summary>
		/// <param name="pixPoint">\referto{pixPoint}</param>
		/// <returns>Returns a <see cref="WC3"/>.</returns> 
		public override Vector3 DCtoWC(Point pixPoint) 
		{ 
			Vector3 viewManCPoint = new Vector3(this.coordTrans.DCtoViewManC(pixPoint));

			ViewMan2D viewMan2D = this.ViewMan2D;

			if(viewMan2D != null) 
			{
				return viewMan2D.ViewManCtoWC(viewManCPoint); 
			}
			else
			{
				// Without a 2D view manager the zero vector is returned, not an exception.
				return new Vector3(); 
			} 
		} 

		/// <summary>
		///	<para>Converts a <see cref="WC3"/> as <paramref name="worldPoint"/> to a <see cref="DC3"/>.</para>
		/// </summary>
		/// <param name="worldPoint">\referto{worldPoint}</param>
		/// <returns>Returns a <see cref="DC3"/>.</returns>
		public override Point WCtoDC(Vector3 worldPoint)
		{
			// Without a 2D view manager this maps the view origin.
			Vector3 viewManPoint = Vector3.zeroVector;

			ViewMan2D viewMan2D = this.ViewMan2D; 

			if(viewMan2D != null) 
			{ 
				viewManPoint = viewMan2D.WCtoViewManC(worldPoint); 
			}

			return this.coordTrans.ViewManCtoDC(new Vector2(viewManPoint.x, viewManPoint.y));
		} 
 		
		/// <summary>
		///	<para>Informs the view to be updated using the current <see cref="Graphics"/> object.</para>
		/// </summary>
		/// <param name="reason">\referto{reason}</param>
		/// <param name="viewMap">\referto{viewMap}</param>
		public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap) 
		{
			Control viewControl = ViewControl; 
			
			// Nothing happens for a missing or hidden control, whatever the reason.
			if(viewControl == null || viewControl.Visible == false)
			{
				return;
			}

			if(reason == ViewUpdateReason.InvalidateView)
			{
				// Invalidate followed by Update paints synchronously, so the view is current when
				// this returns.
				viewControl.Invalidate();
				viewControl.Update();

				return;
			}

			// Other reasons draw on a Graphics created for this call and disposed afterwards.
			using(Graphics graphics = viewControl.CreateGraphics())
			{
				UpdateView(reason, viewMap, graphics);
			}
		}

		/// <summary>
		///	<para>Informs the view to be updated using the specified <see cref="Graphics"/> object.</para>  
		/// </summary>
		/// <param name="reason">\referto{reason}</param> 
		/// <param name="viewMap">\referto{viewMap}</param>
		/// <param name="graphics">\referto{graphics}</param> 
		public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap, Graphics graphics)
		{
			switch(reason)
			{
				default: break;

				case ViewUpdateReason.ClearCursor: 
				{ 
					// The cursor is erased at most once until the cleared state is reset, so
					// repeated requests do not erase twice.
					if(this.IsCursorCleared == false)
					{
						this.ToolStack.ClearCursor(graphics, this); 

						cursorCleared = true;
					}

					break; 
				} 

				case ViewUpdateReason.ReplaceCursor:
				{ 
					this.ToolStack.ReplaceCursor(graphics, this); 

					break;
				}

				case ViewUpdateReason.DrawCursor:
				{ 
					this.ToolStack.DrawCursor(graphics, this); 
					break;
				}

				case ViewUpdateReason.DrawOldCursor:
				{
					this.ToolStack.DrawOldCursor(graphics, this);
					break;
				}

				case ViewUpdateReason.RedrawAllObjects:
				{
					// Objects are re-inserted before the invalidate. That invalidate goes through
					// the first overload and is skipped for a hidden control.
					this.ViewMan2D.ReInsertAllObjects(); 
 
					UpdateView(ViewUpdateReason.InvalidateView, viewMap); 
					
					break; 
				}

				// InvalidateView is acted on only by the overload without a Graphics.
				case ViewUpdateReason.InvalidateView:
				{
					break;
				}
			}
		}

		/// <summary>
		/// The page's printable area; Mono reports none, and the whole paper of the printer is
		/// printable then (no hard margins). Without a printer it stays empty.
		/// </summary>
		public static RectangleF GetPrintableArea(PageSettings pageSettings)
		{
			RectangleF printRect = pageSettings.PrintableArea;
			if(printRect.IsEmpty && pageSettings.PrinterSettings.IsValid)
				printRect = new RectangleF(0, 0, pageSettings.PaperSize.Width, pageSettings.PaperSize.Height);
			return printRect;
		}

		/// <summary>
		///	<para>Prepares printing of the 2D view and tells the printer to print the 2D view.</para>
		/// </summary>
		public override void Print()
		{
			Brivelin.CyCore.Printing.PrintDocument printDocument = Application.PrintDocument;

			if(printDocument == null)
			{ 
				return;
			}

			if(printDocument.ShowPageSetup(true) == false) 
			{
				return;
			}

			PageSettings pageSettings = printDocument.DefaultPageSettings;

			if(pageSettings == null)
			{
				return; 
			}
				 
			RectangleF printRect = GetPrintableArea(pageSettings);

			// In landscape, an area that is still taller than wide has its width and height
			// swapped.
			if(pageSettings.Landscape == true && printRect.Width < printRect.Height)
			{
				float width = printRect.Width;
				printRect.Width = printRect.Height;
				printRect.Height = width;
			}

			// PrintableArea and Margins are in hundredths of an inch. The area is moved by the
			// left and top margins and shrunk by both margins on each axis.
			printRect.Offset(pageSettings.Margins.Left, pageSettings.Margins.Top);
			printRect.Width -= pageSettings.Margins.Left + pageSettings.Margins.Right;
			printRect.Height -= pageSettings.Margins.Top + pageSettings.Margins.Bottom;

			double viewPortHeightMM = 0.0;
			double viewPortWidthMM = 0.0;

			BBox2 drawingRect = GetOverallRect(); 

			if(drawingRect.IsEmpty == false) 
			{
				// Drawing size in page millimetres is extent / Scale * 1000, so a drawing 5 units
				// wide at Scale 100 is 50 mm.
				viewPortHeightMM = drawingRect.Height / ((ViewMan2D)this.ViewMan).Scale * 1000.0;
				viewPortWidthMM = drawingRect.Width / ((ViewMan2D)this.ViewMan).Scale * 1000.0;
			}

			// get printable size in mm
 
			double halfPrintRectHeightMM = printRect.Height/100.0*2.54*10.0; 
			double halfPrintRectWidthMM = printRect.Width/100.0*2.54*10.0;

			// Only a drawing that exceeds the printable area by more than 0.5 mm on some axis lets
			// the user pick a page-sized area first; anything smaller prints at once.
			if(viewPortHeightMM - halfPrintRectHeightMM > 0.5 || viewPortWidthMM - halfPrintRectWidthMM > 0.5)
			{
				// limit printable area

				double webX = halfPrintRectWidthMM/1000.0 * ((ViewMan2D)this.ViewMan).Scale;
				double webY = halfPrintRectHeightMM/1000.0 * ((ViewMan2D)this.ViewMan).Scale;

				Vector2 min = new Vector2(); 
				Vector2 max = new Vector2();

				min.x = -webX/2.0;
				min.y = -webY/2.0;

				max.x = webX/2.0; 
				max.y = webY/2.0; 

				Vector2 zeroVal = WCtoViewManC2D(new Vector3(0.0, 0.0, 0.0));   

				// The area is centred on the view position of the world origin.
				min.Translate(zeroVal);
				max.Translate(zeroVal);

				ToolPrintArea tool = new ToolPrintArea(view.Document, activeFoil, min, max); 
				this.ToolStack.Push(tool, true); 
			}
			else
			{
				// print all
 
				printDocument.PrintView(this);
			}
		} 
		#endregion
		#region IViewMap

		/// <summary>
		///	<para>Updates all. Is triggered by the <strong>OnPaint</strong> event.</para>
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{paintEventArguments}</param>
		public override void OnPaint(object sender, PaintEventArgs e)
		{ 
			// While printing, the existing back buffer is shown without starting a render.
			if(Application.IsPrinting)
			{
				Repaint(e.Graphics);

				return; 
			}
 
			// A render still running from an earlier paint is stopped before the buffer and its
			// Graphics are used again.
			RenderThreadStop();

			if(backGraphics == null || backBuffer == null) 
			{
				return;
			}

			Region toolTipClipRgn = e.Graphics.Clip;

			lock(backGraphics)
			{
				try
				{
					// The clip limits the render to the invalid part of the window; the rest of
					// the buffer keeps its content.
					backGraphics.Clip = new Region(e.ClipRectangle);
					renderThread.Initialize(backGraphics, e.ClipRectangle);
 
					thread = new Thread(new ThreadStart(renderThread.Render));
					thread.Start();

					// Interactive drawing waits for the shorter timeout. A render still alive
					// afterwards is aborted, and whatever it drew so far is what gets shown.
					if(interactiveDrawing == true)
					{
						thread.Join(RenderDrawFastThreadJoinTimeOut);
					}
					else
					{
						thread.Join(RenderDrawThreadJoinTimeOut);
					}

					if(thread.IsAlive)
					{ 
						thread.Abort();
					} 
				}
				finally
				{
					// This runs even if starting or joining throws, so the buffer always reaches
					// the screen.
					backGraphics.Clip = toolTipClipRgn;
					e.Graphics.DrawImageUnscaled(backBuffer, 0, 0);
				}
			}
			
			// Copying the buffer painted over the cursor, so the cursor is drawn again unless it
			// is currently cleared.
			if(this.IsCursorCleared == false)
			{
				UpdateView(ViewUpdateReason.DrawOldCursor, null, e.Graphics);
			}
		}

		/// <summary>
		///	<para>Updates all. Is only triggered by the <strong>OnSizeChanged</strong> event.</para> 
		/// </summary>
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param>
		public override void OnSizeChanged(object sender, EventArgs e)
		{
			if(viewForm == null)
			{
				return;
			}
			 
			// The render thread draws into the buffer, so it is stopped before that buffer can be
			// disposed.
			RenderThreadStop();
 
			if(backBuffer != null)
			{ 
				// At the same size, the buffer and its content are kept.
				if(backBuffer.Width == viewForm.ClientRectangle.Width && backBuffer.Height == viewForm.ClientRectangle.Height)
					{
						return;
					}else
					{

						if(backGraphics != null) 
						{
							backGraphics.Dispose();
						}
 
						backBuffer.Dispose(); 
					}
			} 

			// A zero-sized area leaves no buffer; the old one has already been disposed by this
			// point.
			if(viewForm.ClientRectangle.Width == 0 || viewForm.ClientRectangle.Height == 0) 
			{
				this.backBuffer = null; 
				this.backGraphics = null;
				return; 
			}
				
			this.backBuffer = new Bitmap(viewForm.ClientRectangle.Width, viewForm.ClientRectangle.Height); 
			this.backGraphics = Graphics.FromImage(backBuffer); 
 
			// The new buffer is empty; Invalidate followed by Update fills it at once.
			viewForm.Invalidate();
			viewForm.Update();
		}

		/// <summary>
		///	<para>Sets all to null reference. Is only triggered by the <strong>OnClosed</strong> event.</para>
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param> 
		public override void OnClosed(object sender, EventArgs e)
		{ 
			// The render thread is stopped first, so no render draws into a disposed buffer.
			RenderThreadStop();
				
			base.OnClosed(sender, e); 
		
			if(backBuffer != null)
			{ 
				backBuffer.Dispose();
			}

			if(backGraphics != null) 
			{
				backGraphics.Dispose(); 
			}
 
			backBuffer = null;
			backGraphics = null; 
		} 
 
		/// <summary> 
		///	<para>Has no functionality. Is only used by the base class.</para>
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param> 
		public override void OnActivated(object sender, EventArgs e)
		{
			base.OnActivated(sender, e); 
		}

		/// <summary> 
		/// 	<para>Has no functionality. Is only used by the base class.</para>
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param> 			 
		public override void OnDeactivated(object sender, EventArgs e) 
		{
			base.OnDeactivated(sender, e); 
		}

		/// <summary> 
		///	<para>Provides the functionality to click and set objects.</para> 
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param> 
		public virtual void OnViewClick(object sender, MouseEventArgs e) 
		{
			ToolStack toolStack = this.ToolStack;

			if(toolStack != null)
			{
				// Hooks are only hit-tested while no tool is active.
				if(toolStack.IsEmpty == true)
				{ 
					Vector2 mousePos2D = DCtoViewManC(new Point(e.X, e.Y));

					HookInformation tempHookInfo; 
					int hookIndex;

					if(HookHitTest(mousePos2D, out tempHookInfo, out hookIndex))
					{   
						if(tempHookInfo != null) 
						{
							BaseObject reshapeObject = tempHookInfo.baseObject;

							// Any button on a hook of an object whose points can be moved ends
							// here without reaching base.OnMouseDown. Only the left button starts
							// ToolReshapeObject, with the hook index picking the point.
							if(reshapeObject is IReshapeable && ((IReshapeable)reshapeObject).IsModifiableBy(ReshapeModifications.PointTranslation) == true)
							{
								if(e.Button == MouseButtons.Left)
								{ 
									Tool tool = new ToolReshapeObject(reshapeObject.Document, reshapeObject.Foil, tempHookInfo, hookIndex, ResourceHelper.GetString("strUndoPointManipulation"));
									reshapeObject.Document.ToolStack.Push(tool, true); 
								}

								return; 
							} 
						}
					} 
				}
			} 

			// Clicks that hit no usable hook go on as an ordinary mouse down.
			base.OnMouseDown(sender, e); 
		}

		/// <summary>
		///	<para>Looks for <see cref="BaseObject"/> under the cursor.</para>  
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{mouseEventArgs}</param> 
		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			ToolStack toolStack = this.ToolStack;  
			
			if(!toolStack.IsEmpty) 
			{
				base.OnMouseMove(sender, e); 

				return; 
			}
								
			// After a press, movement under 3 pixels is ignored, so a shaky click does not start a
			// drag. An offset of 2,2 is 2.83 pixels and is ignored.
			if(dragStarting == true) 
			{
				int x = e.X - mousePos.X;
				int y = e.Y - mousePos.Y;

				double dist = Math.Sqrt(x*x + y*y);

				if(dist < 3.0) 
				{
					return;
				}
				
				dragStarting = false; 
			} 	 
 
			// A left-button drag stops the click timer, so the held-back mouse down is handled
			// here and not by OnFormTimer.
			if(e.Button == MouseButtons.Left && view.FormTimer != null) 
			{
				view.FormTimer.Stop(); 

				bool selectedObjectSelected = false;

				// The drag counts as starting on the selection only if one of the selected objects
				// is under the cursor.
				if(toolStack.Document.SelectedObjects.Count > 0) 
				{
					BaseObjectCollList bObjectCollList = ObjectsUnderCursor(new Point(e.X, e.Y), new ObjectDetectionArgs()); 

					if(bObjectCollList != null)
					{
						foreach(IBaseObject bObject in toolStack.Document.SelectedObjects) 
						{ 
							if(bObjectCollList.Contains(bObject) == true) 
							{
								selectedObjectSelected = true;
								break;
							}
						}
					} 
				}
 
				if(toolStack.IsEmpty && toolStack.Document != null && selectedObjectSelected != false) 
				{
					int mutableObjectsCount = 0; 
 
					BaseObject firstMutableBaseObject = null;
 
					// Only objects that can move along some axis count. A single one may supply
					// its own tool; otherwise ToolMove is used, finishing on mouse up.
					foreach(IBaseObject baseObject in toolStack.Document.SelectedObjects)
					{
						if(baseObject.IsMutableBy(Modifications.MoveX) == true || baseObject.IsMutableBy(Modifications.MoveY) == true || baseObject.IsMutableBy(Modifications.MoveZ) == true) 
						{
							mutableObjectsCount++; 

							if(firstMutableBaseObject == null)
							{
								firstMutableBaseObject = baseObject as BaseObject;  
							} 
						} 
					} 

					if(mutableObjectsCount > 0) 
					{
						Tool tool = null;

						if(mutableObjectsCount == 1 && firstMutableBaseObject != null) 
						{ 
							tool = firstMutableBaseObject.GetMutationTool(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ); 
						}

						if(tool == null) 
						{
							tool = new ToolMove(toolStack.Document, activeFoil, ToolMove.ToolMoveFlags.FinishOnMouseUp);
						}
 
						toolStack.Push(tool, true); 

						return; 
					} 
				} 
				else if(selectedObjectSelected == false)
				{
					// Dragging off the selection starts rectangle selection with the left button,
					// or rectangle selection with panning with the middle button. The stored mouse
					// down is then delivered through OnViewClick after the tool is pushed.
					if(toolStack.IsEmpty == true && this.mouseDownSender != null && this.mouseDownEventArgs != null)
					{ 
						if(mouseDownEventArgs.Button == MouseButtons.Left) 
						{
							toolStack.Push(new ToolSelect(view.Document, ToolSelect.BehaviourFlags.MultiSelect | ToolSelect.BehaviourFlags.RectSelect), true); 
						} 
						else if(mouseDownEventArgs.Button == MouseButtons.Middle) 
						{
							toolStack.Push(new ToolSelect(view.Document, ToolSelect.BehaviourFlags.RectSelect | ToolSelect.BehaviourFlags.PanMode), true);
						} 
 						
						OnViewClick(mouseDownSender, mouseDownEventArgs);
					}
					
					base.OnMouseMove(sender, e);
					 
					return; 
				} 
			}
			else
			{
				base.OnMouseMove(sender, e);
			} 
		}
 
		/// <summary>
		///	<para>Provides the functionality to look for <see cref="BaseObject"/> under the cursor.</para>
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{mouseEventArgs}</param> 
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{ 
			ToolStack toolStack = this.ToolStack;
		
			// A plain left click with no active tool is held back for the system double-click
			// time. OnFormTimer replays it, OnDoubleClick drops it, and a drag handles it in
			// OnMouseMove. Shift clicks and other buttons go through at once.
			if(toolStack.IsEmpty == true && e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Shift) != Keys.Shift) 
			{ 
				if(view.FormTimer != null) 
				{
					this.mouseDownSender = sender;
					this.mouseDownEventArgs = e;
 
					view.FormTimer.Interval = SystemInformation.DoubleClickTime;
					view.FormTimer.Start();
				} 
			} 
			else
			{
				OnViewClick(sender, e);
			}
 
			// This is the press position for the 3-pixel drag threshold in OnMouseMove.
			mousePos.X = e.X; 
			mousePos.Y = e.Y; 

			dragStarting = true; 
		}

		/// <summary>
		///	<para>Provides the handling of <strong>OnMouseUp</strong> events. Triggered by a <see cref="MouseEventArgs"/> instance.</para>   
		/// </summary>
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{mouseEventArgs}</param> 
		/// <param name="contextMenu">\referto{contextMenu}</param>
		public override void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
		{ 
			base.OnMouseUp(sender, e, contextMenu); 

			if(e.Button == MouseButtons.Right && contextMenu != null) 
			{
				if(view.Document.SelectedObjects.Count > 0)
				{
					contextMenu.MenuItems.Add("-");

					MenuItem menuItem = null;

					// 2D symbol - 3D object match check  

					bool symbol2dWithModel3dMatched = false;

					// This is offered only for exactly two selected objects, one BMeshObject and
					// one BSymbol, in either order.
					if(view.Document.SelectedObjects.Count == 2)
					{
						IBaseObject firstBObject = view.Document.SelectedObjects[0];
						IBaseObject secondBObject = view.Document.SelectedObjects[1];

						if(
							(firstBObject is BMeshObject && secondBObject is BSymbol) ||  
							(secondBObject is BMeshObject && firstBObject is BSymbol))
						{
							symbol2dWithModel3dMatched = true;
						} 
					}

					// add 'SetSymbol2DReplacement' command
 
					if(symbol2dWithModel3dMatched == true) 
					{
						menuItem = new MenuItem(ResourceHelper.GetString("mnuAddReplacement2D"), new EventHandler(OnCmdAddReplacement2D), Shortcut.None); 
						contextMenu.MenuItems.Add(menuItem);
					}

					// add 'SaveSelectionAsSymbol' command

					menuItem = new MenuItem(ResourceHelper.GetString("mnuSaveSelectionAsSymbol"), new EventHandler(OnCmdSaveSelectionAsSymbol), Shortcut.None);  
					contextMenu.MenuItems.Add(menuItem);

					// add reshape 2d commands
 
					if(view.Document.SelectedObjects.Count == 1) 
					{ 
						IReshapeable reshapeObject = view.Document.SelectedObjects[0] as IReshapeable;

						if(reshapeObject != null && reshapeObject.IsModifiableBy(ReshapeModifications.PointDeletion) == true)
						{ 
							menuItem = new MenuItem(ResourceHelper.GetString("mnuReshapePointDeletion"), new EventHandler(OnCmdReshapePointDeletion), Shortcut.None);
							contextMenu.MenuItems.Add(menuItem);
						} 
					
						if(reshapeObject != null && reshapeObject.IsModifiableBy(ReshapeModifications.PointInsertion) == true) 
						{
							menuItem = new MenuItem(ResourceHelper.GetString("mnuReshapePointInsertion"), new EventHandler(OnCmdReshapePointInsertion), Shortcut.None);
							contextMenu.MenuItems.Add(menuItem);
						}

						if(reshapeObject != null && reshapeObject.IsModifiableBy(ReshapeModifications.EdgeTranslation) == true)
						{ 
							menuItem = new MenuItem(ResourceHelper.GetString("mnuReshapeEdgeTranslation"), new EventHandler(this.OnCmdReshapeEdgeTranslation), Shortcut.None);
							contextMenu.MenuItems.Add(menuItem);
						}

						if(reshapeObject != null && reshapeObject.IsModifiableBy(ReshapeModifications.EdgesTranslation) == true)
						{ 
							menuItem = new MenuItem(ResourceHelper.GetString("mnuReshapeEdgesTranslation"), new EventHandler(OnCmdReshapeEdgesTranslation), Shortcut.None);
							contextMenu.MenuItems.Add(menuItem);
						}
					}
				}

				CompleteContextMenu(contextMenu);
			}

			ToolStack toolStack = this.ToolStack;  

			toolStack.OnMouseUp(sender, e, this, contextMenu);

			// If the click timer is still running, the mouse down has not been handled yet. The up
			// is then kept for OnFormTimer to replay after it; otherwise any stored up is dropped.
			if(view.FormTimer != null && view.FormTimer.Enabled == true) 
			{
				this.mouseUpSender = sender; 
				this.mouseUpEventArgs = e; 
			}	
			else
			{
				this.mouseUpSender = null;
				this.mouseUpEventArgs = null; 
			}
		} 
 
		/// <summary>
		///	<para>Stops the click timer and passes the event to the base class.</para> 
		/// </summary>
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param>
		public override void OnDoubleClick(object sender, EventArgs e) 
		{
			if(view.FormTimer != null) 
			{
				// Stopping the timer drops the held-back single click.
				view.FormTimer.Stop();
			} 

			base.OnDoubleClick(sender, e); 
		}
 
		/// <summary> 
		///	<para>Handles the delayed mouse down and mouse up events when the click timer elapses.</para>
		/// </summary> 
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{eventArgs}</param>
		public override void OnFormTimer(object sender, EventArgs e)
		{
			if(view.FormTimer != null) 
			{
				view.FormTimer.Stop(); 

				ToolStack toolStack = this.ToolStack; 

				// The stored down is replayed before the up to keep their order. The replayed up
				// carries no context menu, so no menu is built.
				if(this.mouseDownSender != null && this.mouseDownEventArgs != null) 
				{
					OnViewClick(mouseDownSender, mouseDownEventArgs);
				}

				if(this.mouseUpSender != null && this.mouseUpEventArgs != null) 
				{
					OnMouseUp(mouseUpSender, mouseUpEventArgs, (ContextMenu)null); 
				}  
			}
		} 

		/// <summary>
		///	<para>Renders the content of the viewport in the given graphics device.</para> 
		/// </summary>
		/// <param name="sender">\referto{objectSender}</param>
		/// <param name="e">\referto{printPageEventArgs}</param>
		public override void OnPrintPage(object sender, PrintPageEventArgs e) 
		{ 
			// Two passes share this handler. With isRenderingPrintPreview set, the preview branch
			// draws. Otherwise the print branch builds the transform, opens the preview and then
			// draws the page.
			if(e == null || e.Graphics == null)
			{ 
				return; 
			}

			// print preview
 
			if(isRenderingPrintPreview == true)
			{  
				GraphicsState transState = e.Graphics.Save();
 
				try 
				{
					e.Graphics.Transform = metafileRC3Matrix; 
					// A preview page of another resolution than the printer's (Mono draws it on a bitmap
					// of the paper in hundredths of an inch) gets the printer's page scaled onto it.
					if(e.Graphics.DpiX != printResolution.X)
						e.Graphics.ScaleTransform(e.Graphics.VisibleClipBounds.Width / e.PageBounds.Width * 100f / printResolution.X, e.Graphics.VisibleClipBounds.Height / e.PageBounds.Height * 100f / printResolution.Y, MatrixOrder.Append);
					e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
					e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
					e.Graphics.PageUnit = GraphicsUnit.Pixel;
					e.Graphics.SetClip(metafileRect);  

					DrawAll(e.Graphics, metafileRect);
 
					e.Graphics.Flush(FlushIntention.Flush); 
				}
				catch(Exception ex) 
				{ 
					Logging.Log(this, ex.Message + ex.StackTrace);
				}
				finally
				{
					e.Graphics.Restore(transState); 
				} 

				return; 
			}

			// print context

			GraphicsState state = e.Graphics.Save();
			// CoordTrans is a struct, so this is a copy of the screen transform, which the finally
			// block puts back.
			CoordTrans originalCoordTrans = this.coordTrans;
 
			metafileRect = new Rectangle(0,0,0,0);  
 
			try
			{ 
				int dpiX = (int)e.Graphics.DpiX;
				int dpiY = (int)e.Graphics.DpiY;
				printResolution = new PointF(dpiX, dpiY);

				RectangleF printRect = GetPrintableArea(e.PageSettings); 
  
				if(e.PageSettings.Landscape == true && printRect.Width < printRect.Height)
				{ 
					float width = printRect.Width;
					printRect.Width = printRect.Height;
					printRect.Height = width;
				}

				int printRectX = e.PageSettings.Margins.Left;
				int printRectY =  e.PageSettings.Margins.Top;  
					
				printRect.Offset(e.PageSettings.Margins.Left, e.PageSettings.Margins.Top); 
				printRect.Width -= e.PageSettings.Margins.Left + e.PageSettings.Margins.Right;
				printRect.Height -= e.PageSettings.Margins.Top + e.PageSettings.Margins.Bottom;
     
				double viewPortHeightMM = 0.0;
				double viewPortWidthMM = 0.0; 

				if(viewForm == null)
				{
					viewForm = view as Form; 
				} 

				BBox2 drawingRect = GetOverallRect(); 
				 
				if(drawingRect.IsEmpty == false)  
				{
					viewPortHeightMM = drawingRect.Height / ((ViewMan2D)this.ViewMan).Scale * 1000.0;
					viewPortWidthMM = drawingRect.Width / ((ViewMan2D)this.ViewMan).Scale * 1000.0; 
				}

				// get printable metafile size in mm
 
				double halfPrintRectHeightMM = printRect.Height/100.0*2.54*10.0; 
				double halfPrintRectWidthMM = printRect.Width/100.0*2.54*10.0;

				// Millimetres to device pixels: mm / 25.4 * dpi, so 203.2 mm at 600 dpi gives 4800
				// pixels. The value built from the printable width and dpiX becomes the width of
				// metafileRect below, and the value from the height and dpiY becomes its height.
				int halfPrintRectWidthPixel = (int)((halfPrintRectHeightMM / 25.4) * dpiY); 
				int halfPrintRectHeightPixel = (int)((halfPrintRectWidthMM / 25.4) * dpiX);

				int leftPrintRectPixel = (int)((printRect.Left / 100.0) * dpiX); 
				int topPrintRectPixel = (int)((printRect.Top / 100.0) * dpiY);

				// store dimensions in image-based-value 

				this.metafileRect = new Rectangle(0, 0, halfPrintRectHeightPixel, halfPrintRectWidthPixel); 

				// viewmanc initialization

				double webX = halfPrintRectWidthMM/1000.0 * ((ViewMan2D)this.ViewMan).Scale;
				double webY = halfPrintRectHeightMM/1000.0 * ((ViewMan2D)this.ViewMan).Scale;

				Vector3 min = new Vector3(); 
				Vector3 max = new Vector3(); 
				
				// A drawing wider or taller than the page by more than 0.5 mm is not printed at
				// true scale. The area picked with ToolPrintArea is used only if its size still
				// equals the page size in view units, within 1E-05. Otherwise the whole drawing is
				// fitted onto the page, which shrinks it.
				if(viewPortHeightMM - halfPrintRectHeightMM > 0.5 || viewPortWidthMM - halfPrintRectWidthMM > 0.5)
				{ 
					// cut printing area to the specifed printer size

					BBox2 printArea = Application.PrintDocument.PrintArea;

					if(printArea == null || Util.Abs(printArea.Height - webY) > 1E-05 || Util.Abs(printArea.Width - webX) > 1E-05) 
					{
						min.x = drawingRect.min.x;
						min.y = drawingRect.min.y;

						max.x = drawingRect.max.x;
						max.y = drawingRect.max.y;
					} 
					else
					{ 
						Vector2 zeroVal = WCtoViewManC2D(new Vector3(0.0, 0.0, 0.0));  
						// This subtracts the view position of the world origin, the inverse of the
						// translation Print applies before handing the area to ToolPrintArea.
						printArea.Translate(-zeroVal);

						min.x = printArea.min.x; 
						min.y = printArea.min.y;

						max.x = printArea.max.x; 
						max.y = printArea.max.y; 
					}
				}
				else 
				{ 
					// print everything

					if(drawingRect.IsEmpty == true)
					{ 
						min.x = -webX/2.0; 
						min.y = -webY/2.0;

						max.x = webX/2.0; 
						max.y = webY/2.0;
					} 
					else
					{ 
						Vector2 middle = drawingRect.GetCenter(); 

						min.x = middle.x - webX/2.0; 
						min.y = middle.y - webY/2.0;

						max.x = middle.x + webX/2.0; 
						max.y = middle.y + webY/2.0; 
					}
				}
 
				// Until the finally block restores originalCoordTrans, every conversion in this
				// view maps the chosen area onto metafileRect. Construct fits that area uniformly
				// and centres it.
				this.coordTrans = new CoordTrans(metafileRect, min, max); 

				// generate matrix
  
				this.metafileRC1Matrix = new Matrix(); 

				// Margins are in hundredths of an inch, so dividing by 100 and multiplying by the
				// dpi gives pixels. A left margin of 100 at 600 dpi shifts the page by 600 pixels.
				// This matrix serves the real page. metafileRC3Matrix below is offset by the
				// printable area's left and top instead, and is used by the preview branch.
				this.metafileRC1Matrix.Translate((int)((printRectX/100.0) * dpiX), (int)((printRectY/100.0) * dpiY), MatrixOrder.Append);
				this.metafileRC3Matrix = new Matrix();
 
				this.metafileRC3Matrix.Translate((int)((leftPrintRectPixel)), (int)((topPrintRectPixel)), MatrixOrder.Append); 

				// enter rendering context

				e.Graphics.Transform = this.metafileRC1Matrix; 
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				e.Graphics.SmoothingMode = SmoothingMode.HighQuality; 
				e.Graphics.PageUnit = GraphicsUnit.Pixel;

				e.Graphics.SetClip(metafileRect);  
   
				// show print preview

				bool abortPrinting = false;
				// The preview prints the same document through its own controller and (under Mono)
				// leaves it there; this page and the end of the job go back to the printer's.
				PrintController printController = Application.MDIParent.PrintDocument.PrintController;

				try 
				{
					CustomPrintPreviewDialog printPreviewDialog = new CustomPrintPreviewDialog(); 
					printPreviewDialog.Document = Application.MDIParent.PrintDocument;  

					// While this flag is set, pages rendered by the preview dialog take the
					// preview branch above. That branch draws with metafileRC3Matrix, metafileRect
					// and the transform installed at 1434. The finally block clears the flag, so
					// the page that follows the dialog renders for real.
					this.isRenderingPrintPreview = true;

					// Closing the preview with anything but OK cancels this print job and skips
					// the drawing below.
					if(printPreviewDialog.ShowDialog() != DialogResult.OK) 
					{ 
						abortPrinting = true;
						e.Cancel = true; 
					} 
				}
				finally
				{
					this.isRenderingPrintPreview = false;
					Application.MDIParent.PrintDocument.PrintController = printController;
				}
 
				if(abortPrinting == false)
				{ 
					DrawAll(e.Graphics, metafileRect); 
					e.Graphics.Flush(FlushIntention.Flush);
				} 
			}
			finally
			{
				this.coordTrans = originalCoordTrans; 
 
				e.Graphics.Restore(state);
			} 
		}
				
		/// <summary>
		///	<para>\referto{snapCoordsGOD1hBU}</para> 
		/// </summary>
		/// <param name="point">\referto{point}</param>
		/// <param name="snapInfo">\referto{snapInfo}</param>
		/// <returns></returns>
		public override bool Snap(Vector3 point, SnapInfo snapInfo) 
		{
			if(point == null)  
			{
				throw new BaseArgumentNullException("point"); 
			} 

			if(snapInfo == null) 
			{
				throw new BaseArgumentNullException("snapInfo");
			}

			SnapSettings snapSettings = Application.Settings.Snap;  

			if(snapSettings.Enabled == false) 
			{ 
				return false;
			} 
			 
			ObjectDetectionArgs objectDetectionArgs = new ObjectDetectionArgs(snapSettings.SnapableObjects); 
 
			return Snap(point, snapInfo, objectDetectionArgs);
		} 
 		
		/// <summary>
		///	<para>\referto{snapCoordsGOD1hBU}</para>
		/// </summary>
		/// <remarks>
		/// <para>This is a method with overloads.</para>
		/// </remarks> 
		/// <param name="point">\referto{point}</param> 
		/// <param name="snapInfo">\referto{snapInfo}</param>  
		/// <param name="objectDetectionArgs">\referto{objectDetectionArgs}</param>
		/// <returns></returns> 
		protected virtual bool Snap(Vector3 point, SnapInfo snapInfo, ObjectDetectionArgs objectDetectionArgs) 
		{
			if(point == null)
			{
				throw new BaseArgumentNullException("point");
			}

			if(snapInfo == null) 
			{ 
				throw new BaseArgumentNullException("snapInfo"); 
			}
 
			GridSettings gridSettings = Application.Settings.Grid; 
			SnapSettings snapSettings = Application.Settings.Snap;

			if(snapSettings.Enabled == false)
			{ 
				return false;
			}

			if(objectDetectionArgs == null)
			{  
				objectDetectionArgs = new ObjectDetectionArgs(snapSettings.SnapableObjects);
			} 

			// The foil is cleared on the args even when the caller passed them in.
			objectDetectionArgs.ActiveFoil = null;  
  
			snapInfo.ViewMap = this; 
			snapInfo.Point2D = WCtoViewManC2D(point);
			
			Vector2 tempPntVPC = DCtoViewManC(new Point(0, 0));
			// The snap radius in pixels is turned into view units through the distance between two
			// device points that far apart. 10 pixels at scaleX 4 give 2.5.
			double radiusVPC = DCtoViewManC(new Point(snapSettings.SnapRadius, 0)).GetDistanceTo(tempPntVPC);
			
			// Only objects whose bounds meet this square around the point are examined.
			BBox2 radiusBBoxVPC = new BBox2(snapInfo.Point2D.x - radiusVPC, snapInfo.Point2D.y - radiusVPC, snapInfo.Point2D.x + radiusVPC, snapInfo.Point2D.y + radiusVPC); 
	
			bool hasGridSnapData = false;
			V2DObjectCollList v2DObjectCollList = null;  
       
			ViewMan2D viewMan2D = this.ViewMan2D; 

			if(viewMan2D != null)
			{
				v2DObjectCollList = viewMan2D.V2DObjectsIntersecting(this, radiusBBoxVPC, true);
			}

			if(v2DObjectCollList != null)
			{ 
				bool reservedPointSnapData = false; 

				Line2 hitLineVPC = new Line2(); 
 
				SnapDataList lineEndPointSnapDataListVPC = new SnapDataList();
				SnapDataList lineSnapDataListVPC = new SnapDataList(); 
				SnapDataList interSectionSnapDataListVPC = new SnapDataList();

				foreach(V2DObject v2DObject in v2DObjectCollList)
				{  
					// BGridRectangular objects are examined even when the detection filter rejects
					// their owner.
					if(!(v2DObject.Owner is BGridRectangular) && objectDetectionArgs.Matches(v2DObject.Owner) == false)
					{ 
						continue;
					} 

					// After a successful call, tempPntVPC is used as the hit point. A point hit
					// always counts for V2DPoint objects, and for other objects only with
					// SnapLineEndpoints on.
					if(v2DObject.SnapToPoint(this, snapInfo.Point2D, tempPntVPC, radiusVPC) == true && (v2DObject is V2DPoint || snapSettings.SnapLineEndpoints == true)) 
					{  
						reservedPointSnapData = true;

						SnapData snapDataVPC = new SnapData(snapInfo.Point2D.GetDistanceTo(tempPntVPC), tempPntVPC, SnapData.SnapType.Point); 
						snapDataVPC.SnapPointWC = ViewManC2DtoWC(tempPntVPC);

						snapDataVPC.SnapObject = v2DObject; 

						lineEndPointSnapDataListVPC.Add(snapDataVPC); 
					}
 
					if(snapSettings.SnapLines == true && v2DObject.SnapToLine(this, snapInfo.Point2D, hitLineVPC, tempPntVPC, radiusVPC) == true) 
					{
						reservedPointSnapData = true; 

						SnapData snapDataVPC = new SnapData(snapInfo.Point2D.GetDistanceTo(tempPntVPC), tempPntVPC, SnapData.SnapType.Line);
						snapDataVPC.SnapLine = new Line2(hitLineVPC);
						snapDataVPC.SnapPointWC = ViewManC2DtoWC(tempPntVPC); 

						snapDataVPC.SnapObject = v2DObject; 

						lineSnapDataListVPC.Add(snapDataVPC); 
					} 
				}

				if(reservedPointSnapData == true)
				{
					// Intersections are searched only with at least two line hits and
					// SnapLineEndpoints on.
					if(lineSnapDataListVPC.Count > 1 && snapSettings.SnapLineEndpoints == true)
					{
						bool foundIntersection = false;

						Vector2 intersectionPntVPC = new Vector2(); 
						Vector2 minIntersectionPntVPC = new Vector2();
 
						// This starts larger than any reachable distance, so the first accepted
						// intersection becomes the minimum.
						double minDistanceVPC = 1E+99; 

						// calculate line intersections
  
						foreach(SnapData snapData1 in lineSnapDataListVPC)
						{
							Line2 line1 = snapData1.SnapLine;

							if(line1 == null)
							{ 
								continue;
							} 
	
							// Every ordered pair is tested, so each pair of lines is tried in both
							// orders. A line comparing equal to line1 is skipped.
							foreach(SnapData snapData2 in lineSnapDataListVPC) 
							{
								Line2 line2 = snapData2.SnapLine; 

								if(line2 == null || line2 == line1)
								{
									continue; 
								}
 
								Line2.IntersectLineResult intersectResult = line1.IntersectLine(line2, intersectionPntVPC); 
 
								if(intersectResult == Line2.IntersectLineResult.NoIntersection)
								{ 
									continue;
								}
								
								// Collinear overlaps count only when both lines are infinite
								// V2DLine objects. A right touch needs the second line to be an
								// infinite V2DLine, and a left touch the first.
								if(intersectResult == Line2.IntersectLineResult.CollinearIntersection && !((snapData1.SnapObject is V2DLine && ((V2DLine)snapData1.SnapObject).Infinite == true) && (snapData2.SnapObject is V2DLine && ((V2DLine)snapData2.SnapObject).Infinite == true)))
								{ 
									continue; 
								}
 
								if(intersectResult == Line2.IntersectLineResult.RightTouchIntersection && !(snapData2.SnapObject is V2DLine && ((V2DLine)snapData2.SnapObject).Infinite == true))
								{ 
									continue; 
								}
								 
								if(intersectResult == Line2.IntersectLineResult.LeftTouchIntersection && !(snapData1.SnapObject is V2DLine && ((V2DLine)snapData1.SnapObject).Infinite == true))
								{ 
									continue;
								}
 
								// An intersection on an endpoint of a finite V2DLine is left out;
								// endpoint snapping reports such points.
								if(snapData1.SnapObject is V2DLine && ((V2DLine)snapData1.SnapObject).Infinite == false && (intersectionPntVPC.NearEqual(snapData1.SnapLine.p1) || intersectionPntVPC.NearEqual(snapData1.SnapLine.p2))) 
								{
									continue; 
								}

								if(snapData2.SnapObject is V2DLine && ((V2DLine)snapData2.SnapObject).Infinite == false && (intersectionPntVPC.NearEqual(snapData2.SnapLine.p1) || intersectionPntVPC.NearEqual(snapData2.SnapLine.p2)))
								{ 
									continue; 
								}
 
								double distance = snapInfo.Point2D.GetDistanceTo(intersectionPntVPC);

								// Only intersections inside the snap radius count, and the nearest
								// one is kept.
								if(distance > radiusVPC)
								{
									continue; 
								} 

								foundIntersection = true; 
 
								if(distance < minDistanceVPC) 
								{
									minDistanceVPC = distance; 
									minIntersectionPntVPC.CopyValuesFrom(intersectionPntVPC);
								}
							} 
						}

						if(foundIntersection == true) 
						{ 
							SnapData snapData3 = new SnapData(minDistanceVPC, minIntersectionPntVPC, SnapData.SnapType.Intersection);
							snapData3.SnapPointWC = ViewManC2DtoWC(minIntersectionPntVPC); 

							interSectionSnapDataListVPC.Add(snapData3);
						}
					} 
 
					lineSnapDataListVPC.Sort();
					lineEndPointSnapDataListVPC.Sort(); 
					interSectionSnapDataListVPC.Sort();

					// When both lists have entries, the first entry of the sorted endpoint list or
					// of the intersection list is added first, whichever has the smaller distance.
					// Ties go to the endpoint, and the added entry becomes snapInfo[0].
					if(lineEndPointSnapDataListVPC.Count > 0 && interSectionSnapDataListVPC.Count > 0) 
					{ 
						if(lineEndPointSnapDataListVPC[0].Distance <= interSectionSnapDataListVPC[0].Distance)
						{
							snapInfo.Add(lineEndPointSnapDataListVPC[0]);
							hasGridSnapData = true; 
						}
						else
						{ 
							snapInfo.Add(interSectionSnapDataListVPC[0]); 
							hasGridSnapData = true;
						} 
					}
					
					// After that, each list's first entry is appended in the order endpoint,
					// intersection, line.
					if(lineEndPointSnapDataListVPC.Count > 0)
					{ 
						snapInfo.Add(lineEndPointSnapDataListVPC[0]);  
						hasGridSnapData = true; 
					}

					if(interSectionSnapDataListVPC.Count > 0) 
					{
						snapInfo.Add(interSectionSnapDataListVPC[0]);
						hasGridSnapData = true;
					} 
 
					if(lineSnapDataListVPC.Count > 0)
					{ 
						snapInfo.Add(lineSnapDataListVPC[0]);
						hasGridSnapData = true;
					}
				}
			} 
 
			// Holding Control inverts the setting: the radial grid is used when enabled without
			// Control, or when disabled with Control held.
			bool useRadialGrid = (gridSettings.RadialGridEnabled && ((Control.ModifierKeys & Keys.Control) != Keys.Control)) || (!gridSettings.RadialGridEnabled && ((Control.ModifierKeys & Keys.Control) == Keys.Control));

			if(useRadialGrid == true) 
			{
				// find radial grid helper   
 
				Tool tool = ToolStack.Peek();

				// The radial grid needs a tool on the stack with a last transfer point. Its centre
				// is the tool's RefPoint when the tool is an IRefPointTool with one, otherwise
				// that transfer point.
				if(tool != null)
				{
					if(tool.LastTransferPoint != null) 
					{
						// set the drag point

						Vector3 lastTransDragPntOCS = null; 
 
						IRefPointTool iRefPntTool = tool as IRefPointTool;

						if(iRefPntTool != null)
						{
							lastTransDragPntOCS = iRefPntTool.RefPoint;
						} 

						if(lastTransDragPntOCS == null) 
						{ 
							lastTransDragPntOCS = this.ViewMan2D.WCtoViewManC(tool.LastTransferPoint);
						} 
						else
						{
							lastTransDragPntOCS = this.ViewMan2D.WCtoViewManC(lastTransDragPntOCS); 
						} 

						// find the closest hit

						Matrix4 translateMat = new Matrix4();
						translateMat.InitTranslated(lastTransDragPntOCS.x, lastTransDragPntOCS.y, lastTransDragPntOCS.z);

						Vector2 pnti = WCtoViewManC2D(point); 
							
						// With RadialProjectPoint, the first snap found above is projected onto
						// the grid instead of the raw point.
						if(gridSettings.RadialProjectPoint && snapInfo.Count > 0) 
						{
							pnti = snapInfo[0].SnapPoint; 
						} 

						V2DGridRadial transRadGrid = new V2DGridRadial(Application.RadialGrid);
						transRadGrid.Transform(translateMat); 

						Vector2 snapPtVPC;
						Line2 snapLineOCS;
						double snapDistOCS; 

						transRadGrid.SnapToClosestLine(this, pnti, out snapPtVPC, out snapLineOCS, out snapDistOCS); 
 
						if(snapPtVPC != null && snapLineOCS != null) 
						{
							hasGridSnapData = true; 
 
							if(snapInfo.Count > 0)
							{
								// check if there are other hits

								if(gridSettings.RadialProjectPoint == false && snapInfo[0].Distance < snapDistOCS) 
								{
									return hasGridSnapData;
								} 

								SnapData snapData = new SnapData(snapDistOCS, snapPtVPC, SnapData.SnapType.Line); 

								snapData.SnapLine = snapLineOCS;
								snapData.SnapObject = transRadGrid;
								snapData.SnapPointWC = ViewManC2DtoWC(snapPtVPC);

								snapInfo.Insert(0, snapData); 
							}
							else
							{ 
								SnapData snapData = new SnapData(snapDistOCS, snapPtVPC, SnapData.SnapType.Line); 

								snapData.SnapLine = snapLineOCS; 
								snapData.SnapObject = transRadGrid;
								snapData.SnapPointWC = ViewManC2DtoWC(snapPtVPC);
 
								snapInfo.Add(snapData);
							}
						}
					} 
				}
			} 
 
			// True when snapInfo received an object snap or a grid line was found.
			return hasGridSnapData;
		} 

		/// <summary>
		///	<para>\referto{selectByPointx3oqn0}</para>
		/// </summary>
		/// <param name="point">\referto{point}</param> 
		/// <param name="selectedObjects">\referto{selectionCollList}</param>
		/// <returns>\referto{returnSelectByPoint}</returns> 
		public override bool SelectByPoint(Vector3 point, SelectionList selectedObjects) 
		{ 
			if(point == null)
			{ 
				throw new BaseArgumentNullException("point");
			}

			if(selectedObjects == null)
			{ 
				throw new BaseArgumentNullException("selectedObjects"); 
			}

			// The radius is measured from the DC origin before tempPntVPC is reused for the picked
			// point. Swapping these lines would change the radius.
			Vector2 tempPntVPC = DCtoViewManC(new Point(0, 0));
			double radiusVPC = DCtoViewManC(new System.Drawing.Point(Application.Settings.Snap.SnapRadius, 0)).GetDistanceTo(tempPntVPC);
  			 
			tempPntVPC = WCtoViewManC2D(point); 
						
			ViewMan2D viewMan2D = this.ViewMan2D;

			if(viewMan2D != null) 
			{
				if(viewMan2D.SelectByPoint(this, tempPntVPC, selectedObjects, radiusVPC) == true)
				{
					return true;
				} 
			}

			return false; 
		}
 
		/// <summary>
		///	<para>\referto{selectByRect3oqn0}</para> 
		/// </summary>
		/// <param name="selectionRect">\referto{selectionRect}</param>
		/// <param name="selectedObjects">\referto{selectionCollList}</param>
		/// <returns>\referto{returnSelectByRect}</returns>
		public override bool SelectByRect(BBox2 selectionRect, SelectionList selectedObjects)
		{ 
			if((object)selectionRect == null)  
			{
				throw new BaseArgumentNullException("selectionRect"); 
			}

			if(selectedObjects == null)
			{
				throw new BaseArgumentNullException("selectedObjects"); 
			}

			ViewMan2D viewMan2D = this.ViewMan2D; 
			 
			if(viewMan2D != null)
			{ 
				if(viewMan2D.SelectByRect(this, selectionRect,  selectedObjects) == true)
				{ 
					return true;
				}
			}

			return false; 
		}

		/// <summary>
		///	<para>Returns an <see cref="BaseObjectCollList"/> containing all <see cref="BaseObject"/> instances under the mouse cursor.</para>
		/// </summary>
		/// <param name="point">\referto{point}</param> 
		/// <param name="args">\referto{objectdetectionArgs}</param>
		/// <returns>Returns an <see cref="BaseObjectCollList"/> containing all <see cref="BaseObject"/> instances under the mouse cursor.</returns>
        public override BaseObjectCollList ObjectsUnderCursor(Point point, ObjectDetectionArgs args)
        {
			ViewMan2D viewMan2D = this.ViewMan2D;

			if(viewMan2D != null) 
			{ 
				return viewMan2D.ObjectsUnderCursor(this, point, args);
			} 

			return null; 
        } 

		/// <summary>
		///	<para>Returns a <see cref="BaseObjectCollList"/> containing all <see cref="BaseObject"/> instances under the mouse cursor.</para>
		/// </summary>
		/// <param name="point">\referto{point}</param> 
		/// <param name="args">\referto{objectdetectionArgs}</param>
		/// <returns>Returns a <see cref="BaseObjectCollList"/> containing all <see cref="BaseObject"/> instances under the mouse cursor.</returns>
        public override BaseObjectCollList ObjectsUnderCursor(Vector3 point, ObjectDetectionArgs args)
        {
			ViewMan2D viewMan2D = this.ViewMan2D;
 
			if(viewMan2D != null)
			{   
				return viewMan2D.ObjectsUnderCursor(this, point, args);
			}
			
			return null;  
        }
 
		/// <summary> 
		///	<para>Returns the <see cref="BaseObject"/> under the mouse cursor.</para>
		/// </summary>
		/// <param name="point">\referto{point}</param> 
		/// <param name="args">\referto{objectdetectionArgs}</param>
		/// <returns>Returns the <see cref="BaseObject"/> under the mouse cursor.</returns>
        public override IBaseObject ObjectUnderCursor(Point point, ObjectDetectionArgs args)
        {
			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D;
			
			if(viewMan2D != null) 
			{ 
				IBaseObject bObjectUnderCursor = viewMan2D.ObjectUnderCursor(this, point, args); 

				// HitPosition is written only on a hit, and only when args were given.
				if(bObjectUnderCursor != null && args != null) 
				{
					args.HitPosition.CopyValuesFrom(this.DCtoWC(point));
				}

				return bObjectUnderCursor;
			}
 
			return null; 
        } 

		/// <summary>
		///	<para>Returns the <see cref="BaseObject"/> under the mouse cursor.</para> 
		/// </summary>
		/// <param name="point">\referto{point}</param>
		/// <param name="args">\referto{objectdetectionArgs}</param>
		/// <returns>Returns the <see cref="BaseObject"/> under the mouse cursor.</returns>
		public override IBaseObject ObjectUnderCursor(Vector3 point, ObjectDetectionArgs args) 
		{
			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D; 

			if(viewMan2D != null) 
			{
				IBaseObject bObjectUnderCursor = viewMan2D.ObjectUnderCursor(this, point, args);

				if(bObjectUnderCursor != null && args != null)
				{ 
					args.HitPosition.CopyValuesFrom(point);
				} 
 
				return bObjectUnderCursor;
			} 

			return null;
		}
 
		/// <summary>
		///	<para>Returns the <see cref="IMaterial"/> under the mouse cursor.</para>
		/// </summary>
		/// <param name="point">\referto{point}</param> 
		/// <param name="texTrans">\referto{texTrans}</param>
		/// <returns>\referto{returnMaterialUnderCursor}</returns>
		public override IMaterial MaterialUnderCursor(Point point, ref Transform3D texTrans)  
		{
			// can't determine an IMaterial underneath
 
			return null;
		}

		/// <summary> 
		/// 	<para>Returns an <see cref="BaseObjectCollList"/> containing all <see cref="BaseObject"/> instances intersected 
		/// by the <paramref name="line"/>.</para>
		/// </summary> 
		/// <remarks>
		/// <para>Use the <typeparamref name="T"/> template parameter to filter the behaviour of this member. Enter a 
		/// base type to match all derived instances.</para>
		/// <para>Set <paramref name="filterType"/> to <strong>null</strong> if you don't want to filter the <see cref="BaseObject"/> list.</para>
		/// </remarks>
		/// <param name="line">\referto{line}</param> 
		/// <param name="filterType">\referto{templateArgument}</param>
		/// <returns>Returns an <see cref="BaseObjectCollList"/> containing all <see cref="BaseObject"/> instances intersected 
		/// by the <paramref name="line"/> ([filter](<paramref name="line"/>,<paramref name="filterType"/>)).</returns>
        public override BaseObjectCollList ObjectsIntersectedByLine(Line3 line, Type filterType)
        {
			if(line == null)
			{
				throw new BaseArgumentNullException("line");
			}

			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D;
 
			if(viewMan2D != null)
			{ 
				return viewMan2D.ObjectsIntersectedByLine(this, line, filterType); 
			}

			return null;
        } 
 
		/// <summary>
		///	<para>Returns a <see cref="Ray"/> that represents the view ray at the given <paramref name="pixPoint"/>.</para> 
		/// </summary>
		/// <param name="pixPoint">\referto{pixPoint}</param>
		/// <returns>Returns a <see cref="Ray"/>.</returns>
		public override Ray GetViewRay(Point pixPoint)
		{
			return GetViewRay(DCtoWC(pixPoint)); 
 		} 

		/// <summary> 
		///	<para>Returns a <see cref="Ray"/> that represents the view ray at the given <paramref name="worldPoint"/>.</para>
		/// </summary>
		/// <param name="worldPoint">\referto{worldPoint}</param>
		/// <returns>Returns a <see cref="Ray"/>.</returns>
		public override Ray GetViewRay(Vector3 worldPoint)
		{ 
			Vector3 dir, origin; 
 	 
			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D;

			if(viewMan2D != null) 
			{
				// In a top view the ray starts 1000 units out along the plane normal and points
				// back along -Normal through the point. Other views start at the point and follow
				// the normal. Without a 2D view manager, the ray looks down -z from 1000 units
				// above.
				if(viewMan2D is ViewManTopView)
				{
					dir = -viewMan2D.ViewPlane.Normal;
					origin = worldPoint - dir * 1000.0; 
				} 
				else 
				{
					dir = viewMan2D.ViewPlane.Normal; 
					origin = worldPoint;
				}
			}
			else
			{
				dir = new Vector3(0.0, 0.0, -1.0);
				origin = worldPoint - dir * 1000.0; 
			} 

			return new Ray(origin, dir); 
		}

		/// <summary>
		///	<para>Returns an index for a point of the <paramref name="baseObject"/> corresponding to the <paramref name="point"/>. If none can be found, returns -1.</para> 
		/// </summary>
		/// <param name="baseObject">\referto{baseObject}</param>
		/// <param name="point">\referto{point}</param> 
		/// <returns>\referto{returnGetAnchorPointIndex}</returns>
		public override int GetAnchorPointIndex(BaseObject baseObject, Vector3 point) 
		{					  
			if(baseObject == null)
			{
				throw new BaseArgumentNullException("baseObject"); 
			}

			if(point == null)  
			{ 
				throw new BaseArgumentNullException("point");
			} 

			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D; 

			if(viewMan2D != null)
			{
				return viewMan2D.GetAnchorPointIndex(this, baseObject, point); 
			}
 
			return -1; 
		}
 
		/// <summary>
		///	<para>Returns a <see cref="Vector3List"/> instance, which contains vectors of all the intersection points of <paramref name="ml"/> within the <paramref name="baseObject"/>.</para> 
		/// </summary>
		/// <param name="baseObject">\referto{baseObjectReference}</param>
		/// <param name="ml">\referto{measureLine}</param> 
		/// <param name="iPoints">\referto{intercectionPoints}</param>
		/// <returns>\referto{returnGetMeasureIntersectionPoints}</returns>
		public override bool GetMeasureIntersectionPoints(BaseObject baseObject, Line3 ml, Vector3List iPoints) 
		{
			if(baseObject == null)
			{ 
				throw new BaseArgumentNullException("baseObject");
			}
 
			if(ml == null) 
			{
				throw new BaseArgumentNullException("ml"); 
			}

			if(iPoints == null)
			{
				throw new BaseArgumentNullException("iPoints");
			} 

			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D; 
 
			if(viewMan2D != null)
			{ 
				return viewMan2D.GetMeasureIntersectionPoints(baseObject, ml, iPoints);
			}

			return false;
		}
 
		/// <summary> 
		///	<para>\referto{zoomFactorwAtpZ}</para>
		/// </summary> 
		/// <param name="factor">\referto{factor}</param>
		/// <param name="immediateUpdate">\referto{immediateUpdate2}</param> 
		public override void ZoomFactor(double factor, bool immediateUpdate)
		{
			// The cursor is cleared before the transform changes and drawn again afterwards, so it
			// is erased where it was drawn. A refused zoom still invalidates the view.
			UpdateView(ViewUpdateReason.ClearCursor, this);

			this.coordTrans.ZoomFactor(factor, viewForm.ClientRectangle); 

			viewForm.Invalidate(true); 
			 
			if(immediateUpdate == true)
			{ 
				viewForm.Update();
			}

			UpdateView(ViewUpdateReason.ReplaceCursor, this); 
		}
 
		/// <summary>
		///	<para>\referto{zoomRectGLXHG1}</para> 
		///	</summary> 
		/// <param name="zoomBox">\referto{zoomBox}</param>
		public override void ZoomRect(BBox2 zoomBox) 
		{
			if(this.view == null || viewForm == null) 
			{
				return;
			} 

			Rectangle clientRectangle = viewForm.ClientRectangle;

			Point pnt1Pixel = new Point(clientRectangle.Left, viewForm.ClientRectangle.Top); 
			Point pnt2Pixel = new Point(clientRectangle.Right, viewForm.ClientRectangle.Bottom);
 
			Vector2 pnt1ViewManC = this.coordTrans.DCtoViewManC(pnt1Pixel); 
			Vector2 pnt2ViewManC = this.coordTrans.DCtoViewManC(pnt2Pixel);
 
			// init values with overall ratios

			double oldHeight = pnt1ViewManC.y - pnt2ViewManC.y;
			double oldWidth = pnt2ViewManC.x - pnt1ViewManC.x; 

			double factor = 1;

			double oldRatio = oldHeight/oldWidth;  
			double newRatio = zoomBox.Height/zoomBox.Width;

			// set new factors 
 
			if(oldRatio < newRatio)
			{ 
				factor = oldHeight/zoomBox.Height;
			}
			else
			{
				factor = oldWidth/zoomBox.Width; 
			}
 
			ZoomFactor(factor, false); 

			// set middle position

			Point newMiddle = this.coordTrans.ViewManCtoDC(zoomBox.GetCenter());
 
			int halfX = (clientRectangle.Right-viewForm.ClientRectangle.Left)/2;
			int halfY = (viewForm.ClientRectangle.Bottom-viewForm.ClientRectangle.Top)/2; 
 
			Point middle = new Point(halfX, halfY);

			PanStepX(newMiddle.X - middle.X, false); 
			PanStepY(newMiddle.Y - middle.Y, false);
			
			viewForm.Update(); 
		} 

		/// <summary> 
		///	<para>\referto{zoomFactoratp2JXiQ}</para>
		/// </summary>
		/// <param name="p">\referto{p}</param>
		/// <param name="factor">\referto{factor}</param>
		public override void ZoomFactorAtCursorPos(Vector3 p, double factor)
		{  
			UpdateView(ViewUpdateReason.ClearCursor, this); 

			this.coordTrans.ZoomFactor(factor, viewForm.ClientRectangle); 
			// ZoomFactor scales about the view centre. Panning by the distance between p's new
			// pixel and the mouse puts p back under the cursor.
			Point newMiddle = WCtoDC(p);

			PanStepXY(newMiddle.X - currentMousePos.X, newMiddle.Y - currentMousePos.Y);
			
			viewForm.Invalidate(true);  
			viewForm.Update();
 
			UpdateView(ViewUpdateReason.ReplaceCursor, this); 
		}

		/// <summary>
		///	<para>\referto{showAll}</para>  
		/// </summary>
		public override void ShowAll()
		{ 
			BBox2 allObjectsBBox = this.GetOverallRect(); 

			if(allObjectsBBox.IsEmpty) 
			{
				return;
			}

			// add a small boarder

			double smallXDiff = allObjectsBBox.Width/200.0; 
			double smallYDiff = allObjectsBBox.Height/200.0;
 
			allObjectsBBox.min.x -= smallXDiff;
			allObjectsBBox.min.y -= smallYDiff;

			allObjectsBBox.max.x += smallXDiff;
			allObjectsBBox.max.y += smallYDiff;
  
			// need to zoom on allObjectsBBox
 
			ZoomRect(allObjectsBBox);
		} 
		 
		/// <summary>
		///	<para>\referto{getOverallRect}</para> 
		/// </summary>
		/// <returns>\referto{returnGetOverallRect}</returns> 
		public virtual BBox2 GetOverallRect()
		{
			BBox2 allObjectsBBox = new BBox2();  
 
			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D;
 
			if(viewMan2D == null) 
			{
				return allObjectsBBox;
			}

			foreach(BaseObjectV2DObjectListPair baseObjectV2DObjectListPair in viewMan2D.ObjectV2DDictionary)  
			{
				V2DObjectList v2DObjectList = baseObjectV2DObjectListPair.Value; 

				foreach(V2DObject v2DObject in v2DObjectList) 
				{
					// Infinite and support objects are left out, so they cannot stretch the box.
					if(v2DObject.Infinite || v2DObject.SupportObject)
					{ 
						continue;
					} 
					 
					BBox2 bBox = v2DObject.GetDrawingRect(viewMan2D, this);

					if(bBox.min.x < allObjectsBBox.min.x)
					{ 
						allObjectsBBox.min.x = bBox.min.x;
					} 
 
					if(bBox.min.y < allObjectsBBox.min.y) 
					{
						allObjectsBBox.min.y = bBox.min.y; 
					}

					if(bBox.max.x > allObjectsBBox.max.x)
					{
						allObjectsBBox.max.x = bBox.max.x;
					} 
 
					if(bBox.max.y > allObjectsBBox.max.y) 
					{
						allObjectsBBox.max.y = bBox.max.y; 
					}
				}
			}

			return allObjectsBBox;
		} 

		/// <summary>
		///	<para>Pan by a relative amount of pixels in x-direction.</para>  
		/// </summary>
		/// <param name="panStep">\referto{panStep}</param>
		/// <param name="immediateUpdate">\referto{immediateUpdate2}</param>
		public override void PanStepX(int panStep, bool immediateUpdate)  
		{
			RenderThreadStop();

			this.coordTrans.PanStepX(panStep);

			// The buffer is drawn from a copy because source and target would otherwise be the
			// same bitmap. With width 800 and panStep 50, columns 50..799 move to 0..749, and the
			// strip 750..799 is invalidated for rendering.
			using(Bitmap tempBitmap = new Bitmap(backBuffer))
			{ 
				if(panStep > 0) 
				{
					Rectangle rect = new Rectangle(panStep, 0, tempBitmap.Width - panStep, tempBitmap.Height); 
					this.backGraphics.DrawImage(tempBitmap, 0, 0, rect, GraphicsUnit.Pixel);  
				} 
				else
				{ 
					Rectangle rect = new Rectangle(0, 0, tempBitmap.Width + panStep, tempBitmap.Height);
					this.backGraphics.DrawImage(tempBitmap, -panStep, 0, rect, GraphicsUnit.Pixel);
				}
			} 

			// The shifted buffer is shown at once, before the exposed strip is rendered.
			Repaint(null); 
 
			// The rendering origin moves with the content, so hatch and dither patterns stay
			// aligned with what is already in the buffer.
			Point newRenderingOrigin = this.backGraphics.RenderingOrigin;
			newRenderingOrigin.X -= panStep; 
			this.backGraphics.RenderingOrigin = newRenderingOrigin;
 
			Rectangle invalidateRect;

			if(panStep < 0)
			{ 
				invalidateRect = new Rectangle(0, 0, Math.Abs(panStep), viewForm.ClientRectangle.Height);
			} 
			else 
			{
				invalidateRect = new Rectangle(viewForm.ClientRectangle.Width - panStep, 0 , panStep, viewForm.ClientRectangle.Height);
			}

			viewForm.Invalidate(invalidateRect);

			if(immediateUpdate == true) 
			{
				viewForm.Update();  
			} 
 
			// The cursor state is set to cleared before ReplaceCursor draws it again.
			this.IsCursorCleared = true;
			UpdateView(ViewUpdateReason.ReplaceCursor, this); 
		}

		/// <summary>
		///	<para>Pan by a relative amount of pixels in y-direction.</para> 
		/// </summary>
		/// <param name="panStep">\referto{panStep}</param>
		/// <param name="immediateUpdate">\referto{immediateUpdate2}</param>
		public override void PanStepY(int panStep, bool immediateUpdate)  
		{
			RenderThreadStop(); 
 
			// This is the same scheme as PanStepX along y: a positive step moves content up and
			// exposes a strip at the bottom.
			this.coordTrans.PanStepY(panStep);
 
			using(Bitmap tempBitmap = new Bitmap(backBuffer))
			{
				if(panStep > 0)
				{
					Rectangle rect = new Rectangle(0, panStep, tempBitmap.Width, tempBitmap.Height - panStep);
					this.backGraphics.DrawImage(tempBitmap, 0, 0, rect, GraphicsUnit.Pixel);
				} 
				else
				{ 
					Rectangle rect = new Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height + panStep); 
					this.backGraphics.DrawImage(tempBitmap, 0, -panStep, rect, GraphicsUnit.Pixel);
				}
			}

			Repaint(null); 
 
			Point newRenderingOrigin = this.backGraphics.RenderingOrigin; 

			newRenderingOrigin.Y -= panStep; 
			this.backGraphics.RenderingOrigin = newRenderingOrigin;

			Rectangle invalidateRect;

			if(panStep < 0) 
			{
				invalidateRect = new Rectangle(0, 0, viewForm.ClientRectangle.Width, Math.Abs(panStep)); 
			}
			else
			{ 
				invalidateRect = new Rectangle(0, viewForm.ClientRectangle.Height - panStep,  viewForm.ClientRectangle.Width, panStep);
			}
 
			viewForm.Invalidate(invalidateRect); 

			if(immediateUpdate == true) 
			{
				viewForm.Update();
			}

			this.IsCursorCleared = true; 
			UpdateView(ViewUpdateReason.ReplaceCursor, this); 
		} 
 
		/// <summary>
		///	<para>Pan by a relative amount of pixels in x-direction and a relative amount of pixels in y-direction.</para> 
		/// </summary>
		/// <param name="panStepX">\referto{panStep}</param>
		/// <param name="panStepY">\referto{panStep}</param>
		public override void PanStepXY(int panStepX, int panStepY)
		{ 
			// Both axes are shifted without repainting, invalidating or redrawing the cursor; the
			// caller does that, as ZoomFactorAtCursorPos does with a full invalidate.
			RenderThreadStop(); 

			this.coordTrans.PanStepX(panStepX); 

			using(Bitmap tempBitmap = new Bitmap(backBuffer))
			{
				if(panStepX > 0)
				{ 
					Rectangle rect = new Rectangle(panStepX, 0, tempBitmap.Width - panStepX, tempBitmap.Height);
					this.backGraphics.DrawImage(tempBitmap, 0, 0, rect, GraphicsUnit.Pixel); 
				} 
				else
				{ 
					Rectangle rect = new Rectangle(0, 0, tempBitmap.Width + panStepX, tempBitmap.Height);
					this.backGraphics.DrawImage(tempBitmap, -panStepX, 0, rect, GraphicsUnit.Pixel);
				}
			}

			Point newRenderingOrigin = this.backGraphics.RenderingOrigin; 

			newRenderingOrigin.X -= panStepX; 
			this.backGraphics.RenderingOrigin = newRenderingOrigin; 

			this.coordTrans.PanStepY(panStepY); 

			using(Bitmap tempBitmap = new Bitmap(backBuffer))
			{
				if(panStepY > 0)
				{
					Rectangle rect = new Rectangle(0, panStepY, tempBitmap.Width, tempBitmap.Height - panStepY);
					this.backGraphics.DrawImage(tempBitmap, 0, 0, rect, GraphicsUnit.Pixel); 
				} 
				else
				{ 
					Rectangle rect = new Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height + panStepY);
					this.backGraphics.DrawImage(tempBitmap, 0, -panStepY, rect, GraphicsUnit.Pixel);
				}
			}

			newRenderingOrigin = this.backGraphics.RenderingOrigin; 

			newRenderingOrigin.Y -= panStepY; 
			this.backGraphics.RenderingOrigin = newRenderingOrigin; 
 
			this.IsCursorCleared = true;
		}

		/// <summary>
		///	<para>\referto{getImagewyXHG}</para> 
		/// </summary>
		/// <param name="width">\referto{width}</param> 
		/// <param name="height">\referto{height}</param>
		/// <returns>\referto{returnGetImage}</returns>
		public override Image GetImage(int width, int height) 
		{
			Rectangle clientRectFull = viewForm.ClientRectangle;
			Rectangle clientRectAdapted = new Rectangle(clientRectFull.Location, viewForm.ClientRectangle.Size);

			double originalAspectRatio = (double)clientRectAdapted.Width / (double)clientRectAdapted.Height;
 
			double destinationAspectRatio = (double)width / (double)height; 

			// The client area is cropped around its centre to the target aspect ratio before
			// rendering. For 800x600 to 100x100, 1.333 > 1, so the width becomes 600 and X moves
			// right by 100.
			if(Util.NearEqual(originalAspectRatio, destinationAspectRatio) == false) 
			{
				if(originalAspectRatio > destinationAspectRatio)
				{
					int oldWidth = clientRectAdapted.Width;
					clientRectAdapted.Width = (int)(clientRectAdapted.Width * destinationAspectRatio / originalAspectRatio); 
					clientRectAdapted.X += (int)(0.5 * (oldWidth - clientRectAdapted.Width));
				}
				else
				{
					int oldHeight = clientRectAdapted.Height; 
					clientRectAdapted.Height = (int)(clientRectAdapted.Height * originalAspectRatio / destinationAspectRatio); 
					clientRectAdapted.Y += (int)(0.5 * (oldHeight - clientRectAdapted.Height));
				} 
			}

			using(Image tempImage = new Bitmap(clientRectAdapted.Width, clientRectAdapted.Height))
			{ 
				using(Graphics gr = Graphics.FromImage(tempImage))
				{
					gr.Clear(Color.White);  
					OnPaint(this, new PaintEventArgs(gr, clientRectAdapted)); 

					gr.Flush(); 
				}
				// Dummy never requests an abort; the thumbnail is scaled to width by height.
				return tempImage.GetThumbnailImage(width, height, new Image.GetThumbnailImageAbort(Dummy), IntPtr.Zero);
			}  
		}
 
		/// <summary>
		///	<para>Start the insertion tool defined by fileType. Also assigns a filename and certain key states for initial behaviour. Use this method as wrapper for starting insertion tools by hotkeys instead using it directly.</para>
		/// </summary> 
		/// <param name="fileName">\referto{fileName}</param>
		/// <param name="fileType">\referto{fileType1}</param>
		/// <param name="keyState">\referto{keyState}</param> 
		public override void StartInsertionTool(string fileName, CyFileType fileType, int keyState)
		{
			if(fileType == CyFileType.Symbol)
			{
				BSymbol newSymbol = null; 
			
				try 
				{
					V2DObjectList v2DObjectList = null; 

					// The loader is chosen by file extension. With no loader or no loaded objects,
					// no tool starts and the method returns quietly.
					IGraphics2DLoader symbolLoader = IOManager.IORegistry[CyFileType.Symbol].FindLoaderByExtension(fileName) as IGraphics2DLoader;

					if(symbolLoader != null) 
					{
						v2DObjectList = symbolLoader.Load(fileName);
					} 
 
					if(v2DObjectList != null)
					{ 
						newSymbol = new BSymbol(this.ViewMan.ViewManDoc, (V2DObjectCollList)v2DObjectList, fileName);

						Tool tool = new ToolPlaceSymbol(newSymbol, view.Document, view.ActiveFoil, ResourceHelper.GetString("strSymbolSingular"), Tool.ExclusiveMode.Exclusive);
						this.ToolStack.Push(tool, true); 
					}
				} 
				catch(SystemException ex) 
				{
					// Only SystemException is caught here, and it is logged.
					Logging.Log(this, "StartInsertionTool", ex.Message, LoggingType.Error); 
				} 

				// Views are refreshed and the focus set into this view only after a symbol was
				// created.
				if(newSymbol == null) 
				{
					return;
				}

				// refresh all views
				viewMan.UpdateAllViews(ViewUpdateReason.InvalidateView, this);
 
				// set mouse focus into view 
				viewForm.Focus();
 
				return;
			}

			base.StartInsertionTool(fileName, fileType, keyState);  
		} 
 		#endregion

		#region Properties

		/// <summary>
		///  Gets the GDI+ matrix for operations.
		/// </summary> 
		public virtual Matrix GDIPlusMatrix
		{ 
			get 
			{
				// Scale is prepended by default, so points are scaled first and then offset. This
				// is the same p*scale + offset as ViewManCtoDC, without rounding or clamping.
				Matrix retMatrix = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, (float)coordTrans.OffsetX, (float)coordTrans.OffsetY); 
				retMatrix.Scale((float)coordTrans.ScaleX, (float)coordTrans.ScaleY);

				return retMatrix;
			}
		}

		/// <summary>
		/// Gets the clip box of the current view, that is the visible part given in world coordinates (WCS).
		/// </summary>
		/// <remarks>
		/// <para>The clip box is set only when drawing operations are in progress (e.g. method <see cref="DrawAll(Graphics, Rectangle)"/>).</para>
		/// <para>This is a convenient method to find out wehter by drawing an object, this object or at least a major part of this object is visible.</para>
		/// </remarks>
		public virtual BBox2 ClipBox
		{
			get
			{
				return clipBox;
			}
			internal set
			{
				clipBox = value;
			}
		}

		/// <inheritdoc cref="ViewMapGeo.ViewMan2D"/>
		public ViewMan2D ViewMan2D
		{
			get
			{
				return ViewMan as ViewMan2D;
			}
		}

		/// <summary>
		/// Gets the current coordinate transformation of the view.
		/// </summary>
		internal CoordTrans CurrentCoordTrans
		{
			get
			{
				// This returns a copy of the struct; changing it does not affect the view.
				return coordTrans;
			}
		}

		/// <summary>
		/// <para>Gets or sets whether zooming supports a permissive range of viewing scales.</para>
		/// </summary>
		/// <remarks>
		/// <para>By default, the value is set to <strong>false</strong>. When a range of viewing scales is allowed beyond the
		/// normal range (zoomThreshHoldMin = 0.1f, zoomThreshholdMax = 100000), these values can be overriden. The minimum viewing
		/// scale that is then supported is zoomThreshHoldMin = 0.000001f, the maximum viewing scale remains at zoomThreshholdMax = 100000.</para>
		/// <para>It is strongly recommended not to change this behaviour, as most of the tools provided by the CyCORE API are meant to work at 
		/// the <strong>normal</strong> zoom range.</para>
		/// </remarks>
		public bool ZoomThresholdPermissive
		{
			get 
			{
				return coordTrans.ZoomThresholdPermissive; 
			}
			set 
			{
				// coordTrans is a field, so the setter acts on the view's own transform. The
				// limits it selects are static and apply to all views.
				coordTrans.ZoomThresholdPermissive = value; 
			}
		} 
 
		/// <summary>
		/// Gets the control that hosts the view.
		/// </summary>
		public virtual Control ViewControl
		{
			get
			{
				View2DControl view2DControl = view as View2DControl; 

				if(view2DControl != null) 
				{
					return view2DControl.HostingControl; 
				}

				// The result is null when the view is neither a View2DControl nor a Control.
				return view as Control; 
			}
		}

		#endregion 
 		#region Internal 

		/// <summary>
		/// Initializes the view with the given coordinate transformation.
		/// </summary>
		/// <param name="coordTrans">\referto{coordTrans}</param>
		public void InitViewMap(CoordTrans coordTrans)
		{ 
			this.coordTrans = coordTrans;
		}

		/// <summary>
		/// Calculates the corners of the viewport in view coordinates.
		/// </summary>
		/// <param name="min">\referto{minVect}</param>
		/// <param name="max">\referto{maxVect}</param>
		public virtual void ViewPortViewManC(out Vector2 min, out Vector2 max) 
		{
			// calculate corners in view coordinates  
 
			Rectangle clientRect = viewForm.ClientRectangle;
 
			// The bottom-left pixel gives min and the top-right pixel gives max, because view y
			// grows upward.
			min = DCtoViewManC(new Point(clientRect.Left, clientRect.Bottom));
			max = DCtoViewManC(new Point(clientRect.Right, clientRect.Top));
		}

		/// <summary>
		/// Draws the back buffer to the given graphics or, if none is given, to the view.
		/// </summary>
		/// <param name="graphics">\referto{graphics}</param>
		public virtual void Repaint(Graphics graphics) 
		{
			if(backBuffer == null) 
			{ 
				return;
			} 

			bool newGraphics = false;

			if(graphics == null) 
			{
				graphics = viewForm.CreateGraphics(); 
				newGraphics = true; 
			}
 
			graphics.DrawImageUnscaled(backBuffer, 0, 0);

			if(newGraphics == true)
			{
				graphics.Dispose();
			} 
		} 

		/// <summary>
		/// Invalidates the area of the view covered by the given rectangle in view coordinates.
		/// </summary>
		/// <param name="invalidationRect">\referto{invalidationRect}</param>
		/// <param name="invalidateChildren">\referto{invalidateChildren}</param>
		/// <param name="immediateUpdate">\referto{immediateUpdate2}</param>
		public virtual void InvalidateRect(BBox2 invalidationRect, bool invalidateChildren, bool immediateUpdate) 
		{
			Control viewControl = ViewControl;

			if(viewControl != null) 
			{
				Point minPoint = ViewManCtoDC(invalidationRect.min); 
				Point maxPoint = ViewManCtoDC(invalidationRect.max);  

				// After the y flip either corner can be on top, so the rectangle is rebuilt from
				// the minimum and the absolute difference, then grown by one pixel on each side
				// against rounding. Corners (10,20) and (30,5) give origin (9,4) and size 22x17.
				Point pixPoint = new Point(Math.Min(minPoint.X, maxPoint.X), Math.Min(minPoint.Y, maxPoint.Y));  

				Size pixSize = new Size(Math.Abs(minPoint.X - maxPoint.X), Math.Abs(minPoint.Y - maxPoint.Y));
 
				pixPoint.X -= 1;
				pixPoint.Y -= 1;
 
				pixSize.Width += 2;
				pixSize.Height += 2;
 
				Rectangle invalidateRect = new Rectangle(pixPoint, pixSize); 
				viewControl.Invalidate(invalidateRect, true); 
 
				if(immediateUpdate == true)
				{ 
					viewControl.Update();
				}
			}
		}

		/// <summary>
		/// Returns whether the object is drawn pale in this view.
		/// </summary>
		/// <param name="baseObject">\referto{baseObject}</param>
		/// <returns>Returns <strong>true</strong> if the object is drawn pale.</returns>
		public bool IsPale(BaseObject baseObject)
		{
			if(Application.IsPrinting == true)
			{
				return false;
			}

			return baseObject.IsPale(this); 
		}
 
		/// <summary>
		/// Creates a pen scaled to the current view.
		/// </summary>
		/// <param name="lineProps">\referto{lineProps}</param>
		/// <param name="graphics">\referto{graphics}</param>
		/// <returns>Returns the scaled pen.</returns>
		public Pen CreateScaledPen(LineProperties lineProps, Graphics graphics)
		{
			if(lineProps == null)
			{
				throw new BaseArgumentNullException("lineProps"); 
			}

			return CreateScaledPen(lineProps, graphics, lineProps.LineColor); 
		}

		/// <summary>
		/// Creates a pen of the given color scaled to the current view.
		/// </summary>
		/// <param name="lineProps">\referto{lineProps}</param>
		/// <param name="graphics">\referto{graphics}</param>
		/// <param name="lineColor">\referto{lineColor}</param>
		/// <returns>Returns the scaled pen.</returns>
		public Pen CreateScaledPen(LineProperties lineProps, Graphics graphics, Color lineColor)
		{
			if(lineProps == null) 
			{
				throw new BaseArgumentNullException("lineProps"); 
			}	
		
			// When printing, the pen comes from the line properties unscaled; with line widths
			// hidden, a hairline is used.
			if(Application.IsPrinting == true)
			{ 
				return lineProps.CreatePen(graphics);
			}
 
			CommonSettings viewSettings = Application.Settings.Common;

			if(viewSettings.ShowLineWidth == false) 
			{ 
				return lineProps.CreateHairlinePen(lineColor);
			}

			double vw = ((ViewMan2D)this.ViewMan).Scale;
			double ovW = Util.Max(Util.Abs(coordTrans.ScaleX), Util.Abs(coordTrans.ScaleY)); 

			float originalWidth = lineProps.Width; 
 
			Pen resultPen;
 
			// Widths up to 0.01 are used as they are.
			if(originalWidth <= 0.01)
			{
				resultPen = lineProps.GetPen(graphics, originalWidth, lineColor);
			}
			else
			{ 
				// Example: width 0.5, larger scale 4 and Scale 100 give 0.5*4/3937.0*100, about
				// 0.051.
				float scaledWidth = (float)((originalWidth*ovW)/(10000/2.54)*vw);
 
				resultPen = lineProps.GetPen(graphics, scaledWidth, lineColor);
			} 

			return resultPen;
		}

		/// <summary>
		/// Draws all objects of the view intersecting the clip rectangle.
		/// </summary>
		/// <param name="graphics">\referto{graphics}</param>
		/// <param name="clipRect">\referto{clipRect}</param>
		public virtual void DrawAll(Graphics graphics, Rectangle clipRect) 
		{
			DrawAll(graphics, clipRect, true); 
		} 

		/// <summary>
		/// Draws all objects of the view, optionally only those intersecting the clip rectangle.
		/// </summary>
		/// <param name="graphics">\referto{graphics}</param>
		/// <param name="clipRect">\referto{clipRect}</param>
		/// <param name="intersectionTest">\referto{intersectionTest}</param>
		public virtual void DrawAll(Graphics graphics, Rectangle clipRect, bool intersectionTest) 
		{
			try 
			{
				if(graphics == null)
				{ 
					return;
				} 
 
				if(clipRect.IsEmpty)
				{ 
					return; 
				}
 
				if(view == null)
				{
					return;
				} 

				if(view.Document == null) 
				{ 
					return;
				} 

				if(view.Document.IsDisposed == true)
				{
					return;
				}
 
				// clipBox holds the clip rectangle in view units while drawing runs; the finally
				// block resets it to null.
				clipBox = new BBox2(DCtoViewManC(new System.Drawing.Point(clipRect.Location.X, clipRect.Location.Y)), DCtoViewManC(new System.Drawing.Point(clipRect.Location.X + clipRect.Width, clipRect.Location.Y + clipRect.Height))); 

				V2DObjectListCollList paleList = new V2DObjectListCollList(); 
				V2DObjectListCollList normalList = new V2DObjectListCollList();
				V2DObjectListCollList selectedList = new V2DObjectListCollList();
				V2DObjectListCollList highlightedList = new V2DObjectListCollList();

				// gather lists

				BaseObjectV2DObjectListDictionary objectDictionary = ((ViewMan2D)viewMan).ObjectV2DDictionary;
 
				foreach(BaseObjectV2DObjectListPair pair in objectDictionary) 
				{
					BaseObject bObject = pair.Key; 
					V2DObjectList v2DObjects = pair.Value;
 
					// Infinite lists skip the visibility test.
					if(v2DObjects.IsInfinite == true)
					{
						// Selected wins over pale, and pale over highlighted. Selection and
						// highlighting are ignored while printing.
						if(bObject.IsSelected == true && !Application.IsPrinting)
						{
							selectedList.Add(v2DObjects); 
						}
						else if(IsPale(bObject) == true) 
						{ 
							paleList.Add(v2DObjects);
						} 
						else if(bObject.IsHighlighted == true && !Application.IsPrinting)
						{
							highlightedList.Add(v2DObjects);
						}
						else 
						{
							normalList.Add(v2DObjects); 
						}  
					}
					else 
					{
						bool visible = true;

						// While printing, every finite list is drawn without culling.
						if(!Application.IsPrinting)
						{ 
							if(intersectionTest == true)
							{ 
								V2DBoundingBox v2dBB = v2DObjects.GetDrawingRect((ViewMan2D)viewMan, this); 
								visible = IsVisibleInClipRect(clipRect, v2dBB);
							}

						}

						if(visible == true) 
						{ 
							if(bObject.IsSelected == true && !Application.IsPrinting)
							{ 
								selectedList.Add(v2DObjects);
							}
							else if(IsPale(bObject) == true)
							{
								paleList.Add(v2DObjects); 
							}
							else if(bObject.IsHighlighted == true && !Application.IsPrinting) 
							{ 
								highlightedList.Add(v2DObjects);
							} 
							else 
							{
								normalList.Add(v2DObjects);
							}
						}
					} 
				}
 
				// start drawing routine				
 
				foreach(V2DObjectList v2DObjects in paleList) 
				{
					// Drawing order is pale, normal, highlighted, then selected, so later groups
					// cover earlier ones. An exception from one object is swallowed so the others
					// still draw.
					foreach(V2DObject v2dObject in v2DObjects) 
					{
						try
						{
							v2dObject.Draw(this, graphics, V2DObjectDrawingFlags.Pale); 
						}
						catch(Exception) 
						{
						} 
					} 
				}
 
				foreach(V2DObjectList v2DObjects in normalList)
				{
					foreach(V2DObject v2dObject in v2DObjects) 
					{
						try 
						{
							v2dObject.Draw(this, graphics, V2DObjectDrawingFlags.None); 
						} 
						catch(Exception)
						{ 
						}
					}
				}

				foreach(V2DObjectList v2DObjects in highlightedList) 
				{
					foreach(V2DObject v2dObject in v2DObjects) 
					{
						try 
						{
							v2dObject.Draw(this, graphics, V2DObjectDrawingFlags.Highlighted);
						}
						catch(Exception)
						{ 
						}
					} 
				} 

				if(selectedList.Count > 0)
				{
					foreach(V2DObjectList v2DObjects in selectedList) 
					{
						foreach(V2DObject v2dObject in v2DObjects)
						{
							try
							{ 
								v2dObject.DrawSelected(this, graphics); 
							}
							catch(Exception) 
							{
							}
						}
					} 

					// Hooks are drawn last, and only when something is selected.
					DrawHooks(graphics); 
				}
 
				paleList.Clear(); 
				normalList.Clear();
				selectedList.Clear(); 

				// end of drawing routine
			}
			finally
			{ 
				clipBox = null;
			} 
 		} 
 
		/// <summary>
		/// Converts a device point to view coordinates.
		/// </summary>
		/// <param name="pixPoint">\referto{pixPoint}</param>
		/// <returns>Returns the point in view coordinates.</returns>
		public virtual Vector2 DCtoViewManC(System.Drawing.Point pixPoint)
		{ 
			return coordTrans.DCtoViewManC(pixPoint);
		}

		/// <summary>
		/// Converts a point in view coordinates to a device point.
		/// </summary>
		/// <param name="viewManCPoint">\referto{viewManCPoint}</param>
		/// <returns>Returns the device point.</returns>
		public virtual System.Drawing.Point ViewManCtoDC(Vector2 viewManCPoint)
		{ 
			return coordTrans.ViewManCtoDC(viewManCPoint);
		} 

		/// <summary>
		/// Draws the visible content of the view into the given image.
		/// </summary>
		/// <param name="image">\referto{image}</param>
		/// <returns>Returns <strong>true</strong> on success.</returns>
		public virtual bool DrawAllToImage(Image image) 
		{
			if(image == null)
			{ 
				throw new BaseArgumentNullException("image");
			}
 
			if(image.Width == 0 || image.Height == 0)
			{ 
				throw new BaseInvalidOperationException("invalid image size"); 
			}
 
 			bool result = true;

			CoordTrans originalCoordTrans = this.coordTrans;

			try 
			{
				using(Graphics graphics = Graphics.FromImage(image))  
				{ 
					graphics.PageUnit = GraphicsUnit.Pixel;

					Rectangle clipRect = new Rectangle(0, 0, image.Width, image.Height);
					Vector2 viewPMin, viewPMax;

					// The area visible now is fitted uniformly into the image, so a different
					// aspect ratio leaves a margin.
					ViewPortViewManC(out viewPMin, out viewPMax);
 
					CoordTrans newCoordTrans = new CoordTrans(clipRect, new Vector3(viewPMin), new Vector3(viewPMax));
					this.coordTrans = newCoordTrans; 
 				
					graphics.FillRectangle(Brushes.White, clipRect);
					DrawAll(graphics, clipRect); 
				}  
			}
			catch 
			{
				// Any exception only sets the result to false; the finally block still restores
				// the screen transform.
				result = false;
			}
			finally
			{ 
				this.coordTrans = originalCoordTrans;
			} 
 
			return result;
		} 

		/// <summary>
		/// Shows the reshape hooks of the given object.
		/// </summary>
		/// <param name="hookObject">\referto{hookObject}</param>
		public virtual void ShowHooks(BaseObject hookObject)  
		{
			if((hookObject is IReshapeable) == false)
			{
				return;
			} 

			if(((IReshapeable)hookObject).IsModifiableBy(ReshapeModifications.PointTranslation) == false && ((IReshapeable)hookObject).IsModifiableBy(ReshapeModifications.PointInsertion) == false && ((IReshapeable)hookObject).IsModifiableBy(ReshapeModifications.PointDeletion) == false)
			{
				return; 
			}

			IGeo3D geometry = ((IReshapeable)hookObject).GeometricData;

			if(geometry == null) 
			{
				return; 
			}

			Plane reshapeObjectPlane = ((IReshapeable)hookObject).ReshapePlane;

			if(reshapeObjectPlane != null) 
			{ 
				Plane viewPlane = this.ViewMan2D.ViewPlane;
 
				// Object planes parallel to the view plane, facing either way, always get hooks.
				bool donotCheckPlaneCompatibility = viewPlane.Normal.NearEqual(reshapeObjectPlane.Normal) || viewPlane.Normal.NearEqual(reshapeObjectPlane.Normal.Inverted());

				// For CompatiblePlane objects in a view whose normal is the z axis, a tilted plane
				// still gets hooks unless the dot product of the normals lies strictly between
				// -0.15 and 0.15. A value of 0.1 is refused and 0.5 passes. Other objects on
				// non-parallel planes get no hooks.
				if(((IReshapeable)hookObject).IsModifiableBy(ReshapeModifications.CompatiblePlane) == true && viewPlane.Normal.NearEqual(Vector3.unitZ))
				{
					if(donotCheckPlaneCompatibility == false) 
					{
						double dotP = viewPlane.Normal.DotProduct(reshapeObjectPlane.Normal); 
 
						if((dotP > -0.15) && (dotP < 0.15))
						{ 
							return;
						}
					}
				}
				else if(donotCheckPlaneCompatibility == false) 
				{ 
					return;
				} 
			}

			HookInformation hookInfo = new HookInformation(this, hookObject, geometry);

			// An object already present keeps its earlier hook points and the new HookInformation
			// is discarded, so HideHooks followed by ShowHooks rebuilds them.
			if(objHookInfos.ContainsKey(hookObject) == false) 
			{
				objHookInfos.Add(hookObject, hookInfo); 
			} 
		}
 
		/// <summary>
		/// Hides the reshape hooks of the given object.
		/// </summary>
		/// <param name="hookObject">\referto{hookObject}</param>
		public virtual void HideHooks(BaseObject hookObject)
		{
			if(hookObject == null || (hookObject is IReshapeable) == false)
			{
				return;
			} 

			if(objHookInfos == null || objHookInfos.Count < 1) 
			{ 
				return;
			} 

			objHookInfos.Remove(hookObject);
		}

		/// <summary>
		/// Removes all reshape hooks from the view.
		/// </summary>
		public virtual void ClearAllHooks()  
		{
			if(this.objHookInfos == null || this.objHookInfos.Count < 1) 
			{ 
				return;
			} 

			bool disabled = false;

			try
			{
				// disable view 
 
				disabled = ViewMan2D.Disable(true); 

				// calculate the list size  

				List<BaseObject> objectsWithHooks = new List<BaseObject>();
 
				// The keys are copied first because a Dictionary cannot be changed while its keys
				// are being enumerated.
				foreach(BaseObject bObject in this.objHookInfos.Keys)
				{
					objectsWithHooks.Add(bObject); 
				}
 
				foreach(BaseObject bObject in objectsWithHooks) 
				{
					if(bObject != null) 
					{
						this.objHookInfos.Remove(bObject);
						ViewMan2D.UpdateObjectState(bObject);
					}
				}
  
				this.objHookInfos.Clear(); 

				objectsWithHooks.Clear(); 
			}
			finally
			{
				// enable view (if needed)   
 
				if(disabled)
				{ 
					ViewMan2D.Enable(true);
				}
			}
		}

		/// <summary>
		/// Draws all reshape hooks of the view.
		/// </summary>
		/// <param name="graphics">\referto{graphics}</param>
		public virtual void DrawHooks(Graphics graphics) 
		{
			int hookSize = Application.Settings.Selection.HookSize; 
 
			if(graphics == null)
			{ 
				return;
			}

			if(objHookInfos == null || objHookInfos.Count < 1) 
			{
				return; 
			} 

			using(SolidBrush solidBrush = new SolidBrush(Application.Settings.Selection.HookColor)) 
			{
				System.Drawing.Point pntVPC;

				foreach(HookInformation hookInfo in objHookInfos.Values) 
				{
					if(hookInfo != null && hookInfo.hookPoints2D != null) 
					{ 
						foreach(Vector2 hookPnt in hookInfo.hookPoints2D)
						{ 
							pntVPC = ViewManCtoDC(hookPnt);
							// Each hook is a square of HookSize pixels centred on its point;
							// integer halving gives a size of 7 an offset of 3.
							graphics.FillRectangle(solidBrush, pntVPC.X - hookSize/2, pntVPC.Y - hookSize/2, hookSize, hookSize);
						}
					} 
				}
			} 
		} 
 
		/// <summary>
		/// Enlarges the drawing bounds of the object by its reshape hooks.
		/// </summary>
		/// <param name="baseObject">\referto{baseObject}</param>
		/// <param name="drawingBounds">\referto{drawingBounds}</param>
		public virtual void AdjustToHooks(BaseObject baseObject, V2DBoundingBox drawingBounds)
		{ 
			if(baseObject == null)
			{
				return;
			} 
			 
			if(objHookInfos.ContainsKey(baseObject) == false) 
			{ 
				return;
			} 

			HookInformation hookInfo = objHookInfos[baseObject];

			if(hookInfo == null) 
			{
				return;  
			} 

			drawingBounds.AddBounds(hookInfo.hookPoints2D.GetBBox()); 
 
			Vector2 p0 = DCtoViewManC(new Point(0, 0));
			Vector2 p1 = DCtoViewManC(new Point(Application.Settings.Selection.HookSize, 0)); 

			// Half the hook size in view units is added on every side, so the squares DrawHooks
			// draws lie inside the bounds.
			double radius = 0.5 * p0.GetDistanceTo(p1);

			Vector2 offset = new Vector2(radius, radius); 

			drawingBounds.min.x -= offset.x; 
			drawingBounds.min.y -= offset.y; 

			drawingBounds.max.x += offset.x; 
			drawingBounds.max.y += offset.y;
		}

		/// <summary>
		/// Finds the reshape hook at the given point in view coordinates.
		/// </summary>
		/// <param name="point">\referto{point}</param>
		/// <param name="hookInformation">\referto{hookInformation}</param>
		/// <param name="index">\referto{index}</param>
		/// <returns>Returns <strong>true</strong> if a hook was hit.</returns>
		public virtual bool HookHitTest(Vector2 point, out HookInformation hookInformation, out int index)  
		{
			hookInformation = null; 
			index = -1; 

			if(point == null) 
			{
				return false;
			}
 
			if(objHookInfos == null || objHookInfos.Count < 1)
			{ 
				return false; 
			}
 
			Vector2 p0 = DCtoViewManC(new Point(0, 0));
			Vector2 p1 = DCtoViewManC(new Point(Application.Settings.Selection.HookSize, 0));

			// A hook is hit within a circle of half the hook size. The first hit in dictionary
			// order wins, and index is the point's position in hookPoints2D.
			double radius = p0.GetDistanceTo(p1)/2.0; 
 
			foreach(HookInformation hookInfo in objHookInfos.Values)
			{ 
				if(hookInfo.hookPoints2D != null)
				{
					for(int i = 0; i < hookInfo.hookPoints2D.Count; i++)
					{ 
						double distance = hookInfo.hookPoints2D[i].GetDistanceTo(point);
 
						if(distance <= radius) 
						{
							hookInformation = hookInfo; 
							index = i;

							return true;
						}
					}
				} 
			} 

			return false; 
		}

		#endregion

		#region Private

		internal virtual Vector2 WCtoViewManC2D(Vector3 worldPoint)
		{
			// The z of the view coordinates is dropped.
			Vector3 ocsPnt = ((ViewMan2D)viewMan).WCtoViewManC(worldPoint);

			return new Vector2(ocsPnt.x, ocsPnt.y); 
		} 

		internal virtual Vector3 ViewManC2DtoWC(Vector2 viewManCPoint) 
		{
			Vector3 vec3 = new Vector3(viewManCPoint.x, viewManCPoint.y, 0.0);

			return ((ViewMan2D)viewMan).ViewManCtoWC(vec3); 
		}
 
		internal virtual Poly3 ViewManC2DtoWC(Poly2 viewManCPoly)
		{ 
			Poly3 result = new Poly3(viewManCPoly.PointCount, viewManCPoly.Closed); 

			foreach(Vector2 vector2 in viewManCPoly.Points) 
			{
				result.Points.Add(ViewManC2DtoWC(vector2));
			}

			return result;
		} 
 
		internal bool IsVisibleInClipRect(Rectangle clipRect, V2DBoundingBox bounds)
		{ 
			if(clipRect.IsEmpty)
			{
				return false;
			}

			if(bounds == null)
			{
				return false; 
			} 

			Point p0 = ViewManCtoDC(bounds.min); 
			Point p1 = ViewManCtoDC(bounds.max);

			Point pTopLeft = new Point(Math.Min(p0.X, p1.X), Math.Min(p0.Y, p1.Y));
			Point pBottomRight = new Point(Math.Max(p0.X, p1.X), Math.Max(p0.Y, p1.Y)); 

			// The device box is padded by one pixel and clamped to the form's Width and Height
			// before being tested against the clip.
			if(pTopLeft.X > 0) 
			{ 
				pTopLeft.X -= 1;
			} 
			else
			{
				pTopLeft.X = 0;
			} 

			if(pTopLeft.Y > 0) 
			{ 
				pTopLeft.Y -= 1;
			} 
			else
			{
				pTopLeft.Y = 0;
			}
 
			if(pBottomRight.X < viewForm.Width)
			{ 
				pBottomRight.X += 1; 
			}
			else
			{
				pBottomRight.X = viewForm.Width;
			} 

			if(pBottomRight.Y < viewForm.Height) 
			{ 
				pBottomRight.Y += 1;
			} 
			else
			{
				pBottomRight.Y = viewForm.Height; 
			}

			if(clipRect.IntersectsWith(new Rectangle(pTopLeft, new Size(pBottomRight.X - pTopLeft.X, pBottomRight.Y - pTopLeft.Y))))
			{ 
				return true;
			} 
 
			return false;
		} 

		private void RenderThreadStop() 
		{
			if(thread != null && thread.IsAlive == true)
			{
				// The render thread is asked to stop, given RenderAbortThreadJoinTimeOut to
				// finish, then aborted. thread is cleared either way, so the next paint starts a
				// new one.
				renderThread.RequestStop(); 

				thread.Join(RenderAbortThreadJoinTimeOut); 
				if(thread.IsAlive) 
				{
					thread.Abort(); 
				}
				thread = null;
			}
		}
		 
		private void OnCmdSaveSelectionAsSymbol(object sender, EventArgs e) 
		{ 
			ViewMan2D viewMan2D = this.ViewMan as ViewMan2D; 

			if(viewMan2D != null) 
			{
				viewMan2D.SaveSelectedObjectsAsSymbol();
			}
		}
 
		private void OnCmdAddReplacement2D(object sender, EventArgs e) 
		{
			if(view.Document.SelectedObjects.Count != 2) 
			{
				return;
			}
 
			try 
			{
				IBaseObject firstBObject = view.Document.SelectedObjects[0]; 
				IBaseObject secondBObject = view.Document.SelectedObjects[1]; 

				BSymbol bSymbol = null; 
				BMeshObject bMeshObject = null;

				// Either selection order is accepted.
				if(firstBObject is BSymbol) 
				{ 
					bSymbol = firstBObject as BSymbol;
					bMeshObject = secondBObject as BMeshObject; 
				}
				else
				{
					bMeshObject = firstBObject as BMeshObject;
					bSymbol = secondBObject as BSymbol; 
				}
 
				if(bSymbol == null || bMeshObject == null) 
				{
					return; 
				}

				ISceneNode visObject = bMeshObject.GetVisualizationObject();

				if(visObject == null || visObject.NonVisualChunks == null) 
				{
					return;  
				} 

				string bMeshObjectFileName = bMeshObject.Filename; 
				string realFilename = null;

				if(PathListItem.IsRelativePath(bMeshObjectFileName) == true)
				{
					realFilename = IOManager.IORegistry[CyFileType.Geometry].DefaultPaths.GetAbsolutePath(bMeshObjectFileName); 
				} 
				else
				{ 
					realFilename = bMeshObjectFileName;
				}

				// The mesh file must exist. It is loaded again from disk, given the symbol chunk,
				// and written back to the same file.
				if(string.IsNullOrEmpty(realFilename) == true || System.IO.File.Exists(realFilename) == false) 
				{
					return; 
				}
 
				visObject = SceneManager.LoadSceneNode(realFilename); 

				if(visObject == null) 
				{
					return;
				}

				// extract symbol data 
 
				V2DObjectList v2DObjectList = new V2DObjectList();
				v2DObjectList.AddRange(bSymbol.V2DObjects.Copy()); 
   
				Transform3D bSymbolTransform = new Transform3D(bMeshObject.Transformation);
				Transform3D bMeshObjectTransform = new Transform3D(bSymbol.Transformation); 

				// calculate the absolute world positions of the symbol and the geometry object

				Vector3 absMeshObjectPos = new Vector3();
				Vector3 absSymbolPos = new Vector3(); 
 
				absMeshObjectPos.Transform(bSymbolTransform.Matrix);  
				absSymbolPos.Transform(bMeshObjectTransform.Matrix); 

				// This is the offset of the symbol from the mesh object, with z dropped.
				Vector3 finalPos = absSymbolPos - absMeshObjectPos; 

				finalPos.z = 0.0;

				// decide scale and rotation type/install new plane

				Vector3 scale = new Vector3(); 
				Vector3 rotation = new Vector3(); 
				Vector3 position = new Vector3();
				Vector3 shear = new Vector3(); 

				Matrix4.Decompose(bMeshObjectTransform.Matrix, scale, rotation, position, shear);
				
				Matrix4 tempTranslateMatrix = Matrix4.Scaling(scale.x, scale.y, scale.z);
 
				Matrix4 tempRotateMatrix = new Matrix4(); 
				// Decompose hands the rotation angles in its last argument.
				tempRotateMatrix.InitZRotated(shear.z);
 
				tempTranslateMatrix.PostConcat(tempRotateMatrix);

				tempTranslateMatrix.PostTranslate(finalPos);

				// update visualization object 
 				
				PersistentSymbol persistentSymbol = new PersistentSymbol(v2DObjectList, tempTranslateMatrix, false); 

				bool alreadySymbolFileChunk = false; 

				foreach(FileChunk fileChunk in visObject.NonVisualChunks)
				{
					if(fileChunk != null && fileChunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL)
					{ 
						alreadySymbolFileChunk = true;
						break; 
					} 
				}
 
				// Existing symbol chunks are removed only after the user agrees, back to front so
				// the indices stay valid; No leaves the file unchanged.
				if(alreadySymbolFileChunk == true)
				{
					string questionText = ResourceHelper.GetString("msgSymbolChunkAlreadyExists");

					if(MessageBox.Show(questionText, ResourceHelper.GetString("strReplaceSymbolChunk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{ 
						return;
					} 
					 
					for(int fileChunkNum = visObject.NonVisualChunks.Count - 1; fileChunkNum >= 0; fileChunkNum--)
					{ 
						FileChunk fileChunk = visObject.NonVisualChunks[fileChunkNum];

						if(fileChunk != null && fileChunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL)
						{
							visObject.NonVisualChunks.RemoveAt(fileChunkNum);
						} 
					}
				} 

				FileChunk writtenSymbolFileChunk = Serialization.SymbolWriter.CreateSymbolChunk(persistentSymbol); 

				if(writtenSymbolFileChunk == null)
				{ 
					return;
				}

				visObject.NonVisualChunks.Add(writtenSymbolFileChunk); 
				SceneManager.WriteSceneNode(visObject, realFilename); 
 
				return;
			} 
			catch(Exception ex)
			{
				Logging.Log(this, "OnCmdAddReplacement2D", ex, LoggingType.Error);
			}
		}

		private void OnCmdReshapePointDeletion(object sender, EventArgs e)  
		{
			try 
			{
				Document document = view.Document; 
				// The context menu adds this command only for exactly one selected object.
				BaseObject reshapeObject = document.SelectedObjects[0] as BaseObject;
				IReshapeable iReshapeable = reshapeObject as IReshapeable;

				if(reshapeObject != null && iReshapeable != null)
				{ 
					Tool tool = new ToolReshapePointDeletion(document, reshapeObject.Foil, ResourceHelper.GetString("strUndoPointDeletion"));
					reshapeObject.Document.ToolStack.Push(tool, true);  
				} 
			}
			catch(Exception ex) 
			{
				Logging.Log(this, ex);
			}
		}

		private void OnCmdReshapePointInsertion(object sender, EventArgs e) 
		{ 
			try
			{ 
				Document document = view.Document;
				BaseObject reshapeObject = document.SelectedObjects[0] as BaseObject;
				IReshapeable iReshapeable = reshapeObject as IReshapeable;

				// Insertion and edge commands need hooks shown for the object and Poly3 geometry;
				// otherwise nothing happens.
				if(reshapeObject != null && iReshapeable != null && objHookInfos.ContainsKey(reshapeObject) == true)
				{
					HookInformation hookInfo = objHookInfos[reshapeObject];

					if(hookInfo != null && hookInfo.geometry is Poly3) 
					{ 
						Tool tool = new ToolReshapePointInsertion(document, reshapeObject.Foil, hookInfo, ResourceHelper.GetString("strUndoPointInsertion"));
						reshapeObject.Document.ToolStack.Push(tool, true); 
					}
				}
			} 
			catch(Exception ex)
			{ 
				Logging.Log(this, "OnCmdReshapePointInsertion", ex, LoggingType.Error); 
			}
		} 

		private void OnCmdReshapeEdgeTranslation(object sender, EventArgs e)
		{
			try 
			{
				Document document = view.Document;
				BaseObject reshapeObject = document.SelectedObjects[0] as BaseObject; 

				IReshapeable iReshapeable = reshapeObject as IReshapeable; 
 
				if(reshapeObject != null && iReshapeable != null && objHookInfos.ContainsKey(reshapeObject) == true)
				{ 
					HookInformation hookInfo = objHookInfos[reshapeObject];

					if(hookInfo != null && hookInfo.geometry is Poly3) 					
					{
						// This differs from OnCmdReshapeEdgesTranslation only in passing false.
						Tool tool = new ToolReshapeEdgeTranslation(document, reshapeObject.Foil, false, hookInfo, ResourceHelper.GetString("strUndoEdgeTranslation"));
						reshapeObject.Document.ToolStack.Push(tool, true); 
					}
				} 
			}
			catch(Exception ex) 
			{
				Logging.Log(this, ex); 
			}
		} 

		private void OnCmdReshapeEdgesTranslation(object sender, EventArgs e) 
		{ 
			try
			{ 
				Document document = view.Document;
				BaseObject reshapeObject = document.SelectedObjects[0] as BaseObject;

				IReshapeable iReshapeable = reshapeObject as IReshapeable; 

				if(reshapeObject != null && iReshapeable != null && objHookInfos.ContainsKey(reshapeObject) == true) 
				{ 
					HookInformation hookInfo = objHookInfos[reshapeObject];
 
					if(hookInfo != null && hookInfo.geometry is Poly3)
					{ 
						Tool tool = new ToolReshapeEdgeTranslation(document, reshapeObject.Foil, true, hookInfo, ResourceHelper.GetString("strUndoEdgesTranslation"));
						reshapeObject.Document.ToolStack.Push(tool, true);
					}
				} 
			}
			catch(Exception ex) 
			{ 
				Logging.Log(this, ex);
			} 
		}

		#endregion

		#region Static 

		/// <summary>
		/// GetThumbnailImage requires an abort callback; returning false lets the thumbnail finish.
		/// </summary>
		private static bool Dummy() 
		{ 
			return false;
		} 
		#endregion

		#region View coordinates

		/// <summary>
		/// Set while the view is panned temporarily (e.g. with the middle mouse button in the
		/// select tool); see <see cref="SkipsSlowContent"/>.
		/// </summary>
		public bool mIsTemporaryPanning;

		/// <summary>
		/// Whether slow content (texts, images) is left out of the drawing: it is while the view
		/// is panned temporarily, so the view follows the mouse.
		/// </summary>
		internal bool SkipsSlowContent { get { return mIsTemporaryPanning; } }

		/// <summary>The view's device/view-manager coordinate transformation.</summary>
		public CoordTrans ViewTrans { get { return coordTrans; } }

		/// <summary>World point to view-manager (drawing plane) coordinates.</summary>
		public Vector2 VD(Vector3 worldPoint)
		{
			return new Vector2(ViewMan2D.WCtoViewManC(worldPoint));
		}

		/// <summary>View-manager (drawing plane) point to world coordinates.</summary>
		public Vector3 Ve(Vector2 viewManPoint)
		{
			return ViewMan2D.ViewManCtoWC(viewManPoint);
		}

		/// <summary>View-manager (drawing plane) polygon to world coordinates.</summary>
		public Poly3 Ve(Poly2 viewManPoly)
		{
			return ViewMan2D.ViewManCtoWC(viewManPoly);
		}

		/// <summary>Same as <see cref="Ve(Vector2)"/>.</summary>
		public Vector3 ViewToWorld(Vector2 viewManPoint) { return Ve(viewManPoint); }

		/// <summary>Same as <see cref="Ve(Vector2)"/>.</summary>
		public Vector3 ToVector3(Vector2 viewManPoint) { return Ve(viewManPoint); }

		/// <summary>
		/// Whether a box in view-manager coordinates reaches into a rectangle of the device
		/// (a one pixel margin covers rounding).
		/// </summary>
		public bool VE(Rectangle deviceRect, BBox2 viewManBox)
		{
			Point p1 = ViewManCtoDC(viewManBox.min);
			Point p2 = ViewManCtoDC(viewManBox.max);
			Rectangle boxRect = Rectangle.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
			boxRect.Inflate(1, 1);
			return deviceRect.IntersectsWith(boxRect);
		}

		#endregion
	} 
	#endregion 
}
