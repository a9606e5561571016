using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// First minigame. It accepts a whole number from 1 to 100 inclusive and stores it on the current
/// player.
/// </summary>
public class Minigame1 : MonoBehaviour
{
    private int myNumber;
    public Text NumberText;
    public Text warningText;
    public void DecideNumber()
    {   
        // TryParse fails on empty text, non-digits and values beyond int range. All of these get
        // the "enter a number" message.
        if(int.TryParse(NumberText.text, out myNumber))
        {   //만약 NumberText에 숫자가 들어있다면 그 숫자를 myNumber로 변환

            if (myNumber < 1 || myNumber > 100)
            {
                warningText.text = "정상적인 범위 (1~100)의 숫자를 입력해 주세요!";
                
            }

            else
            {
                GameManager.Instance.currentPlayer.gameOneNumber = myNumber;
                Debug.Log(GameManager.Instance.currentPlayer.gameOneNumber);
                Debug.Log("Number Selected");
                SceneManager.LoadScene("Minigame2");
            }
        }
        else //텍스트가 숫자가 아닌 다른 문자를 포함하고 있을 때
        {
            warningText.text = "숫자를 입력해 주세요!";
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Resetting on entry means a real run abandoned before Minigame3.GoHome leaves "gamedone"
        // at 0, so the player can start again. Practice runs keep an earlier completed flag.
        if (!GameManager.Instance.practiceMode) //연습 모드는 이미 한 플레이 기록을 지우지 않음
        {
            PlayerPrefs.SetInt("gamedone", 0); //0은 "게임을 하지 않았음"
                                               //(메인 씬의 "확인 패널의 시작 버튼 === 메인 씬의 "ReallyGameStart()"로 `Minigame1` 씬에 진입하기 때문에)
                                               //원칙을 지키기 위해서 게임 종료 시 setint("gamedone", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
