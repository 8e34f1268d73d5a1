using System;

namespace GammaRay
{
	public partial class GammaRayCalls
	{
		// these two makros assigns the named camera to the window and make it active 
		public class Camera
		{
			/// <summary>
			/// These two call the shared instance directly instead of building a macro string, so
			/// the camera name is not wrapped in quotes.
			/// </summary>
			public static int SetForWindow(String camera)
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRaySetWindowCamera(camera);
			}

			public static int SetActive(String camera)
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRaySetActiveCamera(camera);
			}

			public static void SetFromFront()
			{
				GammaRayCalls.DoRayMakro("Camera FrontView");
			}
		} // class Camera
	} // class GammaRayCalls
} // namespace
