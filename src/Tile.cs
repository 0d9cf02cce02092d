/*
 * Holds the state of one grid tile: its color index and an optional bomb whose countdown is shown
 * by a child Bomb object. SetHaveBomb gives a tile its bomb and subscribes it to the
 * DecreaseBombCount notice that Board posts after each placement. Each notice lowers the count;
 * the warning appears at 3 or below, and at 0 the tile sets game over and starts the explosion
 * animation. Board calls SetRemoved on cleared tiles so they stop counting while they animate out,
 * and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tile : MonoBehaviour {

    public int                          shapeName;
    public Color                        color;
    public bool                         isSelected;
    public bool                         isHaveBomb;
    public int                          bombCount;
    public string                       tileName;
    private bool isRemoved;
    GameObject bombObject;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// New bombs start at 9 and play the spawn effect.
    /// </summary>
    public void   SetHaveBomb()
    {
        SetHaveBomb(9, true);
    }

    public void   SetHaveBomb(int bombCountVal, bool effect)
    {
        // A count of 0 means no bomb, as for saved tiles without one.
        if(bombCountVal == 0)
        {
            return;
        }

        isHaveBomb = true;
        bombCount = bombCountVal;
        var renderer = GetComponent<SpriteRenderer>();
        // The tile's own sprite is hidden, and the bomb object is drawn in its place.
        renderer.enabled = false;
         GameObject bombPrefab = (GameObject)Resources.Load("Bomb");
        bombObject = Instantiate(bombPrefab);
        bombObject.transform.parent = transform;
        bombObject.transform.localScale = Vector3.one;
        bombObject.transform.localPosition = Vector3.zero;
        bombObject.GetComponent<Bomb>().textBombCount.text = bombCount.ToString();
        if (effect)
        {
            
            AudioManager.PlaySound(AudioManager.Instance().bombOpen);
            iTween.RotateTo(bombObject, Vector3.zero,2f);
        }
        else
        {
            
            bombObject.transform.Rotate(new Vector3(0,-90,0));
        }
        // A bomb restored with 3 or fewer left shows the warning at once.
        if(bombCount <= 3)
        {
                ShowWarning();
        }
        // Only bomb tiles subscribe, so only they receive countdowns.
        NotificationCenter.DefaultCenter.AddObserver(this, "DecreaseBombCount");
    }

    public void SetRemoved(){
        isRemoved = true;
    }
    public void DecreaseBombCount()
    {
        if(isRemoved)
        {
            return;
        }
        bombCount--;
        Text textBombCount = bombObject.GetComponent<Bomb>().textBombCount;
        textBombCount.text = bombCount.ToString();
        if(bombCount == 3)
        {
            ShowWarning();
        }
        else if(bombCount == 0)
        {
            // At zero the game state becomes GameOver, and the warning's animator is told to play
            // the explosion.
            GameController.sharedGameController.gameState = GameController.GameState.GameOver;
            GameObject bombWarning = bombObject.transform.Find("BombWarning").gameObject;
            bombWarning.GetComponent<Animator>().SetBool("isExploded",true);
        }
    }

    void ShowWarning()
    {
        GameObject warningObject = bombObject.transform.Find("BombWarning").gameObject;
        warningObject.SetActive(true);
    }

    void OnDestroy() {
        if(isHaveBomb && NotificationCenter.DefaultCenter)
        {
            NotificationCenter.DefaultCenter.RemoveObserver(this, "DecreaseBombCount");
        }
    }

    
    

}
