namespace GammaRay
{
	public partial class GammaRayCalls
	{
		// this makros removes all resolved polygons from the scene, depening on the selection
        // all polygon of all objects is removed by Filter.All
        // on selected objects only by Filter.Selection
        // If nothing is selected (select Filter Selection) an alert windows would be seen.
        // grid object are not marked as selected !
		public class Filter
		{
			public static void All()
			{
				GammaRayCalls.DoRayMakro("Scene Filter All");
			}

			public static void Selection()
			{
				// Grid objects are never marked as selected, so Selection leaves them out; All
				// includes them.
				GammaRayCalls.DoRayMakro("Scene Filter Selection");
			}
		} // class Filter
	} // class GammaRayCalls
} // namespace
