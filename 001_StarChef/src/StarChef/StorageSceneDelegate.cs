namespace StarChef
{
	/// <summary>
	/// What a storage tab scene tells the dialog that holds it: refresh, the name of a texture it
	/// loaded, and close.
	/// </summary>
	public interface StorageSceneDelegate
	{
		void UpdateScene();
		void SetLoadedTextureName(string inTextureName);
		void StorageSceneClose();
	}
}
