/*
 * Fills the sibling Image with the sprite named by mGraphicsPath, through UIUtilities.FillImage
 * with the gen_texture/ prefix, each time the object is enabled or a new path is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class LocalizedImage : MonoBehaviour
	{
		public string mGraphicsPath;
		internal Image mImage;

		private void OnEnable()
		{
			SetImage();
		}	

		public void SetImagePath(string inImagePath)
		{
			mGraphicsPath = inImagePath;
			SetImage();
		}


		public void SetGraphics(string inImagePath)
		{
			SetImagePath(inImagePath);
		}


		/// <summary>
		/// A null or empty path leaves the image unchanged. When localization is active and
		/// CLocalizationManager has a localized version of the file, that path is used; otherwise
		/// the default path is.
		/// </summary>
		private void SetImage()
		{
			if (string.IsNullOrEmpty(mGraphicsPath) == false)
			{
				if (mImage == null)
				{
					mImage = gameObject.GetComponent<Image>();
				}

				if(CLocalizationManager.Instance().IsLocalized())
				{
					// do the localization here, see if we have the path's sprite are localized or use the default
					if (CLocalizationManager.Instance().IsFileLocalized(mGraphicsPath))
					{
						string inNewPath = CLocalizationManager.Instance().GetFileLocalizedPath(mGraphicsPath);
						UIUtilities.FillImage(mImage, inNewPath, null, "gen_texture/", true);
					}
					else
					{
						UIUtilities.FillImage(mImage, mGraphicsPath, null, "gen_texture/", true);
					}
					
				}
				else
				{
					UIUtilities.FillImage(mImage, mGraphicsPath, null, "gen_texture/", true);
				}
				
			}
		}


	}
}
