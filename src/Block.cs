/*
 * Builds a piece from a 2D int shape grid by creating one tile from tilePrefab for every cell
 * valued 1 or more, laid out around the block's origin, and keeps those tiles in matrix. The other
 * methods all walk matrix: counting tiles for scoring, re-skinning tiles, and starting or stopping
 * the hint tween. RandomBlock must therefore run before any of them. The shape index is stored in
 * each tile's sortingOrder, which UpdateSkin reads back.
 */
using UnityEngine;

public class Block : MonoBehaviour {
  public int shapeName;
  /// <summary>
  /// Shape grid. Cells of 1 or more get a tile; the first index runs along x and the second along
  /// y.
  /// </summary>
  public int[,] renderMatrix;
  /// <summary>
  /// Same size as renderMatrix, null wherever the shape has no tile.
  /// </summary>
  public GameObject[,] matrix;
  public float blockWidth;
  public float blockHeight;
  /// <summary>
  /// World position of this block's slot, set by BlockList, used as the tween target when the block
  /// returns.
  /// </summary>
  public Vector3 posInBlockList;
  public GameObject tilePrefab;
  
  public Block(){}
  
  public Vector2 getMatrixSize() {
    return new Vector2(matrix.GetLength(0), matrix.GetLength(1));
  }
  
  void Start () {
  }
  
  /// <summary>
  /// With a non-null shapeMatrix, isSmall is ignored; otherwise a random shape is picked and
  /// shapeName is filled through out.
  /// </summary>
  public void RandomBlock(bool isSmall,  int[,] shapeMatrix, int blockShapeName){
    if (shapeMatrix != null)
    {
      renderMatrix = shapeMatrix;
      shapeName = blockShapeName;  
    }
    else{
      renderMatrix = BlockRandomData.getRandomShapeData(isSmall, out shapeName);
    }
    
    matrix = new GameObject[renderMatrix.GetLength(0), renderMatrix.GetLength(1)];
    // Example: 3 columns, tileWidth 1, padding 0.1 gives blockWidth 3.3 and startX -1.65.
    blockWidth = matrix.GetLength(0) * (Board.tileWidth + Board.padding);
    blockHeight = matrix.GetLength(1) * (Board.tileHeight + Board.padding);
    float startX = -blockWidth/2.0f ;
    float startY = blockHeight/2.0f ;
    
    for(int i = 0; i < matrix.GetLength(0); i ++) {
      for( int j = 0; j < matrix.GetLength(1); j ++) {
        if (renderMatrix[i,j] >= 1 ) {
          // Continuing the example, tile i=0 is centred at x = -1.65 + 0.5 = -1.15, and each later
          // column moves 1.1 right. Rows move downward as j grows.
          Vector3 tilePos = new Vector3(startX + Board.tileWidth/2.0f + (Board.tileWidth + Board.padding)*i, startY - Board.tileHeight/2.0f - (Board.tileWidth + Board.padding)*j, 0.0f);
          GameObject newTile = (GameObject)Instantiate(tilePrefab, tilePos, gameObject.transform.rotation);
          newTile.name = "Block Tile " + i + " - " + j;
          newTile.transform.parent = gameObject.transform;
          // Set again after parenting so tilePos is read relative to the block rather than the
          // world.
          newTile.transform.localPosition = tilePos;
          
          SpriteRenderer render = newTile.GetComponent<SpriteRenderer>();
          render.sprite = ThemeModeController.currentSkin.GetBlockSprite(shapeName);
          // sortingOrder doubles as storage for the shape index, which UpdateSkin uses to pick the
          // sprite.
          render.sortingOrder = shapeName;
          Tile _tile = newTile.GetComponent<Tile>();
          _tile.shapeName = shapeName;
          
          // The ratio is measured at the prefab's current scale, so the rendered tile ends up
          // exactly tileWidth wide.
          float currentWidthToScale = Board.tileWidth/newTile.GetComponent<Renderer>().bounds.size.x;
          newTile.transform.localScale = Vector3.one*currentWidthToScale;

          matrix[i,j] = newTile;
        }
      }
    }
    
    // The collider is never smaller than 5 tiles plus padding per side. Example: a 1x1 block with
    // tileWidth 1 and padding 0.1 still gets 5.5 by 5.5.
    GetComponent<BoxCollider>().size = new Vector3( Mathf.Max(blockWidth, (Board.tileWidth + Board.padding)*5), Mathf.Max(blockHeight, (Board.tileHeight + Board.padding)*5), 0.0f);
  }
  
  public int getPointScored (){
    int pointScored = 0;
    
    for(int i = 0; i < matrix.GetLength(0); i ++) {
      for( int j = 0; j < matrix.GetLength(1); j ++) {
        // Unity's GameObject bool test is false for empty cells, so only real tiles count.
        if (matrix[i,j]){
          pointScored ++;
        }
      }
    }

    return pointScored;
  }
  
  public void UpdateSkin(){
    for(int i = 0; i < matrix.GetLength(0); i ++) {
      for( int j = 0; j < matrix.GetLength(1); j ++) {
        GameObject tile = matrix[i,j];
        if (tile){
          SpriteRenderer render = tile.GetComponent<SpriteRenderer>();
          // The sprite is chosen from the sortingOrder set in RandomBlock, not from the shapeName
          // field.
          render.sprite = ThemeModeController.currentSkin.GetBlockSprite(render.sortingOrder);
        }
      }
    }
  }
  
  public void RunHintAnimation(Vector3 blockHintScale){
    // Ping-pongs the block between its scale and 1.5 times blockHintScale while each tile loops
    // toward a colour with r, g and b scaled by 1.5.
    iTween.ScaleTo(gameObject, iTween.Hash("scale",blockHintScale*1.5f,"delay", 0.2f,"time",0.3f,"loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.easeInOutBack));
    for(int i = 0; i < matrix.GetLength(0); i ++) {
      for( int j = 0; j < matrix.GetLength(1); j ++) {
        GameObject tile = matrix[i,j];
        if (tile){
          Color baseColor = tile.GetComponent<SpriteRenderer>().color;
          iTween.ColorTo(tile, iTween.Hash("color", new Color(baseColor.r*1.5f, baseColor.g*1.5f, baseColor.b*1.5f),"delay", 0.2f,"time",0.3f,"loopType", iTween.LoopType.loop));                    
          
        }
      }
    }
  }
  
  /// <summary>
  /// Pass the same scale given to RunHintAnimation so the block returns to its pre-hint size.
  /// </summary>
  public void StopRunHintAnimation(Vector3 blockHintScale){
    iTween.Stop(gameObject);
    gameObject.transform.localScale = blockHintScale;
    for(int i = 0; i < matrix.GetLength(0); i ++) {
      for( int j = 0; j < matrix.GetLength(1); j ++) {
        GameObject tile = matrix[i,j];
        if (tile){
          iTween.Stop(tile);
          SpriteRenderer spriteRenderer = tile.GetComponent<SpriteRenderer>();
          spriteRenderer.material.color = Color.white;
        }
      }
    }
  }
  
  public Rect getTopLeftTileRect() {
    // The rect's y is the top row's bottom edge: half the block height above the centre, minus one
    // tile.
    return new Rect(transform.position.x - blockWidth/2.0f, transform.position.y + blockHeight/2.0f - Board.tileHeight, Board.tileWidth, Board.tileHeight);
  }
  
  void Update () {
  
  }
}
