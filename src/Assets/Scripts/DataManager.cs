/*
 * Holds the settings of the current round and the highest unlocked level. ReadLevelData fills in
 * the target type, rotation settings and pin count for a level number. bestlv is loaded from
 * PlayerPrefs at Start and saved again by SaveBest.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DataManager : MonoBehaviour
{

    //道具数量 -1应用失效
    public int prop_quick;
    private int prop_slow;

    //已经解锁的关卡记录 每次通关++
    public int bestlv = 1;


    // 当前关卡编号
    public int nowlv;

    // 本局游戏固定针数
    private int stickgoal;

    //靶盘类型 1  2  3  4  5  6
    public int circletype;

    //1固定转向 
    public int rotatetype;

    //靶盘转向速度
    public int rotatespeed;

    // 游戏初始针盒容量
    public int pinnub;

    private void Start() {
        // The field's current value, 1 unless set in the Inspector, is the fallback when nothing
        // is saved under the key.
        bestlv = PlayerPrefs.GetInt("bestlv",bestlv);
    }


    private void OnDestroy() {
        
    }
    private void Update() {
        
    }

    public void SaveBest(){
        // Increments and persists in one step, so each call unlocks one more level.
        bestlv += 1;
        PlayerPrefs.SetInt("bestlv",bestlv);    //保存最高关数
    }
    

    /// <summary>
    /// Integer Random.Range excludes its upper bound. Levels 1 to 10 therefore get speed 1 to 3 and
    /// 10 to 13 pins, and levels 21 to 30 get 14 or 15 pins.
    /// </summary>
    public void ReadLevelData(int lv){
        // nowlv is set even when lv is outside 1 to 30. In that case no branch runs and the other
        // fields keep the previous round's values.
        nowlv = lv;
        //通过不同模式获取数据lv
        if(lv>0 && lv<=10){
            //箭靶为1类型
            circletype = 1;
            //箭靶固定转向
            rotatetype = 1;
            //随机生成箭靶速度
            rotatespeed = UnityEngine.Random.Range(1,4);
            //固定针的数量
            pinnub = UnityEngine.Random.Range(10,14);
        }else if(lv>10 && lv<=20){
            //箭靶为2 3类型
            circletype = UnityEngine.Random.Range(2,4);
            //箭靶固定转向
            rotatetype = 1;
            //随机生成箭靶速度
            rotatespeed = UnityEngine.Random.Range(2,5);
            //固定针的数量
            pinnub = UnityEngine.Random.Range(12,16);
        }else if(lv>20 && lv<=30){
            //箭靶为4 5 6类型
            circletype = UnityEngine.Random.Range(4,7);
            //箭靶固定转向
            rotatetype = 1;
            //随机生成箭靶速度
            rotatespeed = UnityEngine.Random.Range(3,6);
            //固定针的数量
            pinnub = UnityEngine.Random.Range(14,16);
        }
    }

    private void ReadClassicData(){
        //经典模式
    }
    private void ReadEndlessData(){
        //无尽模式
    }
    private void ReadAmuseData(){
        //趣味模式
    }

}
