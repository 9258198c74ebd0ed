/*
 * Drives an OpenGL scene renderer on a Win32 window. GotWindow builds the device context, pixel
 * format, GL context and glyph display lists, and LostWindow tears them down in reverse under the
 * same render lock. Render makes the context current, advances the per-frame texture and shadow
 * caches, tries the GLSL path and falls back to RenderItGL, then swaps buffers. RenderItGL sets
 * the viewport and camera matrices, renders the graph by display mode, then draws the collected
 * nodes sorted by distance in a second pass. RenderToImage sends the same path into an offscreen
 * framebuffer and copies it into a Bitmap, or hands the job to a separate image renderer when that
 * fails.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Renderer;
using Brivelin.CyVisu.Windows;

using Brivelin.Preview;

using Tao.OpenGl;

#endregion

namespace App.Rendering
{
	// Renderer that uses OpenGL for rendering
	
	internal partial class SceneRenderer : DefaultRenderer
	{
	#region public properties

    public override ITexture BackgroundImage
      {
      get
        {
        return base.BackgroundImage;
        }
      set
        {
        // Setting the same texture does nothing; otherwise the outgoing image's entry is dropped
        // from textureBinder before the base stores the new one, so it is not left behind there.
        if (BackgroundImage == value)
          return;

        textureBinder.RemoveTexture(BackgroundImage);
        base.BackgroundImage = value;
        }
      }

    public override DisplayMode DisplayMode
      {
      get
        {
        return base.DisplayMode;
        }
      set
        {
        base.DisplayMode = value;
        // Re-enables client vertex arrays, so a mode change retries the array path after
        // DrawDisplayList has fallen back to glBegin/glEnd drawing.
        useVertexArrays = true;
        }
      }

	#endregion public properties

	#region construction

    public SceneRenderer(IRendererFactory creator)
      : base(creator)
      {
      openGlProperties = new OpenGLProperties(true);
      }

    public static void PreloadOpenGL()
      {
      // The returned string is discarded; the call only exercises the GL binding before any window
      // exists.
      Gl.glGetString(Gl.GL_VERSION);
      }

	#endregion construction

	#region Windows Events

    public override void GotWindow(IntPtr hWnd)
      {
      SceneManager.GetRenderLock();
      try
        {
        // Only the first window is taken; a second GotWindow while one is held returns without
        // changes.
        if (Window != IntPtr.Zero)
          return;

        base.GotWindow(hWnd);

        windowDC = User32Api.GetDC(hWnd);

        Gdi32Api.SwapBuffers(windowDC);
        // Requested format: double buffered, drawable to the window with OpenGL, 32-bit color,
        // 32-bit depth and an 8-bit stencil; pixel type 0 is the RGBA type, and the zeroed fields
        // leave those choices to ChoosePixelFormat.
        Gdi32Api.PIXELFORMATDESCRIPTOR pfd;
        pfd = new Gdi32Api.PIXELFORMATDESCRIPTOR();
        pfd.nVersion = 1;
        pfd.dwFlags = Gdi32Api.PFD_DOUBLEBUFFER | Gdi32Api.PFD_SUPPORT_OPENGL | Gdi32Api.PFD_DRAW_TO_WINDOW;

        pfd.iPixelType = (byte)0;
        pfd.cColorBits	= 32;
        pfd.cRedBits = 0;
        pfd.cRedShift = 0;
        pfd.cGreenBits = 0;
        pfd.cGreenShift = 0;
        pfd.cBlueBits = 0;
        pfd.cBlueShift = 0;
        pfd.cAlphaBits = 0;
        pfd.cAlphaShift = 0;
        pfd.cAccumBits = 0;
        pfd.cAccumRedBits = 0;
        pfd.cAccumGreenBits = 0;
        pfd.cAccumBlueBits = 0;
        pfd.cAccumAlphaBits = 0;
        pfd.cDepthBits = 32;
        pfd.cStencilBits = 8;
        
        pfd.cAuxBuffers = 0;
        pfd.iLayerType = (byte)0;
        pfd.bReserved = (byte)0;
        pfd.dwLayerMask = 0;
        pfd.dwVisibleMask = 0;
        pfd.dwDamageMask = 0;
        
        int pixelFormat = 0;
        pixelFormat = Gdi32Api.ChoosePixelFormat(windowDC, ref pfd); 
        // Each failing setup step calls LostWindow, which releases whatever was created so far,
        // including the DC, and resets the handles to zero.
        if (pixelFormat == 0)
          {
          LostWindow();
          return;
          }

        if (Gdi32Api.SetPixelFormat(windowDC, pixelFormat, ref pfd) == false)
          {
          LostWindow();
          return;
          }

        glContext = Wgl.CreateContext(windowDC);
        if (glContext == IntPtr.Zero)
          {
          LostWindow();
          return;
          }

        if (Wgl.MakeCurrent(windowDC, glContext) == false)
          {
          LostWindow();
          return;
          }

        // Properties are read only after MakeCurrent succeeds, because GL queries need a current
        // context.
        openGlProperties.AquireProperties();
        
        // A negative height asks GDI for a 12-unit character height, and weight 900 is the
        // heaviest. Outlines for character codes 0 to 255 become 256 display lists starting at
        // fontDisplayListBase, with per-glyph metrics written to glyphMetrics.
        IntPtr font = Gdi32Api.CreateFont(-12, 0, 0, 0, 900, false, false, false,
           0, 4, 0, 4, 0, "Tahoma");
        IntPtr oldfont = Gdi32Api.SelectObject(windowDC, font);
        fontDisplayListBase = Gl.glGenLists(256);
        Wgl.UseFontOutlinesW(windowDC, 0, 256, fontDisplayListBase, 0.0f, 0.0f, Wgl.WGL_FONT_POLYGONS, glyphMetrics);
        // Putting the old font back makes SelectObject return the font created above, so this
        // deletes it; the display lists keep the glyph geometry.
        Gdi32Api.DeleteObject(Gdi32Api.SelectObject(windowDC, oldfont));

        // Default state setup needs the context made current above.
        SetupOpenGL();
        }
      finally
        {
        SceneManager.ReleaseRenderLock();
        }
      }

    public override void LostWindow()
      {
     SceneManager.GetRenderLock();
      try
        {
        // The context is made current first so that the texture, buffer, shadow map and display
        // list deletions below act on this window's GL objects.
        if (windowDC != IntPtr.Zero && glContext != IntPtr.Zero)
          Wgl.MakeCurrent(windowDC, glContext);

        textureBinder.RemoveAllTextures();
        ReleaseAllBuffers();

        shadowMapCache.RemoveAllShadowMaps();
        ReleaseResources();

        // delete glyph display lists
        Gl.glDeleteLists(fontDisplayListBase, 256);
        fontDisplayListBase = -1;

        // The context is released and deleted only after all GL objects are freed, and the DC is
        // released after that.
        if (glContext != IntPtr.Zero)
          {
          Wgl.MakeCurrent(IntPtr.Zero, IntPtr.Zero);
          Wgl.DeleteContext(glContext);
          glContext = IntPtr.Zero;
          }

        if (windowDC != IntPtr.Zero)
          {
          User32Api.ReleaseDC(Window, windowDC);
          windowDC = IntPtr.Zero;
          }

        // The base handler runs last, after the GL and GDI handles are cleared.
        base.LostWindow();
        }
      finally
        {
        SceneManager.ReleaseRenderLock();
        }
      }

    public override void Resize(int width, int height)
    	{
    	base.Resize(width, height);
   		}

    
    #endregion Windows Events

	#region Rendering

    public override void Render(ISceneGraph theScene, ICameraNode theCamera)
      {
      try
        {
        // render it
        base.Render(theScene, theCamera);

        // The base pass runs even for a null scene or camera and without a GL context; the GL work
        // below needs both arguments and both handles.
        if (theScene == null || theCamera == null)
          return;

        if (windowDC != IntPtr.Zero && glContext != IntPtr.Zero)
          {
          SceneManager.GetRenderLock();
          // currentFrame counts only frames that reach GL, and the two caches are told of the new
          // frame before any drawing.
          currentFrame++;

          // start a new frame
          textureBinder.NextFrame();
          shadowMapCache.NextFrame();

	      try
	        {
            Wgl.MakeCurrent(windowDC, glContext);

            // GouraudTextured always uses the fixed-function path; other modes try RenderWithGlsl
            // first and fall back when it returns false. Either way the back buffer is swapped
            // afterwards.
            if (DisplayMode == DisplayMode.GouraudTextured ||
                RenderWithGlsl(theScene, theCamera) == false)
            {
              // render it to gl
              RenderItGL(theScene, theCamera);
            }

            // and make it visible
            Gdi32Api.SwapBuffers(windowDC);
	        }
          catch
            {
            }
          finally
            {
            // Runs inside the lock after every GL frame, even one that threw, and the lock is
            // released last.
            PruneStaleBuffers();
            SceneManager.ReleaseRenderLock();
	        }
          }
        }
      catch
        {
        }
      finally
        {
        // Runs after every call, including ones that skipped GL or failed; exceptions from the
        // whole render are swallowed.
        m_Control87.Set64();
        }
      }
    
      public override Bitmap RenderToImage(ISceneGraph theScene, ICameraNode theCamera, int imageWidth, int imageHeight)
	    {   
        // A null argument, a zero size or no context returns null here without trying the fallback
        // renderer below.
        if (theScene == null || theCamera == null)
          return null;

        if (imageWidth == 0 || imageHeight == 0)
          return null;

        if (windowDC == IntPtr.Zero && glContext == IntPtr.Zero)
          return null;

        // The size is clamped to the driver's maximum texture size: with MaxTexSize 4096, a
        // request of 5000 by 3000 renders 4096 by 3000, and the fallback renderer gets the clamped
        // size too.
        if (imageWidth > openGlProperties.MaxTexSize)
          imageWidth = openGlProperties.MaxTexSize;

        if (imageHeight > openGlProperties.MaxTexSize)
          imageHeight = openGlProperties.MaxTexSize;

        // re-layout for a temp image
        int oldW = Width;
        // The window size is saved and restored in finally, so Width and Height, and with them the
        // viewport set by RenderItGL, match the image while it renders.
        int oldH = Height;
        Resize(imageWidth, imageHeight);
        
        // first render the scene to allow all values of
        // the objects to update
        base.Render(theScene, theCamera);

        // now render it to image
        SceneManager.GetRenderLock();
        // Handles start at -1 so cleanup can tell which textures were created; retVal stays null
        // unless a framebuffer readback completes.
        int frameBuffer = -1;
        int colorbuffer = -1;
        int depthbuffer = -1;
        int colortexture = -1;
        int depthtexture = -1;
        Bitmap retVal = null;

        try
          {
          // render it to gl
          Wgl.MakeCurrent(windowDC, glContext);

          // try to do it with frame buffer objects
          if (openGlProperties.CanDoFrameBufferObjects)
            {
            // The framebuffer is first completed with renderbuffers to test FBOColorMode and
            // FBODepthMode at this size; on success, textures of the same formats replace both
            // attachments.
            int[] objects = new int[1];

            // create a new frame buffer object
            Gl.glGenFramebuffersEXT(1, objects);
            frameBuffer = objects[0];
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, frameBuffer);

            // attach a render buffer for color
            Gl.glGenRenderbuffersEXT(1, objects);
            colorbuffer = objects[0];
            Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, colorbuffer);
            Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, openGlProperties.FBOColorMode, imageWidth, imageHeight);
            Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT,
                Gl.GL_RENDERBUFFER_EXT, colorbuffer);

            // attach a render buffer for depth
            Gl.glGenRenderbuffersEXT(1, objects);
            depthbuffer = objects[0];
            Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, depthbuffer);
            Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, openGlProperties.FBODepthMode, imageWidth, imageHeight);
            Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT,
                Gl.GL_RENDERBUFFER_EXT, depthbuffer);

            // now we need some texture objects to render to
            int status = Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT);
            // On an incomplete framebuffer previousFramebuffer is 0, so the scene still draws to
            // the window's back buffer, no pixels are read and retVal stays null, which routes the
            // request to the fallback renderer.
            if (status != Gl.GL_FRAMEBUFFER_COMPLETE_EXT)
              {
              // fall back to standard rendering
              previousFramebuffer = 0;
              Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, previousFramebuffer);

              OpenGLProperties.DeleteFBO(ref colorbuffer, ref depthbuffer, ref frameBuffer);
              }
            else
              {
              Gl.glGenTextures(1, objects);
              colortexture = objects[0];
              Gl.glBindTexture(Gl.GL_TEXTURE_2D, colortexture);
              Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, openGlProperties.FBOColorMode,
                  imageWidth, imageHeight, 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, IntPtr.Zero);
              Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);
              Gl.glTexParameterf(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);

              Gl.glGenTextures(1, objects);
              depthtexture = objects[0];
              Gl.glBindTexture(Gl.GL_TEXTURE_2D, depthtexture);
              Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, openGlProperties.FBODepthMode,
                  imageWidth, imageHeight, 0, Gl.GL_DEPTH_COMPONENT, Gl.GL_UNSIGNED_BYTE, IntPtr.Zero);
              Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_DEPTH_TEXTURE_MODE, Gl.GL_INTENSITY);
              Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);
              Gl.glTexParameterf(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);
              
              Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);

              Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT,    
                  Gl.GL_TEXTURE_2D, colortexture, 0);
              Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT,
                  Gl.GL_TEXTURE_2D, depthtexture, 0);
            
              // previousFramebuffer holding the FBO id is the flag that both the readback and the
              // cleanup in finally test.
              previousFramebuffer = frameBuffer;
              Gl.glDrawBuffer(Gl.GL_COLOR_ATTACHMENT0_EXT);
              }
            }

          // and render it
          if (DisplayMode == DisplayMode.GouraudTextured ||
              RenderWithGlsl(theScene, theCamera) == false)
          {
            // render it to gl
            RenderItGL(theScene, theCamera);
          }
            
          // now allocate an image to save it to
          if (previousFramebuffer != 0)
            {
            // glReadPixels writes four bytes per pixel, R, G, B, A, so one uint holds one pixel
            // and the buffer holds width times height of them.
            uint[] imageData = new uint[imageWidth * imageHeight];

            Gl.glReadPixels(0, 0, imageWidth, imageHeight, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, imageData);

            // The Bitmap drops alpha and stores each pixel as three bytes in B, G, R order.
            retVal = new Bitmap(imageWidth, imageHeight, PixelFormat.Format24bppRgb);

            // we access a raw image
            BitmapData imageBitmapData = retVal.LockBits( 
                new Rectangle(0, 0, imageWidth, imageHeight),
                ImageLockMode.ReadWrite, 
                PixelFormat.Format24bppRgb); 

            unsafe 
              { 
              int stride = imageBitmapData.Stride;
 
              IntPtr Scan0 = imageBitmapData.Scan0; 
 
              byte* imgPtr = (byte*)Scan0; 
              uint[] imgPtr1 = imageData;
              // invStride is the row padding: with width 5 a row uses 15 bytes, and a stride of 16
              // leaves 1 byte to skip.
              int invStride = stride - imageWidth * 3;

              for (int i=0; i<imageHeight; i++) 
                { 
                // GL rows start at the bottom and Bitmap rows at the top, so output row i reads GL
                // row height - i - 1; with height 4, row 0 reads row 3.
                int srcPos = (imageHeight - i - 1) * imageWidth;

                for(int j = 0; j < imageWidth; j++) 
                  { 
                  // On a little-endian host the first byte read, red, is the low byte: bytes 10 20
                  // 30 FF give 0xFF302010, which writes 0x10 to [2], 0x20 to [1] and 0x30 to [0].
                  uint col = imgPtr1[srcPos++];

                  imgPtr[2] = (byte)((col & 0xFF));          // R
                  imgPtr[1] = (byte)((col >> 8) & 0xFF);     // G
                  imgPtr[0] = (byte)((col >> 16) & 0xFF);    // B

                  imgPtr += 3; 
                  }

                imgPtr += invStride;
                } 
              } 
            retVal.UnlockBits(imageBitmapData);
            }
          }
        catch
          {
          // Any GL or Bitmap failure leaves retVal null, which hands the request to the fallback
          // renderer.
          retVal = null;
          }
        finally
          {
          // if we were rendering it to a frame buffer, destroy this thing
          if (previousFramebuffer != 0)
            {
            // Binding framebuffer 0 and drawing to GL_BACK restores window rendering; then the
            // FBO, its renderbuffers and each texture whose handle is not -1 are deleted.
            previousFramebuffer = 0;
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, previousFramebuffer);
            Gl.glDrawBuffer(Gl.GL_BACK);

            OpenGLProperties.DeleteFBO(ref colorbuffer, ref depthbuffer, ref frameBuffer);

            Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
            int[] objs = new int[1];
            if (colortexture >= 0)
              {
              objs[0] = colortexture;
              Gl.glDeleteTextures(1, objs);
              }
            if (depthtexture >= 0)
              {
              objs[0] = depthtexture;
              Gl.glDeleteTextures(1, objs);
              }
            }
          // The lock is released before Resize restores the window size, so it is held only for GL
          // work.
          SceneManager.ReleaseRenderLock();
          Resize(oldW, oldH);
          }

        // if we were unsuccesfull rendering OpenGL, try to use another renderer
        if (retVal == null)
          {
          // The fallback renders the same scene without a window at the clamped size, with this
          // renderer's background settings and middle antialiasing, copies its Target and disposes
          // it.
          IRendererImage other = (IRendererImage)SceneManager.CreateRenderer("RendererImage");
          other.GotWindow(IntPtr.Zero);
          other.Resize(imageWidth, imageHeight);
          other.CopyBackgroundSettingsFrom(this);
          other.AAMode = AntialiasMode.Middle;
          other.Render(theScene, theCamera);
          retVal = new Bitmap(other.Target);
          other.LostWindow();
          SceneManager.DisposeRenderer(other);
          }

        return retVal;
	    }
      
      public override void PushTransform()
        {
        base.PushTransform();

        // The GL push follows the base push, so each PushTransform/PopTransform pair keeps the
        // base stack and the GL modelview stack at the same depth.
        Gl.glMatrixMode(Gl.GL_MODELVIEW);
        Gl.glPushMatrix();
        }
        
        
      public override void SetTransform(Transform3D trans)
      {
        // A null transform or matrix leaves both the base state and the GL matrix unchanged.
        if (trans == null || trans.Matrix == null)
          return;

        base.SetTransform(trans);
            
        // glMultMatrixd composes onto the current modelview, so the node's matrix applies on top
        // of the camera matrix loaded by RenderItGL and within the level saved by PushTransform.
        matrixBuffer = trans.Matrix.AsArray;
        Gl.glMultMatrixd(matrixBuffer);
      }                     
        
      public override void PopTransform()
        {
        base.PopTransform();

        Gl.glMatrixMode(Gl.GL_MODELVIEW);
        Gl.glPopMatrix();
        }

	  
    public override void RenderMe(ISceneNode node)
      {
      try 
        { 
        base.RenderMe(node);

          // Per-node drawing for each display mode; GouraudTextured and FullFeatured both use
          // RenderSolidNodeGhosted, and a mode without a case draws nothing here.
          switch(DisplayMode)
          {
            case DisplayMode.Wire:
              RenderWireframeNode(node);
              break;

            case DisplayMode.Flat:
              RenderSolidNode(node);
              break;

            case DisplayMode.FlatTextured:
              RenderSolidNodeUntextured(node);
              break;

            case DisplayMode.GouraudTextured:
              RenderSolidNodeGhosted(node);
              break;
                
            case DisplayMode.HiddenLine:
              RenderNodeOutline(node);
              break;

            case DisplayMode.Inklined:
              RenderNodeWithGhost(node);
              break;

            case DisplayMode.FullFeatured:
              RenderSolidNodeGhosted(node);
              break;
          }          
        }
      catch 
        { 
        }
      finally
        {
        // Runs after every node; exceptions from drawing a node are swallowed so the rest of the
        // scene continues.
        m_Control87.Set64();
        }
      }


    public override void TextureDeleted(ITexture theTexture)
      {
      base.TextureDeleted(theTexture);
      textureBinder.RemoveTexture(theTexture);
      }

    /// <summary>
    /// A changed texture is handled like a deleted one: its entry is removed from textureBinder.
    /// </summary>
    public override void TextureChanged(ITexture theTexture)
      {
      base.TextureChanged(theTexture);
      textureBinder.RemoveTexture(theTexture);
      }

    public override void InvalidateTextureCache()
      {
      // Only the texture cache is cleared; buffers and shadow maps are kept, unlike in LostWindow.
      textureBinder.RemoveAllTextures();
      }

    public override void InvalidateObjectCache()
      {
      ReleaseAllBuffers();
      }
    
    public override void ObjectRemovedFromSceneGraph(IDisplayListList nodes)
      {
      // A null or empty list returns before the shadow maps are invalidated.
      if (nodes == null || nodes.Count == 0)
        return;

      foreach (IDisplayList displayList in nodes)
        {
        // Each removed display list's buffers are released; added objects need no such step, since
        // DrawDisplayList obtains buffers through TryCreateBuffers when it draws.
        ReleaseBuffers(displayList);
        }
      shadowMapCache.InvalidateShadowMaps();
      }
    
    public override void ObjectAddedToSceneGraph(IDisplayListList nodes)
      {
      // Adding or moving objects invalidates the shadow maps without touching geometry buffers.
      shadowMapCache.InvalidateShadowMaps();
      }

    public override void ObjectTransformed(IDisplayListList nodes)
      {
      shadowMapCache.InvalidateShadowMaps();
      }
    
    #endregion Rendering  

    #region internal stuff

    protected void SetupOpenGL()
      {
      // Called once from GotWindow after the context is current; it sets state that RenderItGL
      // does not reset each frame, such as the depth function, blend function, line width and
      // normalization.
      Gl.glShadeModel(Gl.GL_SMOOTH);
 
      Gl.glClearDepth(1.0);			

      Gl.glEnable(Gl.GL_DEPTH_TEST);
      // LEQUAL lets a fragment at the same depth as one already drawn pass, against a depth buffer
      // cleared to 1.0, the far end.
      Gl.glDepthFunc(Gl.GL_LEQUAL);	
      Gl.glHint(Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);

      Gl.glCullFace(Gl.GL_BACK);
      Gl.glBlendFunc(Gl.GL_ONE_MINUS_SRC_ALPHA, Gl.GL_SRC_ALPHA);
      Gl.glDisable(Gl.GL_BLEND);
      Gl.glDisable(Gl.GL_POLYGON_SMOOTH);
      
      Gl.glHint(Gl.GL_LINE_SMOOTH_HINT, Gl.GL_NICEST);
      Gl.glLineWidth(1);
      
      // GL_NORMALIZE rescales normals to unit length after the modelview transform, which
      // SetTransform fills with arbitrary node matrices, including scaling ones.
      Gl.glEnable (Gl.GL_NORMALIZE); 

      //init the texture matrix
      Gl.glMatrixMode(Gl.GL_TEXTURE);
      // The texture matrix starts as identity, and the modelview matrix is left selected.
      Gl.glLoadIdentity();
      Gl.glMatrixMode(Gl.GL_MODELVIEW);
      }
      
    protected void RenderItGL(ISceneGraph theScene, ICameraNode theCamera)
      {
      // first init all stuff we need in OpenGL
      Gl.glViewport(0, 0, Width, Height);
      // The viewport follows Width and Height, so the Resize in RenderToImage sizes the offscreen
      // image; culling, blending, texturing and depth writes are reset every frame.
      Gl.glEnable(Gl.GL_CULL_FACE);
      Gl.glCullFace(Gl.GL_BACK);
      Gl.glDisable(Gl.GL_BLEND);
      Gl.glDisable(Gl.GL_TEXTURE_2D);

      Gl.glDepthMask((int)Gl.GL_TRUE);

      DrawBackground(theCamera);
            
      // setup the camera matrices
      Gl.glMatrixMode(Gl.GL_PROJECTION);

      // Projection comes from GetVrc2Npc and the modelview base from GetWc2Vrc; node transforms
      // are later multiplied onto that base.
      matrixBuffer = GetVrc2Npc().AsArray;
      Gl.glLoadMatrixd(matrixBuffer);

      Gl.glMatrixMode(Gl.GL_MODELVIEW);

      matrixBuffer = GetWc2Vrc().AsArray;
      Gl.glLoadMatrixd(matrixBuffer);

      ApplyLighting(theScene);

      // free references
      currentMaterial = null;
      // sceneNodes is nulled so the second pass below runs only if the graph render hands over a
      // new list; snap points are gathered anew each frame.
      sceneNodes = null;
      snapPointList.Clear();
      hilitedSnapPointIndex = -1;

      // render the stuff
      switch(DisplayMode)
      {
        case DisplayMode.Wire:
          RenderWireframeGraph(theScene);
          break;

        case DisplayMode.Flat:
          RenderSolidGraph(theScene);
          break;

        case DisplayMode.FlatTextured:
          RenderSolidGraphUntextured(theScene);
          break;

        case DisplayMode.GouraudTextured:
          RenderSmoothGraph(theScene);
          break;
          
        case DisplayMode.HiddenLine:
          RenderOutlines(theScene);
          break;

        case DisplayMode.Inklined:
          RenderShadedScene(theScene);
          break;

        case DisplayMode.FullFeatured:
          RenderSmoothGraph(theScene);
          break;
      }            
          
      // render measurements if wanted
      if (ShowMeasurements)
        DrawMeasures(theScene);

      // Collected nodes are drawn in a second pass, sorted by distance to the camera, each under
      // its own world transform; the list is cleared afterwards so the next frame starts empty.
      if (sceneNodes != null && sceneNodes.Count > 0)
        {
        // sort the remaining nodes by their distance to the camera
        SortSceneNodes(theCamera);
		transparentPass = true;

        foreach (ISceneNode node in sceneNodes)
          {
          PushTransform();
          SetTransform(node.WorldTransform);

          switch(DisplayMode)
          {
            case DisplayMode.Flat:
              RenderSolidNode(node);
              break;

            case DisplayMode.FlatTextured:
              RenderSolidNodeUntextured(node);
              break;

            case DisplayMode.GouraudTextured:
              RenderSolidNodeGhosted(node);
              break;
            case DisplayMode.Inklined:
              RenderNodeWithGhost(node);
              break;

            case DisplayMode.FullFeatured:
              RenderSolidNodeGhosted(node);
              break;
          }

          PopTransform();
          }
        sceneNodes.Clear();
        transparentPass = false;
        }

      // Snap points are drawn last, over the scene, only when they are visible and some were
      // gathered this frame.
      if (SnapPointsVisible && snapPointList.Count > 0)
        {
        DrawSnapPoints();
        }

      // free references
      currentMaterial = null;
      }

    private void LogMessage(string where, string aPlace)
      {
	    Logging.Log(this, where, aPlace, LoggingType.Debug);
      }

    #region texturing
   	public void PrebuildTextureCache(ISceneGraph sceneGraph)
   	  {
      // pre-render the textures
      foreach (IDisplayList node in sceneGraph.DrawableObjects)
      	{
        // Only each drawable's base texture is uploaded; nodes without a material or base texture
        // are skipped.
        IMaterial mat = node.Material;

   	  	if (mat != null)
  	  	  {
  		    ITexture tex = mat.BaseTexture;
  		    if (tex != null)
              textureBinder.TextureToGL(tex);
  		    }
		}
   	  }
    #endregion texturing


    #region display lists
    private void DrawDisplayList(IDisplayList dspList)
      {
      // First choice is buffer objects; if any call throws, buffer objects are turned off for the
      // rest of the session and the method recurses into the client-array path below, then
      // returns.
      if (openGlProperties.CanDoVertexBufferObjects)
        {
        try
          {
          // see if there are vertex arrays
          int vertHandle, normHandle, texHandle, idxHandle;
          // When TryCreateBuffers fails, execution drops to the client-array path below without
          // turning buffer objects off. Positions are 3 floats and texture coordinates 2 floats
          // per vertex, drawn as unindexed triangles: FaceCount 10 draws 30 vertices.
          if (TryCreateBuffers(dspList, out vertHandle, out normHandle, out texHandle, out idxHandle))
            {
            // setup rendering vertex arrays
            Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
            Gl.glEnableClientState(Gl.GL_NORMAL_ARRAY);
            Gl.glEnableClientState(Gl.GL_TEXTURE_COORD_ARRAY);

            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, vertHandle);
            Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, IntPtr.Zero);

            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, normHandle);
            Gl.glNormalPointer(Gl.GL_FLOAT, 0, IntPtr.Zero);

            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, texHandle);
            Gl.glTexCoordPointer(2, Gl.GL_FLOAT, 0, IntPtr.Zero);

            Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, dspList.FaceCount * 3);

            // Array buffers are unbound so that later array pointers are read as client memory,
            // not as offsets into a bound buffer.
            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
            Gl.glBindBufferARB(Gl.GL_ELEMENT_ARRAY_BUFFER_ARB, 0);

            // finished with arrays
            Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
            Gl.glDisableClientState(Gl.GL_NORMAL_ARRAY);
            Gl.glDisableClientState(Gl.GL_TEXTURE_COORD_ARRAY);

            return;
            }
          }
        catch
          {
          openGlProperties.CanDoVertexBufferObjects = false;
          DrawDisplayList(dspList);
          return;
          }
        }

      // render with standard vertex arrays
      // setup rendering vertex arrays
      vertexPositions = dspList.Vertices.Vertices;
      // Positions and normals hold 3 floats per vertex, texture coordinates 2, and faces three
      // indices per triangle.
      vertexNormals = dspList.Vertices.Normals;
      vertexTexCoords = dspList.Vertices.TexCoords;
      faceIndices = dspList.Faces;

      // first try with OpenGL functions
      if (useVertexArrays)
        {
        try
          {
          Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, vertexPositions);
          Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);

          Gl.glNormalPointer(Gl.GL_FLOAT, 0, vertexNormals);
          Gl.glEnableClientState(Gl.GL_NORMAL_ARRAY);

          Gl.glTexCoordPointer(2, Gl.GL_FLOAT, 0, vertexTexCoords);
          Gl.glEnableClientState(Gl.GL_TEXTURE_COORD_ARRAY);

          // FaceCount times 3 indices are read from faceIndices; FaceCount 10 draws 30 indices as
          // 10 triangles.
          Gl.glDrawElements(Gl.GL_TRIANGLES, dspList.FaceCount * 3, Gl.GL_UNSIGNED_INT, faceIndices);
          }
        catch
          {
          // Disable Arrays
          useVertexArrays = false;
          DrawDisplayList(dspList);       // call it another time in the new mode
          return;
          }
        }

      // if OpenGL functions do not work -> fall back to standard
      if (useVertexArrays == false)
        {
        int iLen = dspList.FaceCount * 3;
        int[] faces2 = faceIndices;
        float[] vertices2 = vertexPositions;
        float[] vertNormals2 = vertexNormals;
        float[] vertTextures2 = vertexTexCoords;

        Gl.glBegin(Gl.GL_TRIANGLES);
        try
          {
          for (int i = 0; i < iLen; i++)
            {
            int fidx = faces2[i];
            // Index 4 reads the normal and position at floats 12 to 14 and the texture coordinate
            // at floats 8 and 9.
            int vidx = fidx * 3;
            int tidx = fidx * 2;
                        
            Gl.glNormal3f(vertNormals2[vidx], vertNormals2[vidx + 1], vertNormals2[vidx + 2]);
            Gl.glTexCoord2f(vertTextures2[tidx], vertTextures2[tidx + 1]);
            Gl.glVertex3f(vertices2[vidx], vertices2[vidx + 1], vertices2[vidx + 2]);
            }
          }
        catch
          {
          }
        finally
          {
          // glEnd in finally keeps Begin and End paired even if an index runs past an array; the
          // error is swallowed, and the triangles already sent stay drawn.
          Gl.glEnd();
          }
        }
      }
    #endregion display lists


    #region debugging
    private void DrawBoundingBox(ISceneNode node)
      {
      IBounds bounds = node.WorldBounds;
      // The box is padded by the vector from BoxMin to the sphere center, scaled by 5% of the
      // radius: center (0,0,0), BoxMin (-1,-1,-1) and radius 2 give 0.1 on each axis.
      Vector3 dist = (bounds.SphereCenter - bounds.BoxMin) * (bounds.SphereRadius * 0.05);

      Vector3 min = bounds.BoxMin - dist;
      Vector3 max = bounds.BoxMax + dist;

      Gl.glMatrixMode(Gl.GL_MODELVIEW);
      Gl.glPushMatrix();

      // The camera matrix alone is loaded because the bounds are already in world space; the push
      // and pop keep the node's current modelview.
      matrixBuffer = GetWc2Vrc().AsArray;
      Gl.glLoadMatrixd(matrixBuffer);

      Gl.glColor3d(0, 1, 0);

      // The 24 vertices form 12 edges: four around the min-z face, four around the max-z face and
      // four joining them.
      Gl.glBegin(Gl.GL_LINES);
        Gl.glVertex3d(min.x, min.y, min.z);
        Gl.glVertex3d(max.x, min.y, min.z);
      
        Gl.glVertex3d(max.x, min.y, min.z);
        Gl.glVertex3d(max.x, max.y, min.z);

        Gl.glVertex3d(max.x, max.y, min.z);
        Gl.glVertex3d(min.x, max.y, min.z);

        Gl.glVertex3d(min.x, max.y, min.z);
        Gl.glVertex3d(min.x, min.y, min.z);


        Gl.glVertex3d(min.x, min.y, max.z);
        Gl.glVertex3d(max.x, min.y, max.z);
      
        Gl.glVertex3d(max.x, min.y, max.z);
        Gl.glVertex3d(max.x, max.y, max.z);

        Gl.glVertex3d(max.x, max.y, max.z);
        Gl.glVertex3d(min.x, max.y, max.z);

        Gl.glVertex3d(min.x, max.y, max.z);
        Gl.glVertex3d(min.x, min.y, max.z);


        Gl.glVertex3d(min.x, min.y, max.z);
        Gl.glVertex3d(min.x, min.y, min.z);

        Gl.glVertex3d(max.x, max.y, max.z);
        Gl.glVertex3d(max.x, max.y, min.z);
      
        Gl.glVertex3d(max.x, min.y, max.z);
        Gl.glVertex3d(max.x, min.y, min.z);

        Gl.glVertex3d(min.x, max.y, max.z);
        Gl.glVertex3d(min.x, max.y, min.z);
      Gl.glEnd();

      Gl.glPopMatrix();
      }
    #endregion debugging
    #endregion internal stuff

		private const int DefaultPoolSize = 25;
		private const int DefaultSize = 200;

		private int frameCounter;
		private IGeometryNode geometryRoot;
		private ITexture cachedTexture;
		private OpenGLProperties openGlProperties;
		/// <summary>
		/// Nonzero only while RenderToImage draws into its own framebuffer, and then holds that
		/// framebuffer's id.
		/// </summary>
		private int previousFramebuffer;
		private int renderPass;
		private IMaterial currentMaterial;
		private ISceneGraph activeSceneGraph;
		private int currentFrame;
		/// <summary>
		/// Set during the blended pass over the collected transparent nodes: they are drawn then,
		/// not collected once more.
		/// </summary>
		private bool transparentPass;

		/// <summary>
		/// The last arrays handed to GL by the client-array and immediate paths of DrawDisplayList.
		/// </summary>
		private float[] vertexPositions;
		private float[] vertexNormals;
		private float[] vertexTexCoords;
		private int[] faceIndices;

		/// <summary>
		/// Reused for each matrix passed to glLoadMatrixd and glMultMatrixd.
		/// </summary>
		private double[] matrixBuffer;
		private Vector3 cachedBoundsCenter;
		private double extrusionDistance;

		private GeometryBufferMap bufferCache = new GeometryBufferMap();
		private DisplayListList displayLists = new DisplayListList();
		private DisplayListList displayLists2 = new DisplayListList();

		private Color4 clearColor = new Color4(1, 1, 1, 0);

		/// <summary>
		/// These GL handles start at -1, the value RenderToImage also uses for an object not yet
		/// created.
		/// </summary>
		private int depthAttachment = -1;
		private int colorAttachment = -1;
		private int colorRenderbuffer = -1;
		private int shadowMapSize = 2048;
		private int backgroundTexture = -1;
		private int fixedColorCacheA = -1;
		private int glObjectSlot06 = -1;
		private int directionalCacheA = -1;
		private int directionalShadowCacheA = -1;
		private int directionalNormalCacheA = -1;
		private int directionalShadowNormalCacheA = -1;
		private int glObjectSlot11 = -1;
		private int glObjectSlot12 = -1;
		private int glObjectSlot13 = -1;
		private int glObjectSlot14 = -1;
		private int glObjectSlot15 = -1;
		private int glObjectSlot16 = -1;
		private int glObjectSlot17 = -1;
		private int glObjectSlot18 = -1;
		private int glObjectSlot19 = -1;
		private int glObjectSlot20 = -1;
		private int depthUniformsA = -1;
		private int depthTexturedUniformsA = -1;
		private int glObjectSlot23 = -1;
		private int fixedColorCacheB = -1;
		private int glObjectSlot25 = -1;

		/// <summary>
		/// Fragment shader that outputs the texel of tex at the first texture coordinate set, with
		/// no lighting.
		/// </summary>
		private string textureFragmentSource = "uniform sampler2D tex;                              \n"
			                              + "void main()                                         \n"
			                              + "{                                                   \n"
			                              + "  gl_FragColor = texture2D(tex, gl_TexCoord[0].st); \n"
										  + "}                                                   \n";

		private int glObjectSlot26 = -1;

		/// <summary>
		/// Fragment shader that discards texels whose alpha is above 0.5 and outputs the rest
		/// unchanged.
		/// </summary>
		private string alphaTestShaderSource = "uniform sampler2D tex;                              \n"
			                             + "void main()                                         \n"
			                             + "{                                                   \n"
			                             + "  vec4 texCol = texture2D(tex, gl_TexCoord[0].st);  \n"
										 + "  if (texCol.a > 0.5)                               \n"
										 + "    discard;                                        \n" 
										 + "  gl_FragColor = texCol;                            \n"
			                             + "}                                                   \n";

		private int glObjectSlot27 = -1;
		private int alphaTexturedCacheB = -1;
		private int directionalCacheB = -1;
		private int directionalShadowCacheB = -1;
		private int directionalNormalCacheB = -1;
		private int directionalShadowNormalCacheB = -1;
		private int glObjectSlot33 = -1;
		private int glObjectSlot34 = -1;
		private int glObjectSlot35 = -1;
		private int glObjectSlot36 = -1;
		private int glObjectSlot37 = -1;
		private int glObjectSlot38 = -1;
		private int glObjectSlot39 = -1;
		private int glObjectSlot40 = -1;
		private int glObjectSlot41 = -1;
		private int glObjectSlot42 = -1;
		private int depthUniformsB = -1;
		private int depthTexturedUniformsB = -1;
		private int glObjectSlot45 = -1;
		private int glObjectSlot46 = -1;
		private int glObjectSlot47 = -1;
		private int defaultProgramId = -1;
		private int glObjectSlot49 = -1;
		private int directionalProgramId = -1;
		private int directionalShadowProgramId = -1;
		private int directionalShadowNormalProgramId = -1;
		private int directionalNormalProgramId = -1;
		private int glObjectSlot54 = -1;
		private int glObjectSlot55 = -1;
		private int glObjectSlot56 = -1;
		private int glObjectSlot57 = -1;
		private int glObjectSlot58 = -1;
		private int glObjectSlot59 = -1;
		private int glObjectSlot60 = -1;
		private int glObjectSlot61 = -1;
		private int glObjectSlot62 = -1;
		private int alphaTexturedProgramId = -1;
		private int glObjectSlot64 = -1;
		private int glObjectSlot65 = -1;
		private int depthProgram = -1;
		private int depthTexturedProgram = -1;

		private TextureCache textureBinder = new TextureCache();
		private ShadowMapCache shadowMapCache = new ShadowMapCache();
		/// <summary>
		/// Cleared by DrawDisplayList when a client-array call throws, which switches drawing to
		/// glBegin/glEnd; set again by the DisplayMode setter.
		/// </summary>
		private bool useVertexArrays = true;

		/// <summary>
		/// Both are zero while no window is held, and Render skips GL work unless both are set.
		/// </summary>
		private IntPtr windowDC = IntPtr.Zero;
		private IntPtr glContext = IntPtr.Zero;

		/// <summary>
		/// Set to -1 while no glyph lists exist; GotWindow sets it to the first of 256 lists, and
		/// LostWindow deletes them and resets it.
		/// </summary>
		private int fontDisplayListBase = -1;
		/// <summary>
		/// One entry for each glyph display list, filled by UseFontOutlinesW.
		/// </summary>
		private Gdi32Api.GLYPHMETRICSFLOAT[] glyphMetrics = new Gdi32Api.GLYPHMETRICSFLOAT[256];  
      
		/// <summary>
		/// Filled during a graph render with the nodes left for the sorted second pass in
		/// RenderItGL.
		/// </summary>
		private SceneNodeList sceneNodes = new SceneNodeList();
      
		private float[] lightPositionBuffer = new float[4];
		private float[] ambientLightBuffer = new float[4];
		private float[] lightDirectionBuffer = new float[4];

		/// <summary>
		/// The list and hilitedSnapPointIndex are both reset by RenderItGL each frame.
		/// </summary>
		private List<Vector4> snapPointList = new List<Vector4>();
		private int hilitedSnapPointIndex = -1;
 }
}
