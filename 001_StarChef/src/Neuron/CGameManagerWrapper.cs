/*
 * Holds process-wide static settings: a screen size and a flag for extension-named textures, each
 * stored by a setter and returned unchanged by its getter.
 */
using UnityEngine;

namespace Neuron
{
	public class CGameManagerWrapper 
	{
		#region variables
		private static CSize screenSize;
		private static float deviceDensity;
		private static bool  mUseExtensionNameTextures;
		#endregion variables

		#region public methods
		public static void SetScreenSize(CSize inScreenSize)
		{
			screenSize = inScreenSize;
		}

		public static CSize GetScreenSize()
		{
			return screenSize;
		}

		public static void SetUseExtensionNameTextures(bool enable)
		{
			mUseExtensionNameTextures = enable;
		}

		public static bool IsExtensionNameTexturesSet()
		{
			return mUseExtensionNameTextures;
		}
		#endregion public methods
	}

}
