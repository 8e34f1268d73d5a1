namespace GammaRay
{
	public partial class GammaRayCalls
	{
		public class Parameter
		{
			/// <summary>
			/// The name is quoted so a path with spaces stays one argument. Set the Properties
			/// flags first, since they shape the load and save.
			/// </summary>
			public static void Load(string fileName)  // allowed formats are rpa, grpx, 3rpx
			{
				GammaRayCalls.DoRayMakro("Parameter Load \"" + fileName + "\"");
			}

			public static void Save(string fileName)  // allowed formats are rpa, 3rpx
			{
				GammaRayCalls.DoRayMakro("Parameter Save \"" + fileName + "\"");
            }

			// these set the options (that are checkboxes in the RAY dialog) for reading and writing files
			// (these options are no project properties but only adjusting the behaviour of the process)
			public class Properties
			{
				/// <summary>
				/// No Accept is sent after these flags, unlike the Option and Light setters.
				/// </summary>
				public static void LoadSaveOptionDoAnimation(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("LoadParam$DoAnimation := " + value.ToString());
				}

				public static void LoadSaveOptionDoBackground(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("LoadParam$DoBackground := " + value.ToString());
				}

				public static void LoadSaveOptionDoLightsource(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("LoadParam$DoLightsrc := " + value.ToString());
				}

				public static void LoadSaveOptionDoMaterial(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("LoadParam$DoMaterial := " + value.ToString());
				}

				public static void LoadSaveOptionDoCamera(bool on)
				{
					int value = on ? 1 : 0;
					// The camera flag maps to the variable DoObserver.
					GammaRayCalls.DoRayMakro("LoadParam$DoObserver := " + value.ToString());
				}

				public static void LoadSaveOptionDoSettings(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("LoadParam$DoParameter := " + value.ToString());
				}

				public static void LoadSaveOptionDoMaterialAssignment(bool on)
				{
					int value = on ? 1 : 0;
					// Material assignment maps to the variable DoStift.
					GammaRayCalls.DoRayMakro("LoadParam$DoStift := " + value.ToString());
				}

				public static void SaveOptionDoTextures(bool on)
				{
					int value = on ? 1 : 0;
					// Despite the SaveOption name, this uses the same LoadParam$ prefix as the
					// other flags.
					GammaRayCalls.DoRayMakro("LoadParam$DoTextures := " + value.ToString());
				}
			} // class Properties
		} // class Parameter
	} // class GammaRayCalls
} // namespace
