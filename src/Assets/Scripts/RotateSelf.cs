/*
 * Spins its object about z each frame at rotatespeed times 30 degrees per second, read once in
 * Awake; Quick and Slow double or halve that rate.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour
{
    private DataManager dataManager;

    //每秒转动的角度
    private float speed;

    private void Awake() {
        dataManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DataManager>();
        //rotatetype 1固定转向
        speed = dataManager.rotatespeed*30;
    }

    private void Update() {
        transform.Rotate(0,0,speed*Time.deltaTime);
    }

    //道具 加快转速
    public void Quick(){
        speed *= 2;
    }

    //道具 减慢转速
    public void Slow(){
        speed /= 2;
    }
}
