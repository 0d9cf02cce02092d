/*
 * Builds and runs the 11×11 play grid. InitBoard lays out the background tiles and any saved
 * filled tiles; dragged blocks are then tested against the grid, highlighted and placed. matrix
 * holds the background tile at each [column,row] and matrixFill holds the placed tile there, with
 * null meaning empty; the fit tests, line clears and game-over check all read matrixFill.
 * SetSelectedBlock is the placement path: it places the tiles, clears full lines through
 * CheckFillRowsAndColumns, scores them, then posts DecreaseBombCount. InitBoard must run before
 * the other grid methods, since it allocates both arrays and highlightedTiles.
 */
using UnityEngine;
using System.Collections;

public class Board : MonoBehaviour {

    public GameController.GameMode gameMode;
    public RectTransform boundsRT;
    public GameObject sampleTile1;
    public GameObject sampleTile2;
    public RectTransform boardBgrRT;
    /// <summary>
    /// Grid size shared by every Board. The layout math in InitBoard divides the bounds width by
    /// these counts.
    /// </summary>
    public static int matrixWidth = 11;
    public static int matrixHeight = 11;
    /// <summary>
    /// Background tile objects indexed [column, row], with row 0 at the top. InitBoard fills this
    /// once; after that the tiles are only recolored by highlighting.
    /// </summary>
    public GameObject[,] matrix;
    /// <summary>
    /// Placed tiles indexed like matrix; a null cell is empty. Cleared cells are set to null here
    /// while their objects are still animating out.
    /// </summary>
    public GameObject[,] matrixFill;
    public float boardWidth;
    public float boardHeight;
    Bounds cameraBounds;
    /// <summary>
    /// Counts placements in Bomb mode. Every fifth placement plants a new bomb and resets this to
    /// zero.
    /// </summary>
    public int bombGenerateCount;

    /// <summary>
    /// Tile size and gap in world units, set by InitBoard and shared statically; tileWidth always
    /// equals tileHeight.
    /// </summary>
    public static float tileWidth;
    public static float tileHeight;
    public static float padding;
    public GameObject tilePrefab;
    public GameObject testTile;
    /// <summary>
    /// Background tiles currently tinted by HighlightForSelectedBlock, kept so
    /// ClearHighlightedTiles can restore their color.
    /// </summary>
    public ArrayList highlightedTiles;

	void Start () {
        // Highlight tint is white with alpha 150 of 255.
        colorTileHighlighted = Utilities.getColorFromRGBA(255, 255, 255, 150);
        colorTileNormal = Color.white;

        // Two separate audio sources let the two layered line-clear clips play at the same time.
        audioSourceFill1 = gameObject.AddComponent<AudioSource>();
        audioSourceFill1.playOnAwake = false;

        audioSourceFill2 = gameObject.AddComponent<AudioSource>();
        audioSourceFill2.playOnAwake = false;

        // Both shadow sprites pulse their alpha toward 150/255 over one second, back and forth
        // without end.
        var hashTable = iTween.Hash("alpha", 150f / 255f, "time", 1f, "loopType", iTween.LoopType.pingPong);
        iTween.FadeTo(spriteRenderShadow1.gameObject, hashTable);
       hashTable = iTween.Hash("alpha", 150f / 255f, "time", 1f, "loopType", iTween.LoopType.pingPong);
        iTween.FadeTo(spriteRenderShadow2.gameObject, hashTable);
	}

    /// <summary>
    /// Sizes the board to the camera and lays out the grid. initMatrix may be null for an empty
    /// board; otherwise each non-null TileData becomes a filled tile at the same [column,row].
    /// </summary>
    public void InitBoard(float expectedBoardHeight, TileData[,] initMatrix)
    {
        matrix = new GameObject[matrixWidth, matrixHeight];
        matrixFill = new GameObject[matrixWidth, matrixHeight];
        highlightedTiles = new ArrayList();
        cameraBounds = Utilities.OrthographicBounds();
        boardHeight = expectedBoardHeight;
        // Target width is 90% of the camera width, reduced to 80% of the given height when the
        // height is smaller. Example: camera width 10 and height 7 give 9; since 7 < 9 the target
        // becomes 5.6.
        var minWidthExpected = cameraBounds.size.x * 0.9f;
        var maxWidthExpected = minWidthExpected;
        if (expectedBoardHeight < minWidthExpected)
        {
            maxWidthExpected = expectedBoardHeight * 0.8f;
        }
        // One uniform scale, so the background keeps its aspect ratio and grows to exactly the
        // target width.
        var scale =  maxWidthExpected / boardBgrRT.rect.size.x;
        boardBgrRT.transform.localScale = Vector3.one * (scale);

        // Tiles take 90% of the scaled bounds width split over 11 columns, and gaps take the other
        // 10% split over 12 gaps, one at each edge, so 11 tiles plus 12 gaps fill the width
        // exactly. Example: a scaled width of 500 gives tiles of about 40.9 and gaps of about
        // 4.17.
        tileWidth = tileHeight = (scale) * boundsRT.rect.size.x * 0.9f / matrixWidth;
        padding = scale * boundsRT.rect.size.x * 0.1f / (matrixWidth + 1);
        RectTransform rtTile = tilePrefab.GetComponent<RectTransform>();
        // Factor that resizes the prefab so its sprite is exactly tileWidth across.
        float tilescaleFactor = tileWidth/rtTile.rect.size.x;

        // Starts at the top-left corner of the bounds, inset by one gap. World Y grows upward, so
        // each following row steps down.
        float matrixOriginY = boundsRT.transform.position.y + boundsRT.rect.height * scale * 0.5f - padding;
        float matrixOriginX = boundsRT.transform.position.x - boundsRT.rect.width * scale * 0.5f + padding;
        for (int rowIndex = 0; rowIndex < matrixHeight; rowIndex++)
        {
            float posX = matrixOriginX;
            for (int colIndex = 0; colIndex < matrixWidth; colIndex++)
            {
                // Positions are tile centers, so half a tile is added to the cell's left and top
                // edge.
                var positionX = posX + tileWidth * 0.5f;
                var positionY = matrixOriginY - tileHeight * 0.5f;

                GameObject tile = (GameObject)Instantiate(tilePrefab, new Vector3(positionX, positionY), gameObject.transform.rotation);
                tile.name = "Tile Bgr " + colIndex + " - " + rowIndex;
                SpriteRenderer spriteRenderer = tile.GetComponent<SpriteRenderer>();
                spriteRenderer.sortingLayerName = "Board";
                spriteRenderer.sortingOrder = 2;
                tile.transform.parent = gameObject.transform;
                tile.transform.localScale = Vector3.one * tilescaleFactor;
                spriteRenderer.sprite = spriteTileBgr;

                // Background tiles are stored for every cell, whether or not a filled tile sits on
                // top.
                matrix[colIndex, rowIndex] = tile;

                if (initMatrix != null)
                {
                    TileData tileData = initMatrix[colIndex, rowIndex];
                    if (tileData != null)
                    {
                        tile = (GameObject)Instantiate(tilePrefab, new Vector3(positionX, positionY), gameObject.transform.rotation);
                        spriteRenderer = tile.GetComponent<SpriteRenderer>();
                        tile.name = "Tile Fill " + colIndex + " - " + rowIndex;
                        spriteRenderer.sortingLayerName = "BoardFill";
                        tile.transform.parent = gameObject.transform;
                        tile.transform.localScale = Vector3.one * tilescaleFactor;

                        // The block sprite is chosen by color index, and the same index is stored
                        // as sortingOrder; UpdateSkin later reads sortingOrder back to pick the
                        // sprite for a new skin.
                        spriteRenderer.sprite = ThemeModeController.currentSkin.GetBlockSprite(tileData.shapeColorName);
                        spriteRenderer.sortingOrder = tileData.shapeColorName;

                        Tile tileObj = tile.GetComponent<Tile>();
                        tileObj.shapeName = tileData.shapeColorName;
                        
                        // Saved bomb counts are restored only in Bomb mode, and without the spawn
                        // effect. A count of 0 leaves the tile without a bomb.
                        if(GameController.gameMode == GameController.GameMode.Bomb)
                        {
                            tileObj.SetHaveBomb(tileData.bombCount,false);
                        }

                        matrixFill[colIndex, rowIndex] = tile;
                    }
                }
                // Advance one pitch (tile plus gap) to the next column.
                posX += tileWidth + padding;

            }
            // Move down one pitch to the next row.
            matrixOriginY -= tileHeight + padding;
        }
        Destroy(sampleTile1);
        Destroy(sampleTile2);
    }
    /// <summary>
    /// Destroys every placed tile and empties matrixFill for a new game, leaving the background
    /// tiles in place. It also clears highlights, rerolls the shape colors and restarts the bomb
    /// counter.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < matrixFill.GetLength(0); i++)
        {
            for (int j = 0; j < matrixFill.GetLength(1); j++)
            {
                GameObject tile = matrixFill[i, j];
                Destroy(tile);
                matrixFill[i, j] = null;
            }
        }

        highlightedTiles.Clear();
        BlockRandomData.RandomShapeColors();
        bombGenerateCount = 0;
    }

    /// <summary>
    /// Reapplies the current skin to every placed tile, using the color index that InitBoard stored
    /// in each tile's sortingOrder.
    /// </summary>
    public void UpdateSkin()
    {
        for (int i = 0; i < matrixFill.GetLength(0); i++)
        {
            for (int j = 0; j < matrixFill.GetLength(1); j++)
            {
                var tile = matrixFill[i, j];
                if(tile)
                {
                    SpriteRenderer spriteRenderer = tile.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = ThemeModeController.currentSkin.GetBlockSprite(spriteRenderer.sortingOrder);

                }
            }
        }
    }

    public bool CheckTileIsEmpty(int i, int j)
    {
        // Cells off the board count as not empty, so every fit test treats them as blocked.
        if (i < 0 || i >= matrixFill.GetLength(0) || j < 0 || j >= matrixFill.GetLength(1)) return false;
        GameObject tile = matrixFill[i, j];
        if (tile == null) return true;
        return false;

    }

    /// <summary>
    /// Records a block's tile as the occupant of cell [i,j], reparents it to the board and moves it
    /// onto the background tile's center. Indices off the board leave everything unchanged.
    /// </summary>
    public void SetTileSelected(GameObject tile, int i, int j)
    {
        if (i < 0 || i >= matrixFill.GetLength(0) || j < 0 || j >= matrixFill.GetLength(1)) return ;
        matrixFill[i, j] = tile;
        var tileBgr = matrix[i, j];
        tile.transform.parent = transform;
        tile.GetComponent<SpriteRenderer>().sortingLayerName = "BoardFill";
        tile.transform.position = tileBgr.transform.position;
    }

    //return index topleft of block on board
    public Vector2 GetTopLeftIndexOfBlock(GameObject block)
    {
        // Converts the center of the block's top-left tile into board indices. It measures from
        // the board's outer top-left corner, half a pitch up and left of matrix[0,0]'s center, and
        // floor-divides by the pitch. Example: with pitch 45, a point 100 right and 50 below the
        // corner gives [2,1]. Points left of or above the board give negative indices, which the
        // fit checks reject.
        Block blockObj = block.GetComponent<Block>();
        Rect blockTopLeftTileRect = blockObj.getTopLeftTileRect();

        // testTile is moved onto the sampled point.
        testTile.transform.position = blockTopLeftTileRect.center;
        Vector3 blockTopLeftTilePosition = blockTopLeftTileRect.center;
        GameObject boardTopLeftTile = matrix[0,0];
       
        // The Y offset uses tileWidth, which equals tileHeight.
        Vector3 boardTopLeftTilePosition = new Vector3(boardTopLeftTile.transform.position.x - (tileWidth + padding) / 2,
                                                        boardTopLeftTile.transform.position.y + (tileWidth + padding) / 2);

        Vector3 diff = blockTopLeftTilePosition - boardTopLeftTilePosition;
        int indexI = Mathf.FloorToInt(diff.x / (tileWidth + padding));
        int indexJ = Mathf.FloorToInt(-diff.y / (tileHeight + padding));
        
        return new Vector2(indexI, indexJ);
    }
    /// <summary>
    /// Fit test at the block's current position. When highlight is true, old highlights are always
    /// cleared, and the target cells are tinted only if the block fits.
    /// </summary>
    public bool CheckBlockIsValid(GameObject block,bool highlight)
    {
        bool isValid = CheckBlockCanFillInBoard(block);
        if (highlight)
        {
            ClearHighlightedTiles();
            if (isValid)
            {
                HighlightForSelectedBlock(block);
            }
        }
        return isValid;
    }
    /// <summary>
    /// Asks whether a shape given as an int grid fits anywhere on the board, with nonzero meaning
    /// occupied. It tries every cell as the shape's top-left and stops at the first fit. The
    /// parameter hides the matrix field inside this method.
    /// </summary>
    public bool  CheckMatrixCanFillInBoard(int[,] matrix)
    {
        for (int i = 0; i < matrixFill.GetLength(0); i++)
        {
            for (int j = 0; j < matrixFill.GetLength(1); j++)
            {
                if (CheckMatrixCanFillInBoardWithIndex(matrix, new Vector2(i, j)))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool CheckMatrixCanFillInBoardWithIndex(int[,] matrix, Vector2 topLeftIndex)
    {
        int indexI = (int)topLeftIndex.x;
        int indexJ = (int)topLeftIndex.y;
        // Rejects the position when the top-left is off the board or the shape's far edge passes
        // the last column or row. Example: a 3-wide shape at column 9 would reach column 11, past
        // the last index of 10.
        if (indexI < 0 || indexI >= matrixFill.GetLength(0) || indexJ < 0 || indexJ >= matrixFill.GetLength(1)
            || indexI + matrix.GetLength(0) - 1 >= matrixFill.GetLength(0) || indexJ + matrix.GetLength(1) - 1 >= matrixFill.GetLength(1))
        {
            return false;
        }
        else
        {
            bool isValid = true;
            for (indexI = 0; indexI < matrix.GetLength(0); indexI++)
            {
                for (indexJ = 0; indexJ < matrix.GetLength(1); indexJ++)
                {
                    int color = matrix[indexI, indexJ];
                    // Only occupied cells must land on empty board cells; zero cells of the shape
                    // may lie over filled ones.
                    if (color != 0)
                    {
                        int i = (int)topLeftIndex.x + indexI;
                        int j = (int)topLeftIndex.y + indexJ;
                        if (!CheckTileIsEmpty(i, j))
                        {
                            isValid = false;
                            // The break ends only the inner loop, but isValid stays false, so the
                            // result is still false.
                            break;
                        }
                    }

                }
            }
            return isValid;
        }
    }
    public bool CheckBlockCanFillInBoard(GameObject block)
    {
        if (block == null)
        {
            return false;
        }
        Vector2 topLeftIndex = GetTopLeftIndexOfBlock(block);
        return CheckBlockCanFillInBoardWithIndex(block, topLeftIndex);
    }
    /// <summary>
    /// Same test as CheckMatrixCanFillInBoardWithIndex, except that occupied cells are the non-null
    /// tile objects in the Block's matrix.
    /// </summary>
    public bool CheckBlockCanFillInBoardWithIndex(GameObject block, Vector2 topLeftIndex)
    {
        if (block == null)
        {
            return false;
        }
        Block blockObj = block.GetComponent<Block>();
        if(blockObj == null)
        {
            Debug.Log("blockObj null");
        }

        int indexI = (int)topLeftIndex.x;
        int indexJ = (int)topLeftIndex.y;
        if (indexI < 0 || indexI >= matrixFill.GetLength(0) || indexJ < 0 || indexJ >= matrixFill.GetLength(1)
            || indexI + blockObj.matrix.GetLength(0) - 1 >= matrixFill.GetLength(0) || indexJ + blockObj.matrix.GetLength(1) - 1 >= matrixFill.GetLength(1))
        {
            return false;
        }
        else
        {
            bool isValid = true;
            for (indexI = 0; indexI < blockObj.matrix.GetLength(0); indexI++)
            {
                for (indexJ = 0; indexJ < blockObj.matrix.GetLength(1); indexJ++)
                {
                    GameObject tile = blockObj.matrix[indexI, indexJ];
                    if (tile)
                    {
                        int i = (int)topLeftIndex.x + indexI;
                        int j = (int)topLeftIndex.y + indexJ;
                        if (!CheckTileIsEmpty(i, j))
                        {
                            isValid = false;
                            break;
                        }
                    }

                }
            }
            return isValid;
        }
    }

    //return point
    public int SetSelectedBlock(GameObject block)
    {
        // Places the block if it fits at its current position and returns the points earned. A
        // drop that does not fit returns 0 and changes nothing.
        int point = 0;
        bool isValid = CheckBlockCanFillInBoard(block);
        if (isValid)
        {
            ClearHighlightedTiles();
            Block blockObj = block.GetComponent<Block>();
            // The block's own placement points come first. Line points are added only after the
            // tiles are in matrixFill, because the line check reads it.
            point += blockObj.getPointScored();

            Vector2 topLeftIndex = GetTopLeftIndexOfBlock(block);
            for (int indexI = 0; indexI < blockObj.matrix.GetLength(0); indexI++)
            {
                for (int indexJ = 0; indexJ < blockObj.matrix.GetLength(1); indexJ++)
                {
                    GameObject tile = blockObj.matrix[indexI, indexJ];
                    if (tile)
                    {
                        int i = (int)topLeftIndex.x + indexI;
                        int j = (int)topLeftIndex.y + indexJ;
                        SetTileSelected(tile,i,j);
                    }
                }
            }
            point += CheckFillRowsAndColumns(block);
            
            // Posted after line clearing, so bomb tiles removed by this move are already flagged
            // by SetRemoved and do not count down. It is posted on every successful placement, in
            // any mode.
            NotificationCenter.DefaultCenter.PostNotification(this, "DecreaseBombCount");
            if(gameMode == GameController.GameMode.Bomb)
            {
                bombGenerateCount++;
                // On the fifth placement the counter resets, and a random filled tile without a
                // bomb gets one with count 9. If no such tile exists, nothing is planted.
                if(bombGenerateCount == 5)
                {
                    bombGenerateCount = 0;
                    var randomedTile = RandomOneFilledTile();
                    if (randomedTile)
                    {
                        randomedTile.GetComponent<Tile>().SetHaveBomb();
                    }
                }
            }
        }
        return point;
    }

    // Returns null when no filled tile is left without a bomb.
    public GameObject RandomOneFilledTile()
    {
        // This scan ensures there is at least one candidate, so the random retry loop below has a
        // tile it can land on.
        bool hasFreeTile = false;
        foreach (GameObject filledTile in matrixFill)
        {
            if (filledTile && !filledTile.GetComponent<Tile>().isHaveBomb)
            {
                hasFreeTile = true;
            }
        }
        if (!hasFreeTile)
        {
            return null;
        }

        int indexI = 0;
        int indexJ = 0;
        GameObject tile = null;
        // Picks cells at random until it hits a filled tile without a bomb. Empty cells and bomb
        // tiles both leave tile null and force another try.
        do{
            indexI = Random.Range(0, matrixFill.GetLength(0));
            indexJ = Random.Range(0, matrixFill.GetLength(1));
            tile = matrixFill[indexI,indexJ];

            if(tile && tile.GetComponent<Tile>().isHaveBomb)
            {
                tile = null;
            }
        }
        while (tile == null);
        return tile;

    }
    /// <summary>
    /// Returns the first remaining block in the BlockList that fits at some cell, or null when none
    /// fits anywhere. Null entries in the list are skipped, and any single fit ends the search.
    /// </summary>
    public GameObject CheckGameOver()
    {
        ArrayList currentBlocks = GameController.sharedGameController.blockList.GetComponent<BlockList>().listBlocks;
        foreach (GameObject block in currentBlocks)
        {
            if (block)
            {
                for (int i = 0; i < matrixFill.GetLength(0); i++)
                {
                    for (int j = 0; j < matrixFill.GetLength(1); j++)
                    {
                        if(CheckBlockCanFillInBoardWithIndex(block, new Vector2(i, j)))
                        {
                            return block;
                        }  
                    }
                }

            }
        }
        return null;

    }
    /// <summary>
    /// Clears every full column and row that the just-placed block spans, starts their removal
    /// animations and particles, and returns the points. The points are a table value by number of
    /// lines, plus 10 for each remaining bomb count on the removed tiles. Only the block's own
    /// columns and rows are tested, measured from its top-left index.
    /// </summary>
    public int CheckFillRowsAndColumns(GameObject block)
    {
        Block blockObj = block.GetComponent<Block>();
        Vector2 topLeftIndex = GetTopLeftIndexOfBlock(block);
        int lineFillCount = 0;
        int point = 0;
        int bombScored = 0;
        ArrayList tilesToRemove = new ArrayList();

        // check columns
        for (int i = 0; i < blockObj.matrix.GetLength(0); i++)
        {
            bool needRemove = true;
            // x lies on the board because the block was already checked to fit here.
            int x = (int)topLeftIndex.x + i;
            for (int j = 0; j < matrixFill.GetLength(1); j++)
            {
                if (CheckTileIsEmpty(x, j))
                {
                    needRemove = false;
                    break;
                }
            }
            if (needRemove)
            {
                lineFillCount ++;
                // Tiles animate outward from the block's top row, with the delay growing with
                // distance. With 11 rows, a tile 3 away starts 3 × 0.5/11 ≈ 0.14 s later, and each
                // shrink takes about 0.045 s.
                int rowIndex = (int)topLeftIndex.y;
                for (int y = 0; y < matrixFill.GetLength(1); y++)
                {
                    GameObject tile = matrixFill[x, y];
                    float delayMultiplier = 0f;
                    if (y >= rowIndex)
                    {
                        delayMultiplier = y-rowIndex;
                    }
                    else{
                        delayMultiplier = rowIndex - y;  
                    }

                    // This table is passed to TileScaleToComplete, which destroys the tile when
                    // its shrink ends.
                    Hashtable ht = new Hashtable();
                    ht.Add("i", x);
                    ht.Add("j", y);
                    ht.Add("Tile", tile);
                    // Bomb tiles add their current count to the bonus; tiles without a bomb add 0.
                    bombScored += tile.GetComponent<Tile>().bombCount;
                    
                    // Marks the tile so the DecreaseBombCount notice posted later in this move
                    // does not count it down while it animates out.
                    tile.GetComponent<Tile>().SetRemoved();
                    iTween.ScaleTo(tile,iTween.Hash("scale", Vector3.zero, "time", 0.5f / matrixFill.GetLength(1), "delay", delayMultiplier * 0.5f / matrixFill.GetLength(1), "onComplete", "TileScaleToComplete", "onCompleteParams", ht, "onCompleteTarget", gameObject,"easeType",iTween.EaseType.easeInOutBounce));
                    
                    Vector2 tileIndex = new Vector2(x,y);
                    // Column cells are recorded now and set to null only after both passes. This
                    // way the row check below still sees them as filled, and a row crossing a
                    // cleared column can still count as full.
                    tilesToRemove.Add(tileIndex);
                    
                    
                    //play particle (debris and smoke)
                    ParticleSystem parObj = Instantiate (particleExplosionPrefab);
                    parObj.transform.localScale = tile.transform.localScale;
                    parObj.transform.position = tile.transform.position;
                    // The particle starts 0.05 s before the tile begins to shrink.
                    parObj.startDelay = delayMultiplier * 0.5f / matrixFill.GetLength(1) - 0.05f;
                    
                }
            }
        }
        
        // check rows
        for (int j = 0; j < blockObj.matrix.GetLength(1); j++)
        {

            bool needRemove = true;
            
            int y = (int)topLeftIndex.y + j;
            for (int i = 0; i < matrixFill.GetLength(0); i++)
            {
                if (CheckTileIsEmpty(i, y))
                {
                    needRemove = false;
                    break;
                }
            }
            if (needRemove)
            {
                lineFillCount++;
                
                // Row tiles animate outward from the block's left column.
                int columnIndex = (int)topLeftIndex.x;
                for (int i = 0; i < matrixFill.GetLength(0); i++)
                {
                    // A tile where a cleared column crosses this row is already handled.
                    if (tilesToRemove.Contains(new Vector2(i, y)))
                    {
                        continue;
                    }
                    GameObject tile = matrixFill[i, y];
                    float delayMultiplier = 0f;
                    if (i >= columnIndex)
                    {
                        delayMultiplier = i-columnIndex;
                    }
                    else{
                        delayMultiplier = columnIndex - i;  
                    }

                    

                    Hashtable ht = new Hashtable();
                    ht.Add("i", i);
                    ht.Add("j", y);
                    ht.Add("Tile", tile);
                    bombScored += tile.GetComponent<Tile>().bombCount;
                    tile.GetComponent<Tile>().SetRemoved();
                    iTween.ScaleTo(tile, iTween.Hash("scale", Vector3.zero, "time", 0.5f / matrixFill.GetLength(0), "delay", delayMultiplier * 0.5f / matrixFill.GetLength(0), "onComplete", "TileScaleToComplete", "onCompleteParams", ht, "onCompleteTarget", gameObject,"easeType",iTween.EaseType.easeInOutBounce));

                    //play particle (debris and smoke)
                    ParticleSystem parObj = Instantiate (particleExplosionPrefab);
                    parObj.transform.localScale = tile.transform.localScale;
                    parObj.transform.position = tile.transform.position;
                    parObj.startDelay = delayMultiplier * 0.5f / matrixFill.GetLength(0) - 0.05f;

                    // Row-only cells can be set to null at once, because no later check in this
                    // method reads them.
                    matrixFill[i, y] = null;
                }
            }
        }
        
        // Now the deferred column cells are emptied as well.
        foreach (Vector2 tileIndex in tilesToRemove)
        {
            matrixFill[(int)tileIndex.x, (int)tileIndex.y] = null;
        }

        // Example: one column and one row give 30. A removed bomb showing 4 adds 40, for 70 in
        // total. Six or more lines give 210.
        switch (lineFillCount)
        {
            case 0:
                point = 0;
                break;
            case 1:
                point = 10;
                break;
            case 2:
                point = 30;
                break;
            case 3:
                point = 60;
                break;
            case 4:
                point = 100;
                break;
            case 5:
                point = 150;
                break;
            default:
                point = 210;
                break;
        }
        point+= bombScored * 10;
        PlayFillLineSoundWithNumLines(lineFillCount);
        return point;
    }

    AudioSource         audioSourceFill1;       // audio source to play explode tile sound
    AudioSource         audioSourceFill2;       // audio source to play explode tile sound
    /// <summary>
    /// Plays nothing when sound is off or no line was cleared. One and two lines each have their
    /// own clip sets, and three or more share a third set. One random clip from each set plays on
    /// each of the two sources, layered.
    /// </summary>
    void PlayFillLineSoundWithNumLines(int numLines)
    {
        if (GameData.getSharedGamedata().isSoundOff)
        {
            return;
        }
        if(numLines == 0)
        {
            return;
        }
        AudioClip[] audioClips1 = null;
        AudioClip[] audioClips2 = null;
        switch (numLines)
        {
            case 0:
                break;
            case 1:
            {
                audioClips1 = AudioManager.Instance().collapseLevel1_1;
                audioClips2 = AudioManager.Instance().collapseLevel1_2;
                break;
            }
            case 2:
            {
                audioClips1 = AudioManager.Instance().collapseLevel2_1;
                audioClips2 = AudioManager.Instance().collapseLevel2_2;
                break;
            }
            default:
            {
                audioClips1 = AudioManager.Instance().collapseLevel3_1;
                audioClips2 = AudioManager.Instance().collapseLevel3_2;
                break;
            }
        }


        var audioClip1 = audioClips1[Random.Range(0,audioClips1.Length)];
        var audioClip2 = audioClips2[Random.Range(0,audioClips2.Length)];
        audioSourceFill1.PlayOneShot(audioClip1);
        audioSourceFill2.PlayOneShot(audioClip2);

    }

    /// <summary>
    /// iTween calls this by name as the onComplete target in CheckFillRowsAndColumns, so renaming
    /// it breaks the callback.
    /// </summary>
    void TileScaleToComplete(Hashtable param)
    {
        GameObject tile = (GameObject)param["Tile"];
        Destroy(tile);
    }
    /// <summary>
    /// Tints the background cells under the block's tiles at its current position and records them;
    /// cells off the board are skipped. This only empties the list without restoring colors, so
    /// callers clear earlier highlights first.
    /// </summary>
    public void HighlightForSelectedBlock(GameObject block)
    {
        Vector2 topLeftIndex = GetTopLeftIndexOfBlock(block);
        Block blockObj = block.GetComponent<Block>();
        highlightedTiles.Clear();
        for (int indexI = 0; indexI < blockObj.matrix.GetLength(0); indexI++)
        {
            for (int indexJ = 0; indexJ < blockObj.matrix.GetLength(1); indexJ++)
            {
                if (blockObj.matrix[indexI, indexJ] != null)
                {
                    int i = (int)topLeftIndex.x + indexI;
                    int j = (int)topLeftIndex.y + indexJ;
                    if (i >= 0 && i < matrix.GetLength(0) && j >= 0 && j < matrix.GetLength(1))
                    {
                        GameObject tile = matrix[i, j];
                        tile.GetComponent<SpriteRenderer>().color = colorTileHighlighted;
                        highlightedTiles.Add(tile);
                    }
                }
            }
        }
    }

    public Color colorTileHighlighted;
    public Color colorTileNormal;
    public ParticleSystem particleExplosionPrefab;
    public Sprite spriteTileBgr;
    public SpriteRenderer spriteRenderShadow1;
    public SpriteRenderer spriteRenderShadow2;
    /// <summary>
    /// Restores every recorded background tile to the normal color and forgets them.
    /// </summary>
    public  void ClearHighlightedTiles()
    {
        foreach (GameObject tile in highlightedTiles)
        {
            tile.GetComponent<SpriteRenderer>().color = colorTileNormal;
        }
        highlightedTiles.Clear();
    } 

    /// <summary>
    /// Plays the explosion sound and shakes the board for 1.5 s. When the shake ends, iTween calls
    /// GameOverByBombExplode by name.
    /// </summary>
    public void Explode()
    {

        AudioManager.PlaySound(AudioManager.Instance().bombExploded);
        var hashTable = iTween.Hash("amount", new Vector3(1f, 1f), "time", 1.5f, "onComplete", "GameOverByBombExplode", "onCompleteTarget", this.gameObject);
        iTween.ShakePosition(gameObject,  hashTable);
        
    }

    public void GameOverByBombExplode()
    {

        GameController.sharedGameController.GameOver(true);   

    }
	// Update is called once per frame
	void Update () {
	
	}
}
