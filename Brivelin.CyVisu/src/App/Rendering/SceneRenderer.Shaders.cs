/*
 * Holds the GLSL source text of the scene renderer's shaders as static strings, in vertex and
 * fragment pairs that are linked by matching varying names such as normal, position, eye_dir,
 * lt_dir_obj, lt_dist, beam_dir_obj and projShadow. The normal-mapped vertex shaders turn light,
 * beam and eye directions into tangent space, using a per-vertex tangent attribute, so that the
 * bump fragment shaders can light against a normal read from a texture. The shadow variants
 * compute projShadow as texture matrix 2 times the eye-space position. For the cube-map shadow,
 * DepthPackFragmentShader writes the distance divided by zFar, spread over three colour channels,
 * and the point-light shadow shaders unpack it with the inverse weights, scale it by zFar and
 * compare it to the current distance. Uniform names such as lt_color, zFar and shadowMap must
 * match the names the caller sets.
 */
using System.Drawing;

namespace App.Rendering
{
  // The GLSL shader sources of the scene renderer.
  internal partial class SceneRenderer : DefaultRenderer
  {
    // Basic vertex shader, no textures, no lighting.
    private static string BasicVertexShader =
      "void main()                   \n" +
      "{                             \n" +
      "  gl_Position = ftransform(); \n" +
      "}                             \n";

    /// <summary>
    /// Vertex shader that only transforms the position and forwards texture coordinate set 0
    /// through texture matrix 0. The body is the same as PassThroughVertexShader. ftransform()
    /// gives the same clip position as the fixed-function pipeline. This matters when a pass drawn
    /// with this shader and a fixed-function pass must produce matching depth values for the same
    /// geometry. No normal, eye-space position or shadow coordinate is written, so it cannot feed
    /// the lighting or shadow fragment shaders, which read those varyings.
    /// </summary>
    private static string TexturedVertexShader =
      "void main()                                                 \n" +
      "{                                                           \n" +
      "  gl_Position    = ftransform();                            \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0; \n" +
      "}                                                           \n";

    // Eye space normal and eye direction for directional lighting.
    private static string EyeSpaceVertexShader =
      "// Interpolated values passed to the fragment shader:        \n" +
      "varying vec3 normal;  // Current fragment normal.            \n" +
      "varying vec3 eye_dir; // Points towards the eye position.    \n" +
      "                                                             \n" +
      "void main ()                                                 \n" +
      "{                                                            \n" +
      "  // Transform vertex normal into eye space:                 \n" +
      "  normal = gl_NormalMatrix * gl_Normal;                      \n" +
      "                                                             \n" +
      "  // Transform vertex position into eye space:               \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;            \n" +
      "                                                             \n" +
      "  // Calc vertex to eye direction:                           \n" +
      "  eye_dir = -normalize(vec3(position) / position.w);         \n" +
      "                                                             \n" +
      "  // Transform GL coordinates:                               \n" +
      "  gl_Position    = ftransform();                             \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;  \n" +
      "}                                                            \n";

    // As above, but with shadow mapping.
    private static string EyeSpaceShadowVertexShader =
      "// Interpolated values passed to the fragment shader:                  \n" +
      "varying vec3 normal;     // Current fragment normal.                   \n" +
      "varying vec3 eye_dir;    // Points towards the eye position.           \n" +
      "varying vec4 projShadow; // Vertex, projected into the shadow map.     \n" +
      "                                                                       \n" +
      "void main ()                                                           \n" +
      "{                                                                      \n" +
      "  // Transform vertex normal into eye space:                           \n" +
      "  normal = gl_NormalMatrix * gl_Normal;                                \n" +
      "                                                                       \n" +
      "  // Transform vertex position into eye space:                         \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;                      \n" +
      "                                                                       \n" +
      "  // Calc vertex to eye direction:                                     \n" +
      "  eye_dir = -normalize(vec3(position) / position.w);                   \n" +
      "                                                                       \n" +
      "  // Transform vertex position into shadow map:                        \n" +
      "  projShadow = gl_TextureMatrix[2] * position; \n" +
      "                                                                       \n" +
      "  // Transform GL coordinates:                                         \n" +
      "  gl_Position    = ftransform();                                       \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;            \n" +
      "}                                                                      \n";

    // Directional lighting with normal mapping.
    private static string BumpVertexShader =
      "// Interpolated values passed to the fragment shader:        \n" +
      "varying vec3 eye_dir;    // Points towards the eye position. \n" +
      "varying vec3 lt_dir_obj; // Light direction in object space. \n" +
      "uniform vec3 lt_dir;     // Points towards the light source. \n" +
      "                                                             \n" +
      "// Custom attributes:                                        \n" +
      "attribute vec3 tangent;  // Current tangent.                 \n" +
      "                                                             \n" +
      "void main ()                                                 \n" +
      "{                                                            \n" +
      "  // Transform vertex position into eye space:               \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;            \n" +
      "                                                             \n" +
      "  // Calc vertex to eye direction:                           \n" +
      "  eye_dir = -normalize(vec3(position) / position.w);         \n" +
      "                                                             \n" +
      "  // Build tangent space:                                    \n" +
      "  vec3 n = normalize(gl_NormalMatrix * gl_Normal);           \n" +
      "  vec3 t = normalize(gl_NormalMatrix * tangent);             \n" +
      "  vec3 b = cross(n, t);                                      \n" +
      "                                                             \n" +
      "  // Transform light direction into object space:            \n" +
      "  vec3 v;                                                    \n" +
      "  v.x = dot(lt_dir, t);                                      \n" +
      "  v.y = dot(lt_dir, b);                                      \n" +
      "  v.z = dot(lt_dir, n);                                      \n" +
      "  lt_dir_obj = normalize(v);                                 \n" +
      "                                                             \n" +
      "  // Transform eye direction into object space:              \n" +
      "  v.x = dot(eye_dir, t);                                     \n" +
      "  v.y = dot(eye_dir, b);                                     \n" +
      "  v.z = dot(eye_dir, n);                                     \n" +
      "  eye_dir = normalize(v);                                    \n" +
      "                                                             \n" +
      "  // Transform GL coordinates:                               \n" +
      "  gl_Position    = ftransform();                             \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;  \n" +
      "}                                                            \n";

    // With shadow mapping (see above).
    private static string BumpShadowVertexShader =
      "// Interpolated values passed to the fragment shader:                  \n" +
      "varying vec3 eye_dir;    // Points towards the eye position.           \n" +
      "varying vec3 lt_dir_obj; // Light direction in object space.           \n" +
      "uniform vec3 lt_dir;     // Points towards the light source.           \n" +
      "varying vec4 projShadow; // Vertex, projected into the shadow map.     \n" +
      "                                                                       \n" +
      "// Custom attributes:                                                  \n" +
      "attribute vec3 tangent;  // Current tangent.                           \n" +
      "                                                                       \n" +
      "void main ()                                                           \n" +
      "{                                                                      \n" +
      "  // Transform vertex position into eye space:                         \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;                      \n" +
      "                                                                       \n" +
      "  // Calc vertex to eye direction:                                     \n" +
      "  eye_dir = -normalize(vec3(position) / position.w);                   \n" +
      "                                                                       \n" +
      "  // Build tangent space:                                              \n" +
      "  vec3 n = normalize(gl_NormalMatrix * gl_Normal);                     \n" +
      "  vec3 t = normalize(gl_NormalMatrix * tangent);                       \n" +
      "  vec3 b = cross(n, t);                                                \n" +
      "                                                                       \n" +
      "  // Transform light direction into object space:                      \n" +
      "  vec3 v;                                                              \n" +
      "  v.x = dot(lt_dir, t);                                                \n" +
      "  v.y = dot(lt_dir, b);                                                \n" +
      "  v.z = dot(lt_dir, n);                                                \n" +
      "  lt_dir_obj = normalize(v);                                           \n" +
      "                                                                       \n" +
      "  // Transform eye direction into object space:                        \n" +
      "  v.x = dot(eye_dir, t);                                               \n" +
      "  v.y = dot(eye_dir, b);                                               \n" +
      "  v.z = dot(eye_dir, n);                                               \n" +
      "  eye_dir = normalize(v);                                              \n" +
      "                                                                       \n" +
      "  // Transform vertex position into shadow map:                        \n" +
      "  projShadow = gl_TextureMatrix[2] * (gl_ModelViewMatrix * gl_Vertex); \n" +
      "                                                                       \n" +
      "  // Transform GL coordinates:                                         \n" +
      "  gl_Position    = ftransform();                                       \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;            \n" +
      "}                                                                      \n";

    // Eye space position and normal for fragment lighting.
    private static string PositionNormalVertexShader =
      "// Interpolated values passed to the fragment shader:       \n" +
      "varying vec3 normal;     // Current fragment normal.        \n" +
      "varying vec4 position;   // Current fragment position.      \n" +
      "                                                            \n" +
      "void main ()                                                \n" +
      "{                                                           \n" +
      "  // Transform vertex position into eye space:              \n" +
      "  position = gl_ModelViewMatrix * gl_Vertex;                \n" +
      "                                                            \n" +
      "  // Transform vertex normal into eye space:                \n" +
      "  normal = gl_NormalMatrix * gl_Normal;                     \n" +
      "                                                            \n" +
      "  // Transform GL coordinates:                              \n" +
      "  gl_Position    = ftransform();                            \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0; \n" +
      "}                                                           \n";

    // As above with shadow mapping.
    private static string PositionNormalShadowVertexShader =
      "// Interpolated values passed to the fragment shader:                  \n" +
      "varying vec3 normal;     // Current fragment normal.                   \n" +
      "varying vec4 position;   // Current fragment position.                 \n" +
      "varying vec4 projShadow; // Vertex, projected into the shadow map.     \n" +
      "                                                                       \n" +
      "void main ()                                                           \n" +
      "{                                                                      \n" +
      "  // Transform vertex position into eye space:                         \n" +
      "  position = gl_ModelViewMatrix * gl_Vertex;                           \n" +
      "                                                                       \n" +
      "  // Transform vertex normal into eye space:                           \n" +
      "  normal = gl_NormalMatrix * gl_Normal;                                \n" +
      "                                                                       \n" +
      "  // Transform vertex position into shadow map:                        \n" +
      "  projShadow = gl_TextureMatrix[2] * position;                         \n" +
      "                                                                       \n" +
      "  // Transform GL coordinates:                                         \n" +
      "  gl_Position    = ftransform();                                       \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;            \n" +
      "}                                                                      \n";

    // Point lighting with normal mapping.
    private static string PointLightVertexShader =
      "// Light source parameters:                                   \n" +
      "uniform vec3 lt_pos;  // Position of the light source.        \n" +
      "                                                              \n" +
      "// Interpolated values passed to the fragment shader:         \n" +
      "varying vec3  eye_dir;    // Points towards the eye position. \n" +
      "varying vec3  lt_dir_obj; // Light direction in object space. \n" +
      "varying float lt_dist;    // Distance to the light source.    \n" +
      "                                                              \n" +
      "// Custom attributes:                                         \n" +
      "attribute vec3 tangent;  // Current tangent.                  \n" +
      "                                                              \n" +
      "void main ()                                                  \n" +
      "{                                                             \n" +
      "  // Transform vertex position into eye space:                \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;             \n" +
      "  vec3 pos3     = vec3(position) / position.w;                \n" +
      "                                                              \n" +
      "  // Calc vertex to eye direction:                            \n" +
      "  eye_dir = -normalize(pos3);                                 \n" +
      "                                                              \n" +
      "  // Build tangent space:                                     \n" +
      "  vec3 n = normalize(gl_NormalMatrix * gl_Normal);            \n" +
      "  vec3 t = normalize(gl_NormalMatrix * tangent);              \n" +
      "  vec3 b = cross(n, t);                                       \n" +
      "                                                              \n" +
      "  // Vertex to light direction and distance:                  \n" +
      "  vec3 L      = lt_pos - pos3;                                \n" +
      "  lt_dist     = length(L);                                    \n" +
      "  vec3 lt_dir = normalize(L);                                 \n" +
      "                                                              \n" +
      "  // Transform light direction into object space:             \n" +
      "  vec3 v;                                                     \n" +
      "  v.x = dot(lt_dir, t);                                       \n" +
      "  v.y = dot(lt_dir, b);                                       \n" +
      "  v.z = dot(lt_dir, n);                                       \n" +
      "  lt_dir_obj = normalize(v);                                  \n" +
      "                                                              \n" +
      "  // Transform eye direction into object space:               \n" +
      "  v.x = dot(eye_dir, t);                                      \n" +
      "  v.y = dot(eye_dir, b);                                      \n" +
      "  v.z = dot(eye_dir, n);                                      \n" +
      "  eye_dir = normalize(v);                                     \n" +
      "                                                              \n" +
      "  // Transform GL coordinates:                                \n" +
      "  gl_Position    = ftransform();                              \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;   \n" +
      "}                                                             \n";

    // As above with shadow mapping.
    private static string PointLightShadowVertexShader =
      "// Light source parameters:                                            \n" +
      "uniform vec3 lt_pos;  // Position of the light source.                 \n" +
      "                                                                       \n" +
      "// Interpolated values passed to the fragment shader:                  \n" +
      "varying vec3  eye_dir;    // Points towards the eye position.          \n" +
      "varying vec3  lt_dir_obj; // Light direction in object space.          \n" +
      "varying float lt_dist;    // Distance to the light source.             \n" +
      "varying vec4  projShadow; // Vertex, projected into the shadow map.    \n" +
      "                                                                       \n" +
      "// Custom attributes:                                                  \n" +
      "attribute vec3 tangent;  // Current tangent.                           \n" +
      "                                                                       \n" +
      "void main ()                                                           \n" +
      "{                                                                      \n" +
      "  // Transform vertex position into eye space:                         \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;                      \n" +
      "  vec3 pos3     = vec3(position) / position.w;                         \n" +
      "                                                                       \n" +
      "  // Calc vertex to eye direction:                                     \n" +
      "  eye_dir = -normalize(pos3);                                          \n" +
      "                                                                       \n" +
      "  // Build tangent space:                                              \n" +
      "  vec3 n = normalize(gl_NormalMatrix * gl_Normal);                     \n" +
      "  vec3 t = normalize(gl_NormalMatrix * tangent);                       \n" +
      "  vec3 b = cross(n, t);                                                \n" +
      "                                                                       \n" +
      "  // Vertex to light direction and distance:                           \n" +
      "  vec3 L      = lt_pos - pos3;                                         \n" +
      "  lt_dist     = length(L);                                             \n" +
      "  vec3 lt_dir = normalize(L);                                          \n" +
      "                                                                       \n" +
      "  // Transform light direction into object space:                      \n" +
      "  vec3 v;                                                              \n" +
      "  v.x = dot(lt_dir, t);                                                \n" +
      "  v.y = dot(lt_dir, b);                                                \n" +
      "  v.z = dot(lt_dir, n);                                                \n" +
      "  lt_dir_obj = normalize(v);                                           \n" +
      "                                                                       \n" +
      "  // Transform eye direction into object space:                        \n" +
      "  v.x = dot(eye_dir, t);                                               \n" +
      "  v.y = dot(eye_dir, b);                                               \n" +
      "  v.z = dot(eye_dir, n);                                               \n" +
      "  eye_dir = normalize(v);                                              \n" +
      "                                                                       \n" +
      "  // Transform vertex position into shadow map:                        \n" +
      "  projShadow = gl_TextureMatrix[2] * (gl_ModelViewMatrix * gl_Vertex); \n" +
      "                                                                       \n" +
      "  // Transform GL coordinates:                                         \n" +
      "  gl_Position    = ftransform();                                       \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;            \n" +
      "}                                                                      \n";

    // Eye space position and normal, passed on to the fragment shader.
    private static string PositionNormalPassVertexShader =
      "// Interpolated values passed to the fragment shader:        \n" +
      "varying vec3 normal;   // Current fragment normal.           \n" +
      "varying vec4 position; // Current fragment position.         \n" +
      "                                                             \n" +
      "void main ()                                                 \n" +
      "{                                                            \n" +
      "  // Transform vertex position into eye space:               \n" +
      "  position = gl_ModelViewMatrix * gl_Vertex;                 \n" +
      "                                                             \n" +
      "  // Transform vertex normal into eye space:                 \n" +
      "  normal = gl_NormalMatrix * gl_Normal;                      \n" +
      "                                                             \n" +
      "  // Transform GL coordinates:                               \n" +
      "  gl_Position    = ftransform();                             \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;  \n" +
      "}                                                            \n";

    // As above with shadow mapping.
    private static string PositionNormalShadowPassVertexShader =
      "// Interpolated values passed to the fragment shader:                  \n" +
      "varying vec3 normal;     // Current fragment normal.                   \n" +
      "varying vec4 position;   // Current fragment position.                 \n" +
      "varying vec4 projShadow; // Vertex, projected into the shadow map.     \n" +
      "                                                                       \n" +
      "void main ()                                                           \n" +
      "{                                                                      \n" +
      "  // Transform vertex position into eye space:                         \n" +
      "  position = gl_ModelViewMatrix * gl_Vertex;                           \n" +
      "                                                                       \n" +
      "  // Transform vertex normal into eye space:                           \n" +
      "  normal = gl_NormalMatrix * gl_Normal;                                \n" +
      "                                                                       \n" +
      "  // Transform vertex position into shadow map:                        \n" +
      "  projShadow = gl_TextureMatrix[2] * position;                         \n" +
      "                                                                       \n" +
      "  // Transform GL coordinates:                                         \n" +
      "  gl_Position    = ftransform();                                       \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;            \n" +
      "}                                                                      \n";

    // Spot lighting with normal mapping.
    private static string SpotLightVertexShader =
      "// Light source parameters:                                  \n" +
      "uniform vec3 lt_pos;     // Position of the light source.    \n" +
      "uniform vec3 beam_dir;   // Light source direction.          \n" +
      "                                                             \n" +
      "// Interpolated values passed to the fragment shader:        \n" +
      "varying vec3  eye_dir;      // Points towards the eye position. \n" +
      "varying vec3  lt_dir_obj;   // Light direction in object space. \n" +
      "varying float lt_dist;      // Distance to the light source.    \n" +
      "varying vec3  beam_dir_obj; // Light source direction.                        \n" +
      "                                                             \n" +
      "// Custom attributes:                                        \n" +
      "attribute vec3 tangent;  // Current tangent.                 \n" +
      "                                                             \n" +
      "void main ()                                                 \n" +
      "{                                                            \n" +
      "  // Transform vertex position into eye space:               \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;            \n" +
      "  vec3 pos3     = vec3(position) / position.w;               \n" +
      "                                                             \n" +
      "  // Calc vertex to eye direction:                           \n" +
      "  eye_dir = -normalize(pos3);                                \n" +
      "                                                             \n" +
      "  // Build tangent space:                                    \n" +
      "  vec3 n = normalize(gl_NormalMatrix * gl_Normal);           \n" +
      "  vec3 t = normalize(gl_NormalMatrix * tangent);             \n" +
      "  vec3 b = cross(n, t);                                      \n" +
      "                                                             \n" +
      "  // Vertex to light direction and distance:                 \n" +
      "  vec3 L      = lt_pos - pos3;                               \n" +
      "  lt_dist     = length(L);                                   \n" +
      "  vec3 lt_dir = normalize(L);                                \n" +
      "                                                             \n" +
      "  // Transform light direction into object space:            \n" +
      "  vec3 v;                                                    \n" +
      "  v.x = dot(lt_dir, t);                                      \n" +
      "  v.y = dot(lt_dir, b);                                      \n" +
      "  v.z = dot(lt_dir, n);                                      \n" +
      "  lt_dir_obj = normalize(v);                                 \n" +
      "                                                             \n" +
      "  // Transform beam direction into object space:             \n" +
      "  v.x = dot(beam_dir, t);                                    \n" +
      "  v.y = dot(beam_dir, b);                                    \n" +
      "  v.z = dot(beam_dir, n);                                    \n" +
      "  beam_dir_obj = normalize(v);                               \n" +
      "                                                             \n" +
      "  // Transform eye direction into object space:              \n" +
      "  v.x = dot(eye_dir, t);                                     \n" +
      "  v.y = dot(eye_dir, b);                                     \n" +
      "  v.z = dot(eye_dir, n);                                     \n" +
      "  eye_dir = normalize(v);                                    \n" +
      "                                                             \n" +
      "  // Transform GL coordinates:                               \n" +
      "  gl_Position    = ftransform();                             \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;  \n" +
      "}                                                            \n";

    // As above with shadow mapping.
    private static string SpotLightShadowVertexShader =
      "// Light source parameters:                                            \n" +
      "uniform vec3 lt_pos;     // Position of the light source.              \n" +
      "uniform vec3 beam_dir;   // Light source direction.                    \n" +
      "                                                                       \n" +
      "// Interpolated values passed to the fragment shader:                  \n" +
      "varying vec3  eye_dir;      // Points towards the eye position.        \n" +
      "varying vec3  lt_dir_obj;   // Light direction in object space.        \n" +
      "varying float lt_dist;      // Distance to the light source.           \n" +
      "varying vec3  beam_dir_obj; // Light source direction.                 \n" +
      "varying vec4  projShadow;   // Vertex, projected into the shadow map.  \n" +
      "                                                                       \n" +
      "// Custom attributes:                                                  \n" +
      "attribute vec3 tangent;  // Current tangent.                           \n" +
      "                                                                       \n" +
      "void main ()                                                           \n" +
      "{                                                                      \n" +
      "  // Transform vertex position into eye space:                         \n" +
      "  vec4 position = gl_ModelViewMatrix * gl_Vertex;                      \n" +
      "  vec3 pos3     = vec3(position) / position.w;                         \n" +
      "                                                                       \n" +
      "  // Calc vertex to eye direction:                                     \n" +
      "  eye_dir = -normalize(pos3);                                          \n" +
      "                                                                       \n" +
      "  // Build tangent space:                                              \n" +
      "  vec3 n = normalize(gl_NormalMatrix * gl_Normal);                     \n" +
      "  vec3 t = normalize(gl_NormalMatrix * tangent);                       \n" +
      "  vec3 b = cross(n, t);                                                \n" +
      "                                                                       \n" +
      "  // Vertex to light direction and distance:                           \n" +
      "  vec3 L      = lt_pos - pos3;                                         \n" +
      "  lt_dist     = length(L);                                             \n" +
      "  vec3 lt_dir = normalize(L);                                          \n" +
      "                                                                       \n" +
      "  // Transform light direction into object space:                      \n" +
      "  vec3 v;                                                              \n" +
      "  v.x = dot(lt_dir, t);                                                \n" +
      "  v.y = dot(lt_dir, b);                                                \n" +
      "  v.z = dot(lt_dir, n);                                                \n" +
      "  lt_dir_obj = normalize(v);                                           \n" +
      "                                                                       \n" +
      "  // Transform beam direction into object space:                       \n" +
      "  v.x = dot(beam_dir, t);                                              \n" +
      "  v.y = dot(beam_dir, b);                                              \n" +
      "  v.z = dot(beam_dir, n);                                              \n" +
      "  beam_dir_obj = normalize(v);                                         \n" +
      "                                                                       \n" +
      "  // Transform eye direction into object space:                        \n" +
      "  v.x = dot(eye_dir, t);                                               \n" +
      "  v.y = dot(eye_dir, b);                                               \n" +
      "  v.z = dot(eye_dir, n);                                               \n" +
      "  eye_dir = normalize(v);                                              \n" +
      "                                                                       \n" +
      "  // Transform vertex position into shadow map:                        \n" +
      "  projShadow = gl_TextureMatrix[2] * (gl_ModelViewMatrix * gl_Vertex); \n" +
      "                                                                       \n" +
      "  // Transform GL coordinates:                                         \n" +
      "  gl_Position    = ftransform();                                       \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;            \n" +
      "}                                                                      \n";

    // Passes the texture coordinates through.
    private static string PassThroughVertexShader =
      "void main ()                                                \n" +
      "{                                                           \n" +
      "  gl_Position    = ftransform ();                           \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0; \n" +
      "}                                                           \n";

    // View ray directions for the sky sphere.
    private static string SkyRayVertexShader =
      "varying vec3 rayDirX;                                       \n" +
      "varying vec3 rayDirY;                                       \n" +
      "uniform vec3 eyeDir;                                        \n" +
      "uniform vec3 leftDir;                                       \n" +
      "uniform vec3 upDir;                                         \n" +
      "uniform float ws;                                           \n" +
      "uniform float hs;                                           \n" +
      "uniform int height;                                         \n" +
      "void main()                                                 \n" +
      "{                                                           \n" +
      "  vec3 pos    = vec3(gl_ModelViewMatrix * gl_Vertex);       \n" +
      "  float sx    = (pos.x * ws) - 1.0;                         \n" +
      "  float sy    = ((float(height) - pos.y - 1.0) * hs) - 1.0; \n" +
      "  rayDirX     = vec3(leftDir * sx);                         \n" +
      "  rayDirY     = vec3(upDir * sy);                           \n" +
      "  gl_Position = ftransform();                               \n" +
      "}                                                           \n";

    // Eye space position only, for the shadow map.
    private static string PositionVertexShader =
      "varying vec4 position;                                    \n" +
      "void main ()                                              \n" +
      "{                                                         \n" +
      "  position    = gl_ModelViewMatrix * gl_Vertex;           \n" +
      "  gl_Position = gl_ModelViewProjectionMatrix * gl_Vertex; \n" +
      "}                                                         \n";

    // As above with texture coordinates.
    private static string PositionTexCoordVertexShader =
      "varying vec4 position;                                       \n" +
      "void main ()                                                 \n" +
      "{                                                            \n" +
      "  position       = gl_ModelViewMatrix * gl_Vertex;           \n" +
      "  gl_Position    = gl_ModelViewProjectionMatrix * gl_Vertex; \n" +
      "  gl_TexCoord[0] = gl_TextureMatrix[0] * gl_MultiTexCoord0;  \n" +
      "}                                                            \n";

    // Empty fragment shader.
    private static string EmptyFragmentShader =
      "void main()                               \n" +
      "{                                         \n" +
      "}                                         \n";

    /// <summary>
    /// Fragment shader that writes one opaque colour taken from the fixedColor uniform, with alpha
    /// fixed at 1.0. It reads no varyings or textures, so it can be linked with any vertex shader,
    /// including BasicVertexShader. If fixedColor is never set, GLSL starts uniforms at zero and
    /// the output is black.
    /// </summary>
    private static string FixedColorFragmentShader =
      "uniform vec3 fixedColor;                \n" +
      "void main()                             \n" +
      "{                                       \n" +
      "  gl_FragColor = vec4(fixedColor, 1.0); \n" +
      "}                                       \n";

    /// <summary>
    /// Fragment shader for unlit textured surfaces, computed as lt_color * (tex.rgb *
    /// ambient_color) + emissive_color. There is no normal, light direction or attenuation term, so
    /// the result does not depend on geometry orientation. The texture alpha is read but ignored,
    /// and the output alpha is always 1.0, so blending cannot make these fragments transparent.
    /// With lt_color = 0, only emissive_color remains. With ambient_color = 0, the texture
    /// contributes nothing. The sampler is named "tex" rather than "colorTexture" as in the
    /// lighting shaders, so the uniform lookup must use this name. gl_TexCoord[0] comes from the
    /// vertex stage, and only vertex shaders that assign it can be paired with this one.
    /// BasicVertexShader does not assign it, so its coordinates would be undefined here.
    /// </summary>
    private static string TexturedFragmentShader =
      "uniform vec3      lt_color;                           \n" +
      "uniform vec3      emissive_color;                     \n" +
      "uniform vec3      ambient_color;                      \n" +
      "uniform sampler2D tex;                                \n" +
      "                                                      \n" +
      "void main ()                                          \n" +
      "{                                                     \n" +
      "  // Get texture:                                     \n" +
      "  vec4 texCol = texture2D(tex, gl_TexCoord[0].st);    \n" +
      "                                                      \n" +
      "  vec3 texCol3 = texCol.rgb * ambient_color;          \n" +
      "  vec3 col = (lt_color * texCol3) + emissive_color;   \n" +
      "  gl_FragColor = vec4(col, 1.0);                      \n" +
      "}                                                     \n";

    /// <summary>
    /// Works like TexturedFragmentShader, with an alpha cutout added first: a fragment is discarded
    /// when its texel alpha is above 0.5, and is otherwise coloured lt_color * (rgb *
    /// ambient_color) + emissive_color with alpha 1.0. For example, a texel with alpha 0.8 leaves
    /// no colour and no depth, while one with alpha 0.3 or exactly 0.5 is drawn opaque.
    /// AlphaTestDepthPackFragmentShader uses the same test and threshold, so the shadow pass drops
    /// the same texels. Like that shader, it reads gl_TexCoord[0] and a sampler named tex, so its
    /// vertex shader must write texture coordinate set 0.
    /// </summary>
    private static string AlphaTestFragmentShader =
      "uniform vec3      lt_color;                           \n" +
      "uniform vec3      emissive_color;                     \n" +
      "uniform vec3      ambient_color;                      \n" +
      "uniform sampler2D tex;                                \n" +
      "                                                      \n" +
      "void main ()                                          \n" +
      "{                                                     \n" +
      "  vec4 texCol = texture2D(tex, gl_TexCoord[0].st);    \n" +
      "  if (texCol.a > 0.5)                                 \n" +
      "    discard;                                          \n" +
      "  vec3 texCol3 = texCol.rgb * ambient_color;          \n" +
      "  vec3 col = (lt_color * texCol3) + emissive_color;   \n" +
      "  gl_FragColor = vec4(col, 1.0);                      \n" +
      "}                                                     \n";

    // Fragment shader for basic directional lighting.
    private static string DirectionalLightFragmentShader =
      "// Interpolated values from the vertex shader:                                  \n" +
      "varying vec3 normal;              // Current fragment normal.                   \n" +
      "varying vec3 eye_dir;             // Points towards the eye position.           \n" +
      "                                                                                \n" +
      "// Light source parameters:                                                     \n" +
      "uniform vec3 lt_dir;              // Points towards the light source.           \n" +
      "uniform vec3 lt_color;            // Color of the light source.                 \n" +
      "                                                                                \n" +
      "// Material properties, all colors are premultiplied with the intensity:        \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                    \n" +
      "uniform vec3      specular_color; // Specular color                             \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.          \n" +
      "uniform float     transparency;   // Transparency.                              \n" +
      "uniform sampler2D colorTexture;   // Current texture.                           \n" +
      "                                                                                \n" +
      "void main ()                                                                    \n" +
      "{                                                                               \n" +
      "  // Normalize varying directions:                                              \n" +
      "  vec3 N   = normalize(normal);                                                 \n" +
      "  vec3 eye = normalize(eye_dir);                                                \n" +
      "                                                                                \n" +
      "  // Calc diffuse coefficient:                                                  \n" +
      "  float nDotVP = max(0.0, dot(N, lt_dir));                                      \n" +
      "                                                                                \n" +
      "  // Calc halfway vector between light and eye:                                 \n" +
      "  vec3 H = normalize(lt_dir + eye);                                             \n" +
      "                                                                                \n" +
      "  // Calc specular coefficient:                                                 \n" +
      "  float pf = 0.0;                                                               \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                           \n" +
      "  if (nDotVP > 0.05)                                                            \n" +
      "    pf = pow(nDotHV, shininess);                                                \n" +
      "                                                                                \n" +
      "  // Extract texture:                                                           \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                        \n" +
      "                                                                                \n" +
      "  // Calc diffuse color:                                                        \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (nDotVP * transparency); \n" +
      "                                                                                \n" +
      "  // Calc specular color:                                                       \n" +
      "  vec3 spec = specular_color * pf;                                              \n" +
      "                                                                                \n" +
      "  // Combine final pixel color:                                                 \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));             \n" +
      "}                                                                               \n";

    // As above with shadow mapping.
    private static string DirectionalShadowFragmentShader =
      "// Interpolated values from the vertex shader:                                       \n" +
      "varying vec3 normal;              // Current fragment normal.                        \n" +
      "varying vec3 eye_dir;             // Points towards the eye position.                \n" +
      "varying vec4 projShadow;          // Vertex, projected into the shadow map.          \n" +
      "                                                                                     \n" +
      "// Light source parameters:                                                          \n" +
      "uniform vec3 lt_dir;              // Points towards the light source.                \n" +
      "uniform vec3 lt_color;            // Color of the light source.                      \n" +
      "                                                                                     \n" +
      "// Material properties, all colors are premultiplied with the intensity:             \n" +
      "uniform vec3            diffuse_color;  // Diffuse material color.                   \n" +
      "uniform vec3            specular_color; // Specular color                            \n" +
      "uniform float           shininess;      // Specular exponent, premultiplied.         \n" +
      "uniform float           transparency;   // Transparency.                             \n" +
      "uniform sampler2D       colorTexture;   // Current texture.                          \n" +
      "uniform sampler2DShadow shadowMap;      // Current shadow map.                       \n" +
      "uniform float           pcfBias;        // Shadow map filter bias.                   \n" +
      "                                                                                     \n" +
      "void main ()                                                                         \n" +
      "{                                                                                    \n" +
      "  // Normalize varying directions:                                                   \n" +
      "  vec3 N   = normalize(normal);                                                      \n" +
      "  vec3 eye = normalize(eye_dir);                                                     \n" +
      "                                                                                     \n" +
      "  // Calc diffuse coefficient:                                                       \n" +
      "  float nDotVP = max(0.0, dot(N, lt_dir));                                           \n" +
      "                                                                                     \n" +
      "  // Calc halfway vector between light and eye:                                      \n" +
      "  vec3 H = normalize(lt_dir + eye);                                                  \n" +
      "                                                                                     \n" +
      "  // Calc specular coefficient:                                                      \n" +
      "  float pf = 0.0;                                                                    \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                \n" +
      "  if (nDotVP > 0.05)                                                                 \n" +
      "    pf = pow(nDotHV, shininess);                                                     \n" +
      "                                                                                     \n" +
      "  // Extract shadow coefficient:                                                     \n" +
      "  float sh = shadow2DProj(shadowMap, projShadow).r;                                  \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias, -pcfBias, 0.0, 0.0)).r;  \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias, -pcfBias, 0.0, 0.0)).r;  \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias,  pcfBias, 0.0, 0.0)).r;  \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias,  pcfBias, 0.0, 0.0)).r;  \n" +
      "  sh *= 0.20;                                                                        \n" +
      "                                                                                     \n" +
      "  // Extract texture:                                                                \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                             \n" +
      "                                                                                     \n" +
      "  // Calc diffuse color:                                                             \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (sh * nDotVP * transparency); \n" +
      "                                                                                     \n" +
      "  // Calc specular color:                                                            \n" +
      "  vec3 spec = specular_color * (pf * sh);                                            \n" +
      "                                                                                     \n" +
      "  // Combine final pixel color:                                                      \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                  \n" +
      "}                                                                                    \n";

    // Directional lighting with normal mapping.
    private static string BumpFragmentShader =
      "// Interpolated values from the vertex shader:                                     \n" +
      "varying vec3 eye_dir;             // Points towards the eye position.              \n" +
      "varying vec3 lt_dir_obj;          // Light direction in object space.              \n" +
      "                                                                                   \n" +
      "// Light source parameters:                                                        \n" +
      "uniform vec3 lt_color;            // Color of the light source.                    \n" +
      "                                                                                   \n" +
      "// Material properties, all colors are premultiplied with the intensity:           \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                       \n" +
      "uniform vec3      specular_color; // Specular color                                \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.             \n" +
      "uniform float     transparency;   // Transparency.                                 \n" +
      "uniform float     normalGain;     // Normal map gain.                              \n" +
      "uniform sampler2D colorTexture;   // Current texture.                              \n" +
      "uniform sampler2D normalTexture;  // Normal map.                                   \n" +
      "                                                                                   \n" +
      "void main ()                                                                       \n" +
      "{                                                                                  \n" +
      "  // Optain normal from normal map:                                                \n" +
      "  vec4 nrm = texture2D(normalTexture, gl_TexCoord[0].st);                          \n" +
      "                                                                                   \n" +
      "  // Apply normal map gain:                                                        \n" +
      "  vec3 N;                                                                          \n" +
      "  N.x = (nrm.r - 0.5) * 2.0 * normalGain;                                          \n" +
      "  N.y = (nrm.g - 0.5) * 2.0 * normalGain;                                          \n" +
      "  N.z = (nrm.b - 0.5) * 2.0;                                                       \n" +
      "  N = normalize(N);                                                                \n" +
      "                                                                                   \n" +
      "  // Normalize varying directions:                                                 \n" +
      "  vec3 V = normalize(eye_dir);                                                     \n" +
      "  vec3 L = normalize(lt_dir_obj);                                                  \n" +
      "                                                                                   \n" +
      "  // Calc diffuse coefficient:                                                     \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                              \n" +
      "                                                                                   \n" +
      "  // Calc halfway vector between light and eye:                                    \n" +
      "  vec3 H = normalize(L + V);                                                       \n" +
      "                                                                                   \n" +
      "  // Calc specular coefficient:                                                    \n" +
      "  float pf = 0.0;                                                                  \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                              \n" +
      "  if (nDotVP > 0.05)                                                               \n" +
      "    pf = pow(nDotHV, shininess);                                                   \n" +
      "                                                                                   \n" +
      "  // Extract texture:                                                              \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                           \n" +
      "                                                                                   \n" +
      "  // Calc diffuse color:                                                           \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (nDotVP * transparency);    \n" +
      "                                                                                   \n" +
      "  // Calc specular color:                                                          \n" +
      "  vec3 spec = specular_color * pf;                                                 \n" +
      "                                                                                   \n" +
      "  // Combine final pixel color:                                                    \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                \n" +
      "}                                                                                  \n";

    // With shadow mapping (see above).
    private static string BumpShadowFragmentShader =
      "// Interpolated values from the vertex shader:                                           \n" +
      "varying vec3 eye_dir;             // Points towards the eye position.                    \n" +
      "varying vec3 lt_dir_obj;          // Light direction in object space.                    \n" +
      "varying vec4 projShadow;          // Vertex, projected into the shadow map.              \n" +
      "                                                                                         \n" +
      "// Light source parameters:                                                              \n" +
      "uniform vec3 lt_color;            // Color of the light source.                          \n" +
      "                                                                                         \n" +
      "// Material properties, all colors are premultiplied with the intensity:                 \n" +
      "uniform vec3            diffuse_color;  // Diffuse material color.                       \n" +
      "uniform vec3            specular_color; // Specular color                                \n" +
      "uniform float           shininess;      // Specular exponent, premultiplied.             \n" +
      "uniform float           transparency;   // Transparency.                                 \n" +
      "uniform float           normalGain;     // Normal map gain.                              \n" +
      "uniform sampler2D       colorTexture;   // Current texture.                              \n" +
      "uniform sampler2D       normalTexture;  // Normal map.                                   \n" +
      "uniform sampler2DShadow shadowMap;      // Current shadow map.                           \n" +
      "uniform float           pcfBias;        // Shadow map filter bias.                       \n" +
      "                                                                                         \n" +
      "void main ()                                                                             \n" +
      "{                                                                                        \n" +
      "  // Optain normal from normal map:                                                      \n" +
      "  vec4 nrm = texture2D(normalTexture, gl_TexCoord[0].st);                                \n" +
      "                                                                                         \n" +
      "  // Apply normal map gain:                                                              \n" +
      "  vec3 N;                                                                                \n" +
      "  N.x = (nrm.r - 0.5) * 2.0 * normalGain;                                                \n" +
      "  N.y = (nrm.g - 0.5) * 2.0 * normalGain;                                                \n" +
      "  N.z = (nrm.b - 0.5) * 2.0;                                                             \n" +
      "  N = normalize(N);                                                                      \n" +
      "                                                                                         \n" +
      "  // Normalize varying directions:                                                       \n" +
      "  vec3 V = normalize(eye_dir);                                                           \n" +
      "  vec3 L = normalize(lt_dir_obj);                                                        \n" +
      "                                                                                         \n" +
      "  // Calc diffuse coefficient:                                                           \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                    \n" +
      "                                                                                         \n" +
      "  // Calc halfway vector between light and eye:                                          \n" +
      "  vec3 H = normalize(L + V);                                                             \n" +
      "                                                                                         \n" +
      "  // Calc specular coefficient:                                                          \n" +
      "  float pf = 0.0;                                                                        \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                    \n" +
      "  if (nDotVP > 0.05)                                                                     \n" +
      "    pf = pow(nDotHV, shininess);                                                         \n" +
      "                                                                                         \n" +
      "  // Extract shadow coefficient:                                                         \n" +
      "  float sh = shadow2DProj(shadowMap, projShadow).r;                                      \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias, -pcfBias, 0.0, 0.0)).r;      \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias, -pcfBias, 0.0, 0.0)).r;      \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias,  pcfBias, 0.0, 0.0)).r;      \n" +
      "  sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias,  pcfBias, 0.0, 0.0)).r;      \n" +
      "  sh *= 0.20;                                                                            \n" +
      "                                                                                         \n" +
      "  // Extract texture:                                                                    \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                 \n" +
      "                                                                                         \n" +
      "  // Calc diffuse color:                                                                 \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (nDotVP * transparency * sh);     \n" +
      "                                                                                         \n" +
      "  // Calc specular color:                                                                \n" +
      "  vec3 spec = specular_color * pf * sh;                                                  \n" +
      "                                                                                         \n" +
      "  // Combine final pixel color:                                                          \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                      \n" +
      "}                                                                                        \n";

    // Fragment lighted point light source with distance attenuation.
    private static string PointLightFragmentShader =
      "// Interpolated values from the vertex shader:                                           \n" +
      "varying vec3 normal;   // Current fragment normal.                                       \n" +
      "varying vec4 position; // Current fragment position.                                     \n" +
      "                                                                                         \n" +
      "// Light source parameters:                                                              \n" +
      "uniform vec3  lt_pos;   // Position of the light source.                                 \n" +
      "uniform vec3  lt_color; // Color of the light source.                                    \n" +
      "uniform float c_att;    // Constant distance attenuation.                                \n" +
      "uniform float l_att;    // Constant distance attenuation.                                \n" +
      "uniform float q_att;    // Constant distance attenuation.                                \n" +
      "                                                                                         \n" +
      "// Material properties, all colors are premultiplied with the intensity:                 \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                             \n" +
      "uniform vec3      specular_color; // Specular color                                      \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.                   \n" +
      "uniform float     transparency;   // Transparency.                                       \n" +
      "uniform sampler2D colorTexture;   // Current texture.                                    \n" +
      "                                                                                         \n" +
      "void main ()                                                                             \n" +
      "{                                                                                        \n" +
      "  // Get vertex position in view space:                                                  \n" +
      "  vec3 pos3 = position.xyz / position.w;                                                 \n" +
      "                                                                                         \n" +
      "  // Calc vertex to eye direction:                                                       \n" +
      "  vec3 V = -normalize(pos3);                                                             \n" +
      "                                                                                         \n" +
      "  // Normalize vertex normal:                                                            \n" +
      "  vec3 N = normalize(normal);                                                            \n" +
      "                                                                                         \n" +
      "  // Get distance and direction towards the light source:                                \n" +
      "  vec3 L = lt_pos - pos3;                                                                \n" +
      "  float lt_dist = length(L);                                                             \n" +
      "  L = normalize(L);                                                                      \n" +
      "                                                                                         \n" +
      "  // Calc diffuse coefficient:                                                           \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                    \n" +
      "                                                                                         \n" +
      "  // Calc halfway vector between light and eye:                                          \n" +
      "  vec3 H = normalize(L + V);                                                             \n" +
      "                                                                                         \n" +
      "  // Calc specular coefficient:                                                          \n" +
      "  float pf = 0.0;                                                                        \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                    \n" +
      "  if (nDotVP > 0.05)                                                                     \n" +
      "    pf = pow(nDotHV, shininess);                                                         \n" +
      "                                                                                         \n" +
      "  // Calc distance attenuation:                                                          \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                     \n" +
      "  if (c < 0.005)                                                                         \n" +
      "    c = 0.0;                                                                             \n" +
      "  else                                                                                   \n" +
      "    c  = 1.0 / c;                                                                        \n" +
      "                                                                                         \n" +
      "  // Extract texture:                                                                    \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                 \n" +
      "                                                                                         \n" +
      "  // Calc diffuse color:                                                                 \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (c * nDotVP * transparency); \n" +
      "                                                                                         \n" +
      "  // Calc specular color:                                                                \n" +
      "  vec3 spec = specular_color * (pf * c);                                            \n" +
      "                                                                                         \n" +
      "  // Combine final pixel color:                                                          \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                      \n" +
      "}                                                                                        \n";

    // As above with shadow mapping.
    private static string PointLightShadowFragmentShader =
      "// Interpolated values from the vertex shader:                                           \n" +
      "varying vec3 normal;   // Current fragment normal.                                       \n" +
      "varying vec4 position; // Current fragment position.                                     \n" +
      "                                                                                         \n" +
      "// Light source parameters:                                                              \n" +
      "uniform vec3  lt_pos;   // Position of the light source.                                 \n" +
      "uniform vec3  lt_color; // Color of the light source.                                    \n" +
      "uniform float c_att;    // Constant distance attenuation.                                \n" +
      "uniform float l_att;    // Constant distance attenuation.                                \n" +
      "uniform float q_att;    // Constant distance attenuation.                                \n" +
      "                                                                                         \n" +
      "// Shadow map parameters:                                                                \n" +
      "uniform samplerCube shadowMap;  // The shadow cube map.                                  \n" +
      "uniform float       zFar;       // Far clipping distance of the light.                   \n" +
      "varying vec4        projShadow; // Vertex, projected into the shadow map.                \n" +
      "                                                                                         \n" +
      "// Material properties, all colors are premultiplied with the intensity:                 \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                             \n" +
      "uniform vec3      specular_color; // Specular color                                      \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.                   \n" +
      "uniform float     transparency;   // Transparency.                                       \n" +
      "uniform sampler2D colorTexture;   // Current texture.                                    \n" +
      "                                                                                         \n" +
      "void main ()                                                                             \n" +
      "{                                                                                        \n" +
      "  // Get vertex position in view space:                                                  \n" +
      "  vec3 pos3 = position.xyz / position.w;                                                 \n" +
      "                                                                                         \n" +
      "  // Calc vertex to eye direction:                                                       \n" +
      "  vec3 V = -normalize(pos3);                                                             \n" +
      "                                                                                         \n" +
      "  // Normalize vertex normal:                                                            \n" +
      "  vec3 N = normalize(normal);                                                            \n" +
      "                                                                                         \n" +
      "  // Get distance and direction towards the light source:                                \n" +
      "  vec3 L = lt_pos - pos3;                                                                \n" +
      "  float lt_dist = length(L);                                                             \n" +
      "  L = normalize(L);                                                                      \n" +
      "                                                                                         \n" +
      "  // Calc diffuse coefficient:                                                           \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                    \n" +
      "                                                                                         \n" +
      "  // Calc halfway vector between light and eye:                                          \n" +
      "  vec3 H = normalize(L + V);                                                             \n" +
      "                                                                                         \n" +
      "  // Calc specular coefficient:                                                          \n" +
      "  float pf = 0.0;                                                                        \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                    \n" +
      "  if (nDotVP > 0.05)                                                                     \n" +
      "    pf = pow(nDotHV, shininess);                                                         \n" +
      "                                                                                         \n" +
      "  // Calc distance attenuation:                                                          \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                     \n" +
      "  if (c < 0.005)                                                                         \n" +
      "    c = 0.0;                                                                             \n" +
      "  else                                                                                   \n" +
      "    c  = 1.0 / c;                                                                        \n" +
      "                                                                                         \n" +
      "  // Calc shadow:                                                                        \n" +
      "  vec3 bitShifts = vec3(1.0 / (256.0 * 256.0), 1.0 / 256.0, 1.0);                        \n" +
      "  vec3 shDir = projShadow.xyz / projShadow.w;                                            \n" +
      "  float bias = length(shDir);                                                            \n" +
      "  vec3 shTex = textureCube(shadowMap, normalize(shDir)).xyz;                             \n" +
      "  float shv = dot(shTex, bitShifts) * zFar;                                              \n" +
      "  float sh = shv <= bias ? 0.0 : 1.0;                                                     \n" +
      "                                                                                         \n" +
      "  // Extract texture:                                                                    \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                 \n" +
      "                                                                                         \n" +
      "  // Calc diffuse color:                                                                 \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (c * sh * nDotVP * transparency); \n" +
      "                                                                                         \n" +
      "  // Calc specular color:                                                                \n" +
      "  vec3 spec = specular_color * (pf * sh * c);                                            \n" +
      "                                                                                         \n" +
      "  // Combine final pixel color:                                                         \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                      \n" +
      "}                                                                                        \n";

    // Point lighting with normal mapping.
    private static string BumpPointLightFragmentShader =
      "// Interpolated values from the vertex shader:                                      \n" +
      "varying vec3  eye_dir;            // Points towards the eye position.               \n" +
      "varying vec3  lt_dir_obj;         // Light direction in object space.               \n" +
      "varying float lt_dist;            // Distance to the light source.                  \n" +
      "                                                                                    \n" +
      "// Light source parameters:                                                         \n" +
      "uniform vec3  lt_color;           // Color of the light source.                     \n" +
      "uniform float c_att;              // Constant distance attenuation.                 \n" +
      "uniform float l_att;              // Constant distance attenuation.                 \n" +
      "uniform float q_att;              // Constant distance attenuation.                 \n" +
      "                                                                                    \n" +
      "// Material properties, all colors are premultiplied with the intensity:            \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                        \n" +
      "uniform vec3      specular_color; // Specular color                                 \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.              \n" +
      "uniform float     transparency;   // Transparency.                                  \n" +
      "uniform float     normalGain;     // Normal map gain.                               \n" +
      "uniform sampler2D colorTexture;   // Current texture.                               \n" +
      "uniform sampler2D normalTexture;  // Normal map.                                    \n" +
      "                                                                                    \n" +
      "void main ()                                                                        \n" +
      "{                                                                                   \n" +
      "  // Optain normal from normal map:                                                 \n" +
      "  vec4 nrm = texture2D(normalTexture, gl_TexCoord[0].st);                           \n" +
      "                                                                                    \n" +
      "  // Apply normal map gain:                                                         \n" +
      "  vec3 N;                                                                           \n" +
      "  N.x = (nrm.r - 0.5) * 2.0 * normalGain;                                           \n" +
      "  N.y = (nrm.g - 0.5) * 2.0 * normalGain;                                           \n" +
      "  N.z = (nrm.b - 0.5) * 2.0;                                                        \n" +
      "  N = normalize(N);                                                                 \n" +
      "                                                                                    \n" +
      "  // Normalize varying directions:                                                  \n" +
      "  vec3 V = normalize(eye_dir);                                                      \n" +
      "  vec3 L = normalize(lt_dir_obj);                                                   \n" +
      "                                                                                    \n" +
      "  // Calc diffuse coefficient:                                                      \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                               \n" +
      "                                                                                    \n" +
      "  // Calc halfway vector between light and eye:                                     \n" +
      "  vec3 H = normalize(L + V);                                                        \n" +
      "                                                                                    \n" +
      "  // Calc specular coefficient:                                                     \n" +
      "  float pf = 0.0;                                                                   \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                               \n" +
      "  if (nDotVP > 0.05)                                                                \n" +
      "    pf = pow(nDotHV, shininess);                                                    \n" +
      "                                                                                    \n" +
      "  // Calc distance attenuation:                                                     \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                \n" +
      "  if (c < 0.005)                                                                    \n" +
      "    c = 0.0;                                                                        \n" +
      "  else                                                                              \n" +
      "    c  = 1.0 / c;                                                                   \n" +
      "                                                                                    \n" +
      "  // Extract texture:                                                               \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                            \n" +
      "                                                                                    \n" +
      "  // Calc diffuse color:                                                            \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (c * nDotVP * transparency); \n" +
      "                                                                                    \n" +
      "  // Calc specular color:                                                           \n" +
      "  vec3 spec = specular_color * (c * pf);                                            \n" +
      "                                                                                    \n" +
      "  // Combine final pixel color:                                                     \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                 \n" +
      "}                                                                                   \n";

    // With shadow mapping (see above).
    private static string BumpPointLightShadowFragmentShader =
      "// Interpolated values from the vertex shader:                                          \n" +
      "varying vec3  eye_dir;            // Points towards the eye position.                   \n" +
      "varying vec3  lt_dir_obj;         // Light direction in object space.                   \n" +
      "varying float lt_dist;            // Distance to the light source.                      \n" +
      "                                                                                        \n" +
      "// Light source parameters:                                                             \n" +
      "uniform vec3  lt_color;           // Color of the light source.                         \n" +
      "uniform float c_att;              // Constant distance attenuation.                     \n" +
      "uniform float l_att;              // Constant distance attenuation.                     \n" +
      "uniform float q_att;              // Constant distance attenuation.                     \n" +
      "                                                                                        \n" +
      "// Shadow map parameters:                                                               \n" +
      "uniform samplerCube shadowMap;  // The shadow cube map.                                 \n" +
      "uniform float       zFar;       // Far clipping distance of the light.                  \n" +
      "varying vec4        projShadow; // Vertex, projected into the shadow map.               \n" +
      "                                                                                        \n" +
      "// Material properties, all colors are premultiplied with the intensity:                \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                            \n" +
      "uniform vec3      specular_color; // Specular color                                     \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.                  \n" +
      "uniform float     transparency;   // Transparency.                                      \n" +
      "uniform float     normalGain;     // Normal map gain.                                   \n" +
      "uniform sampler2D colorTexture;   // Current texture.                                   \n" +
      "uniform sampler2D normalTexture;  // Normal map.                                        \n" +
      "                                                                                        \n" +
      "void main ()                                                                            \n" +
      "{                                                                                       \n" +
      "  // Optain normal from normal map:                                                     \n" +
      "  vec4 nrm = texture2D(normalTexture, gl_TexCoord[0].st);                               \n" +
      "                                                                                        \n" +
      "  // Apply normal map gain:                                                             \n" +
      "  vec3 N;                                                                               \n" +
      "  N.x = (nrm.r - 0.5) * 2.0 * normalGain;                                               \n" +
      "  N.y = (nrm.g - 0.5) * 2.0 * normalGain;                                               \n" +
      "  N.z = (nrm.b - 0.5) * 2.0;                                                            \n" +
      "  N = normalize(N);                                                                     \n" +
      "                                                                                        \n" +
      "  // Normalize varying directions:                                                      \n" +
      "  vec3 V = normalize(eye_dir);                                                          \n" +
      "  vec3 L = normalize(lt_dir_obj);                                                       \n" +
      "                                                                                        \n" +
      "  // Calc diffuse coefficient:                                                          \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                   \n" +
      "                                                                                        \n" +
      "  // Calc halfway vector between light and eye:                                         \n" +
      "  vec3 H = normalize(L + V);                                                            \n" +
      "                                                                                        \n" +
      "  // Calc specular coefficient:                                                         \n" +
      "  float pf = 0.0;                                                                       \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                   \n" +
      "  if (nDotVP > 0.05)                                                                    \n" +
      "    pf = pow(nDotHV, shininess);                                                        \n" +
      "                                                                                        \n" +
      "  // Calc distance attenuation:                                                         \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                    \n" +
      "  if (c < 0.005)                                                                        \n" +
      "    c = 0.0;                                                                            \n" +
      "  else                                                                                  \n" +
      "    c  = 1.0 / c;                                                                       \n" +
      "                                                                                        \n" +
      "  // Calc shadow:                                                                        \n" +
      "  vec3 bitShifts = vec3(1.0 / (256.0 * 256.0), 1.0 / 256.0, 1.0);                        \n" +
      "  vec3 shDir = projShadow.xyz / projShadow.w;                                            \n" +
      "  float bias = length(shDir);                                                            \n" +
      "  vec3 shTex = textureCube(shadowMap, normalize(shDir)).xyz;                             \n" +
      "  float shv = dot(shTex, bitShifts) * zFar;                                              \n" +
      "  float sh = shv <= bias ? 0.0 : 1.0;                                                     \n" +
      "                                                                                        \n" +
      "  // Extract texture:                                                                   \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                \n" +
      "                                                                                        \n" +
      "  // Calc diffuse color:                                                                \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (c * sh* nDotVP * transparency); \n" +
      "                                                                                        \n" +
      "  // Calc specular color:                                                               \n" +
      "  vec3 spec = specular_color * (c * pf * sh);                                           \n" +
      "                                                                                        \n" +
      "  // Combine final pixel color:                                                         \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                     \n" +
      "}                                                                                       \n";

    // Lighted spot light source with distance attenuation.
    private static string SpotLightFragmentShader =
      "// Interpolated values from the vertex shader:                                           \n" +
      "varying vec3 normal;   // Current fragment normal.                                       \n" +
      "varying vec4 position; // Current fragment position.                                     \n" +
      "                                                                                         \n" +
      "// Light source parameters:                                                              \n" +
      "uniform vec3  lt_pos;   // Position of the light source.                                 \n" +
      "uniform vec3  lt_color; // Color of the light source.                                    \n" +
      "uniform vec3  beam_dir; // Light source direction.                                       \n" +
      "uniform float c_att;    // Constant distance attenuation.                                \n" +
      "uniform float l_att;    // Constant distance attenuation.                                \n" +
      "uniform float q_att;    // Constant distance attenuation.                                \n" +
      "uniform float a_min;    // Minimum beam boundary.                                        \n" +
      "uniform float a_max;    // Maximum beam boundary.                                        \n" +
      "                                                                                         \n" +
      "// Material properties, all colors are premultiplied with the intensity:                 \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                             \n" +
      "uniform vec3      specular_color; // Specular color                                      \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.                   \n" +
      "uniform float     transparency;   // Transparency.                                       \n" +
      "uniform sampler2D colorTexture;   // Current texture.                                    \n" +
      "                                                                                         \n" +
      "void main ()                                                                             \n" +
      "{                                                                                        \n" +
      "  // Get vertex position in view space:                                                  \n" +
      "  vec3 pos3 = position.xyz / position.w;                                                 \n" +
      "                                                                                         \n" +
      "  // Calc vertex to eye direction:                                                       \n" +
      "  vec3 V = -normalize(pos3);                                                             \n" +
      "                                                                                         \n" +
      "  // Normalize vertex normal:                                                            \n" +
      "  vec3 N = normalize(normal);                                                            \n" +
      "                                                                                         \n" +
      "  // Get distance and direction towards the light source:                                \n" +
      "  vec3 L = lt_pos - pos3;                                                                \n" +
      "  float lt_dist = length(L);                                                             \n" +
      "  L = normalize(L);                                                                      \n" +
      "                                                                                         \n" +
      "  // Calc diffuse coefficient:                                                           \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                    \n" +
      "                                                                                         \n" +
      "  // Calc halfway vector between light and eye:                                          \n" +
      "  vec3 H = normalize(L + V);                                                             \n" +
      "                                                                                         \n" +
      "  // Calc specular coefficient:                                                          \n" +
      "  float pf = 0.0;                                                                        \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                    \n" +
      "  if (nDotVP > 0.05)                                                                     \n" +
      "    pf = pow(nDotHV, shininess);                                                         \n" +
      "                                                                                         \n" +
      "  // Calc distance attenuation:                                                          \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                     \n" +
      "  if (c < 0.005)                                                                         \n" +
      "    c = 0.0;                                                                             \n" +
      "  else                                                                                   \n" +
      "    c  = 1.0 / c;                                                                        \n" +
      "                                                                                         \n" +
      "  // Calc spot boundary:                                                                 \n" +
      "  float spotDot = dot(L, beam_dir);                                                      \n" +
      "  float co = smoothstep(a_max, a_min, spotDot);                                          \n" +
      "                                                                                         \n" +
      "  // Extract texture:                                                                    \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                 \n" +
      "                                                                                         \n" +
      "  // Calc diffuse color:                                                                 \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (co * c * nDotVP * transparency); \n" +
      "                                                                                         \n" +
      "  // Calc specular color:                                                                \n" +
      "  vec3 spec = specular_color * (pf * c * co);                                            \n" +
      "                                                                                         \n" +
      "  // Combine final pixel color:                                                          \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                      \n" +
      "}                                                                                        \n";

    // As above with shadow mapping.
    private static string SpotLightShadowFragmentShader =
      "// Interpolated values from the vertex shader:                                                \n" +
      "varying vec3  normal;     // Current fragment normal.                                         \n" +
      "varying vec4  position;   // Current fragment position.                                       \n" +
      "varying vec4  projShadow; // Vertex, projected into the shadow map.                           \n" +
      "                                                                                              \n" +
      "// Light source parameters:                                                                   \n" +
      "uniform vec3            lt_pos;    // Position of the light source.                           \n" +
      "uniform vec3            lt_color;  // Color of the light source.                              \n" +
      "uniform vec3            beam_dir;  // Light source direction.                                 \n" +
      "uniform float           c_att;     // Constant distance attenuation.                          \n" +
      "uniform float           l_att;     // Constant distance attenuation.                          \n" +
      "uniform float           q_att;     // Constant distance attenuation.                          \n" +
      "uniform float           a_min;     // Minimum beam boundary.                                  \n" +
      "uniform float           a_max;     // Maximum beam boundary.                                  \n" +
      "uniform sampler2DShadow shadowMap; // Current shadow map.                                     \n" +
      "uniform float           pcfBias;   // Shadow map filter bias.                                 \n" +
      "                                                                                              \n" +
      "// Material properties, all colors are premultiplied with the intensity:                      \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                                  \n" +
      "uniform vec3      specular_color; // Specular color                                           \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.                        \n" +
      "uniform float     transparency;   // Transparency.                                            \n" +
      "uniform sampler2D colorTexture;   // Current texture.                                         \n" +
      "                                                                                              \n" +
      "void main ()                                                                                  \n" +
      "{                                                                                             \n" +
      "  // Get vertex position in view space:                                                  \n" +
      "  vec3 pos3 = position.xyz / position.w;                                                 \n" +
      "                                                                                         \n" +
      "  // Calc vertex to eye direction:                                                       \n" +
      "  vec3 V = -normalize(pos3);                                                             \n" +
      "                                                                                         \n" +
      "  // Normalize vertex normal:                                                            \n" +
      "  vec3 N = normalize(normal);                                                            \n" +
      "                                                                                         \n" +
      "  // Get distance and direction towards the light source:                                \n" +
      "  vec3 L = lt_pos - pos3;                                                                \n" +
      "  float lt_dist = length(L);                                                             \n" +
      "  L = normalize(L);                                                                      \n" +
      "                                                                                         \n" +
      "  // Calc diffuse coefficient:                                                                \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                         \n" +
      "                                                                                              \n" +
      "  // Calc halfway vector between light and eye:                                               \n" +
      "  vec3 H = normalize(L + V);                                                                  \n" +
      "                                                                                              \n" +
      "  // Calc specular coefficient:                                                               \n" +
      "  float pf = 0.0;                                                                             \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                         \n" +
      "  if (nDotVP > 0.05)                                                                          \n" +
      "    pf = pow(nDotHV, shininess);                                                              \n" +
      "                                                                                              \n" +
      "  // Calc distance attenuation:                                                               \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                          \n" +
      "  if (c < 0.005)                                                                              \n" +
      "    c = 0.0;                                                                                  \n" +
      "  else                                                                                        \n" +
      "    c  = 1.0 / c;                                                                             \n" +
      "                                                                                              \n" +
      "  // Calc spot boundary:                                                                      \n" +
      "  float spotDot = dot(L, beam_dir);                                                           \n" +
      "  float co = smoothstep(a_max, a_min, spotDot);                                               \n" +
      "                                                                                              \n" +
      "  // Extract shadow coefficient:                                                              \n" +
      "  if (co > 0.005)                                                                             \n" +
      "  {                                                                                           \n" +
      "    float sh = shadow2DProj(shadowMap, projShadow).r;                                         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias, -pcfBias, 0.0, 0.0)).r;         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias, -pcfBias, 0.0, 0.0)).r;         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias,  pcfBias, 0.0, 0.0)).r;         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias,  pcfBias, 0.0, 0.0)).r;         \n" +
      "    co *= sh * 0.20;                                                                          \n" +
      "  }                                                                                           \n" +
      "                                                                                              \n" +
      "  // Extract texture:                                                                         \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                      \n" +
      "                                                                                              \n" +
      "  // Calc diffuse color:                                                                      \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (co * c * nDotVP * transparency);      \n" +
      "                                                                                              \n" +
      "  // Calc specular color:                                                                     \n" +
      "  vec3 spec = specular_color * (pf * c * co);                                                 \n" +
      "                                                                                              \n" +
      "  // Combine final pixel color:                                                               \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                           \n" +
      "}                                                                                             \n";

    // Spot lighting with normal mapping.
    private static string BumpSpotLightFragmentShader =
      "// Interpolated values from the vertex shader:                                      \n" +
      "varying vec3  eye_dir;            // Points towards the eye position.               \n" +
      "varying vec3  lt_dir_obj;         // Light direction in object space.               \n" +
      "varying float lt_dist;            // Distance to the light source.                  \n" +
      "varying vec3  beam_dir_obj;       // Light source direction.                        \n" +
      "                                                                                    \n" +
      "// Light source parameters:                                                         \n" +
      "uniform vec3  lt_color;           // Color of the light source.                     \n" +
      "uniform float c_att;              // Constant distance attenuation.                 \n" +
      "uniform float l_att;              // Constant distance attenuation.                 \n" +
      "uniform float q_att;              // Constant distance attenuation.                 \n" +
      "uniform float a_min;              // Minimum beam boundary.                         \n" +
      "uniform float a_max;              // Maximum beam boundary.                         \n" +
      "                                                                                    \n" +
      "// Material properties, all colors are premultiplied with the intensity:            \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                        \n" +
      "uniform vec3      specular_color; // Specular color                                 \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.              \n" +
      "uniform float     transparency;   // Transparency.                                  \n" +
      "uniform float     normalGain;     // Normal map gain.                               \n" +
      "uniform sampler2D colorTexture;   // Current texture.                               \n" +
      "uniform sampler2D normalTexture;  // Normal map.                                    \n" +
      "                                                                                    \n" +
      "void main ()                                                                        \n" +
      "{                                                                                   \n" +
      "  // Optain normal from normal map:                                                 \n" +
      "  vec4 nrm = texture2D(normalTexture, gl_TexCoord[0].st);                           \n" +
      "                                                                                    \n" +
      "  // Apply normal map gain:                                                         \n" +
      "  vec3 N;                                                                           \n" +
      "  N.x = (nrm.r - 0.5) * 2.0 * normalGain;                                           \n" +
      "  N.y = (nrm.g - 0.5) * 2.0 * normalGain;                                           \n" +
      "  N.z = (nrm.b - 0.5) * 2.0;                                                        \n" +
      "  N = normalize(N);                                                                 \n" +
      "                                                                                    \n" +
      "  // Normalize varying directions:                                                  \n" +
      "  vec3 V = normalize(eye_dir);                                                      \n" +
      "  vec3 L = normalize(lt_dir_obj);                                                   \n" +
      "  vec3 B = normalize(beam_dir_obj);                                                 \n" +
      "                                                                                    \n" +
      "  // Calc diffuse coefficient:                                                      \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                               \n" +
      "                                                                                    \n" +
      "  // Calc halfway vector between light and eye:                                     \n" +
      "  vec3 H = normalize(L + V);                                                        \n" +
      "                                                                                    \n" +
      "  // Calc specular coefficient:                                                     \n" +
      "  float pf = 0.0;                                                                   \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                               \n" +
      "  if (nDotVP > 0.05)                                                                \n" +
      "    pf = pow(nDotHV, shininess);                                                    \n" +
      "                                                                                    \n" +
      "  // Calc distance attenuation:                                                     \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                \n" +
      "  if (c < 0.005)                                                                    \n" +
      "    c = 0.0;                                                                        \n" +
      "  else                                                                              \n" +
      "    c  = 1.0 / c;                                                                   \n" +
      "                                                                                    \n" +
      "  // Calc spot boundary:                                                            \n" +
      "  float spotDot = dot(L, B);                                                        \n" +
      "  float co = smoothstep(a_max, a_min, spotDot);                                     \n" +
      "                                                                                    \n" +
      "  // Extract texture:                                                               \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                            \n" +
      "                                                                                    \n" +
      "  // Calc diffuse color:                                                            \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (c * co * nDotVP * transparency); \n" +
      "                                                                                    \n" +
      "  // Calc specular color:                                                           \n" +
      "  vec3 spec = specular_color * c * pf * co;                                              \n" +
      "                                                                                    \n" +
      "  // Combine final pixel color:                                                     \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                 \n" +
      "}                                                                                   \n";

    // As above with shadow mapping.
    private static string BumpSpotLightShadowFragmentShader =
      "// Interpolated values from the vertex shader:                                                \n" +
      "varying vec3  eye_dir;      // Points towards the eye position.                               \n" +
      "varying vec3  lt_dir_obj;   // Light direction in object space.                               \n" +
      "varying float lt_dist;      // Distance to the light source.                                  \n" +
      "varying vec3  beam_dir_obj; // Light source direction.                                        \n" +
      "varying vec4  projShadow;   // Vertex, projected into the shadow map.                         \n" +
      "                                                                                              \n" +
      "// Light source parameters:                                                                   \n" +
      "uniform vec3            lt_color;  // Color of the light source.                              \n" +
      "uniform float           c_att;     // Constant distance attenuation.                          \n" +
      "uniform float           l_att;     // Linear distance attenuation.                            \n" +
      "uniform float           q_att;     // Quadratic distance attenuation.                         \n" +
      "uniform float           a_min;     // Minimum beam boundary.                                  \n" +
      "uniform float           a_max;     // Maximum beam boundary.                                  \n" +
      "uniform sampler2DShadow shadowMap; // Current shadow map.                                     \n" +
      "uniform float           pcfBias;   // Shadow map filter bias.                                 \n" +
      "                                                                                              \n" +
      "// Material properties, all colors are premultiplied with the intensity:                      \n" +
      "uniform vec3      diffuse_color;  // Diffuse material color.                                  \n" +
      "uniform vec3      specular_color; // Specular color                                           \n" +
      "uniform float     shininess;      // Specular exponent, premultiplied.                        \n" +
      "uniform float     transparency;   // Transparency.                                            \n" +
      "uniform float     normalGain;     // Normal map gain.                                         \n" +
      "uniform sampler2D colorTexture;   // Current texture.                                         \n" +
      "uniform sampler2D normalTexture;  // Normal map.                                              \n" +
      "                                                                                              \n" +
      "void main ()                                                                                  \n" +
      "{                                                                                             \n" +
      "  // Optain normal from normal map:                                                           \n" +
      "  vec4 nrm = texture2D(normalTexture, gl_TexCoord[0].st);                                     \n" +
      "                                                                                              \n" +
      "  // Apply normal map gain:                                                                   \n" +
      "  vec3 N;                                                                                     \n" +
      "  N.x = (nrm.r - 0.5) * 2.0 * normalGain;                                                     \n" +
      "  N.y = (nrm.g - 0.5) * 2.0 * normalGain;                                                     \n" +
      "  N.z = (nrm.b - 0.5) * 2.0;                                                                  \n" +
      "  N = normalize(N);                                                                           \n" +
      "                                                                                              \n" +
      "  // Normalize varying directions:                                                            \n" +
      "  vec3 V = normalize(eye_dir);                                                                \n" +
      "  vec3 L = normalize(lt_dir_obj);                                                             \n" +
      "  vec3 B = normalize(beam_dir_obj);                                                           \n" +
      "                                                                                              \n" +
      "  // Calc diffuse coefficient:                                                                \n" +
      "  float nDotVP = max(0.0, dot(N, L));                                                         \n" +
      "                                                                                              \n" +
      "  // Calc halfway vector between light and eye:                                               \n" +
      "  vec3 H = normalize(L + V);                                                                  \n" +
      "                                                                                              \n" +
      "  // Calc specular coefficient:                                                               \n" +
      "  float pf = 0.0;                                                                             \n" +
      "  float nDotHV = max(0.0, dot(N, H));                                                         \n" +
      "  if (nDotVP > 0.05)                                                                          \n" +
      "    pf = pow(nDotHV, shininess);                                                              \n" +
      "                                                                                              \n" +
      "  // Calc distance attenuation:                                                               \n" +
      "  float c = c_att + (lt_dist * l_att) + (lt_dist * lt_dist * q_att);                          \n" +
      "  if (c < 0.005)                                                                              \n" +
      "    c = 0.0;                                                                                  \n" +
      "  else                                                                                        \n" +
      "    c  = 1.0 / c;                                                                             \n" +
      "                                                                                              \n" +
      "  // Calc spot boundary:                                                                      \n" +
      "  float spotDot = dot(L, B);                                                                  \n" +
      "  float co = smoothstep(a_max, a_min, spotDot);                                               \n" +
      "                                                                                              \n" +
      "  // Extract texture:                                                                         \n" +
      "  vec4 tex = texture2D(colorTexture, gl_TexCoord[0].st);                                      \n" +
      "                                                                                              \n" +
      "  if (co > 0.005)                                                                             \n" +
      "  {                                                                                           \n" +
      "    float sh = shadow2DProj(shadowMap, projShadow).r;                                         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias, -pcfBias, 0.0, 0.0)).r;         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias, -pcfBias, 0.0, 0.0)).r;         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4(-pcfBias,  pcfBias, 0.0, 0.0)).r;         \n" +
      "    sh += shadow2DProj(shadowMap, projShadow + vec4( pcfBias,  pcfBias, 0.0, 0.0)).r;         \n" +
      "    co *= sh * 0.20;                                                                          \n" +
      "  }                                                                                           \n" +
      "                                                                                              \n" +
      "  // Calc diffuse color:                                                                      \n" +
      "  vec3 diff = (lt_color * diffuse_color * vec3(tex)) * (c * co * nDotVP * transparency);      \n" +
      "                                                                                              \n" +
      "  // Calc specular color:                                                                     \n" +
      "  vec3 spec = specular_color * (c * pf * co);                                                 \n" +
      "                                                                                              \n" +
      "  // Combine final pixel color:                                                               \n" +
      "  gl_FragColor = vec4(diff + spec, min(1.0, transparency * tex.a));                           \n" +
      "}                                                                                             \n";

    // Sky sphere, sampled from a spherical texture along the view ray.
    private static string SkyTextureFragmentShader =
      "varying vec3 rayDirX;                                     \n" +
      "varying vec3 rayDirY;                                     \n" +
      "uniform vec3 eyeDir;                                      \n" +
      "uniform sampler2D tex;                                    \n" +
      "uniform float xmax;                                       \n" +
      "uniform float ymax;                                       \n" +
      "const float pi   = 3.14159;                               \n" +
      "const float eps0 = 0.00005;                               \n" +
      "void main()                                               \n" +
      "{                                                         \n" +
      "  vec3 rayDir  = normalize((eyeDir - rayDirX) - rayDirY); \n" +
      "  float v = acos(rayDir.z) / pi;                          \n" +
      "  float u = sin(v * pi);                                  \n" +
      "  if (u < -eps0 || u > eps0)                              \n" +
      "    u = acos(rayDir.x / u) / (2.0 * pi);                  \n" +
      "  if (rayDir.y >= 0.0)                                    \n" +
      "    u = 1.0 - u;                                          \n" +
      "  u = clamp(u, 0.0, xmax);                                \n" +
      "  v = clamp(v, 0.0, ymax);                                \n" +
      "  gl_FragColor = texture2D(tex, vec2(u, v));              \n" +
      "}                                                         \n";

    // This is the shader for the sky sphere, it renders a gradient from
    // high to top above the horizon and from low to bottom below it.
    private static string SkyGradientFragmentShader =
      "varying vec3 rayDirX;                                        \n" +
      "varying vec3 rayDirY;                                        \n" +
      "uniform vec3 eyeDir;                                         \n" +
      "uniform vec3 highColor;                                      \n" +
      "uniform vec3 topColor;                                       \n" +
      "uniform vec3 lowColor;                                       \n" +
      "uniform vec3 bottomColor;                                    \n" +
      "void main()                                                  \n" +
      "{                                                            \n" +
      "  vec3 rayDir  = normalize((eyeDir - rayDirX) - rayDirY);    \n" +
      "  if (rayDir.z > 0.0)                                        \n" +
      "  {                                                          \n" +
      "    float m  = abs(rayDir.z);                                \n" +
      "    vec3 col = highColor + ((topColor - highColor) * m);     \n" +
      "    gl_FragColor = vec4(col, 1.0);                           \n" +
      "  }                                                          \n" +
      "  else                                                       \n" +
      "  {                                                          \n" +
      "    float m  = 1.0 - abs(rayDir.z);                          \n" +
      "    vec3 col = bottomColor + ((lowColor - bottomColor) * m); \n" +
      "    gl_FragColor = vec4(col, 1.0);                           \n" +
      "  }                                                          \n" +
      "}                                                            \n";

    // Shadow map, the distance to the light packed into RGB.
    private static string DepthPackFragmentShader =
      "varying vec4  position;                               \n" +
      "uniform float zFar;                                   \n" +
      "void main()                                           \n" +
      "{                                                     \n" +
      "  vec3 bitSh   = vec3(256.0 * 256.0, 256.0, 1.0);     \n" +
      "  vec3 bitMask = vec3(0.0, 1.0 / 256.0, 1.0 / 256.0); \n" +
      "  vec3 pos3    = position.xyz / position.w;           \n" +
      "  float dist   = length(pos3) / zFar;                 \n" +
      "  vec3 comp    = fract(bitSh * dist);                 \n" +
      "  comp        -= comp.xxy * bitMask;                  \n" +
      "  gl_FragColor = vec4(comp.x, comp.y, comp.z, 1);     \n" +
      "}                                                     \n";

    // As above, but with alpha-channel testing.
    private static string AlphaTestDepthPackFragmentShader =
      "varying vec4      position;                           \n" +
      "uniform float     zFar;                               \n" +
      "uniform sampler2D tex;                                \n" +
      "void main()                                           \n" +
      "{                                                     \n" +
      "  vec4 texCol = texture2D(tex, gl_TexCoord[0].st);    \n" +
      "  if (texCol.a > 0.5)                                 \n" +
      "    discard;                                          \n" +
      "  vec3 bitSh   = vec3(256.0 * 256.0, 256.0, 1.0);     \n" +
      "  vec3 bitMask = vec3(0.0, 1.0 / 256.0, 1.0 / 256.0); \n" +
      "  vec3 pos3    = position.xyz / position.w;           \n" +
      "  float dist   = length(pos3) / zFar;                 \n" +
      "  vec3 comp    = fract(bitSh * dist);                 \n" +
      "  comp        -= comp.xxy * bitMask;                  \n" +
      "  gl_FragColor = vec4(comp.x, comp.y, comp.z, 1);     \n" +
      "}                                                     \n";
  }
}
