using System;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;
using System.Diagnostics;

namespace GammaRay
{
	public partial class GammaRayCalls
	{
		/// <summary>
		/// Only the thread that builds an instance gets the invariant culture. The static wrappers
		/// below need no instance, so they still replace commas in numbers themselves.
		/// </summary>
		public GammaRayCalls() 
		{
			// We need to set the culture explicitly so that RAY doesn't throw a fit when it sees a comma instead of a point.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; // could also be InstalledUICulture, but that's only really used for resources
		}

		/// <summary>
		/// Created once when the type initializes. Every static wrapper and nested class routes its
		/// calls through this one shared instance.
		/// </summary>
		private static GammaRayDllClass1 gammaRayDllClass1 = new GammaRayDllClass1();

		#region the struct-types defined here
		/// <summary>
		/// The components are sent as plain floats with a point decimal. No range is enforced on
		/// them here.
		/// </summary>
		public struct TGF_COLOR
		{
			public float red;
			public float green;
			public float blue;
		};

		public struct TGF_VERTEX
		{
			public double x;
			public double y;
			public double z;
		}
		#endregion

		#region things outside any specific namespace
		public static int DoRay()
		{
			return gammaRayDllClass1.CallDoRay();
		}

		// this is directly from the dll
		private static int DoRayMakro(string str)
		{
			// Every command goes through here as a single string. The public macro wrappers return
			// void and drop this code.
			return gammaRayDllClass1.CallDoRayMakro(str);
		}

		// this is directly from the dll
		// beware, this can throw fatal errors when used inside custom dialogs (G_FORM_OPEN, ...)
		private static int UpdateUserInterface()
		{
			return gammaRayDllClass1.CallDoRayUpdateUI();
		}

		// this is directly from the dll
		private static int LightsEnumerate(int index, string light, int size)
		{
			return gammaRayDllClass1.CallDoRayEnumerateLights(index, light, size);
		}

		// this is directly from the dll
		private static int LightDelete(string light)
		{
			return gammaRayDllClass1.CallDoRayDeleteLight(light);
		}

		// this is directly from the dll
		private static int CameraDelete(string camera)
		{
			return gammaRayDllClass1.CallDoRayDeleteCamera(camera);
		}

		// this is directly from the dll
		private static int BackgroundsEnumerate(int index, string background, int size)
		{
			return gammaRayDllClass1.CallDoRayEnumerateBackgrounds(index, background,size);
		}

		// this is directly from the dll
		private static int BackgroundDelete(string background)
		{
			return gammaRayDllClass1.CallDoRayDeleteBackground(background);
		}

		// this is directly from the dll
		private static int DoRender(string camera, string options, string background, string frame)
		{
			return gammaRayDllClass1.CallDoRayRender(camera, options, background, frame);
		}


		// this is directly from the dll
		public static int ResetUndoBuffer()
		{
			return gammaRayDllClass1.CallDoRayResetUndoBuffer();
		}

		// this is a makro
		public static void DumpVariables()
		{
			DoRayMakro("DumpVariables"); // starts a browser with the variables contents
		}

		// this is a makro
		public static void ListAreas(string filename)
		{
			// The name is wrapped in double quotes so a path with spaces stays one argument, e.g.
			// List Areas "C:\a b.txt".
			DoRayMakro("List Areas \"" + filename + "\"");
		}

		// this function reads VpId from Registry
		public static string GetVpId()
		{
			RegistryKey key;
			string vpId = null;

			// Opened read-only. A 32-bit process on 64-bit Windows sees the WOW6432Node view of
			// this key.
			key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GAMMA", false);
			if (key != null)
			{
				// Returns null when the key or the VpId value is absent. A value stored as any
				// type other than a string makes the cast throw.
				vpId = (string)key.GetValue("VpId");
				key.Close();
			}

			return vpId;
		}

		// this function reads the Registry for the Directory and Version of GammaRay
		static string gammaRayExe = null;
		/// <summary>
		/// Sets gammaRayExe as a side effect. Returns true only when both SOFTWARE\GAMMA and the
		/// subkey named by VpId exist. On false, gammaRayExe keeps whatever it held before.
		/// </summary>
		public static bool SearchForGammaRay()
		{
			RegistryKey key;
			string vpid;
			string installedversion;

			// get VpId from registry
			vpid = null;
			key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GAMMA", false);
			if (key != null)
				vpid = (string)key.GetValue("VpId");

			// get InstallDirectory and InstalledVersion
			if (key != null)	// was GammaRay ever installed?
			{
				key.Close();
				key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GAMMA\\" + vpid, false);
				if (key != null)	// is GammaRay still installed?
				{
					// get path from registry
					gammaRayExe = (string)key.GetValue("InstallDirectory");

					// get version
					installedversion = (string)key.GetValue("InstalledVersion");
					key.Close();
					// IntPtr.Size follows the running process, not the OS, so only a 64-bit
					// process picks the _64 folder. With InstallDirectory D and InstalledVersion V
					// this gives D\Prog_V_64\Gammaray.exe, and otherwise D\Prog_V\Gammaray.exe.
					if (IntPtr.Size == 8)
					{
						gammaRayExe += "\\Prog_" + installedversion + "_64" + "\\Gammaray.exe";
					}
					else
					{
						gammaRayExe += "\\Prog_" + installedversion + "\\Gammaray.exe";
					}
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		// You don't need to check first this function starting the location on your harddrive of GammaRay.
		// The static function SearchForGammaRay() checks if GammaRay is installed 
		public static void StartGammaRay( string fileName)
		{
			//Start GammaRay.exe
            Process gammaRayProcess = new Process();
            // gammaRayExe is only assigned by a SearchForGammaRay call that returns true, so call
            // that first.
            gammaRayProcess.StartInfo.FileName = gammaRayExe;
            // The name is passed as is, so a path with spaces needs quotes from the caller to stay
            // one argument.
            gammaRayProcess.StartInfo.Arguments = fileName;
            gammaRayProcess.Start();
            // Disposing only frees this Process object; the started program keeps running.
            gammaRayProcess.Dispose();
		}

		// this function delete all unused materials
		public static void MaterialRemoveUnused()
		{
            GammaRayCalls.DoRayMakro("Scene Material TidyUp");
        }
        #endregion
	}
}
