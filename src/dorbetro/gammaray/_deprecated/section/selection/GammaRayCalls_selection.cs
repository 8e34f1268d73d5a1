using System;

namespace GammaRay
{
	public partial class GammaRayCalls
	{
		// these are the section language makros
		public class Selection
		{
			public static void Delete()
			{
				DoRayMakro("Selection Delete"); //Deletes the objects of the current section
			}

			public static void InAll()
			{
				DoRayMakro("Selection In All"); //Marks all objects of the object view
			}

			public static void OutAll()
			{
				DoRayMakro("Selection Out All"); //Removes all marks of the object view
			}

			public static void TransformationMove(float fromX, float fromY, float fromZ, float toX, float toY, float toZ, bool makeACopy)
			{
				int aCopy = makeACopy ? 1 : 0;
				// All WsManip variables are assigned before Selection Transform Move, which is
				// sent last.
				GammaRayCalls.DoRayMakro("WsManip$DoCopy := " + aCopy.ToString());

				// Each coordinate goes through Replace, e.g. -2.5f under a comma culture is sent
				// as "-2.5".
				GammaRayCalls.DoRayMakro("WsManip$FromX := " + fromX.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$FromY := " + fromY.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$FromZ := " + fromZ.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$ToX := " + toX.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$ToY := " + toY.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$ToZ := " + toZ.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("Selection Transform Move"); //Moves all objects of the current selection
			}

			public static void TransformationRotateAroundX(float angle)
			{
				GammaRayCalls.DoRayMakro("WsManip$Angle := " + angle.ToString().Replace(",", "."));
				// Axis codes are 0 for X, 1 for Y, 2 for Z and 3 for the free axis. Angle and Axis
				// are both set before the command.
				GammaRayCalls.DoRayMakro("WsManip$Axis := 0");
				GammaRayCalls.DoRayMakro("Selection Transform Rotate"); //Rotates the objects of the current selection around the highlighted attachment point
			}

			public static void TransformationRotateAroundY(float angle)
			{
				GammaRayCalls.DoRayMakro("WsManip$Angle := " + angle.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$Axis := 1");
				GammaRayCalls.DoRayMakro("Selection Transform Rotate"); //Rotates the objects of the current selection around the highlighted attachment point
			}

			public static void TransformationRotateAroundZ(float angle)
			{
				GammaRayCalls.DoRayMakro("WsManip$Angle := " + angle.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$Axis := 2");
				GammaRayCalls.DoRayMakro("Selection Transform Rotate"); //Rotates the objects of the current selection around the highlighted attachment point
			}

			public static void TransformationRotateAroundFreeAxis(float angle)
			{
				GammaRayCalls.DoRayMakro("WsManip$Angle := " + angle.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$Axis := 3");
				GammaRayCalls.DoRayMakro("Selection Transform Rotate"); //Rotates the objects of the current selection around the highlighted attachment point
			}

			public static void TransformationScale(float factor, float originX, float originY, float originZ,
											bool doScaleX, bool doScaleY, bool doScaleZ, bool doScaleU, bool doScaleV)
			{
				// One factor is sent for all axes, and the five flags choose X, Y, Z, U and V
				// separately.
				GammaRayCalls.DoRayMakro("WsManip$ScaleFactor := " + factor.ToString().Replace(",", "."));

				// originX to originZ are sent as PosX to PosZ.
				GammaRayCalls.DoRayMakro("WsManip$PosX := " + originX.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$PosY := " + originY.ToString().Replace(",", "."));
				GammaRayCalls.DoRayMakro("WsManip$PosZ := " + originZ.ToString().Replace(",", "."));

				int value = doScaleX ? 1 : 0;
				GammaRayCalls.DoRayMakro("WsManip$ScaleX := " + value.ToString());     // yes...there is a strange datatype conversion happening here (bool >> int >> string)

				value = doScaleY ? 1 : 0;
				GammaRayCalls.DoRayMakro("WsManip$ScaleY := " + value.ToString());

				value = doScaleZ ? 1 : 0;
				GammaRayCalls.DoRayMakro("WsManip$ScaleZ := " + value.ToString());

				value = doScaleU ? 1 : 0;
				GammaRayCalls.DoRayMakro("WsManip$ScaleU := " + value.ToString());

				value = doScaleV ? 1 : 0;
				GammaRayCalls.DoRayMakro("WsManip$ScaleV := " + value.ToString());

				// Sent after all nine WsManip variables are assigned.
				GammaRayCalls.DoRayMakro("Selection Transform Scale"); // Scales the objects of the current selection
			}
		} // class Selection
	} // class GammaRayCalls
} // namespace
