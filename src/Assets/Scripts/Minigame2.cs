using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The state moves BeforeGameStart → WaitingForFirstInput → GameRunning → GameDone. Update acts
/// only in the middle two states.
/// </summary>
public enum Minigame2State //enum: 상태 파악용 변수
{
    BeforeGameStart, //0: 초기값. 게임이 시작하지 않음
    WaitingForFirstInput, //1: 화면이 초록색으로 바뀌기 전까지, input을 받지 않음
    GameRunning, //2: 첫 입력이 들어옴  
    GameDone //3. 끝남

} 

public class Minigame2 : MonoBehaviour
{
    private float firstWaitingTime; //초록색으로 바뀌기 전까지 기다려야 할 시간
    private float timeLimit; //12초 == minigame2에 주어진 제한 시간
    private int score; //맞추면 1점, 잘못 누르면 -1점, 첫 성공 시 반응 속도에 따른 보너스 점수
    private Minigame2State state;

    /// <summary>
    /// Holds a Unity KeyCode value: 49–57 for '1'–'9', or 97–122, which are Unity's letter keycodes
    /// for a–z.
    /// </summary>
    private int myAscii; //num, upper
    private bool reverse; //그 반대로
    public Image background; //배경 화면을 바꿀 수 있는 Image
    public Text instruction; //밑에 나올 설명글
    public Text anotherInst; //뒤에 나올 안내 글
    
    public Text timeLimitText; //제한 시간 가시화
    public Text scoreText; //점수 가시화
    public Text responseTimeText; //반응 속도 가시화

    public Button GameStartButton;
    public Button GameEndButton;
    private bool firstSuccess;

    // Start is called before the first frame update
    void Start()
    {
        
        // The delay before green is drawn once per scene load, so it is always between 3 and 7
        // seconds.
        firstWaitingTime = Random.Range(3.0f, 7.0f); //3-7초 사이 난수 생성
        timeLimit = 12.0f; //12초
        ShowInstruction();  //Show Instruction
        
        instruction.text = "게임 시작 버튼을 눌러 시작하세요";
        GameStartButton.gameObject.SetActive(true);
        GameEndButton.gameObject.SetActive(false);
        firstSuccess = false; //게임이 처음 시작할 때는 false
    }

    // Update is called once per frame
    void Update()
    {
        //1. 게임 로직 (Start Button으로 인한 상태 변경)
        timeLimitText.text = $"남은 시간: {Mathf.Max(timeLimit, 0):F2}";
        scoreText.text = $"점수: {score} pts"; 

        switch(state)
        {
            // The 12-second timer is not running yet, and key presses during the wait are ignored.
            case Minigame2State.WaitingForFirstInput: //게임 시작 1 && 게임 중간 1
                if(firstWaitingTime > 0)
                {
                    firstWaitingTime -= Time.deltaTime;
                }

                else //firstWaitingTime이 0이 됐을 때, 즉 3-7초가 지났다면 == 초록 화면으로 바뀔 때가 되었다면
                {
                    state = Minigame2State.GameRunning; //게임 시작
                    background.color = Color.green; //화면 초록색으로 바꾸기
                    instruction.gameObject.SetActive(true); //instruction의 활동 상태를 true로
                    instruction.fontSize = 120;
                    ShowInstruction(); //Show Instruction
                }

                break;

            case Minigame2State.GameRunning:

                // On the final frame timeLimit goes below zero. The display clamps it to 0.00 with
                // Mathf.Max.
                timeLimit -= Time.deltaTime; //진짜 제한 시간이 줄어드는 로직부분

                if(timeLimit < 0) //만약 제한 시간이 다 끝났다면
                {
                    state = Minigame2State.GameDone; //상태를 끝난 상태로 바꿈 ==> switch문 실행 중지
                    // The score is saved only here. GameEndButton is shown at the same moment, so
                    // leaving the scene always comes after saving.
                    GameManager.Instance.currentPlayer.gameTwoScore = score; //게임 종료시 점수 저장하기
                    instruction.text = "게임 종료!";
                    GameEndButton.gameObject.SetActive(true);
                }
                else if(Input.anyKeyDown) //아직 제한 시간이 다 끝나지 않았고 어떤 키가 눌러진다면
                {
                    // In reverse rounds the rule flips: the shown key costs a point and any other
                    // key earns one. The prompt only changes after a point is earned.
                    if(Input.GetKeyDown((KeyCode)myAscii)) //'X'을 눌렀다면
                    {
                        if(reverse) //reverse라면
                        {
                            score--;
                        }
                        else
                        {   
                            if(!firstSuccess)
                            {
                                // The bonus counts 0.05 s steps of time left, minus 220, with a
                                // floor of 0. With 11.5 s left: 230 - 220 = 10 points. With 11.0 s
                                // or less the bonus is 0, and the maximum is 240 - 220 = 20.
                                score += Mathf.Max((int)(timeLimit / 0.05f) - 220, 0);
                                responseTimeText.text = $"반응 속도: {12 - timeLimit:F2}";
                                // The reaction time is measured from the green screen, because the
                                // timer starts at 12 only then.
                                GameManager.Instance.currentPlayer.gameTwoReflexTime = 12.0f - timeLimit;
                                firstSuccess = true;
                            }
                            score++; //현재 점수 +1
                            
                            ShowInstruction(); //다음 키 제시
                        }
                    }
                    else
                    {
                        if(reverse) //reverse라면
                        {
                        if(!firstSuccess)
                        {
                            score += Mathf.Max((int)(timeLimit / 0.05f) - 220, 0);
                            responseTimeText.text = $"반응 속도: {12 - timeLimit:F2}";
                            firstSuccess = true;
                        }
                            score++;
                            ShowInstruction(); //다음 키 제시
                        }
                            
                        else //'X'가 아니라 그 외의 키를 눌렀다면
                        {
                            score--; //점수 -1
                        }
                    }
                }

                break;
        }
    }

    void ShowInstruction()
    {
        
        // Reverse is picked with probability 1/3, since Random.Range(0, 3) yields 0, 1 or 2.
        reverse = Random.Range(0, 3) == 0 ? true : false; //if (0, 3) == 0 1/3 확률로 RV가 true
        

        //숫자 (49-57) 또는 대문자 (65-90)
        myAscii = Random.Range(56, 90 + 1);
        if(64 >= myAscii)
        {
            myAscii = myAscii - 7; //49~57, 즉 '1'~'9'
            instruction.text = reverse ? $"Press '{(char)myAscii}' key?" : $"Press '{(char)myAscii}' key!"; //진짜 키를 누를 때, ascii로 바꾸는 과정이 필요합니다 ==> char 확변형 하기
        }
        else
        {
            myAscii = myAscii + 32;
            instruction.text = reverse? $"Press '{(char)(myAscii - 32)}' key?" : $"Press '{(char)(myAscii - 32)}' key!";
        }
    }


    public void GameStart() //Minigame2 씬의 게임 시작 버튼
    {
        // Start already picked a key, but the switch to green calls ShowInstruction again, so the
        // key the player sees is drawn at that moment.
        state = Minigame2State.WaitingForFirstInput;
 
        GameStartButton.gameObject.SetActive(false);
        anotherInst.text = "";
        instruction.text = "화면이 초록색이 되면 지정된 키를 누르세요";
    }

    public void GameEnd() //제한 시간이 끝났을 때
    {
        SceneManager.LoadScene("Minigame3");
        
    }
}
