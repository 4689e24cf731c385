/*
 * Flies a pin upward each frame after StartFly until it reaches the lower edge of the target
 * tagged Circle, then parents it to the target so it turns along. It calls GameManager.GameLose if
 * another pin on that target lies within minangle degrees, else clears GameManager.inshoot.
 */
using UnityEngine;

public class Pin : MonoBehaviour
{
    private GameManager gameManager;

    private GameObject circle;

    //飞行速度
    private float speed = 2000;

    //靶盘半径 针飞到这里就插上
    private float radius = 200;

    //两针之间的最小角度 小于它就算插到针上
    private float minangle = 10;

    //针在靶盘上的角度
    private float angle;

    private bool isfly = false;

    private void Awake() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    private void Update() {
        if(!isfly){
            return;
        }
        transform.localPosition += new Vector3(0,speed*Time.deltaTime,0);
        if(transform.position.y >= circle.transform.position.y-radius){
            isfly = false;
            Stick();
        }
    }

    //从发射点飞向靶盘
    public void StartFly(){
        circle = GameObject.FindGameObjectWithTag("Circle");
        isfly = true;
    }

    //插在靶盘正下方 成为靶盘的子物体随靶盘转动
    private void Stick(){
        // 270 degrees is straight down; subtracting the target's turn gives that spot in its local
        // frame, so a turn of 30 gives angle 240.
        angle = Mathf.Repeat(270-circle.transform.localEulerAngles.z,360);
        transform.parent = circle.transform;
        transform.localPosition = new Vector3(Mathf.Cos(angle*Mathf.Deg2Rad)*radius,Mathf.Sin(angle*Mathf.Deg2Rad)*radius,0);
        foreach(var i in GameObject.FindGameObjectsWithTag("Pin")){
            if(i != gameObject && i.transform.parent == circle.transform && Mathf.Abs(Mathf.DeltaAngle(i.GetComponent<Pin>().angle,angle)) < minangle){
                gameManager.GameLose();
                return;
            }
        }
        gameManager.inshoot = false;
    }
}
