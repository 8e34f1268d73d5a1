/*
 * Collects a 3D scene through static calls (vertices and facets, cameras, lights and materials)
 * and writes it out as a binary TGF file and a text PAR material file. A caller starts each
 * camera, light or material with its Properties.Initialize call, which appends a new object to a
 * static list and moves the matching current index to it; the other Properties setters then act on
 * the entry at that index. Incoming coordinates are multiplied by nmFactor, and each vertex also
 * widens a running bounding box before it is handed to the shared tgfClass1 object.
 * FileOperations.WriteTgfFile writes the tagged header, origin, material, camera and light
 * sections and then passes the geometry to tgfClass1. WriteParFile relies on the texture folder
 * that WriteTgfFile derives from the file name.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Threading;
using System.Globalization;


namespace GammaRay
{
	/// <summary>
	/// Every field and nested class here is static, so the process holds one scene at a time and
	/// all nested classes share the same lists, counters and streams. No code shown clears the
	/// lists or resets the current indices. A second export in the same process therefore writes
	/// every camera, light and material collected so far.
	/// </summary>
	public class TgfData
    {
        #region process functions
        /// <summary>
        /// Rewrites the string in place through ref, turning each of four fixed two-character
        /// sequences into a single letter. Every camera, light and material name and every texture
        /// file name passes through it. Each match shortens the string by one character, so a name
        /// already cut to 80 characters can end up shorter. A null argument throws on the first
        /// Replace.
        /// </summary>
        private static void checkName(ref string name)
        {
            name = name.Replace("Ã¤", "ä");
            name = name.Replace("Ã¼", "ü");
            name = name.Replace("ÃŸ", "ß");
            name = name.Replace("Ã¶", "ö");
        }
        #endregion process functions

        #region process variables
        // x,y,z Extent aller geschriebenen Geometrieteile und u v min/max
        private static TGF_EXTENT extent;

        /// <summary>
        /// Multiplier applied to every incoming position, texture coordinate and camera or light
        /// vector. SetUnitFactor keeps it at unitFactor times 1e9, so with the default unit factor
        /// of 1 an input of 0.5 is stored as 5e8. GetExtent divides by the current value, so
        /// changing it after geometry was added returns bounds that mix two scales.
        /// </summary>
        private static double nmFactor = 1000000000;
        /// <summary>
        /// Holds the last value passed to SetUnitFactor so that GetUnitFactor can return it; the
        /// scaling itself goes through nmFactor.
        /// </summary>
        private static double unitFactor = 1;
        /// <summary>
        /// Geometry.Initialize resets this to 1 and VerticesScale sets it. Stored vertices are not
        /// changed by it. It is passed to the geometry writer and also multiplies the extent when
        /// the default camera is derived.
        /// </summary>
        private static double verticesScaleFactor = 1;
        /// <summary>
        /// vertexType and vertexFactor form a pair that only the SetVertexType methods in
        /// FileOperations change, always together: 3, 6, 8 or 8. Both are handed to the geometry
        /// writer in WriteTgfFileGeometry. The starting pair is VERTEX_ONLY with 3.
        /// </summary>
        private static int vertexType = (int)VERTEX_TYPE.TGF_GEOMETRY_VERTEX_ONLY;
        private static int vertexFactor = 3;

        /// <summary>
        /// Written as the string of the origin section. It stays null until SetOriginTag is called,
        /// and Encoding.GetBytes throws ArgumentNullException on null, so SetOriginTag has to run
        /// before WriteTgfFile.
        /// </summary>
        private static string fileOriginTag;       // Anwendungsname von TGF schreiben

        // gesamt TGF Dateistream
        private static FileStream tgfStream;
        /// <summary>
        /// Every binary helper in FileOperations writes through this writer. WriteTgfFileTagEnd
        /// moves the position of tgfStream underneath it to patch section sizes and then moves
        /// back.
        /// </summary>
        private static BinaryWriter tgfWriter;

        //gesamt PAR Dateistream
        private static FileStream parStream;
        /// <summary>
        /// Text writer for the PAR file, opened with Encoding.Default by WriteParFile.
        /// WriteParFileMaterial writes through it, so it may only run while WriteParFile has the
        /// writer open.
        /// </summary>
        private static StreamWriter parWriter;

        // TGF Tag Verwaltung
        private static long startTagData = 0;

        /// <summary>
        /// Each id is written as the unsigned 16-bit value that opens a section in
        /// WriteTgfFileTagStart: 0 for the header, 1 for the origin, 310 for a light, 311 for a
        /// camera and 312 for a material.
        /// </summary>
        private static int TGF_HEADER_TAG = 0;
        private static int TGF_ORIGIN_TAG = 1;
        private static int TGF_LIGHT_TAG = 310;
        private static int TGF_CAMERA_TAG = 311;
        private static int TGF_MATERIAL_TAG = 312;
        

        /// <summary>
        /// Written as a 4-byte value near the end of every light section, directly before that
        /// light's own shadow flag byte.
        /// </summary>
        private static int TGF_LIGHT_EXTENSION_SHADOW_ON = 2;

        // initialize my variables
        private static TgfClass1 tgfClass1 = new TgfClass1();

        /// <summary>
        /// Each Properties.Initialize appends to its list and advances the matching current index.
        /// Entries are therefore written in the order they were started, minus any material that
        /// Materials.Add dropped as a duplicate.
        /// </summary>
        private static ArrayList cameraPropertyArray = new ArrayList();
        private static ArrayList lightPropertyArray = new ArrayList();
        /// <summary>
        /// Holds one name/index pair for each distinct material name that passed through
        /// Materials.Add. Add and AlreadyExists search it for duplicates; materialPropertyArray is
        /// the list that actually gets written.
        /// </summary>
        private static ArrayList tgfMaterialArray = new ArrayList();
        private static ArrayList materialPropertyArray = new ArrayList();

        // Tags
        private static string completeTextureDirectory;
        /// <summary>
        /// Last path segment of completeTextureDirectory, used to build the relative texture path
        /// in the PAR file. WriteTgfFile fills both fields.
        /// </summary>
        private static string textureDirectory;  // directory der Texture für parfile

        // Anzahl der Eintreage der Properties
        private static int currentCamera = -1;
        /// <summary>
        /// Index of the entry the Properties setters work on; -1 means none has been started. A
        /// setter called at -1 indexes the list with -1 and throws ArgumentOutOfRangeException.
        /// WriteTgfFileCameras uses the camera index being -1 to decide whether to derive a default
        /// camera.
        /// </summary>
        private static int currentLight = -1;
        /// <summary>
        /// Materials.Add also decrements this when it drops a duplicate. That keeps it equal to the
        /// material count minus one, so the setters go back to the previous material.
        /// </summary>
        private static int currentMaterial = -1;

        /// <summary>
        /// Next index that Materials.Properties.Initialize hands out, post-incremented there, so
        /// the first material gets 1. GetIndex returns 0 for an unknown name, a value Initialize
        /// never assigns. Indices of dropped duplicates are not given out again.
        /// </summary>
        private static int matIndex = 1; // material index muss mindestens 1 sein!

        /// <summary>
        /// Numbered 0 to 3 in declaration order. The FileOperations setters store these values as
        /// int in vertexType.
        /// </summary>
        public enum VERTEX_TYPE
        {
            TGF_GEOMETRY_VERTEX_ONLY,
            TGF_GEOMETRY_VERTEX_WITH_NORMAL,
            TGF_GEOMETRY_VERTEX_WITH_NORMAL_AND_TEXTURE,
            TGF_GEOMETRY_VERTEX_WITHOUT_NORMAL_WITH_TEXTURE
        };
        #endregion process variables

        #region process structures
        /// <summary>
        /// Axis-aligned box. The shared extent field keeps it in the scaled units of the stored
        /// vertices, and GetExtent converts it back to caller units.
        /// </summary>
        public struct TGF_EXTENT
        {
            public TGF_VECTOR min;
            public TGF_VECTOR max;
        };

        /// <summary>
        /// View-plane window of a camera. Cameras.Add treats all four bounds being zero as not set
        /// and replaces them with a window derived from focal length and distance.
        /// </summary>
        public struct TGF_EXTENT_2D
        {
            public double min_x;
            public double max_x;
            public double min_y;
            public double max_y;
        };

        /// <summary>
        /// One double per channel. Light colors and material surface colors are narrowed to 32-bit
        /// floats in the TGF file, while the PAR file prints them as decimal text.
        /// </summary>
        public struct TGF_COLOR
        {
            public double red;
            public double green;
            public double blue;
        };

        /// <summary>
        /// Position, normal and texture coordinates. The VertexAdd overloads scale position and u/v
        /// by nmFactor but pass the normal through unchanged.
        /// </summary>
        public struct TGF_VERTEX
        {
            public double x;
            public double y;
            public double z;
            public double nx;
            public double ny;
            public double nz;
            public double u;
            public double v;
        };

        /// <summary>
        /// Holds points and directions alike. Camera and light positions and light directions are
        /// multiplied by nmFactor when stored; the camera up vector is stored as given.
        /// </summary>
        public struct TGF_VECTOR
        {
            public double x;
            public double y;
            public double z;
        };

        /// <summary>
        /// Values 0 and 1, written as the 16-bit type in a camera section.
        /// </summary>
        public enum CAMERA_TYPE
        {
            TGF_CAMERA_PARALLEL,
            TGF_CAMERA_PERSPECTIVE
        };

        public class TGF_CAMERA
        {
            public string name;
            public TGF_VECTOR position;
            public TGF_VECTOR reference;
            public double focalLength;
        };

        /// <summary>
        /// Written as the 16-bit type in a light section, so the declaration order fixes the
        /// numbers. The UNDEFINED members leave gaps, which makes SPOT_ROUND 5, PARALLEL_ROUND 9
        /// and AREA 12. The Properties setters only choose ambient, sun, point or spot; Initialize
        /// defaults to AREA.
        /// </summary>
        public enum LIGHT_TYPE
        {
            TGF_LIGHT_AMBIENT,
            TGF_LIGHT_SUN,
            TGF_LIGHT_POINT,
            TGF_LIGHT_SPOT,
            UNDEFINED1,
            TGF_LIGHT_SPOT_ROUND,
            TGF_LIGHT_SPOT_ANGULAR,
            UNDEFINED2,
            UNDEFINED3,
            TGF_LIGHT_PARALLEL_ROUND,
            TGF_LIGHT_PARALLEL_ANGULAR,
            TGF_LIGHT_TUBE,
            TGF_LIGHT_AREA
        };

        /// <summary>
        /// Name/index pair kept in tgfMaterialArray. Being a struct, foreach hands out copies, and
        /// the loops over it only read them.
        /// </summary>
        private struct TGF_MATERIAL
        {
            public String materialName;
            public int materialIndex;
        };

        #endregion

        #region Geometryfunctions
        /// <summary>
        /// Static entry points for geometry: they scale the input, keep the extent up to date and
        /// forward the data to the shared tgfClass1 object. Initialize has to run before vertices
        /// are added so the extent starts from its sentinel values.
        /// </summary>
        public class Geometry
        {
            /// <summary>
            /// Sets min to +1e20 and max to -1e20 so that the first vertex replaces every bound. If
            /// no vertex follows, min stays above max on every axis. It also resets
            /// verticesScaleFactor to 1, so VerticesScale only takes effect when called after this.
            /// </summary>
            public static void Initialize()
            {
                extent.min.x = 1e+20;
                extent.min.y = 1e+20;
                extent.min.z = 1e+20;

                extent.max.x = -1e+20;
                extent.max.y = -1e+20;
                extent.max.z = -1e+20;

                verticesScaleFactor = 1.0;

                tgfClass1.DoInitialize();
            }

            // add vertex
            private static void DoVertexAdd(TGF_VERTEX vertex)
            {
                //Richtung in tgfClass:
                tgfClass1.DoVertexAdd(vertex.x, vertex.y, vertex.z,
                    vertex.nx, vertex.ny, vertex.nz, vertex.u, vertex.v);

                // Each axis is compared on its own, so min and max describe an axis-aligned box in
                // scaled units. Example: vertices (0,5,2) and (3,1,4) leave min (0,1,2) and max
                // (3,5,4). A NaN coordinate fails these comparisons and leaves that bound
                // unchanged.
                if (extent.min.x > vertex.x)
                {
                    extent.min.x = vertex.x;
                }

                if (extent.min.y > vertex.y)
                {
                    extent.min.y = vertex.y;
                }

                if (extent.min.z > vertex.z)
                {
                    extent.min.z = vertex.z;
                }

                if (extent.max.x < vertex.x)
                {
                    extent.max.x = vertex.x;
                }

                if (extent.max.y < vertex.y)
                {
                    extent.max.y = vertex.y;
                }

                if (extent.max.z < vertex.z)
                {
                    extent.max.z = vertex.z;
                }
            }

            /// <summary>
            /// Position-only overload: the normal and u/v are set to zero whatever vertex type is
            /// selected. Example with the default nmFactor of 1e9: (0.001, 0, 2) is stored as (1e6,
            /// 0, 2e9).
            /// </summary>
            public static void VertexAdd(
                double vertexX, double vertexY, double vertexZ)
            {
                TGF_VERTEX vertex;
                vertex.x = vertexX * nmFactor;
                vertex.y = vertexY * nmFactor;
                vertex.z = vertexZ * nmFactor;
                vertex.nx = 0.0;
                vertex.ny = 0.0;
                vertex.nz = 0.0;
                vertex.u = 0.0;
                vertex.v = 0.0;

                DoVertexAdd(vertex);
            }

            /// <summary>
            /// Scales position and u/v by nmFactor and leaves the normal as given, the same as the
            /// eight-argument overload. The values land in a new local struct before being
            /// forwarded.
            /// </summary>
            public static void VertexAdd(
                TGF_VERTEX vertex)
            {
                TGF_VERTEX v;

                v.x = vertex.x * nmFactor;
                v.y = vertex.y * nmFactor;
                v.z = vertex.z * nmFactor;
                v.nx = vertex.nx;
                v.ny = vertex.ny;
                v.nz = vertex.nz;
                v.u = vertex.u * nmFactor;
                v.v = vertex.v * nmFactor;

                DoVertexAdd(v);
            }

            /// <summary>
            /// Normals are passed on exactly as given, without scaling or normalising. Texture
            /// coordinates are zero.
            /// </summary>
            public static void VertexAdd(
                double vertexX, double vertexY, double vertexZ,
                double vertexNx, double vertexNy, double vertexNz)
            {
                TGF_VERTEX vertex;

                vertex.x = vertexX * nmFactor;
                vertex.y = vertexY * nmFactor;
                vertex.z = vertexZ * nmFactor;
                vertex.nx = vertexNx;
                vertex.ny = vertexNy;
                vertex.nz = vertexNz;
                vertex.u = 0.0;
                vertex.v = 0.0;

                DoVertexAdd(vertex);
            }

            /// <summary>
            /// Texture coordinates are scaled the same way as positions, so u = 0.25 is stored as
            /// 2.5e8 with the default factor. The normal stays as given.
            /// </summary>
            public static void VertexAdd(
                double vertexX, double vertexY, double vertexZ,
                double vertexNx, double vertexNy, double vertexNz,
                double vertexU, double vertexV)
            {
                TGF_VERTEX vertex;

                vertex.x = vertexX * nmFactor;
                vertex.y = vertexY * nmFactor;
                vertex.z = vertexZ * nmFactor;
                vertex.nx = vertexNx;
                vertex.ny = vertexNy;
                vertex.nz = vertexNz;
                vertex.u = vertexU * nmFactor;
                vertex.v = vertexV * nmFactor;

                DoVertexAdd(vertex);
            }

            // move and draw
            public static void MoveDrawAddMove()
            {
                // MoveDrawAddMove passes false and MoveDrawAddDraw passes true. What the flag
                // changes is decided inside tgfClass1.
                tgfClass1.DoAddMoveDraw(false);
            }

            public static void MoveDrawAddDraw()
            {
                tgfClass1.DoAddMoveDraw(true);
            }

            // facets
            public static void FacetStart()
            {
                // The facet and definition calls are plain pass-throughs. Any rule on the order of
                // start, index and end calls is kept on the tgfClass1 side.
                tgfClass1.DoFacetStart();
            }

            /// <summary>
            /// The index goes to tgfClass1 without being checked against the number of vertices
            /// added here.
            /// </summary>
            public static void FacetSetIndex(int index)
            {
                tgfClass1.DoFacetSetIndex(index);
            }

            public static void FacetEnd()
            {
                tgfClass1.DoFacetEnd();
            }

            // definition (Gruppe)
            public static void DefinitionStart()
            {
                tgfClass1.DoDefinitionStart();
            }

            public static void DefinitionEnd()
            {
                tgfClass1.DoDefinitionEnd();
            }

            // get extent
            public static void GetExtent(ref TGF_EXTENT geometryExtent)
            {
                // Divides the stored bounds by nmFactor to return them in caller units. Example:
                // with nmFactor 1e9, a stored max.x of 3e9 comes back as 3. Before any vertex is
                // added, the ±1e20 sentinels are returned divided the same way.
                geometryExtent.min.x = extent.min.x / nmFactor;
                geometryExtent.min.y = extent.min.y / nmFactor;
                geometryExtent.min.z = extent.min.z / nmFactor;

                geometryExtent.max.x = extent.max.x / nmFactor;
                geometryExtent.max.y = extent.max.y / nmFactor;
                geometryExtent.max.z = extent.max.z / nmFactor;
            }

            /// <summary>
            /// Only values added after this call are affected; vertices, camera and light positions
            /// already stored are not rescaled. Example: 0.001 makes nmFactor 1e6, so a coordinate
            /// of 2.5 is stored as 2.5e6.
            /// </summary>
            public static void SetUnitFactor(double mFactor)
            {
                unitFactor = mFactor;
                nmFactor = mFactor * 1000000000.0;
            }

            public static double GetUnitFactor()
            {
                return unitFactor;
            }

            /// <summary>
            /// Only records the factor. It is applied by the geometry writer and to the extent used
            /// for the default camera.
            /// </summary>
            public static void VerticesScale(double scaleFactor)
            {
                verticesScaleFactor = scaleFactor;
            }

        };
        #endregion Geometryfunctions

        #region Cameras
        /// <summary>
        /// Camera entries are built through Properties and completed by Add. The setters and Add
        /// always work on the camera at currentCamera.
        /// </summary>
        public class Cameras
        {
            /// <summary>
            /// Completes the current camera: sets vpn to (0,1,1), fills in an unset view plane and
            /// zeroes both clip values. It reads position, reference and focal length, so call it
            /// after those setters. It touches only the current camera, so each camera needs its
            /// own call before the next one is started.
            /// </summary>
            public static void Add()
            {
                CameraProperties cam =
                    (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                    currentCamera];

                cam.vpn.x = 0.0;
                cam.vpn.y = 1.0;
                cam.vpn.z = 1.0;

                // Only an all-zero view plane counts as unset. A window given through Viewplane is
                // kept unchanged, including one with just a single non-zero bound.
                if (((cam.viewPlane.min_x == 0.0) && (cam.viewPlane.max_x == 0.0)) &&
                    ((cam.viewPlane.min_y == 0.0) && (cam.viewPlane.max_y == 0.0)))
                {
                    TGF_VECTOR p;
                    TGF_VECTOR r;
                    double diag;

                    p = cam.position;
                    r = cam.reference;

                    // Distance from position to reference, computed first in the xy plane and then
                    // extended by the z difference. Both points carry whatever scaling their
                    // setters applied.
                    diag = Math.Sqrt((r.x - p.x) * (r.x - p.x) +
                        (r.y - p.y) * (r.y - p.y));

                    diag = Math.Sqrt(diag * diag + (r.z - p.z) * (r.z - p.z));


                    // Half-width 18 and half-height 12 are divided by the focal length and scaled
                    // by the distance. With the Initialize defaults, position (1,1,1), reference
                    // (0,0,0) and focal length 50, diag is √3 ≈ 1.732 and the window is x ±0.624,
                    // y ±0.416. A focal length of zero yields infinite or NaN bounds.
                    cam.viewPlane.min_x = -18.0 / cam.focalLength * diag;
                    cam.viewPlane.max_x = 18.0 / cam.focalLength * diag;
                    cam.viewPlane.min_y = -12.0 / cam.focalLength * diag;
                    cam.viewPlane.max_y = 12.0 / cam.focalLength * diag;
                }

                cam.clipFront = 0.0;
                cam.clipBack = 0.0;
            }

            #region Cameraproperties
            /// <summary>
            /// A class, so the local variables in the setters refer to the stored entry and their
            /// changes persist. vpn and the clip values are only filled in by Cameras.Add.
            /// </summary>
            public class CameraProperties
            {
                public String name;
                public int type;
                public TGF_VECTOR position;
                public TGF_VECTOR reference;
                public TGF_VECTOR vpn;
                public TGF_VECTOR upVector;
                public TGF_EXTENT_2D viewPlane;
                public double clipFront;
                public double clipBack;
                public double focalLength;
            };

            public class Properties
            {
                /// <summary>
                /// Starts a new camera and makes it current. The default position and reference are
                /// stored in raw units, not multiplied by nmFactor as the Position and Viewpoint
                /// setters do. The zero view plane lets Cameras.Add compute a window.
                /// </summary>
                public static void Initialize()
                {
                    CameraProperties cam = new CameraProperties();

                    cam.name = "default";
                    cam.type = (int)CAMERA_TYPE.TGF_CAMERA_PERSPECTIVE;

                    cam.position.x = cam.position.y = cam.position.z = 1;
                    cam.reference.x = cam.reference.y = cam.reference.z = 0;
                    cam.upVector.x = cam.upVector.y = 0;
                    cam.upVector.z = 1;

                    cam.viewPlane.min_x = cam.viewPlane.max_x = 0;
                    cam.viewPlane.min_y = cam.viewPlane.max_y = 0;
                    cam.focalLength = 50.0; // as the default camera: 18 / 50 = 0.36

                    cameraPropertyArray.Add(cam);
                    currentCamera++;
                }

                /// <summary>
                /// Truncates to 80 characters first and then applies checkName, so an 85-character
                /// name keeps its first 80. A null name throws on the Length check.
                /// </summary>
                public static void Name(string name)
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.name = name;

                    if (cam.name.Length > 80)
                    {
                        cam.name = cam.name.Remove(80);
                    }

                    checkName(ref cam.name);
                }

                /// <summary>
                /// Stores the position multiplied by nmFactor, matching the vertex scaling.
                /// Example: (2, 0, 1.5) becomes (2e9, 0, 1.5e9) with the default factor.
                /// </summary>
                public static void Position(TGF_VECTOR position)
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.position = position;

                    cam.position.x *= nmFactor;
                    cam.position.y *= nmFactor;
                    cam.position.z *= nmFactor;
                }

                /// <summary>
                /// Sets the reference point, scaled the same way as Position. Cameras.Add measures
                /// the distance between these two points to size the view plane.
                /// </summary>
                public static void Viewpoint(TGF_VECTOR viewPoint)
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.reference = viewPoint;

                    cam.reference.x *= nmFactor;
                    cam.reference.y *= nmFactor;
                    cam.reference.z *= nmFactor;
                }

                /// <summary>
                /// Stored as given, without nmFactor. It is written into slots 9 to 11 of the
                /// camera section.
                /// </summary>
                public static void UpVector(TGF_VECTOR upVector)
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];
                    cam.upVector = upVector;
                }

                /// <summary>
                /// Stored without scaling. Any non-zero bound stops Cameras.Add from deriving a
                /// window.
                /// </summary>
                public static void Viewplane(TGF_EXTENT_2D viewPlane)
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.viewPlane = viewPlane;
                }

                /// <summary>
                /// Read only by Cameras.Add when it derives the view plane; it is not written to
                /// the file itself.
                /// </summary>
                public static void FocalLength(double focalLength)
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.focalLength = focalLength;
                }

                /// <summary>
                /// Sets the 16-bit type written for the camera. Cameras.Add does not look at the
                /// type, so the view plane is derived the same way for both types.
                /// </summary>
                public static void TypeParallel()
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.type = (int)CAMERA_TYPE.TGF_CAMERA_PARALLEL;
                }

                public static void TypePerspective()
                {
                    CameraProperties cam =
                        (TgfData.Cameras.CameraProperties)TgfData.cameraPropertyArray[
                        currentCamera];

                    cam.type = (int)CAMERA_TYPE.TGF_CAMERA_PERSPECTIVE;
                }
            };  // cameraProperties
            #endregion cameraProperties
        };  // Cameras
        #endregion cameras

        #region Lights
        public class Lights
        {
            public static void Add()
            {
            }


            #region Lightproperties
            /// <summary>
            /// shadowOn is a char holding 0 or 1 and is written as a single byte at the end of the
            /// light section.
            /// </summary>
            public class LightProperties
            {
                public String name;
                public int type;
                public TGF_VECTOR position;
                public TGF_VECTOR direction;
                public TGF_COLOR color;
                public double attenuation;
                public double cone;
                public double spot;
                public char shadowOn;
            };


            public class Properties
            {
                /// <summary>
                /// Starts a new light of type AREA with black color, position (0,0,1) in raw units,
                /// zero direction and shadows on, and makes it current.
                /// </summary>
                public static void Initialize()
                {
                    LightProperties light = new LightProperties();

                    light.name = "default";
                    light.type = (int)LIGHT_TYPE.TGF_LIGHT_AREA;
                    light.color.red = light.color.green = light.color.blue = 0;
                    light.attenuation = light.cone = light.spot = 0;
                    light.position.x = light.position.y = 0;
                    light.position.z = 1;
                    light.direction.x = light.direction.y = light.direction.z = 0;
                    light.shadowOn = (char)1;

                    lightPropertyArray.Add(light);
                    currentLight++;
                }

                /// <summary>
                /// Same rule as camera names: cut to 80 characters, then checkName. A null name
                /// throws.
                /// </summary>
                public static void Name(string name)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.name = name;

                    if (light.name.Length > 80)
                    {
                        light.name = light.name.Remove(80);
                    }

                    checkName(ref light.name);
                }

                /// <summary>
                /// Copies channel by channel with no range check. The values are narrowed to float
                /// when the light is written.
                /// </summary>
                public static void Color(TGF_COLOR color)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.color.red = color.red;
                    light.color.green = color.green;
                    light.color.blue = color.blue;
                }

                /// <summary>
                /// Multiplied by nmFactor like camera positions and vertices.
                /// </summary>
                public static void Position(TGF_VECTOR position)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.position = position;

                    light.position.x *= nmFactor;
                    light.position.y *= nmFactor;
                    light.position.z *= nmFactor;
                }

                /// <summary>
                /// Unlike the camera up vector, the light direction is multiplied by nmFactor, so
                /// (0,0,-1) is stored as (0,0,-1e9).
                /// </summary>
                public static void Direction(TGF_VECTOR direction)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.direction = direction;

                    light.direction.x *= nmFactor;
                    light.direction.y *= nmFactor;
                    light.direction.z *= nmFactor;
                }

                /// <summary>
                /// Each Type setter overwrites the type of the current light, so the last call
                /// wins.
                /// </summary>
                public static void TypeAmbient()
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.type = (int)LIGHT_TYPE.TGF_LIGHT_AMBIENT;
                }

                public static void TypePoint()
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.type = (int)LIGHT_TYPE.TGF_LIGHT_POINT;
                }

                public static void TypeSun()
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.type = (int)LIGHT_TYPE.TGF_LIGHT_SUN;
                }

                public static void TypeSpot()
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.type = (int)LIGHT_TYPE.TGF_LIGHT_SPOT;
                }

                /// <summary>
                /// Attenuation, cone and spot are stored as given and written as three doubles in
                /// that order.
                /// </summary>
                public static void Cone(double cone)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.cone = cone;
                }

                public static void Attenuation(double attenuation)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.attenuation = attenuation;
                }

                public static void Spot(double spot)
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.spot = spot;
                }

                /// <summary>
                /// Sets the per-light flag written after the extension marker at the end of the
                /// light section. Initialize already sets it to 1.
                /// </summary>
                public static void ShadowOn()
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.shadowOn = (char)1;
                }

                public static void ShadowOff()
                {
                    LightProperties light =
                        (TgfData.Lights.LightProperties)TgfData.lightPropertyArray[
                        currentLight];

                    light.shadowOn = (char)0;
                }
            }
            #endregion lightproperties
        };  // Lights
        #endregion lights

        #region Materials

        /// <summary>
        /// A material is started by Properties.Initialize, named and filled by the setters, and
        /// then passed to Add, which merges materials whose names repeat.
        /// </summary>
        public class Materials
        {
            // make the ptr static for the case reading the same material twice!
            private static String previousMaterialName;
            /// <summary>
            /// Cache of the last successful GetIndex lookup, so repeated lookups of one name skip
            /// the scan. The cached name starts as null, and every string compares greater than
            /// null.
            /// </summary>
            private static int previousMaterialIndex;

            /// <summary>
            /// Applies checkName to the current material's name, then looks for that name among the
            /// registered materials. On a match the current entry takes the registered index, is
            /// removed from materialPropertyArray and currentMaterial steps back, so only the first
            /// material with a given name is written. Otherwise the name and index are registered.
            /// Example: A gets 1, a second A gets 2 and is dropped, then B gets 3, so the file
            /// holds A=1 and B=3.
            /// </summary>
            public static void Add()
            {
                MaterialProperties material =
                    (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                    currentMaterial];

                checkName(ref material.RtrSurfaceClass);

                foreach (TGF_MATERIAL tgfMaterial in tgfMaterialArray)
                {
                    // String.CompareTo compares with the current culture rather than ordinally.
                    // Registered entries with a null name are skipped.
                    if ((tgfMaterial.materialName != null) && (tgfMaterial.materialName.CompareTo(material.RtrSurfaceClass) == 0))
                    {
                        material.materialIndex =
                            tgfMaterial.materialIndex;
                        // MaterialProperties does not override Equals, so Remove finds this exact
                        // object by reference.
                        materialPropertyArray.Remove(material);
                        currentMaterial--;
                        return;
                    }
                }

                TGF_MATERIAL mat = new TGF_MATERIAL();
                mat.materialName = material.RtrSurfaceClass;
                mat.materialIndex = material.materialIndex;
                tgfMaterialArray.Add(mat);
            }

            /// <summary>
            /// Checks only names that Add has registered, and does not apply checkName, so the name
            /// must be passed in its already converted form to match.
            /// </summary>
            public static bool AlreadyExists(String materialName)
            {
                foreach (TGF_MATERIAL tgfMaterial in tgfMaterialArray)
                {
                    if ((tgfMaterial.materialName != null) && (tgfMaterial.materialName.CompareTo(materialName) == 0))
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Converts the name and returns the cached index if it matches the last hit. Otherwise
            /// it scans materialPropertyArray, not the registered list, and caches any hit. Returns
            /// 0 when nothing matches, including for a material not yet started. A null name throws
            /// inside checkName.
            /// </summary>
            public static int GetIndex(String name)
            {
                checkName(ref name);

                if (name.CompareTo(previousMaterialName) == 0)
                {
                    return previousMaterialIndex;
                }

                foreach (MaterialProperties material in materialPropertyArray)
                {
                    if (name.CompareTo(material.RtrSurfaceClass) == 0)
                    {
                        previousMaterialIndex = material.materialIndex;
                        previousMaterialName = name;
                        return material.materialIndex;
                    }
                }

                return 0;
            }

            #region Materialproperties
            /// <summary>
            /// The TGF file receives only RtrSurfaceClass, materialIndex and SurfaceColor. The
            /// other fields go to the PAR file; the texture group from TextureClass to Textures is
            /// written only when TextureClass is not empty.
            /// </summary>
            public class MaterialProperties
            {
                public int materialIndex;
                /// <summary>
                /// Material name. It names the PAR block and the TGF material string, and it is the
                /// key for duplicate merging in Add and for GetIndex.
                /// </summary>
                public string RtrSurfaceClass;
                public TGF_COLOR Emission;
                /// <summary>
                /// Set by TransparencyColor and written as the Absorbtion entry of the PAR block.
                /// </summary>
                public TGF_COLOR Absorbtion;
                public TGF_COLOR SurfaceColor;
                public TGF_COLOR Specular;
                public TGF_COLOR Reflect;
                public double DiffuseF;
                public double SpecularF;
                public double ReflectF;
                public double ReflectF2;
                public bool ReflectUseFresnel;
                public double ReflectFresnelIOR;
                public int CullMethod;
                public double EmissionF;
                public double Smoothness;
                public double Transparency;
                public double AbsorbStrength;
                public double ColoredTransparency;
                public double ColoredReflectivity;
                public double ColoredSpecular;
                public double RefractionIndex;
                public double ScaleU;
                public double ScaleV;
                public bool CastShadow;
                public bool GetShadow;
                public bool PhantomShadow;
                public bool PhantomMirror;
                public bool RadActive;
                public bool RadGetLight;
                public bool RadGreyscale;
                public bool RadSendGreyscale;
                public bool RadFilter;
                public bool RadUseGlobal;
                public TGF_COLOR RadEmission;
                public double RadIntensity;
                public double RadPatchLength;
                public double RadElemLength;
                public double RadSide;
                public bool RadSinglePlaneUseGlobal;
                public double RadSinglePlaneRes;
                public double RadSinglePlaneWidth1;
                public bool RadSinglePlaneHemicube;
                public bool RadUseTexture;
                public bool RadUseGlobalInterpol;
                public double RadInterpolGlob;
                public double RadInterpolRadius;
                public double RadInterpolRadiusGlobal;
                public double RadInterpolRelative;
                public double RadInterpolLimit0;
                public double RadInterpolLimit1;
                public double RadInterpolRelLimit0;
                public double RadInterpolRelLimit1;
                public double DaylightNeighbourAdaptGlobal;
                public double DaylightNeighbourAdaptFac;
                public double DaylightNeighbourAdaptHeight;
                public bool DaylightWindow;
                public bool DaylightWindowUseGlobal;
                public bool DaylightResWindow;
                public bool DaylightReduceHemisphere;
                public double DaylightReduceHemisphereFac;
                public string DaylightWindowLightName;
                public bool TestCollision;
                public int HybridRenderer;
                public double TraceLimitAngle;
                public bool TraceAntiAlias;
                public double TraceAntiAliasEnlarge;
                public bool ReflAntiAlias;
                public bool TransAntiAlias;
                public double BumpScale;
                public bool BumpSync;
                public int PreviewType;
                public double GammaCorr;
                /// <summary>
                /// TextureFilename puts the same converted name into TextureClass and FileName.
                /// TextureClass decides whether the texture block is written and gives its name;
                /// FileName is the full path the texture file is copied from.
                /// </summary>
                public string TextureClass;
                public string FileName;
                public string AlphaName;
                public string PreviewFileName;
                public bool BlueScreenOn;
                public TGF_COLOR BlueScreenColor;
                public double BlueScreenDiff;
                public double UScale;
                public double VScale;
                public double UOffset;
                public double VOffset;
                public double Rotation;
                public bool Mirror;
                public bool UAlternate;
                public bool VAlternate;
                public bool UMultiple;
                public bool VMultiple;
                public bool AutoNorm;
                public bool Texture3D;
                public int TextureFilter;
                public double GammaCorrTex;
                public double GammaCorrPict;
                public double URepeat;
                public double VRepeat;
                public double URandomRad;
                public double VRandomRad;
                public double RandomTurn;
                public double RandomVal;
                public TGF_COLOR AverageColor;
                public int Textures;
                public int Sides;

            };

            public class Properties
            {
                /// <summary>
                /// Starts a new material with the next matIndex and a full set of defaults, so
                /// every PAR entry has a value even if no setter is called. The empty texture
                /// strings keep the texture block out of the PAR file until TextureFilename sets a
                /// name.
                /// </summary>
                public static void Initialize()
                {
                    MaterialProperties material = new MaterialProperties();

                    // Post-increment: this material gets the current counter value and the next
                    // material gets one more.
                    material.materialIndex = matIndex++;

                    // Color
                    material.RtrSurfaceClass = "default";
                    material.Emission.red = 1.0;       //Emission Red
                    material.Emission.green = 1.0;     //Emission Green
                    material.Emission.blue = 1.0;      //Emission Blue

                    material.Absorbtion.red = 1.0;    //Absorbtion Red
                    material.Absorbtion.green = 1.0;  //Absorbtion Green
                    material.Absorbtion.blue = 1.0;   //Absorbtion Blue

                    material.SurfaceColor.red = 1.0;    //SurfaceColor Red
                    material.SurfaceColor.green = 1.0;  //SurfaceColor Green
                    material.SurfaceColor.blue = 1.0;   //SurfaceColor Blue

                    material.Specular.red = 1.0;    //Specular Red
                    material.Specular.green = 1.0;  //Specular Green
                    material.Specular.blue = 1.0;   //Specular Blue

                    material.Reflect.red = 1.0;    //Reflect Red
                    material.Reflect.green = 1.0;  //Reflect Green
                    material.Reflect.blue = 1.0;   //Reflect Blue

                    material.DiffuseF = 1.0;           //DiffuseF
                    material.SpecularF = 0.0;          //SpecularF
                    material.ReflectF = 0.0;           //ReflectF
                    material.ReflectF2 = 1.0;          //ReflectF2
                    material.ReflectUseFresnel = false; //ReflectUseFresnel
                    material.ReflectFresnelIOR = 0.0;  //ReflectFresnelIOR
                    material.CullMethod = 0;          //CullMethod

                    material.EmissionF = 0.0;     //EmissionF
                    material.Smoothness = 0.0;    //Smoothness
                    material.Transparency = 0.0;  //Transparency
                    material.AbsorbStrength = 0.0;     //AbsorbStrength
                    material.ColoredTransparency = 0.0;  //ColoredTransparency
                    material.ColoredReflectivity = 0.0;  //ColoredReflectivity
                    material.ColoredSpecular = 0.0;   //ColoredSpecular
                    material.RefractionIndex = 1.0;    //RefractionIndex
                    material.ScaleU = 1.0;           //ScaleU
                    material.ScaleV = 1.0;           //ScaleV

                    material.CastShadow = true;
                    material.GetShadow = true;
                    material.PhantomShadow = false;
                    material.PhantomMirror = false;
                    material.RadActive = true;
                    material.RadGetLight = true;
                    material.RadGreyscale = false;
                    material.RadSendGreyscale = true;
                    material.RadFilter = false;
                    material.RadUseGlobal = true;

                    material.RadEmission.red = 1.0;     //RadEmission Red
                    material.RadEmission.green = 1.0;   //RadEmission Green
                    material.RadEmission.blue = 1.0;    //RadEmission Blue

                    material.RadIntensity = 0.0;   //RadIntensity
                    material.RadPatchLength = 0.6; //RadPatchLength
                    material.RadElemLength = 0.2;  //RadElemLength
                    material.RadSide = 0.0;        //RadSide

                    material.RadSinglePlaneUseGlobal = true;
                    material.RadSinglePlaneRes = 300.0;  //RadSinglePlaneRes
                    material.RadSinglePlaneWidth1 = 10.0;  //RadSinglePlaneWidth1
                    material.RadSinglePlaneHemicube = false;
                    material.RadUseTexture = false;
                    material.RadUseGlobalInterpol = true;
                    material.RadInterpolGlob = 0.0;    //RadInterpolGlob;
                    material.RadInterpolRadius = 1.0;  //RadInterpolRadius;
                    material.RadInterpolRadiusGlobal = 2.0;   //RadInterpolRadiusGlobal;
                    material.RadInterpolRelative = 0.0;  //RadInterpolRelative;
                    material.RadInterpolLimit0 = 0.0;  //RadInterpolLimit0;
                    material.RadInterpolLimit1 = 10.0;  //RadInterpolLimit1;
                    material.RadInterpolRelLimit0 = -0.05;  //RadInterpolRelLimit0;
                    material.RadInterpolRelLimit1 = 0.05;   //RadInterpolRelLimit1;
                    material.DaylightNeighbourAdaptGlobal = 1.0;  //DaylightNeighbourAdaptGlobal;
                    material.DaylightNeighbourAdaptFac = 3.0;  //DaylightNeighbourAdaptFac;
                    material.DaylightNeighbourAdaptHeight = 0.1;  //DaylightNeighbourAdaptHeight;
                    material.DaylightWindow = false;
                    material.DaylightWindowUseGlobal = true;
                    material.DaylightResWindow = true;
                    material.DaylightReduceHemisphere = false;
                    material.DaylightReduceHemisphereFac = 10.0;  //DaylightReduceHemisphereFac;
                    // Written quoted into every material's PAR block; no setter here changes it.
                    material.DaylightWindowLightName = "HDR-Fenster";  //DaylightWindowLightName;
                    material.TestCollision = true;
                    material.HybridRenderer = 7;  //HybridRenderer;
                    material.TraceLimitAngle = 0.0;  //TraceLimitAngle;
                    material.TraceAntiAlias = false;
                    material.TraceAntiAliasEnlarge = 10.0;  //TraceAntiAliasEnlarge;
                    material.ReflAntiAlias = false;
                    material.TransAntiAlias = false;
                    material.BumpScale = 0.001;  //BumpScale;
                    material.BumpSync = false;
                    material.PreviewType = 0;  //PreviewType;
                    material.GammaCorr = 1.0;  //GammaCorr;

                    material.TextureClass = "";
                    material.FileName = "";
                    material.AlphaName = "";
                    material.BlueScreenOn = false;  //BlueScreenOn;

                    material.BlueScreenColor.red = 0.0;    //BlueScreenColor Red
                    material.BlueScreenColor.green = 0.0;    //BlueScreenColor Green
                    material.BlueScreenColor.blue = 0.0;    //BlueScreenColor Blue

                    material.BlueScreenDiff = 0.01;  //BlueScreenDiff;
                    material.UScale = 1.0;  //UScale;
                    material.VScale = 1.0;  //VScale;
                    material.UOffset = 0.0;  //UOffset;
                    material.VOffset = 0.0;  //VOffset;
                    material.Rotation = 0.0;  //Rotation;
                    material.Mirror = false;
                    material.UAlternate = false;
                    material.VAlternate = false;
                    material.UMultiple = true;
                    material.VMultiple = true;
                    material.AutoNorm = false;
                    material.Texture3D = false;
                    material.TextureFilter = 0;  //TextureFilter;
                    material.GammaCorrTex = 1.0;  //GammaCorrTex;
                    material.GammaCorrPict = 1.0;  //GammaCorrPict;
                    material.URepeat = 0.0;  //URepeat;
                    material.VRepeat = 0.0;  //VRepeat;
                    material.URandomRad = 0.0;  //URandomRad;
                    material.VRandomRad = 0.0;  //VRandomRad;
                    material.RandomTurn = 0.0;  //RandomTurn;
                    material.RandomVal = 0.0;  //RandomVal;

                    material.AverageColor.red = 1.0;    //AverageColor Red
                    material.AverageColor.blue = 1.0;    //AverageColor Blue
                    material.AverageColor.green = 1.0;    //AverageColor Green

                    material.Textures = 1;  //Textures;
                    material.Sides = 0;  //Sides;

                    materialPropertyArray.Add(material);
                    currentMaterial++;
                }

                /// <summary>
                /// Cut to 80 characters, then converted by checkName. Add converts the name again
                /// before comparing it.
                /// </summary>
                public static void Name(string name)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.RtrSurfaceClass = name;

                    if (material.RtrSurfaceClass.Length > 80)
                    {
                        material.RtrSurfaceClass =
                            material.RtrSurfaceClass.Remove(80);
                    }

                    checkName(ref material.RtrSurfaceClass);
                }


                /// <summary>
                /// Returns the current material's name as stored, after any truncation and
                /// conversion by Name.
                /// </summary>
                public static string GetName()
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    return material.RtrSurfaceClass;
                }

                public static void SurfaceColor(TGF_COLOR color)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.SurfaceColor = color;
                }

                public static void EmissionColor(TGF_COLOR color)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.Emission = color;
                }

                public static void SpecularColor(TGF_COLOR color)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.Specular = color;
                }

                public static void SpecularIntensity(double intensity)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.SpecularF = intensity;
                }

                public static void ReflectionColor(TGF_COLOR color)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.Reflect = color;
                }

                public static void ReflectionIntensity(double intensity)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.ReflectF = intensity;
                }

                /// <summary>
                /// The color is stored in Absorbtion, while TransparencyIntensity sets
                /// Transparency.
                /// </summary>
                public static void TransparencyColor(TGF_COLOR color)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.Absorbtion = color;
                }

                public static void TransparencyIntensity(double intensity)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.Transparency = intensity;
                }

                /// <summary>
                /// Turns each "%20" into a space, applies checkName and stores the result in both
                /// TextureClass and FileName. Example: "my%20wood.jpg" becomes "my wood.jpg".
                /// WriteParFileMaterial later copies the file from this name and writes a texture
                /// block for it.
                /// </summary>
                public static void TextureFilename(string name)
                {
                    name = name.Replace("%20", " ");

                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    checkName(ref name);

                    material.TextureClass = name;
                    material.FileName = name;
                }

                public static string GetTextureFilename()
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    return material.TextureClass;
                }

                /// <summary>
                /// Overrides the index given by Initialize. Add copies this value into the registry
                /// for a new name, and GetIndex returns it; clashes with other materials are not
                /// checked.
                /// </summary>
                public static void Index(int index)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.materialIndex = index;
                }


                /// <summary>
                /// The U/V sizes and offsets are stored as given and written only inside the
                /// texture block.
                /// </summary>
                public static void USize(double size)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.UScale = size;
                }

                public static void VSize(double size)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.VScale = size;
                }

                public static void UOffset(double offset)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.UOffset = offset;
                }

                public static void VOffset(double offset)
                {
                    MaterialProperties material =
                        (TgfData.Materials.MaterialProperties)TgfData.materialPropertyArray[
                        currentMaterial];

                    material.VOffset = offset;
                }
            }
            #endregion materialproperties
        };  // Materials
        #endregion materials

        #region FileOperations

        /// <summary>
        /// Writes the collected scene. WriteTgfFile produces the binary file and WriteParFile the
        /// text material file, both using the static streams and the private helpers below.
        /// </summary>
        public class FileOperations
        {
            public static void SetOriginTag(string originTag)
            {
                fileOriginTag = originTag;
            }

            /// <summary>
            /// Each setter changes vertexType and vertexFactor together. The last one called before
            /// WriteTgfFile decides what the geometry writer receives.
            /// </summary>
            public static void SetVertexTypeVertexOnly()
            {
                vertexType = (int)VERTEX_TYPE.TGF_GEOMETRY_VERTEX_ONLY;
                vertexFactor = 3;
            }
            public static void SetVertexTypeVertexWithNormal()
            {
                vertexType = (int)VERTEX_TYPE.TGF_GEOMETRY_VERTEX_WITH_NORMAL;
                vertexFactor = 6;
            }
            public static void SetVertexTypeVertexWithNormalAndTexture()
            {
                vertexType = (int)VERTEX_TYPE.TGF_GEOMETRY_VERTEX_WITH_NORMAL_AND_TEXTURE;
                vertexFactor = 8;
            }
            public static void SetVertexTypeVertexWithoutNormalWithTexture()
            {
                vertexType = (int)VERTEX_TYPE.TGF_GEOMETRY_VERTEX_WITHOUT_NORMAL_WITH_TEXTURE;
                vertexFactor = 8;
            }

            public static int GetVertexType()
            {
                return vertexType;
            }

            /// <summary>
            /// BinaryWriter encodes the char with its encoding, UTF-8 for a writer built from a
            /// stream alone, so the 0 and 1 flags written here take one byte each.
            /// </summary>
            private static void WriteTgfFileChar(char charValue)
            {
                tgfWriter.Write(charValue);
            }

            /// <summary>
            /// Writes the bytes of Encoding.Default followed by a single zero byte, so strings are
            /// zero-terminated with no length prefix, unlike BinaryWriter.Write(string). A
            /// 7-character ASCII name takes 8 bytes. A null string throws ArgumentNullException.
            /// </summary>
            private static void WriteTgfFileString(string str)
            {
                tgfWriter.Write(Encoding.Default.GetBytes(str));
                tgfWriter.Write((byte)0x00);
            }

            /// <summary>
            /// Casts the int to 16 bits. In an unchecked context, values above 65535 keep only
            /// their low 16 bits, so 65537 is written as 1. Like every BinaryWriter number, it is
            /// written little-endian.
            /// </summary>
            private static void WriteTgfFileUshort(int ushortValue)
            {
                tgfWriter.Write((ushort)ushortValue);
            }

            /// <summary>
            /// Writes 4 bytes. Negative ints are reinterpreted as unsigned, so -1 becomes
            /// 4294967295.
            /// </summary>
            private static void WriteTgfFileUlong(int ulongValue)
            {
                tgfWriter.Write((uint)ulongValue);
            }

            /// <summary>
            /// Narrows the value to single precision, which keeps about seven significant digits.
            /// </summary>
            private static void WriteTgfFileFloat(double floatValue)
            {
                tgfWriter.Write((float)floatValue);
            }

            /// <summary>
            /// Writes the first n values, 4 bytes each. An n larger than the array throws
            /// IndexOutOfRangeException after the earlier values are already written.
            /// </summary>
            private static void WriteTgfFileFloat(double[] floatValues, int n)
            {
                for (int i = 0; i < n; i++)
                {
                    tgfWriter.Write((float)floatValues[i]);
                }
            }

            /// <summary>
            /// Writes the full 8-byte double without narrowing. Camera parameters and light
            /// positions use this.
            /// </summary>
            private static void WriteTgfFileDouble(double doubleValue)
            {
                tgfWriter.Write(doubleValue);
            }

            // Überladene Methode mit Double array
            private static void WriteTgfFileDouble(double[] doubleValues, int n)
            {
                for (int i = 0; i < n; i++)
                {
                    tgfWriter.Write(doubleValues[i]);
                }
            }

            // Schreibt Start des Tags(Section) in den Filestream
            private static void WriteTgfFileTagStart(int tagId)
            {
                // Each section is a 2-byte id, a 4-byte size and then the data. The size is
                // written as 0 here and patched by WriteTgfFileTagEnd, which needs startTagData to
                // point right after the placeholder. Only one start position is kept, so sections
                // cannot nest: a second TagStart before TagEnd loses the first start.
                int tagSizeDummyValue = 0;

                WriteTgfFileUshort(tagId);
                WriteTgfFileUlong(tagSizeDummyValue);
                startTagData = tgfStream.Position;
            }

            // Schreibt ende des Tags(Section) in den Stream
            private static void WriteTgfFileTagEnd()
            {
                // The size counts only the data after the 6-byte head. Example for the header
                // section: id at bytes 0–1, size at 2–5, data from 6. The 9-character signature
                // plus its terminator is 10 bytes and the version 2 more, so 12 is patched into
                // bytes 2–5 and writing resumes at byte 18.
                long endTagData = tgfStream.Position;
                long tagSize = endTagData - startTagData;

                // Steps back over the 4 placeholder bytes, overwrites them and returns to the end,
                // so the next section follows directly. A size beyond int range would wrap in the
                // cast.
                tgfStream.Seek(startTagData - 4, SeekOrigin.Begin);
                WriteTgfFileUlong((int)tagSize);
                tgfStream.Seek(endTagData, System.IO.SeekOrigin.Begin);
            }

            /// <summary>
            /// WriteTgfFile passes 101 as the version. The header is the first section in the file.
            /// </summary>
            private static void WriteTgfFileHeader(int version)
            {
                WriteTgfFileTagStart(TGF_HEADER_TAG);
                WriteTgfFileString("GAMMA TGF");
                WriteTgfFileUshort(version);
                WriteTgfFileTagEnd();
            }

            /// <summary>
            /// The origin string comes from SetOriginTag and has to be set before writing.
            /// </summary>
            private static void WriteTgfFileOrigin()
            {
                WriteTgfFileTagStart(TGF_ORIGIN_TAG);
                WriteTgfFileString(fileOriginTag);
                WriteTgfFileTagEnd();
            }

            /// <summary>
            /// Closes the writer and stream first, then passes only the file name, together with
            /// vertex type, factor and scale, to tgfClass1. Geometry must therefore come last,
            /// because no helper here can write to tgfWriter afterwards. The Close calls in
            /// WriteTgfFile's finally block then run on objects already closed, which these types
            /// allow.
            /// </summary>
            private static void WriteTgfFileGeometry(string fileName)
            {
                // Schließt die stream wie es erforderlich ist
                tgfWriter.Close();
                tgfStream.Close();

                tgfClass1.DoWriteTgfFileGeometry(fileName, vertexType, vertexFactor,
                    verticesScaleFactor);
            }

            // Schreibt die Daten über die Kameraeigenschaften
            private static void WriteTgfFileCameras()
            {
                // With at least one camera started, each camera is written as its name, 16-bit
                // type and 18 doubles: position, reference, vpn, up vector, the four view-plane
                // bounds and the two clip values. A camera for which Cameras.Add never ran keeps
                // vpn at zero and its view plane exactly as set.
                if (currentCamera >= 0)
                {
                    foreach (Cameras.CameraProperties cam in cameraPropertyArray)
                    {
                        double[] args = new double[18];

                        args[0] = cam.position.x;
                        args[1] = cam.position.y;
                        args[2] = cam.position.z;

                        args[3] = cam.reference.x;
                        args[4] = cam.reference.y;
                        args[5] = cam.reference.z;

                        args[6] = cam.vpn.x;
                        args[7] = cam.vpn.y;
                        args[8] = cam.vpn.z;

                        args[9] = cam.upVector.x;
                        args[10] = cam.upVector.y;
                        args[11] = cam.upVector.z;

                        args[12] = cam.viewPlane.min_x;
                        args[13] = cam.viewPlane.max_x;
                        args[14] = cam.viewPlane.min_y;
                        args[15] = cam.viewPlane.max_y;
                        args[16] = cam.clipFront;
                        args[17] = cam.clipBack;

                        WriteTgfFileTagStart(TGF_CAMERA_TAG);
                        WriteTgfFileString(cam.name);
                        WriteTgfFileUshort(cam.type);
                        WriteTgfFileDouble(args, 18);
                        WriteTgfFileTagEnd();
                    }
                }
                else
                {
                    // defaultKamera wird eingerichtet, falls dsa Exportscrtipt nicht festlegt
                    TGF_VECTOR extentMin;
                    TGF_VECTOR extentMax;
                    string name;
                    int type;
                    double[] args = new double[18];

                    // With no camera started, a perspective camera is derived from the geometry
                    // extent times verticesScaleFactor. This needs at least one vertex; with none,
                    // the sentinels leave min above max and the camera lands far from any
                    // geometry.
                    extentMin.x = extent.min.x * verticesScaleFactor;
                    extentMin.y = extent.min.y * verticesScaleFactor;
                    extentMin.z = extent.min.z * verticesScaleFactor;
                    extentMax.x = extent.max.x * verticesScaleFactor;
                    extentMax.y = extent.max.y * verticesScaleFactor;
                    extentMax.z = extent.max.z * verticesScaleFactor;

                    name = "GR_CAMERA";
                    type = (int)CAMERA_TYPE.TGF_CAMERA_PERSPECTIVE;

                    // Position
                    args[0] = extentMax.x + (extentMax.x - extentMin.x);
                    args[1] = extentMax.y + (extentMax.y - extentMin.y);
                    args[2] = extentMax.z + (extentMax.z - extentMin.z);

                    args[3] = extentMin.x + (extentMax.x - extentMin.x) / 2; // Blickpunkt
                    args[4] = extentMin.y + (extentMax.y - extentMin.y) / 2;
                    args[5] = extentMin.z + (extentMax.z - extentMin.z) / 2;

                    // The same fixed vpn and up vector that Cameras.Add and Properties.Initialize
                    // use.
                    args[6] = 0; // VPN, normierter Vektow in z-Richtung
                    args[7] = 1;
                    args[8] = 1;

                    args[9] = 0; // Up-View Vektor neigen auf positive z-Bene
                    args[10] = 0;
                    args[11] = 1;

                    args[16] = 0; //clip front
                    args[17] = 0; //clip back

                    // ViewPlane wird aus der position und dem Viewpoint berechnet:
                    TGF_VECTOR p;
                    TGF_VECTOR r;
                    double diag;

                    p.x = args[0];
                    p.y = args[1];
                    p.z = args[2];

                    r.x = args[3];
                    r.y = args[4];
                    r.z = args[5];

                    diag = Math.Sqrt((r.x - p.x) * (r.x - p.x) +
                        (r.y - p.y) * (r.y - p.y));

                    diag = Math.Sqrt(diag * diag + (r.z - p.z) * (r.z - p.z));


                    // Same rule as Cameras.Add with focal length 50: 18/50 = 0.36 and 12/50 =
                    // 0.24. Continuing the example, the difference is (15,30,7.5), diag = √1181.25
                    // ≈ 34.37, so x spans ±12.37 and y spans ±8.25.
                    args[12] = -0.36 * diag;
                    args[13] = 0.36 * diag;
                    args[14] = -0.24 * diag;
                    args[15] = 0.24 * diag;
                    // Kameraübergabe in TGF-Datei
                    WriteTgfFileTagStart(TGF_CAMERA_TAG);
                    WriteTgfFileString(name);
                    WriteTgfFileUshort(type);
                    WriteTgfFileDouble(args, 18);
                    WriteTgfFileTagEnd();
                }
            }

            // Schreibt die Lichteigenschaften in den Stream
            private static void WriteTgfFileLights()
            {
                // Every light in the list gets a section, whatever its type. An empty list writes
                // no light section at all.
                foreach (Lights.LightProperties light in lightPropertyArray)
                {
                    char shadowOn;
                    double[] positionAndDirection = new double[6];
                    double[] color = new double[3];
                    double[] attenuationConeSpot = new double[3];


                    // The byte after the type is set to 1 for every light. The light's own
                    // shadowOn is written after the extension marker at the end of the section.
                    shadowOn = (char)1;

                    positionAndDirection[0] = light.position.x;
                    positionAndDirection[1] = light.position.y;
                    positionAndDirection[2] = light.position.z;
                    positionAndDirection[3] = light.direction.x;
                    positionAndDirection[4] = light.direction.y;
                    positionAndDirection[5] = light.direction.z;

                    color[0] = light.color.red;
                    color[1] = light.color.green;
                    color[2] = light.color.blue;

                    attenuationConeSpot[0] = light.attenuation;
                    attenuationConeSpot[1] = light.cone;
                    attenuationConeSpot[2] = light.spot;

                    // Section data: name, 16-bit type, flag byte, six doubles for position and
                    // direction, three floats for color, three doubles for attenuation, cone and
                    // spot, the 4-byte extension id 2 and the shadow byte. For a light named
                    // default this is 8+2+1+48+12+24+4+1 = 100 bytes.
                    WriteTgfFileTagStart(TGF_LIGHT_TAG);
                    WriteTgfFileString(light.name);
                    WriteTgfFileUshort(light.type);
                    WriteTgfFileChar(shadowOn);
                    WriteTgfFileDouble(positionAndDirection, 6);
                    WriteTgfFileFloat(color, 3);
                    WriteTgfFileDouble(attenuationConeSpot, 3);
                    WriteTgfFileUlong(TGF_LIGHT_EXTENSION_SHADOW_ON);
                    WriteTgfFileChar(light.shadowOn);
                    WriteTgfFileTagEnd();
                }
            }

            /// <summary>
            /// Writes one section per material: the zero-terminated name, a 4-byte index and the
            /// surface color as three floats, so a material named default takes 8+4+12 = 24 data
            /// bytes. Materials dropped by Materials.Add are no longer in the list and are not
            /// written.
            /// </summary>
            private static void WriteTgfFileMaterial()
            {
                // One buffer serves every material; each pass overwrites all three values before
                // writing them.
                double[] surfaceColor = new double[3];

                foreach (Materials.MaterialProperties material in materialPropertyArray)
                {
                    surfaceColor[0] = material.SurfaceColor.red;
                    surfaceColor[1] = material.SurfaceColor.green;
                    surfaceColor[2] = material.SurfaceColor.blue;

                    WriteTgfFileTagStart(TGF_MATERIAL_TAG);
                    WriteTgfFileString(material.RtrSurfaceClass);
                    WriteTgfFileUlong(material.materialIndex);
                    WriteTgfFileFloat(surfaceColor, 3);
                    WriteTgfFileTagEnd();
                }
            }

            /// <summary>
            /// Concatenating a double formats it with the thread's current culture, so the culture
            /// is switched to invariant first to get '.' as the decimal separator: 0.6 prints as
            /// 0.6 and not 0,6. The switch is not undone and stays on the calling thread after the
            /// method returns.
            /// </summary>
            private static void WriteParFileMaterial()
            {
                // Vorbereitung dass floats mit '.' geschrieben werden
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                // Each material becomes one block that opens with its quoted name and "= [" and
                // ends at the Sides entry with "],". Every entry in between ends with a comma and
                // CRLF.
                foreach (Materials.MaterialProperties material in materialPropertyArray)
                {
                        String tempString, textureFileName;

                        // OneMaterialPacket, wird komplett mit "name = [" begonnen und mit ",\r\n" abgeschlossen 
                        tempString = "RtrSurfaceClass \"" + material.RtrSurfaceClass + "\" = [\r\n";

                        parWriter.Write(tempString);

                        tempString = "Emission= [r= " + material.Emission.red + ", g= " + material.Emission.green + ", b= " + material.Emission.blue + "],\r\n";

                        parWriter.Write(tempString);

                        tempString = "Absorbtion= [r= " + material.Absorbtion.red +
                            ", g= " + material.Absorbtion.green + ", b= " + material.Absorbtion.blue + "],\r\n";

                        parWriter.Write(tempString);

                        tempString = "SurfaceColor= [r= " + material.SurfaceColor.red + ", g= " + material.SurfaceColor.green + ", b= " + material.SurfaceColor.blue + "],\r\n";

                        parWriter.Write(tempString);

                        tempString = "Specular= [r= " + material.Specular.red + ", g= " + material.Specular.green + ", b= " + material.Specular.blue + "],\r\n";

                        parWriter.Write(tempString);

                        tempString = "Reflect= [r= " + material.Reflect.red + ", g= " + material.Reflect.green + ", b= " + material.Reflect.blue + "],\r\n";

                        parWriter.Write(tempString);

                        tempString = "DiffuseF= " + material.DiffuseF + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "SpecularF= " + material.SpecularF + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ReflectF= " + material.ReflectF + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ReflectF2= " + material.ReflectF2 + ",\r\n";

                        parWriter.Write(tempString);

                        int value;
                        // Booleans are written as 1 or 0, here and for every flag below.
                        value = material.ReflectUseFresnel ? 1 : 0;
                        tempString = "ReflectUseFresnel= " + value + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ReflectFresnelIOR= " + material.ReflectFresnelIOR + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "CullMethod= " + material.CullMethod + ",\r\n";

                        parWriter.Write(tempString);

                        // A fixed cull direction written into every material's block; no field
                        // backs it.
                        tempString = "Vector CullDir= [x= 0, y= 0, z= -1],\r\n";

                        parWriter.Write(tempString);

                        tempString = "EmissionF= " + material.EmissionF + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "Smoothness= " + material.Smoothness + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "Transparency= " + material.Transparency + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "AbsorbStrength= " + material.AbsorbStrength + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ColoredTransparency= " + material.ColoredTransparency + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ColoredReflectivity= " + material.ColoredReflectivity + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ColoredSpecular= " + material.ColoredSpecular + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RefractionIndex= " + material.RefractionIndex + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ScaleU= " + material.ScaleU + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "ScaleV= " + material.ScaleV + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.CastShadow ? 1 : 0;
                        tempString = "CastShadow= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.GetShadow ? 1 : 0;
                        tempString = "GetShadow= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.PhantomShadow ? 1 : 0;
                        tempString = "PhantomShadow= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.PhantomMirror ? 1 : 0;
                        tempString = "PhantomMirror= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadActive ? 1 : 0;
                        tempString = "RadActive= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadGetLight ? 1 : 0;
                        tempString = "RadGetLight= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadGreyscale ? 1 : 0;
                        tempString = "RadGreyscale= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadSendGreyscale ? 1 : 0;
                        tempString = "RadSendGreyscale= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadFilter ? 1 : 0;
                        tempString = "RadFilter= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadUseGlobal ? 1 : 0;
                        tempString = "RadUseGlobal= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "RadEmission= [r= " + material.RadEmission.red
                            + ", g= " + material.RadEmission.green + ", b= " + material.RadEmission.blue + "],\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadIntensity= " + material.RadIntensity + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadPatchLength= " + material.RadPatchLength + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadElemLength= " + material.RadElemLength + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadSide= " + material.RadSide + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.RadSinglePlaneUseGlobal ? 1 : 0;
                        tempString = "RadSinglePlaneUseGlobal= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "RadSinglePlaneRes= " + material.RadSinglePlaneRes + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadSinglePlaneWidth1= " + material.RadSinglePlaneWidth1 + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.RadSinglePlaneHemicube ? 1 : 0;
                        tempString = "RadSinglePlaneHemicube= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadUseTexture ? 1 : 0;
                        tempString = "RadUseTexture= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.RadUseGlobalInterpol ? 1 : 0;
                        tempString = "RadUseGlobalInterpol= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "RadInterpolGlob= " + material.RadInterpolGlob + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolRadius= " + material.RadInterpolRadius + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolRadiusGlobal= " + material.RadInterpolRadiusGlobal + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolRelative= " + material.RadInterpolRelative + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolLimit0= " + material.RadInterpolLimit0 + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolLimit1= " + material.RadInterpolLimit1 + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolRelLimit0= " + material.RadInterpolRelLimit0 + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "RadInterpolRelLimit1= " + material.RadInterpolRelLimit1 + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "DaylightNeighbourAdaptGlobal= " + material.DaylightNeighbourAdaptGlobal + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "DaylightNeighbourAdaptFac= " + material.DaylightNeighbourAdaptFac + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "DaylightNeighbourAdaptHeight= " + material.DaylightNeighbourAdaptHeight + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.DaylightWindow ? 1 : 0;
                        tempString = "DaylightWindow= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.DaylightWindowUseGlobal ? 1 : 0;
                        tempString = "DaylightWindowUseGlobal= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.DaylightResWindow ? 1 : 0;
                        tempString = "DaylightResWindow= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.DaylightReduceHemisphere ? 1 : 0;
                        tempString = "DaylightReduceHemisphere= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "DaylightReduceHemisphereFac= " + material.DaylightReduceHemisphereFac + ",\r\n";

                        parWriter.Write(tempString);

                        // The light name is written inside double quotes, like the block name.
                        tempString = "DaylightWindowLightName= \"" + material.DaylightWindowLightName + "\",\r\n";

                        parWriter.Write(tempString);

                        value = material.TestCollision ? 1 : 0;
                        tempString = "TestCollision= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "HybridRenderer= " + material.HybridRenderer + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "TraceLimitAngle= " + material.TraceLimitAngle + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.TraceAntiAlias ? 1 : 0;
                        tempString = "TraceAntiAlias= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "TraceAntiAliasEnlarge= " + material.TraceAntiAliasEnlarge + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.ReflAntiAlias ? 1 : 0;
                        tempString = "ReflAntiAlias= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        value = material.TransAntiAlias ? 1 : 0;
                        tempString = "TransAntiAlias= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "BumpScale= " + material.BumpScale + ",\r\n";

                        parWriter.Write(tempString);

                        value = material.BumpSync ? 1 : 0;
                        tempString = "BumpSync= " + value + ",\r\n";
                        parWriter.Write(tempString);

                        tempString = "PreviewType= " + material.PreviewType + ",\r\n";

                        parWriter.Write(tempString);

                        tempString = "GammaCorr= " + material.GammaCorr + ",\r\n";

                        parWriter.Write(tempString);

                        // Ab hier Texturbehandlung mit einem einzigen Eintrag, ein zweiter im Gamma Exportscript
                        // wäre möglich, ebenso ein texturenloses Material, so wird 1 geschrieben aber kein textures Section
                        if (material.TextureClass.CompareTo("") != 0)
                        {
                            // The texture block opens with its own quoted name and "= [". The
                            // AverageColor line closes it with "]]", and Textures follows outside
                            // it. Without a texture, the block and the Textures entry are left out
                            // and Sides follows directly.
                            tempString = "TextureClass \"" + material.TextureClass
                                + "\" = [\r\n";

                            parWriter.Write(tempString);

                            // FileName keeps the full source path for the copy; only the part
                            // after the last '/', or the last '\' if there is no '/', goes into
                            // the PAR file. Example: dir\brick.jpg gives separator 3 and
                            // brick.jpg. With no separator, -1 + 1 removes nothing.
                            textureFileName = material.FileName;
                            // Falls bereits vorhandener Pfad, z.B. AutoCAD z.B. c:\textur\such\ziegel.jpg
                            int separator = textureFileName.LastIndexOf('/');
                            if (separator == -1)
                            {
                                separator = textureFileName.LastIndexOf('\\');
                            }
                            // Behalten nur den Dateinamen ohne Pfad
                            textureFileName = textureFileName.Remove(0, separator + 1);

                            // src Directory erstellen falls nicht schon da ist
                            System.IO.Directory.CreateDirectory(completeTextureDirectory);

                            // Textur Datei bereitsstelle falls exportscript nicht ohnehin den Ordner in eigene/temporäre Productordner kopiert
                            tempString = Path.Combine(completeTextureDirectory, textureFileName);
                            // The CreateDirectory call above does nothing when the folder already
                            // exists. It depends on WriteTgfFile having set
                            // completeTextureDirectory. When no file exists at FileName, nothing
                            // is copied but the PAR entry still names it. Overwrite is on, so a
                            // later texture with the same file name replaces an earlier copy.
                            if (System.IO.File.Exists(material.FileName))
                            {
                                System.IO.File.Copy(material.FileName, tempString, true);
                            }
                            // GAMMA: jedoch keine abs. Dateipfade, sondern nur relative eingeben
                            tempString = @".\" + textureDirectory + @"\" + textureFileName;

                            // The PAR file gets a relative path made of ".\", the texture folder
                            // name and the file name, for example .\scene.tex\brick.jpg for a TGF
                            // file named scene.tgf.
                            tempString = "FileName= \"" + tempString + "\",\r\n";

                            parWriter.Write(tempString);

                            parWriter.Write("AlphaName= \"" + material.AlphaName
                               + "\",\r\n");

                            value = material.BlueScreenOn ? 1 : 0;
                            parWriter.Write("BlueScreenOn= " + value + ",\r\n");

                            parWriter.Write("BlueScreenColor= [r= " + material.BlueScreenColor.red
                                + ", g= " + material.BlueScreenColor.green + ", b= " + material.BlueScreenColor.blue + "],\r\n");

                            parWriter.Write("BlueScreenDiff= " + material.BlueScreenDiff + ",\r\n");

                            parWriter.Write("UScale= " + material.UScale + ",\r\n");

                            parWriter.Write("VScale= " + material.VScale + ",\r\n");

                            parWriter.Write("UOffset= " + material.UOffset + ",\r\n");

                            parWriter.Write("VOffset= " + material.VOffset + ",\r\n");

                            parWriter.Write("Rotation= " + material.Rotation + ",\r\n");

                            value = material.Mirror ? 1 : 0;
                            parWriter.Write("Mirror= " + value + ",\r\n");

                            value = material.UAlternate ? 1 : 0;
                            parWriter.Write("UAlternate= " + value + ",\r\n");

                            value = material.VAlternate ? 1 : 0;
                            parWriter.Write("VAlternate= " + value + ",\r\n");

                            value = material.UMultiple ? 1 : 0;
                            parWriter.Write("UMultiple= " + value + ",\r\n");

                            value = material.VMultiple ? 1 : 0;
                            parWriter.Write("VMultiple= " + value + ",\r\n");

                            value = material.AutoNorm ? 1 : 0;
                            parWriter.Write("AutoNorm= " + value + ",\r\n");

                            value = material.Texture3D ? 1 : 0;
                            parWriter.Write("Texture3D= " + value + ",\r\n");

                            parWriter.Write("TextureFilter= " + material.TextureFilter + ",\r\n");

                            // GammaCorrTex is written under the key GammaCorr, so a textured
                            // material has two GammaCorr entries: one at material level and one
                            // inside the texture block.
                            parWriter.Write("GammaCorr= " + material.GammaCorrTex + ",\r\n");

                            parWriter.Write("GammaCorrPict= " + material.GammaCorrPict + ",\r\n");

                            parWriter.Write("URepeat= " + material.URepeat + ",\r\n");

                            parWriter.Write("VRepeat= " + material.VRepeat + ",\r\n");

                            parWriter.Write("URandomRad= " + material.URandomRad + ",\r\n");

                            parWriter.Write("VRandomRad= " + material.VRandomRad + ",\r\n");

                            parWriter.Write("RandomTurn= " + material.RandomTurn + ",\r\n");

                            parWriter.Write("RandomVal= " + material.RandomVal + ",\r\n");

                            // The second ']' closes the TextureClass block opened above.
                            parWriter.Write("AverageColor= [r= " + material.AverageColor.red + ", g= " + material.AverageColor.green + ", b= " + material.AverageColor.blue + "]],\r\n");

                            parWriter.Write("Textures= " + material.Textures + ",\r\n");
                        }

                        // Closes the material block opened with the RtrSurfaceClass line, with or
                        // without a texture block before it.
                        parWriter.Write("Sides= " + material.Sides + "],\r\n");
                }
            }

            // Schreibt alle Daten einer TGF Datei in den BinaryWriter Stream
            public static void WriteTgfFile(string fileName)
            {
                // Opens the TGF file, replacing any existing file, and keeps the stream and writer
                // in static fields for the helpers. The finally block closes both even when a
                // write throws.
                tgfStream = new FileStream(fileName, FileMode.Create);
                tgfWriter = new BinaryWriter(tgfStream);
                try
                {
                    // Verzeichnisname der Texturen zulasten von temp/Texture speichern
                    completeTextureDirectory = fileName;
                    // The texture folder is the TGF path with its last three characters replaced
                    // by tex, so out\scene.tgf gives out\scene.tex. A path shorter than three
                    // characters throws here. textureDirectory keeps only the part after the last
                    // '\' or '/', here scene.tex.
                    completeTextureDirectory = completeTextureDirectory.Remove(completeTextureDirectory.Length - 3);

                    completeTextureDirectory += "tex";

                    int separator = completeTextureDirectory.LastIndexOfAny(new char[] { '\\', '/' });
                    textureDirectory = completeTextureDirectory.Remove(0, separator + 1);


                    // Order matters: header and origin first, then materials, cameras and lights
                    // as tagged sections, and geometry last because WriteTgfFileGeometry closes
                    // the stream. The default camera reads the extent, so the geometry calls have
                    // to be made before this method.
                    WriteTgfFileHeader(101);
                    WriteTgfFileOrigin();
                    WriteTgfFileMaterial();
                    WriteTgfFileCameras();
                    WriteTgfFileLights();

                    WriteTgfFileGeometry(fileName);
                }
                finally
                {
                    // Schließt die stream wie es erforderlich ist
                    tgfWriter.Close();
                    tgfStream.Close();
                }
            }

            // Schreibt alle Daten für die Gamma Renderer-Datei in den BinaWriter Stream
            public static void WriteParFile(string fileName)
            {
                // Öffnet den ausgewählten Dateistream
                parStream = new FileStream(fileName, FileMode.Create);
                // When any material has a texture, this must run after WriteTgfFile, because the
                // texture folders come from it. FileMode.Create replaces an existing file.
                parWriter = new StreamWriter(parStream, Encoding.Default);
                // The header line ends with WriteLine's Environment.NewLine, while the material
                // entries use explicit CRLF.
                try
                {
                    // Default Header
                    parWriter.WriteLine("Gamma_Software_Unified_Fileformat " + "Version " + "V0501");

                    // Material, Texturen evtl. müssen die Texturen Bilder vorher in .par Dateien umgewandelt werden
                    WriteParFileMaterial();
                }
                finally
                {
                    // Schließt die stream wie es erforderlich ist
                    parWriter.Close();
                    parStream.Close();
                }
            }
        };
        #endregion FileOperations
    }
}
