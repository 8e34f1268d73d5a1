/*
 * Controls light sources by sending text macros. Create and Select name a light. Sunposition
 * assigns nine placement variables and then runs the Light Sunposition macro. The nested
 * Properties setters write Light$ variables for the selected light. Every call goes through the
 * shared DoRayMakro forwarder, so macros are sent one at a time in the order written. Floats are
 * formatted with the current culture and then have commas turned into points. Booleans are sent as
 * 1 or 0.
 */
using System;

namespace GammaRay
{
   public partial class GammaRayCalls
   {
      // these makros modifies the active light source only
      // the Light.Select(...) sets that ligth to be the active one
      public class Light
      {
         /// <summary>
         /// The name is placed between double quotes in the macro text without any escaping, the
         /// same way Select builds its text.
         /// </summary>
         public static void Create(string name)
         {
            DoRayMakro("Light Create \"" + name + "\"");
         }

         public static void Select(string name)
         {
            DoRayMakro("Light Select \"" + name + "\"");
         }

         // Sends the parameters
         // Length = geographical Length of your location
         // Width = geographical Width of your location
         // Day = Day of the month
         // Month = Month of the Year
         // Hour = Hour of the start
         // Minute = Minute of the start
         // Timezone
         // Northdir
         public static void Sunposition(float length, float width, int day, int month, int year, int hour, int minute, float timezone, float northdir)
         {
            // parameter are send 
            DoRayMakro("Length := " + length.ToString().Replace(",", "."));
            // Each value is sent as its own macro assignment. Floats go through Replace, so 8.5f
            // formatted as "8,5" under a comma culture is sent as "8.5". Integers are sent as
            // formatted.
            DoRayMakro("Width := " + width.ToString().Replace(",", "."));
            DoRayMakro("Day := " + day.ToString());
            DoRayMakro("Month := " + month.ToString());
			DoRayMakro("Year := " + year.ToString());
            DoRayMakro("Hour := " + hour.ToString());
            DoRayMakro("Minute := " + minute.ToString());
            DoRayMakro("TimeZone := " + timezone.ToString().Replace(",", "."));
            // The Light Sunposition macro is sent only after all nine assignments.
            DoRayMakro("NorthDir := " + northdir.ToString().Replace(",", "."));

            // call Sunpositionscript
            DoRayMakro("Light Sunposition");
         }

         /// <summary>
         /// Every setter here writes its Light$ variables and then sends Light Accept. Each call
         /// ends with its own Accept, and nothing is batched across calls.
         /// </summary>
         public class Properties
         {
            /// <summary>
            /// The three float components are sent one by one, with a single Accept after blue. For
            /// example, red 0.5 goes out as Light$Color.r := 0.5.
            /// </summary>
            public static void Color(GammaRayCalls.TGF_COLOR color)
            {
               GammaRayCalls.DoRayMakro("Light$Color.r := " + color.red.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light$Color.g := " + color.green.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light$Color.b := " + color.blue.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light Accept");
            }

            /// <summary>
            /// Position and Reference take doubles rather than floats but use the same
            /// comma-to-point conversion.
            /// </summary>
            public static void Position(GammaRayCalls.TGF_VERTEX position)
            {
               GammaRayCalls.DoRayMakro("Light$Pos.x := " + position.x.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light$Pos.y := " + position.y.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light$Pos.z := " + position.z.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light Accept");
            }

            public static void Reference(GammaRayCalls.TGF_VERTEX reference)
            {
               GammaRayCalls.DoRayMakro("Light$Ref.x := " + reference.x.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light$Ref.y := " + reference.y.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light$Ref.z := " + reference.z.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light Accept");
            }

            public static void Angle(float angle)
            {
               GammaRayCalls.DoRayMakro("Light$Angle := " + angle.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light Accept");
            }

            /// <summary>
            /// Reduction writes the Light$Exp variable.
            /// </summary>
            public static void Reduction(float reduction)
            {
               GammaRayCalls.DoRayMakro("Light$Exp := " + reduction.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light Accept");
            }

            public static void Attenuation(float attenuation)
            {
               GammaRayCalls.DoRayMakro("Light$Atten := " + attenuation.ToString().Replace(",", "."));
               GammaRayCalls.DoRayMakro("Light Accept");
            }

			/// <summary>
			/// Booleans are mapped to 1 for true and 0 for false before being sent, as in the other
			/// switches below.
			/// </summary>
			public static void OnOff(bool on)
			{
				int value = on ? 1 : 0;
				GammaRayCalls.DoRayMakro("Light$On := " + value.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			}

			// from 1-ON germany 
			public static void UseRadiosityDirect(bool on)
			{
				int value = on ? 1 : 0;
				GammaRayCalls.DoRayMakro("Light$UseRadiosityDirect := " + value.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
            }

			// from 1-UP germany           
			public static void UseRadiosityIndirect(bool on)
			{
				int value = on ? 1 : 0;
				GammaRayCalls.DoRayMakro("Light$UseRadiosityIndirect := " + value.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			}

			// from 1-VR germany      
			public static void UseVR(bool on)
			{
				int value = on ? 1 : 0;
				GammaRayCalls.DoRayMakro("Light$UseVR := " + value.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			}

			// 0-Point, 1-Line, 2-Ring, 3-Disk 
            public static void Type(int type)
            {
				// The int is sent unchecked, so any value outside the listed codes reaches the
				// macro as written.
				GammaRayCalls.DoRayMakro("Light$Type := " + type.ToString());
                GammaRayCalls.DoRayMakro("Light Accept");
            }

			// from 0-Max to 8-Min germany
			public static void ShadowResolution(int resolution)
			{
				// The resolution is passed through as an integer with no clamping to the range in
				// the comment above.
				GammaRayCalls.DoRayMakro("Light$ShadowResolution := " + resolution.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			}

			// from 1-ON germany 
			public static void ShadowOn(bool on)
			{
				int value = on ? 1 : 0;
				GammaRayCalls.DoRayMakro("Light$ShadowOn := " + value.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			}

			// from 0-0% to 9-90% germany
			public static void ShadowSmooth(int type)
			{
				GammaRayCalls.DoRayMakro("Light$ShadowSmooth := " + type.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			}

			// 0-Discrete, 1-Fixed
            public static void ShadowType(int type)
            {
				// This setter writes Light$ShadowNewType, not a variable called ShadowType.
				GammaRayCalls.DoRayMakro("Light$ShadowNewType := " + type.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
            }

			// from 1-ON to 0-OFF germany
			public static void ShadowUseTransparent(bool on)
			{
				int value = on ? 1 : 0;
				// This setter writes Light$ShadowBufferTransparent.
				GammaRayCalls.DoRayMakro("Light$ShadowBufferTransparent := " + value.ToString());
				GammaRayCalls.DoRayMakro("Light Accept");
			} 
         } // class Properties
      } // class Light
   } // class GammaRayCalls
} // namespace
