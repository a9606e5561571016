using UnityEngine;
using UnityEngine.SceneManagement; //게임 씬 불러오는 과정을 스크립트 내부에서 코드로 작성 가능하도록
using UnityEngine.UI;

/// <summary>
/// Main-scene button handlers. A non-practice run is allowed only while the "gamedone" PlayerPrefs
/// flag is not 1. The player chosen here is handed to the minigames through
/// GameManager.Instance.currentPlayer.
/// </summary>
public class MainSceneManager : MonoBehaviour
{
    public Text nameText, warningText;
    public Toggle newbieToggle, oldbieToggle;

    public GameObject confirmPanel;
    public Text nameOnPanel, roleOnPanel;

    public GameObject panelBackground; //배경 깔개
    //관리자 패널
    public GameObject adminPanel;
    public Text adminPanelWarning;
    public InputField inputField;

    //결과 확인 패널
    public GameObject resultPanel;
    public Text playerName, roleText, game1Number, game2Score, game3Score;

    public Toggle practiceMode;
    public Text inform;

    const string password = "ADMIN_PASSWORD";

    public void GameStart() //메인 Scene의 플레이 버튼
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never set, so a fresh install counts as
        // not played. Practice mode skips this one-play check entirely.
        if (PlayerPrefs.GetInt("gamedone") == 1 && !practiceMode.isOn) //연습 모드가 아니라면
        {
            warningText.text = "이 PC에서 이미 게임을 플레이했습니다";
        }

        else //진짜로 게임을 시작할 수 있다면
        {
            // The player is created before the checks below, so an early return leaves this new
            // object assigned until GoBack or the next start replaces it.
            GameManager.Instance.currentPlayer = new Player(); //현재 플레이어를 생성

            // Exactly one of the two toggles must be on. Both on and both off are rejected alike.
            if (newbieToggle.isOn && !oldbieToggle.isOn) //newbieToggle이 켜져 있으며 oldbieToggle이 꺼져 있다면
            {
                GameManager.Instance.currentPlayer.isNewbie = true; //신입/준회원
            }

            else if (!newbieToggle.isOn && oldbieToggle.isOn)
            {
                GameManager.Instance.currentPlayer.isNewbie = false; //정회원/OB
            }

            else //둘 다 체크가 되어있거나 둘 다 체크가 안 된 경우
            {
                warningText.text = "Something is wrong";
                return; //시작 불가
            }


            // This runs after the role check, so when both are wrong the role message is the one
            // shown.
            if (nameText.text.Equals(""))
            {
                warningText.text = "닉네임을 입력하세요";
                return; //시작 불가
            }

            GameManager.Instance.currentPlayer.playerName = nameText.text; //아무런 문제가 없다면 입력한 텍스트를 플레이어 이름으로 설정


            string role = GameManager.Instance.currentPlayer.isNewbie ? "신입회원/준회원" : "정회원/OB"; // ? 연산자: 앞이 true면 "신입회원/준회원" 반환, false면 "정회원/OB" 반환
            nameOnPanel.text = "이름: " + GameManager.Instance.currentPlayer.playerName;
            roleOnPanel.text = "역할: " + role;
            inform.text = practiceMode.isOn ? "연습 모드입니다" : "위의 정보가 맞는지 다시 한 번 확인해 주세요!\n 플레이 기회는 단 한 번입니다."; //practiceMode가 켜져있다면 "연습 모드입니다", 꺼져있다면 (else) "위의 정보가..."

            // Nothing leaves the scene here. Only ReallyGameStart on the confirm panel loads
            // Minigame1.
            confirmPanel.SetActive(true); //확인 패널 활성화
            panelBackground.SetActive(true); //배경 깔개 활성화
        }   
    }

    public void GoBack()
    {
        confirmPanel.SetActive(false);
        panelBackground.SetActive(false);
        // Clearing the player makes OpenResultPanel report that there is no data, even if
        // "gamedone" is 1.
        GameManager.Instance.currentPlayer = null;
    }
    public void ReallyGameStart() //확인 패널의 시작 버튼
    {
        // The toggle is copied into GameManager because this scene's objects are unloaded by
        // LoadScene. Minigame1 and Minigame3 read the copied value.
        if (practiceMode.isOn)
        {
            GameManager.Instance.practiceMode = true;
        }

        else
        {
            GameManager.Instance.practiceMode = false;
        }
        //모든 짐을 꾸려서
        SceneManager.LoadScene("Minigame1"); //Minigame1으로 이동
    }

    public void ShowAdminPanel() //관리자 버튼을 눌러서 비밀번호를 입력할 수 있는 관리자 패널을 보이게끔
    {
        adminPanel.SetActive(true);
        panelBackground.SetActive(true);

        adminPanelWarning.text = "";
        inputField.text = "";
    }

    public void QuitAdminPanel() //"나가기" 버튼을 눌러서 관리자 패널이 보이지 않게끔
    {
        adminPanel.SetActive(false);
        panelBackground.SetActive(false);
    }

    public void AdminLogin() //관리자 암호 입력
    {
        if(inputField.text.Equals(password))
        {
            SceneManager.LoadScene("Admin"); //비밀번호에 맞으면 관리자 씬으로 진입
        }

        else
        {
            adminPanelWarning.text = "비밀번호가 일치하지 않습니다";
        }
    }
    //---------------------------------------------------------------
    public void OpenResultPanel() //결과 확인 버튼을 눌러서 결과 패널 보이게끔
    {
        // Both checks are needed. The flag can be 1 while currentPlayer is null, for example after
        // GoBack, and the fields below would then be unreadable.
        if(PlayerPrefs.GetInt("gamedone") == 0 || GameManager.Instance.currentPlayer == null) //다시 켠 뒤 등 결과를 가진 플레이어가 없을 때도
        {
            warningText.text = "아직 플레이한 데이터가 없습니다!";
        }

        else
        {
            resultPanel.SetActive(true);
            panelBackground.SetActive(true);
            playerName.text = "이름: " + GameManager.Instance.currentPlayer.playerName;
            roleText.text = GameManager.Instance.currentPlayer.isNewbie ? "신입회원/준회원" : "정회원/OB";
            game1Number.text = $"첫 번째 게임 숫자: {GameManager.Instance.currentPlayer.gameOneNumber}";
            game2Score.text = $"두 번째 게임 점수: {GameManager.Instance.currentPlayer.gameTwoScore}";
            game3Score.text = $"세 번째 게임 점수: {GameManager.Instance.currentPlayer.gameThreeScore}";
        }
        

        
    }

    public void QuitResultPanel() //결과 확인 패널 안 보이게끔
    {
        resultPanel.SetActive(false);
        panelBackground.SetActive(false);
    }

    public void QuitGame() //게임 종료
    {
        Application.Quit(); //프로그램 종료
    }


    // Start is called before the first frame update
    void Start()
    {

    }
}
