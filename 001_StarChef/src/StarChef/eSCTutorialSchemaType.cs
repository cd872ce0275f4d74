namespace StarChef
{
	/// <summary>
	/// The tutorial schema a profile starts with (saved as tut_schm_typ); the server may switch a
	/// player to schema 2, which SCUtilities.IsTutorialSchemaType2 tests for.
	/// </summary>
	public enum eSCTutorialSchemaType
	{
		kSC_Tutorial_Player_Type = 1
	}
}
