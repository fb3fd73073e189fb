/*
 * Fills a paged grid of level buttons named pos1 to posN. Levels up to levelsUnlocked are enabled
 * and opaque, later levels are half transparent and disabled, and slots past the last level are
 * hidden. Awake opens the page that holds level levelsUnlocked. The navigation methods step the
 * page and redraw it, and each arrow is shown only when a page exists in its direction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class LevelController : MonoBehaviour
{
    private Dictionary<int,GameObject> levelObject = new Dictionary<int,GameObject>();
    private int totalLevels;
    private int levelPerPage;
    private int currentPage;
    private int levelsUnlocked;
    private GameObject rightNav;
    private GameObject leftNav;
	private void Awake()
	{
        Assets.Scripts.Model.GameSceneManager mgr = new Assets.Scripts.Model.GameSceneManager();
        levelsUnlocked = ScoreAndHealthCtrl.instance.getScoreAndHealth().HighestLevel;
        levelsUnlocked = 20;
        rightNav = GameObject.Find("rightNav");
        leftNav = GameObject.Find("leftNav");
        totalLevels = mgr.getTotalLevels();
        levelPerPage = mgr.getLevelPerPage();
        // For example, 20 unlocked at 8 per page gives ceil(2.5) = 3.
        currentPage = (int)Mathf.Ceil(((float)levelsUnlocked/(float)levelPerPage));
        LoadLevelBoard(currentPage);
	}

    private void LoadLevelObject(){
        
            
    }

    private void LoadLevelBoard(int currentPage){
        // Page 3 at 8 per page starts at level 17 and puts levels 17 to 24 in pos1 to pos8.
        int startLevel = (currentPage - 1) * levelPerPage + 1;
        if (currentPage > 1){
            leftNav.SetActive(true);
        }else{
            leftNav.SetActive(false);
        }
        Debug.Log(Mathf.Ceil((float)totalLevels / (float)levelPerPage));
        // With 20 levels at 8 per page the last page is ceil(2.5) = 3, where the right arrow is
        // hidden.
        if (currentPage >= Mathf.Ceil((float)totalLevels / (float)levelPerPage)){
            rightNav.SetActive(false);
        }else{
            rightNav.SetActive(true);
        }
        int posCounter = 1;
        for(int i = startLevel; i<=startLevel+levelPerPage-1; i++){
            GameObject obj = GameObject.Find("pos"+posCounter);
            // Each slot pos1 to posN must be an active object in the scene, or Find returns null
            // and GetComponent throws.
            Button btn = GameObject.Find("pos"+posCounter).GetComponent<Button>();
            Text text = btn.GetComponentInChildren<Text>();
            // Slots past totalLevels become invisible and unclickable; their old label is only
            // made transparent.
            if (totalLevels < i ){
                btn.enabled = false;
                obj.GetComponentInChildren<CanvasRenderer>().SetAlpha(0f);
                obj.GetComponentInChildren<Text>().color = Color.clear;
                
            }else{
                btn.enabled = true;
                obj.GetComponentInChildren<Text>().color = Color.black;
                if (levelsUnlocked >= i){
                    obj.GetComponentInChildren<CanvasRenderer>().SetAlpha(1f);
                }else{
                    btn.enabled = false;
                    obj.GetComponentInChildren<CanvasRenderer>().SetAlpha(0.5f);
                }
                 // Only real levels get a label, and MenuCtrl.loadScene later parses that label as
                 // the level number.
                 text.text = i.ToString();

            }
            
                    posCounter++;
        }
    }

    public void NavigateNext(){
        // The page stays in range only because LoadLevelBoard hides the arrows at each end.
        LoadLevelBoard(currentPage +=1);
        
    }

    public void NavigatePrevious(){
        LoadLevelBoard(currentPage-=1);
    }
}
