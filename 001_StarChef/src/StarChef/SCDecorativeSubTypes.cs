/*
 * Decorative sub-types numbered 0 to 45 without gaps, grouped by area: restaurant kinds at 1 to
 * 13, kitchen at 14 to 21, full wall decor and farm floor at 22 to 24, garden at 25 to 35, pool at
 * 36 to 40, others at 41, then animal bushes and a base at 42 to 45.
 */
namespace StarChef
{
    public enum SCDecorativeSubTypes
    {
        /// <summary>
        /// None is 0, so an unset field reads as none.
        /// </summary>
        eSCDecorativeTypeNone               = 0,
        eSCDecorativeTypeTable              = 1,
        eSCDecorativeTypeWall               = 2,
        eSCDecorativeTypeFloor              = 3,
        eSCDecorativeTypeSpecialWall        = 4,
        eSCDecorativeTypeSpecialFloor       = 5,
        eSCDecorativeTypeDoor               = 6,
        eSCDecorativeTypeChair              = 7,
        eSCDecorativeTypeFloorDecor         = 8,
        eSCDecorativeTypeWallDecorTop       = 9,
        eSCDecorativeTypePillar             = 10,
        eSCDecorativeTypeFarm               = 11,
        eSCDecorativeTypeWallDecorMiddle    = 12,        
        eSCDecorativeTypeSmallWall          = 13,        
        //KitchenArea
        eSCDecorativeTypeKitchenFloor           = 14,
        /// <summary>
        /// Kitchen kinds are not a fixed offset from their restaurant twins: Wall is 2 and
        /// KitchenWall 16, while Floor is 3 and KitchenFloor 14, so moving between areas needs an
        /// explicit mapping.
        /// </summary>
        eSCDecorativeTypeKitchenSpecialFloor    = 15,
        eSCDecorativeTypeKitchenWall            = 16,
        eSCDecorativeTypeKitchenSpecialWall     = 17,        
        eSCDecorativeTypeKitchenFloorDecor      = 18,
        eSCDecorativeTypeKitchenWallDecorTop    = 19,
        eSCDecorativeTypeKitchenWallDecorMiddle = 20,
        eSCDecorativeTypeKitchenPillar          = 21,         
        /// <summary>
        /// 22 and 23 are full wall decor kinds and 24 a farm floor, placed after the kitchen group,
        /// so a range check over 14 to 21 misses the kitchen full wall decor at 23.
        /// </summary>
        eSCDecorativeTypeWallDecorFull           = 22,
        eSCDecorativeTypeWallKitchenDecorFull    = 23,
        eSCDecorativeTypeFarmFloor               = 24,
        //GardenTypes
        eSCDecorativeTypeGardenFloor            = 25,
        /// <summary>
        /// The garden group also has a table and a chair, at 34 and 35, after its full wall decor
        /// at 33.
        /// </summary>
        eSCDecorativeTypeGardenSpecialFloor     = 26,
        eSCDecorativeTypeGardenWall             = 27,
        eSCDecorativeTypeGardenSpecialWall      = 28,        
        eSCDecorativeTypeGardenFloorDecor       = 29,
        eSCDecorativeTypeGardenWallDecorTop     = 30,
        eSCDecorativeTypeGardenWallDecorMiddle  = 31,
        eSCDecorativeTypeGardenPillar           = 32,         
        eSCDecorativeTypeGardenWallDecorFull    = 33,
        eSCDecorativeTypeGardenTable            = 34,
        eSCDecorativeTypeGardenChair            = 35,
        //Pool
        eSCDecorativeTypePoolChair                  = 36,
        /// <summary>
        /// Pool kinds run from 36 to 40 and include a fence and floor decor but no wall or floor
        /// kind.
        /// </summary>
        eSCDecorativeTypePoolTable                  = 37,
        eSCDecorativeTypePoolFloorDecor             = 38,
        eSCDecorativeTypePoolFence                  = 39,
        eSCDecorativeTypePoolPillar                 = 40,
        /// <summary>
        /// 41 is the last member with the eSCDecorativeType prefix; the four members after it use
        /// eSCDecorativeSubTypes instead.
        /// </summary>
        eSCDecorativeTypeOthers                     = 41,
        /// <summary>
        /// Garden decor that unlocks relative to the garden restaurant's level.
        /// </summary>
        eSCDecorativeSubTypesAnimalBushBlue         = 42,
        eSCDecorativeSubTypesAnimalBushBlack        = 43,
        eSCDecorativeSubTypesAnimalBushRed          = 44,
        /// <summary>
        /// Base, 45, is the highest value, so a loop from 0 to it covers every member.
        /// </summary>
        eSCDecorativeSubTypesBase                   = 45
    }
}
