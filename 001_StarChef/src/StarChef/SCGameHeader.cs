/*
 * String constants naming tile map layers and UI layers, so code that picks a layer by name shares
 * one spelling. They are passed where a layer name is expected, as in
 * CTileMap.GetTileIndexForTileCoord. Being const, each value is copied into calling code when that
 * code is compiled, so changing one means rebuilding those callers too.
 */
using Neuron;

namespace StarChef
{
    #region SCGameHeader
    public class SCGameHeader
    {
        // Layers
        public const string kNavigationLayerName                        = "Navigation";
        public const string kObjectWallColoringLayerName                = "WallColoring";
        public const string kObjectFloorColoringLayerName               = "FloorColoring";
        /// <summary>
        /// SCTiledGameEntity.IsTileFree and IsAllowedRegion read this layer's tile index at a
        /// coordinate and cast it to SCTileRegions. A negative index there means the tile has no
        /// placement region.
        /// </summary>
        public const string kTileSpecLayerName                          = "TileSpec";
        public const string kUnlockLevelLayerName                       = "LevelUnlocking";
        public const string kGardenTerrainLayerName                     = "GardenTerrain";
        /// <summary>
        /// Same value as kGroundLayerName, so both constants name the "Ground" string. Editing one
        /// does not change the other, and code using either must be kept in step.
        /// </summary>
        public const string kFirstCellPropertiesKey                     = "Ground";
        public const string kObjectPlacementLayerName                   = "Objects";
        public const string kTilePlacementLayerName                     = "ObjectBase";
        /// <summary>
        /// Shares its value with kFirstCellPropertiesKey above.
        /// </summary>
        public const string kGroundLayerName                            = "Ground";
        public const string kGroundBaseLayerName                        = "GroundBase";
        public const string kLayerNameMainUILevel                       = "MainUILevel";
        public const string kLayerNameBottomMenu                        = "BottomMenu";
        public const string kLayerNameBelowStoreScenes                  = "BelowStoreScenes";
        public const string kLayerNameStoreScenes                       = "StoreScenes";
        public const string kLayerNameBelowTopMenu                      = "BelowTopMenu";
        public const string kLayerNameTopMenu                           = "TopMenu";
        public const string kLayerNameAboveTopMenu                      = "AboveTopMenu";
        public const string kLayerNameCollectionUI                      = "CollectionUI";
        public const string kLayerNameFBNativeAdDialog                  = "FBNativeAdDialog";
        public const string kLayerNameDefaultUIDialog                   = "DefaultUIDialog";
        public const string kLayerNameChildUIDialog                     = "ChildUIDialog";
        public const string kLayerNameTutorialDialog                    = "TutorialDialog";
        public const string kLayerNameInAppScene                        = "InAppScene";
        public const string kLayerNameAboutScene                        = "AboutScene";
        public const string kLayerNameInMaskElement                     = "InMaskElement";
        public const string kLayerNameCollectionAnim                    = "CollectionAnim";
        public const string kLayerNameCollectionAnimTop                 = "CollectionAnimTop";
		public const string kLayerNameAnimationElement                  = "AnimationElement";
        public const string kHudLayerName                               = "Hud";
        public const string kLoadingLayerName                           = "Loading";
        public const string kCharacterLayerName                         = "Character";

    }
    #endregion
}
