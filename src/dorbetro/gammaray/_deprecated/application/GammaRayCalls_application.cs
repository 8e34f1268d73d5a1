/*
 * Starts the engine and its window. RayInit passes its three integers to the DLL initializer. Each
 * window method asks for the application window in one show state and returns the DLL's integer
 * result unchanged.
 */
namespace GammaRay
{
	public partial class GammaRayCalls
	{
		public class Initialize
		{
			/// <summary>
			/// All members are static and share the single gammaRayDllClass1 instance held by the
			/// enclosing class.
			/// </summary>
			public static int RayInit(int vpId, int level, int password)
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRayInit(vpId, level, password);
			}

			public static int CreateApplicationWindowDefault() //shows GammaRay window
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRayCreateAppWindowShowDefault();
			}

			public static int CreateApplicationWindowMaximized() //shows GammaRay window
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRayCreateAppWindowShowMaximized();
			}

			public static int CreateApplicationWindowHidden()
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRayCreateAppWindowShowHidden();
			}

			public static int CreateApplicationWindowMinimized() //shows GammaRay window
			{
				return GammaRayCalls.gammaRayDllClass1.CallDoRayCreateAppWindowShowMinimized();
			}

		} // class Initialize

	} // class GammaRayCalls
} // namespace
