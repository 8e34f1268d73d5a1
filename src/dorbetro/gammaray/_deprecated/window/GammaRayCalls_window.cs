/*
 * Sends one fixed Window macro per method. None of the methods takes arguments, and the result of
 * DoRayMakro is dropped.
 */
namespace GammaRay
{
	public partial class GammaRayCalls
	{
		// these makros handle the active window
		public class Window
		{
			public static void Close()
			{
				GammaRayCalls.DoRayMakro("Window Close");
			}

			public static void Iconic()
			{
				GammaRayCalls.DoRayMakro("Window Iconic");
			}

			public static void LockIconic()
			{
				GammaRayCalls.DoRayMakro("Window LockIconic");
			}

			/// <summary>
			/// MaterialShow and MaterialHide send the same Window Material macro with Show or Hide
			/// appended.
			/// </summary>
			public static void MaterialShow()
			{
				GammaRayCalls.DoRayMakro("Window Material Show");
			}

			public static void MaterialHide()
			{
				GammaRayCalls.DoRayMakro("Window Material Hide");
			}

			public static void Maximize()
			{
				GammaRayCalls.DoRayMakro("Window Maximize");
			}

			public static void Restore()
			{
				GammaRayCalls.DoRayMakro("Window Restore");
			}
		} // class Window
	} // class GammaRayCalls
} // namespace
