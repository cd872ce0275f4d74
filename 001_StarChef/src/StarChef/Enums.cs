namespace StarChef
{
	/// <summary>
	/// Zero means no new-object mode; the other members number on from it in declared order.
	/// </summary>
	public enum SCGameObjectManagerNewObjectType
	{		
		None = 0,
		Rearrange,
		Replace,
	};

	/// <summary>
	/// Idle is zero, so a default-initialised field starts idle.
	/// </summary>
	public enum SCGameObjectManagerStates
	{
		Idle = 0,
		NewObject,
		ReArrange,
		Continues,
	};
}
