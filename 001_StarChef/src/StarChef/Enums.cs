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

	/// <summary>
	/// Sub types of the scenery objects (SCGameEntityTypes.eSCSceneryObject) that the object store
	/// releases instead of keeping.
	/// </summary>
	public enum SCGameSceneryObjectSubTypes
	{
		eGameSObjectGreybox = 1,
		eGameSObjectCookery,
		eGameSObjectDiner,
		eGameSObjectRoom,
		eGameSObjectCustomer,
		eGameSObjectPCookery,
		eGameSObjectPDiner,
		eGameSObjectPRoom,
	};

	/// <summary>
	/// Sub types of the plain objects (SCGameEntityTypes.eSCObject) that the object store
	/// releases instead of keeping.
	/// </summary>
	public enum SCGameObjectSubTypes
	{
		eSCOObjectPulseText = 1,
		eSCOObjectCharacter,
		eSCOObjectDiner,
		eSCOObjectRoom,
		eSCOObjectPlaceholder,
		eSCObjectAnimatedProp,
	};

	/// <summary>
	/// Sub types of the plain objects (SCGameEntityTypes.eSCObject) that carry plates.
	/// </summary>
	public enum SCGameUtilityItemSubTypes
	{
		eSCUtilityPlate = 101,
		eSCUtilityPlate_POS,
	};

	/// <summary>
	/// Sub types of the action spots (SCGameEntityTypes.eSCActionSpotObject).
	/// </summary>
	public enum SCActionSpotObjectSubTypes
	{
		eSCActionSpotOrderSlider = 1,
		eSCActionSpotTrashCan,
		eSCActionSpotPlaceDecor,
	};

	/// <summary>
	/// Attribute types of SCEventManager.SendFunNuggetsEvent; 9 reports the customers served.
	/// </summary>
	public enum SCFunNuggets
	{
		eSCFunNuggetsGameMechanismsSatisfaction = 9,
	};

	/// <summary>
	/// Entity ids of terrain objects that need their own preview offset. The hedge maze is not
	/// among the ids in SCGameEntityId; 0 is no entity's id.
	/// </summary>
	public enum SCObjects
	{
		OBJ_ID_HEDGE_MAZE = 0,
	};

	/// <summary>
	/// Customer sub types whose saved object state the profile loader restores: the customer
	/// waiting in the queue and the seated one. The customer sub types in SCCustomerSubTypes are
	/// skins, so these follow after them.
	/// </summary>
	public enum SCJsonKeys
	{
		CUSTOMER_SUBTYPE_QUEUE = 100,
		CUSTOMER_SUBTYPE_SEAT,
	};
}
