/*
 * Reads the scene's bounding box from the shared DLL wrapper, one axis limit per call.
 */
namespace GammaRay
{
	public partial class GammaRayCalls
	{	
		/// <summary>
		/// Its members are static, so callers reach them through GetSceneBoxClass, not through this
		/// instance field.
		/// </summary>
		public GammaRayCalls.GetSceneBoxClass GetSceneBox = new GammaRayCalls.GetSceneBoxClass();

		public class GetSceneBoxClass
		{
			public static double MinX()
			{
				return gammaRayDllClass1.GetSceneBoxMinX();
			}

			public static double MaxX()
			{
				return gammaRayDllClass1.GetSceneBoxMaxX();
			}

			public static double MinY()
			{
				return gammaRayDllClass1.GetSceneBoxMinY();
			}

			public static double MaxY()
			{
				return gammaRayDllClass1.GetSceneBoxMaxY();
			}

			public static double MinZ()
			{
				return gammaRayDllClass1.GetSceneBoxMinZ();
			}

			public static double MaxZ()
			{
				return gammaRayDllClass1.GetSceneBoxMaxZ();
			}
		} // class GetSceneBoxClass
	} // class GammaRayCalls
} // namespace
