/*
 * Keeps the row of pieces on offer, spawning them from saved BlockData or at random. It lays them
 * out in equal sections across the camera width, each over a background sprite. RemoveBlock and
 * Reset both go through RandomBlocks. Outside Hard mode it refills only once the list is empty; in
 * Hard mode it tops up whenever the list holds fewer than numRandomBlocks.
 * ReplaceBlockWithSmallBlock swaps one piece for a small random piece in the same list index.
 */
using UnityEngine;
using System.Collections;

public class BlockList : MonoBehaviour {
  public System.Collections.ArrayList listBlocks;
  /// <summary>
  /// This count sets the number of slots, the section count and the background indexes used.
  /// </summary>
  int numRandomBlocks = 3;
  private bool didLayoutBlockBgrs = false;
  float maxHeight;
  float scale;
  
  [HideInInspector()]public float blockListHeight;
  
  public GameObject blockPrefab;
  public GameObject tilePrefab;
  public GameObject[] listBlockBgr;
  
  void Start () {
    // Created lazily here, so RandomBlocks must not run before Start.
    if (listBlocks == null)
      listBlocks = new System.Collections.ArrayList();    
  }
  
  void Update () {
   
  }
  
  public void UpdateSkin(){
    foreach(GameObject block in listBlocks){
      if (block)
        block.GetComponent<Block>().UpdateSkin();
    }
  }
  
  public void RandomBlocks(BlockData[] listBlockData) {
    // Outside Hard mode all pieces must be used before new ones come. Hard mode refills any freed
    // slot.
    if (GameController.gameMode != GameController.GameMode.Hard){
      if (listBlocks.Count > 0)
        return;
    }
    else{
      if (listBlocks.Count == numRandomBlocks)
        return;
    }
    AudioManager.PlaySound(AudioManager.Instance().newBlocks);
    
    // Six tile heights allow one spare row over the tallest shape. Example: blockListHeight 3 and
    // tileHeight 1 give scale 0.5.
    maxHeight = Board.tileHeight*6; //block max tile height is 5
    
    scale = blockListHeight/maxHeight;
    
    
    // Random
    Bounds cameraBounds = Utilities.OrthographicBounds();
    
    float originWidth = cameraBounds.size.x;
    
    // Example: a camera width of 9 gives sections 3 wide, with slot centres at -3, 0 and 3.
    float sectionWidth = originWidth/(numRandomBlocks*1.0f);
    
    Board board = GameController.sharedGameController.board.GetComponent<Board>();
    
    // Saved data adds one block per entry, whatever the list already holds.
    if (listBlockData != null){
      
      for(int num = 0; num < listBlockData.Length; num ++) {
          
        Vector3 blockPos = new Vector3();
        // New blocks start 1.5 camera widths to the right and tween into their slot.
        blockPos.x = originWidth*1.5f;
        
        GameObject newBlock = Instantiate(blockPrefab);
        Block _block = newBlock.GetComponent<Block>();
        
        _block.RandomBlock(false, listBlockData[num].matrix, listBlockData[num].blockColor);
      
        newBlock.transform.parent = gameObject.transform; 
        blockPos.y = 0.0f;
        newBlock.transform.localPosition = blockPos;
        listBlocks.Add(newBlock);
      }
    }else{
      
      int numBlocksToRandom = numRandomBlocks - listBlocks.Count;

      // In Hard mode with fewer than three missing blocks, num may never reach this index.
      int randomGameOverIndex = Random.Range(0,numRandomBlocks);
      
      for(int num = 0; num < numBlocksToRandom; num ++) {
        
        Vector3 blockPos = new Vector3();
        blockPos.x = originWidth*1.5f;
        
        GameObject newBlock = Instantiate(blockPrefab);
        Block _block = newBlock.GetComponent<Block>();
        
        // Only outside Hard mode, for the chosen slot, and when CheckGameOver returns null, does
        // this search for a shape that CheckMatrixCanFillInBoard accepts.
        if ((GameController.gameMode != GameController.GameMode.Hard)&&(num == randomGameOverIndex)&&(board.CheckGameOver()== null)){
          
          int count = 0;
          
          int[,] shapeMatrix = null;
          int shapeName = 0;
          do{
           // Up to ten normal shapes are tried. The eleventh pass takes a small shape without
           // checking whether it fits.
           if (count == 10){
            shapeMatrix = BlockRandomData.getRandomShapeData(true, out shapeName);
             break;
            }
            shapeMatrix = BlockRandomData.getRandomShapeData(false,out shapeName);
            count++;
          }while(!board.CheckMatrixCanFillInBoard(shapeMatrix));
          
          
          _block.RandomBlock(false, shapeMatrix, shapeName);
        }
        else{
          _block.RandomBlock(false, null, 0);
        }
        
      
        newBlock.transform.parent = gameObject.transform; 
        blockPos.y = 0.0f;
        newBlock.transform.localPosition = blockPos;
        listBlocks.Add(newBlock);
      }
    }
    
    int i = 0;
    
    // Every block, old or new, is given a slot by its list order, so in Hard mode the remaining
    // blocks shift to the lower slots.
    foreach(GameObject block in listBlocks){
      
      Vector3 blockPos = new Vector3(sectionWidth*(i+0.5f) - originWidth/2.0f, 0.0f);
      
      
      Block _block = block.GetComponent<Block>();
      
      // set scale for block
      block.transform.localScale = Vector3.one*scale;
      
      _block.posInBlockList = transform.TransformPoint( blockPos );
      
      // listBlockBgr must have at least as many entries as listBlocks; all backgrounds are scaled
      // from the first one's width.
      RectTransform rect = listBlockBgr[0].GetComponent<RectTransform>();
      
        // block bgr
        listBlockBgr[i].transform.localPosition = blockPos;
        // Makes each background's rect width equal blockListHeight.
        listBlockBgr[i].transform.localScale = Vector3.one*(blockListHeight/rect.rect.size.x);

        
      iTween.MoveTo(block, _block.posInBlockList, 0.5f);
      i++;
    }
  }
  
  public void RemoveBlock(GameObject block) {
    // Removed before RandomBlocks so the count reflects the freed slot.
    listBlocks.Remove(block);
    Destroy(block);
    RandomBlocks(null);
  }
  
  public void ReplaceBlockWithSmallBlock(GameObject block){
    Vector3 prevBlockPos = block.transform.position;
    int index = listBlocks.IndexOf(block);
    GameObject smallBlock = (GameObject)Instantiate(blockPrefab, prevBlockPos, gameObject.transform.rotation);
    Block _block = smallBlock.GetComponent<Block>();
    _block.RandomBlock(true, null, 0);
    smallBlock.transform.parent = gameObject.transform; 
    // scale comes from the last RandomBlocks call.
    smallBlock.transform.localScale = Vector3.one*scale;
    // Reusing the same index keeps the slot, and so the layout position, unchanged.
    listBlocks[index] = smallBlock;
    
    //clear block
    Vector3 revertPos = block.GetComponent<Block>().posInBlockList;
    Destroy(block);
    
    // simple revert effect
    _block.posInBlockList = revertPos;
    iTween.MoveTo(smallBlock, revertPos, 1.0f);
  }
  
  public void Reset() {
    // Clearing everything means the following RandomBlocks call produces a full set in either
    // mode.
    for( int i = 0; i < listBlocks.Count; i ++ ) {
      GameObject block = (GameObject)listBlocks[i];
      Destroy( block );
    }
    listBlocks.Clear();
    RandomBlocks(null);
  }
  
}
