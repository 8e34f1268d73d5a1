namespace GammaRay
{
	public partial class GammaRayCalls
	{
		public class Exit
		{
			public static void Close()
			{
				DoRayMakro("Exit Close"); //Exits the GammaRay Application
			}

			/// <summary>
			/// Unlike Close, this sends Exit Hide, which leaves the application running.
			/// </summary>
			public static void Hide()
			{
				DoRayMakro("Exit Hide"); //Hides the GammaRay window
			}

		} // class Exit
	} //GammaRayCalls
} // namespace
