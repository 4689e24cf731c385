/*
 * Runs the visible part of a round: it places the target chosen by DataManager, fires numbered
 * pins and keeps a five-slot preview of the pins still to come. GameStart resets the shot count
 * and draws the preview from DataManager.pinnub. Each ShootPin adds one shot and redraws the
 * preview with the remaining count, and a redraw that reaches zero calls GameManager.GameSuccess.
 * GameOverDestroy clears objects by tag, and Quick and Slow act on the target made by the last
 * GameStart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameCanvas : MonoBehaviour
{
    private DataManager dataManager;

    private GameManager gameManager;

    /// <summary>
    /// Indexed by circletype minus one, so types 1 to 6 need six prefabs in order.
    /// </summary>
    public GameObject[] circleprefab;

    public GameObject pinprefab;

    public GameObject circlepoint;

    public GameObject startpoint;

    //留空生成针盒
    public GameObject readypinbox;

    private GameObject currentcircle;
    private GameObject currentpin;

    /// <summary>
    /// Counts the pins fired in the current round and sets the numbers shown on new pins and
    /// preview slots.
    /// </summary>
    private int shootpin;

    private void Awake() {
        dataManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DataManager>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    private void Update() {
        
    }
    //箭靶生成  有针存活就属于游戏阶段要求
    public void GameStart(){
        Debug.Log("实例化靶"+(dataManager.circletype-1));
        // circletype 3 loads circleprefab[2]; a type of 0, or one above the array length, throws.
        currentcircle = Instantiate(circleprefab[dataManager.circletype-1]);
        // Assigning parent keeps the world transform, so scale and local position are reset
        // afterwards to place the object on its anchor at unit size.
        currentcircle.transform.parent = circlepoint.transform;
        currentcircle.GetComponent<RectTransform>().localScale = new Vector2(1,1);
        currentcircle.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
        Debug.Log(currentcircle.transform.localScale);
        shootpin = 0;
        UpdateReadyPinBox(dataManager.pinnub,shootpin);
    }

    public void ShootPin(){
        Debug.Log("发射针");
        // Incremented before the pin is built, so the first pin of a round is labelled 1.
        shootpin++;
        currentpin = Instantiate(pinprefab);
        currentpin.transform.parent = startpoint.transform;
        currentpin.GetComponent<RectTransform>().localScale = new Vector2(1,1);
        currentpin.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
        // The label is the Text on the pin's first grandchild, so the prefab must keep that
        // hierarchy.
        currentpin.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = shootpin.ToString();
        currentpin.GetComponent<Pin>().StartFly();
        // With pinnub 12, the third shot leaves 9, which the preview caps at 5 slots numbered 4 to
        // 8. The twelfth shot leaves 0 and ends the round as a success.
        UpdateReadyPinBox(dataManager.pinnub-shootpin,shootpin);
    }

    public void Quick(){
        // Needs a target from GameStart that has not been destroyed since then.
        currentcircle.GetComponent<RotateSelf>().Quick();
    }
    public void Slow(){
        currentcircle.GetComponent<RotateSelf>().Slow();
    }


    public void GameOverDestroy(){
        Debug.Log("摧毁所有");

        // The tag search finds only active objects, and Destroy takes effect at the end of the
        // frame.
        foreach(var i in GameObject.FindGameObjectsWithTag("Pin")){
            Destroy(i);
        }

        foreach(var i in GameObject.FindGameObjectsWithTag("Circle")){
            Destroy(i);
        }
    }

    /// <summary>
    /// readypinbox needs at least five children, each with a Text on its first child. Slot i shows
    /// pin number shootpinnub plus i plus one.
    /// </summary>
    public void UpdateReadyPinBox(int readypinnub,int shootpinnub){
        Debug.Log("更新针盒"+readypinnub+":::"+shootpinnub);
        if(readypinnub>5){
            readypinnub = 5;
        }else if(readypinnub == 0){
            // Success is signalled before the slots are hidden, and only for a count of exactly
            // zero. A negative count matches no case below and leaves the preview unchanged.
            gameManager.GameSuccess();
        }
        
        switch(readypinnub){
            case 0:
                readypinbox.transform.GetChild(0).gameObject.SetActive(false);
                readypinbox.transform.GetChild(1).gameObject.SetActive(false);
                readypinbox.transform.GetChild(2).gameObject.SetActive(false);
                readypinbox.transform.GetChild(3).gameObject.SetActive(false);
                readypinbox.transform.GetChild(4).gameObject.SetActive(false);
                break;
            case 1:
                readypinbox.transform.GetChild(0).gameObject.SetActive(true);
                readypinbox.transform.GetChild(1).gameObject.SetActive(false);
                readypinbox.transform.GetChild(2).gameObject.SetActive(false);
                readypinbox.transform.GetChild(3).gameObject.SetActive(false);
                readypinbox.transform.GetChild(4).gameObject.SetActive(false);

                // After 7 shots with 1 pin left, the single slot reads 8.
                readypinbox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (shootpinnub+1).ToString();
                break;
            case 2:
                readypinbox.transform.GetChild(0).gameObject.SetActive(true);
                readypinbox.transform.GetChild(1).gameObject.SetActive(true);
                readypinbox.transform.GetChild(2).gameObject.SetActive(false);
                readypinbox.transform.GetChild(3).gameObject.SetActive(false);
                readypinbox.transform.GetChild(4).gameObject.SetActive(false);

                readypinbox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (shootpinnub+1).ToString();
                readypinbox.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = (shootpinnub+2).ToString();
                break;
            case 3:
                readypinbox.transform.GetChild(0).gameObject.SetActive(true);
                readypinbox.transform.GetChild(1).gameObject.SetActive(true);
                readypinbox.transform.GetChild(2).gameObject.SetActive(true);
                readypinbox.transform.GetChild(3).gameObject.SetActive(false);
                readypinbox.transform.GetChild(4).gameObject.SetActive(false);

                readypinbox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (shootpinnub+1).ToString();
                readypinbox.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = (shootpinnub+2).ToString();
                readypinbox.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = (shootpinnub+3).ToString();
                break;
            case 4:
                readypinbox.transform.GetChild(0).gameObject.SetActive(true);
                readypinbox.transform.GetChild(1).gameObject.SetActive(true);
                readypinbox.transform.GetChild(2).gameObject.SetActive(true);
                readypinbox.transform.GetChild(3).gameObject.SetActive(true);
                readypinbox.transform.GetChild(4).gameObject.SetActive(false);
                
                readypinbox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (shootpinnub+1).ToString();
                readypinbox.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = (shootpinnub+2).ToString();
                readypinbox.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = (shootpinnub+3).ToString();
                readypinbox.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = (shootpinnub+4).ToString();
                break;
            case 5:
                readypinbox.transform.GetChild(0).gameObject.SetActive(true);
                readypinbox.transform.GetChild(1).gameObject.SetActive(true);
                readypinbox.transform.GetChild(2).gameObject.SetActive(true);
                readypinbox.transform.GetChild(3).gameObject.SetActive(true);
                readypinbox.transform.GetChild(4).gameObject.SetActive(true);

                readypinbox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (shootpinnub+1).ToString();
                readypinbox.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = (shootpinnub+2).ToString();
                readypinbox.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = (shootpinnub+3).ToString();
                readypinbox.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = (shootpinnub+4).ToString();
                readypinbox.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = (shootpinnub+5).ToString();
                break;
        }
    }
}
