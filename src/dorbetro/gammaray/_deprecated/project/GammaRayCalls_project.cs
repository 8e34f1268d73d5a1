using System;

namespace GammaRay
{
	public partial class GammaRayCalls
	{
		// these makros modifies the current project
		public class Project
		{
			public static void New()
			{
				GammaRayCalls.DoRayMakro("Scene New"); //removes all objects from the workspace
			}

			/// <summary>
			/// The name is quoted so a path with spaces stays one argument.
			/// </summary>
			public static void Load(string fileName)
			{
				// allowed formats are rpa, rpw, 3rpw, 3dpw, cad1, dwg, dxf, lml, tgf, 3ds
				GammaRayCalls.DoRayMakro("Scene Load \"" + fileName + "\"");
			}

			public static void Add(string fileName)
			{
				// allowed formats are rpa, rpw, 3rpw, 3dpw, cad1, dwg, dxf, lml, tgf, 3ds
				GammaRayCalls.DoRayMakro("Scene Add \"" + fileName + "\"");
			}

			public static void Save(string fileName)
			{
				// allowed formats are rpa, rpw, 3rpw, 3dpw, cad1, dwg, dxf, lml, tgf, 3ds
				GammaRayCalls.DoRayMakro("Scene Save \"" + fileName + "\"");
			}

			public static void Redraw()
			{
				GammaRayCalls.DoRayMakro("Scene Redraw");
			}

			public static void Render()
			{
				GammaRayCalls.DoRayMakro("Scene Render");
			}

			public static void RenderSelection()
			{
				GammaRayCalls.DoRayMakro("Scene RenderSelection");
			}

			// this properties sets the import filter options for the projects
			public class Properties
			{
				// these options have to be swich next to calling
				// Scene Load / Scene Add / Scene Save
				public static void LoadTgfDoNormalGlobal(bool on)
				{
					// Set this before Scene Load, Add or Save; nothing is sent afterwards to apply
					// it.
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$Tgf::NormalGlobal := " + value.ToString());
				}

				// these options have to be swich next to calling a
				// tgf-file Scene Load / Scene Add
				public static void LoadTgfNormalLimitAngle(float angle)
				{
					// The angle goes through Replace, e.g. 22.5f under a comma culture is sent as
					// "22.5".
					GammaRayCalls.DoRayMakro("Import$Tgf::NormalLimitAngle := " + angle.ToString().Replace(",", "."));
				}

				public static void LoadTgfNormalReconstruct(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$Tgf::NormalReconstruct := " + value.ToString());
				}

				public static void LoadTgfTextureNormalize(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$Tgf::TextureNormalize := " + value.ToString());
				}

				public static void LoadTgfTextureReconstruct(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$Tgf::TextureReconstruct := " + value.ToString());
				}

				public static void LoadTgfTextureRound(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$Tgf::TextureRound := " + value.ToString());
				}

				// this scales the 3ds-Files
				public static void Load3DSSetScaleFactor(double factor)
				{
					// Scaling is switched on first and the factor follows. A factor of 0.001 sends
					// Import$3DS::ScaleFactor := 0.001, while a double below 0.0001 prints in
					// exponent form, such as 1E-05.
					GammaRayCalls.DoRayMakro("Import$3DS::Scale := 1");
					GammaRayCalls.DoRayMakro("Import$3DS::ScaleFactor := " + factor.ToString().Replace(",", "."));
				}

				//  these two options sets, if GammaRay stores textures and settings within the project
				// if off, files can only copied somewhere copying the whole directory
	
				public static void SaveOptionDoTextures(bool on)
				{
					int value = on ? 1 : 0;
					// These save flags also use the Import$ prefix.
					GammaRayCalls.DoRayMakro("Import$ProjectStoreTextures := " + value.ToString());
				}

				public static void SaveOptionDoSettings(bool on)
				{
					int value = on ? 1 : 0;
					// Settings map to StorePara; below, image maps to StorePict and geometry to
					// StoreScene.
					GammaRayCalls.DoRayMakro("Import$StorePara := " + value.ToString());
				}

				// these two options sets, if GammaRay stores picture within the project
				public static void SaveOptionDoImage(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$StorePict := " + value.ToString());
				}

				public static void SaveOptionDoGeometry(bool on)
				{
					int value = on ? 1 : 0;
					GammaRayCalls.DoRayMakro("Import$StoreScene := " + value.ToString());
				}
			} // class Properties
		} // class Project
	} // class GammaRayCalls
} // namespace
