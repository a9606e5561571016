using UnityEngine;

public class Player
{
    //필드
    public string playerName; //닉네임
    public string playerId; //시간 + 닉네임
    public int gameOneNumber; //첫 번째 게임 입력 숫자
    public float actualgameOneNumber; //첫 번째 게임 실제 숫자
    public int gameOneScore; //첫 번째 게임 점수
    public int gameTwoScore; //두 번째 게임 점수
    public float gameTwoReflexTime; //두 번째 게임 반응 시간 [time bonus 점수]
    public int gameThreeScore; //세 번째 게임 점수
    public int totalScore; //총점
    public bool isNewbie; //신입/준회원?

    /// <summary>
    /// Player is not a MonoBehaviour, so Unity never calls Start or Update here.
    /// </summary>
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    
}
