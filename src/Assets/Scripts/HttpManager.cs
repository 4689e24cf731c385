/*
 * Handles TapTap accounts. Start skips the login panel when an account is already signed in,
 * TapTapLogin shows home once sign-in completes, and QuitLogin signs out.
 */
using UnityEngine;
using UnityEngine.UI;
using TapTap;

public class HttpManager : MonoBehaviour
{
    private CanvasManager canvasManager;

    private void Awake() {
    }

    private void Start() {
        canvasManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CanvasManager>();
        JudgeLogin();
    }

    public async void TapTapLogin()
    {
        await TapTapAccount.SignIn();
        // Runs only after SignIn finishes without throwing.
        canvasManager.LoginSuccess();

    }


    public async void JudgeLogin()
    {
        //已登录则跳过登录界面
        if(await TapTapAccount.Current() != null){
            canvasManager.LoginSuccess();
        }

    }
    

    //退出登录和退出游戏都需要调用
    public async void QuitLogin() {
        await TapTapAccount.SignOut();

    }

}
