/*
 * Receives UI button clicks and forwards each one to a single call on a component of the object
 * tagged GameManager. Screen changes go to CanvasManager, sign-in and sign-out go to HttpManager,
 * and the two prop buttons go to GameCanvas. The handlers keep no state of their own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    private CanvasManager canvasManager;
    private GameCanvas gameCanvas;
    private LevelCanvas levelCanvas;
    private HttpManager httpManager;
    private void Awake()
    {
        // Each lookup repeats the tag search. If no object carries the tag, GetComponent is called
        // on null and Awake throws.
        canvasManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CanvasManager>();
        gameCanvas = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameCanvas>();
        levelCanvas = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelCanvas>();
        httpManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<HttpManager>();
    }

    public void TapTapLogin()
    {
        httpManager.TapTapLogin();
    }

    public void Login()
    {
        // Moves straight from the login panel to home without any TapTap sign-in call.
        canvasManager.LoginSuccess();
    }

    //退出游戏
    public void Quit(){
        // Signs out first, then asks the player to close. Application.Quit does nothing inside the
        // Unity editor.
        httpManager.QuitLogin();
        Application.Quit();
    }

    public void HomeToLevel()
    {
        canvasManager.HomeToLevel();    
    }
    public void HomeToSetUp()
    {
        canvasManager.HomeToSetUp();    
    }
    public void LevelToGame(){
        canvasManager.LevelToGame();
    }
    public void LevelToHome(){
        canvasManager.LevelToHome();
    }
    public void GameToLevel(){
        canvasManager.GameToLevel();
    }
    public void NextLevel(){
        canvasManager.NextLevel();
    }
    public void GameAgain(){
        canvasManager.GameAgain();
    }

    public void SetupToHome(){
        canvasManager.SetupToHome();
    }
    public void SetupToPrivacy(){
        canvasManager.SetupToPrivacy();
    }
    public void SetupToUseragreement(){
        canvasManager.SetupToUseragreement();
    }
    public void PrivacyToSetup(){
        canvasManager.PrivacyToSetup();
    }
    public void UseragreementToSetup(){
        canvasManager.UseragreementToSetup();
    }

    public void Prop_Quick(){
        gameCanvas.Quick();
    }

    public void Prop_Slow(){
        gameCanvas.Slow();
    }
}
