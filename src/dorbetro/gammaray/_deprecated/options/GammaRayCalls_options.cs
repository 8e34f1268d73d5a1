/*
 * Builds option macros for named calculation settings. CalculationSettings creates, selects and
 * assigns setting sets, passing the name between double quotes. Its nested Properties setters
 * change the current set: each writes an Option$ variable and then sends Option Accept. Booleans
 * go out as 1 or 0 and integers unchanged. Floats go out as current-culture text with commas
 * turned into points. All calls are static and go through the shared DoRayMakro forwarder.
 */
using System;

namespace GammaRay
{
	public partial class GammaRayCalls
	{
		/// <summary>
		/// Create, UseForRender and Select each put the given name between double quotes with no
		/// escaping.
		/// </summary>
		public class CalculationSettings
		{
			// these makros create and select a calculation settings
			public static void Create(string name)
			{
				// No check for an existing or empty name is made before the macro is sent.
				GammaRayCalls.DoRayMakro("Option Create \"" + name + "\"");
			}

			/// <summary>
			/// Unlike the Properties setters, this only assigns Menu$CopyNewOptions and sends no
			/// Accept. Call it before Create so the flag is already set when the new set is made.
			/// </summary>
			public static void CreateDoCopyOptions(bool on)
			{
				// flag is afterwards deleted if not OK
				int value = on ? 1 : 0;
				GammaRayCalls.DoRayMakro("Menu$CopyNewOptions := " + value.ToString());
			}

			//  Use this settings for the 3D-rendering
			public static void UseForRender(string name)
			{
				// This sends Option RenderUse, a different macro from the Option Select sent by
				// Select below.
				GammaRayCalls.DoRayMakro("Option RenderUse \"" + name + "\"");
			}
			// NOTE on "create options":
			//    first sets the current options settings to the default setting, then
			//    if a flag is set, copies the current settings to the newly created one

			public static void Select(string name)
			{
				GammaRayCalls.DoRayMakro("Option Select \"" + name + "\"");
			}

			// these makros modifies the current option settings
			public class Properties
			{
				/// <summary>
				/// Each setter below except AdjustableSize assigns one Option$ variable and then
				/// sends Option Accept, so ten such calls produce twenty macros.
				/// </summary>
				public static void AntiAlias(int antialias)
				{
					// The anti-alias level is sent as written, with no range check.
					GammaRayCalls.DoRayMakro("Option$AntiAliasNew := " + antialias.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// The intersect, mirror, shadow and transparency anti-alias switches come with
				/// depth and threshold setters. All of them write variables that share the
				/// Option$AntiAliasNew prefix.
				/// </summary>
				public static void AntiAliasIntersect(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewIntersect := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasMirror(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewMirror := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Depth values, like the other integers in this class, are sent in their default
				/// ToString form.
				/// </summary>
				public static void AntiAliasMirrorDepth(int depth)
				{
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewMirrorDepth := " + depth.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasMirrorThreshold(float threshold)
				{
					// Thresholds are floats, so a decimal comma is replaced: 0.25f printed as
					// "0,25" is sent as "0.25".
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewMirrorThresh := " + threshold.ToString().Replace(",", "."));
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasShadow(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewShadow := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasShadowDepth(int depth)
				{
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewShadowDepth := " + depth.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasShadowThreshold(float threshold)
				{
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewShadowThresh := " + threshold.ToString().Replace(",", "."));
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void SetAntiAliasTransparency(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewTrans := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasTransparencyDepth(int depth)
				{
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewTransDepth := " + depth.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AntiAliasTransparencyThreshold(float threshold)
				{
					GammaRayCalls.DoRayMakro("Option$AntiAliasNewTransThresh := " + threshold.ToString().Replace(",", "."));
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void AcceleratorType(int type)
				{
					GammaRayCalls.DoRayMakro("Option$AcceleratorType := " + type.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoAcceleratorTextures(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoAcceleratorTextures := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Each of the switches from here on maps true to 1 and false to 0 before the
				/// assignment.
				/// </summary>
				public static void DoBackfaceCulling(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoBackfaceCull := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoBackground(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoBackground := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoBumpTexture(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoBumpTexture := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoHiddenEdge(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoHiddenEdge := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoLightReflex(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoLightReflex := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// DoMaterialReflex writes the shorter variable name Option$DoMatReflex.
				/// </summary>
				public static void DoMaterialReflex(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoMatReflex := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// One flag, Option$DoMirror, covers both mirror and refraction.
				/// </summary>
				public static void DoMirrorAndRefraction(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoMirror := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoPreview(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoPreview := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Daylight and radiosity share the single Option$DoRadiosity flag.
				/// </summary>
				public static void DoDaylightAndRadiosity(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoRadiosity := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoShadow(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoShadow := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// This switch writes Option$ShadowSmooth, a different variable from the
				/// Light$ShadowSmooth level set on lights.
				/// </summary>
				public static void DoShadowSmooth(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$ShadowSmooth := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Increasing texture quality is sent as the Option$DoTextureFilter flag.
				/// </summary>
				public static void DoIncreaseTextureQuality(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoTextureFilter := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void DoVisibleLight(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$DoVisibleLight := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// HorizontalSize and VerticalSize write Option$HorizSize and Option$VertSize.
				/// These are separate from the Option$Nx and Option$Ny pair written by
				/// AdjustableSize.
				/// </summary>
				public static void HorizontalSize(int size)
				{
					GammaRayCalls.DoRayMakro("Option$HorizSize := " + size.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// MaxDepth, MaxMirrorDepth and MaxTransparencyDepth write three separate integers,
				/// and none is compared with the others before sending.
				/// </summary>
				public static void MaxDepth(int depth)
				{
					GammaRayCalls.DoRayMakro("Option$MaxDepth := " + depth.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void MaxMirrorDepth(int depth)
				{
					GammaRayCalls.DoRayMakro("Option$MaxMirrorDepth := " + depth.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void MaxTransparencyDepth(int depth)
				{
					GammaRayCalls.DoRayMakro("Option$MaxTransDepth := " + depth.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// The two minimum-threshold setters write Option$MinMirrorContrib and
				/// Option$MinTransContrib, using the same comma-to-point conversion.
				/// </summary>
				public static void MinMirrorThreshold(float threshold)
				{
					GammaRayCalls.DoRayMakro("Option$MinMirrorContrib := " + threshold.ToString().Replace(",", "."));
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void MinTransparencyThreshold(float threshold)
				{
					GammaRayCalls.DoRayMakro("Option$MinTransContrib := " + threshold.ToString().Replace(",", "."));
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Each ImageSize preset below writes a fixed Option$PicSize code from 0 to 17, one
				/// code per method, followed by Accept.
				/// </summary>
				public static void ImageSizeVisible()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 0");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize800x600()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 1");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize1024x768()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 2");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize1280x1024()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 3");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Presets 4 to 9 pair landscape and portrait sizes, for example 640x453 as code 4
				/// and 453x640 as code 7.
				/// </summary>
				public static void ImageSize640x453()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 4");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize1280x906()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 5");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize2560x1812()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 6");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize453x640()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 7");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize906x1280()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 8");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSize1812x2560()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 9");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Codes 10 and 11 select the A4 presets at the two resolutions named in the
				/// methods.
				/// </summary>
				public static void ImageSizeA4200dpi()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 10");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSizeA4300dpi()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 11");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Code 12 is the adjustable preset. The width and height are written by
				/// AdjustableSize, which does not touch Option$PicSize.
				/// </summary>
				public static void ImageSizeAdjustable()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 12");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSizeLikeBackground()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 13");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Codes 14 to 17 are the video presets: PAL and NTSC for VCD, then for DVD.
				/// </summary>
				public static void ImageSizeVCDPAL()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 14");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSizeVCDNTSC()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 15");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSizeDVDPAL()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 16");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void ImageSizeDVDNTSC()
				{
					GammaRayCalls.DoRayMakro("Option$PicSize := 17");
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Sends two assignments and a single Accept. For example, (1600, 900) becomes
				/// Option$Nx := 1600, Option$Ny := 900, then Option Accept.
				/// </summary>
				public static void AdjustableSize(int sizeX, int sizeY)
				{
					GammaRayCalls.DoRayMakro("Option$Nx := " + sizeX.ToString());
					GammaRayCalls.DoRayMakro("Option$Ny := " + sizeY.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// The seconds value is sent as a plain integer with no lower bound applied.
				/// </summary>
				public static void RefreshTime(int time)	// integer in seconds
				{
					GammaRayCalls.DoRayMakro("Option$RefreshTime := " + time.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// The render mode is an unchecked int, sent as written.
				/// </summary>
				public static void RenderMode(int mode)
				{
					GammaRayCalls.DoRayMakro("Option$RenderMode := " + mode.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				/// <summary>
				/// Silhouette use is written to Option$UseSilhouette.
				/// </summary>
				public static void DoUseSilhouette(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Option$UseSilhouette := " + value.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

				public static void VerticalSize(int size)
				{
					GammaRayCalls.DoRayMakro("Option$VertSize := " + size.ToString());
					GammaRayCalls.DoRayMakro("Option Accept");
				}

			} // class Properties
		} // class CalculationSettings
	} // class GammaRayCalls
} // namespace
