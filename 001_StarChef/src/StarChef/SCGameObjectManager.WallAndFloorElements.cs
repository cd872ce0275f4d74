/*
 * Builds the composite render elements that represent wall, pillar, wall-decoration, floor and
 * seed entities in the tile-map scene. Each Generate method puts a freshly cloned element from the
 * animation controller into the caller's ref parameter. It sizes that element from the "Objects"
 * cell frame at cell (0,0) and hangs child elements on it for wall faces, arrows, floor tiles or
 * the entity's own sprite. Several methods borrow the cell frame and image size of the first
 * decorative wall, garden wall or special floor entity for the background pieces. Entities whose
 * utility item uses a detail schema get their sprite from GetElementForEntity plus initial state
 * loading, and ConvertValue halves most floor coordinates off iPad.
 */
using Neuron;

namespace StarChef
{
  public partial class SCGameObjectManager
  {
    /// <summary>
    /// Builds a preview of a wall entity: a transparent container holding three faces that all use
    /// the entity's own texture, plus a left and a right arrow image. The faces sit at offsets
    /// (-64,0), (0,32) and (64,64) from the container origin, all sized to the entity's cell frame.
    /// </summary>
    public void GenerateWallForElement ( ref CRenderElement inElement, SCGameEntity inEntity )
    {
      // The tile map info is read once here and passed to every GetCellFrame call in this method.
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      var cellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );

      // The new clone replaces whatever the caller passed in; the caller receives this container
      // through the ref parameter.
      inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

      inElement.SetName ( "ItemElement" );

      // The extra 64 in height matches the lowest face's y offset of 64. For a cell 128 high, that
      // face spans y 64 to 192, which is exactly the container height 128 + 64.
      inElement.SetFrame ( CGeometry.CRectMake ( cellframe.origin.x, cellframe.origin.y, cellframe.size.width, cellframe.size.height + 64 ) );
      // A clear color keeps the container itself invisible so only its children show.
      inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

      var leftarrow = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // The arrow keeps the cell width but a fixed height of 30; its texture size is then applied
      // from the image itself by SetTextureSizeToTex.
      leftarrow.SetFrame ( CGeometry.CRectMake ( -150, 64, cellframe.size.width, 30 ) );
      // The arrow uses a fixed image path but is given the entity's image size, so the arrow call
      // depends on the entity as well.
      SetTextureForElementWithImage ( leftarrow, "assets/images/ui_graphics/common/arrow_l_0001.png", inEntity.GetImageSize () );
      leftarrow.SetTextureSizeToTex (true);
      leftarrow.ZOrder = 0;
      inElement.AddChild ( leftarrow );
      // Each cloned child is released straight after AddChild and the local variable is cleared;
      // every child in this file follows that add-then-release pairing.
      leftarrow.Release ();
      leftarrow = null;

      var leftside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // Left face: shifted 64 left with no vertical offset; it shares the entity texture with the
      // other two faces.
      leftside.SetFrame ( CGeometry.CRectMake ( -64, 0, cellframe.size.width, cellframe.size.height ) );
      SetTextureForElement ( leftside, inEntity );
      leftside.ZOrder = 0;
      inElement.AddChild ( leftside );
      leftside.Release ();
      leftside = null;

      var rightside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // Right face: at x 0, lowered 32.
      rightside.SetFrame ( CGeometry.CRectMake ( 0, 32, cellframe.size.width, cellframe.size.height ) );
      SetTextureForElement ( rightside, inEntity );
      rightside.ZOrder = 0;
      inElement.AddChild ( rightside );
      rightside.Release ();
      rightside = null;

      var centerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // Center face: shifted 64 right and lowered 64, the deepest of the three faces.
      centerside.SetFrame ( CGeometry.CRectMake ( 64, 64, cellframe.size.width, cellframe.size.height ) );
      SetTextureForElement ( centerside, inEntity );
      centerside.ZOrder = 0;
      inElement.AddChild ( centerside );
      centerside.Release ();
      centerside = null;

      var rightarrow = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // The right arrow sits at (130,220), below and to the right of the faces, mirroring the left
      // arrow at (-150,64).
      rightarrow.SetFrame ( CGeometry.CRectMake ( 130, 220, cellframe.size.width, 30 ) );
      SetTextureForElementWithImage ( rightarrow, "assets/images/ui_graphics/common/arrow_r_0001.png", inEntity.GetImageSize () );
      rightarrow.SetTextureSizeToTex (true);
      rightarrow.ZOrder = 0;
      inElement.AddChild ( rightarrow );
      rightarrow.Release ();
      rightarrow = null;
    }

    /// <summary>
    /// Builds a wall preview where only the right face shows the given entity. The left and center
    /// faces are filled with a dummy wall image tinted with the light faded color and sized from
    /// the first wall-type decorative entity.
    /// </summary>
    public void GenerateSpecialWallForElement ( ref CRenderElement inElement, SCGameEntity inEntity )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      // Looks up decorative entities of the wall subtype; the first one, if any, supplies the
      // frame and image size for the dummy faces.
      var itemList = SCGameEntityManager.Instance.GetGameEntityList ( SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeWall );
      SCGameEntity wallitem = null;

      // With an empty list, wallitem stays null and is passed on as null.
      if ( itemList.Count > 0 )
      {
        wallitem = itemList [ 0 ];
      }

      // The container and the dummy faces are sized from the wall entity's cell frame, not from
      // inEntity.
      var wallcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, wallitem );

      inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

      inElement.SetName ( "ItemElement" );

      inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, wallcellframe.size.width, wallcellframe.size.height + 64 ) );
      inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

      var leftside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      leftside.SetFrame ( CGeometry.CRectMake ( -64, 0, wallcellframe.size.width, wallcellframe.size.height ) );
      // The light faded tint sets the dummy wall faces apart from the real face drawn from
      // inEntity.
      leftside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
      SetTextureForElementWithImage ( leftside, "assets/images/ui_graphics/decorative_scene/dummy_wall.png", wallitem.GetImageSize () );
      inElement.AddChild ( leftside );
      leftside.Release ();
      leftside = null;

      // The right face takes its own cell frame from inEntity, so its size can differ from the
      // dummy faces around it.
      var rightcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );

      var rightside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      rightside.SetFrame ( CGeometry.CRectMake ( 0, 32, rightcellframe.size.width, rightcellframe.size.height ) );
      SetTextureForElement ( rightside, inEntity );
      rightside.ZOrder = 0;
      inElement.AddChild ( rightside );
      rightside.Release ();
      rightside = null;

      var centerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // The center face keeps the (64,64) offset used by the plain wall layout but takes the wall
      // entity's size.
      centerside.SetFrame ( CGeometry.CRectMake ( 64, 64, wallcellframe.size.width, wallcellframe.size.height ) );
      centerside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
      SetTextureForElementWithImage ( centerside, "assets/images/ui_graphics/decorative_scene/dummy_wall.png", wallitem.GetImageSize () );
      centerside.ZOrder = 0;
      inElement.AddChild ( centerside );
      centerside.Release ();
      centerside = null;
    }

    /// <summary>
    /// Garden-wall version of the special wall. The container is sized from inEntity's cell frame,
    /// and the two dummy garden-wall faces are bottom-aligned against that height instead of
    /// sitting at the container top.
    /// </summary>
    public void GenerateSpecialGardenWallForElement ( ref CRenderElement inElement, SCGameEntity inEntity )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      // Same first-entity lookup as the special wall, but for the garden-wall decorative subtype.
      var itemList = SCGameEntityManager.Instance.GetGameEntityList ( SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall );
      SCGameEntity wallitem = null;

      if ( itemList.Count > 0 )
      {
        wallitem = itemList [ 0 ];
      }

      var wallcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, wallitem );
      // Both frames are needed: the wall frame sizes the dummy faces, and the entity frame sizes
      // the container and sets the vertical alignment.
      var cellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );

      inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

      inElement.SetName ( "ItemElement" );

      inElement.SetFrame ( CGeometry.CRectMake (
        cellframe.origin.x,
        cellframe.origin.y,
        cellframe.size.width,
        cellframe.size.height + 64
        ) );

      inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

      var leftside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // The y offset is the height difference between the entity cell and the wall cell, which
      // lines up the bottoms. For an entity cell 200 high and a wall cell 150 high, the left face
      // starts at y 50 and ends at 200.
      leftside.SetFrame ( CGeometry.CRectMake (
        -64,
        cellframe.size.height - wallcellframe.size.height,
        wallcellframe.size.width,
        wallcellframe.size.height
        ) );

      leftside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
      SetTextureForElementWithImage ( leftside, "assets/images/ui_graphics/decorative_scene/dummy_garden_wall.png", wallitem.GetImageSize () );
      inElement.AddChild ( leftside );
      leftside.Release ();
      leftside = null;

      var rightside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // Fetched again with the same arguments as at the top of the method, so the right face gets
      // the same size as the entity's cell frame.
      cellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );
      rightside.SetFrame ( CGeometry.CRectMake ( 0, 32, cellframe.size.width, cellframe.size.height ) );
      SetTextureForElement ( rightside, inEntity );
      rightside.ZOrder = 0;
      inElement.AddChild ( rightside );
      rightside.Release ();
      rightside = null;

      var centerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // The center face gets the same bottom alignment plus its usual 64 downward step. With the
      // heights 200 and 150 from above, it starts at 64 + 50 = 114.
      centerside.SetFrame ( CGeometry.CRectMake (
        64,
        64 + (cellframe.size.height - wallcellframe.size.height),
        wallcellframe.size.width,
        wallcellframe.size.height
        ) );

      centerside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
      SetTextureForElementWithImage ( centerside, "assets/images/ui_graphics/decorative_scene/dummy_garden_wall.png", wallitem.GetImageSize () );
      centerside.ZOrder = 0;
      inElement.AddChild ( centerside );
      centerside.Release ();
      centerside = null;
    }

    /// <summary>
    /// Builds a pillar element. With inShouldAttachWall, a transparent container holds three dummy
    /// wall faces sized from the first wall entity, and the pillar sprite is placed on top at the
    /// entity's UI display position. Without it, the result is the pillar sprite alone, set at the
    /// wall cell's origin with the entity's image size.
    /// </summary>
    public void GeneratePillarForElement ( ref CRenderElement inElement, SCGameEntity inEntity, bool inShouldAttachWall )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      // The wall entity is looked up in both modes: its cell frame sizes the faces in one mode and
      // supplies the origin in the other.
      var itemList = SCGameEntityManager.Instance.GetGameEntityList ( SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeWall );

      SCGameEntity wallitem = null;

      if ( itemList.Count > 0 )
      {
        wallitem = itemList [ 0 ];
      }

      var wallcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, wallitem );

      if ( inShouldAttachWall )
      {
        inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

        inElement.SetName ( "ItemElement" );

        // As with the other wall layouts, the extra 64 in height leaves room for the center face's
        // 64-pixel drop.
        inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, wallcellframe.size.width, wallcellframe.size.height + 64 ) );
        inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

        var leftside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
        leftside.SetFrame ( CGeometry.CRectMake ( -64, 0, wallcellframe.size.width, wallcellframe.size.height ) );
        leftside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
        SetTextureForElementWithImage ( leftside, "assets/images/ui_graphics/decorative_scene/dummy_wall.png", wallitem.GetImageSize () );
        inElement.AddChild ( leftside );
        leftside.Release ();
        leftside = null;

        var rightside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
        // Unlike the special wall, all three faces here, including the right one, use the dummy
        // wall image.
        rightside.SetFrame ( CGeometry.CRectMake ( 0, 32, wallcellframe.size.width, wallcellframe.size.height ) );
        rightside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
        SetTextureForElementWithImage ( rightside, "assets/images/ui_graphics/decorative_scene/dummy_wall.png", wallitem.GetImageSize () );
        rightside.ZOrder = 0;
        inElement.AddChild ( rightside );
        rightside.Release ();
        rightside = null;

        var centerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
        centerside.SetFrame ( CGeometry.CRectMake ( 64, 64, wallcellframe.size.width, wallcellframe.size.height ) );
        centerside.SetColor ( SCDefaults.SC_LIGHT_FADED_COLOR );
        SetTextureForElementWithImage ( centerside, "assets/images/ui_graphics/decorative_scene/dummy_wall.png", wallitem.GetImageSize () );
        centerside.ZOrder = 0;
        inElement.AddChild ( centerside );
        centerside.Release ();
        centerside = null;

        CRenderElement centerpillerside = null;

        var pillarcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );
        // The pillar's position comes from the entity manager, looked up by entity type and
        // subtype, rather than from a fixed offset. Its size comes from the pillar's own cell
        // frame.
        var pillerposition = SCGameEntityManager.Instance.GetUIDisplayPositionForEntity ( inEntity.GetEntityType (), (int)inEntity.GetEntitySubType () );
        var iteminstance = inEntity as SCUtilityItem;
        // Utility items that use a detail schema get a full entity element instead of a plain
        // textured clone. The as-cast with a null test lets any other entity type fall through to
        // the plain path.
        if ( iteminstance != null && iteminstance.UsesDetailSchema () )
        {
          // The detailed element is created on the container's sorting layer so it draws in the
          // same layer as the wall faces.
          centerpillerside = GetElementForEntity ( inEntity as SCTiledGameEntity, inElement.SortingLayer );
          UpdateElementDetailsForEntity ( centerpillerside, inEntity );
          // The item element tag is set before the initial state is loaded, the same order every
          // detail-schema branch in this file uses.
          centerpillerside.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
          LoadInitialStateForElement ( inEntity, centerpillerside );
        }
        else
        {
          centerpillerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          SetTextureForElement ( centerpillerside, inEntity );
        }

        // The frame is set after either branch, so both the detailed element and the plain clone
        // end up at the same position and size.
        centerpillerside.SetFrame ( CGeometry.CRectMake ( pillerposition.x, pillerposition.y, pillarcellframe.size.width, pillarcellframe.size.height ) );
        centerpillerside.ZOrder = 0;
        inElement.AddChild ( centerpillerside );
        centerpillerside.Release ();
      }
      else
      {
        // Without an attached wall, the element's size is the entity's image size, not a cell
        // frame size.
        var cellsize = inEntity.GetImageSize ();

        var iteminstance = inEntity as SCUtilityItem;
        if ( iteminstance != null && iteminstance.UsesDetailSchema () )
        {
          // No container exists in this branch, so the default layer name is used instead of a
          // parent's sorting layer.
          inElement = GetElementForEntity ( inEntity as SCTiledGameEntity, CRenderElement.k_LayerNameDefault );
          UpdateElementDetailsForEntity ( inElement, inEntity );
          inElement.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
          LoadInitialStateForElement ( inEntity, inElement );
        }
        else
        {
          inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          inElement.SetName ( "ItemElement" );
          SetTextureForElement ( inElement, inEntity );
          inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );
        }

        // The origin is borrowed from the wall entity's cell frame, so a lone pillar lines up
        // where a wall would start.
        inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, cellsize.width, cellsize.height ) );
      }
    }

    /// <summary>
    /// Builds a wall-decoration element; the layout when attached to a wall depends on the device.
    /// On iPad, the three wall faces are textured from the wall entity itself and the decoration
    /// goes at its UI display position. On other devices, there are no wall faces: the container is
    /// just the decoration's own cell frame with the sprite at its origin.
    /// </summary>
    private void GenerateWallDecorForElement ( ref CRenderElement inElement, SCGameEntity inEntity, bool inShouldAttachWall )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      var itemList = SCGameEntityManager.Instance.GetGameEntityList ( SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeWall );

      SCGameEntity wallitem = null;

      if ( itemList.Count > 0 )
      {
        wallitem = itemList [ 0 ];
      }

      // The wall cell frame is used by the iPad layout and by the unattached branch for its
      // origin; the non-iPad attached branch does not use it.
      var wallcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, wallitem );

      if ( inShouldAttachWall )
      {
        inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

        inElement.SetName ( "ItemElement" );

        inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

        // Only iPad builds the faces behind the decoration; other devices skip them.
        if ( SCUtilities.IsDeviceIPad () )
        {
          inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, wallcellframe.size.width, wallcellframe.size.height + 64 ) );

          var leftside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          leftside.SetFrame ( CGeometry.CRectMake ( -64, 0, wallcellframe.size.width, wallcellframe.size.height ) );
          // Here the faces take the wall entity's own texture via SetTextureForElement, unlike the
          // pillar layout, which uses the dummy wall image.
          SetTextureForElement ( leftside, wallitem );
          inElement.AddChild ( leftside );
          leftside.Release ();
          leftside = null;

          var rightside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          rightside.SetFrame ( CGeometry.CRectMake ( 0, 32, wallcellframe.size.width, wallcellframe.size.height ) );
          SetTextureForElement ( rightside, wallitem );
          rightside.ZOrder = 0;
          inElement.AddChild ( rightside );
          rightside.Release ();
          rightside = null;

          var centerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          centerside.SetFrame ( CGeometry.CRectMake ( 64, 64, wallcellframe.size.width, wallcellframe.size.height ) );
          SetTextureForElement ( centerside, wallitem );
          centerside.ZOrder = 0;
          inElement.AddChild ( centerside );
          centerside.Release ();
          centerside = null;

          CRenderElement centerelecomponent = null;

          var walldecorcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );
          // Decoration position comes from the entity manager for this entity's type and subtype,
          // like the pillar's.
          var walldecorpostion = SCGameEntityManager.Instance.GetUIDisplayPositionForEntity ( inEntity.GetEntityType (), (int)inEntity.GetEntitySubType () );
          var iteminstance = inEntity as SCUtilityItem;
          // Unlike the pillar method, this cast result is used without a null test, so this path
          // expects inEntity to be a utility item.
          if ( iteminstance.UsesDetailSchema () )
          {
            centerelecomponent = GetElementForEntity ( inEntity as SCTiledGameEntity, inElement.SortingLayer );
            UpdateElementDetailsForEntity ( centerelecomponent, inEntity );
            centerelecomponent.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
            LoadInitialStateForElement ( inEntity, centerelecomponent );
          }
          else
          {
            centerelecomponent = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
            SetTextureForElement ( centerelecomponent, inEntity );
          }

          // The decoration is sized from its own cell frame, regardless of which branch produced
          // it.
          centerelecomponent.SetFrame ( CGeometry.CRectMake ( walldecorpostion.x, walldecorpostion.y, walldecorcellframe.size.width, walldecorcellframe.size.height ) );
          centerelecomponent.ZOrder = 0;
          inElement.AddChild ( centerelecomponent );
          centerelecomponent.Release ();
        }
        else
        {
          // The container here is exactly the decoration's cell frame, with no extra 64 of height,
          // because no offset faces are added.
          var walldecorcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );

          inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

          inElement.SetName ( "ItemElement" );

          inElement.SetFrame ( CGeometry.CRectMake ( walldecorcellframe.origin.x, walldecorcellframe.origin.y, walldecorcellframe.size.width, walldecorcellframe.size.height ) );
          inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

          CRenderElement centerelecomponent = null;
          var iteminstance = inEntity as SCUtilityItem;
          if ( iteminstance.UsesDetailSchema () )
          {
            centerelecomponent = GetElementForEntity ( inEntity as SCTiledGameEntity, inElement.SortingLayer );
            UpdateElementDetailsForEntity ( centerelecomponent, inEntity );
            centerelecomponent.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
            LoadInitialStateForElement ( inEntity, centerelecomponent );
          }
          else
          {
            centerelecomponent = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
            SetTextureForElement ( centerelecomponent, inEntity );
          }

          // The child sits at the container origin and fills it completely.
          centerelecomponent.SetFrame ( CGeometry.CRectMake ( 0, 0, walldecorcellframe.size.width, walldecorcellframe.size.height ) );
          inElement.AddChild ( centerelecomponent );
          centerelecomponent.Release ();
        }
      }
      else
      {
        // Without an attached wall, this branch matches the pillar's: the entity's image size at
        // the wall cell's origin.
        var cellsize = inEntity.GetImageSize ();

        var iteminstance = inEntity as SCUtilityItem;
        if ( iteminstance.UsesDetailSchema () )
        {
          inElement = GetElementForEntity ( inEntity as SCTiledGameEntity, CRenderElement.k_LayerNameDefault );
          UpdateElementDetailsForEntity ( inElement, inEntity );
          inElement.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
          LoadInitialStateForElement ( inEntity, inElement );
        }
        else
        {
          inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          inElement.SetName ( "ItemElement" );
          SetTextureForElement ( inElement, inEntity );
          inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );
        }

        // The frame is set after both branches so the detailed and plain elements share the same
        // placement.
        inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, cellsize.width, cellsize.height ) );
      }
    }

    /// <summary>
    /// Garden-wall version of the wall decoration. With inShouldAttachWall, three faces textured
    /// from the first garden-wall entity are built on every device, with no iPad check, and the
    /// decoration goes at its UI display position. Without it, the decoration stands alone at the
    /// garden wall cell's origin.
    /// </summary>
    public void GenerateGardenWallDecorForElement ( ref CRenderElement inElement, SCGameEntity inEntity, bool inShouldAttachWall )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      // The faces and the unattached origin come from the first garden-wall decorative entity.
      var itemList = SCGameEntityManager.Instance.GetGameEntityList ( SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall );
      SCGameEntity wallitem = null;

      if ( itemList.Count > 0 )
      {
        wallitem = itemList [ 0 ];
      }

      var wallcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, wallitem );

      if ( inShouldAttachWall )
      {
        inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

        inElement.SetName ( "ItemElement" );
        inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

        inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, wallcellframe.size.width, wallcellframe.size.height + 64 ) );

        var leftside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
        leftside.SetFrame ( CGeometry.CRectMake ( -64, 0, wallcellframe.size.width, wallcellframe.size.height ) );
        // Faces use the garden-wall entity's own texture through SetTextureForElement.
        SetTextureForElement ( leftside, wallitem );
        leftside.ZOrder = 0;
        inElement.AddChild ( leftside );
        leftside.Release ();
        leftside = null;

        var rightside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
        rightside.SetFrame ( CGeometry.CRectMake ( 0, 32, wallcellframe.size.width, wallcellframe.size.height ) );
        SetTextureForElement ( rightside, wallitem );
        rightside.ZOrder = 0;
        inElement.AddChild ( rightside );
        rightside.Release ();
        rightside = null;

        var centerside = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
        centerside.SetFrame ( CGeometry.CRectMake ( 64, 64, wallcellframe.size.width, wallcellframe.size.height ) );
        SetTextureForElement ( centerside, wallitem );
        centerside.ZOrder = 0;
        inElement.AddChild ( centerside );
        centerside.Release ();
        centerside = null;

        CRenderElement centerelecomponent = null;

        var walldecorcellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );
        var walldecorpostion = SCGameEntityManager.Instance.GetUIDisplayPositionForEntity ( inEntity.GetEntityType (), (int)inEntity.GetEntitySubType () );
        var iteminstance = inEntity as SCUtilityItem;
        // As in the wall-decoration method, the cast result is used directly, so inEntity must be
        // a utility item here.
        if ( iteminstance.UsesDetailSchema () )
        {
          centerelecomponent = GetElementForEntity ( inEntity as SCTiledGameEntity, inElement.SortingLayer );
          UpdateElementDetailsForEntity ( centerelecomponent, inEntity );
          centerelecomponent.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
          LoadInitialStateForElement ( inEntity, centerelecomponent );
        }
        else
        {
          centerelecomponent = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          SetTextureForElement ( centerelecomponent, inEntity );
          // The plain decoration clone is also given the clear color here, a step the
          // wall-decoration method does not take.
          centerelecomponent.SetColor ( SCDefaults.SC_CLEAR_COLOR );
        }
        centerelecomponent.SetFrame ( CGeometry.CRectMake ( walldecorpostion.x, walldecorpostion.y, walldecorcellframe.size.width, walldecorcellframe.size.height ) );
        centerelecomponent.ZOrder = 0;
        inElement.AddChild ( centerelecomponent );
        centerelecomponent.Release ();
      }
      else
      {
        var cellsize = inEntity.GetImageSize ();

        var iteminstance = inEntity as SCUtilityItem;
        if ( iteminstance.UsesDetailSchema () )
        {
          inElement = GetElementForEntity ( inEntity as SCTiledGameEntity, CRenderElement.k_LayerNameDefault );
          UpdateElementDetailsForEntity ( inElement, inEntity );
          inElement.SetTag ( SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG );
          LoadInitialStateForElement ( inEntity, inElement );
        }
        else
        {
          inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();
          inElement.SetName ( "ItemElement" );
          SetTextureForElement ( inElement, inEntity );
          inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );
        }

        inElement.SetFrame ( CGeometry.CRectMake ( wallcellframe.origin.x, wallcellframe.origin.y, cellsize.width, cellsize.height ) );
      }
    }

    /// <summary>
    /// Builds a floor preview: a 2x2 grid of tiles textured from the entity, each with a dummy
    /// floor side strip, plus four arrow images around it. Most child coordinates pass through
    /// ConvertValue, so off iPad the whole layout is drawn at half scale.
    /// </summary>
    public void GenerateFloorForElement ( ref CRenderElement inElement, SCGameEntity inEntity )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      CRect cellframe = CGeometry.CRectZero;

      cellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );

      // On iPad the container keeps the cell width and grows 96 in height. Elsewhere it loses 64
      // in width and grows 96 / 3 = 32 in height.
      int offset = 0;
      int height = 96;
      int tileHeight = 0;

      if ( !SCUtilities.IsDeviceIPad () )
      {
        offset = 64;
        height /= 3;
      }

      inElement = SCUnityAnimationController.Instance().GetClonedRenderElement ();

      inElement.SetName ( "ItemElement" );

      inElement.SetFrame ( CGeometry.CRectMake ( cellframe.origin.x, cellframe.origin.y, cellframe.size.width - offset, cellframe.size.height + height ) );
      inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

      // Two rows by two columns of tiles.
      int x = 2, y = 2;
      // Tile side strips are 48 high before conversion; the same 48 also moves every tile and
      // arrow upward.
      tileHeight = 48;

      var tempOffset    = tileHeight;

      // These converted sizes are computed once and reused for every tile in the loop.
      var cellwidth = ConvertValue ( cellframe.size.width );
      var cellheight = ConvertValue ( cellframe.size.height );
      var tempTileHeight = ConvertValue ( tileHeight );

      CRenderElement tileRenderer = null;

      for ( int ii = 0; ii < x; ii++ )
      {
        for ( int jj = 0; jj < y; jj++ )
        {
          tileRenderer = SCUnityAnimationController.Instance().GetClonedRenderElement ();

          // Tiles step 64 sideways and 32 down per grid step, which gives a diamond pattern.
          // Before conversion, the positions are (ii,jj)=(0,0) at (0,-48), (0,1) at (64,-16),
          // (1,0) at (-64,-16) and (1,1) at (0,16). Off iPad, each value is halved, for example
          // (64,-16) becomes (32,-8).
          tileRenderer.SetFrame ( CGeometry.CRectMake ( ConvertValue ( (jj - ii) * 64 ), ConvertValue ( (ii + jj) * 32 - tempOffset ), cellwidth, cellheight ) );
          // The tile texture is set with the same extra arguments (false, 1) as the special floor
          // tile.
          SetTextureForElement ( tileRenderer, inEntity, false, 1 );
          tileRenderer.ZOrder = 0;
          inElement.AddChild ( tileRenderer );

          // Temporarily add outer side long edge to tile
          var tileSide = SCUnityAnimationController.Instance().GetClonedRenderElement ();

          // Only the width of the tile frame read here is used: the strip is moved left by half
          // the tile width relative to the tile.
          var tileFrame = tileRenderer.GetFrame ();

          tileFrame = CGeometry.CRectMake ( -tileFrame.size.width / 2, 0, cellwidth, tempTileHeight );

          tileSide.SetFrame ( tileFrame );

          // The strip's image is set straight from a path with SetGraphics, not through the entity
          // texture helpers.
          tileSide.SetGraphics ( SCUtilities.GetStringArray ( "assets/images/decorative/floor/dummy_floor.png", null ) );
          tileSide.ZOrder = 0;
          // The strip is a child of the tile, not of the container, so it moves with its tile.
          tileRenderer.AddChild ( tileSide );
          tileSide.Release ();
          // The strip is released once it is attached, then the tile is released after its own
          // child has been added.
          tileRenderer.Release ();
          tileRenderer = null;
        }
      }

      tileRenderer = SCUnityAnimationController.Instance().GetClonedRenderElement ();

      // The four arrows sit at x ±102 and ±100, and at y 102 - 48 = 54 or -20 - 48 = -68, all
      // converted. Off iPad these become ±51, ±50, 27 and -34.
      tileRenderer.SetFrame ( CGeometry.CRectMake ( ConvertValue ( 102 ), ConvertValue ( 102 - tempOffset ), ConvertValue ( cellframe.size.width ), ConvertValue ( cellframe.size.height ) ) );

      // Arrow images are given the entity's image size for argument 1, the same index passed to
      // the tile texture call.
      SetTextureForElementWithImage ( tileRenderer, "assets/images/ui_graphics/common/arrow_r_0001.png", inEntity.GetImageSize ( 1 ), false );
      tileRenderer.SetTextureSizeToTex (true);

      tileRenderer.ZOrder = 0;
      inElement.AddChild ( tileRenderer );
      tileRenderer.Release ();
      tileRenderer = null;

      tileRenderer = SCUnityAnimationController.Instance().GetClonedRenderElement ();

      tileRenderer.SetFrame ( CGeometry.CRectMake ( ConvertValue ( -102 ), ConvertValue ( 102 - tempOffset ), ConvertValue ( cellframe.size.width ), ConvertValue ( cellframe.size.height ) ) );
      // The trailing boolean differs between the two right arrows: false on the positive-x one,
      // true on this negative-x one.
      SetTextureForElementWithImage ( tileRenderer, "assets/images/ui_graphics/common/arrow_r_0001.png", inEntity.GetImageSize ( 1 ), true );
      tileRenderer.SetTextureSizeToTex (true);

      tileRenderer.ZOrder = 0;
      inElement.AddChild ( tileRenderer );
      tileRenderer.Release ();
      tileRenderer = null;

      tileRenderer = SCUnityAnimationController.Instance().GetClonedRenderElement ();

      tileRenderer.SetFrame ( CGeometry.CRectMake ( ConvertValue ( 100 ), ConvertValue ( -20 - tempOffset ), ConvertValue ( cellframe.size.width ), ConvertValue ( cellframe.size.height ) ) );
      // The two left arrows also differ: this positive-x one passes true, and the negative-x one
      // below passes no trailing boolean at all.
      SetTextureForElementWithImage ( tileRenderer, "assets/images/ui_graphics/common/arrow_l_0001.png", inEntity.GetImageSize ( 1 ), true );
      tileRenderer.SetTextureSizeToTex (true);

      tileRenderer.ZOrder = 0;
      inElement.AddChild ( tileRenderer );
      tileRenderer.Release ();
      tileRenderer = null;

      tileRenderer = SCUnityAnimationController.Instance().GetClonedRenderElement ();
      tileRenderer.SetFrame ( CGeometry.CRectMake ( ConvertValue ( -100 ), ConvertValue ( -20 - tempOffset ), ConvertValue ( cellframe.size.width ), ConvertValue ( cellframe.size.height ) ) );
      SetTextureForElementWithImage ( tileRenderer, "assets/images/ui_graphics/common/arrow_l_0001.png", inEntity.GetImageSize ( 1 ) );
      tileRenderer.SetTextureSizeToTex (true);

      tileRenderer.ZOrder = 0;
      inElement.AddChild ( tileRenderer );
      tileRenderer.Release ();
      tileRenderer = null;
    }


    /// <summary>
    /// Builds a special floor preview: one large tile three cells wide and three cells high, with a
    /// dummy floor side strip beneath it. Sizes are full on iPad and halved elsewhere.
    /// </summary>
    public void GenerateSpecialFloorForElement ( ref CRenderElement inElement, SCGameEntity inEntity )
    {
      var tilemapinfo = mTilemapScene.GetTileMapInfo ();

      // The first special-floor decorative entity is looked up into floorTileItem, but the rest of
      // this method works only from inEntity.
      var itemList = SCGameEntityManager.Instance.GetGameEntityList ( SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor );
      SCGameEntity floorTileItem = null;

      if ( itemList.Count > 0 )
      {
        floorTileItem = itemList [ 0 ];
      }

      CRect cellframe = CGeometry.CRectZero;

      cellframe = GetCellFrame ( tilemapinfo, "Objects", 0, 0, inEntity );

      // The container grows 120 in height on iPad and 96 / 3 = 32 elsewhere.
      int height = 96;

      if ( SCUtilities.IsDeviceIPad () )
      {
        height = 120;
      }
      else
      {
        height /= 3;
      }

      inElement = SCUnityAnimationController.Instance().GetClonedRenderElement ();

      inElement.SetName ( "ItemElement" );

      inElement.SetFrame ( CGeometry.CRectMake ( cellframe.origin.x, cellframe.origin.y, cellframe.size.width, cellframe.size.height + height ) );
      inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

      var tileRenderer = SCUnityAnimationController.Instance().GetClonedRenderElement ();

      if ( SCUtilities.IsDeviceIPad () )
      {
        // On iPad the tile is three cells wide and three cells high minus 16; a 128 by 64 cell
        // gives 384 by 176. The other branch halves both sizes, giving 192 by 88 for the same
        // cell, at a different x offset.
        tileRenderer.SetFrame ( CGeometry.CRectMake ( -128, -48, cellframe.size.width * 3, (cellframe.size.height * 3) - 16 ) );
      }
      else
      {
        tileRenderer.SetFrame ( CGeometry.CRectMake ( -32, -48, (cellframe.size.width * 3) / 2, ((cellframe.size.height * 3) - 16) / 2 ) );
      }

      SetTextureForElement ( tileRenderer, inEntity, false, 1 );
      inElement.AddChild ( tileRenderer );

      var tileSide = SCUnityAnimationController.Instance().GetClonedRenderElement ();
      // Only the tile frame's width is read, to shift the strip left by half the tile width.
      var tileFrame = tileRenderer.GetFrame ();

      // The height is replaced with 48 so the strip's height below is computed from 48 instead of
      // the cell height. On iPad that gives 48 * 3 - 16 = 128; elsewhere it gives 64.
      cellframe.size.height = 48;

      if ( SCUtilities.IsDeviceIPad () )
      {
        // The strip width stays three cells wide, matching the tile.
        tileFrame = CGeometry.CRectMake ( -tileFrame.size.width / 2, 0, cellframe.size.width * 3, cellframe.size.height * 3 - 16 );
      }
      else
      {
        tileFrame = CGeometry.CRectMake ( -tileFrame.size.width / 2, 0, (cellframe.size.width * 3) / 2, ((cellframe.size.height * 3) - 16) / 2 );
      }

      tileSide.SetFrame ( tileFrame );

      tileSide.SetGraphics ( SCUtilities.GetStringArray ( "assets/images/decorative/floor/dummy_floor.png", null ) );

      tileRenderer.ZOrder = 0;
      tileRenderer.AddChild ( tileSide );
      tileSide.Release ();
      tileRenderer.Release ();
      tileRenderer = null;
    }

    /// <summary>
    /// Scales a length for the current device. On iPad it returns the value unchanged; elsewhere it
    /// returns half, so 102 becomes 51 and -68 becomes -34.
    /// </summary>
    public float ConvertValue ( float inValue )
    {
      var retval = inValue;

      if ( !SCUtilities.IsDeviceIPad () )
      {
        retval /= 2;
      }

      return retval;
    }

    /// <summary>
    /// Builds a seed element showing the ingredient image: a transparent container with no graphics
    /// holds one child. When the entity has image infos, the child gets the ingredient image, a
    /// white color, and a frame sized to the ingredient image, and the container is given the same
    /// size. Otherwise the child is only set to the clear color, and neither frame is set in this
    /// method.
    /// </summary>
    public void GenerateSeedForElement ( ref CRenderElement inElement, SCGameEntity inEntity )
    {
      inElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

      inElement.SetName ( "ItemElement" );

      // The container's graphics are cleared so only the child draws an image.
      inElement.ClearGraphics ();

      inElement.SetColor ( SCDefaults.SC_CLEAR_COLOR );

      var ele = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement ();

      if ( inEntity.GetImageInfos ().Count > 0 )
      {
        // The folder comes from the ingredient entity type's image path for subtype 0, whatever
        // the seed's own type. The entity's ingredient image name is then appended after a slash.
        var imagepath = SCGameEntityManager.Instance.GetImagePath ( SCGameEntityTypes.eSCGameEntityTypeIngredients, 0 );
        imagepath = imagepath + "/" + inEntity.GetIngredientImageName ();
        ele.SetGraphics ( SCUtilities.GetStringArray ( imagepath ) );

        // The white color lets the image show, unlike the clear color used on the container and in
        // the empty case.
        ele.SetColor ( SCDefaults.SC_WHITE_COLOR );

        var framesize = inEntity.GetIngredientImageSize ();

        // The container and the child get the same frame at the origin, so the image fills the
        // container exactly.
        inElement.SetFrame ( CGeometry.CRectMake (
          0,
          0,
          framesize.width,
          framesize.height
          ) );

        ele.SetFrame ( CGeometry.CRectMake ( 0, 0, framesize.width, framesize.height ) );
      }
      else
      {
        ele.SetColor ( SCDefaults.SC_CLEAR_COLOR );
      }

      // The child is added in both cases, including when it is only a clear, unsized element.
      inElement.AddChild ( ele );
      ele.Release ();
    }
  }
}
