/*
 * Builds thirty numbered level buttons under the first level page in Awake. UpdateLevel marks the
 * first bestlv buttons as unlocked by showing each one's first child and hiding its second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCanvas : MonoBehaviour
{
    private DataManager dataManager;

    public GameObject levelbuttonprefab;

    public GameObject[] levelpage;

    private GameObject[] thelevelbutton = new GameObject[30];
    
    private void Awake() {
        dataManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DataManager>();
        for(int i=0;i<thelevelbutton.Length;i++){
            thelevelbutton[i] = Instantiate(levelbuttonprefab,levelpage[0].transform);
            thelevelbutton[i].transform.GetChild(0).GetComponent<Text>().text = (i+1).ToString();
        }
    }
    //更新关卡解锁情况
    public void UpdateLevel(){
        // The length check caps the loop at 30 even if bestlv is larger; bestlv 3 unlocks buttons
        // 1 to 3.
        for(int i=0;i<dataManager.bestlv && i<thelevelbutton.Length;i++){
            thelevelbutton[i].transform.GetChild(0).gameObject.SetActive(true);
            thelevelbutton[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
