/*
 * Wraps the picture macros. Load, Print and Save each send one Picture command with the argument
 * between double quotes. The nested Properties setters assign OutFile$ variables for the file
 * format and JPEG quality. Unlike the light and option setters, none of these sends an Accept
 * macro afterwards, so each call is a single assignment.
 */
namespace GammaRay
{
	public partial class GammaRayCalls
	{
		public class Image
		{
			public static void Load(string fileName)  // allowed formats are grpx, 3rpx
			{
				GammaRayCalls.DoRayMakro("Picture Load \"" + fileName + "\"");
			}
 
			/// <summary>
			/// An empty printerName still produces a macro: Picture Print followed by two quote
			/// marks.
			/// </summary>
			public static void Print(string printerName)  // empty for default printer
            {
				GammaRayCalls.DoRayMakro("Picture Print \"" + printerName + "\"");
            }

			public static void Save(string fileName)  // allowed formats are rpa, 3rpx
			{
				GammaRayCalls.DoRayMakro("Picture Save \"" + fileName + "\"");
			}

			/// <summary>
			/// Each format method takes no argument and sends a fixed OutFile$PictFormat code. The
			/// codes are not contiguous: BMP8Bit writes 14 and the next setter, HDRI, writes 16.
			/// </summary>
			public class Properties
			{
				public static void SaveOptionJPEGQuality(int quality)
				{
					// Quality is sent as written, and no range is enforced here.
					GammaRayCalls.DoRayMakro("OutFile$Quality := " + quality.ToString());
				}

				/// <summary>
				/// TIFF uses codes 0 to 5, going from 32 bit to 8 bit, with the LZW variant before
				/// each plain one.
				/// </summary>
				public static void SaveOptionImageFormatTIFF32BitLZW()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 0");
				}

				public static void SaveOptionImageFormatTIFF32Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 1");
				}

				public static void SaveOptionImageFormatTIFF24BitLZW()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 2");
				}

				public static void SaveOptionImageFormatTIFF24Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 3");
				}
	
				public static void SaveOptionImageFormatTIFF8BitLZW()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 4");
				}

				public static void SaveOptionImageFormatTIFF8Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 5");
				}

				public static void SaveOptionImageFormatJPG()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 6");
				}

				/// <summary>
				/// TGA follows the same pattern as TIFF, with codes 7 to 12.
				/// </summary>
				public static void SaveOptionImageFormatTGA32BitLZW()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 7");
				}

				public static void SaveOptionImageFormatTGA32Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 8");
				}

				public static void SaveOptionImageFormatTGA24BitLZW()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 9");
				}

				public static void SaveOptionImageFormatTGA24Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 10");
				}

				public static void SaveOptionImageFormatTGA8BitLZW()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 11");
				}

				public static void SaveOptionImageFormatTGA8Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 12");
				}

				public static void SaveOptionImageFormatBMP24Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 13");
				}

				public static void SaveOptionImageFormatBMP8Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 14");
				}

				/// <summary>
				/// The two HDRI formats use codes 16 and 17.
				/// </summary>
				public static void SaveOptionImageFormatHDRI()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 16");
				}

				public static void SaveOptionImageFormatGAMMAHDRI()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 17");
				}

				/// <summary>
				/// PNG covers codes 18 to 20, and GIF covers 21 and 22.
				/// </summary>
				public static void SaveOptionImageFormatPNG32Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 18");
				}

				public static void SaveOptionImageFormatPNG24Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 19");
				}

				public static void SaveOptionImageFormatPNG8Bit()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 20");
				}

				public static void SaveOptionImageFormatGIF()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 21");
				}

				public static void SaveOptionImageFormatTransparentGIF()
				{
					GammaRayCalls.DoRayMakro("OutFile$PictFormat := 22");
				}

			
			} // class Properties
		} // class Image
	} // class GammaRayCalls
} // namespace
