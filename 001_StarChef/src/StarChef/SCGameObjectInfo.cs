/*
 * Plain data holder pairing a game object's ID with its region and layer.
 */
namespace StarChef
{
	public class SCGameObjectInfo
	{
		public uint mObjectID;
		public uint mRegion;
		public SCGameObjectLayer mLayer;

		public SCGameObjectInfo ()
		{
		}
	}
}
