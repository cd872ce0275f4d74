/*
 * Recipe categories and two recipe records: the ingredient requests for a recipe in a cook slot,
 * and the state of a cook slot.
 */
using System.Collections.Generic;
using System;

namespace StarChef
{
	public enum SCRecipeSubTypes
	{
		eSCRecipeTypeNone = 0,
		eSCRecipeTypeAppetizer = 1,
		eSCRecipeTypeMainCourse = 2,
		eSCRecipeTypeDesserts = 3,
		eSCRecipeTypeBeverages = 4,
		eSCRecipeTypePartialProduct = 5,
	}
	
	/// <summary>
	/// A default SCRecipeIngredentReq has a null mIngredientReqs list.
	/// </summary>
	public struct SCRecipeIngredentReq
	{
		public UInt32 mRecipeID;
		public UInt32 mRecipeCookSlotID;
		public List<SCIngredientRequestInfo> mIngredientReqs;
	}
	
	public struct SCRecipeSlotInformation
	{
		public Boolean isCooking;
		public UInt32 recipeID;
		public Double startTime;
	}
}
