/*
 * Runs one play session: Start fetches the data, game and canvas components from the object tagged
 * GameManager, GameStart loads a level and switches canvases, and Update turns a click or touch
 * into a pin shot while isgame is true and inshoot is false. GameStart sets inshoot, and a
 * one-second coroutine clears it. Update sets it again on each shot. GameSuccess waits one second
 * before reporting, and GameLose ends the game at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private DataManager dataManager;
    private GameCanvas gameCanvas;

    private LevelCanvas levelCanvas;
    private CanvasManager canvasManager;


    //游戏模式类型 
    private string gametype;
    //游戏实时状态
    public bool isgame;

    //游戏加载时会有动画 冷却时间  
    public bool inshoot= false;

    private void Awake() {
        
    }

    private void Start() {
        dataManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DataManager>();
        gameCanvas = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameCanvas>();
        levelCanvas = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelCanvas>();
        canvasManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CanvasManager>();
    }

    private void OnDestroy() {
        
    }

    private void Update() {
        
        // touchCount stays above zero for as long as a finger rests on the screen, so setting
        // inshoot here stops one touch from firing on every frame.
        if(isgame && !inshoot){
            //获取手机是否有点击屏幕
            //进入游戏 根据不同模式使用不同过关规则
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0) {
                Debug.Log("点击");
                inshoot = true;
                //针发射
                ShootPin();
            }
        }
    }

    private void RecordGameType(string type){
        gametype = type;
    }

    public void GameStart(int lv){
        // Levels above dataManager.bestlv are locked; with bestlv 3, a request for level 4 returns
        // without starting anything.
        if(lv>dataManager.bestlv){
            return;
        }
        Debug.Log(gametype+"开始游戏"+lv);
        dataManager.ReadLevelData(lv);
        gameCanvas.GameStart();
        canvasManager.LevelToGame();

        inshoot = true;
        isgame = true;
        
        //生成箭靶 发射第一根针 最初靶盘有冷却动画1s
        StartCoroutine(CanShoot());

    }
    IEnumerator CanShoot(){
        yield return new WaitForSeconds(1f);
        inshoot = false;
    }
    
    public void ShootPin(){
        gameCanvas.ShootPin();
    }

    public void GameSuccess(){
        StartCoroutine(DelaySuccess());
    }
    IEnumerator DelaySuccess(){
        yield return new WaitForSeconds(1f);
        // If GameLose cleared isgame during the one-second wait, the success screen is skipped.
        if(isgame){
            isgame=false;
            canvasManager.GameSuccess();
        }
    }

    public void GameLose(){
        isgame = false;
        Debug.Log("游戏失败");
        canvasManager.GameLose();
    }
}
