using System;

namespace GammaRay
{
	public partial class GammaRayCalls
	{
		/// <summary>
		/// Every public call runs Initialize first, so Scene Daylight Prepare always comes before
		/// the first daylight macro.
		/// </summary>
		public class Daylight
		{
			/// <summary>
			/// Static and never reset, so Prepare is sent once per process, even after Project.New
			/// or Project.Load.
			/// </summary>
			private static bool alreadyInitialized = false;
			private static void Initialize()
			{
				if (!alreadyInitialized)
				{
					DoRayMakro("Scene Daylight Prepare");
					alreadyInitialized = true;
				}
			}

			// these makros start the outside calcclulation with different parameters
			// of the daylight render menu
			public static void CalculateOutsideDetailClipping()		// detailed surrounding
			{
				Initialize();
				// DayLightCommand selects the variant: 0-3 outside, 4-7 inside. It is assigned
				// before each Scene Daylight is sent.
				DoRayMakro("Menu$DayLightCommand := 0");
				DoRayMakro("Scene Daylight");
			}
			
			public static void CalculateOutsideDetailClippingWithEnvironment()	// surrounding with shadow
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 1");
				DoRayMakro("Scene Daylight");
			}

			public static void CalculateOutsideCompleteProject()		// complete object, shadow cast on surrounding
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 2");
				DoRayMakro("Scene Daylight");
			}
			
			public static void CalculateOutsideSmallObjectsComplete()		// small objects, shadow cast on each other
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 3");
				DoRayMakro("Scene Daylight");
			}
			
			// these makros start the inside calcclulation with different parameters
			// of the daylight render menu
			public static void CalculateInsideCurrentView()
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 4");
				DoRayMakro("Scene Daylight");
			}

			public static void CalculateInsideCurrentAllAroundView()
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 5");
				DoRayMakro("Scene Daylight");
			}

			public static void CalculateInsideDefinedCameras()
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 6");
				DoRayMakro("Scene Daylight");
			}

			public static void CalculateInsideCompleteProject()
			{
				Initialize();
				DoRayMakro("Menu$DayLightCommand := 7");
				DoRayMakro("Scene Daylight");
			}

			// calculates the indirect illumination of daylight calculation project
			public static void CalculateIndirect()
			{
				Initialize();
				// Unlike the Calculate variants, no DayLightCommand is set before this command.
				DoRayMakro("Scene Daylight Indirect");
			}

			// this makro initializes the calculation options again
			public static void ResetTransitionImprovements()
			{
				Initialize();
				// Filter0 through Filter2 pick the transition mode: 0 resets it, and 1 and 2 are
				// the two improve variants below.
				DoRayMakro("Scene Daylight Filter0");
			}
			
			// with consideration of window surrounding
			public static void ImprovePlaneTransitions()
			{
				Initialize();
				DoRayMakro("Scene Daylight Filter1");
			}

			public static void ImprovePlaneTransitionsForGroups()
			{
				Initialize();
				DoRayMakro("Scene Daylight Filter2");
			}

			public static void RemoveDaylight()
			{
				Initialize();
				DoRayMakro("Scene Daylight Remove");
			}
			
			// with consideration of window surrounding
			public static void SearchForFurtherWindows()
			{
				Initialize();
				DoRayMakro("Scene Daylight WindowSearch");
			}
			
			// this makro reduces daylight data
			public static void ReduceData()
			{
				Initialize();
				DoRayMakro("Scene Daylight Fix");
			}
			
			// this makro compresses differential calculated data
			public static void CompressData(float factor)
			{
				Initialize();
				// The factor is assigned before Compress is sent, e.g. 0.05f goes out as
				// RadAdaptiveThreshold := 0.05.
				DoRayMakro("DaylightOptimalOption$RadAdaptiveThreshold := " + factor.ToString().Replace(",", "."));
				DoRayMakro("Scene Daylight Compress");
			}

			// these makros sets and initializes parameters
			// of the daylight parameter dialogs
			public class Properties
			{
				// these makros modifies the quality of the calculation
				public static void SetPolygonQualityDraft()
				{
					// The Properties setters also call Initialize, so setting a quality before any
					// calculation still sends Prepare first.
					Initialize();
					// Polygon quality runs from 0 to 3, with 3 as the free level.
					DoRayMakro("Menu$DayLightQuality := 0");
				}
				public static void SetPolygonQualityNormal()
				{
					Initialize();
					DoRayMakro("Menu$DayLightQuality := 1");
				}
				public static void SetPolygonQualityOptimum()
				{
					Initialize();
					DoRayMakro("Menu$DayLightQuality := 2");
				}
				public static void SetPolygonQualityFree()
				{
					Initialize();
					DoRayMakro("Menu$DayLightQuality := 3");
				}
                /// <summary>
                /// Heaven and window qualities stop at 2; only polygon quality has a level 3.
                /// </summary>
                public static void SetHeavenQualityDraft()
				{
					Initialize();
					DoRayMakro("Menu$DayLightHemiQuality := 0");
				}
				public static void SetHeavenQualityNormal()
				{
					Initialize();
					DoRayMakro("Menu$DayLightHemiQuality := 1");
				}
				public static void SetHeavenQualityOptimum()
				{
					Initialize();
					DoRayMakro("Menu$DayLightHemiQuality := 2");
				}
				public static void SetWindowQualityDraft()
				{
					Initialize();
					DoRayMakro("Menu$DayLight2WindowQuality := 0");
				}
				public static void SetWindowQualityNormal()
				{
					Initialize();
					DoRayMakro("Menu$DayLight2WindowQuality := 1");
				}
				public static void SetWindowQualityOptimum()
				{
					Initialize();
					DoRayMakro("Menu$DayLight2WindowQuality := 2");
				}

				// makros for setting Menu$DayLightXXX= float;
				// Brightness values are only float (0-1) not in percent. See GammaRay-manual.
				public static void SetBrightnessSun(float brightness)
				{
					Initialize();
					// Brightness is a 0-1 fraction, not a percent, so 75% is passed as 0.75f and
					// sent as 0.75.
					DoRayMakro("Menu$DaylightSun := " + brightness.ToString().Replace(",", "."));
				}
				public static void SetBrightnessDaylight(float brightness)
				{
					Initialize();
					DoRayMakro("Menu$DaylightHemisphere := " + brightness.ToString().Replace(",", "."));
				}
				public static void SetBrightnessLightFromFront(float brightness)
				{
					Initialize();
					// Light from front maps to DayLightCameraLight, and daylight maps to
					// DaylightHemisphere.
					DoRayMakro("Menu$DayLightCameraLight := " + brightness.ToString().Replace(",", "."));
				}
				public static void SetBrightnessWindow(float brightness)
				{
					Initialize();
					DoRayMakro("Menu$DayLight2Window := " + brightness.ToString().Replace(",", "."));
				}
				public static void BrightnessHeaven(float brightness)
				{
					Initialize();
					// Window and heaven brightness use the DayLight2 prefix, unlike sun and
					// daylight.
					DoRayMakro("Menu$DayLight2Hemisphere := " + brightness.ToString().Replace(",", "."));
				}

				// free options
				public static void OptionPolygonPatchesFree(float length)
				{
					Initialize();
					DoRayMakro("DaylightFreeOption$RadElemLength := " + length.ToString().Replace(",", "."));
				}

				public static void OptionLightsourcesPerWindowFree(float number)
				{
					Initialize();
					// A float is sent for a count, so 4f goes out as "4".
					DoRayMakro("DaylightFreeOption$Daylight2ResWindow := " + number.ToString().Replace(",", "."));
				}
				public static void OptionResolutionHeavenFree(int resolution)
				{
					Initialize();
					DoRayMakro("DaylightFreeOption$DaylightNumHemisphere := " + resolution.ToString());
				}

				// indrect options
				// from 0-None to 12-Very detailed germany
				public static void SetFinenessOfEnvironmentAnalysisForDaylight(int fineness)
				{
					Initialize();
					// The ranges differ per target: 0-12 for daylight, 0-6 for light sources and
					// 0-4 for materials. None of them are checked here.
					DoRayMakro("DaylightIndirectFreeOption$RadPatchOptimize2 := " + fineness.ToString());
				}

				// from 0-None to 6-Fine germany
				public static void SetFinenessOfEnvironmentAnalysisForLightsources(int fineness)
				{
					Initialize();
					DoRayMakro("LightIndirectFreeOption$RadPatchOptimize2 := " + fineness.ToString());
				}

				// from 0-None to 4-Standard germany
				public static void SetFinenessOfEnvironmentAnalysisForMaterials(int fineness)
				{
					Initialize();
					DoRayMakro("MaterialIndirectFreeOption$RadPatchOptimize2 := " + fineness.ToString());
				}
	
				public static void SetIndirectStopAt(int percent)
				{
					Initialize();
					// Sent as a whole percent, e.g. 90, not as the 0-1 fraction the brightness
					// setters use.
					DoRayMakro("DaylightIndirectFreeOption$RadStopVal := " + percent.ToString());
				}
			} // class Properties
		} // class Daylight
	} // class GammaRayCalls
} // namespace
