using UnityEngine;
using UnityEngine.UI;

public class HttpManager : MonoBehaviour
{
    private CanvasManager canvasManager;

    private void Awake() {
    }

    private void Start() {
        canvasManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CanvasManager>();
    }

    public async void TapTapLogin()
    {

    }


    public async void JudgeLogin()
    {

    }
    

    //退出登录和退出游戏都需要调用
    public async void QuitLogin() {

    }

}
