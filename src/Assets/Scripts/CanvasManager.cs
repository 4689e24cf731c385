/*
 * Switches the game between screens by turning whole panel objects on and off, and drives the
 * round transitions that need more than a panel swap. Most methods hide the current panel and show
 * the next one. The game-end paths also clear the round's objects through GameCanvas, reset
 * GameManager.isgame, and restart rounds through GameManager.GameStart with a level number from
 * DataManager. The components are found in Start, so transitions work only after that point.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    private GameManager gameManager;
    private DataManager dataManager;
    private LevelCanvas levelCanvas;
    private GameCanvas gameCanvas;

    public GameObject canvas_game;
    public GameObject canvas_level;
    public GameObject canvas_setup;
    public GameObject canvas_home;
    public GameObject canvas_Login;
    public GameObject canvas_gamesuccess;
    public GameObject canvas_gamelose;

    public GameObject canvas_privacy;
    public GameObject canvas_useragreement;

    private void Start() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        dataManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DataManager>();
        levelCanvas = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelCanvas>();
        gameCanvas = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameCanvas>();
    }

    private void Update() {
        
    }

    public void LoginSuccess(){
        canvas_Login.SetActive(false);
        canvas_home.SetActive(true);
    }
    public void HomeToLevel(){
        canvas_home.SetActive(false);
        canvas_level.SetActive(true);
        levelCanvas.UpdateLevel();
    }
    public void HomeToSetUp(){
        canvas_home.SetActive(false);
        canvas_setup.SetActive(true);
    }
    public void LevelToGame(){
        // Only swaps panels; no round is started here.
        canvas_level.SetActive(false);
        canvas_game.SetActive(true);
        
    }
    public void LevelToHome(){
        canvas_level.SetActive(false);
        canvas_home.SetActive(true);
    }
    public void GameToLevel(){
        canvas_gamelose.SetActive(false);
        canvas_gamesuccess.SetActive(false);
        canvas_level.SetActive(true);
        // Runs before canvas_game is hidden, because the tag search in GameOverDestroy finds only
        // active objects.
        gameCanvas.GameOverDestroy();
        canvas_game.SetActive(false);
        gameManager.isgame = false;
        levelCanvas.UpdateLevel();
    }

    public void GameLose(){
        // Shows only the lose overlay and leaves canvas_game as it is. GameAgain or GameToLevel
        // clear the round afterwards.
        canvas_gamelose.SetActive(true);
    }
    public void GameSuccess(){
        // bestlv advances only when the cleared level is the highest unlocked one. With bestlv 4,
        // clearing level 4 saves 5, while replaying level 2 leaves it at 4.
        if(dataManager.bestlv == dataManager.nowlv){
            dataManager.SaveBest();
        }
        canvas_gamesuccess.SetActive(true);
    }
    public void NextLevel(){
        canvas_gamesuccess.SetActive(false);
        gameCanvas.GameOverDestroy();
        // With nowlv 5 this starts level 6, while GameAgain below restarts level 5.
        gameManager.GameStart(dataManager.nowlv+1);
    }
    public void GameAgain(){
        canvas_gamelose.SetActive(false);
        gameCanvas.GameOverDestroy();
        gameManager.GameStart(dataManager.nowlv);
    }

    public void SetupToHome(){
        canvas_setup.SetActive(false);
        canvas_home.SetActive(true);
    }
    public void SetupToPrivacy(){
        canvas_setup.SetActive(false);
        canvas_privacy.SetActive(true);
    }
    public void SetupToUseragreement(){
        canvas_setup.SetActive(false);
        canvas_useragreement.SetActive(true);
    }
    public void PrivacyToSetup(){
        canvas_privacy.SetActive(false);
        canvas_setup.SetActive(true);
    }
    public void UseragreementToSetup(){
        canvas_useragreement.SetActive(false);
        canvas_setup.SetActive(true);
    }
}
